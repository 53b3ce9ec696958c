/*
 * Scripts the scene where the ark cell powers up and the baron arrives and is shot by the colonel.
 * Init loads all three cast members from animation assets, and Reset builds the step list. The
 * list hides the baron and colonel while placing them, then waits for a trigger and for the player
 * before playing. It ties sounds to animation frames with WaitForFrame.
 */
using Microsoft.Xna.Framework;
using Paris.Game.Data;

namespace Paris.Game.Actor.GameCutscene
{
    public class ComputerCrash : Cutscene
    {
        public override void Init()
        {
            // Unlike BattleForTheArk, no cast member is bound to an existing scene object by Guid.
            // All three are loaded from asset paths.
            base.Init();
            AddCast("arccell", @"2d\Animations\Cutscene\ArcCell\Arccell");
            AddCast("baron", @"2d\Animations\GameObjects\NPC\Baron\Baron");
            AddCast("colonel", @"2d\Animations\GameObjects\NPC\Colonel\Colonel");
        }

        public override void Reset()
        {
            Activity.BlockType none = Activity.BlockType.None;
            Activity.BlockType block = Activity.BlockType.Block;

            base.Reset();
            // Both looped sounds are paired with a later StopSFXLoop. BaronElectrocutedLoop stops
            // at the shot, right after colonel frame 2. ArkCell_IdleLoop stops once the baron's
            // death animation has ended and one more second has passed.
            Activity[] activities =
            {
                new Visibility("baron", false),
                new Visibility("colonel", false),
                new Teleport("baron", new Vector2( 53, 0 ), false),
                new Teleport("arccell", new Vector2( 0, 16 )),

                new Teleport("colonel", new Vector2( -100 , 0 ), true),
                new Visibility("arccell", true),
                new Animation("arccell", 0, block, false), 

                new WaitForTrigger(),
                new WaitForPlayer(-128, Vector2.Zero),
                new PlayMusic(),
                new ChangeCameraFocus(ChangeCameraFocus.CameraFocus.Cutscene),

                new PlaySFX(SndID.DogTankServoGuns, none),
                new Animation("arccell", 9, block, false),

                new PlaySFXLoop(SndID.ArkCell_IdleLoop, 30.0f, none),
                new Animation("arccell", 8, block, false),

                new Wait(2.75f),
  
                new Visibility("baron", true),
                new PlaySFX(SndID.Teleport_DOWN, none),
                new Animation("baron", 3, block, true),

                new Animation("baron", new int[]{ 8, 9 }, none),
                new PlaySFX(SndID.VO_Baron_Laugh, block),
                
                new Animation("baron", new int[]{ 12, 13 }, none),
                new PlaySFXLoop(SndID.BaronElectrocutedLoop, 20, none),
                new Wait(2.0f),

                new Visibility("colonel", true),
                new PlaySFX(SndID.MetalWoofTeleportIn, none),
                new Animation("colonel", new int[]{ 12, 10 }, block),

                new Wait(1.0f),
                new Animation("colonel", 11, none, false),
                new WaitForFrame("colonel", 2),
                new PlaySFX(SndID.Gun_Magnum_Shot, none),
                new StopSFXLoop(SndID.BaronElectrocutedLoop),
                new PlaySFX(SndID.VO_Baron_Death, none),
                new Animation("baron", 11, none, false),

                new WaitForFrame("baron",12),
                new PlaySFX(SndID.FruitBounce, none),

                new WaitForFrame("baron",16),
                new PlaySFX(SndID.FruitBounce, none),

                new WaitForAnimationEnd("baron"),
                new SendDiedMessage<TinyCom>(),

                new Wait(1.0f),
                new StopSFXLoop(SndID.ArkCell_IdleLoop ),
                new PlaySFX(SndID.MetalWoofTeleportOut, none),
                new Animation("colonel", 13, none, false),
                new Animation("arccell", 13, block, false),

                new Wait(0.5f),
                new Animation("arccell", 7, none, false),
                new WaitForFrame("arccell",4),
                new PlaySFX(SndID.DogTankServoGuns, none),

                new WaitForAnimationEnd("arccell"),
                new ChangeCameraFocus(ChangeCameraFocus.CameraFocus.Player),
                new BlockForEver()
            };
            // SendDiedMessage<TinyCom> is sent only after WaitForAnimationEnd on the baron, so the
            // death animation finishes first. The list ends with BlockForEver after focus returns
            // to the player.
            SetActivities(activities);
        }
    }
}
