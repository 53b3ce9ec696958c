/// <summary>
/// This class is an auto generatd serializer for class Boar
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
  /// Boar adds no fields, and AnimalReadWriter adds none either, so a Boar's stream is exactly the
  /// Enemy layout. This reader mainly supplies the concrete type.
  /// </summary>
  public class BoarReadWriter : AnimalReadWriter
  {
    #region Classname
    public override string LinkedClass()
    {
      return "Paris.Game.Actor.Boar";
    }
    #endregion
    //---Reader-------------------------------------------------
    public override void Read(BinaryReader reader, ref object obj)
    {
      // AnimalReadWriter.Read has no null check of its own, so this is where a null obj becomes a
      // Boar.
      if (obj == null) obj = new Boar();
      base.Read(reader, ref obj);
      // Throws InvalidCastException if the object passed in is not a Boar.
      Boar objToSerialize = (Boar)obj;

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
      base.Write(writer, obj);
      Boar objToSerialize = (Boar)obj;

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
      Boar objToSerialize = (Boar)obj;
      List<string> Dendencies = base.GetDendencies(obj);
      // Appended after the Animal entries, which themselves follow the Enemy entries.
      Dendencies.Add("ParisSerializer.BoarReadWriter");
      Dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\BoarSerializer.cs");
      return Dendencies;

    }


  }
}
