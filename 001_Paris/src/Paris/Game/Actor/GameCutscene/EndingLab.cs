/*
 * Plays the lab scene, then starts EndingTemple. The three prime actors are placed at x 330, shown
 * and moved with velocity (-120, 0) one second apart, and prime3's move is passed Block. The
 * hidden mandrakes2 then replaces mandrakes and plays animation 32. WaitForFrame starts the wall
 * animations at its frame 2 and the primes' next animations at its frame 4.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics;
using Paris.Engine.Scene;
using Paris.Game.Data;
using Paris.System;
using Paris.Engine;
using Paris.System.Input;

namespace Paris.Game.Actor.GameCutscene
{
    public class EndingLab : Ending
    {
        public override void Init()
        {
            base.Init();
			// These names are the keys used by the Teleport, Visibility, Move, Animation and
			// WaitForFrame activities in Reset, so each rename must be made in both places.
			AddOrUpdateCast("prime1", new Guid("5da0b535-8a14-49f7-bc2f-e4cb0457b23f"));
			AddOrUpdateCast("prime2", new Guid("78422a22-a470-4815-91ac-52654be05eec"));
			AddOrUpdateCast("prime3", new Guid("abe43251-35c8-4801-9689-d855d80dcc32"));
			AddOrUpdateCast("wall1",  new Guid("04b3c29b-535f-4d11-8200-d367594d5963"));
			AddOrUpdateCast("wall2",  new Guid("30b04816-6c3e-411c-adff-29c4c402a013"));
			AddOrUpdateCast("wall3",  new Guid("3446ad86-1ae9-4eef-ac8e-39ab49622d50"));
			AddOrUpdateCast("wall4",  new Guid("14d055e4-1161-4bf8-8e39-4be88fc9d5b1"));
			AddOrUpdateCast("mandrakes",  new Guid("6b5f6619-c269-4635-bce0-6fbb8c1918d3"));
			AddOrUpdateCast("mandrakes2", new Guid("d895de0e-55da-429e-a0d4-c139274e86bd"));
		}

        public override void Reset()
        {
            base.Reset();
			// Found when Reset runs; FirstOrDefault gives null if the active scene holds no
			// EndingTemple.
			var temple = Scene2d.Active.GetGameObjectsOfType<EndingTemple>().FirstOrDefault();
            // mandrakes2 is hidden first, so only mandrakes shows until the two are swapped back
            // to back later in the list. The camera starts at x -142 and pans to the zone's left
            // edge before the fade-in, which is passed Block.
            var activities = new Cutscene.Activity[]
            {
            	new CameraFade(CameraFade.Types.Out, 0, Activity.BlockType.Block),
				new Visibility("mandrakes2",false),
                new CameraLock(Zone),
                new CameraTeleport(new Vector2(-142, Zone.Top)),
                new CameraPan(new Vector2(Zone.Left, Zone.Top), new Vector2(-18, 0)),
                new CameraFade(CameraFade.Types.In, 1, Activity.BlockType.Block),

                new Wait(1.5f),
#region SHOOT PLASTICO
                new Teleport("prime1", new Vector2(330, -1), false),
				new Visibility("prime1",true),
                new Move("prime1", new Vector2(-48, -1), new Vector2(-120, 0), 22, 22, 23),

                new Wait(1.0f),
				
                new Teleport("prime2", new Vector2(330, -1), false),
				new Visibility("prime2",true),
                new Move("prime2", new Vector2(48, -1), new Vector2(-120, 0), 26, 26, 25),
                
				new Wait(1.0f),
                
				new Teleport("prime3", new Vector2(330, -1), false),
				new Visibility("prime3",true),
                new Move("prime3", new Vector2(144, -1), new Vector2(-120, 0), 19, 19, 20, Activity.BlockType.Block),

                new Wait(1.75f),
				new Visibility("mandrakes",false),
				new Visibility("mandrakes2",true),
				new Animation("mandrakes2",32),
				new WaitForFrame("mandrakes2",2),
                new Animation("wall1",1),
				new Animation("wall2",1),
				new Animation("wall3",1),
				new Animation("wall4",1),
				new WaitForFrame("mandrakes2",4),
                new Animation("prime1", 21),
				new Animation("prime2", 24),
				new Animation("prime3", 18),

                new Wait(5.5f),
#endregion
                new CameraFade(CameraFade.Types.Out, 1f, Activity.BlockType.Block),
                new Wait(1),
                new StartCutscene(temple),
            };
            SetActivities(activities);
        }
	}
}
