/*
 * Holds the projectile settings table and related tuning constants. Each ProjectileSettingType
 * selects one BulletSettings row in PROJECTILE_INFO through the GetInfo extension. A row gives a
 * template path, behaviour flags, an animation number and a fragment ProjectileSettingType, which
 * can be looked up again the same way. ToBulletFlags maps an AmmunitionType to a single
 * BulletFlags bit by shifting. The remaining members are public speeds, ranges, ratios and
 * template paths.
 */
using Paris.Game;
using System;
using Microsoft.Xna.Framework;
using Paris;

namespace Paris.Game.Data
{
 /// <summary>
 /// Read-only value type: its fields are private, set only in the constructor and exposed through
 /// getters. Its default value, which GetInfo returns for an out-of-range type, has a null
 /// Template, animation 0 and the zero value of both enums.
 /// </summary>
 public struct BulletSettings
 {
  string m_sTemplate;
  int m_iBulletAnim;
  ProjectileSettingType m_fragmentSetting;
  BulletFlags m_bulletFlags;

  public BulletSettings(string i_sTemplate, BulletFlags i_bulletFlags, int i_bulletAnim,
   ProjectileSettingType i_fragmentProject)
  {
   m_sTemplate = i_sTemplate;
   m_bulletFlags = i_bulletFlags;
   m_iBulletAnim = i_bulletAnim;
   m_fragmentSetting = i_fragmentProject;
  }

  public string Template
  {
   get { return m_sTemplate; }
  }

  public int BulletAnimation
  {
   get { return m_iBulletAnim; }
  }

  /// <summary>
  /// Because the stored value is itself a ProjectileSettingType, it can be passed back to GetInfo
  /// to get the fragment's own settings.
  /// </summary>
  public ProjectileSettingType FragmentSetting
  {
   get { return m_fragmentSetting; }
  }

  public BulletFlags Flags
  {
   get { return m_bulletFlags; }
  }
 }

 public static class BulletData
 {
  public static readonly Vector3 EXOSUIT_PUFF_SPEED = new Vector3(200f, -200f, 0);
  /// <summary>
  /// readonly fixes only the array reference, so element values can still be reassigned at run
  /// time, and that change would be seen by every reader. The four range steps double each time:
  /// 120, 240, 480, 960.
  /// </summary>
  public static readonly float[] BULLET_RANGE = new float[4]{ 120f, 240f, 480f, 960f };
  /// <summary>
  /// Has seven entries, so an index outside 0–6 throws IndexOutOfRangeException.
  /// </summary>
  public static readonly float[] BULLET_RECOIL = new float[7]{ 0f, 75f, 0f, 0f, 75f, 75f, 0f };

  public const float PLAYER_BULLET_SPEED = 480f;
  public const float BULLET_BOUNCE_RATIO = 0.95f;

  /// <summary>
  /// The doubled backslashes are C# escapes, so each path holds a single backslash separator, e.g.
  /// Bullets\PlayerBullet.
  /// </summary>
  public const string PLAYER_BULLET_PROJECT = "Bullets\\PlayerBullet";
  public const string ENEMY_BULLET_PROJECT = "Bullets\\EnemyBullet";
  public const string BOMB_BULLET_PROJECT = "Bullets\\Bomb";
  public const string HARRIER_BOMB_BULLET_PROJECT = "Bullets\\HarrierBomb";
  public const string BOOMERANG_BULLET_PROJECT = "Bullets\\Boomerang";
  public const string BIGTANK_BULLET_PROJECT = "Bullets\\BigTankBullet";
  public const string ENEMY_ENERGY_BULLET_PROJECT = "Bullets\\EnemyEnergyBullet";
  public const string ELECTRO_BULLET_PROJECT = "Bullets\\ElectroBullet";
  public const string WARDROID_BULLET_PROJECT = "Bullets\\WarDroidBullet";
  public const string MUNSTERLANDER_BULLET_PROJECT = "Bullets\\MunsterLanderProjectile";
  /// <summary>
  /// One PROJECTILE_INFO row writes this same path as a literal instead of using the constant, so
  /// changing the constant alone leaves that row as it is.
  /// </summary>
  public const string ELEMENTAL_PUFF_PROJECT = "Bullets\\ElementalPuff";
  public const string VK_PROJECTILE_PROJECT = "Bullets\\VKSpread";
  public const string NEIL_PROJECTILE_PROJECT = "Bullets\\NeilBoulder";

