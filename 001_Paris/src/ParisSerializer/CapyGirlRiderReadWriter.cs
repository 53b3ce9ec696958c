/// <summary>
/// This class is an auto generatd serializer for class CapyGirlRider
/// </summary>
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Paris;

using Paris;
using Paris.Game;
using Paris.Game.Actor;
using Paris.Engine.Types;
using Paris.Engine;

using Microsoft.Xna.Framework;

namespace ParisSerializer
{
  /// <summary>
  /// CapyGirlRider adds one per-instance value, a patrol rectangle, after the Enemy data. Class
  /// mode adds nothing.
  /// </summary>
  public class CapyGirlRiderReadWriter : EnemyReadWriter
  {
    #region Classname
    public override string LinkedClass()
    {
      return "Paris.Game.Actor.CapyGirlRider";
    }
    #endregion
    //---Reader-------------------------------------------------
    public override void Read(BinaryReader reader, ref object obj)
    {
      // A null obj becomes a new CapyGirlRider before the Enemy fields are read.
      if (obj == null) obj = new CapyGirlRider();
      base.Read(reader, ref obj);
      CapyGirlRider objToSerialize = (CapyGirlRider)obj;

      // serialize design version instances
      if (ParisObject.SerializingInstances)
      {
        // The four ints are read in X, Y, Width, Height order and passed to the Rectangle
        // constructor in that order. For example, 100, 40, 300, 60 rebuilds a 300-by-60 zone at
        // (100, 40).
        int TempVariable1 = reader.ReadInt32();
        int TempVariable2 = reader.ReadInt32();
        int TempVariable3 = reader.ReadInt32();
        int TempVariable4 = reader.ReadInt32();
        objToSerialize.PatrolZone = new Rectangle(TempVariable1, TempVariable2, TempVariable3, TempVariable4);
      }
      else // serialize design version classes 
      {
      }
    }



    //---Writer-------------------------------------------------
    public override void Write(BinaryWriter writer, object obj)
    {
      base.Write(writer, obj);
      CapyGirlRider objToSerialize = (CapyGirlRider)obj;

      // serialize design version instances
      if (ParisObject.SerializingInstances)
      {
        // The write order must stay X, Y, Width, Height to match the reads. The rectangle takes 16
        // bytes after the base data.
        writer.Write(objToSerialize.PatrolZone.X);
        writer.Write(objToSerialize.PatrolZone.Y);
        writer.Write(objToSerialize.PatrolZone.Width);
        writer.Write(objToSerialize.PatrolZone.Height);
      }
      else // serialize design version classes 
      {
      }
    }


    //---Dendencies-----------------------------------------------
    public override  List<string> GetDendencies(object obj)
    {
      CapyGirlRider objToSerialize = (CapyGirlRider)obj;
      List<string> Dendencies = base.GetDendencies(obj);
      // Appended after the Enemy chain's entries.
      Dendencies.Add("ParisSerializer.CapyGirlRiderReadWriter");
      Dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\CapyGirlRiderSerializer.cs");
      return Dendencies;

    }


  }
}
