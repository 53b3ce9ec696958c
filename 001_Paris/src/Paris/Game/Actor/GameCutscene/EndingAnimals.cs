/*
 * Plays the animal ending shot inside the inherited camera Zone, then starts the EndingLab
 * cutscene found in the active scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Paris.Game.Data;
using Paris.Engine.Scene;

namespace Paris.Game.Actor.GameCutscene
{
    public class EndingAnimals : Ending
    {
        public override void Init()
        {
            base.Init();

            AddCast("deer", @"2d\Animations\GameObjects\Enemy\Deer\Deer");
            AddOrUpdateCast("rabbit1", new Guid("56e422bd-7251-4c55-868f-19e140d6583b"));
            AddOrUpdateCast("rabbit2", new Guid("6ebb2496-b3eb-48ed-9038-d0c37f03a997"));
        }

        public override void Reset()
        {
            // FirstOrDefault returns null when the scene has no EndingLab, and that null is what
            // StartCutscene receives at the end of the list.
            EndingLab lab = Scene2d.Active.GetGameObjectsOfType<EndingLab>().FirstOrDefault();

            // The camera starts at the zone's top-left corner and pans to 64 units short of its
            // right edge along the top. For example, for a zone at (0, 0) that is 640 wide, pos is
            // (0, 0) and pos2 is (576, 0).
            Vector2 pos = new Vector2(Zone.Left, Zone.Top );
            Vector2 pos2 = new Vector2(Zone.Right-64, Zone.Top);

            List<Activity> acts = new List<Activity>()
            {
                new CameraFade(CameraFade.Types.Out, 0.0f, Activity.BlockType.Block),
        	    new PlayMusic(),
    	        new PlayMusic("09_Farewell_To_The_Kings", true),
        	    new CameraLock(Zone),
                new CameraTeleport(pos),
                new Teleport("deer", new Vector2(58, 0), false),

                new Wait(1.25f),
                new Animation("deer", 2, Activity.BlockType.None, false),
                new CameraFade(CameraFade.Types.In, 1.0f, Activity.BlockType.None),
                new CameraPan(pos2, 30f, Activity.BlockType.None ),

                new Wait(1.25f),
                new Animation("deer", 1, Activity.BlockType.Block, false),
                new Animation("deer", 4, Activity.BlockType.Block, false),
                new Animation("deer", 5, Activity.BlockType.Block, false),
                new Flip("deer"),
                new Move("deer", new Vector2(450, 0), new Vector2(160, 0), 3, Activity.BlockType.None),
                new Wait(0.25f),
 
                new Animation("rabbit1", 1, Activity.BlockType.None, false ),
                new Animation("rabbit2", 1, Activity.BlockType.None, false ),
                new Wait(2.5f),

                new CameraFade(CameraFade.Types.Out, 1.0f, Activity.BlockType.Block),
       	        new Wait(1.0f),
        	    new StartCutscene( lab ),
            };

            // With no current camera, a near-zero Wait is inserted at index 0, so the instant
            // fade-out is no longer the first step.
            if (Scene2d.Active.CurrentCamera == null)
                acts.Insert(0, new Wait(0.00001f));

            // Here SetActivities runs before base.Reset, the reverse of BattleForTheArk and the
            // other cutscenes that call base.Reset first.
            SetActivities(acts.ToArray());

            base.Reset();
        }
    }
}
