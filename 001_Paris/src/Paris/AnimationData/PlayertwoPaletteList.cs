
/*
 * Palettes for the player-two sprite: Default and Flash first, then colour variants that are
 * mostly listed as a base entry followed by its Flash form.
 */
namespace Paris.AnimationData
{
    public enum PlayertwoPaletteList
    {
        Default,
        Flash,
        /// <summary>
        /// Values are implicit and count up from 0, so FriggBlack is 2 and FriggBlackFlash is 3;
        /// inserting a member here shifts every later value.
        /// </summary>
        FriggBlack,
        FriggBlackFlash,
        FriggAuburn,
        FriggAuburnFlash,
        FriggRed,
        FriggRedFlash,
        FriggBlue,
        FriggBlueFlash,
        FriggBronze,
        FriggBronzeFlash,
        FriggGold,
        FriggGoldFlash,
        FriggCoal,
        FriggCoalFlash,
        FriggSayan,
        FriggSayanFlash,
        FriggPumpkin,
        FriggPumpkinFlash,
        FriggPurple,
        FriggPurpleFlash,
        FriggDark,
        FriggDarkFlash,
        FriggRedBlue,
        FriggRedBlueFlash,
        FriggGaya,
        FriggGayaFlash,
        FriggSilver,
        FriggSilverFlash,
        FriggStorm,
        FriggStormFlash,
        FriggKhakiFlash
    }
}
