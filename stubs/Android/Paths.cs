// Stand-in for the phone-side Java class com.evlalio.file.Paths: the pictures folder, the gallery scan and the share sheet.
using System;
using System.Collections.Generic;
using System.IO;
using android.app;

namespace com.evlalio.file
{
	public class Paths
	{
		// Files scanned into the phone's gallery, in order.
		public static readonly List<string> Gallery = new List<string>();
		// The last share request the share sheet got: the file and the text it is shared with.
		public static string SharedFile, SharedText;

		// The pictures folder (PHONE_PICTURES, default <temp>/phone-pictures), created when missing.
		public static string getImagesFile()
		{
			string dir = Environment.GetEnvironmentVariable("PHONE_PICTURES");
			if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "phone-pictures");
			Directory.CreateDirectory(dir);
			return dir;
		}

		public static void ScaneMedia(Activity activity, string path)
		{
			Gallery.Add(path);
			Console.WriteLine("gallery: added " + path);
		}

		public static void ShareView(Activity activity, string path, string name)
		{
			if (path == null || !File.Exists(path))
			{
				Console.WriteLine("share: no file to share (" + path + ")");
				return;
			}
			SharedFile = path;
			SharedText = name;
			Console.WriteLine("share: " + path + " with \"" + name + "\"");
		}
	}
}
