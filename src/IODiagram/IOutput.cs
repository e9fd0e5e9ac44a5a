namespace IODiagram
{
	/// <summary>
	/// Output slot of a node.
	/// </summary>
	public interface IOutput : ISlot
	{
	}
}
