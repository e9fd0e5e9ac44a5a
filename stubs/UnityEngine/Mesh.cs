// Stand-in for the engine (UnityEngine): Mesh, MeshFilter (arrays are copied in and out, unset channels read as empty arrays).
namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		[SerializeField] Vector3[] m_Vertices = new Vector3[0], m_Normals = new Vector3[0];
		[SerializeField] Vector2[] m_Uv = new Vector2[0];
		[SerializeField] Color[] m_Colors = new Color[0];
		[SerializeField] Vector4[] m_Tangents = new Vector4[0];
		[SerializeField] int[] m_Triangles = new int[0];

		static T[] copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }

		public Vector3[] vertices { get { return copy(m_Vertices); } set { m_Vertices = copy(value); } }
		public Vector3[] normals { get { return copy(m_Normals); } set { m_Normals = copy(value); } }
		public Vector2[] uv { get { return copy(m_Uv); } set { m_Uv = copy(value); } }
		public Color[] colors { get { return copy(m_Colors); } set { m_Colors = copy(value); } }
		public Vector4[] tangents { get { return copy(m_Tangents); } set { m_Tangents = copy(value); } }
		public int[] triangles { get { return copy(m_Triangles); } set { m_Triangles = copy(value); } }
		public int vertexCount { get { return m_Vertices.Length; } }

		public void RecalculateBounds() { }

		public void Clear()
		{
			m_Vertices = new Vector3[0]; m_Normals = new Vector3[0]; m_Uv = new Vector2[0];
			m_Colors = new Color[0]; m_Tangents = new Vector4[0]; m_Triangles = new int[0];
		}

		// Each vertex gets the normalized sum of the normals of the triangles it belongs to.
		public void RecalculateNormals()
		{
			var n = new Vector3[m_Vertices.Length];
			for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
			{
				int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
				Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
				n[a] += face; n[b] += face; n[c] += face;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			m_Normals = n;
		}
	}

	public class MeshFilter : Component
	{
		[SerializeField] Mesh m_Mesh;
		[SerializeField] bool m_Own;

		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; m_Own = false; } }

		// The first read of mesh gives this filter its own copy of the shared mesh, as the engine does.
		public Mesh mesh
		{
			get
			{
				if (!m_Own)
				{
					m_Mesh = m_Mesh != null ? Instantiate(m_Mesh) : new Mesh();
					m_Own = true;
				}
				return m_Mesh;
			}
			set { m_Mesh = value; m_Own = true; }
		}
	}
}
