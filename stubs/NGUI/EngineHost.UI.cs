// Stand-in for the engine (UnityEngine): the host's UI input, taps on UI buttons and drags on scroll views.
namespace UnityEngine
{
	public static partial class EngineHost
	{
		// A tap on the button: its onClick list runs when it is enabled and shown; false when it did not.
		public static bool ClickButton(UIButton button)
		{
			if (!button.isEnabled || !button.enabled || !button.gameObject.activeInHierarchy)
				return false;
			EventDelegate.Execute(button.onClick);
			return true;
		}

		// A finger put down on the scroll view's content, moved by delta and lifted: onStoppedMoving follows.
		public static void DragScrollView(UIScrollView scrollView, Vector2 delta)
		{
			scrollView.dragBy(delta);
		}
	}
}
