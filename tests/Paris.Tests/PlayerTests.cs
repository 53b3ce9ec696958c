using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Game.Actor;
using Paris.Game.Actor.Objects;
using Paris.Game.Data;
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

        [Fact]
        public void Transceiver_NurseCallDropsACrateThatFallsIntoViewBreaksAndGivesItsFirstAid()
        {
            bool spawnedAbove = false, landed = false, gotFirstAid = false;
            int crateHP = 1;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = RunningGame.StartIntroMission(i_game);
                // F takes the transceiver, J calls: the operator first, down to the Nurse; K calls
                // her and, once her talk is over, K says Yes.
                RunningGame.Tap(i_game, Keys.F);
                RunningGame.Tap(i_game, Keys.J);
                RunningGame.Tap(i_game, Keys.S);
                BreakableObject crate = null;
                for (int i = 0; i < 20 && crate == null; ++i)
                {
                    RunningGame.Tap(i_game, Keys.K, 0);
                    RunningGame.StepUntil(i_game, () => (crate = Scene2d.Active.GetGameObjectsOfType<BreakableObject>()
                        .FirstOrDefault(b => b.Active && b.ItemDrop == ItemType.FirstAid)) != null, 30);
                }
                spawnedAbove = crate.Position.Y < player.Camera.Position.Y;
                RunningGame.StepUntil(i_game, () => crate.Position.Y > player.Position.Y - 2, 120);
                landed = Math.Abs(crate.Position.Y - player.Position.Y) < 2 && crate.IsVisibleOnScreen;
                // It lands at the player's feet: a few steps right, back round, and crouched shots.
                List<Keys> keys = RunningGame.PressedKeys();
                keys.Add(Keys.D);
                RunningGame.StepUntil(i_game, () => player.Position.X > crate.Position.X + 40, 120);
                keys.Remove(Keys.D);
                RunningGame.Tap(i_game, Keys.A, 10);
                keys.Add(Keys.S);
                for (int i = 0; i < 60 && crate.HP > 0; ++i)
                    RunningGame.Tap(i_game, Keys.J, 1);
                keys.Remove(Keys.S);
                crateHP = crate.HP;
                // Its first aid kit dropped where it stood: walked onto, picked up with down.
                keys.Add(Keys.A);
                RunningGame.StepUntil(i_game, () => MissionsTests.Field<Pickup>(player, "m_availablePickup") != null, 120);
                keys.Remove(Keys.A);
                RunningGame.Tap(i_game, Keys.S, 60);
                gotFirstAid = player.Invntry.EquippedItems.Any(e => e.ItmType == ItemType.FirstAid && e.QTY > 0);
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.True(spawnedAbove);
            Assert.True(landed);
            Assert.Equal(0, crateHP);
            Assert.True(gotFirstAid);
        }

        [Fact]
        public void Player_StartsAMissionAtTheSpawnersFirstSpotClearOfTheLeftWall()
        {
            float x = 0, spotX = -1;
            bool inWall = true;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = MissionsTests.StartMission(i_game, 4, 5);
                x = player.Position.X;
                spotX = PlayerSpawner.Singleton.Position.X + PlayerSpawner.Singleton.PlayerOffsetPositions[0].X;
                Vector2 dir;
                inWall = Scene2d.Active.CollisionManager.IsRectCollidingWithPlayfield(player.BodyComponent.GetCollisionAtWorldPos(), PlayfieldMask.PHYSICALS, true, out dir);
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.Equal(spotX, x);
            Assert.False(inWall);
        }

        [Fact]
        public void Player_FallingOntoChemicalJunglesZipLineRidesItToItsEndAndDropsOntoTheFloor()
        {
            var states = new List<string>();
            ZipLine line = null;
            float landedX = 0, floorY = 0;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = MissionsTests.StartMission(i_game, 7, 3);
                floorY = player.Position.Y;
                line = (ZipLine)Scene2d.Active.GetGameObject2dByName("ZipLine1");
                // Dropped from above the line's start, he grabs it on his way down.
                player.Position = new Vector3(line.Position.X + 16, line.Position.Y, 0);
                for (int frame = 0; frame < 600 && (states.Count < 2 || RunningGame.State(player) != "StateIdle"); ++frame)
                {
                    i_game.Step(RunningGame.STEP);
                    if (states.LastOrDefault() != RunningGame.State(player))
                        states.Add(RunningGame.State(player));
                }
                landedX = player.Position.X;
                floorY -= player.Position.Y;
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.Equal(new[] { "StateFall", "StateZipLine", "StateFall", "StateLand", "StateIdle" }, states.SkipWhile(s => s != "StateFall"));
            // He lets go at End (not held back short of it) and stands on the floor there.
            Assert.True(landedX >= line.End.X && landedX < line.End.X + 8, "landed at " + landedX);
            Assert.True(Math.Abs(floorY) < 1, "off the floor by " + floorY);
        }
    }
}
