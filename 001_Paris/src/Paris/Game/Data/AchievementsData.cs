/*
 * Defines the achievement table and the helpers that turn a SaveGame into progress counts.
 * ACHIEVEMENTINFO pairs each achievement's localized name and description with an icon key, an ID
 * string, points, a target count and the GameStatsID to track. The progression methods read the
 * SaveGame passed in, along with static tables such as FOODIE_SKILLS, MissionData.MISSION_INFO and
 * ItemData, and return an integer to compare against a requirement. None of them writes to the
 * save.
 */
using Paris.Game;
using System.Linq;
using Paris;

namespace Paris.Game.Data
{
 public class AchievementsData
 {
  /// <summary>
  /// Constructor order is name, description, icon, ID, points, requirement, stat, so the third
  /// argument (e.g. "BaronBashing") becomes m_sIcon and the fourth ("ACH_BARON_BASHING") becomes
  /// m_sID. Entries passing GameStatsID.Count have no single tracked stat. Several requirements
  /// equal a helper's ceiling: Craftsmanship 400 = 300 + 100, Decorator 40 = 20 + 20, Foodie 14 =
  /// FOODIE_SKILLS length, and Liberator 6 = the six BackersSaved slots checked.
  /// </summary>
  public static AchievementInfo[] ACHIEVEMENTINFO = new AchievementInfo[]
  {
   new AchievementInfo(LocID.achNameBaronBashing, LocID.achDescBaronBashing, "BaronBashing", "ACH_BARON_BASHING", 50, 1, GameStatsID.Count),
   new AchievementInfo(LocID.achNameBlastfighter, LocID.achDescBlastfighter, "Blastfighter", "ACH_BLASTFIGHTER", 50, 1, GameStatsID.Count),
   new AchievementInfo(LocID.achNameColdHearted, LocID.achDescColdHearted, "ColdHearted", "ACH_COLDHEARTED", 50, 1, GameStatsID.Count),
   new AchievementInfo(LocID.achNameDenied, LocID.achDescDenied, "Denied", "ACH_DENIED", 50, 1, GameStatsID.Count),
   new AchievementInfo(LocID.achNameExecutioner, LocID.achDescExecutioner, "Executioner", "ACH_EXECUTIONER", 50, 1000, GameStatsID.EnemyKills),
   new AchievementInfo(LocID.achNameFavorite, LocID.achDescFavorite, "Favorite", "ACH_FAVORITE", 50, 1, GameStatsID.Count),
   new AchievementInfo(LocID.achNameGrimReaper, LocID.achDescGrimReaper, "GrimReaper", "ACH_GRIM_REAPER", 50, 10000, GameStatsID.EnemyKills),
   new AchievementInfo(LocID.achNameHoarder, LocID.achDescHoarder, "Hoarder", "ACH_HOARDER", 50, 2000, GameStatsID.MaterialsPickedUp),
   new AchievementInfo(LocID.achNameIsThatAKnife, LocID.achDescIsThatAKnife, "IsThatAKnife", "ACH_IS_THAT_A_KNIFE", 50, 1, GameStatsID.Count),
   new AchievementInfo(LocID.achNameJackOfAllTrades, LocID.achDescJackOfAllTrades, "JackOfAllTrades", "ACH_JACK_OF_ALL_TRADES", 50, 1, GameStatsID.Count),
   new AchievementInfo(LocID.achNameKickstarterContributor, LocID.achDescKickstarterContributor, "KickstarterContributor", "ACH_KICKSTARTER_CONTRIBUTOR", 50, 1, GameStatsID.Count),
   new AchievementInfo(LocID.achNameLiberator, LocID.achDescLiberator, "Liberator", "ACH_LIBERATOR", 50, 6, GameStatsID.Count),
   new AchievementInfo(LocID.achNameMedic, LocID.achDescMedic, "Medic", "ACH_MEDIC", 50, 10, GameStatsID.ReviveFriend),
   new AchievementInfo(LocID.achNameMillionaire, LocID.achDescMillionaire, "Millionaire", "ACH_MILLIONAIRE", 50, 1000000, GameStatsID.MoneyCollected),
   new AchievementInfo(LocID.achNamePoacher, LocID.achDescPoacher, "Poacher", "ACH_POACHER", 50, 250, GameStatsID.AnimalKills),
   new AchievementInfo(LocID.achNameUntouchable, LocID.achDescUntouchable, "Untouchable", "ACH_UNTOUCHABLE", 50, 1, GameStatsID.Count),
   new AchievementInfo(LocID.achNameCoronation, LocID.achDescCoronation, "Coronation", "ACH_CORONATION", 50, 1, GameStatsID.Count),
   new AchievementInfo(LocID.achNameCraftsmanship, LocID.achDescCraftsmanship, "Craftsmanship", "ACH_CRAFTSMANSHIP", 50, 400, GameStatsID.Count),
   new AchievementInfo(LocID.achNameFoodie, LocID.achDescFoodie, "Foodie", "ACH_FOODIE", 50, 14, GameStatsID.Count),
   new AchievementInfo(LocID.achNameMajorPain, LocID.achDescMajorPain, "MajorPain", "ACH_MAJORPAIN", 50, 1, GameStatsID.Count),
   new AchievementInfo(LocID.achNamePistolPro, LocID.achDescPistolPro, "PistolPro", "ACH_PISTOLPRO", 50, 1, GameStatsID.Count),
   new AchievementInfo(LocID.achNameSpeedRunner, LocID.achDescSpeedRunner, "Speedrunner", "ACH_SPEEDRUNNER", 50, 1, GameStatsID.Count),
   new AchievementInfo(LocID.achNameBionicMerc, LocID.achDescBionicMerc, "TheBionicMerc", "ACH_BIONICMERC", 50, 1, GameStatsID.Count),
   new AchievementInfo(LocID.achNameDecorator, LocID.achDescDecorator, "Decorator", "ACH_DECORATOR", 50, 40, GameStatsID.Count),
   new AchievementInfo(LocID.achNameWorldHero, LocID.achDescWorldHero, "WorldHero", "ACH_WORLDHERO", 50, 1, GameStatsID.Count),
   new AchievementInfo(LocID.achNameFiveStarGeneral, LocID.achDescFiveStarGeneral, "5StarGeneral", "ACH_FIVESTARGENERAL", 50, 1, GameStatsID.Count)
  };

