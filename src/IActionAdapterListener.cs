/*
 * Callback that receives the sender, a delta time, a progress value and an opaque pocket object.
 */
using UnityEngine;

public interface IActionAdapterListener
{
	void Update (object sender, float deltaTime, float progress, object pocket);
}
