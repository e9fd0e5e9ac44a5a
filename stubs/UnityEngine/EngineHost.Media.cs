// Stand-in for the engine (UnityEngine): the host's media part (reset of the screen buffer and render state and the phone's gallery and share sheet; immediate-mode GUI clicks by label).
namespace UnityEngine
{
	public static partial class EngineHost
	{
		static string guiClick;

		static partial void resetMedia()
		{
			Screen.clearBuffer();
			RenderTexture.active = null;
			GUI.matrix = Matrix4x4.identity;
			GUI.enabled = true;
			guiClick = null;
			com.evlalio.file.Paths.Gallery.Clear();
			com.evlalio.file.Paths.SharedFile = com.evlalio.file.Paths.SharedText = null;
		}

		// The next GUILayout.Button or Toolbar entry with this label drawn in OnGUI answers the click.
		public static void ClickGUI(string label) { guiClick = label; }

		internal static bool takeGUIClick(string label)
		{
			if (!GUI.enabled || guiClick != label) return false;
			guiClick = null;
			return true;
		}
	}
}
