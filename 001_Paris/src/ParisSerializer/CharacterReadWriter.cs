/// <summary>
/// This class is an auto generatd serializer for class Character
/// </summary>
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Microsoft.Xna.Framework;
using Paris;

using Paris;
using Paris.Game;
using Paris.Game.Actor;
using Paris.Engine.Types;
using Paris.Engine;

using Paris.Game.Data;

namespace ParisSerializer
{
  /// <summary>
  /// Character extends the MKActor reader and carries most of its data in class mode. That data is
  /// two length-prefixed lists (death sounds and loot entries), a palette, flags, hit points and
  /// five resistances. Instance mode adds only a facing flag.
  /// </summary>
  public class CharacterReadWriter : MKActorReadWriter
  {
    #region Classname
    public override string LinkedClass()
    {
      return "Paris.Game.Actor.Character";
    }
    #endregion
    //---Reader-------------------------------------------------
    public override void Read(BinaryReader reader, ref object obj)
    {
      // A null obj becomes a new Character before the MKActor fields are read into it.
      if (obj == null) obj = new Character();
      base.Read(reader, ref obj);
      Character objToSerialize = (Character)obj;

      // serialize design version instances
      if (ParisObject.SerializingInstances)
      {
        objToSerialize.FaceRightOnStart = reader.ReadBoolean();
      }
      else // serialize design version classes 
      {
        // Each list is written as an Int32 count followed by its items. The reader clears the list
        // before refilling it, so an existing Character's entries are replaced rather than
        // extended.
        int Count = reader.ReadInt32();
        objToSerialize.DeathSnd.Clear();
        for (int i = 0; i < Count; i++)
        {
          Paris.Game.Actor.SoundItem TempVariable2 = new Paris.Game.Actor.SoundItem();
          // The sound ID travels as its Int32 value and is cast back to SndID, so renumbering
          // SndID members changes what previously written data decodes to.
          TempVariable2.Snd = (SndID)reader.ReadInt32();
          objToSerialize.DeathSnd.Add(TempVariable2);
        }
        objToSerialize.DefaultPalette = reader.ReadInt32();
        objToSerialize.DisapearOnDeath = reader.ReadBoolean();
        int Count3 = reader.ReadInt32();
        objToSerialize.LootTable.Clear();
        for (int k = 0; k < Count3; k++)
        {
          Paris.Game.Actor.Character.LootTableItem TempVariable4 = new Paris.Game.Actor.Character.LootTableItem();
          // Each loot entry is one byte of Chance, then an Int32 item type. A table of two entries
          // therefore takes 4 + 2 × 5 = 14 bytes, including the count.
          TempVariable4.Chance = reader.ReadByte();
          TempVariable4.ItmType = (ItemType)reader.ReadInt32();
          objToSerialize.LootTable.Add(TempVariable4);
        }
        // The scalar fields follow the two lists in a fixed order, and Write emits them in the
        // same order.
        objToSerialize.MaxHP = reader.ReadInt32();
        objToSerialize.RawResistance = reader.ReadSingle();
        objToSerialize.ResistanceCaustic = reader.ReadSingle();
        objToSerialize.ResistanceCryogenic = reader.ReadSingle();
        objToSerialize.ResistanceElectrical = reader.ReadSingle();
        objToSerialize.ResistanceIncendiary = reader.ReadSingle();
      }
    }



    //---Writer-------------------------------------------------
    public override void Write(BinaryWriter writer, object obj)
    {
      base.Write(writer, obj);
      Character objToSerialize = (Character)obj;

      // serialize design version instances
      if (ParisObject.SerializingInstances)
      {
        writer.Write(objToSerialize.FaceRightOnStart);
      }
      else // serialize design version classes 
      {
        writer.Write(objToSerialize.DeathSnd.Count);
        for (int i = 0; i < objToSerialize.DeathSnd.Count; i++)
        {
          // Only Snd is stored for each sound item. Read rebuilds each item from that value alone.
          writer.Write((int)objToSerialize.DeathSnd[i].Snd);
        }
        writer.Write(objToSerialize.DefaultPalette);
        writer.Write(objToSerialize.DisapearOnDeath);
        writer.Write(objToSerialize.LootTable.Count);
        for (int i = 0; i < objToSerialize.LootTable.Count; i++)
        {
          // Written as Chance then ItmType, matching the byte-then-Int32 reads.
          writer.Write(objToSerialize.LootTable[i].Chance);
          writer.Write((int)objToSerialize.LootTable[i].ItmType);
        }
        writer.Write(objToSerialize.MaxHP);
        writer.Write(objToSerialize.RawResistance);
        writer.Write(objToSerialize.ResistanceCaustic);
        writer.Write(objToSerialize.ResistanceCryogenic);
        writer.Write(objToSerialize.ResistanceElectrical);
        writer.Write(objToSerialize.ResistanceIncendiary);
      }
    }


    //---Dendencies-----------------------------------------------
    public override  List<string> GetDendencies(object obj)
    {
      Character objToSerialize = (Character)obj;
      List<string> Dendencies = base.GetDendencies(obj);
      Dendencies.Add("ParisSerializer.CharacterReadWriter");
      Dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\CharacterSerializer.cs");
      // Besides the reader name and path, this reader lists the SndID type, which its Read and
      // Write cast to and from Int32.
      Dendencies.Add("Paris.Game.Data.SndID");
      return Dendencies;

    }


  }
}
