/// <summary>
/// This class is an auto generatd serializer for class Bobby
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
  /// Bobby lives in Paris.Game.Actor.Objects and extends the NPC reader. Neither mode adds fields,
  /// so its layout is the NPC layout; this class supplies the concrete type and its dependency
  /// entries.
  /// </summary>
  public class BobbyReadWriter : NPCReadWriter
  {
    #region Classname
    public override string LinkedClass()
    {
      // The returned name includes the Objects namespace segment, unlike the readers for types
      // directly in Paris.Game.Actor.
      return "Paris.Game.Actor.Objects.Bobby";
    }
    #endregion
    //---Reader-------------------------------------------------
    public override void Read(BinaryReader reader, ref object obj)
    {
      // A null obj becomes a new Bobby before the NPC fields are read into it.
      if (obj == null) obj = new Bobby();
      base.Read(reader, ref obj);
      Bobby objToSerialize = (Bobby)obj;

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
      Bobby objToSerialize = (Bobby)obj;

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
      Bobby objToSerialize = (Bobby)obj;
      List<string> Dendencies = base.GetDendencies(obj);
      // Appended after the NPC chain's entries, so the base-first order holds.
      Dendencies.Add("ParisSerializer.BobbyReadWriter");
      Dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\BobbySerializer.cs");
      return Dendencies;

    }


  }
}
