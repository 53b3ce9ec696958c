/*
 * A pooled enemy piece tied to a TinyCom owner: it can only be damaged or homed on while the
 * owner's ShowParts is true, and it draws at the owner's render priority. Spawn takes an instance
 * from the pool and sets owner, MaxHP and index, while Reset halts its displacement and enters
 * Idle. A hit switches it to the hit cycle for at least half a second, and Idle switches it back
 * on a frame change. On death it plays a break animation picked by its index and calls the owner's
 * ScreenDestroyed. Packets carry the index, MaxHP, HP and the owner link.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Xna.Framework;
using NLog;
using Paris.AnimationData;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Engine.System;
using Paris.Engine.System.Helper;
using Paris.Game.Data;
using Paris.System.FSM;

namespace Paris.Game.Actor
{
    public class TinyComPart : Enemy
    {
        public static readonly string ACTOR_PROJECT = "Boss\\TinyComPart";
        /// <summary>
        /// Owner, set by Spawn or ReadPacket. While it is null, DoDamage refuses every hit and
        /// Render draws only at HP 0.
        /// </summary>
        private TinyCom mMuthur;
        /// <summary>
        /// Seconds left before Idle may leave the hit animation. DoHurt sets it to 0.5 and the Idle
        /// tick counts it down.
        /// </summary>
        protected float mHurtTimer;

        protected override bool IsBig 
        {
            get { return false; }
        }
        
        /// <summary>
        /// Added to the first break animation in StateDead, and written to packets as a single
        /// byte.
        /// </summary>
        public int ComputerPartIndex { get; private set; }

        public override bool IsValidHomingTarget
        {
            get { return mMuthur != null && mMuthur.ShowParts && HP > 0; }
        }

        public override bool DisapearOnDeath
        {
            get
            {
                return false;
            }
        }

        public override bool HasRespawn
        {
            get
            {
                return false;
            }
        }

        public override bool ShouldTick
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns null when the pool gives nothing or gives another type, and the fields are set
        /// only on a non-null result.
        /// </summary>
        public static TinyComPart Spawn(Vector3 position, int maxHP, TinyCom muthur, int index)
        {
            TinyComPart go = GameObjectPoolManager.Singleton.SpawnObject(ACTOR_PROJECT, position, true, true) as TinyComPart;
            if (go != null)
            {
                go.mMuthur = muthur;
                go.MaxHP = maxHP;
                go.ComputerPartIndex = index;
            }

            return go;
        }

        #region GameObject Overrides

        public override float GetRenderPriority()
        {
            // Without an owner it falls back to the base priority.
            return mMuthur != null ? mMuthur.GetRenderPriority() : base.GetRenderPriority();
        }

        public override void Reset()
        {
            base.Reset();

            // Displacement is disabled and all its vectors are zeroed, so a reused pooled part
            // starts with no leftover motion.
            BodyComponent.Displacement.Enabled = false;
            BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
            BodyComponent.Displacement.Speed = Vector3.Zero;
            BodyComponent.Displacement.Acceleration = Vector3.Zero;

            StopZoneDamage();

            m_fsm.SetState((byte)States.Idle);
        }

        public override bool DoDamage(GameObject2d hurtFrom, DamageInfo dmg)
        {
            // Hits are rejected before the base class sees them while there is no owner or its
            // parts are hidden.
            if (mMuthur == null || !mMuthur.ShowParts)
                return false;

            return base.DoDamage(hurtFrom, dmg);
        }

        protected override void DoHurt(DamageInfo i_dmg)
        {
            base.DoHurt(i_dmg);

            if (HP > 0)
            {
                // Assigned only when different, so a repeated hit leaves the running hit animation
                // alone; the timer below is still refreshed to 0.5.
                if (Animator.CurrentAnimation != (byte)Tinycom_part_smallAnimList.TinycomStompingSmallCyclehit)
                    Animator.CurrentAnimation = (byte)Tinycom_part_smallAnimList.TinycomStompingSmallCyclehit;

                mHurtTimer = 0.5f;
            }
        }
        #endregion

        #region Networking
        public override void WritePacket(global::System.IO.BinaryWriter writer)
        {
            base.WritePacket(writer);

            // The field order must match ReadPacket exactly: index as a byte, MaxHP and HP as
            // ints, then the owner link.
            writer.Write((byte)ComputerPartIndex);
            writer.Write(MaxHP);
            writer.Write(HP);

            Helpers.WriteObjectLink(writer, mMuthur);
        }

        public override bool ReadPacket(global::System.IO.BinaryReader reader)
        {
            bool bRes = base.ReadPacket(reader);

            ComputerPartIndex = reader.ReadByte();
            MaxHP = reader.ReadInt32();
            HP = reader.ReadInt32();

            // A null link gives null; a link to an object of another type would throw
            // InvalidCastException on this cast.
            mMuthur = (TinyCom)Helpers.ReadObjectLink(reader);

            return bRes;
        }
        #endregion

        #region Network
        public override bool CanNetworkChangeToState(byte i_newState)
        {
            // Once Dead, remote state changes are refused, so the part stays broken.
            if (m_fsm.IsInState((byte)States.Dead))
                return false;

            return true;
        }
        #endregion

        #region FSM States

        public override void Render()
        {
            // A hidden part is still drawn when HP is exactly 0, so a broken part stays visible.
            if ((mMuthur != null && mMuthur.ShowParts) || HP == 0)
            {
                base.Render();
            }
        }

        public override void StateIdle(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateIdle(stateStep, deltaTime);
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (byte)Tinycom_part_smallAnimList.TinycomStompingSmallCycle;
                    break;
                case FSM.StateStep.Tick:
                    if (Animator.CurrentAnimation == (byte)Tinycom_part_smallAnimList.TinycomStompingSmallCyclehit)
                    {
                        mHurtTimer -= deltaTime;
                        // Both conditions are needed: after a hit at 60 fps, the timer runs out
                        // after about 30 ticks, and the switch back then waits for the next frame
                        // change.
                        if (Animator.HasJustChangedFrame && mHurtTimer <= 0.0f)
                        {
                            Animator.CurrentAnimation = (byte)Tinycom_part_smallAnimList.TinycomStompingSmallCycle;
                        }
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
                default:
                    break;
            }
        }

        public override void StateDead(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateDead(stateStep, deltaTime);
            if (stateStep == FSM.StateStep.Constructor)
            {
                // The break animations must be consecutive per index; for example, index 2 plays
                // the animation two entries after TinycomStompingSmallBreak.
                Animator.CurrentAnimation = (byte)(Tinycom_part_smallAnimList.TinycomStompingSmallBreak + ComputerPartIndex);
                // The owner is dereferenced without a check here, so it must be set before the
                // part dies.
                mMuthur.ScreenDestroyed();
            }
        }
        #endregion
    }
}
