/*
 * Scripts the ark cutscene as an ordered list of activities. Init fills the cast: outside editor
 * mode it binds four names to existing scene objects by Guid, and it always loads arc and arccell
 * from animation assets. Reset builds the step list, which stages the cast, waits for the player,
 * then plays the teleports, the cell unplug and the cell insertion. Each cast name Reset uses is
 * one that Init registers.
 */
using System;
using Microsoft.Xna.Framework;
using Paris.Game.Data;
using Paris.Engine.Context;

namespace Paris.Game.Actor.GameCutscene
{
    public class BattleForTheArk : Cutscene
    {
        public override void Init()
        {
            base.Init();
            // In editor mode the Guid bindings are skipped, so receiver and the three primes get
            // no scene object here, while arc and arccell are added either way.
            if (!ContextManager.Singleton.EditorMode)
            {
                AddOrUpdateCast("receiver", new Guid("ebe464a8-bd23-466a-a668-c7307f91cf76"));
                AddOrUpdateCast("prime1", new Guid("d7e5ea85-eafa-48a1-b512-56a93b83d088"));
                AddOrUpdateCast("prime2", new Guid("366c1578-e27d-467b-9687-50aa99ef5b9f"));
                AddOrUpdateCast("prime3", new Guid("fa68867d-83bb-42d4-854e-5671bf6f1814"));
            }

            AddCast("arc", @"2d\Animations\GameObjects\Boss\ViolenceKings\Arc\Arc");
            AddCast("arccell", @"2d\Animations\Cutscene\ArcCell\Arccell");
        }

        public override void Reset()
        {
            // Short aliases for the two block types. Both they and the fully qualified
            // Activity.BlockType.Block appear in the list with the same value.
            Activity.BlockType none = Activity.BlockType.None;
            Activity.BlockType block = Activity.BlockType.Block;
            base.Reset();

            // The first group places, animates and shows the cast before WaitForPlayer at 220.
            // Everything after that is the played scene, which hands camera focus back to the
            // player as its last step. Only a few steps, such as prime1's leaving animation 26 and
            // the receiver's animations 2 to 4, are tagged Block.
            Activity[] activities =
            {
                new Animation("receiver", 0, Activity.BlockType.Block, false),

                new Teleport("prime1", new Vector2(72, 0)),
                new Teleport("prime2", new Vector2(24, -94)),
                new Teleport("prime3", new Vector2(-72, 0), true),

                new Teleport("arc", new Vector2(2, 0)),
                new Teleport("arccell", new Vector2(0, -210)),

                new Animation("arc", 4, none, false),
                new Animation("prime1", 0, none, false),
                new Animation("prime2", 19, none, false),
                new Animation("prime3", 0, none, false),
                new Animation("arccell", 14, none, false),

                new Visibility("prime1", true),
                new Visibility("prime2", true),
                new Visibility("prime3", true),

                new WaitForPlayer(220, Vector2.Zero),
                new PlayMusic(),
                new PlaySFXLoop(SndID.ArkChargeLoop, 20.0f, none),
                new ChangeCameraFocus(ChangeCameraFocus.CameraFocus.Cutscene),
                new Wait(1.75f),
    
                new Animation("prime2", 0, none, false),
                new PlaySFX(SndID.Teleport_UP,none), 
                new Animation("prime3", 26, none, false),
                new Wait(0.75f),

                new PlaySFX(SndID.Teleport_UP,none),
                new Animation("prime2", 26, none, false),
                new Wait(0.75f),

                new Animation("arc", 3, none, false),
                new PlaySFX(SndID.Teleport_UP,none),
                new Animation("prime1", 26, Activity.BlockType.Block, false),

                new StopSFXLoop(SndID.ArkChargeLoop),
                new PlaySFX(SndID.ArkCellUnplug,none),
                new Animation("arccell", 15, none, false),

                new Wait(0.35f),
                new PlaySFX(SndID.MetalWoofTeleportOut, none),
                new Animation("arc", 5, Activity.BlockType.Block, false),

                new PlaySFX(SndID.DogTankServoGuns, none),
                new Animation("receiver", 1, none, false),
                new Wait(0.5f),

                new Fall("arccell", -39f, 5, 5, 5, block), 
                new Visibility("arccell", false),
                new PlaySFX(SndID.ArkCell_Insert, none),
                new Animation("receiver", 2, block, false),

                new PlaySFX(SndID.ElectricAttack, none),
                new Animation("receiver", 3, block, false),
                
                new PlaySFX(SndID.DogTankServoGuns, none),
                new Animation("receiver", 4, block, false),
                new Visibility("arc", false),

                new ChangeCameraFocus(ChangeCameraFocus.CameraFocus.Player),
            };

            // ArkChargeLoop is started just after WaitForPlayer and is ended by the StopSFXLoop
            // placed before the cell unplug. That stop must stay in the list for the loop to end,
            // and base.Reset has already run before the list is handed over here.
            SetActivities(activities);
        }
    }
}
