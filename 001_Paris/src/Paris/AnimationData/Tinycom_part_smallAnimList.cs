namespace Paris.AnimationData
{
	/// <summary>
	/// The small stomping part of the computer boss.
	/// </summary>
	public enum Tinycom_part_smallAnimList
	{
		TinycomStompingSmallCycle,
		TinycomStompingSmallCyclehit,
		TinycomStompingSmallBreak
	}
}
