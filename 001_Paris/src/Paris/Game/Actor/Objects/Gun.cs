/*
 * Models a character's weapon built from parts. UpdateGun reads part data and a stat array to set
 * damage, fire rate, clip size, accuracy, reload zones and part animations. Shoot turns those
 * stats into one or more spawned projectiles with spread, crits and misses. Tick must run every
 * frame: it counts down the delay between shots, fires the rest of a burst, expires the
 * active-reload bonus, the muzzle flash and the automatic-fire penalty, and advances a running
 * reload, which ActiveReload can end early. Init must run before Tick or Render, and a Player
 * owner's inventory mods scale most stats.
 */
namespace Paris.Game.Actor.Objects
{
    using global::System;
    using global::System.IO;
    using Paris.Damage;
    using Paris.Engine;
    using Paris.Engine.Audio;
    using Paris.Engine.Graphics;
    using Paris.Engine.Graphics.Animations;
    using Paris.Engine.Physic;
    using Paris.Engine.Save;
    using Paris.Engine.Scene;
    using Paris.Game.Actor.Projectiles;
    using Paris.Game.Data;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    #region Class "Gun"
    public class Gun
    {

        #region Constructor

        /// <summary>
        /// Starts with no elemental type (UpdateGun treats Count as no element when picking the
        /// flash), four rounds and automatic fire; the real stats arrive later through UpdateGun.
        /// </summary>
        public Gun(Character i_owner)
        {
            Recoil = 0;
            MaxSightReach = 0;
            YellowZoneStart = 0;
            YellowZoneEnd = 0;
            GreenZoneStart = 0;
            GreenZoneEnd = 0;
            MaxAmmo = 4;
            TriggerType = ShotType.Automatic;
            ClipRenderSize = 0;
            Reloading = false;
            ActiveReloadFailed = false;
            ElmType = ElementalType.Count;
            RawPower = 1;
            ElemPower = 0;
            m_owner = i_owner;
        }

        #endregion
        #region Properties

        public float Recoil { get; private set; }

        /// <summary>
        /// Number of refilled rounds that still get the 1.1x power bonus from a green active
        /// reload; it reads 0 once the bonus window has run out, even if boosted rounds were left
        /// over.
        /// </summary>
        public int ActiveReloadBullets
        {
            get
            {
                if (m_fActiveReloadDuration > 0)
                    return m_iActiveReloadBullets;
                else
                    return 0;
            }
        }

        public float MaxSightReach { get; private set; }

        /// <summary>
        /// The setter clamps at 0, so extra decrements such as a PricyBullet roll on the last round
        /// can't push the count negative.
        /// </summary>
        public int Ammo { 
            get
            {
                return m_iAmmo;
            }
            set
            {
                m_iAmmo = ParisMath.Clamp(value, 0, Int32.MaxValue);
            }
        }
        
        /// <summary>
        /// Zone bounds are in percent of reload progress (0-100) and are compared against
        /// GetReloadPercentage() * 100 in ActiveReload.
        /// </summary>
        public int YellowZoneStart { get; set; }

        public int YellowZoneEnd { get; set; }

        public int GreenZoneStart { get; set; }

        public int GreenZoneEnd { get; set; }

        public int MaxAmmo { get; private set; }

        /// <summary>
        /// Base rate plus the summed TriggerLazy and TriggerHappy values for a Player owner.
        /// ShootSingleBullet waits 1 / this between shots, so 4 shots per second gives 0.25 between
        /// shots.
        /// </summary>
        public float ShotPerSecond 
        {
            get
            {
                float fResult = m_fShotPerSecond;
                Player player = m_owner as Player;
                if (player != null && player.Invntry != null)
                {
                    fResult += player.Invntry.GetModFXCumulativeValue(ModFX.TriggerLazy);
                    fResult += player.Invntry.GetModFXCumulativeValue(ModFX.TriggerHappy);
                }
                return fResult; 
            } 
        }

        public ShotType TriggerType { get; private set; }

        public int ClipRenderSize { get; private set; }
        
        public bool Reloading { get; private set; }

        /// <summary>
        /// Time a reload takes, in the same units as Tick's delta. For a Player the base is scaled
        /// by 1 plus the summed reload mods, and the multiplier can't go below 0: a base of 2 with
        /// mods summing to -0.25 gives 1.5. A result of 0 lets UpdateReload finish on the next
        /// Tick.
        /// </summary>
        public float ReloadSpeed 
        {
            get
            {
                float fReloadSpeed = m_fRldSpeed;
                Player player = m_owner as Player;
                if (player != null && player.Invntry != null)
                {
                    float fMult = 1;
                    fMult += player.Invntry.GetModFXCumulativeValue(ModFX.FastReload);
                    fMult += player.Invntry.GetModFXCumulativeValue(ModFX.InstantReload);
                    fMult += player.Invntry.GetModFXCumulativeValue(ModFX.SlowReload);
                    fMult = ParisMath.Clamp(fMult, 0, Single.MaxValue);
                    fReloadSpeed *= fMult;
                }
                return fReloadSpeed;
            }
        }

        /// <summary>
        /// A shot is refused while reloading, during the delay after the last shot, and while burst
        /// rounds are still queued for Tick to fire.
        /// </summary>
        public bool CanShoot { get { return !Reloading && (m_fDelayNextShot <= 0.0f) && !(m_iBulletsToShoot > 0); } }

        public float RawPower { get; private set; }

        public float ElemPower { get; private set; }

        public ElementalType ElmType { get; private set; }

        public bool ActiveReloadFailed { get; private set; }

        #endregion
        #region Methods

        /// <summary>
        /// Must run before Tick, GetSelectionZone or Render, since the part slots hold null until
        /// here; each part loads its animation set from the weapon folder plus its part path.
        /// </summary>
        public void Init()
        {
            // Gun animation init
            for (int i = 0; i < m_part.Length; ++i)
            {
                m_part[i] = new AnimatedObject2d();
                m_part[i].AnimationSetPath = GUN_FOLDER + PART_ANIMATION[i];
                m_part[i].Init();
            }

            // Muzzle flash init
            m_muzzleFlash.AnimationSetPath = MUZZEL_FLASH_ANIM;
            m_muzzleFlash.Init();
            // The flash stays hidden until a shot shows it.
            m_muzzleFlash.Visible = false;
        }

