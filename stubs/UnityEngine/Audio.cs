// Stand-in for the engine (UnityEngine): AudioClip (its length read from a WAV header) and AudioSource (nothing is heard).
using System;
using System.Text;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		// Reads the RIFF/WAVE header: length = samples / rate; null when the bytes are no WAV.
		internal static AudioClip fromWav(byte[] b, string name)
		{
			if (b == null || b.Length < 12 || Encoding.ASCII.GetString(b, 0, 4) != "RIFF" || Encoding.ASCII.GetString(b, 8, 4) != "WAVE")
				return null;
			int rate = 0, blockAlign = 0;
			for (int p = 12; p + 8 <= b.Length; )
			{
				string id = Encoding.ASCII.GetString(b, p, 4);
				int size = BitConverter.ToInt32(b, p + 4);
				if (id == "fmt " && p + 22 <= b.Length)
				{
					rate = BitConverter.ToInt32(b, p + 12);
					blockAlign = BitConverter.ToInt16(b, p + 20);
				}
				else if (id == "data")
				{
					if (rate <= 0 || blockAlign <= 0) return null;
					return new AudioClip { name = name, length = (float)(size / blockAlign) / rate };
				}
				p += 8 + size + (size & 1);
			}
			return null;
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
	}
}
