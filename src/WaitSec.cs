/// <summary>
/// Only waits its time; callers use its onFinish.
/// </summary>
public class WaitSec : AbstractAction
{
	public WaitSec(float time)
		: base(time)
	{
	}

	public override void Update(float deltaTime, float progress)
	{
	}
}
