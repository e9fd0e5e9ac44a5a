/*
 * Common slot shape shared by inputs and outputs: a name and an integer type.
 */
namespace IODiagram
{
	public interface ISlot
	{
		string name{get;}
		int Type{get;}
	}
}
