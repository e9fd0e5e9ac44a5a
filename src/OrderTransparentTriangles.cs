/*
 * Reorders a mesh's triangles back to front from a camera so transparent faces draw in order.
 * Start records each triangle's start index and world-space centre once. On every 80th LateUpdate,
 * while the renderer is visible, it computes squared distances to the camera and sorts farthest
 * first. It then writes the triangle indices back to the mesh in that order.
 */
using UnityEngine;
using System;

public class OrderTransparentTriangles : MonoBehaviour 
{
	struct triangle : IComparable<triangle>
	{
		public int startIndex;
		public float distance;
		public Vector3 center;

		public int CompareTo (triangle other)
		{
			// Sorts farthest first, so distant triangles draw before near ones.
			return other.distance.CompareTo(distance);
		}
	}
	public Transform tr;
	public MeshFilter mf;
	
	public Transform cam;

	private triangle[] centers;
	private int[] tri;
	private int[] tri2;

	private int update;

	private Renderer renderer;

	void Start () 
	{
		if(tr==null)
			tr=transform;
		if(mf==null)
			mf=GetComponent<MeshFilter>();
		renderer=mf.GetComponent<Renderer>();
		var v=mesh.vertices;
		tri=mesh.triangles;
		tri2=new int[tri.Length];
		centers=new triangle[tri.Length/3];
		for (int i = 0; i < centers.Length; i++) {
			var c=centers[i];
			c.startIndex=i*3;
			int j=c.startIndex;
			// Centres are computed only here, so the order stays right only while the object
			// neither moves nor deforms.
			c.center=tr.TransformPoint((v[tri[j]]+v[tri[j+1]]+v[tri[j+2]])*0.333333f);
			centers[i]=c;
		}
		if(cam==null)
			cam=Camera.main.transform;
	}

	Mesh mesh
	{
		get{
			return mf.mesh;
		}
	}
	void LateUpdate()
	{
		update++;
		// At the 60 fps target this sorts about every 1.33 s.
		if(update%80!=0)
			return;
		if(!renderer.isVisible)
			return;
		var p=cam.position;
		for (int i = 0; i < centers.Length; i++) {
			var c=centers[i];
			// Squared distance gives the same order as distance without a square root.
			c.distance=Vector3.SqrMagnitude(p-c.center);
			centers[i]=c;
		}
		Array.Sort(centers);
		for (int i = 0; i < centers.Length; i++) {
			int si=centers[i].startIndex;
			int ti=i*3;
			// startIndex always points into the unchanged tri array, so each sort reads the source
			// order, not the previous result.
			tri2[ti]=tri[si];
			tri2[ti+1]=tri[si+1];
			tri2[ti+2]=tri[si+2];
		}
		mesh.triangles=tri2;
	}
}
