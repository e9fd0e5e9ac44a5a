// Stand-in for the engine (UnityEngine): Renderer and MeshRenderer (nothing is drawn; visible while enabled on an active object).
namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material[] m_Materials = new Material[0];
		[SerializeField] bool m_Own;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				if (m_Materials.Length == 0) m_Materials = new Material[1];
				m_Materials[0] = value;
			}
		}
		public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = (Material[])value.Clone(); m_Own = false; } }

		// The first read of material(s) gives this renderer its own copies, as the engine does.
		public Material[] materials
		{
			get
			{
				if (!m_Own)
				{
					for (int i = 0; i < m_Materials.Length; i++)
						if (m_Materials[i] != null) m_Materials[i] = new Material(m_Materials[i]);
					m_Own = true;
				}
				return (Material[])m_Materials.Clone();
			}
		}
		public Material material { get { Material[] m = materials; return m.Length > 0 ? m[0] : null; } }
	}

	public class MeshRenderer : Renderer { }
}
