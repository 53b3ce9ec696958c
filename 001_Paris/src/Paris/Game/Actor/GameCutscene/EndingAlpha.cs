/*
 * Plays the last scene of the chain: it pans the camera, plays animation 0 on the "alpha" actor,
 * fades in a centered thanks text, fades screen and camera out, starts music and switches context
 * to MainMenu. EndingChoppy starts it. It is the only ending here that finishes with a context
 * switch instead of a StartCutscene.
 */
using System;
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics;
using Paris.Engine.Scene;
using Paris.Game.Data;
using Paris.System;
using Paris.Engine;
using Paris.System.Input;
using Paris.Game.Menu;
using Paris.Engine.Context;

namespace Paris.Game.Actor.GameCutscene
{
    public class EndingAlpha : Ending
    {
        public override void Init()
        {
            base.Init();
			AddOrUpdateCast("alpha", new Guid("84d9861f-5ebc-421e-8c6e-d7a29fed8717"));
			// The "text" actor set up here is the one the Teleport, Text and ActorFade activities
			// in Reset refer to by name.
			var actor = AddTextCast("text");
            actor.Alignment = Renderer.Alignement.Centered;
            actor.Font = FontData.FontType.SharpKnifeIntro;
            actor.Scale = 2f;
        }

        public override void Reset()
        {
            base.Reset();
            var activities = new Cutscene.Activity[]
            {
            	new CameraFade(CameraFade.Types.Out, 0, Cutscene.Activity.BlockType.Block),
				new CameraLock(Zone),
				new Wait(0.016f),
				new CameraTeleport(new Vector2(Zone.Left, Zone.Top)),
				new CameraPan(new Vector2(0, Zone.Top), new Vector2(14, 0)),
				new CameraFade(CameraFade.Types.In, 1),
				new Wait(3),
				new Animation("alpha", 0, Cutscene.Activity.BlockType.Block),
				new Teleport("text", new Vector2(240, 135)),
				new Text("text",LocID.CutsceneFinalThx,15),
				new ActorFade("text", ActorFade.Types.AlphaIn, 1),
				new Wait(1.5f),
				new ScreenFade(ScreenFade.Types.Out, 3, Cutscene.Activity.BlockType.Block),
				new CameraFade(CameraFade.Types.Out, 3, Cutscene.Activity.BlockType.Block),
				new PlayMusic(),
				new Wait(1.5f),
				new SwitchContext(typeof(MainMenu).AssemblyQualifiedName, 1f),
            };
            SetActivities(activities);
        }
    }
}
