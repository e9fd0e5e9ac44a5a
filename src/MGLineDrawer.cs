/*
 * Draws textured quads between two points with Graphics.DrawMesh, using a pool of four-vertex
 * meshes. Meshes handed out during a frame go onto an in-use stack and return to the free stack on
 * the first draw of a later frame, so each draw within a frame gets its own mesh. Shared static
 * vertex and UV arrays hold the fixed bottom corners, and each draw fills in the top corners for
 * its length before assigning them to the mesh.
 */
using UnityEngine;
using System.Collections.Generic;
public class MGLineDrawer {
    struct Element
    {
        public Mesh mesh;
        public Element(Mesh m)
        {
            mesh = m;
        }
    }
    static Stack<Element> meshStack;
    static Stack<Element> inUse;
    static Vector3[] vertCash;
    static Vector2[] uvCash;
    static int lastFrame = 0;
    static MGLineDrawer()
    {
		Initialize ();
    }
	public static void Initialize() {
		// Runs from the static constructor; the pool and arrays are built only once, while
		// lastFrame is reset on every call.
		lastFrame = Time.frameCount;
		if(meshStack == null)
		{
			vertCash = new Vector3[4];
			vertCash[0] = new Vector3(0.5f, 0 , 0);
			vertCash[1] = new Vector3(-0.5f, 0, 0);
			uvCash = new Vector2[4];
			uvCash[0] = new Vector2(0, 0);
			uvCash[1] = new Vector2(0, 1);
			
			
			meshStack = new Stack<Element>();
			inUse = new Stack<Element>();
			// Ten meshes are prebuilt; getElement creates more when the free stack is empty.
			for(int i = 0; i < 10; i++)
			{
				meshStack.Push(new Element(generateMesh()));
			}
		}
	}
    static Mesh generateMesh()
    {
        return new Mesh
        {
            vertices = vertCash,
            triangles = new int[]{
			0, 1, 2, 0, 2, 3,
			},
            normals = new Vector3[4],
            uv = uvCash
        };
    }
    static Element getElement()
    {
        if(meshStack.Count > 0)
        {
            var el = meshStack.Pop();
            inUse.Push(el);
			
			
            return el;
        }
        else
        {
            var el = new Element(generateMesh());
            inUse.Push(el);
			
            return el;
        }
    }
    public static void drawRope(Vector3 startPos, Vector3 endPos, Material mat, Color c, Vector2 scl)
    {
		var tex = mat.mainTexture;
		if(tex)
		{
			// With a texture, both scale factors are multiplied by its pixel width.
			scl *= tex.width;
		}
		int cFrame = Time.frameCount;
		// The first draw of a new frame recycles every mesh used in earlier frames.
		if(cFrame != lastFrame)
		{
			while(inUse.Count > 0) {
				meshStack.Push( inUse.Pop());
			}
				lastFrame = cFrame;
		} 
        var el = getElement();
        var vec = endPos - startPos;
        float l = vec.sqrMagnitude; 
        float m = Mathf.Sqrt(l);
        float cos = scl.x * vec.x / m;
        float sin = scl.x*vec.y / m;

        // Column 1, (cos, sin), maps local y along the segment, and column 0, (sin, -cos), maps
        // local x across it, both scaled by scl.x; translation is startPos. Example: start at the
        // origin, end (3,4), scl.x 2 give cos 1.2 and sin 1.6, and local height 2.5 lands at
        // (3,4).
        var mtx = new Matrix4x4 {
            m00 = sin,
            m01 = cos,
            m10 = -cos,
            m11 = sin,
            m22 = 1,
            m33 = 1,
            m03 = startPos.x,
            m13 = startPos.y,
            m23 = startPos.z,
        };

        // Quad height in local units is the length over the width factor, so it spans exactly the
        // segment; U runs to length over scl.y, so the texture repeats along the rope.
        float uvX = m/ scl.y;
        float y = m/ scl.x;
		
        vertCash[2] = new Vector3(-0.5f, y, 0);
        vertCash[3] = new Vector3(0.5f, y, 0);

        uvCash[2] = new Vector2(uvX, 1);
        uvCash[3] = new Vector2(uvX, 0);

        el.mesh.vertices = vertCash;
        el.mesh.uv = uvCash;

        var mpb = new MaterialPropertyBlock();
        // The tint is halved before it is passed as _TintColor.
        mpb.AddColor("_TintColor", c*0.5f);

        Graphics.DrawMesh(el.mesh, mtx, mat, 0, null, 0, mpb);
    }
}
