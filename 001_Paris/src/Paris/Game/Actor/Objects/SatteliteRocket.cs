/*
 * Breakable rocket that stays retracted, with its body disabled and its HP hidden from the
 * analyser, until a target search over a box beside it finds something. It then switches to the
 * Idle animation, becomes hittable and activates the first MetalWolf found in the scene at Init.
 * It counts as a homing target only while in the Idle animation. On death it holds the last Idle
 * frame until the explosion is gone, then shows DestroyedIdle.
 */
using System.Linq;

using Paris.Engine;
using Paris.Engine.Graphics.Animations;
using Paris.AnimationData;
using Microsoft.Xna.Framework.Graphics;
using Paris.Engine.Audio;
using Paris.Engine.System;
using Microsoft.Xna.Framework;
using Paris.Engine.Scene;
using Paris.Game.Data;
using Paris.System.FSM;

namespace Paris.Game.Actor.Objects
{
    public class SatteliteRocket : BreakableObject
    {
        /// <summary>
        /// First MetalWolf in the active scene at Init, or null if there is none; activation is
        /// skipped when it is null.
        /// </summary>
        MetalWolf mWolf;

        public override bool HasDynamicBoxes 
        { 
            get { return true; }
        }

        /// <summary>
        /// False during Retract, DestroyedIdle and any animation other than Idle.
        /// </summary>
        public override bool IsValidHomingTarget
        {
            get { return Animator.CurrentAnimation == (int)SatelliterocketAnimList.Idle; }
        }

        public override void Init()
        {
            base.Init();
            mWolf = Scene2d.Active.GetGameObjectsOfType<MetalWolf>().FirstOrDefault();
        }

        public override void StateIdle(Paris.System.FSM.FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep) 
            {
                case Paris.System.FSM.FSM.StateStep.Constructor:
                    {
                        Animator.CurrentAnimation = (int)SatelliterocketAnimList.Retract;
                        BodyComponent.Enabled = false;
                        mDisplayHPWithAnalyser = false;
                        break;
                    }
                case Paris.System.FSM.FSM.StateStep.Tick: 
                    {
                        // A 128 by 96 box whose local corner is (-128, -96), placed relative to
                        // this object by OffsetExt; FindTarget is queried from its centre.
                        Rectangle Zone = new Rectangle(-128, -96, 128, 96).OffsetExt(this);
                        // Any result other than 255 counts as a target found.
                        if (EnemyManager.Singleton.FindTarget(Zone.Center.ToVector3(), Zone, false) != 255)
                        {
                            Animator.CurrentAnimation = (int)SatelliterocketAnimList.Idle;
                            BodyComponent.Enabled = true;
                            mDisplayHPWithAnalyser = true;

                            if (mWolf != null)
                                mWolf.Active = true;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Runs the base dead-state logic first for every step, then overrides the animation.
        /// </summary>
        public override void StateDead(Paris.System.FSM.FSM.StateStep stateStep, float deltaTime)
        {
            base.StateDead(stateStep, deltaTime);
            switch (stateStep)
            {
                case Paris.System.FSM.FSM.StateStep.Constructor:
                    {
                        Animator.CurrentAnimation = (int)SatelliterocketAnimList.Idle;
                        // Jumps to the last Idle frame so the rocket holds its deployed pose while
                        // the explosion plays.
                        Animator.CurrentFrameID = Animator.CurrentAnimationFrameCount - 1;
                        m_fLocalTimer = 1f;
                        break;
                    }
                case Paris.System.FSM.FSM.StateStep.Tick:
                    {
                        if (Animator.CurrentAnimation == (int)SatelliterocketAnimList.Idle)
                        {
                            // Switches once there is no explosion or the explosion is no longer
                            // active.
                            if (mExplosion == null || !mExplosion.Active)
                                Animator.CurrentAnimation = (int)SatelliterocketAnimList.DestroyedIdle;
                        }
                        else if (Animator.CurrentAnimation == (int)SatelliterocketAnimList.DestroyedIdle)
                        {
                            m_fLocalTimer -= deltaTime;
                            if (m_fLocalTimer < 0.0f)
                                Animator.CurrentAnimation = (int)SatelliterocketAnimList.DestroyedIdle;
                        }
                        break;
                    }
            }
        }
    }
}
