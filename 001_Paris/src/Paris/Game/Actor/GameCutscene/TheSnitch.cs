/*
 * Plays the baron's exit and the driver boarding the exosuit. Init loads the baron and the driver
 * from assets. Reset places both and shows them with the exosuit. Then, after WaitForPlayer at
 * 320, the baron leaves and the driver runs, jumps and vanishes as the exosuit powers up.
 */
using Microsoft.Xna.Framework;
using Paris.Game.Data;

namespace Paris.Game.Actor.GameCutscene
{
    public class TheSnitch : Cutscene
    {
        public override void Init()
        {
            base.Init();
            AddCast("baron", @"2d\Animations\GameObjects\NPC\Baron\Baron");
            AddCast("driver", @"2d\Animations\GameObjects\Enemy\ExoPilot\Exopilot");
        }

        public override void Reset()
        {
            Activity.BlockType block = Activity.BlockType.Block;
            Activity.BlockType none = Activity.BlockType.None;

            base.Reset();
            // The driver is hidden once its jump animation 8 ends, just as exosuit animation 1
            // starts. The landing, hatch and activation sounds are cued on exosuit frames 1, 7 and
            // 16. The boss track starts only after WaitForAnimationEnd on the exosuit, right
            // before focus returns to the player.
            Activity[] activities =
            {
                new Teleport("driver", new Vector2(250.0f, 0.0f), false),
                new Teleport("baron", new Vector2(205.0f, 0.0f), true),
                new Animation("baron", 2, none, false),
                new Animation("driver", 0, none, false),
                new Animation("exosuit", 13, none, false),
                new Visibility("baron", true),
                new Visibility("exosuit", true),
                new Visibility("driver", true),
                new WaitForPlayer(320, Vector2.Zero),
                new PlayMusic(),
                new ChangeCameraFocus(ChangeCameraFocus.CameraFocus.Cutscene),
                new Animation("baron", 7, block, false),
                new Flip("baron"),
                new Animation("baron", 1, block, false),
                new PlaySFX(SndID.Teleport_UP, none), 
                new Animation("baron", 3, none, false),
                new Flip("driver"),
                new Move("driver", new Vector2(80, 0), new Vector2(-110, 0), 2, block),
                new PlaySFX(SndID.VK_JumpSenior,none),
                new Animation("driver", 8, block, false),
                new Visibility("driver", false),
                new Animation("exosuit", 1, none, false),
                new WaitForFrame("exosuit", 1),
                new PlaySFX(SndID.VK_LandSenior, none),
                new WaitForFrame("exosuit", 7),
                new PlaySFX(SndID.WardroidHatchClose,none),
                new WaitForFrame("exosuit",16),
                new PlaySFX(SndID.ExosuitActivate, none),
                new WaitForAnimationEnd("exosuit"),
                new PlayMusic("07_Boss", true),
                new ChangeCameraFocus(ChangeCameraFocus.CameraFocus.Player)
            };
            // Unlike ComputerCrash, this list has no BlockForEver at the end.
            SetActivities(activities);
        }
    }
}
