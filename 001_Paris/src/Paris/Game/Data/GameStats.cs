using Paris.Engine;

namespace Paris.Game.Data
{
	/// <summary>
	/// Array position serves as the stat index, as the trailing number comments show, so new
	/// entries must be appended rather than inserted.
	/// </summary>
	public static class GameStats
	{
		/// <summary>
		/// Entries 13 and 39 use the float type, because distance and money are not whole counts.
		/// </summary>
		public static readonly StatInfo[] GAMESTAT_INFO = new StatInfo[]
		{
            //General Stats
			new StatInfo( "STAT_NB_DEATH", StatType.GameStat ), //0
			new StatInfo( "STAT_HOSTAGES_SAVED", StatType.GameStat ), //1
			new StatInfo( "STAT_NB_BOSS_KILL", StatType.GameStat ), //2
			new StatInfo( "STAT_NB_MINIBOSS_KILL", StatType.GameStat ), //3
			new StatInfo( "STAT_NB_REVIVE_FRIEND", StatType.GameStat ), //4
			new StatInfo( "STAT_NB_SELF_REVIVE", StatType.GameStat ), //5
			new StatInfo( "STAT_NB_REVIVED", StatType.GameStat ), //6
			new StatInfo( "STAT_NB_C4_OBJ_DESTROYED", StatType.GameStat ), //7
			new StatInfo( "STAT_MISSION_FAILED", StatType.GameStat ), //8
			new StatInfo( "STAT_MISSION_COMPLETE", StatType.GameStat ), //9
			new StatInfo( "STAT_ACTIVE_RELOAD_FAIL", StatType.GameStat ), //10
			new StatInfo( "STAT_ACTIVE_RELOAD_SUCCESS", StatType.GameStat ), //11
			new StatInfo( "STAT_ACTIVE_RELOAD_SUPER", StatType.GameStat ), //12
			new StatInfo( "STAT_KM_TRAVELLED", StatType.GameStat_Float ), //13
			new StatInfo( "STAT_DOGTANK_MINIBOSS_KILL", StatType.GameStat ), //14
			new StatInfo( "STAT_DOGTANK_BOSS_KILL", StatType.GameStat ), //15
			new StatInfo( "STAT_EXOSUIT_MINIBOSS_KILL", StatType.GameStat ), //16
			new StatInfo( "STAT_EXOSUIT_BOSS_KILL", StatType.GameStat ), //17
			new StatInfo( "STAT_HARRIER_MINIBOSS_KILL", StatType.GameStat ), //18
			new StatInfo( "STAT_HARRIER_BOSS_KILL", StatType.GameStat ), //19
			new StatInfo( "STAT_MUNSTERLANDER_MINIBOSS_KILL", StatType.GameStat ), //20
			new StatInfo( "STAT_MUNSTERLANDER_BOSS_KILL", StatType.GameStat ), //21
			new StatInfo( "STAT_WARDROID_MINIBOSS_KILL", StatType.GameStat ), //22
			new StatInfo( "STAT_WARDROID_BOSS_KILL", StatType.GameStat ), //23

            //Craft Stats
			new StatInfo( "STAT_NB_MAGNUM_PARTS_CRAFTED", StatType.GameStat ), //24
			new StatInfo( "STAT_NB_ELEMENTAL_PARTS_CRAFTED", StatType.GameStat ), //25
			new StatInfo( "STAT_NB_KNIVES_CRAFTED", StatType.GameStat ), //26
			new StatInfo( "STAT_NB_ELEMENTAL_KNIVES_CRAFTED", StatType.GameStat ), //27
			new StatInfo( "STAT_NB_HANDGUN_PARTS_CRAFTED", StatType.GameStat ), //28
			new StatInfo( "STAT_NB_BIO_MODS_CRAFTED", StatType.GameStat ), //29
			new StatInfo( "STAT_NB_ASSAULTRIFLE_PARTS_CRAFTED", StatType.GameStat ), //30
			new StatInfo( "STAT_NB_SNIPER_PARTS_CRAFTED", StatType.GameStat ), //31
			new StatInfo( "STAT_NB_SHOTGUN_PARTS_CRAFTED", StatType.GameStat ), //32
			new StatInfo( "STAT_NB_SMG_PARTS_CRAFTED", StatType.GameStat ), //33
			new StatInfo( "STAT_NB_MACHINEGUN_PARTS_CRAFTED", StatType.GameStat ), //34
			new StatInfo( "STAT_NB_AMMUNITION_CRAFTED", StatType.GameStat ), //35

            //Kill Stats
			new StatInfo( "STAT_ENEMY_KILL", StatType.GameStat ), //36
            new StatInfo( "STAT_ANIMAL_KILL", StatType.GameStat ), //37
			new StatInfo( "STAT_MATERIALS_PICKED_UP", StatType.GameStat ), //38
            new StatInfo( "STAT_MONEY_COLLECTED", StatType.GameStat_Float ),
            new StatInfo("STAT_ABDUCTOR_KILLS", StatType.GameStat), //40
            new StatInfo("STAT_AUTOCARRIER_KILLS", StatType.GameStat), //41
            new StatInfo("STAT_BABYBOAR_KILLS", StatType.GameStat), //42
            new StatInfo("STAT_BAT_KILLS", StatType.GameStat), //43
            new StatInfo("STAT_BIGTANK_KILLS", StatType.GameStat), //44
            new StatInfo("STAT_BIGTANKCAUSTIC_KILLS", StatType.GameStat), //45
            new StatInfo("STAT_BIGTANKCRYO_KILLS", StatType.GameStat), //46
            new StatInfo("STAT_BIGTANKELECTRIC_KILLS", StatType.GameStat), //47
            new StatInfo("STAT_BIGTANKINCENDIARY_KILLS", StatType.GameStat), //48
            new StatInfo("STAT_BOAR_KILLS", StatType.GameStat), //49
            new StatInfo("STAT_CAPYGHOST_KILLS", StatType.GameStat), //50
            new StatInfo("STAT_BOMBDISPENSER_KILLS", StatType.GameStat), //51
            new StatInfo("STAT_BOMBER_KILLS", StatType.GameStat), //52
            new StatInfo("STAT_BOOMERANGBILLY_KILLS", StatType.GameStat), //53
            new StatInfo("STAT_CAPYBARA_KILLS", StatType.GameStat), //54
            new StatInfo("STAT_CAPYGIRLELITEPIKEMAN_KILLS", StatType.GameStat), //55
            new StatInfo("STAT_CAPYGIRLRUNNER_KILLS", StatType.GameStat), //56
            new StatInfo("STAT_CAPYGIRLRIDER_KILLS", StatType.GameStat), //57
            new StatInfo("STAT_CHARGER_KILLS", StatType.GameStat), //58
            new StatInfo("STAT_DEER_KILLS", StatType.GameStat), //59
            new StatInfo("STAT_DOGTANK_KILLS", StatType.GameStat), //60
            new StatInfo("STAT_DRNEIL_KILLS", StatType.GameStat), //61
            new StatInfo("STAT_DRNEILCLONE_KILLS", StatType.GameStat), //62
            new StatInfo("STAT_ELECTROCUTIONEER_KILLS", StatType.GameStat), //63
            new StatInfo("STAT_EMPRESSCLONE_KILLS", StatType.GameStat), //64
            new StatInfo("STAT_EXOSUIT_KILLS", StatType.GameStat), //65
            new StatInfo("STAT_EXOSUITCAUSTIC_KILLS", StatType.GameStat), //66
            new StatInfo("STAT_EXOSUITCRYO_KILLS", StatType.GameStat), //67
            new StatInfo("STAT_EXOSUITELECTRIC_KILLS", StatType.GameStat), //68
            new StatInfo("STAT_EXOSUITFIRE_KILLS", StatType.GameStat), //69
            new StatInfo("STAT_EXTERMINATOR_KILLS", StatType.GameStat), //70
            new StatInfo("STAT_FATBIRD_KILLS", StatType.GameStat), //71
            new StatInfo("STAT_FATSO_KILLS", StatType.GameStat), //72
            new StatInfo("STAT_FATSOCRYOGENIC_KILLS", StatType.GameStat), //73
            new StatInfo("STAT_FLYER_KILLS", StatType.GameStat), //74
            new StatInfo("STAT_FLYERINCENDIARY_KILLS", StatType.GameStat), //75
            new StatInfo("STAT_FOX_KILLS", StatType.GameStat), //76
            new StatInfo("STAT_GHOST_KILLS", StatType.GameStat), //77
            new StatInfo("STAT_GHOSTCRYOGENIC_KILLS", StatType.GameStat), //78
            new StatInfo("STAT_GHOSTINCENDIARY_KILLS", StatType.GameStat), //79
            new StatInfo("STAT_GRENADIER_KILLS", StatType.GameStat), //80
            new StatInfo("STAT_GUARD_KILLS", StatType.GameStat), //81
            new StatInfo("STAT_GUARDINCENDIARY_KILLS", StatType.GameStat), //82
            new StatInfo("STAT_HARRIER_KILLS", StatType.GameStat), //83
            new StatInfo("STAT_HARRIERHELLFIRE_KILLS", StatType.GameStat), //84
            new StatInfo("STAT_HAZMATSOLDIER_KILLS", StatType.GameStat), //85
            new StatInfo("STAT_HAZMATCAUSTIC_KILLS", StatType.GameStat), //86
            new StatInfo("STAT_HOPPER_KILLS", StatType.GameStat), //87
            new StatInfo("STAT_HOPPERINCENDIARY_KILLS", StatType.GameStat), //88
            new StatInfo("STAT_KINGCLONE_KILLS", StatType.GameStat), //89
            new StatInfo("STAT_LOOPER_KILLS", StatType.GameStat), //90
            new StatInfo("STAT_MANDRAKE_KILLS", StatType.GameStat), //91
            new StatInfo("STAT_MANDRAKELOOPER_KILLS", StatType.GameStat), //92
            new StatInfo("STAT_MEGALOOPER_KILLS", StatType.GameStat), //93
            new StatInfo("STAT_MEGAMANDRAKE_KILLS", StatType.GameStat), //94
            new StatInfo("STAT_METALWOLF_KILLS", StatType.GameStat), //95
            new StatInfo("STAT_MINER_KILLS", StatType.GameStat), //96
            new StatInfo("STAT_MINERINCENDIARY_KILLS", StatType.GameStat), //97
            new StatInfo("STAT_MUNSTERLANDER_KILLS", StatType.GameStat), //98
            new StatInfo("STAT_PATROL_KILLS", StatType.GameStat), //99
            new StatInfo("STAT_PATROLELECTRIC_KILLS", StatType.GameStat), //100
            new StatInfo("STAT_PATROLINCENDIARY_KILLS", StatType.GameStat), //101
            new StatInfo("STAT_PATROLTOUGH_KILLS", StatType.GameStat), //102
            new StatInfo("STAT_PIKEMAN_KILLS", StatType.GameStat), //103
            new StatInfo("STAT_PRIMESOLDIERACID_KILLS", StatType.GameStat), //104
            new StatInfo("STAT_PRIMESOLDIERELECTRIC_KILLS", StatType.GameStat), //105
            new StatInfo("STAT_PRIMESOLDIERFIRE_KILLS", StatType.GameStat), //106
            new StatInfo("STAT_RABBIT_A_KILLS", StatType.GameStat), //107
            new StatInfo("STAT_RABBIT_B_KILLS", StatType.GameStat), //108
            new StatInfo("STAT_RABBIT_C_KILLS", StatType.GameStat), //109
            new StatInfo("STAT_RECONSOLDIER_KILLS", StatType.GameStat), //110
            new StatInfo("STAT_RUNNER_KILLS", StatType.GameStat), //111
            new StatInfo("STAT_RUNNERARMORED_KILLS", StatType.GameStat), //112
            new StatInfo("STAT_RUNNERCAUSTIC_KILLS", StatType.GameStat), //113
            new StatInfo("STAT_SCANNER_KILLS", StatType.GameStat), //114
            new StatInfo("STAT_SCANNERCAUSTIC_KILLS", StatType.GameStat), //115
            new StatInfo("STAT_SCANNERCRYO_KILLS", StatType.GameStat), //116
            new StatInfo("STAT_SENTRYGUNCEILING_KILLS", StatType.GameStat), //117
            new StatInfo("STAT_SENTRYGUNCEILINGELECTRIC_KILLS", StatType.GameStat), //118
            new StatInfo("STAT_SENTRYGUNCOPTER_KILLS", StatType.GameStat), //119
            new StatInfo("STAT_SENTRYGUNCOPTERCAUSTIC_KILLS", StatType.GameStat), //120
            new StatInfo("STAT_SENTRYGUNCOPTERCRYOGENIC_KILLS", StatType.GameStat), //121
            new StatInfo("STAT_SENTRYGUN_KILLS", StatType.GameStat), //122
            new StatInfo("STAT_SENTRYGUNELECTRIC_KILLS", StatType.GameStat), //123
            new StatInfo("STAT_SENTRYGUNFLOOR_KILLS", StatType.GameStat), //124
            new StatInfo("STAT_SENTRYGUNFLOORELECTRIC_KILLS", StatType.GameStat), //125
            new StatInfo("STAT_SENTRYGUNSHIELD_KILLS", StatType.GameStat), //126
            new StatInfo("STAT_SENTRYGUNTOWER_KILLS", StatType.GameStat), //127
            new StatInfo("STAT_SENTRYGUNWALL_KILLS", StatType.GameStat), //128
            new StatInfo("STAT_SENTRYGUNWALLELECTRIC_KILLS", StatType.GameStat), //129
            new StatInfo("STAT_CAPYGIRLSHAMAN_KILLS", StatType.GameStat), //130
            new StatInfo("STAT_SHIELDGUARD_KILLS", StatType.GameStat), //131
            new StatInfo("STAT_SHIELDGUARDINCENDIARY_KILLS", StatType.GameStat), //132
            new StatInfo("STAT_SMALLTANK_KILLS", StatType.GameStat), //133
            new StatInfo("STAT_SNAIL_KILLS", StatType.GameStat), //134
            new StatInfo("STAT_SNAILINCENDIARY_KILLS", StatType.GameStat), //135
            new StatInfo("STAT_SNIPER_KILLS", StatType.GameStat), //136
            new StatInfo("STAT_SNIPERARMORED_KILLS", StatType.GameStat), //137
            new StatInfo("STAT_TINYCOMPUTER_KILLS", StatType.GameStat), //138
            new StatInfo("STAT_TURNIP_KILLS", StatType.GameStat), //139
            new StatInfo("STAT_VIOLENCEKINGJUNIOR_KILLS", StatType.GameStat), //140
            new StatInfo("STAT_VIOLENCEKINGSENIOR_KILLS", StatType.GameStat), //141
            new StatInfo("STAT_WARDROID_KILLS", StatType.GameStat), //142
            new StatInfo("STAT_WARDROIDCAUSTIC_KILLS", StatType.GameStat), //143
            new StatInfo("STAT_WARDROIDCRYO_KILLS", StatType.GameStat), //144
            new StatInfo("STAT_AUTOCARRIERCAUSTIC_KILLS", StatType.GameStat), //145
            new StatInfo("STAT_AUTOCARRIERCRYO_KILLS", StatType.GameStat), //146
            new StatInfo("STAT_AUTOCARRIERELECTRIC_KILLS", StatType.GameStat), //147
            new StatInfo("STAT_AUTOCARRIERINCENDIARY_KILLS", StatType.GameStat), //148

            //New Stats
			new StatInfo( "STAT_BANNERSCRAFTED", StatType.GameStat ),
            new StatInfo("STAT_ORNAMENTSCRAFTED", StatType.GameStat)
		};
	}
}
