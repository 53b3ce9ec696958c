/*
 * Plays the end of the violence kings fight. Init binds arc to an existing scene object by Guid,
 * with no editor mode check, and loads the three prime soldiers from assets. Reset turns
 * StartActive off and builds a list that drops the soldiers in and has the arc leave.
 */
using System;
using Microsoft.Xna.Framework;
using Paris.Game.Data;

namespace Paris.Game.Actor.GameCutscene
{
    public class KingsOfViolence : Cutscene
    {
        public override void Init()
        {
            base.Init();
            AddOrUpdateCast("arc", new Guid("68ee031d-5caf-4b6e-ace3-366a2e7dd2ea"));

            AddCast("prime3", @"2d\Animations\GameObjects\Boss\PrimeSoldiers\Fire\Fire");
            AddCast("prime2", @"2d\Animations\GameObjects\Boss\PrimeSoldiers\Acid\Acid");
            AddCast("prime1", @"2d\Animations\GameObjects\Boss\PrimeSoldiers\Electricity\Electricity");
        }

        public override void Reset()
        {
            // StartActive is cleared before base.Reset, so it is already false when the base reset
            // runs.
            this.StartActive = false;

            Activity.BlockType none = Activity.BlockType.None;
            Activity.BlockType block = Activity.BlockType.Block;

            base.Reset();

            // Each soldier starts one screen height off in negative y, at minus
            // Constants.GAME_SCREENSIZE.Y, and Fall brings it down. prime2 and prime3 fall to 0
            // without blocking, while prime1 falls to -94 tagged Block.
            // SendDiedMessage<ViolenceKing> is listed twice before the first fall.
            Activity[] acts = 
            {
                new PlayMusic(),

                new Visibility("prime1", false),
                new Visibility("prime2", false),
                new Visibility("prime3", false),

                new Teleport("prime1", new Vector2(0, -Constants.GAME_SCREENSIZE.Y)),
                new Teleport("prime2", new Vector2(-46, -Constants.GAME_SCREENSIZE.Y)),
                new Teleport("prime3", new Vector2(46, -Constants.GAME_SCREENSIZE.Y)),

                new Flip("prime2"),

                new ChangeCameraFocus(ChangeCameraFocus.CameraFocus.Cutscene),
                new Wait(2),

                new SendDiedMessage<ViolenceKing>(),
                new SendDiedMessage<ViolenceKing>(),
                
                new Visibility("prime2", true),
                new Fall("prime2", 0.0f, 6, 7, 0, none),
                new Wait( 0.75f ),

                new Fall("prime3", 0.0f, 6, 7, 0, none),
                new Visibility("prime3", true),
                new Wait( 0.75f ),

                new Fall("prime1", -94.0f, 6, 7, 0, block),
                new Visibility("prime1", true),
                new Wait(1.0f),

                new PlaySFX( SndID.Teleport_UP,none),
                new Animation("prime1", 26, none, false),
                new Animation("prime2", 26, none, false),
                new Animation("prime3", 26, none, false),

                new WaitForFrame("prime3", 9 ),

                new PlaySFX(SndID.MetalWoofTeleportOut, none),
                new Animation("arc", 5, Activity.BlockType.Block, false),
                new Wait(1.0f),

                new ChangeCameraFocus(ChangeCameraFocus.CameraFocus.Player),
            };
            SetActivities(acts);
        }
    }
}
