// Stand-in for the AR SDK (Vuforia): QCARAbstractBehaviour, the SDK's life cycle on the AR camera.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	public abstract class QCARAbstractBehaviour : MonoBehaviour
	{
		private IUnityPlayer mUnityPlayer;
		private readonly List<ITrackerEventHandler> mTrackerEventHandlers = new List<ITrackerEventHandler>();

		public IUnityPlayer UnityPlayer { get { return mUnityPlayer; } }

		public void SetUnityPlayerImplementation(IUnityPlayer implementation)
		{
			mUnityPlayer = implementation;
		}

		// A handler registered after start-up is told at once that the SDK is initialized.
		public void RegisterTrackerEventHandler(ITrackerEventHandler handler)
		{
			mTrackerEventHandlers.Add(handler);
			if (QCARManager.Instance.Initialized)
				handler.OnInitialized();
		}

		public Rect GetViewportRectangle()
		{
			return new Rect(0, 0, Screen.width, Screen.height);
		}

		public ScreenOrientation GetSurfaceOrientation()
		{
			return Screen.orientation;
		}

		private void Start()
		{
			QCARManager.Instance.Initialized = true;
			foreach (ITrackerEventHandler handler in mTrackerEventHandlers.ToArray())
				handler.OnInitialized();
		}

		private void Update()
		{
			foreach (ITrackerEventHandler handler in mTrackerEventHandlers.ToArray())
				handler.OnTrackablesUpdated();
		}
	}
}
