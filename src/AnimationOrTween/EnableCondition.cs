namespace AnimationOrTween
{
	/// <summary>
	/// What to do with the panel before animation is started.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Values are implicit by position, so reordering members changes their numbers.
		/// </summary>
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState,
	}
}
