/*
 * Marks one stop for an Elevator, which assigns its Level and draws these debug boxes with its
 * own.
 */
using System.ComponentModel;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Graphics;

namespace Paris.Game.Actor.Objects
{
	public class ElevatorFloor : GameObject2d
	{
		public int Level
		{
			get;
			set;
		}

		public override void Init()
		{
			base.Init();
			// Rounds the position to whole pixels, matching the integer points the elevator uses
			// to detect floors.
			Position = ParisMath.ToVector3(ParisMath.ToPoint(Position));
		}

		public void RenderBoxes()
		{
			Renderer r = Renderer.Singleton;

			// Draws a purple 16 by 16 square above and to the left of the floor point, with the
			// level label above it.
			r.DrawBox(new Rectangle((int)Position.X - 16, (int)Position.Y - 16, 16, 16), Color.Purple);

			var pos = Position2D;
			pos.Y -= 20;
			pos.X += 2;
			Renderer.Singleton.DrawText(pos, "Level : " + Level, Color.Yellow);

		}

		public override void RenderEditor()
		{
			base.RenderEditor();

			if (Selected)
			{
				RenderBoxes();
			}
		}

		public override string GetEditorTexture()
		{
			return @"Editor\Objects\Elevator";
		}
	}
}
