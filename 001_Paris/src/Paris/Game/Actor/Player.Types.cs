/*
 * Holds nested types for the partial Player class. These are the player's FSM state ids, which
 * continue after the base Character states; the animation slot list; a constructor for the
 * per-animation weapon data; and small enums for in-air phase, speech, item selection, ladder
 * sub-states and buffered actions.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics ;
using Microsoft.Xna.Framework.Input.Touch;

using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Engine.System;
using Paris.Game.Data;
using Paris.System.FSM;

using Paris.Damage;
using Paris.Engine.Messaging;
using Paris.Engine.Audio;

namespace Paris.Game.Actor
{
    public partial class Player : Paris.Game.Actor.Character
    {
        /// <summary>
        /// The values are byte state ids that carry on directly from Character's States.
        /// </summary>
        protected enum PlayerStates
        {
            /// <summary>
            /// Must equal States.Count (Character); any state added to the base enum shifts every
            /// value here.
            /// </summary>
            Crouch = (byte)States.Count,
            Fall,
            Jump,
            Land,
            Hurt,
            Roll,
            Run,
            Climb,
            WalkInDoor,
            Pickup,
            ThrowGrenade,
            ZipLine,
            Teleport,
            TeleportIn,
            DropC4,
            UseDefibrilator,
            GetUp,
            UseShield,
            Victory,
            Parachute,
            WaitForGameLoad,
            FlyMode,
            Count,
            /// <summary>
            /// Custom starts where the player states end, giving later additions a first free id.
            /// </summary>
            Custom = Count
        };
        /// <summary>
        /// Slot order is a fixed index, so a new slot goes before Count to keep Count equal to the
        /// number of slots.
        /// </summary>
        public enum Anims
        {
           Idle,
           IdleAimUp,
           Crouch_B,
       	   Crouch_C,
	   Crouch_E,
           Run,
           Roll_C,
           Roll_E,
           Jump_B,
           Jump_C,
	   Fall_B,
           Fall_C,
	   Land,
           JumpAimUp_B,
           JumpAimUp_C,
	   FallAimUp_B,
	   FallAimUp_C,
           LandAimUp,
	   JumpAimDown_B,
	   JumpAimDown_C,
	   FallAimDown_B,
	   FallAimDown_C,
	   LandAimDown,
           DrawClimb,
           Hurt,
	   Climb,
	   ClimbGun,
	   ClimbEnd,
	   ClimbDown,
	   Pickup,
           Death,
	   DeathInAirB,
	   DeathInAirC,
	   DeathInAirE,
           WalkInDoor,
           Melee,
	   MeleeAir,
	   MeleeCrouch,
	   MeleeLadder,
	   MeleeZipLine, 
           ThrowGrenade,
	   ThrowGrenadeAir,
           ZipLine,
	   ZipLineAimUp,
	   ZipLineAimDown,
           Intro,
           Teleport,
           DropC4,
           UseDefibrilator,
           GetUp,
           ShieldB,
           ShieldC,
           ShieldE,
           ShieldBreak,
           Victory,
           Fail,
           Parachute,
           Count
        };
        public partial struct AnimInfo
        {
            /// <summary>
            /// Keeps both animation ids as ints, one for the gun holstered and one for the gun in
            /// hand. It also keeps the weapon offset, the gun rotation and whether the gun is drawn
            /// for this animation.
            /// </summary>
            public AnimInfo(
                Paris.AnimationData.PlayerAnimList i_iAnimIDHolstered,
                Paris.AnimationData.PlayerAnimList i_iAnimIDInHand,
                Vector3 i_vWeaponOffset, 
                float  i_fGunRotation, 
                bool i_bGunVisible)
            {
                m_iAnimIDHolstered = (int)i_iAnimIDHolstered;
                m_iAnimIDInHand = (int)i_iAnimIDInHand;
                m_fGunRotation = i_fGunRotation;
                m_vWeaponOffset = i_vWeaponOffset;
                m_bGunVisible = i_bGunVisible;
            }
        }
        enum InAirPhase
        {
            B,
            C
        }
        public enum SpeechType
        {
            None,
            Recon,
            Mission,
            Talk
        }

        public enum PlayerItemSelection
        {
            Weapon,
            Item1,
            Item2,
            Transceiver
        }

        enum LadderState
        {
            ClimbDown,
            OnLadder,
            DrawingGun,
            HolsteringGun,
            GunOut,
            Melee,
            ClimbEnd
        }

        /// <summary>
        /// Count equals the number of action kinds listed above it.
        /// </summary>
        enum BackBufferActions
        {
            Melee,
            Jump,
            Count
        }
       
    }
}
