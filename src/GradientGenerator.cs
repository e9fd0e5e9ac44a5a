/*
 * Builds and holds the mesh for a vertical color gradient. Each color becomes a horizontal pair of
 * vertices at its location times the height, and consecutive pairs are joined by two triangles.
 * The serialized colors, locations and size let refreshMesh rebuild the mesh into the stored
 * instance. generateObject wraps that mesh in a new GameObject that uses a shared alpha-blended
 * material.
 */
using UnityEngine;

[System.Serializable]
public class GradientGenerator {
    [SerializeField]
    Mesh mesh;
    /// <summary>
    /// Private, so instances come from contruct or from deserialization.
    /// </summary>
    GradientGenerator()
    {

    }

    [SerializeField]
    Vector2 size;
    [SerializeField]
    Color[] colors;
    [SerializeField]
    float[] locations;
    
    static Material mat;
    static Material Mat
    {
        get
        {
            if (!mat)
            {
                // Created on first use and shared by every object that generateObject produces.
                mat = new Material(Shader.Find("Mobile/Particles/Alpha Blended"));
                mat.renderQueue = 2890;
            }
            return mat;
        }
    }
    public static Mesh generateMesh(Color[] colors, float[] locations, Vector2 size, Mesh mesh = null)
    {
        // locations needs at least as many entries as colors, and each entry is a fraction of
        // size.y. Example: three colors at 0, 0.5 and 1 with size (2,4) place vertex rows at y 0,
        // 2 and 4, spanning x 0 to 2.
        var verts = new Vector3[colors.Length*2];
        var cols = new Color[verts.Length];
        var normals = new Vector3[verts.Length];
        var uvs = new Vector2[verts.Length];
        for (int i = 0; i < colors.Length; i++)
        {
            int j = i * 2;
            int k = j + 1;
            float y = size.y * locations[i];
            verts[j] = new Vector3(0, y, 0);
            verts[k] = new Vector3(size.x, y, 0);
            cols[j] = colors[i];
            cols[k] = colors[i];
            normals[j] = new Vector3(0, 0, -1);
            normals[k] = new Vector3(0, 0, -1);
        }
        // Joins each row to the next with two triangles. Example: for i=1, k=2 gives triangles
        // (2,3,4) and (3,4,5). A single color yields no triangles.
        var tris = new int[(colors.Length - 1) * 6];
        for (int i = 0; i < colors.Length-1; i++)
        {
            int j = i * 6;
            int k = i * 2;
            tris[j] = k;
            tris[j+1] = k+1;
            tris[j+2] = k+2;
            tris[j + 3] = k + 1;
            tris[j + 4] = k + 2;
            tris[j + 5] = k + 3;
        }
        // A mesh that was passed in is cleared and reused.
        if(mesh == null)
        {
            mesh = new Mesh();
        }
        else
        {
            mesh.Clear();
        }
        mesh.vertices = verts;
        mesh.triangles = tris;
        // UVs are left at zero; the gradient comes only from vertex colors.
        mesh.uv = uvs;
        mesh.normals = normals;
        mesh.colors = cols;
        return mesh;
    }
    public Color[] Colors
    {
        get
        {
            return colors;
        }
    }
    public float[] Locations
    {
        get
        {
            return locations;
        }
    }
    public static GradientGenerator contruct(Color[] colors, float[] locations, Vector2 size)
    {

        return new GradientGenerator
        {
            mesh = generateMesh(colors, locations, size),
            size = size,
            colors = colors,
            locations = locations,
        };
    }
    public void setProperties(Color[] colors, float[] locations)
    {
        this.colors = colors;
        this.locations = locations;
        refreshMesh();
    }
    public void refreshMesh()
    {
        // Passing the held mesh makes generateMesh clear and refill that same object, so
        // MeshFilters already sharing it pick up the change.
        mesh = generateMesh(colors, locations, size, mesh);
    }
    public Transform generateObject()
    {
        var s = new Vector2();
        return generateObject(out s);
    }
    public Transform generateObject(out Vector2 size)
    {
        var g = new GameObject("gradient");
        var mr = g.AddComponent<MeshRenderer>();
        var mf = g.AddComponent<MeshFilter>();
        mr.sharedMaterial = Mat;
        // Rebuilds from the stored colors, locations and size when no mesh is held.
        if(mesh == null)
        {
            refreshMesh();
        }
        // Every generated object shares this one mesh, so a later setProperties changes all of
        // them.
        mf.sharedMesh = mesh;
        size = this.size;
        return g.transform;
    } 
    public float width
    {
        get
        {
            return size.x;
        }
    }
}
