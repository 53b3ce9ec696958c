/// <summary>
/// This class is an auto generatd serializer for class Bat
/// </summary>
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Paris;

using Paris;
using Paris.Game;
using Paris.Game.Actor;
using Paris.Engine.Types;
using Paris.Engine;


namespace ParisSerializer
{
  /// <summary>
  /// Bat data follows the Enemy data in the stream. Which Bat fields appear depends on
  /// ParisObject.SerializingInstances: instance mode stores three per-placement values, and class
  /// mode stores one.
  /// </summary>
  public class BatReadWriter : EnemyReadWriter
  {
    #region Classname
    public override string LinkedClass()
    {
      return "Paris.Game.Actor.Bat";
    }
    #endregion
    //---Reader-------------------------------------------------
    public override void Read(BinaryReader reader, ref object obj)
    {
      // A null obj is replaced by a new Bat before base.Read, so the Enemy fields are read into
      // it.
      if (obj == null) obj = new Bat();
      base.Read(reader, ref obj);
      Bat objToSerialize = (Bat)obj;

      // serialize design version instances
      if (ParisObject.SerializingInstances)
      {
        // Instance mode reads 9 bytes after the base data: two 4-byte singles, then a 1-byte bool,
        // in the order Write emits them. Swapping any two lines here or in Write misaligns every
        // read that follows.
        objToSerialize.FlyDistance = reader.ReadSingle();
        objToSerialize.Radius = reader.ReadSingle();
        objToSerialize.StartGoingUpward = reader.ReadBoolean();
      }
      else // serialize design version classes 
      {
        // Class mode reads only one 4-byte single, which must match the single value written in
        // Write's class branch.
        objToSerialize.DisapearDistance = reader.ReadSingle();
      }
    }



    //---Writer-------------------------------------------------
    public override void Write(BinaryWriter writer, object obj)
    {
      base.Write(writer, obj);
      Bat objToSerialize = (Bat)obj;

      // serialize design version instances
      if (ParisObject.SerializingInstances)
      {
        writer.Write(objToSerialize.FlyDistance);
        writer.Write(objToSerialize.Radius);
        writer.Write(objToSerialize.StartGoingUpward);
      }
      else // serialize design version classes 
      {
        writer.Write(objToSerialize.DisapearDistance);
      }
    }


    //---Dendencies-----------------------------------------------
    public override  List<string> GetDendencies(object obj)
    {
      Bat objToSerialize = (Bat)obj;
      List<string> Dendencies = base.GetDendencies(obj);
      // Added after the Enemy chain's entries.
      Dendencies.Add("ParisSerializer.BatReadWriter");
      Dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\BatSerializer.cs");
      return Dendencies;

    }


  }
}
