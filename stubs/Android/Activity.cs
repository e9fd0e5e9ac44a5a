// Stand-in for the phone's Android framework: android.app.Activity, a running screen of an app.
namespace android.app
{
	public class Activity { }
}
