using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Collections
{
	/// <summary>
	/// List whose indexes stay fixed; holes read as null and are skipped by enumeration.
	/// </summary>
	[Serializable]
	public class ConstantIndexedList<T> : IEnumerable<KeyValuePair<int, T>> where T : class
	{
		[SerializeField]
		List<T> elements = new List<T>();

		public int count
		{
			get{ return elements.Count; }
		}

		/// <summary>
		/// Setting past the end grows the list with holes up to index.
		/// </summary>
		public T this[int index]
		{
			get{ return elements[index]; }
			set{
				while(elements.Count <= index)
					elements.Add(null);
				elements[index] = value;
			}
		}

		public bool tryGetElement(int index, out T value)
		{
			value = null;
			if(index >= 0 && index < elements.Count)
				value = elements[index];
			return value != null;
		}

		public IEnumerator<KeyValuePair<int, T>> GetEnumerator()
		{
			for (int i = 0; i < elements.Count; i++)
			{
				if(elements[i] != null)
					yield return new KeyValuePair<int, T>(i, elements[i]);
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