        /// <summary>
        /// Returns the gun to a full, idle state: the clip is refilled, and no reload, burst,
        /// delay, flash or active-reload bonus stays pending. The owner's HUD active-reload
        /// indicator is restarted too.
        /// </summary>
        public void Reset()
        {
            m_iActiveReloadBullets = 0;
            m_fActiveReloadDuration = 0;
            Ammo = MaxAmmo;
            m_iBulletsToShoot = 0;
            m_fMuzzleFlashDuration = 0;
            m_muzzleFlash.Visible = false;
            m_fDelayNextShot = 0;
            m_iBulletsToShoot = 0;
            Reloading = false;
            m_fReloadTimer = 0;
            ActiveReloadFailed = false;
            if (m_owner is Player)
            {
                Player player = (Player)m_owner;
                if (player.PersonalHUD != null)
                    player.PersonalHUD.ActiveReloadRestart();
            }
        }

        /// <summary>
        /// Bounding box of the visible parts' current frames. The rectangle starts at int.MaxValue
        /// with zero size, so the first visible frame sets its left and top edges and later frames
        /// only push the edges outward. With no part visible, that starting rectangle is returned
        /// unchanged.
        /// </summary>
        public Microsoft.Xna.Framework.Rectangle GetSelectionZone()
        {
            Microsoft.Xna.Framework.Rectangle result = new Microsoft.Xna.Framework.Rectangle(int.MaxValue, int.MaxValue, 0, 0);
            foreach (AnimatedObject2d animSet in m_part)
            {
                if (animSet.Visible)
                {
                    Microsoft.Xna.Framework.Rectangle frameRect = animSet.CurrentFrame.rect;
                    frameRect.X = (int)animSet.CurrentFrame.pos.X;
                    frameRect.Y = (int)animSet.CurrentFrame.pos.Y;
                    if (frameRect.X < result.X)
                        result.X = frameRect.X;
                    if(frameRect.Y < result.Y)
                        result.Y = frameRect.Y;
                    // Right and Bottom are X+Width and Y+Height, so the new width is measured from
                    // the left edge already updated above.
                    if (frameRect.Right > result.Right)
                        result.Width = frameRect.Right - result.X;
                    if (frameRect.Bottom > result.Bottom)
                        result.Height = frameRect.Bottom - result.Y;
                }
            }
            return result;
        }

        public void Uninit()
        {

        }

        /// <summary>
        /// Per-frame update of every timer. The reload advances last, so a reload started when a
        /// burst round empties the clip in this call already counts this frame's delta.
        /// </summary>
        public void Tick(float i_fDeltaTime)
        {
            // Tick gun animation
            for (int i = 0; i < m_part.Length; ++i)
            {
                m_part[i].Tick(i_fDeltaTime);
            }

            // Delay before shooting next bullet
            if (m_fDelayNextShot > 0)
            {
                // No burst round fires while the delay runs; the overshoot below zero is not
                // carried, so the next round fires on the first Tick after the delay ends.
                m_fDelayNextShot -= i_fDeltaTime;
            }
            else if (m_iBulletsToShoot > 0)
            {
                // Fires a queued burst round. Shoot sees a nonzero count and doesn't restart the
                // burst, so a burst of 3 queues 2 rounds, and Tick fires and decrements them one
                // per delay.
                Shoot();
                if (m_iBulletsToShoot > 0)
                    m_iBulletsToShoot--;
            }

            // When the active-reload bonus window closes, boosted rounds not yet fired lose the
            // bonus.
            if (m_fActiveReloadDuration > 0)
            {
                m_fActiveReloadDuration -= i_fDeltaTime;
                if (m_fActiveReloadDuration <= 0)
                    m_iActiveReloadBullets = 0;
            }

            // Muzzle flash
            if (m_fMuzzleFlashDuration > 0)
            {
                m_fMuzzleFlashDuration -= i_fDeltaTime;
                if (m_fMuzzleFlashDuration <= 0)
                    m_muzzleFlash.Visible = false;
            }

            // Every automatic shot refreshes this timer to 0.2, so the accumulated accuracy
            // penalty only clears after a pause of that length.
            m_cumulativeSpreadTimer -= i_fDeltaTime;
            if (m_cumulativeSpreadTimer < 0.0f)
                m_cumulativeSpread = 0.0f;

            UpdateReload(i_fDeltaTime);
        }

        /// <summary>
        /// Starts a timed refill unless one is already running or the clip is full. Queued burst
        /// rounds and any earlier active-reload bonus are dropped. UpdateReload, driven by Tick,
        /// then counts up to ReloadSpeed and fills the clip.
        /// </summary>
        public void Reload()
        {
            if (!Reloading && Ammo != MaxAmmo)
            {
                m_fActiveReloadDuration = 0;
                m_iActiveReloadBullets = 0;
                ActiveReloadFailed = false;
                Reloading = true;
                m_fReloadTimer = 0;
                m_iBulletsToShoot = 0;

                // A zero-length reload plays no sound; reloads longer than 4 also play the owner's
                // slow-reload voice line.
                if (ReloadSpeed != 0)
                {
                    // The gun's sounds are looked up through the part in slot 0, with variants
                    // chosen by whether the part set is complete.
                    GunData gun = m_partInfo[0].Gun;
                    AudioManager.Singleton.PlaySound((int)gun.GetSoundForReload(m_isGunComplete));

                    if (ReloadSpeed > 4.0f && m_owner is Player)
                    {
                        PlayerSettings.PlayVO(PlayerSettings.VOIds.ReloadSlow, ((Player)m_owner).Type);
                    }
                }

                if (m_owner is Player)
                {
                    Player player = (Player)m_owner;
                    if (player.PersonalHUD != null)
                        player.PersonalHUD.ActiveReloadRestart();
                }
            }
        }

        /// <summary>
        /// Reaching ReloadSpeed refills the clip to MaxAmmo at once and clears the failed flag;
        /// partial progress never adds rounds.
        /// </summary>
        private void UpdateReload(float i_fDeltaTime)
        {
            if (Reloading)
            {
                m_fReloadTimer += i_fDeltaTime;
                if (m_fReloadTimer >= ReloadSpeed)
                {
                    m_fReloadTimer = 0;
                    Ammo = MaxAmmo;
                    ActiveReloadFailed = false;
                    Reloading = false;
                }
            }
        }

