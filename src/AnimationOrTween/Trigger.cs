namespace AnimationOrTween
{
	/// <summary>
	/// Animation or tween event trigger.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// UI events that can start an animation or tween.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
