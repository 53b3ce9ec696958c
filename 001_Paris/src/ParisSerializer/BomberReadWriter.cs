/// <summary>
/// This class is an auto generatd serializer for class Bomber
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
  /// Bomber stores no fields of its own in either mode, so its data is exactly the Enemy data. The
  /// reader exists to create a Bomber and to add its dependency entries.
  /// </summary>
  public class BomberReadWriter : EnemyReadWriter
  {
    #region Classname
    public override string LinkedClass()
    {
      return "Paris.Game.Actor.Bomber";
    }
    #endregion
    //---Reader-------------------------------------------------
    public override void Read(BinaryReader reader, ref object obj)
    {
      // A null obj becomes a new Bomber before the base reader fills it.
      if (obj == null) obj = new Bomber();
      base.Read(reader, ref obj);
      // Throws InvalidCastException if obj is not a Bomber.
      Bomber objToSerialize = (Bomber)obj;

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
      Bomber objToSerialize = (Bomber)obj;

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
      Bomber objToSerialize = (Bomber)obj;
      List<string> Dendencies = base.GetDendencies(obj);
      // Appended after the Enemy chain's entries.
      Dendencies.Add("ParisSerializer.BomberReadWriter");
      Dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\BomberSerializer.cs");
      return Dendencies;

    }


  }
}