        public void PlayOutOfAmmo()
        {
            GunData gun = m_partInfo[0].Gun;
            AudioManager.Singleton.PlaySound((int)gun.GetSoundForOutOfAmmo(m_isGunComplete));
        }

        /// <summary>
        /// Reload progress as a fraction, and 0 when idle: with ReloadSpeed 3 and 1.5 elapsed it
        /// returns 0.5.
        /// </summary>
        public float GetReloadPercentage()
        {
            if (Reloading)
            {
                return m_fReloadTimer / ReloadSpeed;
            }
            else
                return 0.0f;
        }

        /// <summary>
        /// Judges a reload button press by progress in percent. Green is checked first, so it wins
        /// where the zones overlap. Green and yellow set the timer to ReloadSpeed, so the next
        /// UpdateReload completes the refill; a miss restarts the timer at 0 and sets
        /// ActiveReloadFailed. Progress reads 0 when no reload runs, so the result then depends on
        /// whether 0 lies in a zone. Stats go to the Player's save, or to a null save for other
        /// owners.
        /// </summary>
        public ActiveReloadZone ActiveReload()
        {
            PlayerSave save = (m_owner != null && m_owner is Player ? ((Player)m_owner).CurrentSave : null);
            float fPercentage = GetReloadPercentage() * 100;
            if (fPercentage >= GreenZoneStart && fPercentage <= GreenZoneEnd)
            {
                // Green also opens a bonus window lasting the value of
                // AUTOMATIC_ACCURACY_DEGRADATION_MAX (15). During it the rounds being refilled
                // deal 1.1x raw power: with MaxAmmo 12 and Ammo 2, 10 rounds are boosted.
                m_fReloadTimer = ReloadSpeed;
                m_fActiveReloadDuration = AUTOMATIC_ACCURACY_DEGRADATION_MAX;
                m_iActiveReloadBullets = MaxAmmo - Ammo;

                StatsManager.Singleton.IncrementStat(save, (int)GameStatsID.ActiveReloadSuper, 1);
                AudioManager.Singleton.PlaySound(115);
                if (m_owner is Player)
                {
                    PlayerSettings.PlayVO(PlayerSettings.VOIds.Reload, ((Player)m_owner).Type);
                }

                return ActiveReloadZone.Green;
            }
            else if (fPercentage >= YellowZoneStart && fPercentage <= YellowZoneEnd)
            {
                m_fReloadTimer = ReloadSpeed;

                StatsManager.Singleton.IncrementStat(save, (int)GameStatsID.ActiveReloadSuccess, 1);
                AudioManager.Singleton.PlaySound(116);

                return ActiveReloadZone.Yellow;
            }
            else
            {
                m_fReloadTimer = 0.0f;
                ActiveReloadFailed = true;

                StatsManager.Singleton.IncrementStat(save, (int)GameStatsID.ActiveReloadFailed, 1);

                return ActiveReloadZone.Failed;
            }
        }

