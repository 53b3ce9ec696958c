/*
 * Plays the scene after the WarDroid boss falls, where three prime soldiers teleport in and blast
 * open a maze wall before the mission completes. Init loads the wall and the three soldiers from
 * asset paths. Reset places the wall visible at its origin and the soldiers hidden beside it, then
 * waits for the boss death and for the player before any soldier appears.
 */
using Microsoft.Xna.Framework;
using Paris.Game.Data;

namespace Paris.Game.Actor.GameCutscene
{
    public class HolyGlades : Cutscene
    {
        public override void Init()
        {
            // All four cast members come from asset paths. prime1 to prime3 use the Electricity,
            // Acid and Fire soldier animations.
            base.Init();
            AddCast("wall", @"2d\Animations\GameObjects\Objects\JungleMaze\Junglemaze");
            AddCast("prime3", @"2d\Animations\GameObjects\Boss\PrimeSoldiers\Fire\Fire");
            AddCast("prime2", @"2d\Animations\GameObjects\Boss\PrimeSoldiers\Acid\Acid");
            AddCast("prime1", @"2d\Animations\GameObjects\Boss\PrimeSoldiers\Electricity\Electricity");
        }

        public override void Reset()
        {
            Activity.BlockType none = Activity.BlockType.None;

            base.Reset();
            // The soldiers appear one second apart, in the order prime2, prime3, prime1. Each is
            // shown just before its teleport sound and arrival animation, and only prime1's
            // arrival is tagged Block.
            Activity[] acts = 
            {
                new Teleport("wall", new Vector2(0, 0)),
                new Visibility("wall", true),
                new Animation("wall", 0, none, false),

                new Teleport("prime1", new Vector2(-24, 0)),
                new Teleport("prime2", new Vector2(-72, 0)),
                new Teleport("prime3", new Vector2(24, 0)),
                new Visibility("prime1", false ),
                new Visibility("prime2", false ),
                new Visibility("prime3", false ),

                new WaitForBossDeath<WarDroid>(),
                new WaitForPlayer(230, Vector2.Zero),
                new PlayMusic(),
                new ChangeCameraFocus(ChangeCameraFocus.CameraFocus.Cutscene),

                new Wait(1),
                new Visibility("prime2", true),
                new PlaySFX( SndID.Teleport_DOWN, none ),
                new Animation("prime2", new int[]{25, 0}, none),
                
                new Wait( 1 ),
                new Visibility("prime3", true),
                new PlaySFX( SndID.Teleport_DOWN, none ),
                new Animation("prime3", new int[]{25, 0}, none),
                
                new Wait(1),
                new Visibility("prime1", true),
                new PlaySFX( SndID.Teleport_DOWN, none ),
                new Animation("prime1", new int[]{25, 0}, Activity.BlockType.Block),

                new Wait( 0.5f ),
                new Animation("prime2", new int[]{ 18, 19 }, none),
                new Animation("prime3", new int[]{ 18, 19 }, none),

                new Animation("prime1", 9, none, false),
                new WaitForFrame("prime1", 5),
                new PlaySFX(SndID.PrimeSoldierPowerWave_Pound, none),
                new PlaySFXLoop(SndID.PrimeSoldierPowerWave_Loop, 20, none),
                new WaitForAnimationEnd("prime1"),
                new Animation("prime1", 10, Activity.BlockType.Block, false),
                new Wait(0.25f),
                new MegaBigExplosion("wall", 3f, BigExplosionFX.Patterns.Pattern1, Paris.Game.Actor.GameCutscene.Cutscene.Activity.BlockType.None),
                new Wait(3.0f),
                new Animation("wall",1, Activity.BlockType.Block, false),
                new StopSFXLoop(SndID.PrimeSoldierPowerWave_Loop),
                new PlaySFX(SndID.PrimeSoldierPowerWave_Tail, none),
                new Animation("prime1",11, Activity.BlockType.Block, false),
                new PlaySFX( SndID.Teleport_UP,none),
                new Animation("prime1", 26, none, false),
                new Animation("prime2", 26, none, false),
                new Animation("prime3", 26, none, false),

                new Wait( 0.5f ),
                new CompleteMission(),

                new ChangeCameraFocus(ChangeCameraFocus.CameraFocus.Player),
                new BlockForEver()
            };
            // PrimeSoldierPowerWave_Loop starts at frame 5 of prime1's animation 9. It is stopped
            // only after the explosion's 3-second wait and the wall's Block-tagged animation 1,
            // after which the tail sound plays. CompleteMission comes after all three soldiers
            // start their leaving animation 26, and BlockForEver is the final step.
            SetActivities(acts);
        }
    }
}
