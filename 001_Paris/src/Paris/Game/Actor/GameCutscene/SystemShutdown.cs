/*
 * Plays the CPU core wall's shutdown. After WaitForPlayer at 128, the wall's animation 1 runs with
 * sounds placed on its frames. Animation 2, a Block-tagged explosion, debris and mission
 * completion follow.
 */
using Microsoft.Xna.Framework;
using Paris.Game.Data;

namespace Paris.Game.Actor.GameCutscene
{
    public class SystemShutdown : Cutscene
    {
        public override void Init()
        {
            base.Init();
            AddCast("wall", @"2d\Animations\GameObjects\Objects\Facility\CpuCoreWall\Cpucorewall");
        }

        public override void Reset()
        {
            Activity.BlockType none = Activity.BlockType.None;

            base.Reset();

            // Sound cues hang on frames of wall animation 1: a bleep at 5, the monitor loop from
            // 28 to 42 with the laugh at 42, and countdown beeps at 84, 93 and 103. Changing that
            // animation's frames or timing moves all of these cues.
            Activity[] acts = 
            {
                new Teleport("wall", new Vector2(0, 0)),
                new Visibility("wall", true),
                new Animation("wall", 0, none, false),

                new WaitForPlayer(128.0f, Vector2.Zero),
                new PlayMusic(),
                new ChangeCameraFocus(ChangeCameraFocus.CameraFocus.Cutscene),
                new Animation("wall", 1, none, false),
                new WaitForFrame("wall", 5),
                new PlaySFX(SndID.RadioMonitor_Bleep, none),
                new WaitForFrame("wall", 28),
                new PlaySFXLoop(SndID.RadioMonitor_Loop, 10.0f, none),
                new WaitForFrame("wall", 42),
                new StopSFXLoop(SndID.RadioMonitor_Loop),
                new PlaySFX(SndID.VO_DrNeil_Laugh02, none),
                new WaitForFrame("wall", 84),
                new PlaySFX(SndID.CountdownBeep, none),
                new WaitForFrame("wall", 93),
                new PlaySFX(SndID.CountdownBeep, none),
                new WaitForFrame("wall", 103),
                new PlaySFX(SndID.CountdownBeep, none),
                new WaitForAnimationEnd("wall"),
                new Animation("wall", 2, none, false),

                new MegaBigExplosion("wall", 14, BigExplosionFX.Patterns.Pattern2, Activity.BlockType.Block),
                new SpawnDebris("wall", DebrisFX.Materials.Glass),
                new SpawnDebris("wall", DebrisFX.Materials.Metal),
                new CompleteMission(),

                new ChangeCameraFocus(ChangeCameraFocus.CameraFocus.Player),
                new BlockForEver()
            };
            // Glass and metal debris are spawned only after the explosion, which is the one
            // Block-tagged step in the list.
            SetActivities(acts);
        }
    }
}
