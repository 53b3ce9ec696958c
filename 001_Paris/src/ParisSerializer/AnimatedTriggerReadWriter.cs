/*
 * Serializes an AnimatedTrigger by running the Trigger base read or write first and then handling
 * AnimationSet. AnimationSet is stored only when ParisObject.SerializingInstances is false.
 * GetDendencies adds a Data path for a non-empty animation set to the base list.
 */
using System.Collections.Generic;
using System.IO;
using Paris;
using Paris.Engine;

namespace ParisSerializer
{
	public class AnimatedTriggerReadWriter : TriggerReadWriter
	{
		public override string LinkedClass()
		{
			return "Paris.Game.AnimatedTrigger";
		}

		public override void Read(BinaryReader reader, ref object obj)
		{
			if (obj == null)
				obj = new Paris.Game.AnimatedTrigger();

			base.Read(reader, ref obj);

			Paris.Game.AnimatedTrigger t = ((Paris.Game.AnimatedTrigger)obj);

			if (ParisObject.SerializingInstances)
			{
			}
			else
			{
				// The string is length-prefixed, and it is read in the same position where Write
				// put it, after all base data.
				t.AnimationSet = reader.ReadString();
			}
			
		}
		public override void Write(BinaryWriter writer, object obj)
		{
			base.Write(writer, obj);

			Paris.Game.AnimatedTrigger t = ((Paris.Game.AnimatedTrigger)obj);

			if (ParisObject.SerializingInstances)
			{
			}
			else
			{
				// A null set is written as an empty string, so it reads back as "" rather than
				// null.
				writer.Write(t.AnimationSet == null ? "" : t.AnimationSet);
			}
		}

		public override List<string> GetDendencies(object obj)
		{
			Paris.Game.AnimatedTrigger t = ((Paris.Game.AnimatedTrigger)obj);
			List<string> deps = base.GetDendencies(obj);

			deps.Add("ParisSerializer.AnimatedTriggerReadWriter");
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\AnimatedTriggerSerializer.cs");
			// Both null and "" are skipped; a set named Idle gives the entry Data\Idle.
			if (t.AnimationSet != null && t.AnimationSet.Length > 0) deps.Add("Data\\" + t.AnimationSet);
			
			return deps;
		}

	}
}
