/// <summary>
/// This class is an auto generatd serializer for class BoomerangBilly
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
  /// BoomerangBilly adds one per-instance flag after the Enemy data. Class mode adds nothing, so
  /// class data for it is identical to the Enemy class data.
  /// </summary>
  public class BoomerangBillyReadWriter : EnemyReadWriter
  {
    #region Classname
    public override string LinkedClass()
    {
      return "Paris.Game.Actor.BoomerangBilly";
    }
    #endregion
    //---Reader-------------------------------------------------
    public override void Read(BinaryReader reader, ref object obj)
    {
      // A null obj becomes a new BoomerangBilly before the Enemy fields are read.
      if (obj == null) obj = new BoomerangBilly();
      base.Read(reader, ref obj);
      BoomerangBilly objToSerialize = (BoomerangBilly)obj;

      // serialize design version instances
      if (ParisObject.SerializingInstances)
      {
        // Consumes the single byte that Write stores for LookAt. It is read after all base data,
        // because Write calls base.Write first.
        objToSerialize.LookAt = reader.ReadBoolean();
      }
      else // serialize design version classes 
      {
      }
    }



    //---Writer-------------------------------------------------
    public override void Write(BinaryWriter writer, object obj)
    {
      base.Write(writer, obj);
      BoomerangBilly objToSerialize = (BoomerangBilly)obj;

      // serialize design version instances
      if (ParisObject.SerializingInstances)
      {
        // Must remain the last value written in instance mode, to match where Read expects it.
        writer.Write(objToSerialize.LookAt);
      }
      else // serialize design version classes 
      {
      }
    }


    //---Dendencies-----------------------------------------------
    public override  List<string> GetDendencies(object obj)
    {
      BoomerangBilly objToSerialize = (BoomerangBilly)obj;
      List<string> Dendencies = base.GetDendencies(obj);
      // Appended after the Enemy chain's entries.
      Dendencies.Add("ParisSerializer.BoomerangBillyReadWriter");
      Dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\BoomerangBillySerializer.cs");
      return Dendencies;

    }


  }
}
