/*
 * Stores each speaking character's dialogue as localization identifiers, in one static jagged
 * array per character, with no methods. Each table has eleven rows. In rows 0 to 9 the identifiers
 * carry rank suffixes that climb from Recruit (or Private) to General, and row 10 repeats a single
 * General01 entry. A lookup takes two steps: pick a row, then pick a LocID inside it. Rows hold
 * one, four or five entries depending on table and row, so any index chosen within a row has to be
 * bounded by that row's own Length rather than a fixed count.
 */
namespace Paris.Game.Data
{
    /// <summary>
    /// A pure static container: nothing is per-instance, and every table is reached through the
    /// type name. static readonly fixes only which outer array each field refers to. The outer
    /// arrays, their rows and the elements stay writable, so a runtime write into any of them
    /// changes what every later reader gets for the rest of the process. A new table that keeps the
    /// same eleven-row shape can be indexed the same way as the existing ones; valid row indices
    /// are 0 to 10, and 11 throws IndexOutOfRangeException.
    /// </summary>
    public class NPCTalkLines
    {
        /// <summary>
        /// Cook lines. This is the only table without a Recruit row. Rows 0 and 1 both hold
        /// npcCookPrivate01 to 04, so indices 0 and 1 give the same four choices. Rows 2 to 9 step
        /// through Corporal, Sergeant, Lieutenant, Captain, Major, LieutenantColonel, Colonel and
        /// General, four entries each, and row 10 holds only npcCookGeneral01. Example: row 10 has
        /// Length 1, so its only valid inner index is 0. Inner index 3, which is valid in row 9,
        /// throws IndexOutOfRangeException there. Total: 10×4 + 1 = 41 identifiers.
        /// </summary>
        public static readonly LocID[][] COOKNPCLINES = {
            new LocID[] {
                LocID.npcCookPrivate01,
                LocID.npcCookPrivate02,
                LocID.npcCookPrivate03,
                LocID.npcCookPrivate04
            },
            new LocID[] {
                LocID.npcCookPrivate01,
                LocID.npcCookPrivate02,
                LocID.npcCookPrivate03,
                LocID.npcCookPrivate04
            },
            new LocID[] {
                LocID.npcCookCorporal01,
                LocID.npcCookCorporal02,
                LocID.npcCookCorporal03,
                LocID.npcCookCorporal04
            },
            new LocID[] {
                LocID.npcCookSergeant01,
                LocID.npcCookSergeant02,
                LocID.npcCookSergeant03,
                LocID.npcCookSergeant04
            },
            new LocID[] {
                LocID.npcCookLieutenant01,
                LocID.npcCookLieutenant02,
                LocID.npcCookLieutenant03,
                LocID.npcCookLieutenant04
            },
            new LocID[] {
                LocID.npcCookCaptain01,
                LocID.npcCookCaptain02,
                LocID.npcCookCaptain03,
                LocID.npcCookCaptain04
            },
            new LocID[] {
                LocID.npcCookMajor01,
                LocID.npcCookMajor02,
                LocID.npcCookMajor03,
                LocID.npcCookMajor04
            },
            new LocID[] {
                LocID.npcCookLieutenantColonel01,
                LocID.npcCookLieutenantColonel02,
                LocID.npcCookLieutenantColonel03,
                LocID.npcCookLieutenantColonel04
            },
            new LocID[] {
                LocID.npcCookColonel01,
                LocID.npcCookColonel02,
                LocID.npcCookColonel03,
                LocID.npcCookColonel04
            },
            new LocID[] {
                LocID.npcCookGeneral01,
                LocID.npcCookGeneral02,
                LocID.npcCookGeneral03,
                LocID.npcCookGeneral04
            },
            new LocID[] {
                LocID.npcCookGeneral01
            }
        };

