namespace Paris.AnimationData
{
	/// <summary>
	/// The cloud fight animations; ViolenceKing also plays the one after Jump (Jump + 1).
	/// </summary>
	public enum Cumulonimbus_fightAnimList
	{
		Jump
	}
}
