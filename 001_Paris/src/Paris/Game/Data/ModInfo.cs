/*
 * Base class for craftable mods. Subclasses supply the rank and effect arrays, and this class
 * derives weight, buy and sell price from RequiredRank and marks Plus variants in the name.
 */
using System;
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data
{
	public abstract class ModInfo : ItemInfo
	{
		protected static ModFX[] msEmpty = new ModFX[0];

		public virtual ModFX[] Skills { get { return msEmpty; } }
		public virtual ModFX[] SideEffects { get { return msEmpty; } }
		public override float Weight { get { return ((2.5f) - (((int)RequiredRank + 1) * 0.1f)); } }
		public override float Price
		{
			get
			{
				float p = ((int)RequiredRank + 1) * (100 + ((int)RequiredRank * 25));
				// For rank value 0, p = 1 × 100 = 100, so Price is 99.95 and SellPrice is
				// (int)49.975 = 49.
				return (int)(p - (p %25)) - 0.05f;
			}
		}
		public override float SellPrice { get { return (int)(Price * 0.5f); } }
		public override string Name
		{
			get
			{
				string s = base.Name;
				// The check uses the runtime class name, so any subclass whose name contains Plus
				// gets the suffix.
				if (GetType().Name.Contains("Plus"))
					s = s + "+";
				return s;
			}
		}
	}
}
