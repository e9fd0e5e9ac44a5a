/*
 * Source of indexed items: a count, a name and an item per index, plus a prepare step.
 */
using UnityEngine;

public interface SBItemGeneratorInterface
{
	SBItemInterface generateItem (int index);
	int itemCount{get;}
	string getItemName (int index);
	void prepare ();
}
