/*
 * Plays the camp scene, then starts the EndingChoppy credits. The camera teleports to x -100 and
 * pans to the zone's left edge. Meanwhile the first group of actors animates and moves, and
 * WaitForCameraPosition holds the second group of animations until the pan arrives.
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
    public class EndingCamp : Ending
    {
		public override void Init()
		{
			base.Init();
			// The names registered here are the keys that the Animation and Move activities in
			// Reset use, so renaming one means renaming its uses there too.
			AddOrUpdateCast("designers", new Guid("190cab57-892a-4766-a239-c11f2537834f"));
			AddOrUpdateCast("cook",		 new Guid("70814fc2-95ab-44e9-af61-a8a2a973b626"));
			AddOrUpdateCast("nurse",	 new Guid("be6011d6-8913-49ab-bc33-98bf6880c83c"));
			AddOrUpdateCast("cat",		 new Guid("f667d43c-12b4-4cbf-ac73-4ce013bfb5b0"));
			AddOrUpdateCast("robot",	 new Guid("a11d7bc3-0a00-4c1a-9fe6-5f117528a001"));
			AddOrUpdateCast("shop",		 new Guid("5a35ff25-81d8-45bb-96d8-9dd0708d8498"));
			AddOrUpdateCast("knife",	 new Guid("0335d706-1f3b-49a2-9df4-209f652ec4c8"));

			AddOrUpdateCast("sister1", new Guid("5ce9f753-3cca-4653-9851-f02dbaec5843"));
			AddOrUpdateCast("sister2", new Guid("2760ba44-570c-465f-acd6-5e9589d9a33a"));
			AddOrUpdateCast("gun",	   new Guid("7d9a40c1-0fa4-4b48-97fd-dba7220ad800"));
			AddOrUpdateCast("dog",	   new Guid("adcd9c3e-f626-451a-bcca-493d3f0cadd9"));
			AddOrUpdateCast("spy",	   new Guid("6565f1ad-1d0c-44b7-8b05-2f3ff2fa3a2a"));

			AddOrUpdateCast("king",	   new Guid("4817cb83-cb94-4e9e-aa27-4556c912b8ae"));
			AddOrUpdateCast("empress", new Guid("b4156356-03c7-445d-b4b0-3a152b0d6be7"));
			AddOrUpdateCast("choppy",  new Guid("b5e72b30-2b6b-43c8-aaf9-b94db1288d2e"));
			AddOrUpdateCast("czar",	   new Guid("32c99ca2-7a5a-4735-b17e-a6b7194feda2"));
			AddOrUpdateCast("frigg",   new Guid("dae1d7f6-e83b-4ab1-9811-abb851d79d4c"));
			AddOrUpdateCast("tuong",   new Guid("647441b8-2209-438c-8799-f2a39598f5e9"));
			AddOrUpdateCast("archangel", new Guid("dbdb5f7e-dc47-406e-8d8e-74124ec6b97a"));
		}

		public override void Reset()
		{
			base.Reset();
			// Looked up on each Reset rather than cached; FirstOrDefault yields null if the active
			// scene holds no EndingChoppy.
			var choppy = Scene2d.Active.GetGameObjectsOfType<EndingChoppy>().FirstOrDefault();
			// Aliases for the block types: blockWait is used only by the opening fade, and inst
			// (None) by every later step that takes a block type.
			var blockWait = Cutscene.Activity.BlockType.Block;
			var inst = Cutscene.Activity.BlockType.None;
			// The king, empress, czar and frigg animations all use 72 and start before the 3 s
			// wait, and their Move steps reuse 72 with (0, -25), while choppy gets the same vector
			// with 0. Every step after the pan is started with inst, so the cat animation and the
			// first group run while the camera is still moving. WaitForCameraPosition keeps the
			// second group back until the camera reaches (Zone.Left, Zone.Top).
			var activities = new Cutscene.Activity[]
			{
				new CameraFade(CameraFade.Types.Out, 0, blockWait),
				new CameraLock(Zone),
				new Wait(0.016f),
				new CameraTeleport(new Vector2(-100, Zone.Top)),
				new CameraPan(new Vector2(Zone.Left, Zone.Top), 10, inst),
				new CameraFade(CameraFade.Types.In, 1f, inst),

				new Animation("king",	 new[] { 72}, inst),
				new Animation("empress", new[] { 72}, inst),
				new Animation("czar",	 new[] { 72}, inst),
				new Animation("frigg",	 new[] { 72}, inst),
				new Wait(3.0f),
				new Move("king",	10, new Vector2(0, -25), 72, inst),
				new Move("empress", 10, new Vector2(0, -25), 72, inst),
				new Move("czar",	10, new Vector2(0, -25), 72, inst),
				new Move("frigg",	10, new Vector2(0, -25), 72, inst),
				new Move("choppy",	10, new Vector2(0, -25),  0, inst),
				new Wait(1.0f),
				new Animation("cat", new[] { 0, 1, 10, 11 }, inst),
				new WaitForCameraPosition(new Vector2(Zone.Left, Zone.Top)),
				new Animation("designers", new[] { 2, 0 }, inst),
				new Animation("nurse", new[] { 2, 0 }, inst),
				new Animation("shop", new[] { 2, 0 }, inst),
				new Animation("knife", new[] { 2, 0 }, inst),
				new Animation("sister1", new[] { 11, 12},inst),
				new Animation("sister2", new[] { 14, 15},inst),
				new Animation("dog", new[] { 1, 3 }, inst),
				new Animation("tuong", new[] { 3, 0 }, inst),
				new Animation("archangel", new[] { 3, 0 }, inst),
				new Wait(2.0f),
				new StartCutscene(choppy),
			};
			SetActivities(activities);
		}
	}
}
