namespace AnimationOrTween
{
	/// <summary>
	/// Animation and tween priority settings.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// What to do when the target is disabled.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}
