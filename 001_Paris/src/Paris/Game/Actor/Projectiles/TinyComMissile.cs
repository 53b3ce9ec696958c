/*
 * Pooled enemy missile that flies level along X at a constant speed, damages players its collision
 * box touches, and explodes when it hits a tile wall or leaves the screen. Spawn sets the damage,
 * the facing and the body's motion, then enters Fly. Fly opens the damage zone in its constructor,
 * updates it every tick and closes it in its destructor, so the zone lasts exactly as long as Fly.
 * Explode turns off the body, spawns an effect only when the missile can be seen, and deactivates
 * the actor until the pool hands it out again.
 */
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.System.FSM;

namespace Paris.Game.Actor.Projectiles
{
    /// <summary>
    /// A missile launched sideways across the fight zone. It flies straight at a fixed speed,
    /// hurts with its collision box as a damage zone, and blows up when it hits a wall or leaves
    /// the screen.
    /// </summary>
    public class TinyComMissile : MKActor
    {
        public const string TINYCOM_MISSILE_PROJECT = "Bullets\\TinyComMissile";

        protected enum States
        {
            Fly,
            Explode,
        }

        private MKDamageInfo mDamage;

        /// <summary>
        /// Takes a missile from the pool, places it at i_vPos and sends it along X at i_fSpeed
        /// (negative goes left). Null when the pool is empty.
        /// </summary>
        public static TinyComMissile Spawn(Vector3 i_vPos, float i_fSpeed, MKDamageInfo i_dmg)
        {
            TinyComMissile missile = GameObjectPoolManager.Singleton.SpawnObject(TINYCOM_MISSILE_PROJECT, i_vPos, false, false) as TinyComMissile;
            if (missile != null)
            {
                missile.mDamage = i_dmg;
                // Negative speed means the missile travels left, so the sprite is mirrored to face
                // that way.
                missile.Animator.HorizontalFlipped = i_fSpeed < 0;
                if (missile.BodyComponent != null)
                {
                    missile.BodyComponent.Enabled = true;
                    missile.BodyComponent.Displacement.Enabled = true;
                    // No acceleration, and a cap equal to the start speed, keep the missile at
                    // exactly i_fSpeed along X with no vertical drift.
                    missile.BodyComponent.Displacement.Acceleration = Vector3.Zero;
                    missile.BodyComponent.Displacement.Speed = new Vector3(i_fSpeed, 0.0f, 0.0f);
                    missile.BodyComponent.Displacement.MaxSpeed = new Vector3(i_fSpeed, 0.0f, 0.0f);
                }
                // The state is entered last, so the Fly constructor already sees mDamage and the
                // configured body.
                missile.m_fsm.SetState((byte)States.Fly);
            }
            return missile;
        }

        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new FSM.State(StateFly));
            m_fsm.AddState(new FSM.State(StateExplode));
        }

        public override void CreateBody()
        {
            base.CreateBody();

            if (BodyComponent != null)
            {
                // Only physical tiles stop it, which is what raises HasCollidedWithPlayfieldOnX,
                // and it hits players while counting as an enemy body.
                BodyComponent.CollideWithTiles = PlayfieldMask.PHYSICALS;
                BodyComponent.CollideWith = CollisionMask.PLAYER;
                BodyComponent.CollisionType = CollisionMask.ENEMY;
            }
        }

        public void StateFly(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Active = true;
                    Animator.CurrentAnimation = 0;
                    StartZoneDamage(CollisionBox, mDamage);
                    break;

                case FSM.StateStep.Tick:
                    ProcessZoneDamage();

                    // Leaving the screen also ends the flight, so missiles that miss do not travel
                    // forever off view.
                    if ((BodyComponent != null && BodyComponent.HasCollidedWithPlayfieldOnX) || !IsVisibleOnScreen)
                        m_fsm.ChangeState((byte)States.Explode);
                    break;

                case FSM.StateStep.Destructor:
                    StopZoneDamage();
                    break;
            }
        }

        public void StateExplode(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Turning the body off stops any further movement or collision once the
                    // missile is spent.
                    if (BodyComponent != null)
                        BodyComponent.Enabled = false;

                    // A missile that left the screen explodes silently, with no visible effect.
                    if (IsVisibleOnScreen)
                        BigExplosionFX.Spawn(Position, BigExplosionFX.Patterns.Pattern1);

                    Active = false;
                    break;
            }
        }
    }
}
