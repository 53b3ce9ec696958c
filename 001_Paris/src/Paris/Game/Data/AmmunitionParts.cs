namespace Paris.Game.Data
{
    public class CausticRounds : AmmunitionPartInfo
    {
        public override int NameLocID => 953;

        public override int DescriptionLocID => 954;

        public override float Price => 499.95f;

        public override ElementalType ELMType => ElementalType.Caustic;

        public override MaterialRequirement[] MaterialsNeeded => m_mats;

        public override float[] Stats => (float[])m_stats.Clone();

        private static readonly float [] m_stats = { 80, 25, 0,0,0,0,0, 1.1f };

        private static readonly MaterialRequirement[] m_mats =
        {
            new MaterialRequirement(ItemType.Copper, 6),
            new MaterialRequirement(ItemType.Lead, 8),
            new MaterialRequirement(ItemType.SulfuricAcid, 4),
        };
    }

    public class CausticAP : AmmunitionPartInfo
    {
        public override int NameLocID => 955;

        public override int DescriptionLocID => 956;

        public override float[] Stats => (float[])m_stats.Clone();

        private static readonly float[] m_stats = { 110, 25, 0,0,0,0,0, 1.3f };

        public override MaterialRequirement[] MaterialsNeeded => m_mats;

        private static readonly MaterialRequirement[] m_mats =
        {
            new MaterialRequirement( ItemType.QualityBrass, 4),
            new MaterialRequirement( ItemType.Lead, 10),
            new MaterialRequirement( ItemType.SulfuricAcid, 6),
            new MaterialRequirement( ItemType.Tungsten, 6),
        };

        public override float Price => 2169.95f;

        public override Ranks RequiredRank => Ranks.Lieutenant;

        public override ProjectileSettingType ProjectileSetting => ProjectileSettingType.PlayerPierce;
#if DESKTOP
        public override SndID SoundFX => SndID.GunBulletType_Pierce;
#endif

        public override ElementalType ELMType => ElementalType.Caustic;
    }

    public class CausticBall : AmmunitionPartInfo
    {
        public override int NameLocID => 957;

        public override int DescriptionLocID => 958;

        public override float[] Stats => (float[])m_stats.Clone();
        private static readonly float[] m_stats = { 95, 25, 0,0,0,0,0, 0.8f };
        public override MaterialRequirement[] MaterialsNeeded => m_mats;
        private static readonly MaterialRequirement[] m_mats =
        {
            new MaterialRequirement( ItemType.StainlessSteel, 6 ),
            new MaterialRequirement( ItemType.Steel, 10 ),
            new MaterialRequirement( ItemType.SulfuricAcid, 4),
        };

        public override float Price => 769.95f;

        public override Ranks RequiredRank => Ranks.Corporal;

        public override ProjectileSettingType ProjectileSetting => ProjectileSettingType.PlayerBounce;
#if DESKTOP
        public override SndID SoundFX => SndID.GunBulletType_Bounce;
#endif

        public override ElementalType ELMType => ElementalType.Caustic;
    }

    public class CausticMagnum : AmmunitionPartInfo
    {
        public override int NameLocID => 959;

        public override int DescriptionLocID => 960;

        public override float[] Stats => (float[])m_stats.Clone();
        private static readonly float[] m_stats = { 125, 25, 0,0,0,0,0, 1.6f };
        public override MaterialRequirement[] MaterialsNeeded => m_mats;
        private static readonly MaterialRequirement[] m_mats =
        {
            new MaterialRequirement( ItemType.Copper, 6 ),
            new MaterialRequirement( ItemType.Lead, 6 ),
            new MaterialRequirement( ItemType.Chromium, 4 ),
            new MaterialRequirement( ItemType.SulfuricAcid, 6 ),
        };

        public override float Price => 779.95f;

        public override Ranks RequiredRank => Ranks.Corporal;

        public override ProjectileSettingType ProjectileSetting => ProjectileSettingType.PlayerLarge;
#if DESKTOP
        public override SndID SoundFX => SndID.GunBulletType_Large;
#endif

        public override ElementalType ELMType => ElementalType.Caustic;
    }

    public class CausticMissile : AmmunitionPartInfo
    {
        public override int NameLocID => 961;

        public override int DescriptionLocID => 962;

        public override float[] Stats => (float[])m_stats.Clone();
        private static readonly float[] m_stats = { 80f, 25, 0, 0, 0, 0, 0, 2.1f };
        public override MaterialRequirement[] MaterialsNeeded => m_mats;
        private static readonly MaterialRequirement[] m_mats =
        {
            new MaterialRequirement(ItemType.Galena, 6),
            new MaterialRequirement(ItemType.SulfuricAcid, 4),
            new MaterialRequirement(ItemType.QualityAluminum, 8),
            new MaterialRequirement(ItemType.RegularBolt, 4),
        };

        public override float Price => 2599.95f;

        public override Ranks RequiredRank => Ranks.Captain;

        public override ProjectileSettingType ProjectileSetting => ProjectileSettingType.PlayerMissile;

#if DESKTOP
        public override SndID SoundFX => SndID.GunBulletType_Homing;
#endif

        public override ElementalType ELMType => ElementalType.Caustic;
    }

    public class CausticShot : AmmunitionPartInfo
    {
        public override int NameLocID => 963;

        public override int DescriptionLocID => 964;

        public override float[] Stats => (float[])m_stats.Clone();
        private static readonly float[] m_stats = { 100, 35, 0,0,0,0,0, 1.2f };
        public override MaterialRequirement[] MaterialsNeeded => m_mats;
        private static readonly MaterialRequirement[] m_mats =
        {
            new MaterialRequirement(ItemType.Copper, 4),
            new MaterialRequirement(ItemType.Fiberglass, 8),
            new MaterialRequirement(ItemType.Lead, 8),
            new MaterialRequirement(ItemType.SulfuricAcid, 4),
        };

        public override float Price => 1269.95f;

        public override Ranks RequiredRank => Ranks.Sergeant;

        public override ProjectileSettingType ProjectileSetting => ProjectileSettingType.PlayerShot;
#if DESKTOP
        public override SndID SoundFX => SndID.GunBulletType_Leadshot;
#endif

        public override ElementalType ELMType => ElementalType.Caustic;
    }

    public class CausticShrapnel : AmmunitionPartInfo
    {
        public override int NameLocID => 965;

        public override int DescriptionLocID => 966;

        public override float[] Stats => (float[])m_stats.Clone();
        private static readonly float[] m_stats = { 110, 40, 0,0,0,0,0, 1.4f };
        public override MaterialRequirement[] MaterialsNeeded => m_mats;
        private static readonly MaterialRequirement[] m_mats =
        {
            new MaterialRequirement(ItemType.QualityCopper, 8),
            new MaterialRequirement(ItemType.Lead, 8),
            new MaterialRequirement(ItemType.SulfuricAcid, 6),
            new MaterialRequirement(ItemType.Guano, 2),

        };

        public override float Price => 3599.95f;

        public override Ranks RequiredRank => Ranks.Major;

        public override ProjectileSettingType ProjectileSetting => ProjectileSettingType.PlayerFragment;
#if DESKTOP
        public override SndID SoundFX => SndID.GunBulletType_Fragment;
#endif

        public override ElementalType ELMType => ElementalType.Caustic;
    }

    public class CrisscrossShell : ItemInfo
    {
    }

    public class CryogenicRounds : AmmunitionPartInfo
    {
        public override int NameLocID => 973;

        public override int DescriptionLocID => 974;

        public override float Price => 499.95f;

        public override ElementalType ELMType => ElementalType.Cryogenic;

        public override MaterialRequirement[] MaterialsNeeded => m_mats;

        public override float[] Stats => (float[])m_stats.Clone();
        private static readonly float[] m_stats = { 80, 25, 0, 0, 0, 0, 0, 1.1f };
        private static readonly MaterialRequirement[] m_mats =
        {
            new MaterialRequirement(ItemType.Copper,6),
            new MaterialRequirement(ItemType.Lead,8),
            new MaterialRequirement(ItemType.Nitrogen,4),
        };
    }

    public class CryoBall : AmmunitionPartInfo
    {
        public override int NameLocID => 971;

        public override int DescriptionLocID => 972;

        public override float[] Stats => (float[])m_stats.Clone();
        private static readonly float[] m_stats = { 95, 25, 0,0,0,0,0, 0.8f };
        public override MaterialRequirement[] MaterialsNeeded => m_mats;
        private static readonly MaterialRequirement[] m_mats =
        {
            new MaterialRequirement(ItemType.StainlessSteel, 8),
            new MaterialRequirement(ItemType.Steel, 6),
            new MaterialRequirement(ItemType.Nitrogen, 6),
            new MaterialRequirement(ItemType.TitanPlate, 2),

        };

        public override float Price => 1279.95f;

        public override Ranks RequiredRank => Ranks.Sergeant;

        public override ProjectileSettingType ProjectileSetting => ProjectileSettingType.PlayerBounce;
#if DESKTOP
        public override SndID SoundFX => SndID.GunBulletType_Bounce;
#endif

        public override ElementalType ELMType => ElementalType.Cryogenic;
    }

    public class CryoAP : AmmunitionPartInfo
    {
        public override int NameLocID => 969;

        public override int DescriptionLocID => 970;

        public override float[] Stats => (float[])m_stats.Clone();
        private static readonly float[] m_stats = { 110, 25, 0,0,0,0,0, 1.3f };
        public override MaterialRequirement[] MaterialsNeeded => m_mats;
        private static readonly MaterialRequirement[] m_mats =
        {
            new MaterialRequirement(ItemType.QualityBrass,4),
            new MaterialRequirement(ItemType.Lead,10),
            new MaterialRequirement(ItemType.Nitrogen,6),
            new MaterialRequirement(ItemType.Tungsten,6),

        };

        public override float Price => 2169.95f;

        public override Ranks RequiredRank => Ranks.Lieutenant;

        public override ProjectileSettingType ProjectileSetting => ProjectileSettingType.PlayerPierce;
#if DESKTOP
        public override SndID SoundFX => SndID.GunBulletType_Pierce;
#endif

        public override ElementalType ELMType => ElementalType.Cryogenic;
    }

    public class CryoMagnum : AmmunitionPartInfo
    {
        public override int NameLocID => 975;

        public override int DescriptionLocID => 976;

        public override float[] Stats => (float[])m_stats.Clone();
        private static readonly float[] m_stats = { 125, 25, 0,0,0,0,0, 1.6f };
        public override MaterialRequirement[] MaterialsNeeded => m_mats;
        private static readonly MaterialRequirement[] m_mats =
        {
            new MaterialRequirement(ItemType.Copper,6),
            new MaterialRequirement(ItemType.Lead,6),
            new MaterialRequirement(ItemType.Chromium,4),
            new MaterialRequirement(ItemType.Nitrogen,6),

        };

        public override float Price => 769.95f;

        public override Ranks RequiredRank => Ranks.Corporal;

        public override ProjectileSettingType ProjectileSetting => ProjectileSettingType.PlayerLarge;
#if DESKTOP
        public override SndID SoundFX => SndID.GunBulletType_Large;
#endif

        public override ElementalType ELMType => ElementalType.Cryogenic;
    }

    public class CryoMissile : AmmunitionPartInfo
    {
        public override int NameLocID => 977;

        public override int DescriptionLocID => 978;

        public override float[] Stats => (float[])m_stats.Clone();
        private static readonly float[] m_stats = { 80, 25, 0, 0, 0, 0, 0, 2.1f };
        public override MaterialRequirement[] MaterialsNeeded => m_mats;
        private static readonly MaterialRequirement[] m_mats =
        {
            new MaterialRequirement(ItemType.Galena,6),
            new MaterialRequirement(ItemType.Nitrogen,4),
            new MaterialRequirement(ItemType.QualityAluminum,8),
            new MaterialRequirement(ItemType.RegularBolt,4),

        };

        public override float Price => 2599.95f;

        public override Ranks RequiredRank => Ranks.Captain;

        public override ProjectileSettingType ProjectileSetting => ProjectileSettingType.PlayerMissile;

#if DESKTOP
        public override SndID SoundFX => SndID.GunBulletType_Homing;
#endif

        public override ElementalType ELMType => ElementalType.Cryogenic;
    }

    public class CryoShot : AmmunitionPartInfo
    {
        public override int NameLocID => 979;

        public override int DescriptionLocID => 980;

        public override float[] Stats => (float[])m_stats.Clone();
        private static readonly float[] m_stats = { 100, 35, 0,0,0,0,0, 1.2f };
        public override MaterialRequirement[] MaterialsNeeded => m_mats;
        private static readonly MaterialRequirement[] m_mats =
        {
            new MaterialRequirement(ItemType.Copper,4),
            new MaterialRequirement(ItemType.Fiberglass,8),
            new MaterialRequirement(ItemType.Lead,8),
            new MaterialRequirement(ItemType.Nitrogen,4),

        };

        public override float Price => 1269.95f;

        public override Ranks RequiredRank => Ranks.Sergeant;

        public override ProjectileSettingType ProjectileSetting => ProjectileSettingType.PlayerShot;
#if DESKTOP
        public override SndID SoundFX => SndID.GunBulletType_Leadshot;
#endif

        public override ElementalType ELMType => ElementalType.Cryogenic;
    }

    public class CryoShrapnel : AmmunitionPartInfo
    {
        public override int NameLocID => 981;

        public override int DescriptionLocID => 982;

        public override float[] Stats => (float[])m_stats.Clone();
        private static readonly float[] m_stats = { 105, 40, 0,0,0,0,0, 1.4f };
        public override MaterialRequirement[] MaterialsNeeded => m_mats;
        private static readonly MaterialRequirement[] m_mats =
        {
            new MaterialRequirement(ItemType.QualityBrass,8),
            new MaterialRequirement(ItemType.Copper,2),
            new MaterialRequirement(ItemType.QualityLead,8),
            new MaterialRequirement(ItemType.Nitrogen,6),

        };

        public override float Price => 2169.95f;

        public override Ranks RequiredRank => Ranks.Captain;

        public override ProjectileSettingType ProjectileSetting => ProjectileSettingType.PlayerFragment;
#if DESKTOP
        public override SndID SoundFX => SndID.GunBulletType_Fragment;
#endif

        public override ElementalType ELMType => ElementalType.Cryogenic;
    }

    public class CrystalShot : AmmunitionPartInfo
    {
        public override int NameLocID => 983;

        public override int DescriptionLocID => 984;

        public override float[] Stats => (float[])m_stats.Clone();
        private static readonly float[] m_stats = { 40, 120, 0,0,0,0,0, 1.4f };
        public override MaterialRequirement[] MaterialsNeeded => m_mats;
        private static readonly MaterialRequirement[] m_mats =
        {
            new MaterialRequirement(ItemType.QualityPolymer,8),
            new MaterialRequirement(ItemType.DepletedUranium,8),
            new MaterialRequirement(ItemType.Nitrogen,6),
            new MaterialRequirement(ItemType.CPUCooler,1),

        };

        public override float Price => 9999.95f;

        public override Ranks RequiredRank => Ranks.General;

        public override ProjectileSettingType ProjectileSetting => ProjectileSettingType.PlayerPierceLeadshot;
#if DESKTOP
        public override SndID SoundFX => SndID.GunBulletType_Pierce;
#endif

        public override ElementalType ELMType => ElementalType.Cryogenic;
    }

    public class DartCluster : AmmunitionPartInfo
    {
        public override int NameLocID => 985;

        public override int DescriptionLocID => 986;

        public override float[] Stats => (float[])m_stats.Clone();
        private static readonly float[] m_stats = { 165, 0,0,0,0,0,0, 1.6f };
        public override MaterialRequirement[] MaterialsNeeded => m_mats;
        private static readonly MaterialRequirement[] m_mats =
        {
            new MaterialRequirement(ItemType.QualityCopper,8),
            new MaterialRequirement(ItemType.QualityLead,8),
            new MaterialRequirement(ItemType.DepletedUranium,4),
            new MaterialRequirement(ItemType.QualityPin,4),

        };

        public override float Price => 5949.95f;

        public override Ranks RequiredRank => Ranks.LieutenantColonel;

        public override ProjectileSettingType ProjectileSetting => ProjectileSettingType.PlayerFragmentPierce;
#if DESKTOP
        public override SndID SoundFX => SndID.GunBulletType_Pierce;
#endif
    }

    public class ElectricRounds : AmmunitionPartInfo
    {
        public override int NameLocID => 999;

        public override int DescriptionLocID => 1000;

        public override float Price => 499.95f;

        public override ElementalType ELMType => ElementalType.Electrical;

        public override MaterialRequirement[] MaterialsNeeded => m_mats;

        public override float[] Stats => (float[])m_stats.Clone();

        private static readonly float[] m_stats = { 80, 25, 0, 0, 0, 0, 0, 1.1f };
        private static readonly MaterialRequirement[] m_mats =
        {
            new MaterialRequirement(ItemType.Copper, 6),
            new MaterialRequirement(ItemType.Lead,8),
            new MaterialRequirement(ItemType.Lithium,4),
        };
    }

    public class ElecAP : AmmunitionPartInfo
    {
        public override int NameLocID => 987;

        public override int DescriptionLocID => 988;

        public override float[] Stats => (float[])m_stats.Clone();
        private static readonly float[] m_stats = { 105, 25, 0, 0, 0, 0, 0, 1.3f };
        public override MaterialRequirement[] MaterialsNeeded => m_mats;
        private static readonly MaterialRequirement[] m_mats =
        {
            new MaterialRequirement(ItemType.StainlessSteel,8),
            new MaterialRequirement(ItemType.Lead,6),
            new MaterialRequirement(ItemType.Lithium,6),
            new MaterialRequirement(ItemType.Tungsten,6),

        };

        public override float Price => 769.95f;

        public override Ranks RequiredRank => Ranks.Corporal;

        public override ProjectileSettingType ProjectileSetting => ProjectileSettingType.PlayerPierce;
#if DESKTOP
        public override SndID SoundFX => SndID.GunBulletType_Pierce;
#endif

        public override ElementalType ELMType => ElementalType.Electrical;
    }

    public class ElecBall : AmmunitionPartInfo
    {
        public override int NameLocID => 989;

        public override int DescriptionLocID => 990;

        public override float[] Stats => (float[])m_stats.Clone();
        private static readonly float[] m_stats = { 100, 25, 0, 0, 0, 0, 0, 0.8f };
        public override MaterialRequirement[] MaterialsNeeded => m_mats;
        private static readonly MaterialRequirement[] m_mats =
        {
            new MaterialRequirement(ItemType.StainlessSteel,8),
            new MaterialRequirement(ItemType.Steel,6),
            new MaterialRequirement(ItemType.Lithium,6),
            new MaterialRequirement(ItemType.QualityBrass,2),

        };

        public override float Price => 2169.95f;

        public override Ranks RequiredRank => Ranks.Lieutenant;

        public override ProjectileSettingType ProjectileSetting => ProjectileSettingType.PlayerBounce;
#if DESKTOP
        public override SndID SoundFX => SndID.GunBulletType_Bounce;
#endif

        public override ElementalType ELMType => ElementalType.Electrical;
    }

    public class ElecMagnum : AmmunitionPartInfo
    {
        public override int NameLocID => 991;

        public override int DescriptionLocID => 992;

        public override float[] Stats => (float[])m_stats.Clone();
        private static readonly float[] m_stats = { 125, 25, 0, 0, 0, 0, 0, 1.6f };
        public override MaterialRequirement[] MaterialsNeeded => m_mats;
        private static readonly MaterialRequirement[] m_mats =
        {
            new MaterialRequirement(ItemType.Copper,8),
            new MaterialRequirement(ItemType.Lead,8),
            new MaterialRequirement(ItemType.Lithium,6),
            new MaterialRequirement(ItemType.TitanPlate,2),

        };

        public override float Price => 1269.95f;

        public override Ranks RequiredRank => Ranks.Sergeant;

        public override ProjectileSettingType ProjectileSetting => ProjectileSettingType.PlayerLarge;
#if DESKTOP
        public override SndID SoundFX => SndID.GunBulletType_Large;
#endif

        public override ElementalType ELMType => ElementalType.Electrical;
    }

    public class ElecMissile : AmmunitionPartInfo
    {
        public override int NameLocID => 993;

        public override int DescriptionLocID => 994;

        public override float[] Stats => (float[])m_stats.Clone();
        private static readonly float[] m_stats = { 80, 25, 0, 0, 0, 0, 0, 2.1f };
        public override MaterialRequirement[] MaterialsNeeded => m_mats;
        private static readonly MaterialRequirement[] m_mats =
        {
            new MaterialRequirement(ItemType.Galena,6),
            new MaterialRequirement(ItemType.Lithium,4),
            new MaterialRequirement(ItemType.QualityAluminum,8),
            new MaterialRequirement(ItemType.RegularBolt,4),

        };

        public override float Price => 2599.95f;

        public override Ranks RequiredRank => Ranks.Captain;

        public override ProjectileSettingType ProjectileSetting => ProjectileSettingType.PlayerMissile;
#if DESKTOP
        public override SndID SoundFX => SndID.GunBulletType_Homing;
#endif

        public override ElementalType ELMType => ElementalType.Electrical;
    }

    public class ElecShot : AmmunitionPartInfo
    {
        public override int NameLocID => 995;

        public override int DescriptionLocID => 996;

        public override float[] Stats => (float[])m_stats.Clone();
        private static readonly float[] m_stats = { 85, 25, 0,0,0,0,0, 1.2f };
        public override MaterialRequirement[] MaterialsNeeded => m_mats;
        private static readonly MaterialRequirement[] m_mats =
        {
            new MaterialRequirement(ItemType.Polymer,6),
            new MaterialRequirement(ItemType.Rubber,4),
            new MaterialRequirement(ItemType.Lead,8),
            new MaterialRequirement(ItemType.Lithium,4),

        };

        public override float Price => 769.95f;

        public override Ranks RequiredRank => Ranks.Corporal;

        public override ProjectileSettingType ProjectileSetting => ProjectileSettingType.PlayerShot;
#if DESKTOP
        public override SndID SoundFX => SndID.GunBulletType_Leadshot;
#endif

        public override ElementalType ELMType => ElementalType.Electrical;
    }
}
