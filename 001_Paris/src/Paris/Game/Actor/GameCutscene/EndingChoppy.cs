/*
 * Runs the closing credits. Reset queues a fade-in, a WaitForTrigger, "The End" text and a
 * StartCutscene of EndingAlpha. While the state machine is in state 1, Tick scrolls TextLine
 * entries upward, returns those above the zone to a free list and fills pooled lines from
 * CreditsData.TEAM. It calls Trigger once the data and the queue are both exhausted.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics;
using Paris.Engine.Scene;
using Paris.Game.Data;
using Paris.System;
using Paris.Engine;
using Paris.System.Input;
using Paris.Engine.Context;
using Paris.Game.Menu;

namespace Paris.Game.Actor.GameCutscene
{
    public class EndingChoppy : Ending
    {
		/// <summary>
		/// Style indexes COLORS, HEIGHTS and FONTS by its enum value, so the order of Styles must
		/// match the order of every array.
		/// </summary>
		internal class TextLine
		{
			public enum Styles
			{
				Title, Name
			}

			private static readonly Color[]	COLORS = new Color[]	{ Color.White, Color.White };
			private static readonly int[]	HEIGHTS = new int[]		{ 14, 14 };
			private static readonly int[]	FONTS = new int[]		{ (int)FontData.FontType.Game, (int)FontData.FontType.MenuFont};

			public Styles		Style;
			public string		Text;
			public Vector2		Position;

			public void Render()
			{
				Renderer.Singleton.DrawTextAligned(
					FONTS[(int) Style],
					Position,
					Text,
					COLORS[(int)Style],
					Renderer.Alignement.Left
				);
			}
			
			public int Height { get { return HEIGHTS[(int)Style]; } }
		}
	
        public override void Init()
        {
            base.Init();
			var actor = AddTextCast("text");
			actor.Alignment = Renderer.Alignement.Centered;
            actor.Font = FontData.FontType.SharpKnifeIntro;
            actor.Scale = 3f;

			// Integer division: a 270-high zone gives 270 / 14 + 4 = 23 pooled lines, and 14
			// matches both TextLine heights.
			var lines = Zone.Height / 14 + 4;
			mLinePool = new TextLine[lines];
			for (int n = 0; n < lines; n++)
				mLinePool[n] = new TextLine();
        }

		private Queue<TextLine> mLines = new Queue<TextLine>();
		private float mTimer;
		private TextLine[] mLinePool;
		private List<TextLine> mUnusedLines;
		private int mCreditCategory;
		private int mCreditLine;

        public override void Reset()
        {
            base.Reset();
			var alpha = Scene2d.Active.GetGameObjectsOfType<EndingAlpha>().FirstOrDefault();
            var activities = new Cutscene.Activity[]
            {
				new Teleport("text", new Vector2(480 * 0.5f, 250f * 0.5f)),
            	new CameraFade(CameraFade.Types.Out, 0, Cutscene.Activity.BlockType.Block),
				new CameraLock(Zone),
				new CameraTeleport(new Vector2(Zone.Left, Zone.Top)),
				new Wait(0.016f),
				new CameraFade(CameraFade.Types.In, 1f, Cutscene.Activity.BlockType.Block),
				new WaitForTrigger(),
				new Wait(1.5f),
				new Text("text", LocID.CutsceneFinalTheEnd, 15),
				new ActorFade("text", ActorFade.Types.AlphaIn, 1, Activity.BlockType.Block),
				new Wait(3f),
				new ScreenFade(ScreenFade.Types.Out, 3.5f, Activity.BlockType.Block),
				new CameraFade(CameraFade.Types.Out, 2, Cutscene.Activity.BlockType.Block),
                new Wait(5),
				new StartCutscene(alpha),
			};
			mLines.Clear();
			// Every pooled line goes back to the free list, so each replay reuses the same
			// TextLine objects.
			mUnusedLines = mLinePool.ToList();
			mTimer = 0;
			mCreditCategory = 0;
			mCreditLine = 0;
            SetActivities(activities);
        }

		/// <summary>
		/// A line stays visible while its bottom edge, Position.Y + Height, is greater than
		/// Zone.Top + Position.Y. At Zone.Top -135 and Position.Y 0, a 14-high line at Y -150 ends
		/// at -136 and is recycled.
		/// </summary>
		private bool IsLineVisible(TextLine line)
		{
			return line.Position.Y + line.Height > Zone.Top + Position.Y;
		}

		public override void Tick(float deltaTime)
		{
			base.Tick(deltaTime);
			if (!mFSM.IsInState(1))
				return;

			// AHORA SE ACABA CON EL BOTON START
			if (InputManager.Singleton.SomeonePressedStart(false) != ParisInputType.None)
			{
                ContextManager.Singleton.SwitchToContext(typeof(MainMenu).AssemblyQualifiedName, 1f, Color.Black);
			}
			else
			{
                // mTimer is cleared only in Reset, so scrolling starts after 2 s of state-1 ticks
                // and then never pauses.
                mTimer += deltaTime;
                if (mTimer < 2f)
                    return;

                var scroll = 14 * deltaTime;
				foreach (var line in mLines)
					line.Position.Y -= scroll;

				if (mLines.Count > 0)
				{
					var prev = mLines.Peek();
					// Lines enter at the bottom and all scroll at one speed, so only the front of
					// the queue can be off the top; FirstOrDefault gives null on an empty queue,
					// ending the loop.
					while (prev != null && !IsLineVisible(prev))
					{
						mUnusedLines.Add(mLines.Dequeue());
						prev = mLines.FirstOrDefault();
					}
				}

				var last = mLines.LastOrDefault();
				// A line spawns at Zone.Bottom + 1, so a 14-high predecessor must rise past 15
				// units, about 1.07 s at 14 per second, before the next one appears.
				if (last == null || Position.Y + Zone.Bottom - last.Position.Y > last.Height)
				{
					if (mCreditCategory < CreditsData.TEAM.Length)
					{
						var category = CreditsData.TEAM[mCreditCategory];

						var line = mUnusedLines.FirstOrDefault();
						mUnusedLines.RemoveAt(0);
						mLines.Enqueue(line);
						// A category yields its name as a Title line, then one line per Info entry
						// (Title style if that entry's Title flag is set), then a blank line that
						// moves on to the next category. Two Info entries therefore take four
						// spawns.
						if (mCreditLine == 0)
						{
							line.Style = TextLine.Styles.Title;
							line.Text = category.CategoryName;
							mCreditLine++;
						}
						else
						{
							var idx = mCreditLine-1;
							line.Style = TextLine.Styles.Name;
							if (idx < category.Info.Length)
							{
								line.Text = category.Info[idx].Name;
								if (category.Info[idx].Title) line.Style = TextLine.Styles.Title;
								mCreditLine ++;
							}
							else
							{
								line.Text = "";
								mCreditCategory ++;
								mCreditLine = 0;
							}
						}

						line.Position.X = Position.X + Zone.Left + 35;
						line.Position.Y = Position.Y + Zone.Bottom + 1;
					}
					else if (last == null && IsWaitingForTrigger)
					{
						this.Trigger();
					}
				}
			}
		}

		public override void Render()
		{
			base.Render();

			foreach(var line in mLines)
				line.Render();
		}
    }
}
