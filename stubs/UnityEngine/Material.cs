// Stand-in for the engine (UnityEngine): Material (texture, colour and render queue are kept, the shader is not), Shader and MaterialPropertyBlock (its values are dropped); nothing is shaded.
namespace UnityEngine
{
	public class Material : Object
	{
		[SerializeField] Texture m_MainTexture;
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] int m_RenderQueue = 2000;

		public Material(Shader shader)
		{
			name = "";
		}
		public Material(Material source)
		{
			m_MainTexture = source.m_MainTexture;
			m_Color = source.m_Color;
			m_RenderQueue = source.m_RenderQueue;
			name = source.name;
		}

		public Texture mainTexture { get { return m_MainTexture; } set { m_MainTexture = value; } }
		public Color color { get { return m_Color; } set { m_Color = value; } }
		public int renderQueue { get { return m_RenderQueue; } set { m_RenderQueue = value; } }

		public bool SetPass(int pass) { return true; }
	}

	public sealed class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public sealed class MaterialPropertyBlock
	{
		public void AddColor(string name, Color value) { }
	}
}
