/// <summary>
/// This class is an auto generatd serializer for class CapyBara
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
  /// CapyBara adds no fields, and neither does AnimalReadWriter, so its stream layout is the Enemy
  /// layout. This class supplies the concrete type and its dependency entries.
  /// </summary>
  public class CapyBaraReadWriter : AnimalReadWriter
  {
    #region Classname
    public override string LinkedClass()
    {
      return "Paris.Game.Actor.CapyBara";
    }
    #endregion
    //---Reader-------------------------------------------------
    public override void Read(BinaryReader reader, ref object obj)
    {
      // AnimalReadWriter.Read does not create objects, so a null obj becomes a CapyBara here.
      if (obj == null) obj = new CapyBara();
      base.Read(reader, ref obj);
      // Throws InvalidCastException if obj is not a CapyBara.
      CapyBara objToSerialize = (CapyBara)obj;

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
      CapyBara objToSerialize = (CapyBara)obj;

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
      CapyBara objToSerialize = (CapyBara)obj;
      List<string> Dendencies = base.GetDendencies(obj);
      // Appended after the Animal and Enemy entries.
      Dendencies.Add("ParisSerializer.CapyBaraReadWriter");
      Dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\CapyBaraSerializer.cs");
      return Dendencies;

    }


  }
}
