// Stand-in for the game engine (Unity 4 API): immediate-mode GUI. Nothing is drawn: what the
// scripts draw is listed for the host, and GUI.Button is true when the host clicked its text.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class GUIStyleState
    {
        public Color textColor = Color.white;
    }

    public class GUIStyle
    {
        public int fontSize;
        public FontStyle fontStyle;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin : ScriptableObject { }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static int depth;
        public static Color color = Color.white;

        static string click;
        /// <summary>Host: what was drawn in the last frame, one line each.</summary>
        public static readonly List<string> drawn = new List<string>();

        /// <summary>Host: clicks the button with that text in the next frame.</summary>
        public static void Click(string text) { click = text; }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            drawn.Add("window " + text);
            func(id);
            return clientRect;
        }

        public static bool Button(Rect position, string text) { return Button(position, text, null); }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            drawn.Add("button " + text);
            if (click != text)
                return false;
            click = null;
            return true;
        }

        public static void Label(Rect position, string text) { Label(position, text, null); }
        public static void Label(Rect position, string text, GUIStyle style) { drawn.Add("label " + text); }

        public static void DrawTexture(Rect position, Texture image)
        {
            drawn.Add("texture " + (image == null ? "none" : image.name) + " alpha " + color.a.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
        }

        internal static void BeginFrame() { drawn.Clear(); }
        internal static void EndFrame() { click = null; }

        internal static void Reset()
        {
            drawn.Clear();
            click = null;
            color = Color.white;
            depth = 0;
        }
    }
}
