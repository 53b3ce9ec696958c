/*
 * Base for knives: subclasses supply constant damage, element, attack-box index and recipe. The
 * getters here derive DPS from damage and SpeedRatio, rank from DPS (cached on the first call),
 * weight from attack-box area, and price from DPS, rank and weight.
 */
using System;
using Paris.AnimationData;
namespace Paris.Game.Data
{
	public abstract class KnifeInfo : ItemInfo
	{
		/// <summary>
		/// Upper DPS bound for each rank index; the last two entries are int.MaxValue, so any
		/// ordinary DPS falls into some rank.
		/// </summary>
		public static readonly int[] DPS_MAX_BY_RANK = new int[]
		{
			1200,
			1400,
			1800,
			2200,
			2400,
			2600,
			3000,
			3400,
			3800,
			2147483647,
			2147483647
		};
		/// <summary>
		/// Ranks.Count means the rank has not been computed yet.
		/// </summary>
		private Ranks mRank = Ranks.Count;
		public abstract int KnifeAnim
		{
			get;
		}
		public virtual bool ResetOnStart
		{
			get
			{
				return false;
			}
		}
		public virtual float RawDamage
		{
			get
			{
				return 0f;
			}
		}
		public virtual float ELMDamage
		{
			get
			{
				return 0f;
			}
		}
		public virtual ElementalType ElmType
		{
			get
			{
				return ElementalType.Count;
			}
		}
		public override float Price
		{
			get
			{
				// Reads ItemInfo's Weight through base, not the attack-box override below; for
				// example, DPS 1200, rank 1 and weight 0.35 give 900 + 35 = 935.
				float num = this.DPS * (this.DPS / 1600f) + (float)((int)this.RequiredRank) * 100f * base.Weight;
				// Floors to a multiple of 25 and subtracts 0.05, so 935 becomes 925 and then
				// 924.95.
				return (float)((int)(num - num % 25f)) - 0.05f;
			}
		}
		public virtual float SpeedRatio
		{
			get;
			set;
		}
		public override int MaximumInventoryQty
		{
			get
			{
				return 1;
			}
		}
		public float DPS
		{
			get
			{
				// Equals (Raw + ELM) × SpeedRatio / 0.3; if SpeedRatio is left at 0, then 0.3 / 0
				// is infinity and DPS comes out 0.
				return (this.RawDamage + this.ELMDamage) * (1f / (0.3f / this.SpeedRatio));
			}
		}
		public override float SellPrice
		{
			get
			{
				// Half of Price, truncated: 924.95 gives 462.
				return (float)((int)(this.Price * 0.5f));
			}
		}
		public override float Weight
		{
			get
			{
				// Scaled against entry 64's box area, so a box with twice that area weighs 0.7.
				int num = KnivesAnimListData.ATTACKBOX_INFO[this.KnifeAnim].Width * KnivesAnimListData.ATTACKBOX_INFO[this.KnifeAnim].Height;
				int num2 = KnivesAnimListData.ATTACKBOX_INFO[64].Width * KnivesAnimListData.ATTACKBOX_INFO[64].Height;
				return 0.35f * (float)num / (float)num2;
			}
		}
		public override Ranks RequiredRank
		{
			get
			{
				// Once computed, the rank is cached, so later changes to SpeedRatio do not change
				// it.
				if (this.mRank != Ranks.Count)
				{
					return this.mRank;
				}
				float dPS = this.DPS;
				this.mRank = Ranks.Recruit;
				// The first cap that DPS is below wins: DPS 1500 fails 1200 and 1400, then passes
				// 1800, giving (Ranks)2.
				for (int i = 0; i < 11; i++)
				{
					if (dPS < (float)KnifeInfo.DPS_MAX_BY_RANK[i])
					{
						this.mRank = (Ranks)i;
						break;
					}
				}
				return this.mRank;
			}
		}
		public virtual SndID Sound
		{
			get
			{
				return SndID.KingKnifeAttack;
			}
		}
	}
}
