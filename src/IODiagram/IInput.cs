/*
 * Input slot of a diagram node, tied to a source connection and to that source's output slot
 * index.
 */
namespace IODiagram
{
	public interface IInput : ISlot
	{
		UnityObjectConnection source{get;set;}
		int sourceOutputSlotIndex{get;}
	}
}
