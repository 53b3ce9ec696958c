/*
 * A contract for a character that receives NPC menu events and supplies its NPC type plus LocID
 * values for its name, talk text and tutorial.
 */
using System.Diagnostics.Contracts;
using Paris.Game.Data;
using Paris.Game.HUD.SubMenu;

namespace Paris.Game.Actor
{
	public interface ITalkableCharacter
	{
		void MenuEvent(NPCMenu.Event evt);

		NPC.Types NpcType { get; }
		
		LocID NpcName { get; }

		LocID TalkText { get; }

		LocID Tutorial { get; }
	}
}
