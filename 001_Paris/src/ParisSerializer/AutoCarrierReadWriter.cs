/// <summary>
/// This class is an auto generatd serializer for class AutoCarrier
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
  /// Handles AutoCarrier by reusing HopperReadWriter entirely. Neither mode adds fields, so its
  /// stream layout is exactly the Hopper layout. This class contributes the concrete type, the
  /// linked name and its dependency entries.
  /// </summary>
  public class AutoCarrierReadWriter : HopperReadWriter
  {
    #region Classname
    /// <summary>
    /// Returns the namespace-qualified name of the type this reader-writer handles.
    /// </summary>
    public override string LinkedClass()
    {
      return "Paris.Game.Actor.AutoCarrier";
    }
    #endregion
    //---Reader-------------------------------------------------
    public override void Read(BinaryReader reader, ref object obj)
    {
      // Creating the AutoCarrier here, before base.Read, makes the base reader fill an AutoCarrier
      // rather than a parent type.
      if (obj == null) obj = new AutoCarrier();
      base.Read(reader, ref obj);
      // The cast throws InvalidCastException if obj was created as some other type.
      AutoCarrier objToSerialize = (AutoCarrier)obj;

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
      AutoCarrier objToSerialize = (AutoCarrier)obj;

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
      AutoCarrier objToSerialize = (AutoCarrier)obj;
      List<string> Dendencies = base.GetDendencies(obj);
      // Appended after the Hopper chain's entries, so the last two entries in the list name this
      // class.
      Dendencies.Add("ParisSerializer.AutoCarrierReadWriter");
      Dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\AutoCarrierSerializer.cs");
      return Dendencies;

    }


  }
}
