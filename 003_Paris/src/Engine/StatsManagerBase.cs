/*
 * Keeps a list of stat descriptors and turns it into per-player stat lists, then increments,
 * saves, loads and merges those lists by position. The constructor registers StatsData.STAT_INFO
 * and records the instance as the shared one. A stat's position in m_statInfo is the i_statID used
 * against a player save's Stats list. Save and Load use the same order: first the count, then each
 * stat in sequence.
 */
using System;
using System.Collections.Generic;
using Paris.Engine.Save;
using Paris.Engine.System;

namespace Paris.Engine
{
    public class StatsManagerBase
  {
    private static StatsManager ms_singleton;
    private List<StatInfo> m_statInfo = new List<StatInfo>();

    public StatsManagerBase()
    {
      // The as cast yields null unless this object is a StatsManager, so only that subtype becomes
      // the shared instance; constructing a plain base instance resets it to null.
      StatsManagerBase.ms_singleton = this as StatsManager;
      this.AddStats(StatsData.STAT_INFO);
    }

    public static StatsManager Singleton
    {
      get
      {
        // Constructing a StatsManager is enough here, because its base constructor stores the
        // instance, so the result of new is not kept.
        if (StatsManagerBase.ms_singleton == null)
          new StatsManager();
        return StatsManagerBase.ms_singleton;
      }
    }

    public void AddStats(StatInfo[] i_newStats)
    {
      foreach (StatInfo statInfo in i_newStats)
        this.m_statInfo.Add(statInfo);
    }

    public List<Stat> GenerateStatList()
    {
      List<Stat> stat_list = new List<Stat>();
      foreach (StatInfo statInfo in this.m_statInfo)
      {
        // Only Int and Float entries produce a Stat, in registration order; an entry of any other
        // type adds nothing and shifts every later index down by one.
        if (statInfo.SType == StatType.Int)
          stat_list.Add((Stat) new StatInt(statInfo.ID));
        else if (statInfo.SType == StatType.Float)
          stat_list.Add((Stat) new StatFloat(statInfo.ID));
      }
      return stat_list;
    }

    public virtual void Init()
    {
    }

    public virtual void Store()
    {
    }

    public void IncrementStat(int i_playerID, int i_statID, float i_fIncrement)
    {
      foreach (PlayerInfo player in PlayerManager.Singleton.Players)
      {
        if (player.PlayerID == i_playerID)
          this.IncrementStat(player.Save, i_statID, i_fIncrement);
      }
    }

    /// <summary>
    /// Returns the updated value, or 0 when no save is attached; i_statID must be a valid index
    /// into the save's Stats list.
    /// </summary>
    public float IncrementStat(PlayerSave i_playerSave, int i_statID, float i_fIncrement)
    {
      if (i_playerSave == null)
        return 0.0f;
      i_playerSave.Stats[i_statID].Increment(i_fIncrement);
      return i_playerSave.Stats[i_statID].GetValue();
    }

    public void IncrementStatAll(int i_statID, float i_fIncrement)
    {
      foreach (PlayerInfo player in PlayerManager.Singleton.Players)
      {
        if (player.Save != null)
          player.Save.Stats[i_statID].Increment(i_fIncrement);
      }
    }

    public virtual void Save(List<Stat> i_stat, global::System.IO.BinaryWriter i_writer)
    {
      i_writer.Write(i_stat.Count);
      foreach (Stat stat in i_stat)
        stat.Save(i_writer);
    }

    /// <summary>
    /// Combines a second copy of a player's stats into i_stat, stat by stat.
    /// </summary>
    public void Merge(List<Stat> i_otherStat, List<Stat> i_stat)
    {
      // Stats are paired by position and the loop stops at the shorter list, so extra entries on
      // either side are left untouched.
      for (int index = 0; index < i_otherStat.Count && index < i_stat.Count; ++index)
        i_stat[index].Merge(i_otherStat[index]);
    }

    public virtual void Load(List<Stat> i_stat, global::System.IO.BinaryReader i_reader)
    {
      // Only the first i_stat.Count stored stats are read; for any later index nothing is consumed
      // from the reader.
      int num = i_reader.ReadInt32();
      for (int index = 0; index < num; ++index)
      {
        if (index < i_stat.Count)
          i_stat[index].Load(i_reader);
      }
    }
  }
}
