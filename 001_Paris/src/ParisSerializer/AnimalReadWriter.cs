/// <summary>
/// This class is an auto generatd serializer for class Animal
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
  /// Serializer for Animal, which adds no fields of its own; the stream holds only the Enemy
  /// fields.
  /// </summary>
  public class AnimalReadWriter : EnemyReadWriter
  {
    #region Classname
    public override string LinkedClass()
    {
      return "Paris.Game.Actor.Animal";
    }
    #endregion
    //---Reader-------------------------------------------------
    public override void Read(BinaryReader reader, ref object obj)
    {
      // No object is created here when obj is null, so a derived reader such as Boar or CapyBara
      // must supply it first.
      base.Read(reader, ref obj);
      Animal objToSerialize = (Animal)obj;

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
      // Writes nothing beyond the base, keeping the layout identical to Enemy's.
      base.Write(writer, obj);
      Animal objToSerialize = (Animal)obj;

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
      Animal objToSerialize = (Animal)obj;
      List<string> Dendencies = base.GetDendencies(obj);
      // Adds its own writer and source file to the base list.
      Dendencies.Add("ParisSerializer.AnimalReadWriter");
      Dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\AnimalSerializer.cs");
      return Dendencies;

    }


  }
}
