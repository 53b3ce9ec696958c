/// <summary>
/// This class is an auto generatd serializer for class BigExplosionFX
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
  /// Serializer for BigExplosionFX; it derives from GameObject2d rather than Enemy and adds no
  /// fields.
  /// </summary>
  public class BigExplosionFXReadWriter : GameObject2dReadWriter
  {
    #region Classname
    public override string LinkedClass()
    {
      return "Paris.Game.Actor.BigExplosionFX";
    }
    #endregion
    //---Reader-------------------------------------------------
    public override void Read(BinaryReader reader, ref object obj)
    {
      // Creates the effect object when none is given, so GameObject2d's reader fills this type.
      if (obj == null) obj = new BigExplosionFX();
      base.Read(reader, ref obj);
      BigExplosionFX objToSerialize = (BigExplosionFX)obj;

      // serialize design version instances
      if (ParisObject.SerializingInstances)
      {
      }
      else // serialize design version classes 
      {
      }
    }



    //---Writer-------------------------------------------------
    public override void Write(BinaryWriter writer, object obj)
    {
      // Only the GameObject2d fields are written; both branches stay empty.
      base.Write(writer, obj);
      BigExplosionFX objToSerialize = (BigExplosionFX)obj;

      // serialize design version instances
      if (ParisObject.SerializingInstances)
      {
      }
      else // serialize design version classes 
      {
      }
    }


    //---Dendencies-----------------------------------------------
    public override  List<string> GetDendencies(object obj)
    {
      BigExplosionFX objToSerialize = (BigExplosionFX)obj;
      List<string> Dendencies = base.GetDendencies(obj);
      // Appends this writer and file to the GameObject2d list.
      Dendencies.Add("ParisSerializer.BigExplosionFXReadWriter");
      Dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\BigExplosionFXSerializer.cs");
      return Dendencies;

    }


  }
}