        /// <summary>
        /// Shopkeeper lines. Row 0, the Recruit row, is the only row here with five entries
        /// (npcShopKeeperRecruit01 to 05). Rows 1 to 9 have four each, and row 10 repeats
        /// npcShopKeeperGeneral01 alone. A selection bounded by four per row would never reach
        /// Recruit05. One bounded by five would overrun every row from 1 to 9. The row's own Length
        /// is therefore the only bound that fits all of them. Total: 5 + 9×4 + 1 = 42 identifiers,
        /// with npcShopKeeperGeneral01 appearing twice.
        /// </summary>
        public static readonly LocID[][] SHOPKEEPERNPCLINES = {
            new LocID[] {
                LocID.npcShopKeeperRecruit01,
                LocID.npcShopKeeperRecruit02,
                LocID.npcShopKeeperRecruit03,
                LocID.npcShopKeeperRecruit04,
                LocID.npcShopKeeperRecruit05
            },
            new LocID[] {
                LocID.npcShopKeeperPrivate01,
                LocID.npcShopKeeperPrivate02,
                LocID.npcShopKeeperPrivate03,
                LocID.npcShopKeeperPrivate04
            },
            new LocID[] {
                LocID.npcShopKeeperCorporal01,
                LocID.npcShopKeeperCorporal02,
                LocID.npcShopKeeperCorporal03,
                LocID.npcShopKeeperCorporal04
            },
            new LocID[] {
                LocID.npcShopKeeperSergeant01,
                LocID.npcShopKeeperSergeant02,
                LocID.npcShopKeeperSergeant03,
                LocID.npcShopKeeperSergeant04
            },
            new LocID[] {
                LocID.npcShopKeeperLieutenant01,
                LocID.npcShopKeeperLieutenant02,
                LocID.npcShopKeeperLieutenant03,
                LocID.npcShopKeeperLieutenant04
            },
            new LocID[] {
                LocID.npcShopKeeperCaptain01,
                LocID.npcShopKeeperCaptain02,
                LocID.npcShopKeeperCaptain03,
                LocID.npcShopKeeperCaptain04
            },
            new LocID[] {
                LocID.npcShopKeeperMajor01,
                LocID.npcShopKeeperMajor02,
                LocID.npcShopKeeperMajor03,
                LocID.npcShopKeeperMajor04
            },
            new LocID[] {
                LocID.npcShopKeeperLieutenantColonel01,
                LocID.npcShopKeeperLieutenantColonel02,
                LocID.npcShopKeeperLieutenantColonel03,
                LocID.npcShopKeeperLieutenantColonel04
            },
            new LocID[] {
                LocID.npcShopKeeperColonel01,
                LocID.npcShopKeeperColonel02,
                LocID.npcShopKeeperColonel03,
                LocID.npcShopKeeperColonel04
            },
            new LocID[] {
                LocID.npcShopKeeperGeneral01,
                LocID.npcShopKeeperGeneral02,
                LocID.npcShopKeeperGeneral03,
                LocID.npcShopKeeperGeneral04
            },
            new LocID[] {
                LocID.npcShopKeeperGeneral01
            }
        };

