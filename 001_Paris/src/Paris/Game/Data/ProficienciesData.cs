/*
 * Holds the localisation ids and numeric value of each of the twelve proficiencies and decides
 * whether a proficiency counts as unlocked. GetInfo and GetValue are extension methods that index
 * the table by the ProficiencyType ordinal, so the table order must match that enum.
 * IsProficiencyUnlocked reads the player's saved lock state. While that state is Locked, it
 * compares one saved stat per proficiency against a fixed threshold.
 */
using Paris.Game.Actor;
using Paris.Engine.Save;
using Paris.Engine;

namespace Paris.Game.Data
{
  public static class ProficienciesData
  {
    /// <summary>
    /// Name, Description and Condition are localisation ids. Value is a plain number: it is
    /// negative for SpeedLoading and WeightLifting and 0 for SelectiveFire.
    /// </summary>
    public struct ProficiencyInfo
    {
      public ProficiencyInfo( LocID i_name, LocID i_desc, LocID i_condition, float i_value )
      {
        this.Name = i_name;
        this.Description = i_desc;
        this.Value = i_value;
        this.Condition = i_condition;
      }

      public LocID Name;
      public LocID Description;
      public LocID Condition;
      public float Value;
    }

    /// <summary>
    /// Entry order is the lookup order: entry n is returned for the ProficiencyType whose value is
    /// n.
    /// </summary>
    static readonly ProficiencyInfo[] PROFICIENCIES_INFO = new ProficiencyInfo[]
    { new ProficiencyInfo( LocID.profNameBruteForce     , LocID.profDescBruteForce     , LocID.profCondBruteForce     , 0.05f ),
      new ProficiencyInfo( LocID.profNameChemistry      , LocID.profDescChemistry      , LocID.profCondChemistry      , 0.1f ),
      new ProficiencyInfo( LocID.profNameCQC            , LocID.profDescCQC            , LocID.profCondCQC            , 0.2f ),
      new ProficiencyInfo( LocID.profNameElementalCQC   , LocID.profDescElementalCQC   , LocID.profCondElementalCQC   , 0.2f ),
      new ProficiencyInfo( LocID.profNameGunFu          , LocID.profDescGunFu          , LocID.profCondGunFu          , 0.05f ),
      new ProficiencyInfo( LocID.profNameMedicine       , LocID.profDescMedicine       , LocID.profCondMedicine       , 1.0f ),
      new ProficiencyInfo( LocID.profNameSelectiveFire  , LocID.profDescSelectiveFire  , LocID.profCondSelectiveFire  , 0.0f ),
      new ProficiencyInfo( LocID.profNameSniping        , LocID.profDescSniping        , LocID.profCondSniping        , 1.0f ),
      new ProficiencyInfo( LocID.profNameSpeedLoading   , LocID.profDescSpeedLoading   , LocID.profCondSpeedLoading   , -0.2f ),
      new ProficiencyInfo( LocID.profNameTriggerMastery , LocID.profDescTriggerMastery , LocID.profCondTriggerMastery , 1.0f ),
      new ProficiencyInfo( LocID.profNameWeightLifting  , LocID.profDescWeightLifting  , LocID.profCondWeightLifting  , -3 ),
      new ProficiencyInfo( LocID.profNameStorage        , LocID.profDescStorage        , LocID.profCondStorage        , +5 ),
    };

    public static ProficiencyInfo GetInfo( this ProficiencyType proficiency )
    {
      int index = (int)proficiency;
      // 12 is the number of table entries; any other index, including a negative one from the
      // cast, yields a default ProficiencyInfo whose Value is 0.
      if( index >= 0 && index < 12 )
        return PROFICIENCIES_INFO[(int)proficiency];
      else
        return new ProficiencyInfo();
    }

    public static float GetValue( this ProficiencyType proficiency )
    {
      int index = (int)proficiency;
      // Out-of-range types give 0 directly; in range, the value comes from the same table entry
      // that GetInfo returns.
      if( index >= 0 && index < 12 )
      {
        ProficiencyInfo info = GetInfo( proficiency );
        return info.Value;
      }
      else
        return 0;
    }

    public static LockState IsProficiencyUnlocked( Player i_player, ProficiencyType i_proficiency )
    {
      // Only a saved Locked state triggers the stat checks; any other saved state is returned
      // unchanged.
      if( i_player.CurrentSave.ProficiencyLockState[(int)i_proficiency] == LockState.Locked )
      {
        switch( i_proficiency )
        {
          case ProficiencyType.BruteForce:
            // Example: BruteForce counts as unlocked once CountNoMeleeRounds reaches 10, so a
            // value of 9 returns Locked and 10 returns Unlocked. Every case follows this pattern
            // with its own stat and threshold.
            if( i_player.CurrentSave.Stats[(int)GameStatsID.CountNoMeleeRounds].GetValue() >= 10 )
              return LockState.Unlocked;
            break;

          case ProficiencyType.Chemistry:
            if( i_player.CurrentSave.Stats[(int)GameStatsID.CountDeathBarrels].GetValue() >= 30 )
              return LockState.Unlocked;
            break;

          case ProficiencyType.CQC:
            if( i_player.CurrentSave.Stats[(int)GameStatsID.CountMissRounds].GetValue() >= 50 )
              return LockState.Unlocked;
            break;

          case ProficiencyType.ElementalCQC:
            if( i_player.CurrentSave.Stats[(int)GameStatsID.CountCQCProjKilled].GetValue() >= 20 )
              return LockState.Unlocked;
            break;

          case ProficiencyType.GunFu:
            if( i_player.CurrentSave.Stats[(int)GameStatsID.SameBarMelee].GetValue() >= 15 )
              return LockState.Unlocked;
            break;

          case ProficiencyType.Medicine:
            if( i_player.CurrentSave.Stats[(int)GameStatsID.RefillShield].GetValue() >= 20 )
              return LockState.Unlocked;
            break;

          case ProficiencyType.SelectiveFire:
            if( i_player.CurrentSave.Stats[(int)GameStatsID.ColorMatch].GetValue() >= 25 )
              return LockState.Unlocked;
            break;

          case ProficiencyType.Sniping:
            if( i_player.CurrentSave.Stats[(int)GameStatsID.HeadShot].GetValue() >= 20 )
              return LockState.Unlocked;
            break;

          case ProficiencyType.Speedloading:
            if( i_player.CurrentSave.Stats[(int)GameStatsID.SameBarReload].GetValue() >= 20 )
              return LockState.Unlocked;
            break;

          case ProficiencyType.TriggerMastery:
            if( i_player.CurrentSave.Stats[(int)GameStatsID.OverKill].GetValue() >= 20 )
              return LockState.Unlocked;
            break;

          case ProficiencyType.WeightLifting:
            if( i_player.CurrentSave.Stats[(int)GameStatsID.DefuseKills].GetValue() >= 20 )
              return LockState.Unlocked;
            break;

          case ProficiencyType.Storage:
            if( i_player.CurrentSave.Stats[(int)GameStatsID.Stashes].GetValue() >= 30 )
              return LockState.Unlocked;
            break;

          // A type with no case here keeps whatever lock state the save holds.
          default:
            break;
        }
      }

      // Reached when the saved state was not Locked or the threshold was not met. The method never
      // writes an unlock back into the save, so the check repeats on every call.
      return i_player.CurrentSave.ProficiencyLockState[(int)i_proficiency];
    }
  }
}
