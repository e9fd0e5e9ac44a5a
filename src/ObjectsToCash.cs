/*
 * Asset listing objects, each flagged for whether an instantiate wrapper should be generated for
 * it. Shared loads it from Resources on first use, and Construct returns an empty instance with
 * its list ready.
 */
using UnityEngine;

using System.Collections.Generic;

//This ResourceObject used to cash your own objects to generate Instantiate wrappers
public class ObjectsToCash : ScriptableObject {

	public const string RESOURCE_PATH = "Shared/ObjectsToCash";

	private static ObjectsToCash shared;

	public static ObjectsToCash Shared
	{
		get
		{
			if(shared==null)
			{
				shared = (ObjectsToCash)Resources.Load(RESOURCE_PATH);
			}
			
			return shared;
		}
	}


	public List<ObjectProps> objList;

	[System.Serializable]
	public class ObjectProps
	{
		public UnityEngine.Object obj;
		public bool generateInstantiateFunc;

	}

	public static ObjectsToCash Construct()
	{
		ObjectsToCash objectProp = 
			ScriptableObject.CreateInstance<ObjectsToCash>();

		objectProp.objList = new List<ObjectProps>();

		return objectProp;

	}
	
	
}
