/// <summary>
/// This class is an auto generatd serializer for class Charger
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
  /// Charger adds a running rectangle and a start flag in instance mode after the Enemy data. Class
  /// mode adds nothing.
  /// </summary>
  public class ChargerReadWriter : EnemyReadWriter
  {
    #region Classname
    public override string LinkedClass()
    {
      return "Paris.Game.Actor.Charger";
    }
    #endregion
    //---Reader-------------------------------------------------
    public override void Read(BinaryReader reader, ref object obj)
    {
      // A null obj becomes a new Charger before the Enemy fields are read into it.
      if (obj == null) obj = new Charger();
      base.Read(reader, ref obj);
      Charger objToSerialize = (Charger)obj;

      // serialize design version instances
      if (ParisObject.SerializingInstances)
      {
        // Reads 17 bytes: four Int32 values for X, Y, Width, Height, then a 1-byte bool.
        int TempVariable1 = reader.ReadInt32();
        int TempVariable2 = reader.ReadInt32();
        int TempVariable3 = reader.ReadInt32();
        int TempVariable4 = reader.ReadInt32();
        // The Rectangle constructor takes the values in read order. For example, 0, 200, 640, 80
        // gives a 640-by-80 zone at (0, 200).
        objToSerialize.RunningZone = new Rectangle(TempVariable1, TempVariable2, TempVariable3, TempVariable4);
        objToSerialize.StartRunning = reader.ReadBoolean();
      }
      else // serialize design version classes 
      {
      }
    }



    //---Writer-------------------------------------------------
    public override void Write(BinaryWriter writer, object obj)
    {
      base.Write(writer, obj);
      Charger objToSerialize = (Charger)obj;

      // serialize design version instances
      if (ParisObject.SerializingInstances)
      {
        // Must stay in the same order as the reads, with StartRunning last.
        writer.Write(objToSerialize.RunningZone.X);
        writer.Write(objToSerialize.RunningZone.Y);
        writer.Write(objToSerialize.RunningZone.Width);
        writer.Write(objToSerialize.RunningZone.Height);
        writer.Write(objToSerialize.StartRunning);
      }
      else // serialize design version classes 
      {
      }
    }


    //---Dendencies-----------------------------------------------
    public override  List<string> GetDendencies(object obj)
    {
      Charger objToSerialize = (Charger)obj;
      List<string> Dendencies = base.GetDendencies(obj);
      // Appended after the Enemy chain's entries.
      Dendencies.Add("ParisSerializer.ChargerReadWriter");
      Dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\ChargerSerializer.cs");
      return Dendencies;

    }


  }
}
