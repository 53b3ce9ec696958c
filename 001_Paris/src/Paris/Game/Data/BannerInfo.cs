/*
 * Describes craftable tent banners as items. Each concrete subclass fills in a material recipe, a
 * required rank and an animation in its constructor, and the abstract base turns those into the
 * ItemInfo members that callers read. Order of construction matters: the base field initializers
 * and the empty protected constructor run first, giving an empty recipe and the General5Star rank,
 * and each subclass constructor then overwrites them. Price is looked up from the rank in a shared
 * table, and the name and description IDs come from a LocID member name built from the runtime
 * class name. The Kickstarter banners replace those lookups with a fixed shared text pair and a
 * zero price.
 */
namespace Paris.Game.Data {
    using Paris.AnimationData;

    /// <summary>
    /// Abstract, so only the concrete banners below are created. Each one differs from the others
    /// by its type name, which drives the localization lookup, and by the values its constructor
    /// writes into the protected state.
    /// </summary>
    internal abstract class BannerInfo : ItemInfo {
        /// <summary>
        /// Price table indexed directly by a rank's integer value, with 11 entries at indices 0 to
        /// 10; index 4, for example, gives 8000. A rank whose integer value falls outside that
        /// range makes Price throw IndexOutOfRangeException, so any added rank value needs a
        /// matching entry here.
        /// </summary>
        private static readonly float[] PRICE_FOR_RANKS = {
                                                              1000.0f, 2000.0f, 3000f, 5000f, 8000f, 12500f, 20000f, 35000f, 45000f,
                                                              90000f, 135000f
                                                          };
        /// <summary>
        /// Animation the banner is shown with. The setter is protected, so only constructors in
        /// this hierarchy assign it, and it keeps the enum's default value if a subclass never sets
        /// it.
        /// </summary>
        public TentbannersAnimList Animation { get; protected set; }
        /// <summary>
        /// Starts as an empty array rather than null, so MaterialsNeeded returns something iterable
        /// even before a subclass assigns its recipe. Each MaterialRequirement pairs an ItemType
        /// with a count.
        /// </summary>
        protected MaterialRequirement[] mMaterials = new MaterialRequirement[0];

        /// <summary>
        /// Fallback rank, which every subclass shown replaces in its constructor. Its integer value
        /// is also the Price index, so it has to stay within the price table.
        /// </summary>
        protected Ranks mRank = Ranks.General5Star;

        /// <summary>
        /// Empty on purpose. Subclasses rely on the field initializers above having already run
        /// before their own constructor bodies overwrite mMaterials, mRank and Animation.
        /// </summary>
        protected BannerInfo() {
        }

        public override float Price {
            // Cost is tied to the rank, not to the individual banner, so two banners with the same
            // RequiredRank share a price unless a subclass overrides this, as the Kickstarter
            // banners do.
            get { return PRICE_FOR_RANKS[(int)RequiredRank]; }
        }

        /// <summary>
        /// Hands out the stored array itself, so a caller that writes into it changes the recipe
        /// held by this instance.
        /// </summary>
        public override MaterialRequirement[] MaterialsNeeded {
            get { return mMaterials; }
        }

        /// <summary>
        /// Read by Price, so changing a banner's rank also changes its cost.
        /// </summary>
        public override Ranks RequiredRank {
            get { return mRank; }
        }

        /// <summary>
        /// Resolved on every read rather than cached, so each access repeats the string building
        /// and the enum parse.
        /// </summary>
        public override int NameLocID {
            get {
                LocID outLocID = LocID.Count;
                // GetType() yields the runtime subclass, not BannerInfo, so BannerAustralia builds
                // "itmBannerAustraliaName". The parse is case-sensitive, so renaming a subclass
                // without renaming its LocID member breaks the match. When no member matches,
                // TryParse returns false, which is not checked here, and writes the enum's default
                // value into outLocID.
                global::System.Enum.TryParse("itm" + GetType().Name + "Name", out outLocID);
                // Cast to int because the ItemInfo members expose these IDs as plain integers.
                return (int)outLocID;
            }
        }

