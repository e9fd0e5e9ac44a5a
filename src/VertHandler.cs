/*
 * Exposes each mesh vertex as a child "handle" object and writes handle moves back to the mesh.
 * Each handle is placed at its vertex's world position and then parented, so its local position
 * equals the vertex coordinates. Update copies these positions back by shared index every frame.
 */
using UnityEngine;

public class VertHandler:MonoBehaviour
{
	Mesh mesh;
	Vector3[] verts;
	Vector3 vertPos;
	GameObject[] handles;

	void OnEnable ()
	{
		mesh = GetComponent<MeshFilter> ().mesh;
		verts = mesh.vertices;

		handles = new GameObject[verts.Length];
		int i = 0;
		foreach (Vector3 vert in verts) {
			vertPos = transform.TransformPoint (vert);
			GameObject handle = new GameObject ("handle");
			handle.transform.position = vertPos;
			handle.transform.parent = transform;
			handle.tag = "handle";	
			handles [i++] = handle;
			print (vertPos);
		}
	}

	void OnDisable ()
	{
		// Destroys only the handles this component created.
		foreach (GameObject handle in handles)
			DestroyImmediate (handle);
	}

	void Update ()
	{
		for (int i=0; i<verts.Length; i++)
			verts [i] = handles [i].transform.localPosition;

		mesh.vertices = verts;
		// Keeps bounds and normals in step with the moved vertices, so culling and lighting follow
		// the edited shape.
		mesh.RecalculateBounds ();
		mesh.RecalculateNormals ();
	}

}
