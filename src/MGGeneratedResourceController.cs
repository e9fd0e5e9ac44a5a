/*
 * Asset that lists objects, each with an editor type name, paired with an interface for creating
 * and removing generated resources. Shared loads it once from Resources, and construct makes an
 * empty in-memory one.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class MGGeneratedResourceController : ScriptableObject {
	public interface ResourceGenerator
	{
		void deleteGeneratedResources(UnityEngine.Object obj);
		void generateResources(UnityEngine.Object obj);
		
	}

	public const string RESOURCE_PATH = "Shared/GeneratedResources";

	private static MGGeneratedResourceController _shared;
	public static MGGeneratedResourceController Shared {
		get{
			if(_shared==null)
			{
				// If no asset is found, _shared stays null and the next access tries loading
				// again.
				_shared = (MGGeneratedResourceController)Resources.Load(RESOURCE_PATH);
			}
			return _shared;
		}
	}


	[Serializable]
	public class GeneratorInfo
	{
		[SerializeField]
		public UnityEngine.Object obj;

		public string editorType;
	}

	[SerializeField]
	public List<GeneratorInfo> generators;

	public static MGGeneratedResourceController construct()
	{
		MGGeneratedResourceController controller = ScriptableObject.CreateInstance<MGGeneratedResourceController>();
		controller.generators = new List<GeneratorInfo>();

		return controller;
	}
	
	
}