  public const float PATROL_BULLET_SPEED = 150f;
  public const float BIGTANK_BULLET_SPEED = 175f;
  public const float SHAMAN_BULLET_SPEED = 180f;
  public const float GHOST_BULLET_SPEED = 180f;
  public const float BULLET_DEFLECT_ANGLE = 135f;

  public const float BOOMERANG_SPEED = 150f;
  public const float BOOMERANG_RANGE = 168f;

  public const float RECOIL_Y_MULTIPLIER = 2f;

  public const float FRAGMENT_BULLET_MAIN_DMG = 0.35f;

  /// <summary>
  /// Position matters: GetInfo indexes this array by the ProjectileSettingType value, so row n must
  /// describe enum value n. Inserting or removing a row shifts every later type onto the wrong
  /// settings. Some rows are identical, such as several enemy bullet rows, yet each still holds its
  /// place. Every PLAYER_BULLET_PROJECT row carries KnifeDeflect and ElementalAffectTexture.
  /// Fragment rows name a specific player setting such as PlayerSlimeShot as their fragment
  /// setting, while all other rows store Player.
  /// </summary>
  private static readonly BulletSettings[] PROJECTILE_INFO = new BulletSettings[]
  {
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.KnifeDeflect | BulletFlags.RotateOnSpawn | BulletFlags.ElementalAffectTexture, 0, ProjectileSettingType.Player),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Bounce | BulletFlags.Large | BulletFlags.KnifeDeflect | BulletFlags.ElementalAffectTexture, 42, ProjectileSettingType.Player),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Pierce | BulletFlags.LeadShot | BulletFlags.KnifeDeflect | BulletFlags.RotateOnSpawn | BulletFlags.ElementalAffectTexture, 60, ProjectileSettingType.Player),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.LeadShot | BulletFlags.Homing | BulletFlags.KnifeDeflect | BulletFlags.RotateOnSpawn | BulletFlags.RotateToDirection | BulletFlags.ElementalAffectTexture, 36, ProjectileSettingType.Player),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Large | BulletFlags.LeadShot | BulletFlags.KnifeDeflect | BulletFlags.RotateOnSpawn | BulletFlags.ElementalAffectTexture, 51, ProjectileSettingType.Player),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Fragment | BulletFlags.KnifeDeflect | BulletFlags.ElementalAffectTexture, 24, ProjectileSettingType.PlayerSlimeShot),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Fragment | BulletFlags.KnifeDeflect | BulletFlags.ElementalAffectTexture, 57, ProjectileSettingType.PlayerPierceLeadshot),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Fragment | BulletFlags.KnifeDeflect | BulletFlags.ElementalAffectTexture, 45, ProjectileSettingType.PlayerLargeLeadshot),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Fragment | BulletFlags.LeadShot | BulletFlags.KnifeDeflect | BulletFlags.ElementalAffectTexture, 33, ProjectileSettingType.PlayerLeadshot),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Pierce | BulletFlags.Homing | BulletFlags.KnifeDeflect | BulletFlags.RotateOnSpawn | BulletFlags.RotateToDirection | BulletFlags.ElementalAffectTexture, 39, ProjectileSettingType.Player),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Fragment | BulletFlags.KnifeDeflect | BulletFlags.ElementalAffectTexture, 6, ProjectileSettingType.PlayerHeart),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Homing | BulletFlags.KnifeDeflect | BulletFlags.ElementalAffectTexture, 21, ProjectileSettingType.Player),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Fragment | BulletFlags.KnifeDeflect | BulletFlags.ElementalAffectTexture, 6, ProjectileSettingType.PlayerLeadshot),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Bounce | BulletFlags.KnifeDeflect | BulletFlags.ElementalAffectTexture, 3, ProjectileSettingType.Player),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.LeadShot | BulletFlags.KnifeDeflect | BulletFlags.ElementalAffectTexture, 12, ProjectileSettingType.Player),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Pierce | BulletFlags.KnifeDeflect | BulletFlags.RotateOnSpawn | BulletFlags.ElementalAffectTexture, 15, ProjectileSettingType.Player),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Large | BulletFlags.KnifeDeflect | BulletFlags.RotateOnSpawn | BulletFlags.ElementalAffectTexture, 9, ProjectileSettingType.Player),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Bounce | BulletFlags.Large | BulletFlags.KnifeDeflect | BulletFlags.RotateOnSpawn | BulletFlags.ElementalAffectTexture, 42, ProjectileSettingType.Player),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.LeadShot | BulletFlags.KnifeDeflect | BulletFlags.ElementalAffectTexture, 12, ProjectileSettingType.Player),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Pierce | BulletFlags.Large | BulletFlags.KnifeDeflect | BulletFlags.RotateOnSpawn | BulletFlags.ElementalAffectTexture, 54, ProjectileSettingType.Player),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Large | BulletFlags.LeadShot | BulletFlags.KnifeDeflect | BulletFlags.RotateOnSpawn | BulletFlags.ElementalAffectTexture, 51, ProjectileSettingType.Player),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Homing | BulletFlags.KnifeDeflect | BulletFlags.RotateOnSpawn | BulletFlags.RotateToDirection | BulletFlags.ElementalAffectTexture, 18, ProjectileSettingType.Player),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Fragment | BulletFlags.KnifeDeflect | BulletFlags.RotateOnSpawn | BulletFlags.ElementalAffectTexture, 30, ProjectileSettingType.PlayerHomingLeadshot),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.LeadShot | BulletFlags.KnifeDeflect | BulletFlags.ElementalAffectTexture, 12, ProjectileSettingType.Player),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Bounce | BulletFlags.LeadShot | BulletFlags.KnifeDeflect | BulletFlags.ElementalAffectTexture, 27, ProjectileSettingType.Player),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Pierce | BulletFlags.Homing | BulletFlags.KnifeDeflect | BulletFlags.RotateOnSpawn | BulletFlags.RotateToDirection | BulletFlags.ElementalAffectTexture, 39, ProjectileSettingType.Player),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Pierce | BulletFlags.KnifeDeflect | BulletFlags.RotateOnSpawn | BulletFlags.ElementalAffectTexture, 15, ProjectileSettingType.Player),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Large | BulletFlags.LeadShot | BulletFlags.KnifeDeflect | BulletFlags.RotateOnSpawn | BulletFlags.ElementalAffectTexture, 51, ProjectileSettingType.Player),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Large | BulletFlags.Homing | BulletFlags.KnifeDeflect | BulletFlags.RotateOnSpawn | BulletFlags.RotateToDirection | BulletFlags.ElementalAffectTexture, 48, ProjectileSettingType.Player),
   new BulletSettings(PLAYER_BULLET_PROJECT, BulletFlags.Pierce | BulletFlags.Large | BulletFlags.KnifeDeflect | BulletFlags.RotateOnSpawn | BulletFlags.ElementalAffectTexture, 63, ProjectileSettingType.Player),
   new BulletSettings(BOOMERANG_BULLET_PROJECT, BulletFlags.Pierce, 0, ProjectileSettingType.Player),
   new BulletSettings(BOOMERANG_BULLET_PROJECT, BulletFlags.Pierce | BulletFlags.PassThruWalls, 0, ProjectileSettingType.Player),
   new BulletSettings("Bullets\\DogTankSmallMissile", BulletFlags.None, 0, ProjectileSettingType.Player),
   new BulletSettings("Bullets\\DogTankMissile", BulletFlags.None, 0, ProjectileSettingType.Player),
   new BulletSettings(BOMB_BULLET_PROJECT, BulletFlags.None, 0, ProjectileSettingType.Player),
   new BulletSettings(ENEMY_BULLET_PROJECT, BulletFlags.KnifeDeflect | BulletFlags.ElementalAffectAnim, 0, ProjectileSettingType.Player),
   new BulletSettings(HARRIER_BOMB_BULLET_PROJECT, BulletFlags.None, 0, ProjectileSettingType.Player),
   new BulletSettings(ENEMY_BULLET_PROJECT, BulletFlags.KnifeDeflect | BulletFlags.ElementalAffectAnim, 0, ProjectileSettingType.Player),
   new BulletSettings(ENEMY_BULLET_PROJECT, BulletFlags.KnifeDeflect | BulletFlags.ElementalAffectAnim, 0, ProjectileSettingType.Player),
   new BulletSettings(ELECTRO_BULLET_PROJECT, BulletFlags.PassThruWalls, 0, ProjectileSettingType.Player),
   new BulletSettings(BOMB_BULLET_PROJECT, BulletFlags.None, 0, ProjectileSettingType.Player),
   new BulletSettings(ENEMY_ENERGY_BULLET_PROJECT, BulletFlags.PassThruWalls | BulletFlags.KnifeDeflect | BulletFlags.ElementalAffectAnim, 0, ProjectileSettingType.Player),
   new BulletSettings(ENEMY_BULLET_PROJECT, BulletFlags.PassThruWalls | BulletFlags.KnifeDeflect | BulletFlags.ElementalAffectAnim, 0, ProjectileSettingType.Player),
   new BulletSettings(WARDROID_BULLET_PROJECT, BulletFlags.Bounce | BulletFlags.ElementalAffectAnim, 0, ProjectileSettingType.Player),
   new BulletSettings(BIGTANK_BULLET_PROJECT, BulletFlags.None, 0, ProjectileSettingType.Player),
   new BulletSettings(ENEMY_BULLET_PROJECT, BulletFlags.KnifeDeflect | BulletFlags.ElementalAffectAnim, 0, ProjectileSettingType.Player),
   new BulletSettings(ENEMY_ENERGY_BULLET_PROJECT, BulletFlags.PassThruWalls | BulletFlags.KnifeDeflect | BulletFlags.ElementalAffectAnim, 0, ProjectileSettingType.Player),
   new BulletSettings(WARDROID_BULLET_PROJECT, BulletFlags.Pierce | BulletFlags.ElementalAffectAnim | BulletFlags.BigExplosionOnDeath, 15, ProjectileSettingType.Player),
   new BulletSettings("Bullets\\ElementalPuff", BulletFlags.Bounce | BulletFlags.ElementalAffectAnim | BulletFlags.DoesntBounceOnJumpThru, 0, ProjectileSettingType.Player),
   new BulletSettings(ENEMY_BULLET_PROJECT, BulletFlags.KnifeDeflect | BulletFlags.ElementalAffectAnim, 0, ProjectileSettingType.Player),
   new BulletSettings(VK_PROJECTILE_PROJECT, BulletFlags.RotateOnSpawn | BulletFlags.RotateToDirection, 6, ProjectileSettingType.Player),
   new BulletSettings(VK_PROJECTILE_PROJECT, BulletFlags.RotateOnSpawn | BulletFlags.RotateToDirection, 9, ProjectileSettingType.Player),
   new BulletSettings(VK_PROJECTILE_PROJECT, BulletFlags.Pierce | BulletFlags.UseCyclingAnim, 2, ProjectileSettingType.Player),
   new BulletSettings(NEIL_PROJECTILE_PROJECT, BulletFlags.DeflectOtherProjectiles, 0, ProjectileSettingType.Player),
   new BulletSettings(WARDROID_BULLET_PROJECT, BulletFlags.None, 0, ProjectileSettingType.Player),
   new BulletSettings(NEIL_PROJECTILE_PROJECT, BulletFlags.None, 6, ProjectileSettingType.Player),
   new BulletSettings(NEIL_PROJECTILE_PROJECT, BulletFlags.None, 3, ProjectileSettingType.Player)
  };

  /// <summary>
  /// An out-of-range value, whether negative or at or past the table length, returns a default
  /// BulletSettings instead of throwing, so the caller sees a null Template.
  /// </summary>
  public static BulletSettings GetInfo(this ProjectileSettingType bullet)
  {
   int index = (int)bullet;
   if(index < 0 || index >= PROJECTILE_INFO.Length)
    return new BulletSettings();

   return PROJECTILE_INFO[(int)bullet];
  }

  /// <summary>
  /// Shifts 1 left by the enum value minus one, so value n gives bit 2^(n-1); for example, 1 gives
  /// 1 and 3 gives 4. The cast binds before the subtraction, and the shift applies after it. A
  /// value of 0 gives a shift count of -1, which C# masks to 31, yielding bit 31. Which flag
  /// results depends on how BulletFlags assigns its bits.
  /// </summary>
  public static BulletFlags ToBulletFlags(this AmmunitionType ammoType)
  {
   return (BulletFlags)(1 << (int)ammoType-1);
  }

  /// <summary>
  /// Equals the two flags that every PLAYER_BULLET_PROJECT row in PROJECTILE_INFO includes.
  /// </summary>
  private const BulletFlags PLAYER_DEFAULT_FLAGS = BulletFlags.KnifeDeflect | BulletFlags.ElementalAffectTexture;
 }
}
