// Stand-in for the engine (UnityEngine): the immediate-mode GUI (GUI, GUILayout). Nothing is drawn; a button or toolbar answers the click the host names by label (EngineHost.ClickGUI).
namespace UnityEngine
{
	public static class GUI
	{
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static bool enabled { get; set; } = true;

		public static string TextArea(Rect position, string text) { return text; }
	}

	public static class GUILayout
	{
		public static bool Button(string text) { return EngineHost.takeGUIClick(text); }
		public static void Label(string text) { }

		public static int Toolbar(int selected, string[] texts)
		{
			for (int i = 0; i < texts.Length; i++)
				if (EngineHost.takeGUIClick(texts[i])) return i;
			return selected;
		}

		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
	}
}