        /// <summary>
        /// Radio operator lines: four per row in rows 0 to 9 and one in row 10, 41 in all. Rows 7
        /// to 10 (LieutenantColonel, Colonel, General and the lone General01) use identifiers
        /// spelled with a capital N, NpcRadioOperator..., while rows 0 to 6 use
        /// npcRadioOperator.... Both spellings must exist in LocID exactly as written for this to
        /// compile. C# allows the trailing commas inside the inner initializers and they add no
        /// elements, so each of those rows still has Length 4.
        /// </summary>
        public static readonly LocID[][] RADIOOPERATORNPCLINES = {
            new LocID[] {
                LocID.npcRadioOperatorRecruit01,
                LocID.npcRadioOperatorRecruit02,
                LocID.npcRadioOperatorRecruit03,
                LocID.npcRadioOperatorRecruit04,
            },
            new LocID[] {
                LocID.npcRadioOperatorPrivate01,
                LocID.npcRadioOperatorPrivate02,
                LocID.npcRadioOperatorPrivate03,
                LocID.npcRadioOperatorPrivate04,
            },
            new LocID[] {
                LocID.npcRadioOperatorCorporal01,
                LocID.npcRadioOperatorCorporal02,
                LocID.npcRadioOperatorCorporal03,
                LocID.npcRadioOperatorCorporal04,
            },
            new LocID[] {
                LocID.npcRadioOperatorSergeant01,
                LocID.npcRadioOperatorSergeant02,
                LocID.npcRadioOperatorSergeant03,
                LocID.npcRadioOperatorSergeant04,
            },
            new LocID[] {
                LocID.npcRadioOperatorLieutenant01,
                LocID.npcRadioOperatorLieutenant02,
                LocID.npcRadioOperatorLieutenant03,
                LocID.npcRadioOperatorLieutenant04,
            },
            new LocID[] {
                LocID.npcRadioOperatorCaptain01,
                LocID.npcRadioOperatorCaptain02,
                LocID.npcRadioOperatorCaptain03,
                LocID.npcRadioOperatorCaptain04,
            },
            new LocID[] {
                LocID.npcRadioOperatorMajor01,
                LocID.npcRadioOperatorMajor02,
                LocID.npcRadioOperatorMajor03,
                LocID.npcRadioOperatorMajor04,
            },
            new LocID[] {
                LocID.NpcRadioOperatorLieutenantColonel01,
                LocID.NpcRadioOperatorLieutenantColonel02,
                LocID.NpcRadioOperatorLieutenantColonel03,
                LocID.NpcRadioOperatorLieutenantColonel04,
            },
            new LocID[] {
                LocID.NpcRadioOperatorColonel01,
                LocID.NpcRadioOperatorColonel02,
                LocID.NpcRadioOperatorColonel03,
                LocID.NpcRadioOperatorColonel04,
            },
            new LocID[] {
                LocID.NpcRadioOperatorGeneral01,
                LocID.NpcRadioOperatorGeneral02,
                LocID.NpcRadioOperatorGeneral03,
                LocID.NpcRadioOperatorGeneral04,
            },
            new LocID[] {
                LocID.NpcRadioOperatorGeneral01
            }
        };

        /// <summary>
        /// Knife expert lines in the common shape. Rows 0 to 9 each hold four identifiers for one
        /// rank, Recruit through General, and row 10 holds npcKnifeExpertGeneral01 only. Worked
        /// case: row 9 with inner index 2 yields npcKnifeExpertGeneral02. The same inner index on
        /// row 10 is out of range, because that row's Length is 1. Total: 10×4 + 1 = 41
        /// identifiers, with npcKnifeExpertGeneral01 appearing twice.
        /// </summary>
        public static readonly LocID[][] KNIFEEXPERTNPCLINES = {
            new LocID[] {
                LocID.npcKnifeExpertRecruit01,
                LocID.npcKnifeExpertRecruit02,
                LocID.npcKnifeExpertRecruit03,
                LocID.npcKnifeExpertRecruit04
            },
            new LocID[] {
                LocID.npcKnifeExpertPrivate01,
                LocID.npcKnifeExpertPrivate02,
                LocID.npcKnifeExpertPrivate03,
                LocID.npcKnifeExpertPrivate04
            },
            new LocID[] {
                LocID.npcKnifeExpertCorporal01,
                LocID.npcKnifeExpertCorporal02,
                LocID.npcKnifeExpertCorporal03,
                LocID.npcKnifeExpertCorporal04
            },
            new LocID[] {
                LocID.npcKnifeExpertSergeant01,
                LocID.npcKnifeExpertSergeant02,
                LocID.npcKnifeExpertSergeant03,
                LocID.npcKnifeExpertSergeant04
            },
            new LocID[] {
                LocID.npcKnifeExpertLieutenant01,
                LocID.npcKnifeExpertLieutenant02,
                LocID.npcKnifeExpertLieutenant03,
                LocID.npcKnifeExpertLieutenant04
            },
            new LocID[] {
                LocID.npcKnifeExpertCaptain01,
                LocID.npcKnifeExpertCaptain02,
                LocID.npcKnifeExpertCaptain03,
                LocID.npcKnifeExpertCaptain04
            },
            new LocID[] {
                LocID.npcKnifeExpertMajor01,
                LocID.npcKnifeExpertMajor02,
                LocID.npcKnifeExpertMajor03,
                LocID.npcKnifeExpertMajor04
            },
            new LocID[] {
                LocID.npcKnifeExpertLieutenantColonel01,
                LocID.npcKnifeExpertLieutenantColonel02,
                LocID.npcKnifeExpertLieutenantColonel03,
                LocID.npcKnifeExpertLieutenantColonel04
            },
            new LocID[] {
                LocID.npcKnifeExpertColonel01,
                LocID.npcKnifeExpertColonel02,
                LocID.npcKnifeExpertColonel03,
                LocID.npcKnifeExpertColonel04
            },
            new LocID[] {
                LocID.npcKnifeExpertGeneral01,
                LocID.npcKnifeExpertGeneral02,
                LocID.npcKnifeExpertGeneral03,
                LocID.npcKnifeExpertGeneral04
            },
            new LocID[] {
                LocID.npcKnifeExpertGeneral01
            }
        };

