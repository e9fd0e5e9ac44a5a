// Stand-in for the engine (UnityEngine): TextMesh (only the component type; it holds no text and nothing is drawn).
namespace UnityEngine
{
	public sealed class TextMesh : Component { }
}
