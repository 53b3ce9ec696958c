using Paris.AnimationData;

namespace Paris.Game.Data
{
	/// <summary>
	/// Christmas tree knife itemization data.
	/// </summary>
	public class ChrismasTree : KnifeInfo
	{
		/// <summary>
		/// Gets the sound for KnifeAttack
		/// </summary>
		public override SndID Sound { get { return SndID.KnifeAttackXmasTree; } }
		/// <summary>
		/// Gets the localization ID for this knife's name.
		/// </summary>
		/// <value>The name ID.</value>
		public override int NameLocID { get { return 2031; } }
		/// <summary>
		/// Gets the localization ID for this knife's description.
		/// </summary>
		/// <value>The description ID.</value>
		public override int DescriptionLocID { get { return 2032; } }
		/// <summary>
		/// Gets the base damage of this knife.
		/// </summary>
		/// <value>The base damage.</value>
		public override float RawDamage { get { return 200; } }
		/// <summary>
		/// Gets the elemental component of this knife's damage.
		/// </summary>
		/// <value>The elemental damage.</value>
		public override float ELMDamage { get { return 100; } }
		/// <summary>
		/// Gets the type of the elemental damage of this knife.
		/// </summary>
		/// <value>The type of the element.</value>
		public override ElementalType ElmType { get { return ElementalType.Cryogenic; } }
		/// <summary>
		/// Gets the type of the animation to attack with.
		/// </summary>
		/// <value>The type of the knife animation.</value>
		public override int KnifeAnim { get { return (int)KnivesAnimList.Christmas; } }
		/// <summary>
		/// Gets the required rank.
		/// </summary>
		/// <value>The required rank.</value>
		public override Ranks RequiredRank { get { return Ranks.Recruit; } }
		/// <summary>
		/// Gets the buy price of this knife.
		/// </summary>
		/// <value>The price.</value>
		public override float Price { get { return 0; } }
	}
}