        /// <summary>
        /// Gunsmith lines, laid out like the knife expert table: ten rank rows of four, Recruit to
        /// General, then a one-entry row holding npcGunsmithGeneral01. Row 10 repeats an entry of
        /// row 9, so any index that lands on row 10 still yields a General-suffixed line. The extra
        /// indentation on the first inner array is layout only and does not change its contents or
        /// its Length of 4.
        /// </summary>
        public static readonly LocID[][] GUNSMITHNPCLINES = {
                   new LocID[] {
                LocID.npcGunsmithRecruit01,
                LocID.npcGunsmithRecruit02,
                LocID.npcGunsmithRecruit03,
                LocID.npcGunsmithRecruit04
            },
            new LocID[] {
                LocID.npcGunsmithPrivate01,
                LocID.npcGunsmithPrivate02,
                LocID.npcGunsmithPrivate03,
                LocID.npcGunsmithPrivate04
            },
            new LocID[] {
                LocID.npcGunsmithCorporal01,
                LocID.npcGunsmithCorporal02,
                LocID.npcGunsmithCorporal03,
                LocID.npcGunsmithCorporal04
            },
            new LocID[] {
                LocID.npcGunsmithSergeant01,
                LocID.npcGunsmithSergeant02,
                LocID.npcGunsmithSergeant03,
                LocID.npcGunsmithSergeant04
            },
            new LocID[] {
                LocID.npcGunsmithLieutenant01,
                LocID.npcGunsmithLieutenant02,
                LocID.npcGunsmithLieutenant03,
                LocID.npcGunsmithLieutenant04
            },
            new LocID[] {
                LocID.npcGunsmithCaptain01,
                LocID.npcGunsmithCaptain02,
                LocID.npcGunsmithCaptain03,
                LocID.npcGunsmithCaptain04
            },
            new LocID[] {
                LocID.npcGunsmithMajor01,
                LocID.npcGunsmithMajor02,
                LocID.npcGunsmithMajor03,
                LocID.npcGunsmithMajor04
            },
            new LocID[] {
                LocID.npcGunsmithLieutenantColonel01,
                LocID.npcGunsmithLieutenantColonel02,
                LocID.npcGunsmithLieutenantColonel03,
                LocID.npcGunsmithLieutenantColonel04
            },
            new LocID[] {
                LocID.npcGunsmithColonel01,
                LocID.npcGunsmithColonel02,
                LocID.npcGunsmithColonel03,
                LocID.npcGunsmithColonel04
            },
            new LocID[] {
                LocID.npcGunsmithGeneral01,
                LocID.npcGunsmithGeneral02,
                LocID.npcGunsmithGeneral03,
                LocID.npcGunsmithGeneral04
            },
            new LocID[] {
                LocID.npcGunsmithGeneral01
            }
        };

