/*
 * Scene objects that answer a ray with a SelectableObjectRayHit result.
 */
using UnityEngine;

public interface ISelectableSceneObject
{
	SelectableObjectRayHit rayCast(Ray ray);
}
