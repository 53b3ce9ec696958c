/*
 * Holds the tuning constants and lookup tables for player characters: movement, gravity, hurt,
 * jump, ladder, exosuit, grenade, airstrike, templates, quick lines and voice-over. It also has
 * two helpers that read these tables. PlayVO turns a VOIds value and a PlayerType into a sound ID:
 * it takes the base entry from VO_SND_ID, adds a random offset bounded by VO_SND_ALTERNATES, and
 * plays the result through AudioManager.Singleton. GetRank walks MissionData.RANK_RP_REQUIREMENT
 * to turn an RP total into a Ranks value. Many tables are parallel arrays indexed by an enum
 * declared here, so an enum's order and its table's row order must be changed together.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Paris;
using Paris.Engine.Audio;
using Paris.Engine.Graphics;

namespace Paris.Game.Data
{
	public static class PlayerSettings
	{
		public enum PlayerTexture
		{
			Normal,
			GunFlash
		};

		/// <summary>
		/// Each value indexes one row of both VO_SND_ID and VO_SND_ALTERNATES, so the order here
		/// must match their row order. Count equals 10, the number of rows in each table.
		/// </summary>
		public enum VOIds
		{
			Open,
			PlayerReady,
			Melee,
			Reload,
			ReloadSlow,
			Hurt,
			Roll,
			Victory,
			Defeat,
			Death,
			Count
		};


		/// <summary>
		/// Values index QUICK_LINE_LOC and the rows of QUICK_LINE_SFX in this order. Count equals
		/// 8, the length of both tables.
		/// </summary>
		public enum QuickLineType
		{
			Hi = 0,
			TangoYankee,
			DontSweatIt,
			BravoZulu,
			Sorry,
			AllYours,
			Here,
			SeeYou,

			Count
		};

		public const int NUMBER_OF_TRIES = 3;

		/// <summary>
		/// The row is picked by id and the column by (int)type. Every row holds four entries in
		/// King, Empress, Frigg, Czar order, so a type whose integer value is outside 0 to 3 throws
		/// IndexOutOfRangeException. With no alternates the base sound plays as is; otherwise a
		/// random offset from ParisMath.GetRandom(0, alters) is added to the base SndID's integer
		/// value. For example, Reload for Frigg has 5 alternates, so the played ID is
		/// VO_Frigg_Reload01 plus that offset. This relies on the alternate sounds having
		/// consecutive SndID values after the base entry.
		/// </summary>
		public static void PlayVO(VOIds id, PlayerType type)
		{
			int id_offset = 0;
			int alters = VO_SND_ALTERNATES[(int)id][(int)type];
			if (alters >= 1)
				id_offset = ParisMath.GetRandom(0, alters);

			AudioManager.Singleton.PlaySound((int)VO_SND_ID[(int)id][(int)type] + id_offset);
		}

		/// <summary>
		/// The loop moves up one rank for each threshold the RP strictly exceeds, stopping at rank
		/// 11, and reads MissionData.RANK_RP_REQUIREMENT up to index 11. Because the test is
		/// '&gt;', RP equal to the next threshold stays at the lower rank. If
		/// RANK_RP_REQUIREMENT[1] were 100, 100 RP gives rank 0 and 101 RP gives rank 1 or higher.
		/// The loop stops at the first threshold not exceeded, so it assumes thresholds rise with
		/// the index.
		/// </summary>
		public static Ranks GetRank(int i_rp)
		{
			int rank = 0;
			while (rank < 11 && i_rp > MissionData.RANK_RP_REQUIREMENT[rank + 1])
				rank++;

			return (Ranks)rank;
		}

		public static readonly Color[] PLAYER_COLORS =
		{
			new Color(50, 255, 0),			// Green
			new Color(255, 0, 0),			// Red 
			new Color(255, 166, 0),			// Orange
			new Color(0, 77, 167)			// Blue
		};

		public const float BACKBUFFER_DURATION = 0.15f;

		// Friggs Hp lose a certain ammount.
		public const int FRIGG_HP_OFFSET = -4;

		public static readonly Vector2 CAMERAFOLLOW_OFFSET = new Vector2(0, 32);
		public static readonly Vector2 EXOSUIT_CAMERAFOLLOW_OFFSET = new Vector2(0, 75);


		public const float CAMERA_SIGHT_DEFAULT_MAX = 60f;
		public const float CAMERA_SIGHT_SNIPER_MAX = 240f;
		public const float CAMERA_SIGHT_MOVE_SPEED = 200f;


		public const float SHIELD_HP = 50000.0f;
		public const float INVENTORY_TAP_DELAY = 0.2f;

		#region Revive
		//This is where the character has waited in vain. Later this defibrilator must be used to help out a fallen comrade.
		public const float MAX_DEFIBRILATOR_RANGE = 20f;
		public const float WOUNDED_TIME = 30f;
		//While reviving a player, you can skip the revival by holding this button for a minimum duration
		public const float SKIP_REVIVE_HOLD_TIMER = 2.0f;
		#endregion Revive

		#region Melee
		public const float MELEE_CONNECT_IMPULSE_Y = -120f;
		#endregion Melee

		#region Airstrike
		public const float AIRSTRIKE_DMG = 300f;
		public const float AIRSTRIKE_ELM_DMG = 100f;
		public const ElementalType AIRSTRIKE_ELM_TYPE = ElementalType.Incendiary;
		public const float AIRSTRIKE_RANGE = 400.0f;
		public const float AIRSTRIKE_FLASH_RANGE = 600.0f;
		public const float AIRSTRIKE_FLASH_DURATION = 0.4f;
		public static readonly Color AIRSTRIKE_FLASH_COLOR = new Color(255, 166, 0);
		#endregion Airstrike

		#region Grenade
		/// <summary>
		/// Eleven damage values rising from 2000 to 15000. GRENADE_ELM_DMG below is 0, so grenades
		/// add no elemental damage.
		/// </summary>
		public static readonly float[] GRENADE_RAW_DMG =
		{
			2000,											// About 40% of the starting normal enemies hp
			2500,
			3000,											// Around 75% of the starting normal enemies hp
			4000,
			5000,											// Enough to kill standard starting normal enemies
			6000,
			7000,
			8500,
			10000,											// 40% of the starting boss hp
			12000,
			15000
		};
		public const float GRENADE_ELM_DMG = 0;
		#endregion Grenade

		#region Active Reload
		public const float ACTIVE_RELOAD_DURATION = 15;
		public const float ACTIVE_RELOAD_RAW_DAMAGE_BOOST = 1.1f;
		public const float SLOW_RELOAD_SPEED = 4;
		#endregion Active Reload

		#region Beat Time
		public const float BEAT_TIME_LOOT_CHANCE_INCREASE = 1.1f;
		#endregion Beat Time

		#region gravity
		/// <summary>
		/// Y grows downward here: gravity is positive while JUMP_IMPULSE and EXO_JUMP_IMPULSE are
		/// negative. GRAVITY_MAX (480) is well under the 1090 acceleration, so falling from rest
		/// reaches the cap after 480 / 1090 ≈ 0.44 time units.
		/// </summary>
		public static readonly Vector3 GRAVITY_ACCEL = new Vector3(0, 1090, 0);
		public static readonly Vector3 GRAVITY_MAX = new Vector3(0, 480, 0);
		#endregion gravity

		#region Hurt
		public const float HURT_DURATION = 1.5f;
		public static readonly Vector3 HURT_IMPULSE = new Vector3(-80, -135, 0);
		/// <summary>
		/// 1 / 30f is about 0.0333, so the 1.5 HURT_DURATION spans 45 such intervals.
		/// </summary>
		public const float HURT_BLINK_SPEED = 1 / 30f;
		#endregion Hurt

		#region Jump
		public const float JUMP_IMPULSE = -195f;
		public const float POWER_JUMP = -3192f;
		public const float POWER_JUMP_LOSS = 0.2f;
		public const float JUMP_BEGIN_DURATION = 0.1f;
		public const int ZIPLINE_OFFSET_Y = 52;
		#endregion Jump

		#region Land
		public const float LAND_DURATION = 0.06f;
		public const float HARD_LAND_HEIGHT = 200f;
		public const float HARD_LAND_DURATION = 0.6f;
		#endregion Land

		#region fall
		// PlayerStates.Fall - player just tumbling down a cliff.
		// This float is the minimum duration we tolerate to play the landing animation after we fell from a ledge
		public const float FALL_TOLERANCE_TIME = 0.0835f;

		#endregion false

		#region ladder
		/// <summary>
		/// 8 * 8f evaluates to 64.
		/// </summary>
		public const float LADDER_LOOP_SIZE = 8 * 8f;
		public const float LADDER_MAGNET_SPEED = 300f;
		public const float LADDER_MOVE_SPEED = 120f;
		public const int LADDER_CLIMB_END_MOVE_OFFSET = -40;

		// Amount of frames delayed on each pose before we actually move up or down
		public const float LADDER_SHOOT_BEFORE_MOVE_TIMER = 0.2f;

		#endregion ladder

		#region walk/run

		#region state

		/// <summary>
		/// Rows follow the Weight enum order, Lightest to Heavyest, and columns follow the
		/// WeightInfo constructor's argument order shown in the header. Required weight rises 0, 2,
		/// 5, 8, 11. Run and in-air speed fall by 15 per step, from 180 to 120, and the recoil
		/// modifier falls by 0.1, from 1.0 to 0.6. Roll speed stays 300 at every tier. Adding a
		/// tier means adding a Weight value and a WEIGHT_DESCRIPTION_LOC_ID entry in the same
		/// position.
		/// </summary>
		public static readonly WeightInfo[] WEIGHTINFO =
		{
			//                   Required Weight%   Run Speed    Run Accel    InAir Speed    InAir Accel    Roll Speed       Recoil_Mod
			new WeightInfo (	0.0f,				180f,		1800f,		180f,			1800f,			300f,			1.0f),		// Lightest
			new WeightInfo (	2.0f,				165f,		1800f,		165f,			900f,			300f,			0.9f),		// Light
			new WeightInfo(		5.0f,				150f,		1800f,		150f,			360f,			300f,			0.8f),		// Normal
			new WeightInfo(		8.0f,				135f,		1440f,		135f,			180f,			300f,			0.7f),		// Heavy
			new WeightInfo(		11.0f,				120f,		1080f,		120f,			60f,			300f,			0.6f)		// Heavyest
		};

		/// <summary>
		/// Count is 5, matching the rows of WEIGHTINFO and the entries of
		/// WEIGHT_DESCRIPTION_LOC_ID; the values line up with the positions in both tables.
		/// </summary>
		public enum Weight
		{
			Lightest = 0,
			Light,
			Normal,
			Heavy,
			Heavyest,
			Count,
		}

		/// <summary>
		/// Fields are assigned in constructor argument order, which is the column order of the
		/// WEIGHTINFO table. m_fRecoilModier is set from i_fRecoilModifier.
		/// </summary>
		public struct WeightInfo
		{
			public float m_fWeightReq;
			public float m_fRunSpeed;
			public float m_fRunAcceleration;
			public float m_fInAirSpeed;
			public float m_fInAirAcceleration;
			public float m_fRollSpeed;
			public float m_fRecoilModier;

			public WeightInfo(float i_fWeightReq, float i_fRunSpeed, float i_fRunAcceleration, float i_fInAirSpeed, float i_fInAirAcceleration, float i_fRollSpeed, float i_fRecoilModifier)
			{
				m_fWeightReq = i_fWeightReq;
				m_fRunSpeed = i_fRunSpeed;
				m_fRunAcceleration = i_fRunAcceleration;
				m_fInAirSpeed = i_fInAirSpeed;
				m_fInAirAcceleration = i_fInAirAcceleration;
				m_fRollSpeed = i_fRollSpeed;
				m_fRecoilModier = i_fRecoilModifier;
			}
		};
		#endregion state

		#endregion walk/run

		#region roll

		public const int ROLL_HEIGHT = 28;
		public const float ROLL_INVULNERABLE_DURATION = 0.1667f;

		#endregion roll

		#region crouch

		public const int CROUCH_HEIGHT = 20;

		#endregion crouch

		#region shoot

		#region gunflash
		public const float GUN_FLASH_DURATION = 0.1f;
		#endregion gunflash

		#endregion shoot

		#region Item behaviours
		public const int THROW_FRAME = 8;
		public static readonly Vector3 THROW_DIRECTION = new Vector3(400, -200, 0);
		public static readonly Vector3 THROW_OFFSET = new Vector3(30, -23, 0);

		public const int DROP_C4_FRAME = 2;
		public static readonly Vector3 DROP_C4_OFFSET = new Vector3(30, 0, 0);
		#endregion Item behaviours

		#region Unit Conversions
		// How many pixels qualify as 1 km.
		public const float PIXEL_TO_KM_RATIO = 24000.0f;
		#endregion Unit Conversions

		#region exosuit
		public const float EXO_WALK_SPEED = 120;
		/// <summary>
		/// 9 * 120 is 1080, the same run acceleration as the Heavyest tier of WEIGHTINFO; the walk
		/// speed of 120 also matches that tier.
		/// </summary>
		public const float EXO_WALK_ACCEL_SPEED = 9 * 120;
		public const float EXO_INAIR_SPEED = 120;
		public const float EXO_INAIR_ACCEL_SPEED = 60;
		public const float EXO_JUMP_IMPULSE = -300;
		public const float EXO_POWER_JUMP = -4192f;
		public const float EXO_POWER_JUMP_LOSS = 0.2f;
		#endregion exosuit

		#region Object Templates
		public const string EXOSUITPLAYER_TEMPLATE = "ExosuitPlayer";
		public const string GRENADE_TEMPLATE = "Objects\\Grenade";
		public const string C4_TEMPLATE = "Objects\\C4";
		public const string SUPPLYCRATE_TEMPLATE = "Objects\\TransceiverSupplyCrate";
		#endregion Object Templates

		#region FX Templates

		public const string DUSTFX_TEMPLATE = "FX\\DustFX";

		// Splash FX
		public const string SPLASHFX_TEMPLATE = "FX\\SplashFX";
		public const int SPLASH_Y_OFFSET = 5;

		// Heal FX
		public const string HEALFX_TEMPLATE = "FX\\HealFX";
		public const int HEALFX_ALPHA_INITIAL = 255;
		public const float HEALFX_DURATION = 0.45f;
		public static readonly Vector3 HEALFX_OFFSET = new Vector3(0, -16, 0);
		public static readonly Color HEALFX_COLOR_FX = new Color(132, 232, 154);
		#endregion FX Templates

		#region Player templates
		/// <summary>
		/// PLAYER_TEMPLATES and PLAYER_NAMES are parallel arrays of four entries each: index i of
		/// one holds a template name and index i of the other its localized name ID.
		/// </summary>
		public static readonly string[] PLAYER_TEMPLATES = new string[]
		{
			"King",
			"Empress",
			"Playertwo",
			"PlayerBot"
		};
		public static readonly int[] PLAYER_NAMES = new int[]
		{
			(int)LocID.playerKing, //2320,
			(int)LocID.playerEmpress,//2321,
			(int)LocID.playerTwo,//3896,
			(int)LocID.playerBot//3897
		};

		/// <summary>
		/// Four multipliers rising by 0.15 per entry, from 1 to 1.45. The boss table below rises by
		/// 0.75 per entry, from 1 to 3.25, so its last entry more than triples HP.
		/// </summary>
		public static readonly float[] ENEMY_MULTIPLAYER_HP_BOOST = new float[]
		{
			1,
			1.15f,
			1.3f,
			1.45f
		};

		public static readonly float[] BOSS_MULTIPLAYER_HP_BOOST = new float[]
		{
			1,
			1.75f,
			2.5f,
			3.25f
		};
		#endregion Player templates

		#region Quicklines

		/// <summary>
		/// Entries follow QuickLineType order, Hi to SeeYou, so each enum value's integer is its
		/// index here.
		/// </summary>
		public static readonly LocID[] QUICK_LINE_LOC =
		{
			LocID.qckHi,				// Hey/Hi
			LocID.qckTangoYankee,		// Tango Yankee
			LocID.qckDontSweatIt,		// Don't sweat it
			LocID.qckBravoZulu,			// Bravo Zulu
			LocID.qckSorry,				// Sorry
			LocID.qckAllYours,			// All yours
			LocID.qckHere,				// Here
			LocID.qckSeeYou				// See Ya

		};
		/// <summary>
		/// Rows follow QuickLineType order and columns follow the King, Empress, Frigg, Czar order
		/// used by the VO tables. The row comes from the quick line and the column from the
		/// character.
		/// </summary>
		public static readonly SndID[][] QUICK_LINE_SFX =
		{
			// King									// Empress								// Frigg								// Czar
			// Hey/Hi
			new[]
			{
				SndID.VO_King_Shout01,					SndID.VO_Empress_Shout01,				SndID.VO_Frigg_Shout01,					SndID.VO_Czar_Shout01,
			},
			
			// Tango Yankee
			new[]
			{
				SndID.VO_King_Shout02,					SndID.VO_Empress_Shout02,				SndID.VO_Frigg_Shout02,					SndID.VO_Czar_Shout02,
			},
			
			// Don't sweat it
			new[]
			{
				SndID.VO_King_Shout03,					SndID.VO_Empress_Shout03,				SndID.VO_Frigg_Shout03,					SndID.VO_Czar_Shout03,
			},
			
			// Bravo Zulu
			new[]
			{
				SndID.VO_King_Shout04,					SndID.VO_Empress_Shout04,				SndID.VO_Frigg_Shout04,					SndID.VO_Czar_Shout04,
			},
			
			// Sorry
			new[]
			{
				SndID.VO_King_Shout05,					SndID.VO_Empress_Shout05,				SndID.VO_Frigg_Shout05,					SndID.VO_Czar_Shout05,
			},
			
			// All Yours
			new[]
			{
				SndID.VO_King_Shout06,					SndID.VO_Empress_Shout06,				SndID.VO_Frigg_Shout06,					SndID.VO_Czar_Shout06,
			},
			
			// Here
			new[]
			{
				SndID.VO_King_Shout07,					SndID.VO_Empress_Shout07,				SndID.VO_Frigg_Shout07,					SndID.VO_Czar_Shout07,
			},

			// See Ya
			new[]
			{
				SndID.VO_King_Shout08,					SndID.VO_Empress_Shout08,				SndID.VO_Frigg_Shout08,					SndID.VO_Czar_Shout08,
			},
			
		};
		#endregion Quicklines

		#region VO

		/// <summary>
		/// Rows follow VOIds order and hold the first sound of each group; PlayVO adds the random
		/// alternate offset to these. The ReloadSlow row has SndID.Custom in the Frigg and Czar
		/// columns, and since that row has 0 alternates, the value is passed to PlaySound
		/// unchanged.
		/// </summary>
		private static readonly SndID[][] VO_SND_ID =
		{
			//King										// Empress									// Frigg							// Czar
			
			// Opening Voice
			new[]
			{
				SndID.VO_King_Open01,					SndID.VO_Empress_Open01,				SndID.VO_Frigg_Open01,			SndID.VO_Czar_Open01,
			},

			// Ready Line
			new[]
			{
				SndID.VO_King_PlayerReady,				SndID.VO_Empress_PlayerReady,			SndID.VO_Frigg_PlayerReady,		SndID.VO_Czar_PlayerReady,
			},
			
			// Melee
			new[]
			{
				SndID.VO_King_Melee01,					SndID.VO_Empress_Melee01,				SndID.VO_Frigg_Melee01,			SndID.VO_Czar_Melee01,
			},

			// Reload
			new[]
			{
				SndID.VO_King_Reload01,					SndID.VO_Empress_Reload01,				SndID.VO_Frigg_Reload01,		SndID.VO_Czar_Reload01,
			},
			
			// Reload Slow
			new[]
			{
				SndID.VO_King_ReloadSlow,				SndID.VO_Empress_ReloadSlow,			SndID.Custom,					SndID.Custom,
			},
			
			// Hurt
			new[]			
			{		
				SndID.VO_King_Hurt01,					SndID.VO_Empress_Hurt01,				SndID.VO_Frigg_Hurt01,			SndID.VO_Czar_Hurt01,
			},	
			
			// Roll
			new[]			
			{		
				SndID.VO_King_Roll,						SndID.VO_Empress_Roll,					SndID.VO_Frigg_Roll,			SndID.VO_Czar_Roll01,
			},

			// Victory
			new[]
			{
				SndID.VO_King_Victory01,				SndID.VO_Empress_Victory01,				SndID.VO_Frigg_Victory01,		SndID.VO_Czar_Victory01,
			},
			
			// Defeat
			new[]
			{
				SndID.VO_King_Defeat01,					SndID.VO_Empress_Defeat01,				SndID.VO_Frigg_Defeat01,		SndID.VO_Czar_Defeat01,
			},
			
			// Death
			new[]
			{
				SndID.VO_King_Death,					SndID.VO_Empress_Death,					SndID.VO_Frigg_Death,			SndID.VO_Czar_Death01,
			}
		};
		// starting with 1 assumes the SndID it reads from has a "_non_existing" SndID that you would normally indicate with a 0 or -1
		// because starting with 1 and having 1 has an alt wouldn't make sense, it'll be offset by 1 only in VO_SND_ID
		private static readonly int[][] VO_SND_ALTERNATES =
		{
			//					King	 Empress     Frigg     Czar
			new[]			{ 3,		3,			3,			3}, // Open
			new[]			{ 0,		0,			0,			0 }, // PlayerReady
			new[]			{ 1,		1,			1,			1}, // Melee
			new[]			{ 4,		4,			5,			4}, // Reload
			new[]			{ 0,		0,			0,			0 }, // ReloadSlow
			new[]			{ 2,		1,			2,			2}, // Hurt
			new[]			{ 0,		0,			0,			1}, // Roll
			new[]			{ 2,		4,			4,			4}, // Victory
			new[]			{ 3,		3,			3,			5}, // Defeat
			new[]			{ 0,		0,			0,			1} // Death
		};
		#endregion VO

		#region Player Weight Descriptions
		/// <summary>
		/// Eleven entries, indexes 0 to 10, with rnkGeneral repeated for the last two.
		/// </summary>
		public static readonly int[] RANK_LOC_ID =
		{
			(int)LocID.rnkRecruit,   //243
			(int)LocID.rnkPrivate, //244
			(int)LocID.rnkCorporal, //245
			(int)LocID.rnkSergeant,  //246
			(int)LocID.rnkLieutenant,  //247
			(int)LocID.rnkCaptain,  //248
			(int)LocID.rnkMajor,  //249
			(int)LocID.rnkLieutenantColonel,  //250
			(int)LocID.rnkColonel, //251
			(int)LocID.rnkGeneral,  //252
			(int)LocID.rnkGeneral  //252
		};
		/// <summary>
		/// Five entries in Weight enum order, Lightest to Heavyest.
		/// </summary>
		public static readonly int[] WEIGHT_DESCRIPTION_LOC_ID =
		{
			(int)LocID.mnuEquipLoadLightestDesc,		//931,
			(int)LocID.mnuEquipLoadLightDesc,	//932,
			(int)LocID.mnuEquipLoadNormalDesc, //933
			(int)LocID.mnuEquipLoadHeavyDesc, //934
			(int)LocID.mnuEquipLoadHeavyestDesc, //935
		};
		#endregion
	}
}
