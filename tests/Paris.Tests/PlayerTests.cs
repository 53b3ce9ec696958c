using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Paris.Game.Actor;
using Xunit;

namespace Paris.Tests
{
    /// <summary>
    /// The keyboard player in the running game, taken into the intro mission the way a new
    /// character gets there, and driven by key presses.
    /// </summary>
    [Collection("Boot")]
    public class PlayerTests
    {
        /// <summary>
        /// Taps the key (down one frame, up the next) and pumps frames until the player stands idle
        /// again (at most 3 s), noting each state it went through and, per frame, the given probe.
        /// </summary>
        private static List<string> TapAndFollow(RunningGame.SteppedGame i_game, Player i_player, Keys i_key, Action i_probe)
        {
            var states = new List<string>();
            RunningGame.PressedKeys().Add(i_key);
            for (int frame = 0; frame < 180 && (frame < 2 || RunningGame.State(i_player) != "StateIdle"); ++frame)
            {
                i_game.Step(RunningGame.STEP);
                RunningGame.PressedKeys().Remove(i_key);
                if (states.LastOrDefault() != RunningGame.State(i_player))
                    states.Add(RunningGame.State(i_player));
                i_probe();
            }
            return states;
        }

        [Fact]
        public void Player_JumpsAndLandsOnJumpAndRollsOnRoll()
        {
            List<string> jumpStates = null, rollStates = null;
            float groundY = 0, peakY = float.MaxValue, landedY = 0, riseSpeed = 0;
            int standingHeight = 0, afterRollHeight = 0;
            float rollStartX = 0, rollEndX = 0;
            var rollHeights = new List<int>();

            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = RunningGame.StartIntroMission(i_game);
                groundY = player.Position.Y;
                standingHeight = player.BodyComponent.CollisionRect.Height;

                jumpStates = TapAndFollow(i_game, player, Keys.K, () =>
                {
                    riseSpeed = Math.Min(riseSpeed, player.BodyComponent.Displacement.Speed.Y);
                    peakY = Math.Min(peakY, player.Position.Y);
                });
                landedY = player.Position.Y;

                rollStartX = player.Position.X;
                rollStates = TapAndFollow(i_game, player, Keys.L, () =>
                {
                    if (RunningGame.State(player) == "StateRoll")
                        rollHeights.Add(player.BodyComponent.CollisionRect.Height);
                });
                afterRollHeight = player.BodyComponent.CollisionRect.Height;
                rollEndX = player.Position.X;
            });

            Assert.Null(failure);
            // Jump (K): up at the jump speed, over the top into the fall, onto the ground again.
            Assert.Equal(new[] { "StateJump", "StateFall", "StateLand", "StateIdle" }, jumpStates);
            Assert.Equal(-195.0f, riseSpeed);
            Assert.True(peakY < groundY - 8);
            Assert.True(Math.Abs(landedY - groundY) < 1);
            // Roll (L): the body takes the roll's 28-pixel box, then its standing box again.
            Assert.Equal("StateRoll", rollStates[0]);
            Assert.Equal("StateIdle", rollStates.Last());
            Assert.Contains(28, rollHeights);
            Assert.NotEqual(rollStartX, rollEndX);
            Assert.Equal(standingHeight, afterRollHeight);
        }
    }
}
