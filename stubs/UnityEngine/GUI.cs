// Stand-in for the 3D engine's immediate-mode GUI: every draw of the frame is recorded for the host's
// screen print, and a button is pressed when this frame's tap lies in its rect (the first one takes it).
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public static GUIStyle none { get { return new GUIStyle(); } }
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public struct Drawn
        {
            public Rect rect;
            public Texture texture;
            public string text;
        }

        public static int depth;
        public static List<Drawn> drawn = new List<Drawn>();
        static bool tapTaken;
        static Vector2 offset;
        static int openScrollViews;

        internal static void BeginFrame()
        {
            drawn = new List<Drawn>();
            tapTaken = false;
            offset = Vector2.zero;
            openScrollViews = 0;
        }

        static Rect Place(Rect rect)
        {
            return new Rect(rect.x + offset.x, rect.y + offset.y, rect.width, rect.height);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            drawn.Add(new Drawn { rect = Place(position), texture = image });
        }

        public static void Label(Rect position, string text)
        {
            drawn.Add(new Drawn { rect = Place(position), text = text });
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Rect placed = Place(position);
            if (tapTaken || Engine.tap == null || !placed.Contains(Engine.tap.Value)) return false;
            tapTaken = true;
            return true;
        }

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            DrawTexture(position, image);
            return Button(position, string.Empty, style);
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
        {
            offset = new Vector2(position.x - scrollPosition.x, position.y - scrollPosition.y);
            openScrollViews++;
            return scrollPosition;
        }

        /// <summary>As in the engine, ending a scroll view that was never begun is an error.</summary>
        public static void EndScrollView()
        {
            if (openScrollViews == 0) throw new System.InvalidOperationException("Stack empty.");
            openScrollViews--;
            offset = Vector2.zero;
        }
    }
}
