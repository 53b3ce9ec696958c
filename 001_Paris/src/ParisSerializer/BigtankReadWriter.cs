/// <summary>
/// This class is an auto generatd serializer for class Bigtank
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
  /// Bigtank sits three levels deep (Bigtank, Boss, Enemy), and each level writes its base first.
  /// Its stream therefore holds the Enemy data, then the Boss data, then its own. Only class mode
  /// adds fields at this level.
  /// </summary>
  public class BigtankReadWriter : BossReadWriter
  {
    #region Classname
    public override string LinkedClass()
    {
      return "Paris.Game.Actor.Bigtank";
    }
    #endregion
    //---Reader-------------------------------------------------
    public override void Read(BinaryReader reader, ref object obj)
    {
      // Creating the Bigtank here also satisfies BossReadWriter.Read, which casts obj without
      // creating one.
      if (obj == null) obj = new Bigtank();
      base.Read(reader, ref obj);
      Bigtank objToSerialize = (Bigtank)obj;

      // serialize design version instances
      if (ParisObject.SerializingInstances)
      {
      }
      else // serialize design version classes 
      {
        // Class mode reads 12 bytes: a 4-byte single, then two 4-byte ints, mirroring Write.
        objToSerialize.BigGunDamage = reader.ReadSingle();
        objToSerialize.PuffDmgElm = reader.ReadInt32();
        objToSerialize.PuffDmgRaw = reader.ReadInt32();
      }
    }



    //---Writer-------------------------------------------------
    public override void Write(BinaryWriter writer, object obj)
    {
      base.Write(writer, obj);
      Bigtank objToSerialize = (Bigtank)obj;

      // serialize design version instances
      if (ParisObject.SerializingInstances)
      {
      }
      else // serialize design version classes 
      {
        // In instance mode nothing is written at this level, so the Boss instance data is the last
        // thing in the stream.
        writer.Write(objToSerialize.BigGunDamage);
        writer.Write(objToSerialize.PuffDmgElm);
        writer.Write(objToSerialize.PuffDmgRaw);
      }
    }


    //---Dendencies-----------------------------------------------
    public override  List<string> GetDendencies(object obj)
    {
      Bigtank objToSerialize = (Bigtank)obj;
      List<string> Dendencies = base.GetDendencies(obj);
      // For a Bigtank, the list ends with the Boss reader name and path, followed by these two
      // entries, because each level calls its base before appending.
      Dendencies.Add("ParisSerializer.BigtankReadWriter");
      Dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\BigtankSerializer.cs");
      return Dendencies;

    }


  }
}
