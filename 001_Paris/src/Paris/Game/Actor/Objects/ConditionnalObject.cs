/*
 * Sets an animated object's visibility on each Reset from one condition: always visible, visible
 * only when player one's controller type is outside 0 to 3, or visible only when the current
 * language index is 1. In editor mode, visibility is left untouched.
 */
using System.ComponentModel;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Engine.System;
using Paris.Engine.System.Localisation;
using Paris.Game.Actor;
using Paris.Game.Controller;
using Paris;

namespace Paris.Game.Actor.Objects
{
	public class ConditionnalObject : Paris.Engine.GameObject.AnimatedGameObject
	{
		// Nested Types
		public enum VisibleCondition
		{
			None,
			OnlyKeyboard,
			OnlyFrench
		}
		
		// Fields
		private Paris.Game.Actor.Objects.ConditionnalObject.VisibleCondition m_visibilityCondition = VisibleCondition.None;
		
		// Constructors
		public ConditionnalObject()
		{
		}
		
		// Properties
		[Category("Class")]
		[Description("Condition for object to be visible")]
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		public Paris.Game.Actor.Objects.ConditionnalObject.VisibleCondition VisibilityCondition
		{
			get { return m_visibilityCondition; }
			set { m_visibilityCondition = value; }
		}
		
		// Methods
		public override void Reset()
		{
			base.Reset();
			if (!ContextManager.Singleton.EditorMode)
			{
				switch (m_visibilityCondition)
				{
					case VisibleCondition.OnlyKeyboard:
						// Controller types 0 through 3 count as gamepads here, and those hide the
						// object.
						PlayerController controller = (PlayerController)PlayerManager.Singleton.Players[0].Controller;
						bool usesGamepad = (int)controller.GetControllerType() >= 0 && (int)controller.GetControllerType() <= 3;
						Animator.Visible = !usesGamepad;
						break;
					case VisibleCondition.OnlyFrench:
						Animator.Visible = LocManager.Singleton.CurrentLanguage == 1;
						break;
					case VisibleCondition.None:
						Animator.Visible = true;
						break;
				}
			}
		}
	}
}
