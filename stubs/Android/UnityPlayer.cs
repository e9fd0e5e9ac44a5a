// Stand-in for the engine's player on the phone: the Java class com.unity3d.player.UnityPlayer (the running activity).
namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static readonly android.app.Activity currentActivity = new android.app.Activity();
	}
}
