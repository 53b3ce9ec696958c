/// <summary>
/// This class is an auto generatd serializer for class BaseSentryGun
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
  /// Adds no fields of its own in either mode, so the BaseSentryGun layout equals the Enemy layout.
  /// What it contributes is the linked name and its dependency entries.
  /// </summary>
  public class BaseSentryGunReadWriter : EnemyReadWriter
  {
    #region Classname
    public override string LinkedClass()
    {
      return "Paris.Game.Actor.BaseSentryGun";
    }
    #endregion
    //---Reader-------------------------------------------------
    public override void Read(BinaryReader reader, ref object obj)
    {
      // Read does not create an object when obj is null. The caller must pass an existing
      // BaseSentryGun or an instance of a type derived from it.
      base.Read(reader, ref obj);
      // Throws InvalidCastException if obj is not a BaseSentryGun.
      BaseSentryGun objToSerialize = (BaseSentryGun)obj;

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
      BaseSentryGun objToSerialize = (BaseSentryGun)obj;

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
      BaseSentryGun objToSerialize = (BaseSentryGun)obj;
      List<string> Dendencies = base.GetDendencies(obj);
      // These entries are appended after those from EnemyReadWriter, keeping the base-first order.
      Dendencies.Add("ParisSerializer.BaseSentryGunReadWriter");
      Dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\BaseSentryGunSerializer.cs");
      return Dendencies;

    }


  }
}
