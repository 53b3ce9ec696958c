/// <summary>
/// This class is an auto generatd serializer for class Abductor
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
  /// Reads and writes an Abductor as the Enemy fields handled by EnemyReadWriter, followed by its
  /// own fields. The stream carries no tags, so Read must consume exactly what Write produced, in
  /// the same order and in the same SerializingInstances mode.
  /// </summary>
  public class AbductorReadWriter : EnemyReadWriter
  {
    #region Classname
    public override string LinkedClass()
    {
      return "Paris.Game.Actor.Abductor";
    }
    #endregion
    //---Reader-------------------------------------------------
    public override void Read(BinaryReader reader, ref object obj)
    {
      // A caller may pass null to get a fresh Abductor. The instance is created before base.Read
      // so that the base fields land on the concrete type.
      if (obj == null) obj = new Abductor();
      base.Read(reader, ref obj);
      Abductor objToSerialize = (Abductor)obj;

      // serialize design version instances
      if (ParisObject.SerializingInstances)
      {
        // Reads one byte, matching the single bool that Write emits in instance mode. Class mode
        // reads nothing beyond the base fields.
        objToSerialize.HostageMale = reader.ReadBoolean();
      }
      else // serialize design version classes 
      {
      }
    }



    //---Writer-------------------------------------------------
    public override void Write(BinaryWriter writer, object obj)
    {
      base.Write(writer, obj);
      Abductor objToSerialize = (Abductor)obj;

      // serialize design version instances
      if (ParisObject.SerializingInstances)
      {
        writer.Write(objToSerialize.HostageMale);
      }
      else // serialize design version classes 
      {
      }
    }


    //---Dendencies-----------------------------------------------
    public override  List<string> GetDendencies(object obj)
    {
      Abductor objToSerialize = (Abductor)obj;
      List<string> Dendencies = base.GetDendencies(obj);
      // The list grows down the inheritance chain: the base entries come first, then this reader's
      // name and its path string.
      Dendencies.Add("ParisSerializer.AbductorReadWriter");
      Dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\AbductorSerializer.cs");
      return Dendencies;

    }


  }
}
