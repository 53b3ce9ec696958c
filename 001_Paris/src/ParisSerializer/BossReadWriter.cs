/// <summary>
/// This class is an auto generatd serializer for class Boss
/// </summary>
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Paris;

using Paris;
using Paris.Game;
using Paris.Game.Actor;
using Paris.Engine.Types;
using Paris.Engine;

using Microsoft.Xna.Framework;

namespace ParisSerializer
{
  /// <summary>
  /// Boss stores two kinds of data on top of the Enemy fields. Instance mode stores a
  /// length-prefixed list of alternate spots and a bool; class mode stores a fight-zone rectangle
  /// as four ints.
  /// </summary>
  public class BossReadWriter : EnemyReadWriter
  {
    #region Classname
    public override string LinkedClass()
    {
      return "Paris.Game.Actor.Boss";
    }
    #endregion
    //---Reader-------------------------------------------------
    public override void Read(BinaryReader reader, ref object obj)
    {
      // Read does not create a Boss when obj is null. A derived reader such as BigtankReadWriter
      // creates the concrete object first.
      base.Read(reader, ref obj);
      Boss objToSerialize = (Boss)obj;

      // serialize design version instances
      if (ParisObject.SerializingInstances)
      {
        // The count prefix tells the loop how many X/Y pairs follow. A count of 0 leaves the list
        // empty and moves straight to the bool.
        int Count = reader.ReadInt32();
        // Clearing first means that reading into an existing Boss replaces its spots rather than
        // adding to them.
        objToSerialize.AlternateSpots.Clear();
        for (int i = 0; i < Count; i++)
        {
          // Each spot reads as two 4-byte singles, so two spots consume 4 + 2 × 8 = 20 bytes
          // before the 1-byte SkipEnteringAnim.
          Paris.Engine.Types.PropertyVector2 TempVariable2 = new Paris.Engine.Types.PropertyVector2();
          TempVariable2.X = reader.ReadSingle();
          TempVariable2.Y = reader.ReadSingle();
          objToSerialize.AlternateSpots.Add(TempVariable2);
        }
        objToSerialize.SkipEnteringAnim = reader.ReadBoolean();
      }
      else // serialize design version classes 
      {
        // Four 4-byte ints in X, Y, Width, Height order, matching the Write order and the
        // Rectangle constructor's parameter order.
        int X = reader.ReadInt32();
        int Y = reader.ReadInt32();
        int Width = reader.ReadInt32();
        int Height = reader.ReadInt32();
        objToSerialize.FightZone = new Rectangle(X, Y, Width, Height);
      }
    }



    //---Writer-------------------------------------------------
    public override void Write(BinaryWriter writer, object obj)
    {
      base.Write(writer, obj);
      Boss objToSerialize = (Boss)obj;

      // serialize design version instances
      if (ParisObject.SerializingInstances)
      {
        // count the amount of items to save
        writer.Write(objToSerialize.AlternateSpots.Count);
        // Only X and Y of each spot are written. Read rebuilds each spot on a new PropertyVector2
        // from those two values alone.
        for (int i = 0; i < objToSerialize.AlternateSpots.Count; i++)
        {
          writer.Write(objToSerialize.AlternateSpots[i].X);
          writer.Write(objToSerialize.AlternateSpots[i].Y);
        }
        writer.Write(objToSerialize.SkipEnteringAnim);
      }
      else // serialize design version classes 
      {
        writer.Write(objToSerialize.FightZone.X);
        writer.Write(objToSerialize.FightZone.Y);
        writer.Write(objToSerialize.FightZone.Width);
        writer.Write(objToSerialize.FightZone.Height);
      }
    }


    //---Dendencies-----------------------------------------------
    public override  List<string> GetDendencies(object obj)
    {
      Boss objToSerialize = (Boss)obj;
      List<string> Dendencies = base.GetDendencies(obj);
      // For a Boss subclass, these entries sit between the Enemy entries and the subclass's own
      // entries.
      Dendencies.Add("ParisSerializer.BossReadWriter");
      Dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\BossSerializer.cs");
      return Dendencies;

    }


  }
}
