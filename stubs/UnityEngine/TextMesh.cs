// Stand-in for the engine (UnityEngine): TextMesh (its text and colour are kept; nothing is drawn).
namespace UnityEngine
{
	public sealed class TextMesh : Component
	{
		public string text;
		public Color color = Color.white;
	}
}
