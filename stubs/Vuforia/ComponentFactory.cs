// Stand-in for the AR SDK (Vuforia): the behaviour component factory, its setter attribute and WireframeBehaviour.
using System;
using UnityEngine;

namespace Vuforia
{
	public interface IBehaviourComponentFactory
	{
	}

	public static class BehaviourComponentFactory
	{
		public static IBehaviourComponentFactory Instance { get; set; }
	}

	public class VuforiaBehaviourComponentFactory : IBehaviourComponentFactory
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class FactorySetter : Attribute
	{
	}

	public class WireframeBehaviour : MonoBehaviour
	{
	}
}
