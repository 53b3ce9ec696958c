/*
 * Gives ColonelMenu its own serializer entry and type name while storing only what the NPCMenu
 * base stores. Read, Write and GetDendencies each call the base first, then add nothing (Read and
 * Write) or two names (GetDendencies).
 */
using System.Collections.Generic;
using System.IO;
using Paris;
using Paris.Engine;

namespace ParisSerializer
{
	public class ColonelMenuReadWriter : NPCMenuReadWriter
	{
		public override string LinkedClass()
		{
			return "Paris.Game.HUD.SubMenu.ColonelMenu";
		}

		public override void Read(BinaryReader reader, ref object obj)
		{
			// Building the ColonelMenu before base.Read makes the base populate this type; the ref
			// parameter returns it to the caller.
			if (obj == null)
				obj = new Paris.Game.HUD.SubMenu.ColonelMenu();

			base.Read(reader, ref obj);

			Paris.Game.HUD.SubMenu.ColonelMenu c = ((Paris.Game.HUD.SubMenu.ColonelMenu)obj);

			if (ParisObject.SerializingInstances)
			{
			}
			else
			{

			}
			
		}
		public override void Write(BinaryWriter writer, object obj)
		{
			base.Write(writer, obj);

			Paris.Game.HUD.SubMenu.ColonelMenu c = ((Paris.Game.HUD.SubMenu.ColonelMenu)obj);

			if (ParisObject.SerializingInstances)
			{
			}
			else
			{
			}
		}

		public override List<string> GetDendencies(object obj)
		{
			Paris.Game.HUD.SubMenu.ColonelMenu c = ((Paris.Game.HUD.SubMenu.ColonelMenu)obj);
			List<string> deps = base.GetDendencies(obj);

			// The own names follow the inherited ones, so base entries come first in the list.
			deps.Add("ParisSerializer.ColonelMenuReadWriter");
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\HUD\\SubMenu\\ColonelMenuSerializer.cs");
			return deps;
		}

	}
}
