/*
 * Mutable struct holding one compendium entry: HP, elemental strength and weakness, localized name
 * and description, drop item types, a tracked stat and an animation number.
 */
using Paris;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Paris.Game;
using Paris.Game.System;

namespace Paris.Game.Data
{
 public struct CompendiumInfo
 {
  public int HP;
  public ElementalType Strength;
  public ElementalType Weakness;
  public LocID Name;
  public LocID Description;
  public ItemType[] Drops;
  public GameStatsID Stat;
  public int Anim;

  public CompendiumInfo(LocID i_name, LocID i_desc, int i_hp, ElementalType i_strength, ElementalType i_weakness, ItemType[] i_drops, GameStatsID i_stat, int i_anim)
  {
   HP = i_hp;
   Strength = i_strength;
   Weakness = i_weakness;
   Name = i_name;
   Description = i_desc;
   // Stores the caller's array reference, so later changes to that array show through Drops.
   Drops = i_drops;
   Stat = i_stat;
   Anim = i_anim;
  }
 }
}
