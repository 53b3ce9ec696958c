/*
 * A pooled plug linked to a TinyCom owner that stomps down and retracts by swapping among its
 * down, up and rest animations. The Idle state loops them: the rest animation is the one just
 * before Down, and a finished Up returns to it. It never loses HP through DoDamage, because each
 * new hit is deflected. Its attack box targets players using the damage info passed to Stomp. Its
 * render priority is fixed just off the owner's, and network updates are turned off.
 */
using Microsoft.Xna.Framework;
using Paris.AnimationData;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Engine.System;
using Paris.Game.Data;
using Paris.System.FSM;

namespace Paris.Game.Actor
{
    public class TinyComPlug : Character
    {
        protected enum TinyComPlugStates
        {
            /// <summary>
            /// Idle is 0, and Custom equals Count, so any further states would be numbered from 1.
            /// </summary>
            Idle,
            Count,
            Custom = Count
        }

        public static readonly string ACTOR_PROJECT = "Boss\\TinyComPlug";

        /// <summary>
        /// When null, the render priority is 0.
        /// </summary>
        private TinyCom mMuthur;

        public override bool ShouldTick
        {
            get
            {
                return true;
            }
        }
        public override bool ShouldUpdateNetwork
        {
            get
            {
                return false;
            }
        }

        public static TinyComPlug Spawn(TinyCom owner, Vector3 pos)
        {
            TinyComPlug go = GameObjectPoolManager.Singleton.SpawnObject(ACTOR_PROJECT, pos, true, true) as TinyComPlug;
            if (go != null)
            {
                go.mMuthur = owner;
            }

            return go;
        }

        /// <summary>
        /// Exposes the base hurt handling publicly, so code can hurt the plug directly without
        /// going through DoDamage, which only deflects.
        /// </summary>
        public void DoHurt(DamageInfo i_dmg)
        {
            base.DoHurt(i_dmg);
        }

        public override Rectangle GetVulnerabilityBox()
        {
            // A width of 0 means the current frame has no vulnerability box, so the body's
            // collision rectangle is used instead when a body exists.
            Rectangle rect = Animator.GetVulnerabilityBox();

            if (rect.Width == 0 && BodyComponent != null)
                rect = BodyComponent.GetCollisionAtWorldPos();

            return rect;
        }

        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new FSM.State(StateIdle));
        }

        public override void Reset()
        {
            base.Reset();
            m_fsm.SetState((byte)TinyComPlugStates.Idle);
        }

        public override bool DoDamage(GameObject2d hurtFrom, DamageInfo dmg)
        {
            // A damage ID already processed is ignored; any new one is deflected, and the result
            // is false in both cases.
            if (HitAlreadyProcessed(dmg.DamageID))
                return false;

            DeflectDamage(hurtFrom, dmg);

            return false;
        }

        public override CollisionMask GetAttackBoxType()
        {
            return CollisionMask.PLAYER;
        }

        public override CollisionMask GetVulnerabilityType()
        {
            // The same flag ORed three times is just ENEMY.
            return CollisionMask.ENEMY | CollisionMask.ENEMY | CollisionMask.ENEMY;
        }

        public override float GetRenderPriority()
        {
            if (mMuthur == null)
                return 0.0f;

            // Offset by about 0.004 from the owner's value, so the plug and the owner never share
            // a priority.
            return mMuthur.GetRenderPriority() - 0.0039999997f;
        }

        /// <summary>
        /// The damage info is stored even when the animation is left unchanged, as it is when the
        /// plug is already down or cycling.
        /// </summary>
        public void Stomp(MKDamageInfo dmg)
        {
            m_attackBoxDmgInfo = dmg;
            // From rest, the Down animation starts.
            if (Animator.CurrentAnimation  == (byte)(Tinycom_plugAnimList.TinycomStompingplugDown - 1))
                Animator.CurrentAnimation = (byte)Tinycom_plugAnimList.TinycomStompingplugDown;
            else if (Animator.CurrentAnimation == (byte)Tinycom_plugAnimList.TinycomStompingplugUp)
            {
                int curFrame = Animator.CurrentFrameID;
                Animator.CurrentAnimation = (byte)Tinycom_plugAnimList.TinycomStompingplugDown;
                // Mid-Up, the frame is mirrored so the motion continues from about the same pose:
                // for example, frame 3 of 10 becomes frame 7. This assumes Up and Down have the
                // same frame count.
                Animator.CurrentFrameID = Animator.CurrentAnimationFrameCount - curFrame;
            }
        }

        /// <summary>
        /// From the cycle, the Up animation starts; mid-Down, the frame is mirrored as in Stomp; in
        /// any other animation, nothing happens.
        /// </summary>
        public void Retract()
        {
            if (Animator.CurrentAnimation == (byte)Tinycom_plugAnimList.TinycomStompingplugCycle)
                Animator.CurrentAnimation = (byte)Tinycom_plugAnimList.TinycomStompingplugUp;
            else if (Animator.CurrentAnimation == (byte)Tinycom_plugAnimList.TinycomStompingplugDown)
            {
                int curFrame = Animator.CurrentFrameID;
                Animator.CurrentAnimation = (byte)Tinycom_plugAnimList.TinycomStompingplugUp;
                Animator.CurrentFrameID = Animator.CurrentAnimationFrameCount - curFrame;
            }
        }

        public override void StateIdle(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (byte)(Tinycom_plugAnimList.TinycomStompingplugDown - 1);
                    break;
                case FSM.StateStep.Tick:
                    switch (Animator.CurrentAnimation)
                    {
                        case (byte)Tinycom_plugAnimList.TinycomStompingplugDown:
                            // The camera shake and the landing sound fire once, on the tick the
                            // Down animation enters frame 4, and only when the plug is on screen.
                            if (IsVisibleOnScreen && Animator.CurrentFrameID == 4 && Animator.HasJustChangedFrame)
                            {
                                Scene2d.Active.ApplyGeneralCameraShakeInRange(Position2D, 800.0f, new Vector2(0.0f, 5.0f), 0.3f);
                                AudioManager.Singleton.PlaySound((int)SndID.LandMediumGround);
                            }
                            if (Animator.Finished)
                            {
                                // Advances to the animation that follows Down in the list.
                                Animator.CurrentAnimation++;
                            }
                            break;
                        case (byte)Tinycom_plugAnimList.TinycomStompingplugUp:
                            if (Animator.Finished)
                            {
                                // A finished Up returns to the rest animation, which Stomp can
                                // start from again.
                                Animator.CurrentAnimation = (byte)(Tinycom_plugAnimList.TinycomStompingplugDown - 1);
                            }
                            break;
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
                default:
                    break;
            }
        }
    }
}
