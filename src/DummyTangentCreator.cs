/*
 * At start, gives each assigned mesh that has no tangents a (0,0,1,0) tangent for every vertex;
 * null filters and filters without meshes are skipped. Writing to sharedMesh changes the mesh for
 * all its users.
 */
using UnityEngine;

public class DummyTangentCreator : MonoBehaviour
{
	public MeshFilter[] filters;
	
	void Start(){
		Debug.Log ("flength "+filters.Length);
		foreach (MeshFilter filter in filters) {
			if ((filter) && (filter.sharedMesh))
			{
				Debug.Log (filter + " "  + filter.sharedMesh);
				Vector4[] tangents = filter.sharedMesh.tangents;
				Debug.Log(tangents==null);
				if (tangents == null || tangents.Length == 0)
				{
					int vertexCount = filter.sharedMesh.vertexCount;
					Vector4[] newTangents = new Vector4[vertexCount];
					for (int i = 0; i < vertexCount; i++) {
						newTangents[i] = new Vector4(0, 0, 1, 0);
					}
					filter.sharedMesh.tangents = newTangents;
				}
			}
		}
	}
}
