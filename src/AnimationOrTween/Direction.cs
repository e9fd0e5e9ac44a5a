namespace AnimationOrTween
{
	/// <summary>
	/// Animation or tween events's direction.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Sign matches playback direction; Toggle flips the current one.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
