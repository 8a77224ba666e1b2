// Stand-in for the Unity engine's immediate-mode GUI: there is no drawing. Each call puts one
// element on the frame's screen (Engine.screen), which the host prints; a button returns true in
// the frame where the host clicks a button of its text, a text field returns what the host typed.

namespace UnityEngine
{
	public class GUIStyle { }

	public static class GUI
	{
		public static bool Button(Rect position, string text, GUIStyle style) => Engine.Draw("button", text);
		public static bool RepeatButton(Rect position, string text, GUIStyle style) => Engine.Draw("button", text);
		public static void Label(Rect position, string text) => Engine.Draw("label", text);
		public static void Label(Rect position, string text, GUIStyle style) => Engine.Draw("label", text);
		public static void Box(Rect position, string text) => Engine.Draw("box", text);

		public static string TextField(Rect position, string text, int maxLength)
		{
			if (Engine.typed != null) text = Engine.typed;
			Engine.typed = null;
			if (text.Length > maxLength) text = text.Substring(0, maxLength);
			Engine.Draw("field", text);
			return text;
		}
	}

	public static class GUILayout
	{
		public static void Label(string text, GUIStyle style) => Engine.Draw("label", text);
	}
}
