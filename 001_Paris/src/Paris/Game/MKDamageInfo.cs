/*
 * Carries one hit's damage data: base damage and type in DamageInfo, plus an elemental amount and
 * kind, a critical flag, a miss flag and a target byte. Every constructor first fills in default
 * values and then calls Init, which overwrites the elemental fields and the critical flag with the
 * arguments. ComputeRawDamage scales the base damage down for projectiles by how far they have
 * flown. MKDamageExtraInfo wraps an instance so it can travel as the extra payload of a message.
 */
using System;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Messaging;
using Paris.Game.Actor;
using Paris.Game.Actor.Projectiles;
using Microsoft.Xna.Framework;
using Paris.Game.Data;

namespace Paris.Game
{
    public class MKDamageInfo : DamageInfo
    {
        public MKDamageInfo( GameObject2d i_owner,
                              float i_fDmg,
                              float i_fElmDmg,
                              ElementalType i_elmType )
            : base( i_owner, i_fDmg, DamageType.Normal )
        {
            // Init at the end of this constructor replaces ElmType, ElementalDamage and
            // IsCritical, so of these defaults only the target byte and IsMissed survive.
            ElmType = ElementalType.Count;
            ElementalDamage = 0.0f;
            // The value 1 is the players bit of the mask MKActor reads, so the hit targets players
            // unless a caller changes the mask afterwards.
            TargetTypeBitField = ( byte )DamageTargetType.Enemies;
            IsCritical = false;
            IsMissed = false;

            Init( i_fElmDmg, i_elmType, false );
        }

        public MKDamageInfo( GameObject2d i_owner,
                              float i_fDmg,
                              float i_fElmDmg,
                              ElementalType i_elmType,
                              DamageType i_damageType )
            : base( i_owner, i_fDmg, i_damageType )
        {
            ElmType = ElementalType.Count;
            ElementalDamage = 0.0f;
            // Same target byte as the first constructor: the DamageTargetType members take 0, 1
            // and 2 in order, so Enemies casts to 1.
            TargetTypeBitField = ( byte )DamageTargetType.Enemies;
            IsCritical = false;
            IsMissed = false;

            Init( i_fElmDmg, i_elmType, false );
        }

        public MKDamageInfo( GameObject2d i_owner,
                              float i_fDmg,
                              float i_fElmDmg,
                              ElementalType i_elmType,
                              DamageType i_damageType,
                              bool i_isCritical )
            : base( i_owner, i_fDmg, i_damageType )
        {
            ElmType = ElementalType.Count;
            ElementalDamage = 0.0f;
            TargetTypeBitField = ( byte )DamageTargetType.Enemies;
            // Cleared here, then set from i_isCritical by Init below.
            IsCritical = false;
            IsMissed = false;

            Init( i_fElmDmg, i_elmType, i_isCritical );
        }

        /// <summary>
        /// Builds a separate instance from an existing one. Base data, the target byte and the miss
        /// flag are taken directly, the elemental fields and critical flag go through Init, and
        /// RefreshID runs only once everything is copied.
        /// </summary>
        public MKDamageInfo( MKDamageInfo copyFrom )
             : base( copyFrom.Owner, copyFrom.Damage, copyFrom.TypeOfDamage )
        {
            TargetTypeBitField = copyFrom.TargetTypeBitField;
            IsMissed = copyFrom.IsMissed;

            Init( copyFrom.ElementalDamage, copyFrom.ElmType, copyFrom.IsCritical );
            RefreshID();
        }

        void Init( float i_fElmDmg, ElementalType i_elmType, bool i_isCritical )
        {
            ElementalDamage = i_fElmDmg;
            ElmType = i_elmType;
            IsCritical = i_isCritical;
        }
        
        public ElementalType ElmType { get; private set; }
        public float ElementalDamage { get; set; }
        public byte TargetTypeBitField { get; set; } // bit mask for DamageTargetType
        public bool IsCritical { get; private set; }
        public bool IsMissed { get; set; }

        /// <summary>
        /// Projectiles lose up to a tenth of their damage in proportion to distance flown over
        /// range. For example, Damage 50 with TravelledDistance 200 and BulletRange 400 gives 50 *
        /// (1 - 0.1 * 0.5) = 47.5, and at exactly full range it gives 45. Any other source gets
        /// Damage unchanged.
        /// </summary>
        public float ComputeRawDamage(GameObject2d i_source)
        {
            if (i_source is Projectile)
            {
                Projectile proj = (Projectile)i_source;
                return Damage * (1.0f - 0.1f * (proj.TravelledDistance / proj.BulletRange));
            }
            else
            {
                return Damage;
            }
        }

        /// <summary>
        /// The members are not given explicit values, so they are 0, 1 and 2.
        /// </summary>
        public enum DamageTargetType
        {
            Players,
            Enemies,
            Environment,
        };
    }

    public class MKDamageExtraInfo : MessageExtraInfo
    {
        public MKDamageInfo DmgInfo;
        /// <summary>
        /// Stores the reference it is given, so later changes to that MKDamageInfo are seen through
        /// DmgInfo.
        /// </summary>
        public MKDamageExtraInfo(MKDamageInfo i_dmgInfo)
        {
            DmgInfo = i_dmgInfo;
        }
    }
}
