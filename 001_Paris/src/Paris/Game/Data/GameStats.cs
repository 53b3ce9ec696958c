/*
 * Holds the fixed list of tracked game statistics, each as a key string and a value type. The
 * group comments split the entries into general progress, crafting, per-enemy kills and a trailing
 * group of later additions. Only two entries, distance travelled and money collected, are floats;
 * every other entry is an integer. The class has no logic, so reading the array is the only way to
 * use it.
 */
using Paris.Engine;

namespace Paris.Game.Data
{
	/// <summary>
	/// Static and stateless; readonly guards only the field, so the array's elements can still be
	/// replaced by any code that holds the array.
	/// </summary>
	public static class GameStats
	{
		/// <summary>
		/// An entry's position in this array is its index, and the trailing numbers mark it from 0
		/// to 148. Entry 39, money collected, has no number, and it sits with materials picked up
		/// in the kill group although neither counts kills. The 22 entries of the last group carry
		/// no numbers and occupy 149 to 170, so there are 171 entries in total. Inserting or
		/// removing an entry in the middle shifts every later index and makes the trailing numbers
		/// wrong, so add new stats at the end to keep earlier positions stable.
		/// </summary>
		public static readonly StatInfo[] GAMESTAT_INFO = new StatInfo[]
		{
            //General Stats
			new StatInfo( "STAT_NB_DEATH", StatType.Int ), //0
			new StatInfo( "STAT_HOSTAGES_SAVED", StatType.Int ), //1
			new StatInfo( "STAT_NB_BOSS_KILL", StatType.Int ), //2
			new StatInfo( "STAT_NB_MINIBOSS_KILL", StatType.Int ), //3
			new StatInfo( "STAT_NB_REVIVE_FRIEND", StatType.Int ), //4
			new StatInfo( "STAT_NB_SELF_REVIVE", StatType.Int ), //5
			new StatInfo( "STAT_NB_REVIVED", StatType.Int ), //6
			new StatInfo( "STAT_NB_C4_OBJ_DESTROYED", StatType.Int ), //7
			new StatInfo( "STAT_MISSION_FAILED", StatType.Int ), //8
			new StatInfo( "STAT_MISSION_COMPLETE", StatType.Int ), //9
			new StatInfo( "STAT_ACTIVE_RELOAD_FAIL", StatType.Int ), //10
			new StatInfo( "STAT_ACTIVE_RELOAD_SUCCESS", StatType.Int ), //11
			new StatInfo( "STAT_ACTIVE_RELOAD_SUPER", StatType.Int ), //12
			new StatInfo( "STAT_KM_TRAVELLED", StatType.Float ), //13
			new StatInfo( "STAT_DOGTANK_MINIBOSS_KILL", StatType.Int ), //14
			new StatInfo( "STAT_DOGTANK_BOSS_KILL", StatType.Int ), //15
			new StatInfo( "STAT_EXOSUIT_MINIBOSS_KILL", StatType.Int ), //16
			new StatInfo( "STAT_EXOSUIT_BOSS_KILL", StatType.Int ), //17
			new StatInfo( "STAT_HARRIER_MINIBOSS_KILL", StatType.Int ), //18
			new StatInfo( "STAT_HARRIER_BOSS_KILL", StatType.Int ), //19
			new StatInfo( "STAT_MUNSTERLANDER_MINIBOSS_KILL", StatType.Int ), //20
			new StatInfo( "STAT_MUNSTERLANDER_BOSS_KILL", StatType.Int ), //21
			new StatInfo( "STAT_WARDROID_MINIBOSS_KILL", StatType.Int ), //22
			new StatInfo( "STAT_WARDROID_BOSS_KILL", StatType.Int ), //23

            //Craft Stats
			new StatInfo( "STAT_NB_MAGNUM_PARTS_CRAFTED", StatType.Int ), //24
			new StatInfo( "STAT_NB_ELEMENTAL_PARTS_CRAFTED", StatType.Int ), //25
			new StatInfo( "STAT_NB_KNIVES_CRAFTED", StatType.Int ), //26
			new StatInfo( "STAT_NB_ELEMENTAL_KNIVES_CRAFTED", StatType.Int ), //27
			new StatInfo( "STAT_NB_HANDGUN_PARTS_CRAFTED", StatType.Int ), //28
			new StatInfo( "STAT_NB_BIO_MODS_CRAFTED", StatType.Int ), //29
			new StatInfo( "STAT_NB_ASSAULTRIFLE_PARTS_CRAFTED", StatType.Int ), //30
			new StatInfo( "STAT_NB_SNIPER_PARTS_CRAFTED", StatType.Int ), //31
			new StatInfo( "STAT_NB_SHOTGUN_PARTS_CRAFTED", StatType.Int ), //32
			new StatInfo( "STAT_NB_SMG_PARTS_CRAFTED", StatType.Int ), //33
			new StatInfo( "STAT_NB_MACHINEGUN_PARTS_CRAFTED", StatType.Int ), //34
			new StatInfo( "STAT_NB_AMMUNITION_CRAFTED", StatType.Int ), //35

            //Kill Stats
			new StatInfo( "STAT_ENEMY_KILL", StatType.Int ), //36
            new StatInfo( "STAT_ANIMAL_KILL", StatType.Int ), //37
			new StatInfo( "STAT_MATERIALS_PICKED_UP", StatType.Int ), //38
            new StatInfo( "STAT_MONEY_COLLECTED", StatType.Float ),
            new StatInfo("STAT_ABDUCTOR_KILLS", StatType.Int), //40
            new StatInfo("STAT_AUTOCARRIER_KILLS", StatType.Int), //41
            new StatInfo("STAT_BABYBOAR_KILLS", StatType.Int), //42
            new StatInfo("STAT_BAT_KILLS", StatType.Int), //43
            new StatInfo("STAT_BIGTANK_KILLS", StatType.Int), //44
            new StatInfo("STAT_BIGTANKCAUSTIC_KILLS", StatType.Int), //45
            new StatInfo("STAT_BIGTANKCRYO_KILLS", StatType.Int), //46
            new StatInfo("STAT_BIGTANKELECTRIC_KILLS", StatType.Int), //47
            new StatInfo("STAT_BIGTANKINCENDIARY_KILLS", StatType.Int), //48
            new StatInfo("STAT_BOAR_KILLS", StatType.Int), //49
            new StatInfo("STAT_CAPYGHOST_KILLS", StatType.Int), //50
            new StatInfo("STAT_BOMBDISPENSER_KILLS", StatType.Int), //51
            new StatInfo("STAT_BOMBER_KILLS", StatType.Int), //52
            new StatInfo("STAT_BOOMERANGBILLY_KILLS", StatType.Int), //53
            new StatInfo("STAT_CAPYBARA_KILLS", StatType.Int), //54
            new StatInfo("STAT_CAPYGIRLELITEPIKEMAN_KILLS", StatType.Int), //55
            new StatInfo("STAT_CAPYGIRLRUNNER_KILLS", StatType.Int), //56
            new StatInfo("STAT_CAPYGIRLRIDER_KILLS", StatType.Int), //57
            new StatInfo("STAT_CHARGER_KILLS", StatType.Int), //58
            new StatInfo("STAT_DEER_KILLS", StatType.Int), //59
            new StatInfo("STAT_DOGTANK_KILLS", StatType.Int), //60
            new StatInfo("STAT_DRNEIL_KILLS", StatType.Int), //61
            new StatInfo("STAT_DRNEILCLONE_KILLS", StatType.Int), //62
            new StatInfo("STAT_ELECTROCUTIONEER_KILLS", StatType.Int), //63
            new StatInfo("STAT_EMPRESSCLONE_KILLS", StatType.Int), //64
            new StatInfo("STAT_EXOSUIT_KILLS", StatType.Int), //65
            new StatInfo("STAT_EXOSUITCAUSTIC_KILLS", StatType.Int), //66
            new StatInfo("STAT_EXOSUITCRYO_KILLS", StatType.Int), //67
            new StatInfo("STAT_EXOSUITELECTRIC_KILLS", StatType.Int), //68
            new StatInfo("STAT_EXOSUITFIRE_KILLS", StatType.Int), //69
            new StatInfo("STAT_EXTERMINATOR_KILLS", StatType.Int), //70
            new StatInfo("STAT_FATBIRD_KILLS", StatType.Int), //71
            new StatInfo("STAT_FATSO_KILLS", StatType.Int), //72
            new StatInfo("STAT_FATSOCRYOGENIC_KILLS", StatType.Int), //73
            new StatInfo("STAT_FLYER_KILLS", StatType.Int), //74
            new StatInfo("STAT_FLYERINCENDIARY_KILLS", StatType.Int), //75
            new StatInfo("STAT_FOX_KILLS", StatType.Int), //76
            new StatInfo("STAT_GHOST_KILLS", StatType.Int), //77
            new StatInfo("STAT_GHOSTCRYOGENIC_KILLS", StatType.Int), //78
            new StatInfo("STAT_GHOSTINCENDIARY_KILLS", StatType.Int), //79
            new StatInfo("STAT_GRENADIER_KILLS", StatType.Int), //80
            new StatInfo("STAT_GUARD_KILLS", StatType.Int), //81
            new StatInfo("STAT_GUARDINCENDIARY_KILLS", StatType.Int), //82
            new StatInfo("STAT_HARRIER_KILLS", StatType.Int), //83
            new StatInfo("STAT_HARRIERHELLFIRE_KILLS", StatType.Int), //84
            new StatInfo("STAT_HAZMATSOLDIER_KILLS", StatType.Int), //85
            new StatInfo("STAT_HAZMATCAUSTIC_KILLS", StatType.Int), //86
            new StatInfo("STAT_HOPPER_KILLS", StatType.Int), //87
            new StatInfo("STAT_HOPPERINCENDIARY_KILLS", StatType.Int), //88
            new StatInfo("STAT_KINGCLONE_KILLS", StatType.Int), //89
            new StatInfo("STAT_LOOPER_KILLS", StatType.Int), //90
            new StatInfo("STAT_MANDRAKE_KILLS", StatType.Int), //91
            new StatInfo("STAT_MANDRAKELOOPER_KILLS", StatType.Int), //92
            new StatInfo("STAT_MEGALOOPER_KILLS", StatType.Int), //93
            new StatInfo("STAT_MEGAMANDRAKE_KILLS", StatType.Int), //94
            new StatInfo("STAT_METALWOLF_KILLS", StatType.Int), //95
            new StatInfo("STAT_MINER_KILLS", StatType.Int), //96
            new StatInfo("STAT_MINERINCENDIARY_KILLS", StatType.Int), //97
            new StatInfo("STAT_MUNSTERLANDER_KILLS", StatType.Int), //98
            new StatInfo("STAT_PATROL_KILLS", StatType.Int), //99
            new StatInfo("STAT_PATROLELECTRIC_KILLS", StatType.Int), //100
            new StatInfo("STAT_PATROLINCENDIARY_KILLS", StatType.Int), //101
            new StatInfo("STAT_PATROLTOUGH_KILLS", StatType.Int), //102
            new StatInfo("STAT_PIKEMAN_KILLS", StatType.Int), //103
            new StatInfo("STAT_PRIMESOLDIERACID_KILLS", StatType.Int), //104
            new StatInfo("STAT_PRIMESOLDIERELECTRIC_KILLS", StatType.Int), //105
            new StatInfo("STAT_PRIMESOLDIERFIRE_KILLS", StatType.Int), //106
            new StatInfo("STAT_RABBIT_A_KILLS", StatType.Int), //107
            new StatInfo("STAT_RABBIT_B_KILLS", StatType.Int), //108
            new StatInfo("STAT_RABBIT_C_KILLS", StatType.Int), //109
            new StatInfo("STAT_RECONSOLDIER_KILLS", StatType.Int), //110
            new StatInfo("STAT_RUNNER_KILLS", StatType.Int), //111
            new StatInfo("STAT_RUNNERARMORED_KILLS", StatType.Int), //112
            new StatInfo("STAT_RUNNERCAUSTIC_KILLS", StatType.Int), //113
            new StatInfo("STAT_SCANNER_KILLS", StatType.Int), //114
            new StatInfo("STAT_SCANNERCAUSTIC_KILLS", StatType.Int), //115
            new StatInfo("STAT_SCANNERCRYO_KILLS", StatType.Int), //116
            new StatInfo("STAT_SENTRYGUNCEILING_KILLS", StatType.Int), //117
            new StatInfo("STAT_SENTRYGUNCEILINGELECTRIC_KILLS", StatType.Int), //118
            new StatInfo("STAT_SENTRYGUNCOPTER_KILLS", StatType.Int), //119
            new StatInfo("STAT_SENTRYGUNCOPTERCAUSTIC_KILLS", StatType.Int), //120
            new StatInfo("STAT_SENTRYGUNCOPTERCRYOGENIC_KILLS", StatType.Int), //121
            new StatInfo("STAT_SENTRYGUN_KILLS", StatType.Int), //122
            new StatInfo("STAT_SENTRYGUNELECTRIC_KILLS", StatType.Int), //123
            new StatInfo("STAT_SENTRYGUNFLOOR_KILLS", StatType.Int), //124
            new StatInfo("STAT_SENTRYGUNFLOORELECTRIC_KILLS", StatType.Int), //125
            new StatInfo("STAT_SENTRYGUNSHIELD_KILLS", StatType.Int), //126
            new StatInfo("STAT_SENTRYGUNTOWER_KILLS", StatType.Int), //127
            new StatInfo("STAT_SENTRYGUNWALL_KILLS", StatType.Int), //128
            new StatInfo("STAT_SENTRYGUNWALLELECTRIC_KILLS", StatType.Int), //129
            new StatInfo("STAT_CAPYGIRLSHAMAN_KILLS", StatType.Int), //130
            new StatInfo("STAT_SHIELDGUARD_KILLS", StatType.Int), //131
            new StatInfo("STAT_SHIELDGUARDINCENDIARY_KILLS", StatType.Int), //132
            new StatInfo("STAT_SMALLTANK_KILLS", StatType.Int), //133
            new StatInfo("STAT_SNAIL_KILLS", StatType.Int), //134
            new StatInfo("STAT_SNAILINCENDIARY_KILLS", StatType.Int), //135
            new StatInfo("STAT_SNIPER_KILLS", StatType.Int), //136
            new StatInfo("STAT_SNIPERARMORED_KILLS", StatType.Int), //137
            new StatInfo("STAT_TINYCOMPUTER_KILLS", StatType.Int), //138
            new StatInfo("STAT_TURNIP_KILLS", StatType.Int), //139
            new StatInfo("STAT_VIOLENCEKINGJUNIOR_KILLS", StatType.Int), //140
            new StatInfo("STAT_VIOLENCEKINGSENIOR_KILLS", StatType.Int), //141
            new StatInfo("STAT_WARDROID_KILLS", StatType.Int), //142
            new StatInfo("STAT_WARDROIDCAUSTIC_KILLS", StatType.Int), //143
            new StatInfo("STAT_WARDROIDCRYO_KILLS", StatType.Int), //144
            new StatInfo("STAT_AUTOCARRIERCAUSTIC_KILLS", StatType.Int), //145
            new StatInfo("STAT_AUTOCARRIERCRYO_KILLS", StatType.Int), //146
            new StatInfo("STAT_AUTOCARRIERELECTRIC_KILLS", StatType.Int), //147
            new StatInfo("STAT_AUTOCARRIERINCENDIARY_KILLS", StatType.Int), //148

            //New Stats
			new StatInfo( "STAT_BANNERSCRAFTED", StatType.Int ),
            new StatInfo("STAT_ORNAMENTSCRAFTED", StatType.Int),
            new StatInfo("STAT_VKLIBERATION", StatType.Int),
            new StatInfo("STAT_ARMORCREATION", StatType.Int),
            new StatInfo("STAT_KICKSTARTERGUN", StatType.Int),
            new StatInfo("STAT_GHOSTGUN", StatType.Int),
            new StatInfo("STAT_MACGUN", StatType.Int),
            new StatInfo("STAT_NEILGUN", StatType.Int),
            new StatInfo("STAT_SHEGUN", StatType.Int),
            new StatInfo("STAT_VKGUN", StatType.Int),
            new StatInfo("STAT_COUNTNOMELEEROUNDS", StatType.Int),
            new StatInfo("STAT_COUNTDEATHBARRELS", StatType.Int),
            new StatInfo("STAT_COUNTMISSROUNDS", StatType.Int),
            new StatInfo("STAT_COUNTCQCPROJKILLED", StatType.Int),
            new StatInfo("STAT_SAMEBARMELEE", StatType.Int),
            new StatInfo("STAT_REFILLSHIELD", StatType.Int),
            new StatInfo("STAT_COLORMATCH", StatType.Int),
            new StatInfo("STAT_HEADSHOT", StatType.Int),
            new StatInfo("STAT_SAMEBARRELOAD", StatType.Int),
            new StatInfo("STAT_OVERKILL", StatType.Int),
            new StatInfo("STAT_DEFUSEKILLS", StatType.Int),
            new StatInfo("STAT_STASHES", StatType.Int)
		};
	}
}