        /// <summary>
        /// Rebuilds the gun from part item types and an optional stat array. The item types are
        /// indexed by WeaponParts, and slot 5 holds the ammunition. Later parts override earlier
        /// ones: the barrel replaces the receiver's muzzle offset, and the magazine replaces its
        /// clip render size and reload zones. Stats change only when i_fStats is not null, and
        /// i_bReload refills the clip after everything else.
        /// </summary>
        public void UpdateGun(ItemType[] i_bGun, float[] i_fStats, Inventory playerInventory, bool i_bReload)
        {
            // Update ammo first
            AmmunitionPartInfo ammoInfo = (AmmunitionPartInfo)ItemData.GetItemInfo<GunPartInfo>(i_bGun[5]);
            // The ammunition part sets the projectile setting, and recoil takes the larger of its
            // primary and secondary ammo types' recoil.
            m_projectileSetting = ammoInfo.ProjectileSetting;
            Recoil = Math.Max(BulletData.BULLET_RECOIL[(int)ammoInfo.PrimaryAmmoType], BulletData.BULLET_RECOIL[(int)ammoInfo.SecondaryAmmoType]);

            // Stats coming from the receiver only
            ReceiverPartInfo receiver = ItemData.GetItemInfo<ReceiverPartInfo>(i_bGun[(int)WeaponParts.Receiver]);
            TriggerType = receiver.TriggerType;
            m_iBurstSize = receiver.BurstCount;
            ClipRenderSize = receiver.ClipRenderSize;
            m_vMuzzleOffset = receiver.MuzzleOffset;
            m_gunType = receiver.GunType;
            m_doubleBarrel = receiver.DoubleBarrel;

            // Stats coming from the Barrel
            if (i_bGun[(int)WeaponParts.Barrel] != ItemType.None)
            {
                BarrelPartInfo barrel = ItemData.GetItemInfo<BarrelPartInfo>(i_bGun[(int)WeaponParts.Barrel]);
                m_vMuzzleOffset = barrel.MuzzleOffset;
            }

            // If Receiver Is Attached
            if (i_bGun[(int)WeaponParts.Receiver] != ItemType.None)
            {
                ReceiverPartInfo receiverInfo = ItemData.GetItemInfo<ReceiverPartInfo>(i_bGun[(int)WeaponParts.Receiver]);
                YellowZoneStart = receiverInfo.ActiveReload.YellowZoneStart;
                YellowZoneEnd = receiverInfo.ActiveReload.YellowZoneEnd;
                GreenZoneStart = receiverInfo.ActiveReload.GreenZoneStart;
                GreenZoneEnd = receiverInfo.ActiveReload.GreenZoneEnd;
            }

            // If Magazine Is Attached
            if (i_bGun[(int)WeaponParts.Magazine] != ItemType.None)
            {
                MagazinePartInfo magazine = ItemData.GetItemInfo<MagazinePartInfo>(i_bGun[(int)WeaponParts.Magazine]);
                ClipRenderSize = magazine.ClipRenderSize;
                YellowZoneStart = magazine.ActiveReload.YellowZoneStart;
                YellowZoneEnd = magazine.ActiveReload.YellowZoneEnd;
                GreenZoneStart = magazine.ActiveReload.GreenZoneStart;
                GreenZoneEnd = magazine.ActiveReload.GreenZoneEnd;
            }

            // If Sight Is Attached
            if (i_bGun[(int)WeaponParts.Sight] != ItemType.None)
            {
                SightPartInfo sight = ItemData.GetItemInfo<SightPartInfo>(i_bGun[(int)WeaponParts.Sight]);
                MaxSightReach = sight.MaxSightReach;
            }
            else
            {
                // Without a sight the reach falls back to 60.
                MaxSightReach = 60.0f;
            }

            // Stat slots as read here: 0 raw power, 1 elemental power, 2 range, 3 shots per
            // second, 4 reload speed, 5 clip size, 6 accuracy.
            if (i_fStats != null)
            {
                MaxAmmo = (int)i_fStats[5];
                Player player = m_owner as Player;
                int iBonusShot = 0;
                float fMixMod = 1.0f;
                float fMinceMod = 1.0f;
                float fGrindMod = 1.0f;
                float fGarnishMod = 1.0f;
                if (player != null && player.Invntry != null)
                {
                    // The clip size is scaled by 1 plus the clip mods, then flat bonuses are
                    // added: a base of 10 with clip mods summing to 0.5 gives 15 before the flat
                    // additions. The result is held at 1 or more, but only in this Player branch.
                    float fClipMod = 1.0f;
                    fClipMod += player.Invntry.GetModFXCumulativeValue(ModFX.TinyClip);
                    fClipMod += player.Invntry.GetModFXCumulativeValue(ModFX.LargeClip);
                    fClipMod = ParisMath.Clamp(fClipMod, 0, Single.MaxValue);
                    MaxAmmo = (int)(MaxAmmo * fClipMod);

                    MaxAmmo += (int)player.Invntry.GetModFXCumulativeValue(ModFX.BonusBullet);
                    MaxAmmo += (int)player.Invntry.GetModFXCumulativeValue(ModFX.LostBullet);
                    if (player.Invntry.EquippedProficiency == ProficiencyType.Storage)
                        MaxAmmo += (int)ProficienciesData.GetValue(ProficiencyType.Storage);
                    else if (player.Invntry.EquippedProficiency == ProficiencyType.SelectiveFire)
                        TriggerType = ShotType.Burst;
                    MaxAmmo += (int)player.Invntry.GetModFXCumulativeValue(ModFX.Cauldron);
                    MaxAmmo = ParisMath.Clamp(MaxAmmo, 1, Int32.MaxValue);

                    iBonusShot += (int)player.Invntry.GetModFXCumulativeValue(ModFX.Whip);
                    fMixMod += player.Invntry.GetModFXCumulativeValue(ModFX.Mix);
                    fMinceMod += player.Invntry.GetModFXCumulativeValue(ModFX.Mince);
                    fGrindMod += player.Invntry.GetModFXCumulativeValue(ModFX.Grind);
                    fGarnishMod += player.Invntry.GetModFXCumulativeValue(ModFX.Garnish);
                }

                // A smaller clip trims the current ammo to fit, and any active-reload bonus is
                // dropped whenever stats are applied.
                if (Ammo > MaxAmmo)
                    Ammo = MaxAmmo;
                m_fActiveReloadDuration = 0;
                m_iActiveReloadBullets = 0;
                // Accuracy stays within 0-100, and Shoot compares it against a 0-100 random roll
                // to decide misses.
                m_fAccuracy = ParisMath.Clamp(i_fStats[6] * fMinceMod, 0, 100);
                RawPower = i_fStats[0] * fGrindMod;
                m_fRldSpeed = i_fStats[4] * fMixMod;
                m_fShotPerSecond = i_fStats[3] + iBonusShot;
                m_gunRange = (GunRange)(int)i_fStats[2];
                ElmType = ItemData.GetElementalType(i_bGun);
                ElemPower = i_fStats[1] * fGarnishMod;
                // Crit chance, in percent, grows with accuracy: 50 gives 1 * 1.025^50, about 3.4,
                // and 100 gives 2 * 1.025^100, about 23.6.
                m_fChanceToCrit = (m_fAccuracy / 50) * ((float)Math.Pow(1.025, (double)m_fAccuracy));

                // Texture 0 is the plain flash; a gun with an element and positive elemental power
                // uses texture 1 plus its element index.
                if (ElmType != ElementalType.Count && ElemPower > 0)
                    m_muzzleFlash.CurrentAnimationTexture = 1 + (int)ElmType;
                else
                    m_muzzleFlash.CurrentAnimationTexture = 0;
            }

            // Update gun parts graphics
            for (int i = 0; i < i_bGun.Length; i++)
            {
                // Each slot, including ammunition slot 5, goes through SetGunPart, and empty slots
                // hide their part.
                if (i_bGun[i] == ItemType.None)
                {
                    SetGunPart((WeaponParts)i, null);
                }
                else
                {
                    GunPartInfo parts = ItemData.GetItemInfo<GunPartInfo>(i_bGun[i]);                    
                    SetGunPart((WeaponParts)i, parts);
                }
            }

            // A machine-gun receiver with no magazine attached shows its own built-in magazine
            // animation in the magazine slot, unless that animation ID is -1.
            if (i_bGun[(int)WeaponParts.Magazine] == ItemType.None && receiver is MachinGunReceiverPartInfo)
            {
                MachinGunReceiverPartInfo mgReceiver = receiver as MachinGunReceiverPartInfo;
                if (mgReceiver.MagazineAnimationID != -1)
                {
                    m_fPriority[(int)WeaponParts.Magazine] = mgReceiver.MagazinePriority;
                    m_part[(int)WeaponParts.Magazine].CurrentAnimation = mgReceiver.MagazineAnimationID;
                    m_part[(int)WeaponParts.Magazine].Visible = true;
                }
            }

            if (i_bReload)
                Ammo = MaxAmmo;
        }

        /// <summary>
        /// Stores a part. For the five visual slots it also sets the animation, visibility and draw
        /// priority, and it recomputes whether the set is complete, which selects the sound
        /// variants. Slot 5 only stores the info.
        /// </summary>
        public void SetGunPart(WeaponParts i_gunPart, GunPartInfo partinfo)
        {
            m_partInfo[(int)i_gunPart] = partinfo;
            if ((int)i_gunPart < 5) // 5 is the click sound, we don't want anims on it.
            {
                m_isGunComplete = GunData.HasCompleteSet(m_partInfo);
                m_fPriority[(int)i_gunPart] = (partinfo != null ? partinfo.Priority : 0);
                m_part[(int)i_gunPart].CurrentAnimation = (partinfo != null ? partinfo.AnimationID : 0);
                m_part[(int)i_gunPart].Visible = (partinfo != null);
            }
        }

