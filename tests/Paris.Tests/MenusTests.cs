using Microsoft.Xna.Framework;
using Paris.Game.Data;
using Paris.Game.Menu.Control;
using Paris.Menu;
using Paris.System.Input;
using Xunit;

namespace Paris.Tests
{
    public class MenusTests
    {
        [Fact]
        public void TextSelectionItem_ShowsLiteralTextInItsCase()
        {
            var item = new TextSelectionItem("Resume", 0, Color.White, Color.White, Color.Gray);
            item.Case = TextCase.Uppercase;
            Assert.Equal("RESUME", item.ToString());

            item.Case = TextCase.Lowercase;
            Assert.Equal("resume", item.ToString());
        }

        [Fact]
        public void CompendiumSelectionItem_LockedEntryHidesItsName()
        {
            var item = new CompendiumSelectionItem(LocID.mnuYes, 0);
            item.Disabled = true;
            Assert.Equal("???", item.ToString());
        }

        [Fact]
        public void SteamControllerManager_ActionIsJustPressedOnlyOnItsFirstFrame()
        {
            var manager = new SteamControllerManager();
            manager.SetActionState(0, 18, true);
            Assert.True(manager.IsButtonJustPressed(0, 18));
            Assert.True(manager.IsButtonPressed(0, 18));

            manager.Tick();
            Assert.False(manager.IsButtonJustPressed(0, 18));
            Assert.True(manager.IsButtonPressed(0, 18));
        }

        [Fact]
        public void SteamControllerManager_IgnoresIndicesThatAreNotSteamControllers()
        {
            var manager = new SteamControllerManager();
            // A pad or keyboard input type shifted by the Steam offset gives a negative index.
            manager.SetActionSet(-3, 1);
            manager.SetActionState(-3, 18, true);
            Assert.Equal(0, manager.GetCurrentActionSet(-3));
            Assert.False(manager.IsButtonPressed(-3, 18));
        }
    }
}
