using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Scene;
using Paris.Game.Data;
using Paris.System.FSM;

namespace Paris.Game.Actor.Projectiles
{
    /// <summary>
    /// A seed thrown in an arc. Where it lands it grows into a vine that hurts whoever touches it,
    /// until it is destroyed like any other character.
    /// </summary>
    public class NeilSeed : Character
    {
        public const string PROJECT_PATH = "Bullets\\NeilSeed";

        /// <summary>
        /// Animation 0 is the seed in flight, animation 1 the grown vine.
        /// </summary>
        private const int ANIM_SEED = 0;
        private const int ANIM_VINE = 1;

        private MKDamageInfo mDamage;
        private bool mHasLanded;

        /// <summary>
        /// Takes a seed from the pool and throws it from i_vPos with i_vSpeed under gravity. Null
        /// when the pool is empty.
        /// </summary>
        public static NeilSeed Throw(Vector3 i_vPos, Vector3 i_vSpeed, MKDamageInfo i_dmg)
        {
            NeilSeed seed = GameObjectPoolManager.Singleton.SpawnObject(PROJECT_PATH, i_vPos, false, false) as NeilSeed;
            if (seed != null)
            {
                seed.mDamage = i_dmg;
                seed.m_fsm.SetState((byte)States.Idle);
                if (seed.BodyComponent != null)
                {
                    seed.BodyComponent.Enabled = true;
                    seed.BodyComponent.Displacement.Enabled = true;
                    seed.BodyComponent.Displacement.Speed = i_vSpeed;
                    seed.BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                    // The horizontal cap keeps the throw speed, the vertical one is the fall limit.
                    seed.BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX + new Vector3(i_vSpeed.X, 0.0f, 0.0f);
                }
            }
            return seed;
        }

        public override void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateIdle(i_stateStep, i_fDeltaTime);
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    mHasLanded = false;
                    Animator.CurrentAnimation = ANIM_SEED;
                    break;

                case FSM.StateStep.Tick:
                    if (!mHasLanded)
                    {
                        if (BodyComponent != null && BodyComponent.HasCollidedWithPlayfieldOnY)
                        {
                            mHasLanded = true;
                            SetWalkSpeed(0.0f, 0.0f, 0.0f);
                            Animator.CurrentAnimation = ANIM_VINE;
                            if (mDamage != null)
                                StartZoneDamage(CollisionBox, mDamage);
                        }
                    }
                    else
                    {
                        ProcessZoneDamage();
                    }
                    break;

                case FSM.StateStep.Destructor:
                    StopZoneDamage();
                    break;
            }
        }
    }
}
