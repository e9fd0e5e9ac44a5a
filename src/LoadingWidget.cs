using UnityEngine;

public class LoadingWidget : MonoBehaviour {
	public UIWidget widget;
	float angle=0;

	public void setEnabled (bool enabled)
	{
		gameObject.SetActive(enabled);
	}

	// Update is called once per frame
	void Update () 
	{
		// Turns -4π radians per second, which is two full turns each second.
		angle-=Time.deltaTime*2*2*Mathf.PI;
		widget.cachedTransform.setZAngle(angle);
	}
}
