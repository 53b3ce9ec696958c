/// <summary>
/// This class is an auto generatd serializer for class CloneRunner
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
  /// CloneRunner reuses the Runner layout unchanged, because neither mode adds fields here. The
  /// class supplies the concrete CloneRunner type and its own dependency entries.
  /// </summary>
  public class CloneRunnerReadWriter : RunnerReadWriter
  {
    #region Classname
    public override string LinkedClass()
    {
      return "Paris.Game.Actor.CloneRunner";
    }
    #endregion
    //---Reader-------------------------------------------------
    public override void Read(BinaryReader reader, ref object obj)
    {
      // Creating the CloneRunner before base.Read lets the Runner reader fill this concrete type.
      if (obj == null) obj = new CloneRunner();
      base.Read(reader, ref obj);
      // Throws InvalidCastException if obj is not a CloneRunner.
      CloneRunner objToSerialize = (CloneRunner)obj;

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
      CloneRunner objToSerialize = (CloneRunner)obj;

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
      CloneRunner objToSerialize = (CloneRunner)obj;
      List<string> Dendencies = base.GetDendencies(obj);
      // Appended after the Runner chain's entries, so the last two entries name this class.
      Dendencies.Add("ParisSerializer.CloneRunnerReadWriter");
      Dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\CloneRunnerSerializer.cs");
      return Dendencies;

    }


  }
}
