using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Paris.Engine.System.Input;
using Paris.Game.Actor.Projectiles;
using Paris.Game.Controller;
using Paris.Game.Data;
using Xunit;

namespace Paris.Tests
{
    public class ActorsTests
    {
        [Fact]
        public void KeyboardConfig_DefaultsAreTheGameKeys()
        {
            var config = new PlayerController.MKKeyboardConfig();

            Assert.Equal(Keys.W, config.GetConfigKey(BaseGameKeys.Up));
            Assert.Equal(Keys.D, config.GetConfigKey(BaseGameKeys.Right));
            Assert.Equal(Keys.K, config.GetConfigKey((BaseGameKeys)GameKeysData.GameKeys.Confirm));
            Assert.Equal(Keys.J, config.GetConfigKey((BaseGameKeys)GameKeysData.GameKeys.Shoot));
            Assert.Equal(Keys.Enter, config.Start);
        }

        [Fact]
        public void KeyboardConfig_RebindingADirectionChangesOnlyThatKey()
        {
            var config = new PlayerController.MKKeyboardConfig();

            config.SetConfigKey(BaseGameKeys.Left, Keys.Left);

            Assert.Equal(Keys.Left, config.GetConfigKey(BaseGameKeys.Left));
            Assert.Equal(Keys.D, config.GetConfigKey(BaseGameKeys.Right));
        }

        [Fact]
        public void KeyboardConfig_RebindingAKeyChangesTheKeyThePlayerUses()
        {
            var config = new PlayerController.MKKeyboardConfig();

            config.SetConfigKey((BaseGameKeys)GameKeysData.GameKeys.Shoot, Keys.Y);

            Assert.Equal(Keys.Y, config.GetConfigKey((BaseGameKeys)GameKeysData.GameKeys.Shoot));
            Assert.Equal(Keys.Y, config.Shoot);
        }

        [Fact]
        public void KeyboardConfig_ResetRestoresTheDefaults()
        {
            var config = new PlayerController.MKKeyboardConfig();
            config.SetConfigKey(BaseGameKeys.Up, Keys.I);
            config.SetConfigKey((BaseGameKeys)GameKeysData.GameKeys.Cancel, Keys.O);

            config.Reset();

            Assert.Equal(Keys.W, config.GetConfigKey(BaseGameKeys.Up));
            Assert.Equal(Keys.L, config.GetConfigKey((BaseGameKeys)GameKeysData.GameKeys.Cancel));
        }

        [Fact]
        public void ElectroBullet_DirectionStepsClockwiseFromRight()
        {
            var bullet = new ElectroBullet();

            bullet.Direction = ElectroBullet.Directions.Right;
            Assert.True(Vector3.Distance(new Vector3(120, 0, 0), bullet.MenuDisplacement.Speed) < 0.01f);

            // Positive Y points down, so the third step is straight down.
            bullet.Direction = ElectroBullet.Directions.Down;
            Assert.True(Vector3.Distance(new Vector3(0, 120, 0), bullet.MenuDisplacement.Speed) < 0.01f);

            bullet.Direction = ElectroBullet.Directions.UpLeft;
            Vector3 speed = bullet.MenuDisplacement.Speed;
            Assert.True(speed.X < 0 && speed.Y < 0);
            Assert.Equal(120.0f, speed.Length(), 2);
        }
    }
}
