using Paris.AnimationData;

namespace Paris.Game.Data
{
	/// <summary>
	/// Exclusive knife.
	/// </summary>
	public class ExclusiveKnife : KnifeInfo
	{
		/// <summary>
		/// Gets the localization ID for this knife's name.
		/// </summary>
		/// <value>The name ID.</value>
		public override int NameLocID { get { return 3977; } }
		/// <summary>
		/// Gets the localization ID for this knife's description.
		/// </summary>
		/// <value>The description ID.</value>
		public override int DescriptionLocID { get { return 3978; } }
		/// <summary>
		/// Gets the base damage of this knife.
		/// </summary>
		/// <value>The base damage.</value>
		public override float RawDamage { get { return 1200; } }
		/// <summary>
		/// Gets the type of the animation to attack with.
		/// </summary>
		/// <value>The type of the knife animation.</value>
		public override int KnifeAnim { get { return (int)KnivesAnimList.Ultrahard; } }

		/// <summary>
		/// Gets what kind of materials this knife requires.
		/// </summary>
		/// <value>The materials needed.</value>
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }

		/// <summary>
		/// This recipe needs one DoomsdayPlate and one TaintedBlood, plus quality metals. The array
		/// is static, so every ExclusiveKnife returns the same instance. It overrides no elemental
		/// damage, sound, rank or price, so those come from KnifeInfo.
		/// </summary>
		private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
		{
			new MaterialRequirement( ItemType.QualityTitanium, 8 ),
			new MaterialRequirement( ItemType.QualitySteel, 6 ),
			new MaterialRequirement( ItemType.DoomsdayPlate, 1 ),
			new MaterialRequirement( ItemType.TaintedBlood, 1 )
		};
	}
}
