using Microsoft.Xna.Framework;
using Paris.Engine.Context;
using Paris.Engine.Graphics.Animations;

namespace Paris.AnimationData
{
	/// <summary>
	/// The attack box of each knife animation (indexed by KnivesAnimList), taken from the knives
	/// animation set: the first frame of each animation that has one.
	/// </summary>
	public static class KnivesAnimListData
	{
		public const string KNIVES_ANIM = "2d\\Animations\\GameObjects\\Knives\\Knives";

		static Rectangle[] ms_attackBoxInfo = null;

		public static Rectangle[] ATTACKBOX_INFO
		{
			get
			{
				if (ms_attackBoxInfo == null)
				{
					AnimatedObject2dData data = ContextManager.Singleton.LoadContent<AnimatedObject2dData>(KNIVES_ANIM, true);
					Rectangle[] boxes = new Rectangle[data.AnimationList.Count];
					for (int i = 0; i < boxes.Length; i++)
					{
						foreach (AnimatedObject2dData.Frame frame in data.AnimationList[i].frame)
						{
							if (frame.AttackBox.Width > 0 && frame.AttackBox.Height > 0)
							{
								boxes[i] = frame.AttackBox;
								break;
							}
						}
					}
					ms_attackBoxInfo = boxes;
				}
				return ms_attackBoxInfo;
			}
		}
	}
}
