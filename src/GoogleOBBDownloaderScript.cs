// This script checks if current Android device has any data downloaded from Obb. If device has no data, it tries to download data.
// GooglePlayDownloader class is used for checking and downloading Obb packages.

using UnityEngine;

/// <summary>
/// Every check below runs again on each OnGUI event, so the paths are looked up and the labels
/// redrawn on every call.
/// </summary>
public class GoogleOBBDownloaderScript : MonoBehaviour
{
    // Unity OnGUI() function
    private void OnGUI()
    {
        // Check if current platform is Android
        if (GooglePlayDownloader.RunningOnAndroid() == false)
        {
            GUI.Label(new Rect(10, 10, Screen.width - 10, 20), "Use GooglePlayDownloader only on Android device!");
            return;
        }

        // Get path to expansion file location
        string expPath = GooglePlayDownloader.GetExpansionFilePath();

        // Check if external storage is available
        if (expPath == null)
        {
            GUI.Label(new Rect(10, 10, Screen.width - 10, 20), "External storage is not available!");
            return;
        }
        else
        {
            // Check main OBB
            string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
            // Check patch OBB
            string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);

            // If OBBs have not been downloaded, fetch OBBs
            if (mainPath == null && patchPath == null)
            {
                // A download starts only when neither the main nor the patch OBB is found; either
                // one alone is enough to skip it.
                GooglePlayDownloader.FetchOBB();
            }
        }
    }
}
