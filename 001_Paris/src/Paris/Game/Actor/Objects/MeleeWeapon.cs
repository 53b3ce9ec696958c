/*
 * Knife held by a character: it owns an animated sprite from a fixed animation set, picks the
 * knife animation and stats from item data, and computes damage for the owner. UpdateWeapon must
 * run whenever the knife or the player's modifiers change, because it caches speed and damage with
 * skill, item and proficiency bonuses. GetDmgInfo then adds low-health bonuses on each call. Init
 * loads the animation set and must come before Tick, StartMelee, SetPosition or Render.
 */
using Paris.Game.Data;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Damage;
using Paris.Engine;


namespace Paris.Game.Actor.Objects
{
    public class MeleeWeapon
    {
        private const string MELEEWEAPON_ANIM = "2d\\Animations\\GameObjects\\Knives\\Knives";
        private AnimatedObject2d m_weapon = new AnimatedObject2d();

        private Character m_owner = null;
        private ItemType m_knifeType = ItemType.Stiletto;
        private KnifeInfo m_itmInfo = null;
        private float m_fSpeed = 1.0f;
        private float m_fRawDamage = 0.0f;
        private float m_fElementalDamage = 0.0f;
        
        public MeleeWeapon(Character i_owner) {
            m_owner = i_owner;
        }


        public float Speed { get { return m_fSpeed; } }


        public float RawDamage { get { return m_fRawDamage; } }


        public float ElementalDamage { get { return m_fElementalDamage; } }


        public AnimatedObject2d Animator { get { return m_weapon; } }


        public void Init() {
            m_weapon.AnimationSetPath = MELEEWEAPON_ANIM;
            m_weapon.Init();
        }

        public void Tick(float i_fDeltaTime, bool visible)
        {
            // The animation advances unless the knife resets on start and is hidden, so such
            // knives stay frozen until shown, while other knives animate all the time.
            if ((m_itmInfo == null || !m_itmInfo.ResetOnStart) || visible)
                m_weapon.Tick(i_fDeltaTime);
        }

        public void StartMelee() {
            // Only knives flagged ResetOnStart restart their animation when a swing begins.
            if (m_itmInfo != null && m_itmInfo.ResetOnStart)
                m_weapon.Reset();
        }

        public void UpdateWeapon(ItemType i_knife) {
            m_itmInfo = ItemData.GetItemInfo<KnifeInfo>(i_knife);

            // For an item with no knife info, the type falls back to Stiletto and m_fSpeed keeps
            // its earlier value.
            if (m_itmInfo != null) {
                m_fSpeed = m_itmInfo.SpeedRatio;
                m_knifeType = i_knife;
                m_weapon.CurrentAnimation = ItemData.GetItemInfo<KnifeInfo>(i_knife).KnifeAnim;
            }
            else {
                m_knifeType = ItemType.Stiletto;
                m_weapon.CurrentAnimation = ItemData.GetItemInfo<KnifeInfo>(ItemType.Stiletto).KnifeAnim;
            }

            // Apply skills, items and proficiencies
            KnifeInfo itemInfo = ItemData.GetItemInfo<KnifeInfo>(m_knifeType);
            float rawDamage = itemInfo.RawDamage;
            float elementalDamage = itemInfo.ELMDamage;

            Player player = m_owner as Player;
            if (player != null)
            {
                // Modifiers add to a base of 1 and then multiply: an AttackUp total of 0.25 with
                // no other effects turns 8 raw damage into 10.
                float m = 1.0f;
                m += player.Invntry.GetModFXCumulativeValue(ModFX.AttackUp);
                m += player.Invntry.GetModFXCumulativeValue(ModFX.AttackDown);
                m += player.Invntry.GetModFXCumulativeValue(ModFX.Weakling);
                m += player.Invntry.GetModFXCumulativeValue(ModFX.Assassin);
                m += player.Invntry.GetModFXCumulativeValue(ModFX.BluntEdge);
                m += player.Invntry.GetModFXCumulativeValue(ModFX.Butcher);
                if (player.Invntry.EquippedProficiency == ProficiencyType.CQC)
                    m += ProficienciesData.GetValue(ProficiencyType.CQC);
                rawDamage *= m;

                // Elemental damage gets its own multiplier from a separate set of effects and the
                // elemental proficiency; non-player owners keep the item's base values.
                m = 1.0f;
                m += player.Invntry.GetModFXCumulativeValue(ModFX.Garnish);
                m += player.Invntry.GetModFXCumulativeValue(ModFX.ElementalUp);
                m += player.Invntry.GetModFXCumulativeValue(ModFX.ElementalDown);
                if (player.Invntry.EquippedProficiency == ProficiencyType.ElementalCQC)
                    m += ProficienciesData.GetValue(ProficiencyType.ElementalCQC);
                elementalDamage *= m;
            }

            m_fRawDamage = rawDamage;
            m_fElementalDamage = elementalDamage;
        }