        /// <summary>
        /// Spawns one projectile, and for the first bullet of a shot also applies the per-shot
        /// effects: flash, casing and sound, next-shot delay, ammo use and auto-reload. Damage
        /// order: first the 1.1x active-reload bonus, then a hit may crit for double, while a miss
        /// halves the power and can't crit. Raw 10 boosted gives 11, and a crit on that gives 22.
        /// Returns whether a projectile actually spawned.
        /// </summary>
        private bool ShootSingleBullet(Vector3 i_vShotStartPos, Vector3 i_vBulletSpeed, Vector3 i_vOffset, Vector3 i_vBarrelOffset, 
                                        float i_fRawPower, float i_fElemPower, bool i_bFiredAlready, bool i_bMiss)
        {
            float fRawPower = i_fRawPower;
            if (m_iActiveReloadBullets > 0)
                fRawPower *= 1.1f;
            float fCritChance = m_fChanceToCrit;
            Player player = m_owner as Player;
            // HarmlessWeapon adds its mod value, as a percentage, to the crit chance, capped at
            // 100.
            if (player != null && player.Invntry != null && player.Invntry.HasModFX(ModFX.HarmlessWeapon))
                fCritChance = ParisMath.Clamp(fCritChance + (ModData.Value(ModFX.HarmlessWeapon) * 100), 0, 100);
            bool bCriticized = false;
            if(!i_bMiss && ParisMath.GetRandom(1, 100) < fCritChance)
            {
                fRawPower *= 2;
                bCriticized = true;
            }
            else if(i_bMiss)
                fRawPower /= 2;

            MKDamageInfo info = new MKDamageInfo(m_owner, fRawPower, i_fElemPower, ElmType, DamageType.Normal, bCriticized);
            info.IsMissed = i_bMiss;
            Projectile blt = Projectile.Spawn(m_owner, i_vShotStartPos, i_vBulletSpeed, info, m_projectileSetting, true);
            if (!i_bFiredAlready)
            {
                m_muzzleFlash.Visible = true;
                // The flash frame index is static and shared by all guns; each shot advances it
                // and it wraps at the animation count.
                m_muzzleFlash.CurrentAnimation = ms_iCurrentMuzzleFlash;
                m_fMuzzleFlashDuration = MUZZLE_FLASH_DURATION;
                ms_iCurrentMuzzleFlash++;
                if (ms_iCurrentMuzzleFlash >= m_muzzleFlash.AnimationCount)
                    ms_iCurrentMuzzleFlash = 0;
                SpawnBulletCase();
                m_fDelayNextShot = 1 / ShotPerSecond;
                --Ammo;

                // PricyBullet uses an extra round with a chance of its mod value times 100
                // percent.
                if (player != null && player.Invntry != null && player.Invntry.HasModFX(ModFX.PricyBullet))
                {
                    int iRoll = ParisMath.GetRandom(0, 100);
                    if (iRoll < ModData.Value(ModFX.PricyBullet) * 100)
                        --Ammo;
                }
                if (m_iActiveReloadBullets > 0)
                   --m_iActiveReloadBullets;
                // Emptying the clip starts a reload at once, which also cancels any queued burst
                // rounds.
                if (Ammo <= 0)
                {
                    Reload();
                }
            }

            return blt != null;
        }

        public GunRange GetGunRange()
        {
            return m_gunRange;
        }

        #endregion
        #region Network

        /// <summary>
        /// Only the flash visibility is sent; ReadPacket must read exactly this one boolean.
        /// </summary>
        public void WritePacket(BinaryWriter i_packetWriter)
        {
            i_packetWriter.Write(m_muzzleFlash.Visible);
        }

        /// <summary>
        /// Mirrors the flash on a remote copy. When the flash turns on, its timer restarts and
        /// SpawnBulletCase plays the shot sounds and ejects a casing, so remote shots are heard
        /// without running Shoot.
        /// </summary>
        public void ReadPacket(BinaryReader i_packetReader)
        {
            bool bMuzzleFlashVisible = i_packetReader.ReadBoolean();
            if (bMuzzleFlashVisible != m_muzzleFlash.Visible)
            {
                m_fMuzzleFlashDuration = bMuzzleFlashVisible ? MUZZLE_FLASH_DURATION : 0.0f;

                if (bMuzzleFlashVisible)
                {
                    //--- play sounds.
                    SpawnBulletCase();
                }
            }
            m_muzzleFlash.Visible = bMuzzleFlashVisible;
        }

        #endregion
        #region Shoot FX

        /// <summary>
        /// Casing offset and speeds; SpawnBulletCase mirrors their X when the owner faces left, and
        /// its random terms add up to -20 on each axis.
        /// </summary>
        static readonly Vector3 BULLETCASE_OFFSET = new Vector3(36, 15, 0);
        static readonly Vector3 BULLETCASE_MAX_SPEED = new Vector3(-50, 1090, 0);
        static readonly Vector3 BULLETCASE_STARTSPEED = new Vector3(0, -150, 0);
        const float BULLETCASE_RANDOM_MAXSPEED_X = -20.0f;
        const float BULLETCASE_RANDOM_SPEED_Y = -20.0f;

