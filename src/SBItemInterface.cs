/*
 * Generated item that can prepare itself, expose its Transform and take a color.
 */
using UnityEngine;

public interface SBItemInterface
{
	void prepare ();
	Transform Tr{get;}
	void setColor (Color color);
}