        public override int DescriptionLocID {
            get {
                LocID outLocID = LocID.Count;
                // Same lookup as NameLocID but with a "Desc" suffix, so BannerCanada builds
                // "itmBannerCanadaDesc". Both members must exist for a banner to get both texts.
                global::System.Enum.TryParse("itm" + GetType().Name + "Desc", out outLocID);
                return (int)outLocID;
            }
        }
    }

    /// <summary>
    /// Every concrete banner follows the same shape: a parameterless constructor replaces the
    /// recipe, rank and animation, and price and texts are left to the base class. The class name
    /// must match its itm...Name and itm...Desc LocID members.
    /// </summary>
    class BannerAustralia : BannerInfo {
        public BannerAustralia() {
            // Recipe matches BannerQuebec and BannerSweden item for item. Each array is a fresh
            // instance, so the three banners do not share storage.
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RustyPin, 4),
                              new MaterialRequirement(ItemType.SulfuricAcid, 4), new MaterialRequirement(ItemType.Copper, 4), 
                              new MaterialRequirement(ItemType.Fabric, 12)
                          };
            // Recruit also selects this banner's entry in the price table, so all Recruit banners
            // without an override cost the same.
            mRank = Ranks.Recruit;
            Animation = TentbannersAnimList.Australia;
        }
    }

    /// <summary>
    /// The only Recruit banner here that uses Papaya as its sole extra ingredient, asking for eight
    /// of it.
    /// </summary>
    class BannerBrazil : BannerInfo {
        public BannerBrazil() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RustyPin, 4),
                              new MaterialRequirement(ItemType.Papaya, 8), new MaterialRequirement(ItemType.Fabric, 12)
                          };
            mRank = Ranks.Recruit;
            Animation = TentbannersAnimList.Brazil;
        }
    }

    /// <summary>
    /// Recipe is identical to BannerJapan's: eight DragonFruit beside the usual four pins and
    /// twelve fabric.
    /// </summary>
    class BannerCanada : BannerInfo {
        public BannerCanada() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RustyPin, 4),
                              new MaterialRequirement(ItemType.DragonFruit, 8), new MaterialRequirement(ItemType.Fabric, 12)
                          };
            mRank = Ranks.Recruit;
            Animation = TentbannersAnimList.Canada;
        }
    }

    /// <summary>
    /// Same four-part recipe as BannerRussia, BannerUnitedKingdom and BannerUSA, so these banners
    /// differ only in animation and in the text found through their class names.
    /// </summary>
    class BannerFrance : BannerInfo {
        public BannerFrance() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RustyPin, 4),
                              new MaterialRequirement(ItemType.DragonFruit, 4), new MaterialRequirement(ItemType.Copper, 4),
                              new MaterialRequirement(ItemType.Fabric, 12)
                          };
            mRank = Ranks.Recruit;
            Animation = TentbannersAnimList.France;
        }
    }

    /// <summary>
    /// Bone and Papaya recipe, shared with BannerSpain at the same rank.
    /// </summary>
    class BannerGermany : BannerInfo {
        public BannerGermany() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RustyPin, 4),
                              new MaterialRequirement(ItemType.Bone, 4), new MaterialRequirement(ItemType.Papaya, 4),
                              new MaterialRequirement(ItemType.Fabric, 12)
                          };
            mRank = Ranks.Recruit;
            Animation = TentbannersAnimList.Germany;
        }
    }

    /// <summary>
    /// Duplicates BannerCanada's recipe and rank; only the animation and the name-derived text set
    /// the two apart.
    /// </summary>
    class BannerJapan : BannerInfo {
        public BannerJapan() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RustyPin, 4),
                              new MaterialRequirement(ItemType.DragonFruit, 8), new MaterialRequirement(ItemType.Fabric, 12)
                          };
            mRank = Ranks.Recruit;
            Animation = TentbannersAnimList.Japan;
        }
    }

    /// <summary>
    /// Shares BannerAustralia's acid and copper recipe.
    /// </summary>
    class BannerQuebec : BannerInfo {
        public BannerQuebec() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RustyPin, 4),
                              new MaterialRequirement(ItemType.SulfuricAcid, 4), new MaterialRequirement(ItemType.Copper, 4),
                              new MaterialRequirement(ItemType.Fabric, 12)
                          };
            mRank = Ranks.Recruit;
            Animation = TentbannersAnimList.Quebec;
        }
    }

    /// <summary>
    /// One of four Recruit banners on the DragonFruit and Copper recipe.
    /// </summary>
    class BannerRussia : BannerInfo {
        public BannerRussia() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RustyPin, 4),
                              new MaterialRequirement(ItemType.DragonFruit, 4), new MaterialRequirement(ItemType.Copper, 4),
                              new MaterialRequirement(ItemType.Fabric, 12)
                          };
            mRank = Ranks.Recruit;
            Animation = TentbannersAnimList.Russia;
        }
    }

    /// <summary>
    /// Pairs DragonFruit with Bone instead of Copper, the only Recruit recipe here with that mix.
    /// </summary>
    class BannerSouthKorea : BannerInfo {
        public BannerSouthKorea() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RustyPin, 4),
                              new MaterialRequirement(ItemType.DragonFruit, 4), new MaterialRequirement(ItemType.Bone, 4),
                              new MaterialRequirement(ItemType.Fabric, 12)
                          };
            mRank = Ranks.Recruit;
            Animation = TentbannersAnimList.Southkorea;
        }
    }

    /// <summary>
    /// Same recipe and rank as BannerGermany, so its price matches as well.
    /// </summary>
    class BannerSpain : BannerInfo {
        public BannerSpain() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RustyPin, 4),
                              new MaterialRequirement(ItemType.Bone, 4), new MaterialRequirement(ItemType.Papaya, 4),
                              new MaterialRequirement(ItemType.Fabric, 12)
                          };
            mRank = Ranks.Recruit;
            Animation = TentbannersAnimList.Spain;
        }
    }

    /// <summary>
    /// Third banner on the acid and copper recipe at Recruit rank.
    /// </summary>
    class BannerSweden : BannerInfo {
        public BannerSweden() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RustyPin, 4),
                              new MaterialRequirement(ItemType.SulfuricAcid, 4), new MaterialRequirement(ItemType.Copper, 4),
                              new MaterialRequirement(ItemType.Fabric, 12)
                          };
            mRank = Ranks.Recruit;
            Animation = TentbannersAnimList.Sweden;
        }
    }

    /// <summary>
    /// The animation member is spelled Unitedkingdom, while the text lookup uses only the class
    /// name, so the two do not need to agree.
    /// </summary>
    class BannerUnitedKingdom : BannerInfo {
        public BannerUnitedKingdom() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RustyPin, 4),
                              new MaterialRequirement(ItemType.DragonFruit, 4), new MaterialRequirement(ItemType.Copper, 4),
                              new MaterialRequirement(ItemType.Fabric, 12)
                          };
            mRank = Ranks.Recruit;
            Animation = TentbannersAnimList.Unitedkingdom;
        }
    }

    /// <summary>
    /// Last of the DragonFruit and Copper Recruit banners. The text lookup builds itmBannerUSAName
    /// from the class name, independent of the Usa animation member.
    /// </summary>
    class BannerUSA : BannerInfo {
        public BannerUSA() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RustyPin, 4),
                              new MaterialRequirement(ItemType.DragonFruit, 4), new MaterialRequirement(ItemType.Copper, 4),
                              new MaterialRequirement(ItemType.Fabric, 12)
                          };
            mRank = Ranks.Recruit;
            Animation = TentbannersAnimList.Usa;
        }
    }

    /// <summary>
    /// First Private-rank banner; its recipe swaps fruit and acid for six Steel and six Lead.
    /// </summary>
    class BannerSteelSoldierBlueprint : BannerInfo {
        public BannerSteelSoldierBlueprint() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RustyPin, 4),
                              new MaterialRequirement(ItemType.Steel, 6), new MaterialRequirement(ItemType.Lead, 6),
                              new MaterialRequirement(ItemType.Fabric, 12)
                          };
            mRank = Ranks.Private;
            Animation = TentbannersAnimList.Steelsoldierblueprint;
        }
    }

    /// <summary>
    /// The LocID lookup uses this class name and builds itmBannerAceOfSpadesName, whatever the
    /// animation member is called.
    /// </summary>
    class BannerAceOfSpades : BannerInfo {
        public BannerAceOfSpades() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RustyPin, 4),
                              new MaterialRequirement(ItemType.DragonFruit, 6), new MaterialRequirement(ItemType.Bone, 6),
                              new MaterialRequirement(ItemType.Fabric, 12)
                          };
            mRank = Ranks.Private;
            Animation = TentbannersAnimList.Asofspades;
        }
    }

    /// <summary>
    /// Corporal rank, with the same Steel and Lead pairing as the Private blueprint banner but
    /// eight of each.
    /// </summary>
    class BannerRaidRoverBlueprint : BannerInfo {
        public BannerRaidRoverBlueprint() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RustyPin, 4),
                              new MaterialRequirement(ItemType.Steel, 8), new MaterialRequirement(ItemType.Lead, 8),
                              new MaterialRequirement(ItemType.Fabric, 12)
                          };
            mRank = Ranks.Corporal;
            Animation = TentbannersAnimList.Raidroverblueprint;
        }
    }

    /// <summary>
    /// Corporal banner with the largest fruit count among these recipes, twelve DragonFruit, plus
    /// four Leather.
    /// </summary>
    class BannerTributeCorp : BannerInfo {
        public BannerTributeCorp() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RustyPin, 4),
                              new MaterialRequirement(ItemType.Leather, 4), new MaterialRequirement(ItemType.DragonFruit, 12),
                              new MaterialRequirement(ItemType.Fabric, 12)
                          };
            mRank = Ranks.Corporal;
            Animation = TentbannersAnimList.Tributecorp;
        }
    }

    /// <summary>
    /// Sergeant rank, and the first recipe here that asks for more than twelve Fabric.
    /// </summary>
    class BannerVivaLaResistance : BannerInfo {
        public BannerVivaLaResistance() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RustyPin, 4),
                              new MaterialRequirement(ItemType.ScarletPelt, 6), new MaterialRequirement(ItemType.Bone, 12),
                              new MaterialRequirement(ItemType.Fabric, 14)
                          };
            mRank = Ranks.Sergeant;
            Animation = TentbannersAnimList.Vivalaresistance;
        }
    }

    /// <summary>
    /// Sergeant banner that takes Polymer in place of Fabric as its bulk material.
    /// </summary>
    class BannerBastion : BannerInfo {
        public BannerBastion() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RustyPin, 4),
                              new MaterialRequirement(ItemType.Lead, 10), new MaterialRequirement(ItemType.Aramid, 10),
                              new MaterialRequirement(ItemType.Polymer, 12)
                          };
            mRank = Ranks.Sergeant;
            Animation = TentbannersAnimList.Bastion;
        }
    }

    /// <summary>
    /// From Lieutenant through Major, the recipes shown lead with four RegularPin instead of
    /// RustyPin.
    /// </summary>
    class BannerTitanTrooperBlueprint : BannerInfo {
        public BannerTitanTrooperBlueprint() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RegularPin, 4),
                              new MaterialRequirement(ItemType.Steel, 6), new MaterialRequirement(ItemType.Lead, 10),
                              new MaterialRequirement(ItemType.Fabric, 16)
                          };
            mRank = Ranks.Lieutenant;
            Animation = TentbannersAnimList.Titantrooperblueprint;
        }
    }

    /// <summary>
    /// Same Lead and Fabric counts as the Titan Trooper banner, with Chromium in place of Steel.
    /// </summary>
    class BannerClaw : BannerInfo {
        public BannerClaw() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RegularPin, 4),
                              new MaterialRequirement(ItemType.Chromium, 6), new MaterialRequirement(ItemType.Lead, 10),
                              new MaterialRequirement(ItemType.Fabric, 16)
                          };
            mRank = Ranks.Lieutenant;
            Animation = TentbannersAnimList.Claw;
        }
    }

    /// <summary>
    /// Captain rank; the recipe moves to QualityLead and QualityFabric with fourteen Pelt.
    /// </summary>
    class BannerDog : BannerInfo {
        public BannerDog() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RegularPin, 4),
                              new MaterialRequirement(ItemType.QualityLead, 6), new MaterialRequirement(ItemType.Pelt, 14),
                              new MaterialRequirement(ItemType.QualityFabric, 16)
                          };
            mRank = Ranks.Captain;
            Animation = TentbannersAnimList.Dog;
        }
    }

    /// <summary>
    /// Differs from BannerDog only in that six ScarletPelt replace the QualityLead.
    /// </summary>
    class BannerCat : BannerInfo {
        public BannerCat() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RegularPin, 4),
                              new MaterialRequirement(ItemType.ScarletPelt, 6), new MaterialRequirement(ItemType.Pelt, 14),
                              new MaterialRequirement(ItemType.QualityFabric, 16)
                          };
            mRank = Ranks.Captain;
            Animation = TentbannersAnimList.Cat;
        }
    }

    /// <summary>
    /// Major rank, using DepletedUranium with Titanium and Polymer and no fabric at all.
    /// </summary>
    class BannerRadioactive : BannerInfo {
        public BannerRadioactive() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RegularPin, 4),
                              new MaterialRequirement(ItemType.DepletedUranium, 8),
                              new MaterialRequirement(ItemType.Titanium, 16), new MaterialRequirement(ItemType.Polymer, 16)
                          };
            mRank = Ranks.Major;
            Animation = TentbannersAnimList.Radioactive;
        }
    }

    /// <summary>
    /// Second Major banner, using sixteen Steel and QualityFabric with eight QualityLead.
    /// </summary>
    class BannerHarrierBlueprint : BannerInfo {
        public BannerHarrierBlueprint() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.RegularPin, 4),
                              new MaterialRequirement(ItemType.QualityLead, 8), new MaterialRequirement(ItemType.Steel, 16),
                              new MaterialRequirement(ItemType.QualityFabric, 16)
                          };
            mRank = Ranks.Major;
            Animation = TentbannersAnimList.Harrierblueprint;
        }
    }

    /// <summary>
    /// From LieutenantColonel upward, the recipes shown take QualityPin. Recipe and rank equal
    /// BannerFemale's.
    /// </summary>
    class BannerMale : BannerInfo {
        public BannerMale() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.QualityPin, 4),
                              new MaterialRequirement(ItemType.QualitySteel, 10), new MaterialRequirement(ItemType.Titanium, 16),
                              new MaterialRequirement(ItemType.QualityFabric, 18)
                          };
            mRank = Ranks.LieutenantColonel;
            Animation = TentbannersAnimList.Male;
        }
    }

    /// <summary>
    /// Matches BannerMale except for the animation and the class-name text.
    /// </summary>
    class BannerFemale : BannerInfo {
        public BannerFemale() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.QualityPin, 4),
                              new MaterialRequirement(ItemType.QualitySteel, 10), new MaterialRequirement(ItemType.Titanium, 16),
                              new MaterialRequirement(ItemType.QualityFabric, 18)
                          };
            mRank = Ranks.LieutenantColonel;
            Animation = TentbannersAnimList.Female;
        }
    }

    /// <summary>
    /// Colonel rank, with QualityPolymer as the bulk material instead of fabric.
    /// </summary>
    class BannerNTech : BannerInfo {
        public BannerNTech() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.QualityPin, 4),
                              new MaterialRequirement(ItemType.Titanium, 14), new MaterialRequirement(ItemType.Chromium, 16),
                              new MaterialRequirement(ItemType.QualityPolymer, 18)
                          };
            mRank = Ranks.Colonel;
            Animation = TentbannersAnimList.Ntech;
        }
    }

    /// <summary>
    /// Colonel banner with QualityCopper beside Titanium.
    /// </summary>
    class BannerMondrian : BannerInfo {
        public BannerMondrian() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.QualityPin, 4),
                              new MaterialRequirement(ItemType.Titanium, 14), new MaterialRequirement(ItemType.QualityCopper, 16),
                              new MaterialRequirement(ItemType.QualityFabric, 18)
                          };
            mRank = Ranks.Colonel;
            Animation = TentbannersAnimList.Mondrian;
        }
    }

    /// <summary>
    /// Third Colonel banner, using QualitySteel and QualityBrass.
    /// </summary>
    class BannerCammoGoldWings : BannerInfo {
        public BannerCammoGoldWings() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.QualityPin, 4),
                              new MaterialRequirement(ItemType.QualitySteel, 14), new MaterialRequirement(ItemType.QualityBrass, 16),
                              new MaterialRequirement(ItemType.QualityFabric, 18)
                          };
            mRank = Ranks.Colonel;
            Animation = TentbannersAnimList.Cammogoldwings;
        }
    }

    /// <summary>
    /// Each General recipe here has four of one rare ingredient, sixteen QualityTitanium and twenty
    /// QualityFabric; for this banner the rare item is BurningBlood.
    /// </summary>
    class BannerVictory : BannerInfo {
        public BannerVictory() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.QualityPin, 4),
                              new MaterialRequirement(ItemType.BurningBlood, 4), new MaterialRequirement(ItemType.QualityTitanium, 16),
                              new MaterialRequirement(ItemType.QualityFabric, 20)
                          };
            mRank = Ranks.General;
            Animation = TentbannersAnimList.Victory;
        }
    }

    /// <summary>
    /// General banner whose rare ingredient is ImperialAlloy; its text still comes from the class
    /// name, not the Merckingsred animation member.
    /// </summary>
    class BannerMercKings : BannerInfo {
        public BannerMercKings() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.QualityPin, 4),
                              new MaterialRequirement(ItemType.ImperialAlloy, 4),
                              new MaterialRequirement(ItemType.QualityTitanium, 16), new MaterialRequirement(ItemType.QualityFabric, 20)
                          };
            mRank = Ranks.General;
            Animation = TentbannersAnimList.Merckingsred;
        }
    }

    /// <summary>
    /// First of four General banners that share the TaintedBlood recipe exactly, so they also share
    /// a price.
    /// </summary>
    class BannerCZar : BannerInfo {
        public BannerCZar() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.QualityPin, 4),
                              new MaterialRequirement(ItemType.TaintedBlood, 4),
                              new MaterialRequirement(ItemType.QualityTitanium, 16), new MaterialRequirement(ItemType.QualityFabric, 20)
                          };
            mRank = Ranks.General;
            Animation = TentbannersAnimList.Czar;
        }
    }

    /// <summary>
    /// Same TaintedBlood recipe and General rank as BannerCZar.
    /// </summary>
    class BannerEmpress : BannerInfo {
        public BannerEmpress() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.QualityPin, 4),
                              new MaterialRequirement(ItemType.TaintedBlood, 4),
                              new MaterialRequirement(ItemType.QualityTitanium, 16), new MaterialRequirement(ItemType.QualityFabric, 20)
                          };
            mRank = Ranks.General;
            Animation = TentbannersAnimList.Empress;
        }
    }

    /// <summary>
    /// Another copy of the TaintedBlood General recipe; only the animation and the derived text
    /// differ.
    /// </summary>
    class BannerFrigg : BannerInfo {
        public BannerFrigg() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.QualityPin, 4),
                              new MaterialRequirement(ItemType.TaintedBlood, 4),
                              new MaterialRequirement(ItemType.QualityTitanium, 16), new MaterialRequirement(ItemType.QualityFabric, 20)
                          };
            mRank = Ranks.General;
            Animation = TentbannersAnimList.Frigg;
        }
    }

    /// <summary>
    /// Last of the four TaintedBlood General banners.
    /// </summary>
    class BannerKing : BannerInfo {
        public BannerKing() {
            mMaterials = new[] {
                              new MaterialRequirement(ItemType.QualityPin, 4),
                              new MaterialRequirement(ItemType.TaintedBlood, 4),
                              new MaterialRequirement(ItemType.QualityTitanium, 16), new MaterialRequirement(ItemType.QualityFabric, 20)
                          };
            mRank = Ranks.General;
            Animation = TentbannersAnimList.King;
        }
    }

    /// <summary>
    /// Kickstarter banners use a single five-Fabric recipe at Recruit rank and override the base
    /// lookups. Without these overrides, the class name would build itmBannerKickstarter15Name.
    /// </summary>
    class BannerKickstarter15 : BannerInfo {

        public BannerKickstarter15() {
            mMaterials = new[] { new MaterialRequirement(ItemType.Fabric, 5) };
            mRank = Ranks.Recruit;
            Animation = TentbannersAnimList.Kickstarter15;
        }

        /// <summary>
        /// A fixed LocID shared by all the Kickstarter banners, so these variants show the same
        /// name and differ only by their Animation.
        /// </summary>
        public override int NameLocID {
            get { return (int)LocID.itmBannerKickstarterName; }
        }

        /// <summary>
        /// Shared description, fixed in the same way as the name.
        /// </summary>
        public override int DescriptionLocID {
            get { return (int)LocID.itmBannerKickstarterDesc; }
        }

        /// <summary>
        /// Returns zero instead of the Recruit entry from the price table.
        /// </summary>
        public override float Price {
            get { return 0; }
        }
    }

    /// <summary>
    /// Same pattern as BannerKickstarter15: fixed shared texts, zero price and a five-Fabric
    /// recipe.
    /// </summary>
    class BannerKickstarter30 : BannerInfo {

        public BannerKickstarter30() {
            mMaterials = new[] { new MaterialRequirement(ItemType.Fabric, 5) };
            mRank = Ranks.Recruit;
            Animation = TentbannersAnimList.Kickstarter30;
        }

        public override int NameLocID {
            get { return (int)LocID.itmBannerKickstarterName; }
        }

        public override int DescriptionLocID {
            get { return (int)LocID.itmBannerKickstarterDesc; }
        }

        public override float Price {
            get { return 0; }
        }
    }

    /// <summary>
    /// Kickstarter variant that differs from the others only in its animation.
    /// </summary>
    class BannerKickstarter60 : BannerInfo {

        public BannerKickstarter60() {
            mMaterials = new[] { new MaterialRequirement(ItemType.Fabric, 5) };
            mRank = Ranks.Recruit;
            Animation = TentbannersAnimList.Kickstarter60;
        }

        public override int NameLocID {
            get { return (int)LocID.itmBannerKickstarterName; }
        }

        public override int DescriptionLocID {
            get { return (int)LocID.itmBannerKickstarterDesc; }
        }

        public override float Price {
            get { return 0; }
        }
    }

    /// <summary>
    /// Kickstarter variant with the shared texts and zero price; only the animation changes.
    /// </summary>
    class BannerKickstarter80 : BannerInfo {

        public BannerKickstarter80() {
            mMaterials = new[] { new MaterialRequirement(ItemType.Fabric, 5) };
            mRank = Ranks.Recruit;
            Animation = TentbannersAnimList.Kickstarter80;
        }

        public override int NameLocID {
            get { return (int)LocID.itmBannerKickstarterName; }
        }

        public override int DescriptionLocID {
            get { return (int)LocID.itmBannerKickstarterDesc; }
        }

        public override float Price {
            get { return 0; }
        }
    }

    /// <summary>
    /// Same shared overrides again, paired with the Kickstarter100 animation.
    /// </summary>
    class BannerKickstarter100 : BannerInfo {

        public BannerKickstarter100() {
            mMaterials = new[] { new MaterialRequirement(ItemType.Fabric, 5) };
            mRank = Ranks.Recruit;
            Animation = TentbannersAnimList.Kickstarter100;
        }

        public override int NameLocID {
            get { return (int)LocID.itmBannerKickstarterName; }
        }

        public override int DescriptionLocID {
            get { return (int)LocID.itmBannerKickstarterDesc; }
        }

        public override float Price {
            get { return 0; }
        }
    }

    /// <summary>
    /// Kickstarter variant; the name and description stay shared, so only the animation tells it
    /// apart.
    /// </summary>
    class BannerKickstarter250 : BannerInfo {

        public BannerKickstarter250() {
            mMaterials = new[] { new MaterialRequirement(ItemType.Fabric, 5) };
            mRank = Ranks.Recruit;
            Animation = TentbannersAnimList.Kickstarter250;
        }

        public override int NameLocID {
            get { return (int)LocID.itmBannerKickstarterName; }
        }

        public override int DescriptionLocID {
            get { return (int)LocID.itmBannerKickstarterDesc; }
        }

        public override float Price {
            get { return 0; }
        }
    }

    /// <summary>
    /// Same five-Fabric Recruit recipe and zero price as the other Kickstarter banners.
    /// </summary>
    class BannerKickstarter500 : BannerInfo {

        public BannerKickstarter500() {
            mMaterials = new[] { new MaterialRequirement(ItemType.Fabric, 5) };
            mRank = Ranks.Recruit;
            Animation = TentbannersAnimList.Kickstarter500;
        }

        public override int NameLocID {
            get { return (int)LocID.itmBannerKickstarterName; }
        }

        public override int DescriptionLocID {
            get { return (int)LocID.itmBannerKickstarterDesc; }
        }

        public override float Price {
            get { return 0; }
        }
    }

    /// <summary>
    /// Kickstarter variant with the shared overrides and its own animation.
    /// </summary>
    class BannerKickstarter1500 : BannerInfo {

        public BannerKickstarter1500() {
            mMaterials = new[] { new MaterialRequirement(ItemType.Fabric, 5) };
            mRank = Ranks.Recruit;
            Animation = TentbannersAnimList.Kickstarter1500;
        }

        public override int NameLocID {
            get { return (int)LocID.itmBannerKickstarterName; }
        }

        public override int DescriptionLocID {
            get { return (int)LocID.itmBannerKickstarterDesc; }
        }

        public override float Price {
            get { return 0; }
        }
    }

    /// <summary>
    /// Last Kickstarter variant; it overrides texts and price in the same way as the others.
    /// </summary>
    class BannerKickstarter2000 : BannerInfo {

        public BannerKickstarter2000() {
            mMaterials = new[] { new MaterialRequirement(ItemType.Fabric, 5) };
            mRank = Ranks.Recruit;
            Animation = TentbannersAnimList.Kickstarter2000;
        }

        public override int NameLocID {
            get { return (int)LocID.itmBannerKickstarterName; }
        }

        public override int DescriptionLocID {
            get { return (int)LocID.itmBannerKickstarterDesc; }
        }

        public override float Price {
            get { return 0; }
        }

    }
}
