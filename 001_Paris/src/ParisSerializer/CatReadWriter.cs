/// <summary>
/// This class is an auto generatd serializer for class Cat
/// </summary>
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Paris;

using Paris;
using Paris.Game;
using Paris.Game.Actor;
using Paris.Game.Actor.Objects;
using Paris.Engine.Types;
using Paris.Engine;


namespace ParisSerializer
{
  /// <summary>
  /// Cat, in the Objects namespace, extends the NPC reader and adds no fields in either mode. Its
  /// layout is the NPC layout, and this class contributes the concrete type and its dependency
  /// entries.
  /// </summary>
  public class CatReadWriter : NPCReadWriter
  {
    #region Classname
    public override string LinkedClass()
    {
      return "Paris.Game.Actor.Objects.Cat";
    }
    #endregion
    //---Reader-------------------------------------------------
    public override void Read(BinaryReader reader, ref object obj)
    {
      // A null obj becomes a new Cat before the NPC fields are read into it.
      if (obj == null) obj = new Cat();
      base.Read(reader, ref obj);
      // Throws InvalidCastException if obj is not a Cat.
      Cat objToSerialize = (Cat)obj;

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
      Cat objToSerialize = (Cat)obj;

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
      Cat objToSerialize = (Cat)obj;
      List<string> Dendencies = base.GetDendencies(obj);
      // Appended after the NPC chain's entries.
      Dendencies.Add("ParisSerializer.CatReadWriter");
      Dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\CatSerializer.cs");
      return Dendencies;

    }


  }
}
