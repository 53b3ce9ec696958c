/*
 * Moves a pooled tornado along X toward a target, so that it covers nine tenths of the distance
 * over one play of its animation. It stops once within 24 units of the target and deactivates when
 * the animation ends. It attacks with the collision type of its damage owner and takes no damage:
 * a hit deflects the attacker if that attacker can be deflected, or shows a solid-hit effect.
 */
using System;

using Microsoft.Xna.Framework;

using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Game.Actor.Projectiles;
using Paris.Game.Data;
using Paris.System.FSM;


namespace Paris.Game.Actor
{
    public class Tornado : Actor2d
    {
        public static readonly string  TORNADO_ACTOR_PROJECT = 
            "Bullets\\Tornado";

        protected enum TornadoStates
        {
            Fly= (byte)0,
            Count
        };

        /// <summary>
        /// Target X given to Spawn. StateFly compares the position against it.
        /// </summary>
        private float mTarget      = 0f;

        public override bool HasDynamicBoxes
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The speed comes from the animation length. For example, spawning at X 100 with
        /// destination 400 gives a length of (400 - 100) * 0.9 = 270. With a 1.5 duration that
        /// makes speed 180 and acceleration 540. A destination to the left gives negative values
        /// and moves left. If the pool returns nothing, null is returned without setup.
        /// </summary>
        public static Tornado Spawn(Vector3 position, float xDestination, MKDamageInfo dmg)
        {
            Tornado tornado = GameObjectPoolManager.Singleton.SpawnObject(TORNADO_ACTOR_PROJECT, position, false, false) as Tornado;
            if (tornado != null)
            {
                float length = (xDestination - position.X) * 0.9f;
                float speed = length / tornado.Animator.CurrentAnimationDuration;

                tornado.BodyComponent.Displacement.MaxSpeed = new Vector3(speed, 0, 0);
                tornado.BodyComponent.Displacement.Acceleration = new Vector3(speed * 3, 0, 0);

                tornado.m_attackBoxDmgInfo = dmg;
                tornado.mTarget = xDestination;
            }
            return tornado;
        }

        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new FSM.State(StateFly));
        }

        /// <summary>
        /// Re-entering Fly on each pooled reuse restarts animation 0, so Finished and the speed
        /// timing start over.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            m_fsm.SetState((byte)TornadoStates.Fly);
        }

        /// <summary>
        /// Uses the type of whatever the damage owner attacks, so this depends on Spawn having
        /// stored the damage info.
        /// </summary>
        public override CollisionMask GetAttackBoxType()
        {
            return m_attackBoxDmgInfo.Owner.GetAttackBoxType();
        }

        /// <summary>
        /// Always returns false, so the tornado is never damaged. A hit's DamageID is handled only
        /// once: the attacker is deflected if it implements IDeflectable, and otherwise a hit-solid
        /// effect is spawned between the attacker's attack box and this tornado.
        /// </summary>
        public override bool DoDamage(GameObject2d hurtFrom, DamageInfo dmg)
        {
            if (!HitAlreadyProcessed(dmg.DamageID))
            {
                AddHitToProcessed(dmg.DamageID);
                IDeflectable deflectableFrom = hurtFrom as IDeflectable;
                if (deflectableFrom != null)
                    deflectableFrom.Deflect();
                else
                    GameFX.Spawn(GameFX.Types.HitSolid, hurtFrom.GetAttackBox(), GetVulnerabilityBox());
            }
            return false;
        }

        /// <summary>
        /// Uses the animated attack box as the hit area, so the tornado blocks hits over the same
        /// area it attacks with. HasDynamicBoxes is true because that box changes from frame to
        /// frame.
        /// </summary>
        public override Rectangle GetVulnerabilityBox()
        {
            return Animator.GetAttackBox();
        }

        public override CollisionMask GetVulnerabilityType()
        {
            return CollisionMask.PLAYER;
        }

        /// <summary>
        /// Zeroing MaxSpeed within 24 units of the target stops the forward motion there. The
        /// tornado stays active until the animation finishes, even after it has stopped.
        /// </summary>
        public void StateFly(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                //-------------------------------------------------------------------------------
                case FSM.StateStep.Constructor:
                    //-------------------------------------------------------------------------------
                    Animator.CurrentAnimation = 0;
                    break;
                //-------------------------------------------------------------------------------
                case FSM.StateStep.Tick:
                    //-------------------------------------------------------------------------------
                    if (Math.Abs(Position.X - mTarget) < 24)
                    {
                        BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
                    }

                    if (Animator.Finished)
                    {
                        Active = false;
                    }
                    break;
                case FSM.StateStep.Destructor:

                    break;
            }
        }
    }
}
