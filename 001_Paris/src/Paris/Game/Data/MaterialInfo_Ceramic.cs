/*
 * Maps each material type to a fixed pair of localization IDs and one pickup animation, with one
 * MaterialInfo subclass per material overriding three properties. Each getter returns a constant:
 * the name and description IDs are LocID members cast to int, and the animation is a
 * PickupsAnimList member. The classes declare no fields and share no state, so every instance of a
 * given class answers identically and the getters can be called in any order. Each material in
 * this pattern needs its own LocID Name and Desc pair and its own PickupsAnimList member, all
 * fixed at compile time.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	// The materials from Ceramic to RoboticClaw, between those of MaterialInfo_3280.cs and MaterialInfo.cs: their
	// names, descriptions and pickup animations. They sell at ItemInfo's default price.
	public class Ceramic : MaterialInfo
	{
		/// <summary>
		/// The cast yields the LocID member's underlying integer because the overridden property is
		/// typed int; if the LocID member is renamed or removed, this line stops compiling rather
		/// than failing at run time.
		/// </summary>
		public override int NameLocID { get { return (int)LocID.itmMaterialCeramicName; } }
		/// <summary>
		/// The Desc member must match the Name member above. Both are LocID values, so swapping
		/// them compiles and would show the description text where the name belongs.
		/// </summary>
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialCeramicDesc; } }
		/// <summary>
		/// PickupsAnimList members keep only the first letter capitalised. Ceramic is a single
		/// word, so its member matches the class name exactly; compound names further down do not.
		/// </summary>
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Ceramic; } }
	}

	/// <summary>
	/// Like every class here, Chromium adds nothing beyond the three overrides, so any other
	/// behaviour it has comes from MaterialInfo.
	/// </summary>
	public class Chromium : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialChromiumName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialChromiumDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Chromium; } }
	}

	public class Copper : MaterialInfo
	{
		/// <summary>
		/// Because the ID properties return a plain int, a wrong but valid LocID member compiles
		/// silently. Check that both IDs and the animation name the same material as the class.
		/// </summary>
		public override int NameLocID { get { return (int)LocID.itmMaterialCopperName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialCopperDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Copper; } }
	}

	/// <summary>
	/// The class and LocID members keep the acronym capitalised as CPUCooler, but the animation
	/// member is Cpucooler, so a case-sensitive search for the class name does not find the
	/// animation mapping.
	/// </summary>
	public class CPUCooler : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialCPUCoolerName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialCPUCoolerDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Cpucooler; } }
	}

	public class DepletedUranium : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialDepletedUraniumName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialDepletedUraniumDesc; } }
		/// <summary>
		/// Compound names lower-case every word after the first in PickupsAnimList, so
		/// DepletedUranium maps to Depleteduranium.
		/// </summary>
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Depleteduranium; } }
	}

	public class Diamond : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialDiamondName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialDiamondDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Diamond; } }
	}

	/// <summary>
	/// DoomsdayPlate and DoomsdayPod below are separate types with distinct IDs and animations. The
	/// shared prefix links them only by name, not in code.
	/// </summary>
	public class DoomsdayPlate : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialDoomsdayPlateName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialDoomsdayPlateDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Doomsdayplate; } }
	}

	public class DoomsdayPod : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialDoomsdayPodName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialDoomsdayPodDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Doomsdaypod; } }
	}

	public class ElectronTank : MaterialInfo
	{
		/// <summary>
		/// ElectronTank and NapalmTank share a suffix but nothing else. Each returns its own LocID
		/// pair and animation.
		/// </summary>
		public override int NameLocID { get { return (int)LocID.itmMaterialElectronTankName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialElectronTankDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Electrontank; } }
	}

	/// <summary>
	/// Fabric and QualityFabric are unrelated types in code. The Quality variant is a separate
	/// subclass with its own IDs, not a setting on this one.
	/// </summary>
	public class Fabric : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialFabricName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialFabricDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Fabric; } }
	}

	public class Feather : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialFeatherName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialFeatherDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Feather; } }
	}

	public class FetidPulp : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialFetidPulpName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialFetidPulpDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Fetidpulp; } }
	}

	public class Fiberglass : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialFiberglassName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialFiberglassDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Fiberglass; } }
	}

	public class FuelCell : MaterialInfo
	{
		/// <summary>
		/// Every getter in the file only returns a constant. Casting an enum to int does not
		/// allocate, so repeated calls, even every frame, cost the same and always return the same
		/// value.
		/// </summary>
		public override int NameLocID { get { return (int)LocID.itmMaterialFuelCellName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialFuelCellDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Fuelcell; } }
	}

	public class FusionCore : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialFusionCoreName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialFusionCoreDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Fusioncore; } }
	}

	/// <summary>
	/// Single-word materials such as Galena, Glass, Guano and Lead have animation members that
	/// match the class name exactly.
	/// </summary>
	public class Galena : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialGalenaName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialGalenaDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Galena; } }
	}

	public class Glass : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialGlassName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialGlassDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Glass; } }
	}

	/// <summary>
	/// GoldCoin and GoldCup below share only a prefix. Their LocID and animation members differ, so
	/// editing one mapping leaves the other unchanged.
	/// </summary>
	public class GoldCoin : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialGoldCoinName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialGoldCoinDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Goldcoin; } }
	}

	public class GoldCup : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialGoldCupName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialGoldCupDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Goldcup; } }
	}

	public class Guano : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialGuanoName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialGuanoDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Guano; } }
	}

	/// <summary>
	/// Four Gun-prefixed parts follow: capacitor, catalyst, cryocooler and igniter. Each has its
	/// own ID pair and animation, and nothing in this file groups them.
	/// </summary>
	public class GunCapacitor : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialGunCapacitorName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialGunCapacitorDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Guncapacitor; } }
	}

	public class GunCatalyst : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialGunCatalystName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialGunCatalystDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Guncatalyst; } }
	}

	public class GunCryocooler : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialGunCryocoolerName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialGunCryocoolerDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Guncryocooler; } }
	}

	public class GunIgniter : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialGunIgniterName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialGunIgniterDesc; } }
		/// <summary>
		/// This animation member is spelled Gunignitor, while the class and both LocID members use
		/// Igniter. A search for either spelling alone finds only part of this mapping.
		/// </summary>
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Gunignitor; } }
	}

	public class ImperialAlloy : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialImperialAlloyName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialImperialAlloyDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Imperialalloy; } }
	}

	/// <summary>
	/// IncisorThorn and IneffableOrgan below follow the same compound-name rule, giving
	/// Incisorthorn and Ineffableorgan as their animation members.
	/// </summary>
	public class IncisorThorn : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialIncisorThornName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialIncisorThornDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Incisorthorn; } }
	}

	public class IneffableOrgan : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialIneffableOrganName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialIneffableOrganDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Ineffableorgan; } }
	}

	public class IronMuzzle : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialIronMuzzleName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialIronMuzzleDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Ironmuzzle; } }
	}

	/// <summary>
	/// JewelCrown and KinglyStone below are plain materials like the rest. Their names give them no
	/// special handling in this file.
	/// </summary>
	public class JewelCrown : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialJewelCrownName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialJewelCrownDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Jewelcrown; } }
	}

	public class KinglyStone : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialKinglyStoneName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialKinglyStoneDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Kinglystone; } }
	}

	/// <summary>
	/// Lead and QualityLead are independent subclasses. Changing the IDs here does not affect the
	/// Quality variant.
	/// </summary>
	public class Lead : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialLeadName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialLeadDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Lead; } }
	}

	public class LeafSpring : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialLeafSpringName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialLeafSpringDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Leafspring; } }
	}

	public class Leather : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialLeatherName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialLeatherDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Leather; } }
	}

	public class Lithium : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialLithiumName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialLithiumDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Lithium; } }
	}

	/// <summary>
	/// MegaRotor and MoleculePhaser below map to Megarotor and Moleculephaser, lower-casing the
	/// second word as the rule above describes.
	/// </summary>
	public class MegaRotor : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialMegaRotorName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialMegaRotorDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Megarotor; } }
	}

	public class MoleculePhaser : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialMoleculePhaserName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialMoleculePhaserDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Moleculephaser; } }
	}

	public class NapalmTank : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialNapalmTankName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialNapalmTankDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Napalmtank; } }
	}

	/// <summary>
	/// Nitrogen, Pelt and Phosphorus are single words, so their class, LocID stem and animation
	/// names match apart from the itmMaterial prefix and Name or Desc suffix.
	/// </summary>
	public class Nitrogen : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialNitrogenName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialNitrogenDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Nitrogen; } }
	}

	public class Pelt : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialPeltName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialPeltDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Pelt; } }
	}

	public class Phosphorus : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialPhosphorusName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialPhosphorusDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Phosphorus; } }
	}

	/// <summary>
	/// PlatinumCoin maps to Platinumcoin. Its IDs are separate from GoldCoin's despite the parallel
	/// names.
	/// </summary>
	public class PlatinumCoin : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialPlatinumCoinName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialPlatinumCoinDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Platinumcoin; } }
	}

	public class Polymer : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialPolymerName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialPolymerDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Polymer; } }
	}

	public class PowerSupply : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialPowerSupplyName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialPowerSupplyDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Powersupply; } }
	}

	/// <summary>
	/// The Quality-prefixed classes from here to QualityWood share one scheme: itmMaterialQuality
	/// plus the base name plus Name or Desc for the IDs, and Quality plus the lower-cased base name
	/// for the animation, for example Qualityaluminum.
	/// </summary>
	public class QualityAluminum : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialQualityAluminumName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialQualityAluminumDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Qualityaluminum; } }
	}

	/// <summary>
	/// QualityAramid maps to Qualityaramid. Its animation member, like every Quality one, has a
	/// lower-case letter after Quality.
	/// </summary>
	public class QualityAramid : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialQualityAramidName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialQualityAramidDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Qualityaramid; } }
	}

	/// <summary>
	/// QualityBolt pairs by name with RegularBolt further down, as QualityPin does with RegularPin
	/// and QualitySpring with RegularSpring. All six are distinct types with their own IDs and
	/// animations.
	/// </summary>
	public class QualityBolt : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialQualityBoltName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialQualityBoltDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Qualitybolt; } }
	}

	public class QualityBrass : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialQualityBrassName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialQualityBrassDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Qualitybrass; } }
	}

	/// <summary>
	/// QualityCeramic and Ceramic return different LocID and animation members, so a change to one
	/// leaves the other as it was.
	/// </summary>
	public class QualityCeramic : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialQualityCeramicName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialQualityCeramicDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Qualityceramic; } }
	}

	public class QualityCopper : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialQualityCopperName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialQualityCopperDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Qualitycopper; } }
	}

	public class QualityFabric : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialQualityFabricName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialQualityFabricDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Qualityfabric; } }
	}

	public class QualityGlass : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialQualityGlassName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialQualityGlassDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Qualityglass; } }
	}

	public class QualityLead : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialQualityLeadName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialQualityLeadDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Qualitylead; } }
	}

	public class QualityLeather : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialQualityLeatherName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialQualityLeatherDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Qualityleather; } }
	}

	/// <summary>
	/// QualityPin's IDs must stay distinct from RegularPin's. If both returned the same LocID, the
	/// two materials would show identical text.
	/// </summary>
	public class QualityPin : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialQualityPinName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialQualityPinDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Qualitypin; } }
	}

	public class QualityPolymer : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialQualityPolymerName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialQualityPolymerDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Qualitypolymer; } }
	}

	public class QualitySilicon : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialQualitySiliconName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialQualitySiliconDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Qualitysilicon; } }
	}

	public class QualitySpring : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialQualitySpringName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialQualitySpringDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Qualityspring; } }
	}

	/// <summary>
	/// QualitySteel and QualityTitanium follow the Quality scheme exactly: their animation members
	/// are Qualitysteel and Qualitytitanium.
	/// </summary>
	public class QualitySteel : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialQualitySteelName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialQualitySteelDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Qualitysteel; } }
	}

	public class QualityTitanium : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialQualityTitaniumName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialQualityTitaniumDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Qualitytitanium; } }
	}

	/// <summary>
	/// QualityWood is the last Quality-prefixed class. Its animation member is Qualitywood.
	/// </summary>
	public class QualityWood : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialQualityWoodName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialQualityWoodDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Qualitywood; } }
	}

	/// <summary>
	/// QuantumChip sits between the Quality and Regular groups only because the classes run
	/// alphabetically. Class order in a C# file has no effect on behaviour.
	/// </summary>
	public class QuantumChip : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialQuantumChipName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialQuantumChipDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Quantumchip; } }
	}

	/// <summary>
	/// The three Regular-prefixed classes map to Regularbolt, Regularpin and Regularspring,
	/// mirroring the Quality members' casing.
	/// </summary>
	public class RegularBolt : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialRegularBoltName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialRegularBoltDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Regularbolt; } }
	}

	public class RegularPin : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialRegularPinName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialRegularPinDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Regularpin; } }
	}

	public class RegularSpring : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialRegularSpringName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialRegularSpringDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Regularspring; } }
	}

	/// <summary>
	/// ResearchReport derives from MaterialInfo like the rest, so wherever a MaterialInfo is
	/// accepted it is handled as a material.
	/// </summary>
	public class ResearchReport : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialResearchReportName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialResearchReportDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Researchreport; } }
	}

	/// <summary>
	/// RifleCatalyst and RifleCryocooler mirror GunCatalyst and GunCryocooler, but with their own
	/// LocID and animation members, so changing one pair does not touch the other.
	/// </summary>
	public class RifleCatalyst : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialRifleCatalystName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialRifleCatalystDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Riflecatalyst; } }
	}

	public class RifleCryocooler : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialRifleCryocoolerName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialRifleCryocoolerDesc; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Riflecryocooler; } }
	}

	public class RoboticClaw : MaterialInfo
	{
		public override int NameLocID { get { return (int)LocID.itmMaterialRoboticClawName; } }
		public override int DescriptionLocID { get { return (int)LocID.itmMaterialRoboticClawDesc; } }
		/// <summary>
		/// Here the animation member shortens the name: RoboticClaw maps to Robotclaw, while both
		/// LocID members keep RoboticClaw.
		/// </summary>
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Robotclaw; } }
	}
}
