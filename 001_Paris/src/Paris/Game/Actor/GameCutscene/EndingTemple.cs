/*
 * Plays the temple scene, then starts EndingMandrakes. The arc and arcfx casts come from animation
 * paths and are teleported to the origin, with arcfx hidden, and the camera pans from x -340 to x
 * 300. arcfx is shown only after the shaman's first sequence and hidden again after its animation
 * 3, which is passed Block.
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
    public class EndingTemple : Ending
    {
        public override void Init()
        {
            base.Init();
            AddCast("arcfx", "2d\\Animations\\GameObjects\\Boss\\ViolenceKings\\ArcFX\\Arcfx");
			AddCast("arc", "2d\\Animations\\GameObjects\\Boss\\ViolenceKings\\Arc\\Arc");
			// shaman is bound by Guid, while arc and arcfx are created from paths.
			AddOrUpdateCast("shaman", new Guid("d5198a90-6cfb-46b1-a84f-87b0238a36ba"));
        }

        public override void Reset()
        {
            base.Reset();
			// Looked up when Reset runs; null if the active scene holds no EndingMandrakes.
			var mandrake = Scene2d.Active.GetGameObjectsOfType<EndingMandrakes>().FirstOrDefault();
            var activities = new Cutscene.Activity[]
            {
            	new CameraFade(CameraFade.Types.Out, 0, Activity.BlockType.Block),
				new Teleport("arc", new Vector2(0, 0)),
				new Animation("arc", 3),
                new Teleport("arcfx", new Vector2(0, 0)),
				new Visibility("arcfx",false),
                new CameraLock(Zone),
                new CameraTeleport(new Vector2(-340, -256)),
                new CameraPan(new Vector2(300, -256), new Vector2(18, 0)),
                new CameraFade(CameraFade.Types.In, 1),
#region SHAMANS
                new Wait(2f),
				new Animation("shaman", new[] { 1, 2 }, Activity.BlockType.Block),
				new Animation("arc", 4),
                new Wait(2.0f),
                new Visibility("arcfx",true),
                new Animation("arc",1),
				new Animation("arcfx", new[] { 1, 2}, Activity.BlockType.Block),
				new Wait(1.5f),
                new Animation("shaman", new[] { 3, 0 }),
				new Animation("arc",0),
				new Animation("arcfx", 3, Activity.BlockType.Block),
                new Visibility("arcfx",false),
                new Wait(2.0f),
#endregion
                new CameraFade(CameraFade.Types.Out, 1f, Activity.BlockType.Block),
                new Wait(1),
                new StartCutscene(mandrake),
            };
            SetActivities(activities);
        }
	}
}
