/*
 * Plays the resistance scene, then starts EndingCamp. The camera starts at (-240, -382) and pans
 * straight down by 144 units to (-240, -238), then waits 3 s. The sister1 and anvil animations
 * alternate, with anvil's first sequence passed Block. Each remaining resistance actor is then
 * started on a single animation, all before one 4 s wait.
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
    public class EndingResistance : Ending
    {
        public override void Init()
        {
            base.Init();
            // EndingCamp also uses the names sister1 and sister2, registered there with different
            // Guids.
            AddOrUpdateCast("sister1", new Guid("3219332b-e8a9-4a31-9ad8-3b3a33a0baba"));
            AddOrUpdateCast("sister2", new Guid("c4b3f4e3-632c-43ea-a56f-8405b375a036"));
            AddOrUpdateCast("anvil", new Guid("63c1f2f9-354c-4750-b059-b0fea503876c"));
			// The key "suplier" must match, character for character, the name used by its
			// Animation activity in Reset.
			AddOrUpdateCast("suplier", new Guid("0a88bd8d-cb59-488e-a93b-1ef42d20d812"));
            AddOrUpdateCast("scientist", new Guid("62dd5d5a-b3ea-4839-88ad-0aa8baebcc47"));
			AddOrUpdateCast("pendleton", new Guid("65200de0-1758-4b5b-ad40-e61f169ee5de"));
			AddOrUpdateCast("miner", new Guid("306af1c2-0797-4496-ab3b-c461d29fa611"));
			AddOrUpdateCast("decipherer", new Guid("3a069752-ccaa-4da1-a68f-4806522419ba"));
			AddOrUpdateCast("malehostage", new Guid("8cfc84e7-6098-4b70-bf7f-093e2d5c7592"));
			AddOrUpdateCast("femalehostage", new Guid("1583026b-500f-4376-a577-4c75c7c597a0"));
			AddOrUpdateCast("scott", new Guid("523cdee3-36e4-4a9e-b102-d9d223b00325"));
			AddOrUpdateCast("biologist", new Guid("fd56a19a-2bcb-4685-8ea8-ada678b73202"));
			AddOrUpdateCast("ryan", new Guid("3b609bfd-00a1-4f0f-b604-c88383c27bc2"));
			AddOrUpdateCast("conzell", new Guid("1931174d-1438-4974-bffd-0c25f60bd9c0"));
		}

        public override void Reset()
        {
            base.Reset();
			// Found when Reset runs; FirstOrDefault gives null if the scene holds no EndingCamp.
			var camp = Scene2d.Active.GetGameObjectsOfType<EndingCamp>().FirstOrDefault();
            // sister1 changes animation around the blocking anvil sequence: {12, 13} before it,
            // {11, 13} after it, and 11 alone once sister2 and anvil have moved on.
            var activities = new Cutscene.Activity[]
            {
            	new CameraFade(CameraFade.Types.Out, 0, Activity.BlockType.Block),
                new CameraLock(Zone),
                new CameraTeleport(new Vector2(-240, -382)),
                new CameraPan(new Vector2(-240, -238), new Vector2(0, 18)),
                new CameraFade(CameraFade.Types.In, 1, Activity.BlockType.Block),
                new Wait(3.0f),
#region THE smiths
                new Animation("sister1",new[] {12,13}),
                new Animation("anvil", new[] { 2, 3 } , Activity.BlockType.Block),
                new Animation("sister1", new[] { 11, 13 }),
                new Wait(1.0f),
                new Animation("sister2", 14),
				new Animation("anvil",1),
				new Wait(2.0f),
                new Animation("sister1", 11),
                new Animation("suplier", 16),
                new Animation("scientist", 3),
                new Animation("pendleton", 3),
                new Animation("miner", 1),
                new Animation("decipherer", 3),
                new Animation("malehostage", 3),
                new Animation("femalehostage", 3),
                new Animation("scott", 3),
                new Animation("biologist", 1),
                new Animation("ryan", 3),
                new Animation("conzell", 3),
                new Wait(4.0f),
#endregion
                new CameraFade(CameraFade.Types.Out, 1, Activity.BlockType.Block),
                new Wait(1),
                new StartCutscene(camp),
			};
            SetActivities(activities);
        }
    }
}
