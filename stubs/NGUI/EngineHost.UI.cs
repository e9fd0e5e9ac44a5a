// Stand-in for the engine (UnityEngine): the host's UI input, taps on UI buttons and drags on scroll views.
namespace UnityEngine
{
	public static partial class EngineHost
	{
		// A tap on the button: its onClick list runs when it is enabled and shown.
		public static void ClickButton(UIButton button)
		{
			button.click();
		}

		// A finger put down on the scroll view's content, moved by delta and lifted: onStoppedMoving follows.
		public static void DragScrollView(UIScrollView scrollView, Vector2 delta)
		{
			scrollView.press(true);
			scrollView.drag(delta);
			scrollView.press(false);
		}
	}
}