        /// <summary>
        /// Plays the shot sounds only while the owner is on screen, but spawns the casing either
        /// way. The casing's offset is rotated by the aim angle and added to the owner's position
        /// and shot offset. It is thrown with a Y start speed of -150 plus up to -20, and the max
        /// speed with up to -20 added to X.
        /// </summary>
        void SpawnBulletCase()
        {
            if (m_owner.IsVisibleOnScreen)
            {
                GunData gun = m_partInfo[0].Gun;
                AudioManager.Singleton.PlaySound((int)gun.GetSoundForShoot(m_isGunComplete));

                AmmunitionPartInfo ammo = m_partInfo[5] as AmmunitionPartInfo;
                if (ammo != null && ammo.SoundFX != SndID.None)
                    AudioManager.Singleton.PlaySound((int)ammo.SoundFX);
            }

            Vector3 vShotOffset = (m_owner == null ? Player.PLAYER_ANIM_INFO[0].m_vWeaponOffset : m_owner.ShotOffset);
            Vector3 vebjectOffset = BULLETCASE_OFFSET;
            Vector3 vObjectSpeed = BULLETCASE_MAX_SPEED;
            vObjectSpeed.X += BULLETCASE_RANDOM_MAXSPEED_X * ((float)ParisMath.GetRandom(0, 100) / 100);
            float fShotAngle = (m_owner == null ? 0 : m_owner.ShotAngle);

            if (m_owner != null && !m_owner.IsFacingRight)
            {
                vShotOffset.X = -vShotOffset.X;
                fShotAngle = -fShotAngle;
                vebjectOffset.X = -vebjectOffset.X;
                vObjectSpeed.X = -vObjectSpeed.X;
            }

            Matrix mat = Matrix.CreateRotationZ(fShotAngle);
            vebjectOffset = Vector3.Transform(vebjectOffset, mat);

            // The pool may return null, in which case no casing is thrown.
            GameFX obj = (GameFX)GameObjectPoolManager.Singleton.SpawnObject(BULLETCASE_FX, m_owner.Position + vShotOffset + vebjectOffset, false, false);
            if (obj != null)
            {
                float fSpeedY = BULLETCASE_RANDOM_SPEED_Y * ((float)ParisMath.GetRandom(0, 100) / 100);
                Vector3 throwSpeed = BULLETCASE_STARTSPEED + new Vector3(0, fSpeedY, 0);
                obj.Throw(throwSpeed, vObjectSpeed);
            }
        }

        #endregion
        #region Shoot Stuff

        /// <summary>
        /// Shoot
        /// </summary>
        public bool Shoot()
        {
            // Repeats the shot from the last stored position; Tick uses this to fire queued burst
            // rounds.
            return Shoot(m_vPreviousShootPos);
        }

