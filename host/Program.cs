// The host: does the engine's part for the game's scripts. It loads the title scene, then reads one
// command a line from standard input until "quit" or the end of input, and saves PlayerPrefs on exit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using GoogleMobileAds.Api;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene(Scenes.title);
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            switch (words[0])
            {
                case "frames":
                    for (int i = 0; i < int.Parse(words[1]) && !Engine.quitRequested; i++) Engine.Frame();
                    break;
                case "tap":
                    Engine.tap = new Vector2(Number(words[1]), Number(words[2]));
                    break;
                case "tilt":
                    Engine.tiltX = Number(words[1]);
                    break;
                case "key":
                    Engine.keysHeld.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                    break;
                case "swipe":
                    Engine.swipeY = Number(words[1]);
                    break;
                case "android":
                    Application.platform = words[1] == "on" ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
                    break;
                case "screen":
                    Console.Write(ScreenText());
                    break;
                case "quit":
                    Engine.quitRequested = true;
                    break;
                default:
                    Console.WriteLine("commands: frames N, tap X Y, tilt X, key NAME, swipe DY, android on|off, screen, quit");
                    break;
            }
        }
        PlayerPrefs.Save();
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static string Place(Rect rect)
    {
        return "(" + Math.Round(rect.x) + "," + Math.Round(rect.y) + "," + Math.Round(rect.width) + "," + Math.Round(rect.height) + ")";
    }

    /// <summary>What the last frame drew: textures by name, glyph runs on one row as their text, labels, UI Images and ads.</summary>
    public static string ScreenText()
    {
        var text = new StringBuilder("screen " + Screen.width + "x" + Screen.height + " " + Engine.loadedScene + "\n");
        var drawn = GUI.drawn;
        var joined = new bool[drawn.Count];
        var printed = new HashSet<string>();
        for (int i = 0; i < drawn.Count; i++)
        {
            if (joined[i]) continue;
            GUI.Drawn draw = drawn[i];
            string line;
            if (draw.text != null)
            {
                line = "  label \"" + draw.text + "\" " + Place(draw.rect);
            }
            else if (Scenes.glyphs.Contains(draw.texture))
            {
                // A run goes on with the next glyph drawn right after the last one on the same row;
                // other textures drawn in between are passed over.
                string run = draw.texture.name;
                Rect last = draw.rect;
                for (int j = i + 1; j < drawn.Count && !(Scenes.glyphs.Contains(drawn[j].texture) && !joined[j]
                    && (drawn[j].rect.y != last.y || Math.Abs(drawn[j].rect.x - last.x - last.width) > 0.5f)); j++)
                {
                    if (!Scenes.glyphs.Contains(drawn[j].texture)) continue;
                    run += drawn[j].texture.name;
                    last = drawn[j].rect;
                    joined[j] = true;
                }
                line = "  text \"" + run + "\" " + Place(draw.rect);
            }
            else
            {
                line = "  " + (draw.texture == null ? "(none)" : draw.texture.name) + " " + Place(draw.rect);
            }
            if (printed.Add(line)) text.Append(line + "\n");
        }
        if (Scenes.images.Count > 0) text.Append("  images: " + string.Join(", ", Scenes.images.Select(image => image.name + (image.enabled ? " on" : " off"))) + "\n");
        if (AdsManager.bannerView != null && AdsManager.bannerView.shown) text.Append("  banner ad shown\n");
        if (AdsManager.interstitial != null && AdsManager.interstitial.shown) text.Append("  interstitial ad shown\n");
        return text.ToString();
    }
}
