using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Controller;
using Paris.Engine.Save;
using Paris.Engine.System;
using Paris.Game;
using Paris.Game.Actor;
using Paris.Game.Actor.Objects;
using Paris.Game.Data;
using Paris.System.FSM;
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
        private const float STEP = 1.0f / 60.0f;
        private const string INTRO_CUTSCENE = "2d\\Level\\Scene2d\\Intro";
        private const string INTRO_LEVEL = "2d\\Level\\Scene2d\\Levels\\jungle\\Intro";

        private static readonly FieldInfo ms_fsm = typeof(Actor2d).GetField("m_fsm", BindingFlags.Instance | BindingFlags.NonPublic);

        private static string State(Player i_player)
        {
            return ((FSM)ms_fsm.GetValue(i_player)).CurrentStateName;
        }

        private static Player SpawnedPlayer()
        {
            if (RunningGame.Current() != INTRO_LEVEL || PlayerSpawner.Singleton == null)
                return null;
            return PlayerSpawner.Singleton.Players.FirstOrDefault(p => p != null);
        }

        /// <summary>Pumps frames until the condition holds (at most 60 s of game time).</summary>
        private static void StepUntil(RunningGame.SteppedGame i_game, Func<bool> i_condition)
        {
            for (int frame = 0; frame < 3600 && !i_condition(); ++frame)
                i_game.Step(STEP);
        }

        /// <summary>
        /// Taps the key (down one frame, up the next) and pumps frames until the player stands idle
        /// again (at most 3 s), noting each state it went through and, per frame, the given probe.
        /// </summary>
        private static List<string> TapAndFollow(RunningGame.SteppedGame i_game, Player i_player, Keys i_key, Action i_probe)
        {
            var states = new List<string>();
            RunningGame.PressedKeys().Add(i_key);
            for (int frame = 0; frame < 180 && (frame < 2 || State(i_player) != "StateIdle"); ++frame)
            {
                i_game.Step(STEP);
                RunningGame.PressedKeys().Remove(i_key);
                if (states.LastOrDefault() != State(i_player))
                    states.Add(State(i_player));
                i_probe();
            }
            return states;
        }

        /// <summary>
        /// A new character on the keyboard player's first slot, bound and written as the character
        /// selection does; then the intro cutscene, which Start skips into the intro mission, where
        /// the player parachutes in and lands.
        /// </summary>
        private static Player StartIntroMission(RunningGame.SteppedGame i_game)
        {
            StepUntil(i_game, () => SaveSystemBase.Singleton.Ready);
            PlayerInfo keyboardPlayer = PlayerManager.Singleton.Players[0];
            SaveGame save = SaveSystemBase.Singleton.Saves.OfType<SaveGame>().First(s => s.PlayerIndex == keyboardPlayer.PlayerID);
            save.m_playerType = PlayerType.King;
            save.WontSave = false;
            keyboardPlayer.Save = save;
            save.Used = true;
            save.RequestSave = true;

            ContextManager.Singleton.SwitchToContext(INTRO_CUTSCENE, 1, Color.Black, false, false, (BaseController)null);
            StepUntil(i_game, () => RunningGame.Current() == INTRO_CUTSCENE);
            for (int frame = 0; frame < 600 && RunningGame.Current() == INTRO_CUTSCENE; ++frame)
            {
                if (!RunningGame.PressedKeys().Remove(Keys.Enter))
                    RunningGame.PressedKeys().Add(Keys.Enter);
                i_game.Step(STEP);
            }
            RunningGame.PressedKeys().Remove(Keys.Enter);

            StepUntil(i_game, () => SpawnedPlayer() != null && State(SpawnedPlayer()) == "StateIdle");
            return SpawnedPlayer();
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
                Player player = StartIntroMission(i_game);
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
                    if (State(player) == "StateRoll")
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
