// Stand-in for the AR SDK (Vuforia): TrackableBehaviour and the tracker/trackable event handler interfaces.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	public interface ITrackerEventHandler
	{
		void OnInitialized();
		void OnTrackablesUpdated();
	}

	public abstract class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { UNKNOWN, NOT_FOUND, DETECTED, TRACKED }

		[SerializeField]
		private string mTrackableName;
		private Status mStatus = Status.UNKNOWN;
		private readonly List<ITrackableEventHandler> mHandlers = new List<ITrackableEventHandler>();

		public string TrackableName { get { return mTrackableName; } }

		// A new handler is told the current status at once, so it starts in step with the tracker.
		public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
		{
			mHandlers.Add(handler);
			handler.OnTrackableStateChanged(mStatus, mStatus);
		}

		// Called by the tracker with the trackable's new status; handlers hear only of changes.
		public void OnTrackerUpdate(Status newStatus)
		{
			Status previous = mStatus;
			mStatus = newStatus;
			if (previous == newStatus)
				return;
			foreach (ITrackableEventHandler handler in mHandlers.ToArray())
				handler.OnTrackableStateChanged(previous, newStatus);
		}
	}
}
