/// <summary>
/// Result of ISelectableSceneObject.rayCast; distance is from the ray's origin.
/// </summary>
public struct SelectableObjectRayHit
{
	public bool hit;
	public float distance;

	public SelectableObjectRayHit(bool hit, float distance)
	{
		this.hit = hit;
		this.distance = distance;
	}
}