  /// <summary>
  /// Holds fourteen ModFX values, which is the most GetFoodieProgression can return, so adding or
  /// removing one changes that maximum. A value listed twice would be counted twice.
  /// </summary>
  public static ModFX[] FOODIE_SKILLS = new ModFX[]
  {
   ModFX.Grind,ModFX.Butcher,ModFX.Garnish,ModFX.Mince,ModFX.Mix,ModFX.Whip,ModFX.Degrease,ModFX.Cauldron,
   ModFX.AlDente,ModFX.Sift,ModFX.Sterilize,ModFX.Coating,ModFX.Refresh,ModFX.LukeWarm
  };

  /// <summary>
  /// Holder with public fields filled by its constructor; m_iRequirement is the target count and
  /// m_statToTrack the stat measured against it.
  /// </summary>
  public class AchievementInfo
  {
   public LocID m_name;
   public LocID m_description;
   public string m_sID;
   public string m_sIcon;
   public int m_iPoints;
   public int m_iRequirement;
   public GameStatsID m_statToTrack;

   public AchievementInfo(LocID i_name, LocID i_description,
    string i_sIcon, string i_sID, int i_iPoints, int i_requirements, GameStatsID i_statToTrack)
   {
    m_name = i_name;
    m_description = i_description;
    m_sIcon = i_sIcon;
    m_iPoints = i_iPoints;
    m_sID = i_sID;
    m_statToTrack = i_statToTrack;
    m_iRequirement = i_requirements;
   }
  }

  /// <summary>
  /// Adds liberation, clamped to 0–100, to the summed creation stats, clamped to 0–300, so the
  /// result is at most 400. Example: VKLiberation 120 becomes 100, and ArmorCreation 280 plus six
  /// gun stats of 1 each gives 286, for a result of 386.
  /// </summary>
  public static int GetCraftsmanshipProgression(SaveGame i_save)
  {
   int liberationProgression = (int)ParisMath.Clamp(i_save.Stats[(int)GameStatsID.VKLiberation].GetValue(), 0, 100);
   int creationProgression = (int)i_save.Stats[(int)GameStatsID.ArmorCreation].GetValue();
   creationProgression += (int)i_save.Stats[(int)GameStatsID.KickstarterGun].GetValue();
   creationProgression += (int)i_save.Stats[(int)GameStatsID.GhostGun].GetValue();
   creationProgression += (int)i_save.Stats[(int)GameStatsID.MacGun].GetValue();
   creationProgression += (int)i_save.Stats[(int)GameStatsID.NeilGun].GetValue();
   creationProgression += (int)i_save.Stats[(int)GameStatsID.SheGun].GetValue();
   creationProgression += (int)i_save.Stats[(int)GameStatsID.VKGun].GetValue();
   // The cap applies to the total, not to each stat, so one stat alone can fill all 300.
   creationProgression = ParisMath.Clamp(creationProgression,0,300);
   return creationProgression + liberationProgression;
  }