        public Rectangle GetAttackBox() {
            return m_weapon.GetAttackBox();
        }

        public MKDamageInfo GetDmgInfo() {
            var itemInfo = ItemData.GetItemInfo<KnifeInfo>(m_knifeType);

            var RawDmg = RawDamage;
            var ElmDmg = ElementalDamage;

            var player = m_owner as Player;
            if (player != null)
            {
                var m = 1.0f;
                // Low-health bonuses apply strictly below 40% of MaxHP: with MaxHP 100, HP 39
                // qualifies and HP 40 does not. They scale raw damage only and are checked on each
                // call, not cached.
                if (player.HP < player.MaxHP * 0.4f)
                {
                    m += player.Invntry.GetModFXCumulativeValue(ModFX.Adrenaline);
                    m += player.Invntry.GetModFXCumulativeValue(ModFX.Coward);
                }
                RawDmg *= m;
            }

            // The elemental type always comes from the current knife's item data.
            var dmg = new MKDamageInfo(m_owner, RawDmg, ElmDmg, itemInfo.ElmType, DamageType.Normal, false);
            return dmg;
        }

        /// <summary>
        /// Set Position
        /// </summary>
        /// <param name="i_vPosition">Parent Position</param>
        /// <param name="i_vOffset">Offset</param>
        /// <param name="i_bHorizontalFlip">True if parent is horizontal flipped</param>
        /// <param name="i_fAngle">Angle of the weapon</param>
        public void SetPosition(Vector3 i_vPosition, Vector3 i_vOffset, bool i_bHorizontalFlip, float i_fAngle) {
            Vector3 offset = i_vOffset;
            float angle = i_fAngle;
            // Flipping mirrors both the horizontal offset and the rotation, so the weapon stays on
            // the same side relative to the facing direction.
            if (i_bHorizontalFlip) {
                offset.X = -offset.X;
                angle = -i_fAngle;
            }

            m_weapon.SetPosition(i_vPosition + offset);
            m_weapon.Rotation = angle;
        }

        /// <summary>
        /// Render
        /// </summary>
        /// <param name="i_vPosition">Parent Position</param>
        /// <param name="i_vOffset">Offset</param>
        /// <param name="i_bHorizontalFlip">True if parent is horizontal flipped</param>
        /// <param name="i_fAngle">Angle of the weapon</param>
        public void Render(Vector3 i_vPosition, Vector3 i_vOffset, bool i_bHorizontalFlip, float i_fAngle, float i_fPriority) {
            // Position and flip are applied right before drawing, so the sprite matches the
            // parent's current pose.
            SetPosition(i_vPosition, i_vOffset, i_bHorizontalFlip, i_fAngle);
            m_weapon.HorizontalFlipped = i_bHorizontalFlip;
            m_weapon.Render(i_fPriority);
        }
    }
}