        /// <summary>
        /// Handles one trigger pull: it queues a burst if needed, works out aim, spread, damage and
        /// start point, then fires one or more projectiles through ShootSingleBullet.
        /// i_vPlayerMenuPos is the spawn base only when there is no owner, and it is stored for
        /// later burst rounds. Returns whether any projectile spawned.
        /// </summary>
        public bool Shoot(Vector3 i_vPlayerMenuPos)
        {
            m_vPreviousShootPos = i_vPlayerMenuPos;
            if (TriggerType == ShotType.Burst && m_iBulletsToShoot == 0)
            {
                m_iBulletsToShoot = m_iBurstSize - 1;
            }

            // Shot speed, offset of the shot, offset of the muzzle
            Vector3 vShotSpeed = new Vector3(480.0f, 0, 0);
            Vector3 vShotOffset = (m_owner == null ? Player.PLAYER_ANIM_INFO[0].m_vWeaponOffset : m_owner.ShotOffset);
            Vector3 vMuzzleOffset = new Vector3(m_vMuzzleOffset.X, m_vMuzzleOffset.Y, 0);

            // Player direction
            Vector3 vDirection = new Vector3(1, 0, 0); // Facing Right

            // Rotation
            float fShotAngle = (m_owner == null ? 0 : m_owner.ShotAngle);

            // Facing left mirrors the shot offset, muzzle offset, angle and speed, so the same
            // right-facing values serve both sides.
            if (m_owner != null && !m_owner.IsFacingRight)
            {
                vShotOffset.X = -vShotOffset.X;
                fShotAngle = -fShotAngle;
                vShotSpeed.X = -vShotSpeed.X;
                vMuzzleOffset.X = -vMuzzleOffset.X;
            }

            int iBulletCount = 1;
            float fRawPower = RawPower;
            float fElemPower = ElemPower;
            float fSpeedVariation = 0;
            float fSpreadMaxRange = 0;
            float fShootAccuracy = m_fAccuracy;
            Player player = m_owner as Player;

            // Below 40% HP, Adrenaline and Coward scale raw power by 1 plus their summed values.
            if (player != null && player.Invntry != null && player.HP < player.MaxHP * 0.4f)
            {
                float fStatMult = 1.0f;
                fStatMult += player.Invntry.GetModFXCumulativeValue(ModFX.Adrenaline);
                fStatMult += player.Invntry.GetModFXCumulativeValue(ModFX.Coward);
                fRawPower *= fStatMult;
            }

            // Lead shot splits one shot into 8 pellets that share the power (raw 40 gives 5 each),
            // adds a 30 degree cone, and slows each pellet by up to 10 percent.
            if ((BulletData.GetInfo(m_projectileSetting).Flags & BulletFlags.LeadShot) != 0)
            {
                iBulletCount = LEADSHOT_BULLET_COUNT;
                fRawPower /= LEADSHOT_BULLET_COUNT;
                fElemPower /= LEADSHOT_BULLET_COUNT;
                fSpreadMaxRange = LEADSHOT_BASE_SPREAD;
                fSpeedVariation = LEADSHOT_SPEED_VARIATION;
            }
            // Machine guns and submachine guns widen the cone that even hitting bullets fall in.
            if (m_gunType == GunType.MachineGun)
            {
                fSpreadMaxRange += MACHINEGUN_BASE_SPREAD;
            }
            if (m_gunType == GunType.SubMachineGun)
            {
                fSpreadMaxRange += SUBMACHINEGUN_BASE_SPREAD;
            }
            // Each automatic shot takes 1.5 more from accuracy, up to 15, and this only builds
            // while shots come within 0.2 seconds of each other. The penalty resets to 0 once the
            // timer in Tick runs out.
            if (TriggerType == ShotType.Automatic)
            {
                m_cumulativeSpreadTimer = AUTOMATIC_ACCURACY_COOLDOWN;
                if(m_cumulativeSpread < AUTOMATIC_ACCURACY_DEGRADATION_MAX)
                    m_cumulativeSpread += AUTOMATIC_ACCURACY_DEGRADATION;
                fShootAccuracy -= m_cumulativeSpread;
            }


            // Misses use a wider cone: the base spread plus up to 50 degrees, scaled by lost
            // accuracy. On a machine gun, accuracy 80 gives 7.5 + 0.2 * 50 = 17.5 degrees centred
            // on the aim, while hits stay within 7.5 degrees. The automatic penalty can push
            // accuracy below 0 and widen the cone further.
            float fRandomRad = ParisMath.DegreeToRadian(fSpreadMaxRange + ((100.0f - fShootAccuracy) / 100.0f * (SHOOT_SPREAD_MAX - SHOOT_SPREAD_MIN)));
            float fRandomMin = fRandomRad / 2;

            float fRadSpreadMaxRange = ParisMath.DegreeToRadian(fSpreadMaxRange);
            float fRadMinSpreadMaxRange = fRadSpreadMaxRange / 2;

            // Spawn bullet center of the muzzle
            Matrix rotationMatrix = Matrix.CreateRotationZ(fShotAngle);
            vMuzzleOffset = Vector3.Transform(vMuzzleOffset, rotationMatrix);
            vDirection = Vector3.Transform(vDirection, rotationMatrix);

            Vector3 vBulletStartPos = (m_owner == null ? i_vPlayerMenuPos : m_owner.Position) + vShotOffset + vMuzzleOffset;

            // Checks for a wall between the owner's body and the muzzle. The ray starts at the
            // body centre projected onto the shot line: for a level right shot vLenghtToX keeps
            // only the X difference, so the ray runs from the body centre's X at muzzle height out
            // to the muzzle. On a hit, the start point moves 16 units back from the wall toward
            // the body, so the bullet doesn't appear inside or beyond it.
            Point pntBodyCenter = m_owner.BodyComponent.GetCollisionAtWorldPos().Center;
            Vector3 vLenghtToX = vBulletStartPos - new Vector3(pntBodyCenter.X, pntBodyCenter.Y, 0);
            vLenghtToX *= new Vector3(Math.Abs(vDirection.X), Math.Abs(vDirection.Y), 0);
            Vector3 vWorldPosBase = vBulletStartPos - vLenghtToX;
            Vector2 vRayStart = new Vector2(vWorldPosBase.X, vWorldPosBase.Y);
            Vector2 vRayEnd = new Vector2(vBulletStartPos.X, vBulletStartPos.Y);
            Vector2 vRayDir = vRayEnd - vRayStart;
            DirectionTests directionTests = default(DirectionTests);
            // Only the axes that the shot offset actually spans are tested.
            if (vShotOffset.X != 0)
                directionTests |= DirectionTests.Right | DirectionTests.Left;
            if (vShotOffset.Y != 0)
                directionTests |= DirectionTests.Bottom | DirectionTests.Top;
            RayCastInfo RayInfo = new RayCastInfo(vRayStart, vRayEnd, directionTests, PlayfieldMask.PLAYER, CollisionMask.PLAYFIELD | CollisionMask.PLAYFIELD | CollisionMask.PLAYFIELD);
            Vector2 vCollisionPoint = Vector2.Zero;
            if (Scene2d.Active.CollisionManager.RayCast(RayInfo, out vCollisionPoint))
            {
                vRayDir.Normalize();
                vCollisionPoint -= 16.0f * vRayDir;
                vBulletStartPos = vCollisionPoint.ToVector3();
            }

            // Fires bullets
            bool bFiredAlready = false;
            // A double barrel fires twice the bullets when at least two rounds are loaded.
            if (m_doubleBarrel && m_iAmmo >= 2)
                iBulletCount *= 2;

            if (player != null && player.Invntry != null)
            {
                // Each DoubleBullet copy rolls on its own, and each success adds the count from
                // before any rolls: 2 base bullets with two successes give 6.
                int iPrevBulletCount = iBulletCount;
                int iDoubleBullets = player.Invntry.GetModFXCount(ModFX.DoubleBullet);
                for (int i = 0; i < iDoubleBullets; i++)
                {
                    int iRoll = ParisMath.GetRandom(0, 100);
                    if (iRoll < ModData.Value(ModFX.DoubleBullet) * 100)
                        iBulletCount += iPrevBulletCount;
                }
            }
            for (int i = 0; i < iBulletCount; i++)
            {
                float fRand;
                // Each bullet rolls its own hit or miss against the shot's accuracy, then a random
                // angle within the matching cone and a random speed reduction.
                bool bMiss = (ParisMath.GetRandom(0, 100) >= fShootAccuracy);
                if (bMiss)
                    fRand = fShotAngle + (((float)ParisMath.GetRandom(0, 100) / 100) * fRandomRad) - fRandomMin;
                else
                    fRand = fShotAngle + (((float)ParisMath.GetRandom(0, 100) / 100) * fRadSpreadMaxRange) - fRadMinSpreadMaxRange;
                rotationMatrix = Matrix.CreateRotationZ(fRand);
                float fSpeedModifer = 1 - (fSpeedVariation * ((float)ParisMath.GetRandom(0, 100) / 100));
                Vector3 vShotSpeedTmp = Vector3.Transform(vShotSpeed, rotationMatrix) * fSpeedModifer;
                // With a double barrel, the second half of the bullets counts as a separate shot
                // with its own flash and round. bFiredAlready stays false after a failed spawn, so
                // the next bullet repeats the per-shot effects.
                if (m_doubleBarrel && i == (iBulletCount / 2))
                    bFiredAlready = false;
                bFiredAlready |= ShootSingleBullet(vBulletStartPos, vShotSpeedTmp, vShotOffset, vMuzzleOffset, fRawPower, fElemPower, bFiredAlready, bMiss);
            }
            return bFiredAlready;
        }

