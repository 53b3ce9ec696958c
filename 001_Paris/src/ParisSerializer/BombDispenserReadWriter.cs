/// <summary>
/// This class is an auto generatd serializer for class BombDispenser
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
  /// BombDispenser adds nothing to the Enemy layout in either mode. The stream written for it is
  /// byte-for-byte what EnemyReadWriter writes, and this class supplies the concrete type and its
  /// dependency entries.
  /// </summary>
  public class BombDispenserReadWriter : EnemyReadWriter
  {
    #region Classname
    public override string LinkedClass()
    {
      return "Paris.Game.Actor.BombDispenser";
    }
    #endregion
    //---Reader-------------------------------------------------
    public override void Read(BinaryReader reader, ref object obj)
    {
      // Creating the BombDispenser before base.Read is what makes the Enemy fields land on this
      // concrete type.
      if (obj == null) obj = new BombDispenser();
      base.Read(reader, ref obj);
      // Throws InvalidCastException if obj is some other type.
      BombDispenser objToSerialize = (BombDispenser)obj;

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
      BombDispenser objToSerialize = (BombDispenser)obj;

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
      BombDispenser objToSerialize = (BombDispenser)obj;
      List<string> Dendencies = base.GetDendencies(obj);
      // The reader name and path follow the entries gathered by the Enemy chain.
      Dendencies.Add("ParisSerializer.BombDispenserReadWriter");
      Dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\BombDispenserSerializer.cs");
      return Dendencies;

    }


  }
}
