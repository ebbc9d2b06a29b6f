namespace AnimationOrTween
{
	/// <summary>
	/// Trigger controls what kind of events will cause the tween to activate.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Values are implicit by position, so inserting or reordering members shifts every later
		/// value.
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
