namespace AnimationOrTween
{
	/// <summary>
	/// What to do with the panel after the animation has finished.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// These values match Direction: -1 for reverse, 0 for none, 1 for forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
