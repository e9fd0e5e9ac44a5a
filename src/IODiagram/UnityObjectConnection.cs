namespace IODiagram
{
	/// <summary>
	/// Link from an input slot to the node that feeds it.
	/// </summary>
	public class UnityObjectConnection
	{
	}
}
