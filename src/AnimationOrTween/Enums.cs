namespace AnimationOrTween
{
	/// <summary>
	/// Direction the animation should play.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What to do if the target game object is disabled.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// What to do with the target game object after the animation completes.
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
