/*
 * A trigger door linked to another door through the Exit handle. For BackAndForth doors, the Exit
 * setter keeps links two-way by writing directly into the partner's and former partners' m_exit
 * fields. OneWay doors only set their own link. DisplayString shows the override text if it is
 * set, and otherwise the localized destination name. When selected in the editor, the door
 * highlights its exit and draws a line to it.
 */
using System;
using System.ComponentModel;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.GameObject;
using Paris.Engine.Graphics;
using Paris.Engine.System.Localisation;
using Paris.Game.Data;
using Paris;

namespace Paris.Game.Actor.Objects
{
	public class Door : Paris.Game.AnimatedTrigger
	{
		// Nested Types
		public enum DoorType
		{
			BackAndForth,
			OneWay
		}
		
		// Fields
		private Paris.Engine.GameObject.GameObjectHandle m_exit = GameObjectHandle.Invalid;
		
		// Constructors
		public Door()
		{
			DestinationName = LocID.Count;
			// The trigger zone is 16 wide and 48 tall, centred horizontally on the door and
			// extending upward from its position.
			Zone = new Rectangle(-8, -48, 16, 48);
			Exit = GameObjectHandle.Invalid;
			Type = DoorType.BackAndForth;
		}
		
		// Properties
		[Category("Instance")]
		[Description("Destination name shown when exiting.")]
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
		public Paris.Game.Data.LocID DestinationName { get; set; }
		
		public string OverrideDestinationName { get; set; }
		
		public string DisplayString
		{
			get
			{
				if (string.IsNullOrEmpty(OverrideDestinationName))
				{
					return LocManager.Singleton.GetString((int)DestinationName);
				}
				return OverrideDestinationName;
			}
		}
		
		[Category("Instance")]
		[Description("Handle to the destination door.")]
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance, GameObjectAttributes.CopyPastePolicies.Excluded)]
		public Paris.Engine.GameObject.GameObjectHandle Exit
		{
			get { return m_exit; }
			set
			{
				Door exitDoor = value.To<Door>();
				// A handle is accepted if it resolves to a Door, or during serialization even when
				// it does not.
				if (exitDoor != null || ContextManager.Singleton.Serializing)
				{
					if (Type == DoorType.BackAndForth)
					{
						// Previous partners of both ends no longer point at either door.
						Door oldDoor = m_exit.To<Door>();
						// For example, suppose A is linked to B, C is linked to D, and A.Exit is
						// set to C. Then B and D are cleared, A points to C, and C points back to
						// A.
						if (oldDoor != null && oldDoor != exitDoor && oldDoor.m_exit == GetHandle())
							oldDoor.m_exit = GameObjectHandle.Invalid;
						Door formerPartner = exitDoor != null ? exitDoor.m_exit.To<Door>() : null;
						if (formerPartner != null && formerPartner != this && formerPartner.m_exit == exitDoor.GetHandle())
							formerPartner.m_exit = GameObjectHandle.Invalid;
					}
					m_exit = value;
					if (Type == DoorType.BackAndForth)
					{
						// Writes the partner's field directly rather than through its Exit
						// property, so the setter does not recurse.
						Door linkedDoor = Exit.To<Door>();
						if (linkedDoor != null && linkedDoor.m_exit != GetHandle())
							linkedDoor.m_exit = GetHandle();
					}
				}
				else
				{
					// An invalid value unlinks the current partner before clearing this door's own
					// link.
					if (Type == DoorType.BackAndForth)
					{
						Door linkedDoor = Exit.To<Door>();
						if (linkedDoor != null && linkedDoor.m_exit != GameObjectHandle.Invalid)
							linkedDoor.m_exit = GameObjectHandle.Invalid;
					}
					m_exit = GameObjectHandle.Invalid;
				}
			}
		}
		
		[Category("Instance")]
		[Description("Type of connection.")]
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
		public Paris.Game.Actor.Objects.Door.DoorType Type { get; set; }
		
		// Methods
		public override string GetEditorTexture()
		{
			return "Editor\\Objects\\Door";
		}
		
		public override void RenderEditor()
		{
			base.RenderEditor();
			if (Selected)
			{
				Door exitDoor = Exit.To<Door>();
				if (exitDoor != null)
				{
					exitDoor.RenderTriggerBox(Color.Silver);
					Renderer.Singleton.DrawLine(Position2D, exitDoor.Position2D, 2, Color.Silver);
				}
			}
		}
		
		public override void EditProperty(string i_propertyName, Microsoft.Xna.Framework.Vector2 i_vMousePos)
		{
			base.EditProperty(i_propertyName, i_vMousePos);
		}
	}
}
