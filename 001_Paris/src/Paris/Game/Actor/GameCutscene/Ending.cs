/*
 * Base for ending cutscenes. It holds an editable camera zone that subclasses read when building
 * their steps, and each tick it lets any player leave for the main menu by pressing start.
 */
using System.ComponentModel;
using System.Linq;
using Microsoft.Xna.Framework;
using Paris.System.Input;
using Paris.Game.Menu;
using Paris.Game.Data;
using Paris.Engine.Context;
using Paris.Engine;

namespace Paris.Game.Actor.GameCutscene
{
    public abstract class Ending : Cutscene
    {
        private Rectangle mZone;

        public Ending() { }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [DisplayName("CameraZone")]
        public Rectangle Zone
        {
            get
            {
                return mZone;
            }
            set
            {
                // Keeps an already built script in step with the property: the first CameraLock in
                // Script gets the new zone. If there is none yet, only the field is stored.
                mZone = value;
                CameraLock clock = Script.FirstOrDefault(a => a is CameraLock) as CameraLock;

                if (clock != null)
                    clock.Zone = value;
            }
        }

        public override void Tick(float deltaTime)
        {
            base.Tick(deltaTime);

            if( InputManager.Singleton.SomeonePressedStart(false) != ParisInputType.None )
            {
                ContextManager.Singleton.SwitchToContext(typeof(MainMenu).AssemblyQualifiedName, 1.0f, Color.Black);
            }
        }
    }
}
