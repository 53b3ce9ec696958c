/*
 * Bridges to the ending scene: it waits for the local host player's radio cutscene to end, fades
 * out at once, and switches context to the Ending scene.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Paris.Game.Data;
using Paris.Engine;
using Paris.System.Input;
using Paris.Engine.Context;
using Paris.Engine.Scene;
using Paris.Game.HUD;
using Paris.Game.Actor.Objects;

namespace Paris.Game.Actor.GameCutscene
{
    public class PreEnding : Cutscene
    {
        /// <summary>
        /// This step is done once the HUD captured in Start stops reporting IsWatchingCutscene. If
        /// there is no local host player, or that player has no PersonalHUD, mHud stays null and
        /// the step finishes immediately.
        /// </summary>
        internal class WaitForRadioCutsceneEnd : Activity
        {
            private MKHud mHud;

            public WaitForRadioCutsceneEnd()
                : base("", BlockType.Block)
            {
            }

            public override void Start(ICast anim)
            {
                base.Start(anim);

                Player player = PlayerSpawner.Singleton.Players.FirstOrDefault(p => p.IsLocalHost);

                if (player != null && player.PersonalHUD != null)
                    mHud = player.PersonalHUD;
            }

            public override bool IsDone
            {
                get
                {
                    return (mHud == null || !mHud.IsWatchingCutscene());
                }
            }
        }

        public override void Reset()
        {
            List<Activity> acts = new List<Activity>()
            {
                new WaitForRadioCutsceneEnd(),    
                new CameraFade(CameraFade.Types.Out, 0.0f, Activity.BlockType.Block),
                new SwitchContext(@"2d\Level\Scene2d\Ending", 0.01f),
            };

            // Inserts the same near-zero Wait as EndingAnimals when the scene has no current
            // camera. base.Reset again runs after SetActivities.
            if (Scene2d.Active.CurrentCamera == null)
                acts.Insert(0, new Wait(0.00001f));

            SetActivities(acts.ToArray());
            base.Reset();
        }
    }
}
