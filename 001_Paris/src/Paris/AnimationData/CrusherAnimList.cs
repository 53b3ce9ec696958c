namespace Paris.AnimationData
{
	/// <summary>
	/// The crusher hazard's animations.
	/// </summary>
	public enum CrusherAnimList
	{
		Idle
	}
}
