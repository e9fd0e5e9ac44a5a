// Stand-in for the AR SDK (Vuforia): IUnityPlayer and the per-platform players.
namespace Vuforia
{
	public interface IUnityPlayer
	{
	}

	public class NullUnityPlayer : IUnityPlayer
	{
	}

	public class AndroidUnityPlayer : IUnityPlayer
	{
	}

	public class IOSUnityPlayer : IUnityPlayer
	{
	}

	public class PlayModeUnityPlayer : IUnityPlayer
	{
	}
}
