// Stand-in for the engine (UnityEngine): Debug, writing to the console.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
	}
}