        /// <summary>
        /// Draws each part at the same position, flip and angle, subtracting each part's own
        /// priority from i_fPriority so the parts layer. The flash is drawn at the muzzle offset,
        /// mirrored by the owner's facing and rotated by the aim angle.
        /// </summary>
        public void Render(Vector3 i_vPosition, Vector3 i_vOffset, bool i_bHorizontalFlip, float i_fAngle, float i_fPriority)
        {           
            Vector3 vOffset = i_vOffset;
            float fAngle = i_fAngle;

            if (i_bHorizontalFlip)
            {
                vOffset.X = -vOffset.X;
                fAngle = -fAngle;
            }

            // Gun animation
            for (int i = 0; i < m_part.Length; ++i)
            {
                m_part[i].SetPosition(i_vPosition + vOffset);
                m_part[i].HorizontalFlipped = i_bHorizontalFlip;
                m_part[i].Rotation = fAngle;
                m_part[i].Render(i_fPriority - m_fPriority[i]);
            }

            // Muzzle flash
            if (m_muzzleFlash.Visible)
            {
                Vector3 vMuzzleOffset = new Vector3(m_vMuzzleOffset.X, m_vMuzzleOffset.Y, 0);
                if (m_owner != null && !m_owner.IsFacingRight)
                {
                    vMuzzleOffset.X = -vMuzzleOffset.X;
                }
                Matrix rotationMatrix = Matrix.CreateRotationZ(fAngle);
                vMuzzleOffset = Vector3.Transform(vMuzzleOffset, rotationMatrix);
                Vector3 vMuzzlePos = i_vPosition + vOffset + vMuzzleOffset;

                m_muzzleFlash.SetPosition(vMuzzlePos);
                m_muzzleFlash.HorizontalFlipped = i_bHorizontalFlip;
                m_muzzleFlash.Rotation = fAngle;
                m_muzzleFlash.Render();
            }
        }

        #endregion
        #region Debug

        public void RenderDebug()
        {
        }

        #endregion

        #region Members
        //Game Object
        private GunPartInfo[] m_partInfo = new GunPartInfo[6];

        // Gun Animation
        readonly static public string[] PART_ANIMATION = new string[] { "\\Receiver\\Receiver", "\\Barrel\\Barrel", "\\Magazine\\Magazine", "\\Sight\\Sight", "\\Stock\\Stock" };
        /// <summary>
        /// Animation for each visual part, indexed by the same WeaponParts value as m_partInfo; the
        /// slots hold null until Init.
        /// </summary>
        private AnimatedObject2d[] m_part = new AnimatedObject2d[5];
        public const string GUN_FOLDER = "2d\\Animations\\GameObjects\\Weapon";

        // Muzzle flash
        private AnimatedObject2d m_muzzleFlash = new AnimatedObject2d();
        private const string MUZZEL_FLASH_ANIM = "2d\\Animations\\GameObjects\\FX\\MuzzleFlash\\Muzzleflash";
        const float MUZZLE_FLASH_DURATION = 0.1f;
        /// <summary>
        /// Shared by every Gun instance, so consecutive shots from different guns still cycle
        /// through the flash frames.
        /// </summary>
        static int ms_iCurrentMuzzleFlash = 0;

        // Bullet casing
        public const string BULLETCASE_FX = "FX\\BulletCaseFX";

        // Shooting
        private Character m_owner = null;
        /// <summary>
        /// Clamped to 0-100 by UpdateGun; it drives both the miss roll and the crit chance.
        /// </summary>
        private float m_fAccuracy = 1.0f;
        /// <summary>
        /// Percent chance for a hitting bullet to deal double power.
        /// </summary>
        private float m_fChanceToCrit = 0;
        private float m_fRldSpeed = 1.0f;
        private float m_fShotPerSecond = 1.0f;
        private int m_iAmmo = 4;
        /// <summary>
        /// Counts down in Tick, and no shot is allowed while it is above 0.
        /// </summary>
        private float m_fDelayNextShot = 0.0f;
        /// <summary>
        /// Burst rounds still to fire after the first one.
        /// </summary>
        private int m_iBulletsToShoot = 0;
        /// <summary>
        /// Spawn base reused by later burst rounds when there is no owner.
        /// </summary>
        private Vector3 m_vPreviousShootPos = Vector3.Zero;

        // Shooting stats
        private int m_iBurstSize = 0;
        private GunRange m_gunRange = GunRange.Extreme;
        private Vector2 m_vMuzzleOffset = Vector2.Zero;
        private float m_fMuzzleFlashDuration = 0;
        ProjectileSettingType m_projectileSetting = ProjectileSettingType.Player;
        GunType m_gunType = GunType.HandGun;
        /// <summary>
        /// Draw priority for each visual part, subtracted from the caller's priority in Render.
        /// </summary>
        private float[] m_fPriority = new float[5];

        //Reloading
        private float m_fReloadTimer = 0;
        /// <summary>
        /// Time left in the green active-reload bonus; m_iActiveReloadBullets only counts while
        /// this is positive.
        /// </summary>
        private float m_fActiveReloadDuration = 0;
        private int m_iActiveReloadBullets = 0;

        //Misc
        private bool m_doubleBarrel = false;
        /// <summary>
        /// Accuracy penalty from sustained automatic fire, from 0 to 15.
        /// </summary>
        private float m_cumulativeSpread = 0;
        private float m_cumulativeSpreadTimer = 0;
        /// <summary>
        /// Whether the fitted parts form a complete set; it selects the shoot, reload and
        /// out-of-ammo sound variants.
        /// </summary>
        private bool m_isGunComplete = false;

        #endregion
        #region Constants
        /// <summary>
        /// Pellets per lead shot; the shot's raw and elemental power are divided among them.
        /// </summary>
        private const int LEADSHOT_BULLET_COUNT = 8;
        private const float LEADSHOT_SPEED_VARIATION = 0.1f;      // random value added on variation shot speed (lead shot)
        private const float LEADSHOT_BASE_SPREAD = 30.0f;
        private const float MACHINEGUN_BASE_SPREAD = 7.5f;
        private const float SUBMACHINEGUN_BASE_SPREAD = 2.5f;
        /// <summary>
        /// The 50 degree gap between this and SHOOT_SPREAD_MIN is the extra miss cone at accuracy
        /// 0.
        /// </summary>
        private const float SHOOT_SPREAD_MAX = 25.0f;
        private const float SHOOT_SPREAD_MIN = -25.0f;
        private const float DEFAULT_SPEED_VARIATION = 0.0f;
        /// <summary>
        /// Cap for the automatic-fire penalty; ActiveReload also uses it as the length of the
        /// green-zone bonus window.
        /// </summary>
        private const float AUTOMATIC_ACCURACY_DEGRADATION_MAX = 15.0f;
        private const float AUTOMATIC_ACCURACY_DEGRADATION = 1.5f;
        private const float AUTOMATIC_ACCURACY_COOLDOWN = 0.2f;
        #endregion
    }
    #endregion
}