  /// <summary>
  /// Each source is capped at 20, so the result is at most 40, the Decorator requirement; 35
  /// banners and 5 ornaments crafted give 20 + 5 = 25.
  /// </summary>
  public static int GetDecoratorProgression(SaveGame i_save)
  {
   int furnitureProgression = (int)ParisMath.Clamp(i_save.Stats[(int)GameStatsID.BannersCrafted].GetValue(), 0, 20);
   int artifactProgression = (int)ParisMath.Clamp(i_save.Stats[(int)GameStatsID.OrnamentsCrafted].GetValue(), 0, 20);

   return artifactProgression + furnitureProgression;
  }

  public static int GetFoodieProgression(SaveGame i_save)
  {
   int count = 0;
   for(int i = 0; i < FOODIE_SKILLS.Length; ++i)
   {
    // AppliedModFX is indexed by the ModFX enum value, so it must be longer than the largest
    // listed value.
    if(i_save.AppliedModFX[(int)FOODIE_SKILLS[i]])
     count++;
   }
   return count;
  }

  public static int GetMajorPainProgression(SaveGame i_save)
  {
   int count = 0;
   // Only row 6 of CompletedWithoutFirstAid is read, and every true entry in it counts; a null row
   // would throw here.
   for(int i = 0; i < i_save.CompletedWithoutFirstAid[6].Length; ++i)
   {
    if(i_save.CompletedWithoutFirstAid[6][i])
     count++;
   }
   return count;
  }

  /// <summary>
  /// Counts ranks whose last entry in CompletedWithBolt45 is true; null or empty
  /// rows count as zero.
  /// </summary>
  public static int GetPistolProProgression(SaveGame i_save)
  {
   int count = 0;
   for(int i = 0; i < (int)Ranks.Count; ++i)
   {
    // The && chain short-circuits, so the null and length checks run before the last element is
    // indexed, and a missing or empty row is skipped instead of throwing.
    if(i_save.CompletedWithBolt45[i] != null && i_save.CompletedWithBolt45[i].Length > 0 &&
     i_save.CompletedWithBolt45[i][i_save.CompletedWithBolt45[i].Length-1])
     count++;
   }
   return count;
  }

  /// <summary>
  /// Counts missions in ranks with a non-null MISSION_INFO row that were completed at least once
  /// and whose BestTime is above zero and strictly under TimeToBeat. Example: with TimeToBeat 120,
  /// a BestTime of 119 counts, while 120 or 0 does not.
  /// </summary>
  public static int GetSpeedRunnerProgression(SaveGame i_save)
  {
   int count = 0;
   for(int i = 0; i < (int)Ranks.Count; ++i)
   {
    if(MissionData.MISSION_INFO[i] != null)
    {
     // MissionCompletionCount[i] and BestTime[i] are read within MISSION_INFO[i]'s bounds, so each
     // needs at least that many entries.
     for(int j = 0; j < MissionData.MISSION_INFO[i].Length; ++j)
     {
      if(i_save.MissionCompletionCount[i][j] > 0)
      {
       if(i_save.BestTime[i][j] > 0 && i_save.BestTime[i][j] < MissionData.MISSION_INFO[i][j].TimeToBeat)
        count++;
      }
     }
    }
   }
   return count;
  }

  /// <summary>
  /// Counts the ModInfo values in ItemData.ItemInfos, without looking at any save.
  /// </summary>
  public static int GetBionicMercCount()
  {
   return ItemData.ItemInfos.Values.Where(x => x is ModInfo).Count();
  }

  public static int GetBionicMercProgression(SaveGame i_save)
  {
   int count = 0;
   for(int i = 0; i < (int)ItemType.Count; ++i)
   {
    // The is test is false for a null info, so item types without an entry are skipped;
    // CraftedItems is indexed by the ItemType value.
    if(ItemData.GetItemInfo((ItemType)i) is ModInfo && i_save.CraftedItems[i])
     count++;
   }
   return count;
  }

  public static int GetLiberatorProgression(SaveGame i_save)
  {
   int count = 0;
   // Checks only the first six BackersSaved slots and ignores any later ones.
   for(int i = 0; i < 6; ++i)
   {
    if(i_save.BackersSaved[i])
     count++;
   }
   return count;
  }
 }
}
