/*
 * Plays the mandrakes scene, then starts EndingResistance. Two mandrake casts from one animation
 * path are placed at x 128 and 164, and the camera pans from the zone's left edge to its right
 * edge. After the mandrakes' animation sequences, mega and the three follow actors are all moved
 * with the same two vectors.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics;
using Paris.Engine.Scene;
using Paris.Game.Data;
using Paris.System;
using Paris.Engine;

namespace Paris.Game.Actor.GameCutscene
{
    public class EndingMandrakes : Ending
    {
        public override void Init()
        {
            base.Init();
            // Both casts load the same animation file and are told apart only by name.
            AddCast("mandrake1", "2d\\Animations\\Cutscene\\Ending\\Ending");
            AddCast("mandrake2", "2d\\Animations\\Cutscene\\Ending\\Ending");
			AddOrUpdateCast("follow1", new Guid("4dddadb1-797a-47f5-a042-0146164ed779"));
			AddOrUpdateCast("follow2", new Guid("3f030461-6e7a-4a06-acf4-cc7f24259875"));
			AddOrUpdateCast("follow3", new Guid("f42f04f3-c633-4fd7-90e3-db3b205ef475"));
			AddOrUpdateCast("mega", new Guid("01a38fb4-0da8-471c-85b1-7d97da756b6c"));
        }

        /// <summary>
        /// Unlike the other endings in this document, this Reset sets its activities before calling
        /// base.Reset, and its opening fade passes no block type.
        /// </summary>
        public override void Reset()
        {
            // Looked up at each Reset; null if the active scene has no EndingResistance.
            var resistance = Scene2d.Active.GetGameObjectsOfType<EndingResistance>().FirstOrDefault();
            var start = new Vector2(Zone.Left, Zone.Top);
            var end = new Vector2(Zone.Right, Zone.Top);
            var activities = new Cutscene.Activity[] 
            {
                new CameraFade(CameraFade.Types.Out, 0),
                new Teleport("mandrake2", new Vector2(128, 0)),
                new Animation("mandrake2", 29),
                new Teleport("mandrake1", new Vector2(164, 0)),
                new Animation("mandrake1", 29),
                new Animation("mega", 0),
                new CameraLock(Zone),
                new CameraTeleport(start),
                new CameraPan(end, new Vector2(18, 0)),
                new CameraFade(CameraFade.Types.In, 1),
#region MANDRAKES
                new Wait(0.75f),
                new Animation("mandrake1", new[] { 27, 8, 31 }),
                new Wait(2.0f),
                new Animation("mandrake2", new[] { 27, 8, 10 }),
                new Wait(0.25f),
                new Move("mega", new Vector2(-32, 0), new Vector2(-55, 0), 2, 2, 2),
                new Move("follow1", new Vector2(-32, 0), new Vector2(-55, 0), 30),
                new Move("follow2", new Vector2(-32, 0), new Vector2(-55, 0), 30),
                new Move("follow3", new Vector2(-32, 0), new Vector2(-55, 0), 30),
                new Wait(4.5f),
#endregion
                new CameraFade(CameraFade.Types.Out, 1f, Cutscene.Activity.BlockType.Block),
                new Wait(1),
                new StartCutscene(resistance),
            };
            SetActivities(activities);
            base.Reset();
        }
    }
}