        /// <summary>
        /// Fashion designer lines. The field name says DESIGNERS, but the identifiers use the
        /// npcDesigner prefix, so searching LocID for the field's wording will not find them. The
        /// layout is the common one: rows 0 to 9 hold four entries each for Recruit through
        /// General, and row 10 holds npcDesignerGeneral01 alone. The trailing comma after
        /// npcDesignerMajor04 adds no element, so the Major row at index 6 still has Length 4.
        /// </summary>
        public static readonly LocID[][] FASHIONDESIGNERSNPCLINES = {
             new LocID[] {
                LocID.npcDesignerRecruit01,
                LocID.npcDesignerRecruit02,
                LocID.npcDesignerRecruit03,
                LocID.npcDesignerRecruit04
            },
            new LocID[] {
                LocID.npcDesignerPrivate01,
                LocID.npcDesignerPrivate02,
                LocID.npcDesignerPrivate03,
                LocID.npcDesignerPrivate04
            },
            new LocID[] {
                LocID.npcDesignerCorporal01,
                LocID.npcDesignerCorporal02,
                LocID.npcDesignerCorporal03,
                LocID.npcDesignerCorporal04
            },
            new LocID[] {
                LocID.npcDesignerSergeant01,
                LocID.npcDesignerSergeant02,
                LocID.npcDesignerSergeant03,
                LocID.npcDesignerSergeant04
            },
            new LocID[] {
                LocID.npcDesignerLieutenant01,
                LocID.npcDesignerLieutenant02,
                LocID.npcDesignerLieutenant03,
                LocID.npcDesignerLieutenant04
            },
            new LocID[] {
                LocID.npcDesignerCaptain01,
                LocID.npcDesignerCaptain02,
                LocID.npcDesignerCaptain03,
                LocID.npcDesignerCaptain04
            },
            new LocID[] {
                LocID.npcDesignerMajor01,
                LocID.npcDesignerMajor02,
                LocID.npcDesignerMajor03,
                LocID.npcDesignerMajor04,
            },
            new LocID[] {
                LocID.npcDesignerLieutenantColonel01,
                LocID.npcDesignerLieutenantColonel02,
                LocID.npcDesignerLieutenantColonel03,
                LocID.npcDesignerLieutenantColonel04
            },
            new LocID[] {
                LocID.npcDesignerColonel01,
                LocID.npcDesignerColonel02,
                LocID.npcDesignerColonel03,
                LocID.npcDesignerColonel04
            },
            new LocID[] {
                LocID.npcDesignerGeneral01,
                LocID.npcDesignerGeneral02,
                LocID.npcDesignerGeneral03,
                LocID.npcDesignerGeneral04
            },
            new LocID[] {
                LocID.npcDesignerGeneral01
            }
        };

        /// <summary>
        /// Lines for the colonel character. The npcColonel prefix is followed by the same rank
        /// suffix every table uses, which produces doubled names such as
        /// npcColonelLieutenantColonel01 in row 7 and npcColonelColonel01 in row 8. Rows 0 to 9
        /// have four entries each, and row 10 has npcColonelGeneral01 only, 41 identifiers in all.
        /// </summary>
        public static readonly LocID[][] COLONELNPCLINES = {
             new LocID[] {
                LocID.npcColonelRecruit01,
                LocID.npcColonelRecruit02,
                LocID.npcColonelRecruit03,
                LocID.npcColonelRecruit04
            },
            new LocID[] {
                LocID.npcColonelPrivate01,
                LocID.npcColonelPrivate02,
                LocID.npcColonelPrivate03,
                LocID.npcColonelPrivate04
            },
            new LocID[] {
                LocID.npcColonelCorporal01,
                LocID.npcColonelCorporal02,
                LocID.npcColonelCorporal03,
                LocID.npcColonelCorporal04
            },
            new LocID[] {
                LocID.npcColonelSergeant01,
                LocID.npcColonelSergeant02,
                LocID.npcColonelSergeant03,
                LocID.npcColonelSergeant04
            },
            new LocID[] {
                LocID.npcColonelLieutenant01,
                LocID.npcColonelLieutenant02,
                LocID.npcColonelLieutenant03,
                LocID.npcColonelLieutenant04
            },
            new LocID[] {
                LocID.npcColonelCaptain01,
                LocID.npcColonelCaptain02,
                LocID.npcColonelCaptain03,
                LocID.npcColonelCaptain04
            },
            new LocID[] {
                LocID.npcColonelMajor01,
                LocID.npcColonelMajor02,
                LocID.npcColonelMajor03,
                LocID.npcColonelMajor04
            },
            new LocID[] {
                LocID.npcColonelLieutenantColonel01,
                LocID.npcColonelLieutenantColonel02,
                LocID.npcColonelLieutenantColonel03,
                LocID.npcColonelLieutenantColonel04
            },
            new LocID[] {
                LocID.npcColonelColonel01,
                LocID.npcColonelColonel02,
                LocID.npcColonelColonel03,
                LocID.npcColonelColonel04
            },
            new LocID[] {
                LocID.npcColonelGeneral01,
                LocID.npcColonelGeneral02,
                LocID.npcColonelGeneral03,
                LocID.npcColonelGeneral04
            },
            new LocID[] {
                LocID.npcColonelGeneral01
            }
        };

