/*
 * Shows or hides this object's subtree as its trackable is found or lost. Start looks up a
 * TrackableBehaviour on the same object and registers this component as its event handler;
 * OnTrackableStateChanged then sends DETECTED or TRACKED to OnTrackingFound and every other status
 * to OnTrackingLost. Those two set the enabled flag of all renderers, colliders and
 * WireframeBehaviour components under this object, and log the trackable's name.
 */
using UnityEngine;

namespace Vuforia
{
public class WireframeTrackableEventHandler : MonoBehaviour,
											  ITrackableEventHandler
{
	#region PRIVATE_MEMBER_VARIABLES
	
	private TrackableBehaviour mTrackableBehaviour;
	
	#endregion // PRIVATE_MEMBER_VARIABLES



	#region UNTIY_MONOBEHAVIOUR_METHODS
	
	void Start()
	{
		mTrackableBehaviour = GetComponent<TrackableBehaviour>();
		// Without a TrackableBehaviour on this object, nothing is registered.
		if (mTrackableBehaviour)
		{
			mTrackableBehaviour.RegisterTrackableEventHandler(this);
		}
	}
	
	#endregion // UNTIY_MONOBEHAVIOUR_METHODS
	
	
	
	#region PUBLIC_METHODS

    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // Every other status counts as lost, and previousStatus is not consulted.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED)
        {
            OnTrackingFound();
        }
        else
        {
            OnTrackingLost();
        }
    }
    #endregion // PUBLIC_METHODS



    #region PRIVATE_METHODS
    private void OnTrackingFound()
	{
		// Passing true includes components on inactive children, so they are switched too and take
		// effect once those children are activated.
		Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
		Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
		WireframeBehaviour[] wireFrame = GetComponentsInChildren<WireframeBehaviour>(true); 

		// Enable rendering:
		foreach (Renderer component in rendererComponents)
		{
			component.enabled = true;
		}

		// Enable colliders:
		foreach (Collider component in colliderComponents)
		{
			component.enabled = true;
		}

		// enable wireframe
		foreach (WireframeBehaviour w in wireFrame)
		{
			w.enabled = true;
		}
		Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
	}
	
	
	private void OnTrackingLost()
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
		Collider[] colliders = GetComponentsInChildren<Collider>(true);
		WireframeBehaviour[] wireFrame = GetComponentsInChildren<WireframeBehaviour>(true); 
		// Disable rendering:
		foreach (Renderer component in renderers)
		{
			component.enabled = false;
		}

		// Disable colliders:
		foreach (Collider component in colliders)
		{
			component.enabled = false;
		}

		foreach (WireframeBehaviour w in wireFrame)
		{
			w.enabled = false;
		}
		Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
	}    
	#endregion // PRIVATE_METHODS
}
}
