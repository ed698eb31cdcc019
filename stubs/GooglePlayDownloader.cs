// Stand-in for the expansion-file (OBB) downloader plug-in. The expansion files are looked for in
// $EXTERNAL_STORAGE/Android/obb (no storage when the setting is unset or the folder is missing);
// a fetch request is recorded and printed, as the download service itself is not rebuilt.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class GooglePlayDownloader
{
    public static int fetchRequests;

    public static bool RunningOnAndroid()
    {
        return Application.platform == RuntimePlatform.Android;
    }

    public static string GetExpansionFilePath()
    {
        string storage = Environment.GetEnvironmentVariable("EXTERNAL_STORAGE");
        return storage != null && Directory.Exists(storage) ? Path.Combine(storage, "Android", "obb") : null;
    }

    public static string GetMainOBBPath(string expansionFilePath)
    {
        return FindObb(expansionFilePath, "main.*.obb");
    }

    public static string GetPatchOBBPath(string expansionFilePath)
    {
        return FindObb(expansionFilePath, "patch.*.obb");
    }

    static string FindObb(string folder, string pattern)
    {
        return Directory.Exists(folder) ? Directory.GetFiles(folder, pattern).FirstOrDefault() : null;
    }

    public static void FetchOBB()
    {
        if (fetchRequests++ == 0) Console.WriteLine("[obb] download of the expansion files requested");
    }
}
