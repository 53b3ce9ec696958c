/*
 * Radio operator NPC whose visibility depends on network availability and Steam game ownership
 * rather than save progress, with its own entry animation for the menu state.
 */
using Paris.Engine.Steam;
using Paris.Engine.System;
using Paris.Engine.System.Networking;
using Paris.System.FSM;

namespace Paris.Game.Actor
{
    internal class RadioOperator : NPC
    {

        protected override bool HasRequirementsToBeShown()
        {
            // Marks visibility as settled, so NPC.Tick does not repeat this check every frame.
            m_bPlayerWasLoadedToSetVisibility = true;
            return NetworkManagerBase.Singleton.CanConnect && SteamWorks.Singleton.OwnsGame;
        }

        public override void StateMenu(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateMenu(stateStep, deltaTime);
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // After the base callback runs, entering Menu plays animation 4.
                    Animator.CurrentAnimation = 4;
                    break;

                case FSM.StateStep.Tick:
                    if (Animator.Finished && Animator.CurrentAnimation == 4)
                        Animator.CurrentAnimation = 1;
                    break;
            }
        }
    }
}