        /// <summary>
        /// Lines for Bobby. The first two rows, Recruit and Private, each have five entries, rows 2
        /// to 9 have four, and row 10 holds npcBobbyGeneral01 alone. That makes this the largest
        /// table, with 5 + 5 + 8×4 + 1 = 43 identifiers. It is also the table where a fixed bound
        /// of four skips the most lines: Recruit05 and Private05.
        /// </summary>
        public static readonly LocID[][] BOBBYNPCLINES = {
            new LocID[] {
                LocID.npcBobbyRecruit01,
                LocID.npcBobbyRecruit02,
                LocID.npcBobbyRecruit03,
                LocID.npcBobbyRecruit04,
                LocID.npcBobbyRecruit05
            },
            new LocID[] {
                LocID.npcBobbyPrivate01,
                LocID.npcBobbyPrivate02,
                LocID.npcBobbyPrivate03,
                LocID.npcBobbyPrivate04,
                LocID.npcBobbyPrivate05
            },
            new LocID[] {
                LocID.npcBobbyCorporal01,
                LocID.npcBobbyCorporal02,
                LocID.npcBobbyCorporal03,
                LocID.npcBobbyCorporal04
            },
            new LocID[] {
                LocID.npcBobbySergeant01,
                LocID.npcBobbySergeant02,
                LocID.npcBobbySergeant03,
                LocID.npcBobbySergeant04
            },
            new LocID[] {
                LocID.npcBobbyLieutenant01,
                LocID.npcBobbyLieutenant02,
                LocID.npcBobbyLieutenant03,
                LocID.npcBobbyLieutenant04
            },
            new LocID[] {
                LocID.npcBobbyCaptain01,
                LocID.npcBobbyCaptain02,
                LocID.npcBobbyCaptain03,
                LocID.npcBobbyCaptain04
            },
            new LocID[] {
                LocID.npcBobbyMajor01,
                LocID.npcBobbyMajor02,
                LocID.npcBobbyMajor03,
                LocID.npcBobbyMajor04
            },
            new LocID[] {
                LocID.npcBobbyLieutenantColonel01,
                LocID.npcBobbyLieutenantColonel02,
                LocID.npcBobbyLieutenantColonel03,
                LocID.npcBobbyLieutenantColonel04
            },
            new LocID[] {
                LocID.npcBobbyColonel01,
                LocID.npcBobbyColonel02,
                LocID.npcBobbyColonel03,
                LocID.npcBobbyColonel04
            },
            new LocID[] {
                LocID.npcBobbyGeneral01,
                LocID.npcBobbyGeneral02,
                LocID.npcBobbyGeneral03,
                LocID.npcBobbyGeneral04
            },
            new LocID[] {
                LocID.npcBobbyGeneral01
            }
        };

