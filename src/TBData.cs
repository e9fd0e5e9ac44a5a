/// <summary>
/// The exported Toon Boom animation data that ToonBoomAnimation plays.
/// </summary>
[System.Serializable]
public class TBData
{
	[System.Serializable]
	public class AnimationInfo
	{
		/// <summary>
		/// eventFrames lists the frames that raise an animation event; the event's index is its
		/// position in the list.
		/// </summary>
		[System.Serializable]
		public class Clip
		{
			public int frameCount;
			public int[] eventFrames = new int[0];
		}

		public Clip[] animations;
		public float frameRate = 24;
	}

	public AnimationInfo animationInfo;
}
