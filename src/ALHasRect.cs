/*
 * Lets layout objects report their local rectangle, either returned directly or written into call
 * arguments.
 */
using UnityEngine;

public interface ALHasRect
{
	Rect getLocalRect();

	void getLocalRect( ALLocalRectCallArgs args );
}