        /// <summary>
        /// Spy lines. Here the five-entry row is row 1, Private (npcSpyPrivate01 to 05). The
        /// Recruit row 0 has four entries, like rows 2 to 9, and row 10 holds npcSpyGeneral01
        /// alone, 42 identifiers in all. The blank line before the closing brace of the outer
        /// initializer has no effect on the array.
        /// </summary>
        public static readonly LocID[][] SPYNPCLINES = {
            new LocID[] {
                LocID.npcSpyRecruit01,
                LocID.npcSpyRecruit02,
                LocID.npcSpyRecruit03,
                LocID.npcSpyRecruit04
            },
            new LocID[] {
                LocID.npcSpyPrivate01,
                LocID.npcSpyPrivate02,
                LocID.npcSpyPrivate03,
                LocID.npcSpyPrivate04,
                LocID.npcSpyPrivate05
            },
            new LocID[] {
                LocID.npcSpyCorporal01,
                LocID.npcSpyCorporal02,
                LocID.npcSpyCorporal03,
                LocID.npcSpyCorporal04
            },
            new LocID[] {
                LocID.npcSpySergeant01,
                LocID.npcSpySergeant02,
                LocID.npcSpySergeant03,
                LocID.npcSpySergeant04
            },
            new LocID[] {
                LocID.npcSpyLieutenant01,
                LocID.npcSpyLieutenant02,
                LocID.npcSpyLieutenant03,
                LocID.npcSpyLieutenant04
            },
            new LocID[] {
                LocID.npcSpyCaptain01,
                LocID.npcSpyCaptain02,
                LocID.npcSpyCaptain03,
                LocID.npcSpyCaptain04
            },
            new LocID[] {
                LocID.npcSpyMajor01,
                LocID.npcSpyMajor02,
                LocID.npcSpyMajor03,
                LocID.npcSpyMajor04
            },
            new LocID[] {
                LocID.npcSpyLieutenantColonel01,
                LocID.npcSpyLieutenantColonel02,
                LocID.npcSpyLieutenantColonel03,
                LocID.npcSpyLieutenantColonel04
            },
            new LocID[] {
                LocID.npcSpyColonel01,
                LocID.npcSpyColonel02,
                LocID.npcSpyColonel03,
                LocID.npcSpyColonel04
            },
            new LocID[] {
                LocID.npcSpyGeneral01,
                LocID.npcSpyGeneral02,
                LocID.npcSpyGeneral03,
                LocID.npcSpyGeneral04
            },
            new LocID[] {
                LocID.npcSpyGeneral01
            }

        };
        /// <summary>
        /// Nurse lines, the one table whose General row is short. Row 9 holds only
        /// npcNurseGeneral01, the same single entry as row 10, so this table has no General02 to 04
        /// entries for the nurse. Rows 0 to 8, Recruit through Colonel, have four entries each, 38
        /// identifiers in total. Example: inner index 1 is valid for rows 0 to 8 but out of range
        /// for both rows 9 and 10, whose Length is 1.
        /// </summary>
        public static readonly LocID[][] NURSENPCLINES = {
             new LocID[] {
                LocID.npcNurseRecruit01,
                LocID.npcNurseRecruit02,
                LocID.npcNurseRecruit03,
                LocID.npcNurseRecruit04
            },
            new LocID[] {
                LocID.npcNursePrivate01,
                LocID.npcNursePrivate02,
                LocID.npcNursePrivate03,
                LocID.npcNursePrivate04
            },
            new LocID[] {
                LocID.npcNurseCorporal01,
                LocID.npcNurseCorporal02,
                LocID.npcNurseCorporal03,
                LocID.npcNurseCorporal04
            },
            new LocID[] {
                LocID.npcNurseSergeant01,
                LocID.npcNurseSergeant02,
                LocID.npcNurseSergeant03,
                LocID.npcNurseSergeant04
            },
            new LocID[] {
                LocID.npcNurseLieutenant01,
                LocID.npcNurseLieutenant02,
                LocID.npcNurseLieutenant03,
                LocID.npcNurseLieutenant04
            },
            new LocID[] {
                LocID.npcNurseCaptain01,
                LocID.npcNurseCaptain02,
                LocID.npcNurseCaptain03,
                LocID.npcNurseCaptain04
            },
            new LocID[] {
                LocID.npcNurseMajor01,
                LocID.npcNurseMajor02,
                LocID.npcNurseMajor03,
                LocID.npcNurseMajor04
            },
            new LocID[] {
                LocID.npcNurseLieutenantColonel01,
                LocID.npcNurseLieutenantColonel02,
                LocID.npcNurseLieutenantColonel03,
                LocID.npcNurseLieutenantColonel04
            },
            new LocID[] {
                LocID.npcNurseColonel01,
                LocID.npcNurseColonel02,
                LocID.npcNurseColonel03,
                LocID.npcNurseColonel04
            },
            new LocID[] {
                LocID.npcNurseGeneral01
            },
            new LocID[] {
                LocID.npcNurseGeneral01
            }
        };
    }
}
