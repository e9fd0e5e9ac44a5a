/*
 * Diagram node that exposes indexed input and output slots, an editable editor rectangle and data
 * per output index.
 */
using UnityEngine;

namespace IODiagram
{
	public interface INode
	{
		int outputCount{get;}
		IOutput getOutput(int index);
		
		int inputCount{get;}
		IInput getInput(int index);
		
		Rect editorArea{get;set;}
		

		object getData(int outputIndex);
	}
}
