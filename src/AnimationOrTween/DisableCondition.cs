namespace AnimationOrTween
{
	/// <summary>
	/// Animation and tween's disable mode.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Sign matches the direction after which to disable.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
