using UnityEngine;

public static class MonoBehaviourExtension
{
	/// <summary>
	/// Destroy while playing, DestroyImmediate in edit mode. While playing a GameObject is first
	/// taken out of its parent, so a layout in the same frame sees only the live children.
	/// </summary>
	public static void DestroyObj(this MonoBehaviour mb, Object obj)
	{
		if(Application.isPlaying)
		{
			GameObject go = obj as GameObject;
			if(go != null)
				go.transform.parent = null;
			Object.Destroy(obj);
		}
		else
			Object.DestroyImmediate(obj);
	}

	public static Matrix4x4 newPositionMatrix(float x, float y, float z)
	{
		Matrix4x4 m = Matrix4x4.identity;
		m.m03 = x;
		m.m13 = y;
		m.m23 = z;
		return m;
	}

	public static Matrix4x4 newPositionMatrix(Vector2 pos)
	{
		return newPositionMatrix(pos.x, pos.y, 0);
	}

	public static T instantiate<T>(T original) where T : Object
	{
		return (T)Object.Instantiate(original);
	}

	/// <summary>
	/// Z angle in degrees, as particles take it.
	/// </summary>
	public static float getZAngle(this Transform tr)
	{
		return tr.eulerAngles.z;
	}

	/// <summary>
	/// Sets the local z angle, given in radians.
	/// </summary>
	public static void setZAngle(this Transform tr, float angle)
	{
		var e = tr.localEulerAngles;
		e.z = angle * Mathf.Rad2Deg;
		tr.localEulerAngles = e;
	}

	/// <summary>
	/// Where the ray meets the transform's local z = 0 plane, in local x, y.
	/// </summary>
	public static Vector2 localZPanelOffset(this Transform tr, Ray ray)
	{
		Vector3 o = tr.InverseTransformPoint(ray.origin);
		Vector3 d = tr.InverseTransformPoint(ray.origin + ray.direction) - o;
		Vector3 p = o - d * (o.z / d.z);
		return new Vector2(p.x, p.y);
	}

	/// <summary>
	/// Colours what the object shows; with traversal its children too.
	/// </summary>
	public static void ChangeColor(this Transform tr, Color color, bool traversal)
	{
		var fd = tr.GetComponent<FrameDisplayer>();
		if(fd)
		{
			fd.RealColor = color;
		}
		else
		{
			var r = tr.GetComponent<Renderer>();
			if(r)
				r.material.color = color;
		}
		if(traversal)
		{
			for (int i = 0; i < tr.childCount; i++)
				tr.GetChild(i).ChangeColor(color, true);
		}
	}
}
