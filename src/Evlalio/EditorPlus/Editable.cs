using System;

namespace Evlalio.EditorPlus
{
	/// <summary>
	/// Marks a field or property the editor lets you edit.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class Editable : Attribute
	{
	}
}
