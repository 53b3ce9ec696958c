/*
 * Binds BobbyMenu to the NPCMenu serialization chain without adding data. Both the instance branch
 * and the other branch leave the stream as the base left it. GetDendencies extends the inherited
 * list with this class's names.
 */
using System.Collections.Generic;
using System.IO;
using Paris;
using Paris.Engine;

namespace ParisSerializer
{
	public class BobbyMenuReadWriter : NPCMenuReadWriter
	{
		public override string LinkedClass()
		{
			return "Paris.Game.HUD.SubMenu.BobbyMenu";
		}

		public override void Read(BinaryReader reader, ref object obj)
		{
			// Because of the ref parameter, a caller passing null receives the BobbyMenu built
			// here.
			if (obj == null)
				obj = new Paris.Game.HUD.SubMenu.BobbyMenu();

			// The base runs first so that its fields sit at the start of the record, matching the
			// order in Write.
			base.Read(reader, ref obj);

			Paris.Game.HUD.SubMenu.BobbyMenu b = ((Paris.Game.HUD.SubMenu.BobbyMenu)obj);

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

			Paris.Game.HUD.SubMenu.BobbyMenu b = ((Paris.Game.HUD.SubMenu.BobbyMenu)obj);

			if (ParisObject.SerializingInstances)
			{
			}
			else
			{
			}
		}

		public override List<string> GetDendencies(object obj)
		{
			Paris.Game.HUD.SubMenu.BobbyMenu b = ((Paris.Game.HUD.SubMenu.BobbyMenu)obj);
			List<string> deps = base.GetDendencies(obj);

			deps.Add("ParisSerializer.BobbyMenuReadWriter");
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\HUD\\SubMenu\\BobbyMenuSerializer.cs");
			return deps;
		}

	}
}
