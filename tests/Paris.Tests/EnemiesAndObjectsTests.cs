/*
 * Gameplay tests run in the booted game: each test passes a lambda to RunningGame.Run, which
 * returns any exception it threw, so every test first asserts that none came back. Input is played
 * by adding and removing keys in RunningGame.PressedKeys and stepping the game one frame of STEP
 * at a time; Hold, Tap and StepUntil are the waits and presses, and State gives an actor's current
 * state-machine state by name, which the tests record whenever it changes. Actors come out of the
 * object pool by template name through Spawn. The intro level and its player carry over from test
 * to test, so each test deactivates what it spawned, and many tests walk the player back to where
 * they found him. The fight helpers refill the player's HP every frame, so only the boss's course
 * decides the outcome.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Controller;
using Paris.Engine.Save;
using Paris.Engine.Scene;
using Paris.Engine.System;
using Paris.Game;
using Paris.Game.Actor;
using Paris.Game.Actor.Objects;
using Paris.Game.Data;
using Paris.System.FSM;
using Xunit;
using static Paris.Tests.RunningGame;

namespace Paris.Tests
{
    /// <summary>
    /// Enemies, bosses and level objects in the running game: the keyboard player is taken into
    /// the intro mission, and the actors are spawned from their templates through the game's own
    /// pool, as the scenes' objects and the enemies' own code spawn them.
    /// </summary>
    [Collection("Boot")]
    public partial class EnemiesAndObjectsTests
    {
        /// <summary>
        /// A player counts only while the intro level is current and a player spawner exists; the
        /// first filled player slot is returned.
        /// </summary>
        private static Player SpawnedPlayer()
        {
            if (RunningGame.Current() != INTRO_LEVEL || PlayerSpawner.Singleton == null)
                return null;
            return PlayerSpawner.Singleton.Players.FirstOrDefault(p => p != null);
        }

        /// <summary>
        /// The intro mission with the keyboard player standing in it (started once per process:
        /// later tests go on in the same level).
        /// </summary>
        private static Player InIntroMission(RunningGame.SteppedGame i_game)
        {
            // When a player is already standing in the intro level, the mission is not started
            // again.
            if (SpawnedPlayer() != null)
            {
                // Later tests go on from where the last one left the player: standing, unhurt.
                Player player = SpawnedPlayer();
                // Waits up to 900 frames for the player to stand idle and stop any melee swing,
                // then heals him fully.
                StepUntil(i_game, () => State(player) == "StateIdle" && !player.IsMeleeAttacking, 900);
                player.HP = player.MaxHP;
                // A condition that never holds makes StepUntil a plain wait, here of 90 frames.
                StepUntil(i_game, () => false, 90);
                return player;
            }
            return RunningGame.StartIntroMission(i_game);
        }

        private static GameObject2d Spawn(string i_sTemplate, Vector3 i_vPosition)
        {
            // A pool of one is added for the template first, so the template has a pool to spawn
            // from.
            GameObjectPoolManager.Singleton.AddPool(i_sTemplate, 1);
            return GameObjectPoolManager.Singleton.SpawnObject(i_sTemplate, i_vPosition, false, false);
        }

        /// <summary>Holds the key down for the given frames, then lets it go.</summary>
        private static void Hold(RunningGame.SteppedGame i_game, Keys i_key, int i_frames, Func<bool> i_until = null)
        {
            RunningGame.PressedKeys().Add(i_key);
            // The key stays down until the frame count runs out or the stop condition holds; then
            // it is released and one more frame is stepped so the game sees the release.
            for (int frame = 0; frame < i_frames && (i_until == null || !i_until()); ++frame)
                i_game.Step(STEP);
            RunningGame.PressedKeys().Remove(i_key);
            i_game.Step(STEP);
        }

        /// <summary>Taps the key again and again (down one frame, up the next).</summary>
        private static void Tap(RunningGame.SteppedGame i_game, Keys i_key, int i_frames, Func<bool> i_until)
        {
            // Toggles the key each frame, so every second frame is a fresh press; when the frames
            // run out or the condition holds, the key is released and one more frame is stepped.
            for (int frame = 0; frame < i_frames && !i_until(); ++frame)
            {
                if (!RunningGame.PressedKeys().Remove(i_key))
                    RunningGame.PressedKeys().Add(i_key);
                i_game.Step(STEP);
            }
            RunningGame.PressedKeys().Remove(i_key);
            i_game.Step(STEP);
        }

        /// <summary>A point on the ground the given distance ahead of the player.</summary>
        private static Vector3 Ahead(Player i_player, float i_fDistance)
        {
            // Moves only along X, in the direction the player faces; the height and depth stay
            // his.
            return i_player.Position + new Vector3(i_player.IsFacingRight ? i_fDistance : -i_fDistance, 0, 0);
        }

        [Fact]
        public void ShotEnemy_DiesAndDropsAMaterialThePlayerPicksUp()
        {
            var dropped = new List<ItemType>();
            int killed = 0;
            bool pickedUp = false;
            Exception failure = RunningGame.Run(i_game =>
            {
                // Drops are random, so up to six Patrols are killed in turn, stopping at the first
                // kill that leaves an item in the inventory.
                Player player = InIntroMission(i_game);
                // A drop is rolled against the loot table's no-drop weight: a few kills give one.
                for (int attempt = 0; attempt < 6 && dropped.Count == 0; ++attempt)
                {
                    player.HP = player.MaxHP;
                    var patrol = (Enemy)Spawn("Enemy\\Patrol", Ahead(player, 60));
                    // J is the shoot key; it is tapped for up to 240 frames or until the Patrol's
                    // HP reaches 0.
                    Tap(i_game, Keys.J, 240, () => patrol.HP <= 0);
                    if (patrol.HP <= 0)
                        ++killed;
                    // 60 frames give a dropped item time to fall and settle before the scene is
                    // searched.
                    StepUntil(i_game, () => false, 60);
                    // C4 charges are among the pickups found and are left out; the list is copied
                    // because picking up changes what is active.
                    foreach (Pickup pickup in Scene2d.Active.GetGameObjectsOfType<Pickup>().Where(p => p.Active && !(p is C4)).ToList())
                    {
                        // A copy of the item counts from before the pickup, so any count that rose
                        // afterwards names what was picked up.
                        int[] before = (int[])player.Invntry.ItemQty.Clone();
                        // Walk onto it, then Down picks it up.
                        Hold(i_game, pickup.Position.X > player.Position.X ? Keys.D : Keys.A, 120, () => Math.Abs(pickup.Position.X - player.Position.X) < 6);
                        // S, the down key, picks up the item once he stands within 6 pixels of it.
                        Tap(i_game, Keys.S, 60, () => !pickup.Active);
                        int[] after = player.Invntry.ItemQty;
                        for (int i = 0; i < after.Length; ++i)
                            if (after[i] > before[i])
                                dropped.Add((ItemType)i);
                        pickedUp |= !pickup.Active;
                    }
                }
            });

            // The exception's text becomes the failure message, so a throw inside the game shows
            // its stack.
            Assert.True(failure == null, failure?.ToString());
            Assert.True(killed > 0);
            Assert.True(pickedUp);
            // At least one picked-up item must be one of the three materials a Patrol can drop.
            Assert.Contains(dropped, i => i == ItemType.Fabric || i == ItemType.RustyBolt || i == ItemType.Supplies);
        }

        [Fact]
        public void Patrol_ShootsAtThePlayerAndItsBulletsHurtHim()
        {
            bool enemyBulletFlew = false;
            int hpBefore = 0, hpAfter = 0;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                // Walk on a bit, so that the patrol, which looks to its right, stands behind.
                Hold(i_game, Keys.D, 90);
                player.HP = player.MaxHP;
                hpBefore = player.HP;
                var patrol = (Enemy)Spawn("Enemy\\Patrol", player.Position - new Vector3(140, 0, 0));
                StepUntil(i_game, () =>
                {
                    // Records whether any active projectile whose damage info belongs to this
                    // Patrol was seen at some frame, while waiting up to 900 frames for the player
                    // to lose HP.
                    enemyBulletFlew |= Scene2d.Active.GetGameObjectsOfType<Paris.Game.Actor.Projectiles.Projectile>()
                        .Any(b => b.Active && b.GetAttackBoxDamageInfo() != null && b.GetAttackBoxDamageInfo().Owner == patrol);
                    return player.HP < hpBefore;
                }, 900);
                hpAfter = player.HP;
                patrol.Active = false;
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.True(enemyBulletFlew);
            Assert.True(hpAfter < hpBefore);
        }

        [Fact]
        public void Hazard_HurtsThePlayerStandingInIt()
        {
            int hpBefore = 0, hpAfter = 0;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                // A 120-frame wait lets the player settle before the hazard is spawned at his
                // exact position.
                StepUntil(i_game, () => false, 120);
                player.HP = player.MaxHP;
                hpBefore = player.HP;
                GameObject2d hazard = Spawn("Objects\\Hazard", player.Position);
                StepUntil(i_game, () => player.HP < hpBefore, 120);
                hpAfter = player.HP;
                hazard.Active = false;
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.True(hpAfter < hpBefore);
        }

        [Fact]
        public void DogTank_ShotGoesThroughItsAttacksToItsDeath()
        {
            var states = new List<string>();
            bool dead = false;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                var boss = (Boss)Spawn("Enemy\\DogTank", Ahead(player, 100));
                // Up to 2400 frames of shooting: J is toggled every frame while the state is
                // recorded on each change, until the boss is dead.
                for (int frame = 0; frame < 2400 && !boss.IsDead; ++frame)
                {
                    // The test is about the boss's course, not the player's survival.
                    player.HP = player.MaxHP;
                    if (!RunningGame.PressedKeys().Remove(Keys.J))
                        RunningGame.PressedKeys().Add(Keys.J);
                    i_game.Step(STEP);
                    if (states.LastOrDefault() != State(boss))
                        states.Add(State(boss));
                }
                RunningGame.PressedKeys().Remove(Keys.J);
                dead = boss.IsDead;
                boss.Active = false;
            });

            Assert.True(failure == null, failure?.ToString());
            // The course must start with StateAppear, include at least one attack state beyond
            // appear, idle and dead, and end in StateDead.
            Assert.Equal("StateAppear", states.First());
            Assert.Contains(states, s => s != "StateAppear" && s != "StateIdle" && s != "StateDead");
            Assert.Equal("StateDead", states.Last());
            Assert.True(dead);
        }

        [Fact]
        public void Knife_MeleeOnThePatrolAtHandKillsIt()
        {
            bool attacked = false;
            // Starts at 1, so if the game run stops before the assignment, the Equal(0) check
            // fails.
            int hp = 1;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                // 24 pixels ahead puts the Patrol within knife reach.
                var patrol = (Enemy)Spawn("Enemy\\Patrol", Ahead(player, 24));
                // One press of the melee key: the blade is out on frames 3 to 6 of the swing.
                RunningGame.PressedKeys().Add(Keys.I);
                i_game.Step(STEP);
                RunningGame.PressedKeys().Remove(Keys.I);
                StepUntil(i_game, () =>
                {
                    attacked |= player.IsMeleeAttacking;
                    // Stops on the Patrol's death or once a swing has started and ended; the HP
                    // must then be exactly 0.
                    return patrol.HP <= 0 || (attacked && !player.IsMeleeAttacking);
                }, 240);
                hp = patrol.HP;
                patrol.Active = false;
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.True(attacked);
            Assert.Equal(0, hp);
        }

        /// <summary>
        /// The item in the given equipped slot (as the loadout puts it there), selected with its
        /// slot key and used with the shoot key.
        /// </summary>
        private static void UseItem(RunningGame.SteppedGame i_game, Player i_player, int i_iSlot, ItemType i_item)
        {
            // The equipped slot and the inventory count are both set to 3, so the item can be
            // used.
            i_player.Invntry.EquippedItems[i_iSlot].ItmType = i_item;
            i_player.Invntry.EquippedItems[i_iSlot].QTY = 3;
            i_player.Invntry.ItemQty[(int)i_item] = 3;
            // Items are only selected and used from an idle stance, with no melee running.
            StepUntil(i_game, () => !i_player.IsMeleeAttacking && State(i_player) == "StateIdle", 600);
            // C selects slot 0 and V slot 1; each Tap of 2 frames is one press and release, then J
            // uses the item.
            Tap(i_game, i_iSlot == 0 ? Keys.C : Keys.V, 2, () => false);
            Tap(i_game, Keys.J, 2, () => false);
        }

        [Fact]
        public void Grenade_ThrownExplodesOnThePatrolAhead()
        {
            bool thrown = false;
            int hp = 1;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                var patrol = (Enemy)Spawn("Enemy\\Patrol", Ahead(player, 48));
                UseItem(i_game, player, 0, ItemType.GrenadeItem);
                StepUntil(i_game, () =>
                {
                    // Records whether a live grenade existed while waiting up to 300 frames for
                    // the Patrol's death.
                    thrown |= Scene2d.Active.GetGameObjectsOfType<Paris.Game.Actor.Projectiles.Grenade>().Any(g => g.Active);
                    return patrol.HP <= 0;
                }, 300);
                hp = patrol.HP;
                patrol.Active = false;
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.True(thrown);
            Assert.Equal(0, hp);
        }

        [Fact]
        public void C4_SetThenSetOffKillsThePatrolBeside()
        {
            string log = "";
            bool set = false;
            int hp = 1;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                var patrol = (Enemy)Spawn("Enemy\\Patrol", Ahead(player, 40));
                UseItem(i_game, player, 1, ItemType.C4Item);
                // The charge counts as set once the player is idle again and an active C4 has
                // reached its idle state on the ground.
                StepUntil(i_game, () => State(player) == "StateIdle" && Scene2d.Active.GetGameObjectsOfType<C4>().Any(c => c.Active && State(c) == "StateIdle"), 120);
                C4 charge = Scene2d.Active.GetGameObjectsOfType<C4>().FirstOrDefault(c => c.Active);
                set = charge != null;
                // The same item again sets off the charge that is down.
                StepUntil(i_game, () => false, 30);
                // Taps J until the charge explodes; a null charge stops the wait instead of
                // failing inside the loop.
                Tap(i_game, Keys.J, 60, () => charge == null || State(charge) == "StateExplode");
                // A snapshot of positions and states used as the failure message if the Patrol
                // survives.
                log = "player " + player.Position + " " + State(player) + " c4 " + (charge == null ? "none" : charge.Position + " " + State(charge)) + " patrol " + patrol.Position + " " + State(patrol);
                StepUntil(i_game, () => patrol.HP <= 0, 300);
                hp = patrol.HP;
                patrol.Active = false;
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.True(set);
            Assert.True(hp == 0, log);
        }

        /// <summary>
        /// The main HUD keeps its state machine in a private field, read by reflection to see which
        /// HUD state is current.
        /// </summary>
        private static readonly FieldInfo ms_hudFsm = typeof(Paris.Game.HUD.MainHUD).GetField("m_fsm", BindingFlags.Instance | BindingFlags.NonPublic);

        [Fact]
        public void PlayerKilled_UsesATryAndComesBackThenWithNoTryLeftTheMissionFails()
        {
            var states = new List<string>();
            int triesBefore = 0, triesAfter = 0, hpBack = 0;
            string hudState = null;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                // The try count before dying, compared with the count after to show one try was
                // spent.
                triesBefore = GameInfo.Singleton.NumberOfTriesLeft;
                // A Patrol on top of the player and 1 HP make his death quick.
                var patrol = (Enemy)Spawn("Enemy\\Patrol", player.Position);
                player.HP = 1;
                StepUntil(i_game, () =>
                {
                    if (states.LastOrDefault() != State(player))
                        states.Add(State(player));
                    // The patrol has done its work once the player is down.
                    if (State(player) == "StateDead")
                        patrol.Active = false;
                    // The wait ends once he has been dead and left StateDead, that is, once he has
                    // come back.
                    return states.Contains("StateDead") && State(player) != "StateDead";
                }, 1200);
                triesAfter = GameInfo.Singleton.NumberOfTriesLeft;
                hpBack = player.HP;

                // With no try left, the next death is the mission's failure.
                GameInfo.Singleton.NumberOfTriesLeft = 0;
                StepUntil(i_game, () => false, 60);
                patrol = (Enemy)Spawn("Enemy\\Patrol", player.Position);
                player.HP = 1;
                var hud = (Paris.Game.HUD.MainHUD)Scene2d.Active.HUD;
                StepUntil(i_game, () => ((FSM)ms_hudFsm.GetValue(hud)).CurrentStateName == "StateMissionFailed", 1200);
                hudState = ((FSM)ms_hudFsm.GetValue(hud)).CurrentStateName;
                patrol.Active = false;
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.Contains("StateDead", states);
            Assert.Equal(triesBefore - 1, triesAfter);
            // Back with more than the 1 HP he died with, so he respawned with his health restored.
            Assert.True(hpBack > 1);
            Assert.Equal("StateMissionFailed", hudState);
        }

        [Fact]
        public void Breakable_ShotBreaks()
        {
            int hp = 1;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                var crate = (BreakableObject)Spawn("Objects\\BreakableObject", Ahead(player, 60));
                // J is tapped until the crate's HP reaches 0, then 30 frames pass before its HP is
                // read.
                Tap(i_game, Keys.J, 120, () => crate.HP <= 0);
                StepUntil(i_game, () => false, 30);
                hp = crate.HP;
                crate.Active = false;
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.Equal(0, hp);
        }

        [Fact]
        public void CapyGirlRider_WithNoPlayerInSightLeavesIdleToWalk()
        {
            var states = new List<string>();
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                var rider = (Enemy)Spawn("Enemy\\CapyGirlRider", Ahead(player, 150));
                // Every frame's state is recorded for 30 frames; the distinct states must be
                // exactly StateIdle then StateWalk, in that order.
                StepUntil(i_game, () => { states.Add(State(rider)); return false; }, 30);
                rider.Active = false;
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.Equal(new[] { "StateIdle", "StateWalk" }, states.Distinct());
        }

        [Fact]
        public void Ladder_UpClimbsIt()
        {
            var states = new List<string>();
            float startY = 0, endY = 0;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                StepUntil(i_game, () => State(player) == "StateIdle", 300);
                // The ladder is spawned at his feet, and its Zone set to a strip 16 wide and 96
                // tall centred on it and rising above it; one step lets the game see it.
                var ladder = (Ladder)Spawn("Objects\\Ladder", player.Position);
                ladder.Zone = new Rectangle(-8, -96, 16, 96);
                i_game.Step(STEP);
                startY = player.Position.Y;
                // Holding W, the up key, for 90 frames should climb; Y decreases going up, so the
                // end must be more than 8 pixels above the start.
                Hold(i_game, Keys.W, 90, () =>
                {
                    if (states.LastOrDefault() != State(player))
                        states.Add(State(player));
                    return false;
                });
                endY = player.Position.Y;
                ladder.Active = false;
                // The ladder is removed and K, the jump key, held for 2 frames to leave the climb
                // before the test waits for idle.
                Hold(i_game, Keys.K, 2);
                StepUntil(i_game, () => State(player) == "StateIdle", 300);
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.Contains("StateClimb", states);
            Assert.True(endY < startY - 8, startY + " -> " + endY);
        }

        [Fact]
        public void ZipLine_JumpedOntoCarriesThePlayerAlong()
        {
            var states = new List<string>();
            float startX = 0, endX = 0;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                StepUntil(i_game, () => State(player) == "StateIdle", 300);
                // A line sloping down to the right, just above the player's head.
                var line = (ZipLine)Spawn("Objects\\ZipLine", player.Position + new Vector3(-40, -56, 0));
                line.End = new Vector2(player.Position.X + 300, player.Position.Y - 40);
                // Spawning alone does not put the line in the player spawner's ZipLines list; it
                // is added here and removed again afterwards.
                PlayerSpawner.Singleton.ZipLines.Add(line);
                startX = player.Position.X;
                // A 20-frame jump on K, then 90 frames of recorded states; he must end more than
                // 16 pixels right of where he started.
                Hold(i_game, Keys.K, 20);
                StepUntil(i_game, () =>
                {
                    if (states.LastOrDefault() != State(player))
                        states.Add(State(player));
                    return false;
                }, 90);
                endX = player.Position.X;
                PlayerSpawner.Singleton.ZipLines.Remove(line);
                line.Active = false;
                StepUntil(i_game, () => State(player) == "StateIdle", 300);
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.Contains("StateZipLine", states);
            Assert.True(endX > startX + 16, startX + " -> " + endX);
        }

        [Fact]
        public void Door_UpInFrontTakesThePlayerToItsExit()
        {
            var states = new List<string>();
            Vector3 exitAt = Vector3.Zero, endAt = Vector3.Zero;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                var door = (Door)Spawn("Objects\\Door", player.Position);
                var exit = (Door)Spawn("Objects\\Door", player.Position + new Vector3(160, 0, 0));
                // Both doors get the same zone, 32 wide and 48 tall above their base, and the
                // first door's exit is a handle to the second, 160 to the right.
                door.Zone = exit.Zone = new Rectangle(-16, -48, 32, 48);
                door.Exit = new Paris.Engine.GameObject.GameObjectHandle(exit);
                exitAt = exit.Position;
                StepUntil(i_game, () => false, 10);
                // Two frames of W in front of the door starts the walk-in; the wait ends once he
                // stands within 2 pixels of the exit's X.
                Hold(i_game, Keys.W, 2);
                StepUntil(i_game, () =>
                {
                    if (states.LastOrDefault() != State(player))
                        states.Add(State(player));
                    return Math.Abs(player.Position.X - exitAt.X) < 2;
                }, 600);
                endAt = player.Position;
                door.Active = exit.Active = false;
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.Contains("StateWalkInDoor", states);
            Assert.True(Math.Abs(endAt.X - exitAt.X) < 2, exitAt + " / " + endAt);
        }

        /// <summary>
        /// The personal HUD's last active-reload result lives in a private field, read here by
        /// reflection.
        /// </summary>
        private static readonly FieldInfo ms_hudReloadZone = typeof(Paris.Game.HUD.MKHud).GetField("m_activeReloadZone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Reload pressed again while the reload runs, when its progress is at the given percent of
        /// the reload (the player watching it): returns what the HUD was told.
        /// </summary>
        private static ActiveReloadZone ActiveReloadAt(RunningGame.SteppedGame i_game, Player i_player, float i_fPercent)
        {
            // GetReloadPercentage is a fraction, so it is scaled by 100 to compare with a percent;
            // a percent of 0 is met at once, so Space is pressed as soon as the reload starts.
            StepUntil(i_game, () => i_player.Weapon.GetReloadPercentage() * 100 >= i_fPercent, 300);
            Hold(i_game, Keys.Space, 1);
            return (ActiveReloadZone)ms_hudReloadZone.GetValue(i_player.PersonalHUD);
        }

        [Fact]
        public void Reload_ActiveReloadInItsZonesEndsItAtOnceAndGreenPowersTheMissingRoundsAMissWaitsItOut()
        {
            int maxAmmo = 0, ammoAfterGreen = 0, bonusAfterGreen = 0, ammoAfterYellow = 0, bonusAfterYellow = 0, ammoAfterFail = 0;
            bool emptied = false, greenDone = false, yellowDone = false, failedStillReloading = false;
            float shotDamage = 0, expectedDamage = 0, failedFrames = 0, reloadFrames = 0;
            var zones = new List<ActiveReloadZone>();
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                Gun gun = player.Weapon;
                // A first reload on R fills the clip, so the shots below empty a full clip.
                Tap(i_game, Keys.R, 2, () => false);
                StepUntil(i_game, () => !gun.Reloading, 300);
                maxAmmo = gun.MaxAmmo;

                // Shooting the clip empty starts the reload; pressed in the green zone, it ends there.
                Tap(i_game, Keys.J, 240, () => gun.Reloading);
                emptied = gun.Reloading;
                // Pressed halfway through the green zone; the next step shows whether the reload
                // ended there.
                zones.Add(ActiveReloadAt(i_game, player, (gun.GreenZoneStart + gun.GreenZoneEnd) / 2f));
                i_game.Step(STEP);
                greenDone = !gun.Reloading;
                ammoAfterGreen = gun.Ammo;
                // After a green reload the bonus round count equals the full clip.
                bonusAfterGreen = gun.ActiveReloadBullets;
                // The active projectiles before the shot are remembered, so the one found next is
                // the new round fired by the player.
                var before = Scene2d.Active.GetGameObjectsOfType<Paris.Game.Actor.Projectiles.Projectile>().Where(b => b.Active).ToList();
                Tap(i_game, Keys.J, 30, () => gun.Ammo < maxAmmo);
                var shot = (MKDamageInfo)Scene2d.Active.GetGameObjectsOfType<Paris.Game.Actor.Projectiles.Projectile>()
                    .First(b => b.Active && !before.Contains(b) && b.GetAttackBoxDamageInfo().Owner == player).GetAttackBoxDamageInfo();
                shotDamage = shot.Damage;
                // The shot's expected damage is the gun's raw power times 1.1, doubled when
                // critical and halved when missed; the actual damage must match to 3 decimal
                // places.
                expectedDamage = gun.RawPower * 1.1f * (shot.IsCritical ? 2 : 1) / (shot.IsMissed ? 2 : 1);

                // Space reloads; pressed past the green zone, in the yellow, it ends there too.
                Hold(i_game, Keys.Space, 1);
                // Halfway between the green zone's end and the yellow zone's end; the reload must
                // end there with the clip full and no bonus rounds.
                zones.Add(ActiveReloadAt(i_game, player, (gun.GreenZoneEnd + gun.YellowZoneEnd) / 2f));
                i_game.Step(STEP);
                yellowDone = !gun.Reloading;
                ammoAfterYellow = gun.Ammo;
                bonusAfterYellow = gun.ActiveReloadBullets;

                // Pressed at once, it fails: a second press does nothing and the reload runs whole.
                Tap(i_game, Keys.J, 30, () => gun.Ammo < maxAmmo);
                Hold(i_game, Keys.Space, 1);
                zones.Add(ActiveReloadAt(i_game, player, 0));
                // A further press during a failed reload must change nothing: the gun keeps
                // reloading and stays marked as failed.
                Hold(i_game, Keys.Space, 1);
                failedStillReloading = gun.Reloading && gun.ActiveReloadFailed;
                StepUntil(i_game, () =>
                {
                    ++failedFrames;
                    return !gun.Reloading;
                }, 600);
                // The frame count the whole reload should take at 60 frames a second; with a
                // 2-second reload that is 120 frames, so the failed reload must run more than 110.
                reloadFrames = gun.ReloadSpeed * 60;
                ammoAfterFail = gun.Ammo;
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.True(emptied);
            Assert.Equal(new[] { ActiveReloadZone.Green, ActiveReloadZone.Yellow, ActiveReloadZone.Failed }, zones);
            Assert.True(greenDone);
            Assert.Equal(maxAmmo, ammoAfterGreen);
            Assert.Equal(maxAmmo, bonusAfterGreen);
            Assert.Equal(expectedDamage, shotDamage, 3);
            Assert.True(yellowDone);
            Assert.Equal(maxAmmo, ammoAfterYellow);
            Assert.Equal(0, bonusAfterYellow);
            Assert.True(failedStillReloading);
            Assert.True(failedFrames > reloadFrames - 10, failedFrames + " / " + reloadFrames);
            Assert.Equal(maxAmmo, ammoAfterFail);
        }

        /// <summary>
        /// Fights the boss with the keyboard until it is dead (at most the given frames): walks to
        /// where the boss can be hit from, then faces it and fires (aiming up if asked), and
        /// reloads an empty clip; then walks back. Returns the boss's states in the order it went
        /// through them, each with the HP it had when it left it, and whether it died.
        /// </summary>
        private static List<Tuple<string, int>> FightBoss(RunningGame.SteppedGame i_game, Player i_player, Boss i_boss, Func<float> i_standAt, bool i_bAimUp, int i_frames, out bool o_bDead)
        {
            var states = new List<Tuple<string, int>>();
            // Every key the fight may press; all are released at the start of each frame, so each
            // frame presses only what it needs.
            var keys = new[] { Keys.A, Keys.D, Keys.W, Keys.J, Keys.Space };
            float startX = i_player.Position.X;
            for (int frame = 0; frame < i_frames && !i_boss.IsDead; ++frame)
            {
                // The test is about the boss's course, not the player's survival.
                i_player.HP = i_player.MaxHP;
                float x = i_standAt();
                // Within 12 pixels of the spot he stands and shoots; farther off he walks toward
                // it.
                bool walk = Math.Abs(x - i_player.Position.X) > 12;
                bool right = walk ? x > i_player.Position.X : i_boss.Position.X > i_player.Position.X;
                foreach (Keys key in keys)
                    RunningGame.PressedKeys().Remove(key);
                // A direction key is pressed to walk, or for one frame to turn toward the boss
                // when he faces away.
                if (walk || right != i_player.IsFacingRight)
                    RunningGame.PressedKeys().Add(right ? Keys.D : Keys.A);
                if (i_bAimUp)
                    RunningGame.PressedKeys().Add(Keys.W);
                // Fires only while standing, and only on even frames so each shot is a new press;
                // an empty clip gets Space instead of J.
                if (!walk && frame % 2 == 0 && !i_player.Weapon.Reloading)
                    RunningGame.PressedKeys().Add(i_player.Weapon.Ammo > 0 ? Keys.J : Keys.Space);
                // The state is read before the step and the HP after it, so the HP stored with a
                // state is the HP at the end of the last frame that began in that state.
                string state = State(i_boss);
                i_game.Step(STEP);
                // A new entry starts when the state changes; otherwise the last entry's HP is
                // replaced with the current value.
                if (states.Count == 0 || states.Last().Item1 != state)
                    states.Add(Tuple.Create(state, i_boss.HP));
                else
                    states[states.Count - 1] = Tuple.Create(state, i_boss.HP);
            }
            foreach (Keys key in keys)
                RunningGame.PressedKeys().Remove(key);
            // A final entry records the state and HP after the fight, including when the frame
            // limit ran out.
            states.Add(Tuple.Create(State(i_boss), i_boss.HP));
            o_bDead = i_boss.IsDead;
            // Back to where the fight started, facing on into the level, for the tests that go on
            // from there.
            Hold(i_game, startX > i_player.Position.X ? Keys.D : Keys.A, 600, () => Math.Abs(startX - i_player.Position.X) < 8);
            if (!i_player.IsFacingRight)
                Hold(i_game, Keys.D, 1);
            return states;
        }

        /// <summary>
        /// Walks the player to open ground in the middle of the intro level, where a boss's fight
        /// zone (512 wide around its spot) stays inside the level's walls; returns where the
        /// player stood and which way he faced, for WalkBack.
        /// </summary>
        private static Player InOpenGround(RunningGame.SteppedGame i_game, out Vector3 o_from, out bool o_facingRight)
        {
            Player player = InIntroMission(i_game);
            o_from = player.Position;
            o_facingRight = player.IsFacingRight;
            // Walks to within 8 pixels of X = 400, the open ground, for at most 300 frames, then
            // waits for him to stand idle.
            Hold(i_game, player.Position.X < 400 ? Keys.D : Keys.A, 300, () => Math.Abs(player.Position.X - 400) < 8);
            StepUntil(i_game, () => State(player) == "StateIdle", 120);
            return player;
        }

        /// <summary>The player walks back to where the other tests left him, facing as he did.</summary>
        private static void WalkBack(RunningGame.SteppedGame i_game, Player i_player, Vector3 i_from, bool i_bFacingRight)
        {
            StepUntil(i_game, () => State(i_player) == "StateIdle", 300);
            // Back to within 4 pixels of the spot he came from; a one-frame press turns him if his
            // facing differs.
            Hold(i_game, i_player.Position.X < i_from.X ? Keys.D : Keys.A, 300, () => Math.Abs(i_player.Position.X - i_from.X) < 4);
            if (i_player.IsFacingRight != i_bFacingRight)
                Hold(i_game, i_bFacingRight ? Keys.D : Keys.A, 1);
        }

        /// <summary>
        /// The player fights the boss until it is dying (in its dead state, playing its death):
        /// turns to face it, walks up to it when it is out of range, and shoots. Returns the boss's
        /// states in the order they came.
        /// </summary>
        private static List<string> Fight(RunningGame.SteppedGame i_game, Player i_player, Boss i_boss, int i_frames)
        {
            var states = new List<string>();
            for (int frame = 0; frame < i_frames && !i_boss.IsDying; ++frame)
            {
                // The test is about the boss's course, not the player's survival.
                i_player.HP = i_player.MaxHP;
                // Positive when the boss is to his right.
                float distance = i_boss.Position.X - i_player.Position.X;
                Keys toward = distance > 0 ? Keys.D : Keys.A;
                // Walks toward the boss for one frame when it is more than 8 pixels away on the
                // side he does not face, or more than 160 pixels away in either direction;
                // otherwise he toggles J to shoot.
                if ((Math.Abs(distance) > 8 && (distance > 0) != i_player.IsFacingRight) || Math.Abs(distance) > 160)
                {
                    RunningGame.PressedKeys().Remove(Keys.J);
                    RunningGame.PressedKeys().Add(toward);
                    i_game.Step(STEP);
                    RunningGame.PressedKeys().Remove(toward);
                }
                else
                {
                    if (!RunningGame.PressedKeys().Remove(Keys.J))
                        RunningGame.PressedKeys().Add(Keys.J);
                    i_game.Step(STEP);
                }
                if (states.LastOrDefault() != State(i_boss))
                    states.Add(State(i_boss));
            }
            RunningGame.PressedKeys().Remove(Keys.J);
            return states;
        }

        [Fact]
        public void WarDroid_ShotInFrontOnlyWhileItsShieldIsOpen_DiesThroughItsPatterns()
        {
            var states = new List<Tuple<string, int>>();
            bool dead = false;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                var boss = (Boss)Spawn("Enemy\\WarDroid", player.Position + new Vector3(200, 0, 0));
                // In front of it: from behind only its high weak spot can be hit.
                states = FightBoss(i_game, player, boss, () => boss.Position.X + (boss.IsFacingRight ? 110 : -110), false, 3600, out dead);
                boss.Active = false;
            });

            Assert.True(failure == null, failure?.ToString());
            string course = string.Join(" ", states.Select(s => s.Item1 + ":" + s.Item2));
            // States before the boss's entrance are skipped; the first one after them must be
            // StateEnter.
            Assert.Equal("StateEnter", states.First(s => s.Item1 != "StateWaitToEnter").Item1);
            // HP is lost only in the states that open the shield (or turn it away).
            int hp = states.First().Item2;
            // Each entry's HP is the HP at the end of that state, so a drop from the previous
            // entry means HP was lost during it; the final entry, added after the fight, is left
            // out.
            foreach (var state in states.Take(states.Count - 1))
            {
                if (state.Item2 < hp)
                    Assert.True(new[] { "StateShootBig", "StateShootGrenade", "StateTurn" }.Contains(state.Item1), course);
                hp = state.Item2;
            }
            // At least one of its movement or shooting patterns must have been seen.
            Assert.Contains(states, s => s.Item1 == "StateJumpOnPlayer" || s.Item1 == "StateJumpOnSide" || s.Item1 == "StateWalkBack" || s.Item1 == "StateShoot");
            Assert.True(dead, course);
        }

        [Fact]
        public void MegaMandrake_RisesSpawnsMandrakesAndDiesUnderFire()
        {
            var states = new List<Tuple<string, int>>();
            int spawned = 0, flashes = 0, explosions = 0;
            bool dead = false;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                var boss = (Boss)Spawn("Enemy\\MegaMandrake", player.Position + new Vector3(200, 0, 0));
                // He holds the spot he stood at when the boss appeared, while it rises and spawns
                // its mandrakes.
                float standAt = player.Position.X;
                states = FightBoss(i_game, player, boss, () => standAt, false, 3600, out dead);
                // Mandrakes are found by type name among the active enemies and counted, then
                // deactivated so they do not act on during the wait below.
                List<Enemy> mandrakes = Scene2d.Active.GetGameObjectsOfType<Enemy>().Where(e => e.Active && e.GetType().Name == "Mandrake").ToList();
                spawned = mandrakes.Count;
                foreach (Enemy mandrake in mandrakes)
                    mandrake.Active = false;
                // Once its death has played, the corpse lies still for longer than one more Die
                // (47 frames of 0.1 s): no flash and no new frame-38 explosion.
                StepUntil(i_game, () => boss.Animator.CurrentFrameID == boss.Animator.CurrentAnimationFrameCount - 1, 600);
                // The explosions already active are noted, so only ones that first appear during
                // the wait are counted.
                var exploding = new HashSet<BigExplosionFX>(Scene2d.Active.GetGameObjectsOfType<BigExplosionFX>().Where(x => x.Active));
                for (int frame = 0; frame < 360; ++frame)
                {
                    i_game.Step(STEP);
                    flashes += Scene2d.Active.FlashColor != Scene2d.SCENE2D_FLASH_OFF ? 1 : 0;
                    var active = Scene2d.Active.GetGameObjectsOfType<BigExplosionFX>().Where(x => x.Active).ToList();
                    // Counts each explosion once, in the frame it first shows up as active, by
                    // comparing with the set active a frame earlier.
                    explosions += active.Count(x => !exploding.Contains(x));
                    exploding = new HashSet<BigExplosionFX>(active);
                }
                boss.Active = false;
            });

            Assert.True(failure == null, failure?.ToString());
            string course = string.Join(" ", states.Select(s => s.Item1 + ":" + s.Item2));
            Assert.Equal("StateIntro", states.First(s => s.Item1 != "StateWaitToEnter").Item1);
            Assert.Contains(states, s => s.Item1 == "StateSpawnMandrakes");
            Assert.True(spawned > 0, course);
            Assert.True(dead, course);
            Assert.Equal(0, flashes);
            Assert.Equal(0, explosions);
        }

        [Fact]
        public void Harrier_ShotFromBelowCrashesWhenDamagedAndDies()
        {
            var states = new List<Tuple<string, int>>();
            bool dead = false;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                var boss = (Boss)Spawn("Enemy\\Harrier", player.Position + new Vector3(200, 0, 0));
                // Under the jet, aiming up.
                states = FightBoss(i_game, player, boss, () => boss.Position.X, true, 3600, out dead);
                boss.Active = false;
            });

            Assert.True(failure == null, failure?.ToString());
            string course = string.Join(" ", states.Select(s => s.Item1 + ":" + s.Item2));
            // The first entry whose HP is below the starting HP; the state it was lost in must not
            // be StateIdle.
            int firstHit = states.FindIndex(s => s.Item2 < states.First().Item2);
            int crash = states.FindIndex(s => s.Item1 == "StateDamagedFall");
            Assert.True(firstHit >= 0 && states[firstHit].Item1 != "StateIdle", course);
            // Below 30% of its HP it drops its attack run and crashes.
            Assert.True(crash > firstHit, course);
            Assert.True(dead, course);
        }

        [Fact]
        public void Elevator_ComesToThePlayerThenUpTakesHimToTheFloorAboveAndDownBack()
        {
            var states = new List<string>();
            float startY = 0, topY = 0, endY = 0;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                // Two floors, the player's and one 96 above, and the elevator on the upper one: it
                // comes down to the player waiting in its shaft.
                startY = player.Position.Y;
                var upper = Spawn("Objects\\ElevatorFloor", player.Position + new Vector3(0, -96, 0));
                var lower = Spawn("Objects\\ElevatorFloor", player.Position);
                var elevator = (Elevator)Spawn("Objects\\Elevator", player.Position + new Vector3(0, -96, 0));
                // Records the elevator's state when it changes and always returns false, so in the
                // waits below it logs every frame and leaves the ending to the condition after it.
                Func<bool> record = () =>
                {
                    if (states.LastOrDefault() != State(elevator))
                        states.Add(State(elevator));
                    return false;
                };
                // Waits for the elevator to come down and rest idle within 4 pixels of the
                // player's floor.
                StepUntil(i_game, () => record() || State(elevator) == "StateIdle" && elevator.Position.Y > startY - 4, 300);
                StepUntil(i_game, () => false, 10);
                // Two frames of W send it up; it must stop idle more than 90 pixels higher, and
                // two frames of S then bring it back down.
                Hold(i_game, Keys.W, 2);
                StepUntil(i_game, () => record() || State(elevator) == "StateIdle" && elevator.Position.Y < startY - 90, 300);
                StepUntil(i_game, () => false, 30);
                topY = player.Position.Y;
                Hold(i_game, Keys.S, 2);
                StepUntil(i_game, () => record() || State(elevator) == "StateIdle" && elevator.Position.Y > startY - 4, 300);
                StepUntil(i_game, () => false, 30);
                endY = player.Position.Y;
                elevator.Active = upper.Active = lower.Active = false;
            });

            Assert.True(failure == null, failure?.ToString());
            // Exactly three vertical moves: down to the player, up, and down again.
            Assert.Equal(3, states.Count(s => s == "StateMoveVertical"));
            Assert.True(topY < startY - 90, startY + " -> " + topY);
            Assert.True(Math.Abs(endY - startY) < 4, startY + " -> " + topY + " -> " + endY);
        }

        [Fact]
        public void Platform_CarriesThePlayerStandingOnIt()
        {
            var states = new List<string>();
            float startX = 0, endX = 0;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                // Clear of the level's left wall, which the platform heads for first.
                Hold(i_game, Keys.D, 60);
                StepUntil(i_game, () => State(player) == "StateIdle", 300);
                // A platform moving to and fro, its top under the player's feet, as a scene sets
                // one up before its Reset.
                var platform = (Platform)Spawn("Objects\\Platform", player.Position + new Vector3(0, 8, 0));
                platform.MovePattern = Platform.MovingPatterns.Horizontal;
                platform.MovingZone = new Rectangle(-64, -8, 128, 16);
                platform.Reset();
                startX = player.Position.X;
                StepUntil(i_game, () =>
                {
                    if (states.LastOrDefault() != State(platform))
                        states.Add(State(platform));
                    return false;
                }, 45);
                endX = player.Position.X;
                platform.Active = false;
                StepUntil(i_game, () => State(player) == "StateIdle", 300);
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.Contains("StateMoveHorizontal", states);
            // After 45 frames he must be more than 30 pixels left of where he started, carried by
            // the platform.
            Assert.True(endX < startX - 30, startX + " -> " + endX);
        }

        [Fact]
        public void TrapDoor_StoodOnOpensAndThePlayerFallsThrough()
        {
            var states = new List<string>();
            float startY = 0, fallenY = 0, endY = 0;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                // Under his feet, where he stands still (the tests after this one go on from there).
                var trap = (Actor2d)Spawn("Objects\\TrapDoor", player.Position);
                startY = player.Position.Y;
                StepUntil(i_game, () =>
                {
                    if (states.LastOrDefault() != State(trap))
                        states.Add(State(trap));
                    // Records the trap door's states until he has dropped more than 12 pixels
                    // below where he stood.
                    return player.Position.Y > startY + 12;
                }, 180);
                fallenY = player.Position.Y;
                // Once it has shut again, the player jumps back up onto it.
                StepUntil(i_game, () => State(trap) == "StateClose", 300);
                StepUntil(i_game, () => false, 30);
                Hold(i_game, Keys.K, 10);
                StepUntil(i_game, () => State(player) == "StateIdle", 300);
                endY = player.Position.Y;
                trap.Active = false;
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.Contains("StateOpen", states);
            Assert.True(fallenY > startY + 12, startY + " -> " + fallenY);
            // He must end within 2 pixels of his starting height, standing on the shut door.
            Assert.True(Math.Abs(endY - startY) < 2, startY + " -> " + fallenY + " -> " + endY);
        }

        [Fact]
        public void WallSentryGun_ShootsItsBurstAtThePlayerAndHurtsHim()
        {
            var states = new List<string>();
            int hpBefore = 0, hpAfter = 0;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                hpBefore = player.HP;
                // Mounted at the player's height ahead of him, facing him.
                var sentry = (Enemy)Spawn("Enemy\\SentryGunWall", Ahead(player, 80) + new Vector3(0, -12, 0));
                sentry.FaceRightOnStart = !player.IsFacingRight;
                sentry.Reset();
                StepUntil(i_game, () =>
                {
                    if (states.LastOrDefault() != State(sentry))
                        states.Add(State(sentry));
                    return player.HP < hpBefore;
                }, 300);
                hpAfter = player.HP;
                sentry.Active = false;
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.Contains("StateShoot", states);
            Assert.True(hpAfter < hpBefore, hpBefore + " -> " + hpAfter);
        }

        [Fact]
        public void TowerSentryGun_AfterItsBurstGoesBackToIdle()
        {
            var states = new List<string>();
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                var sentry = (Enemy)Spawn("Enemy\\SentryGunTower", Ahead(player, 100));
                StepUntil(i_game, () =>
                {
                    // His HP is refilled each frame, so the test follows only the gun's cycle.
                    player.HP = player.MaxHP;
                    if (states.LastOrDefault() != State(sentry))
                        states.Add(State(sentry));
                    // States before the first shot are skipped; the wait ends once an idle state
                    // has followed a shot.
                    return states.SkipWhile(s => s != "StateShoot").Contains("StateIdle");
                }, 600);
                sentry.Active = false;
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.Contains("StateIdle", states.SkipWhile(s => s != "StateShoot"));
        }

        [Fact]
        public void AutoCarrier_WaitsASecondInIdleBeforeEveryJump()
        {
            var idleFrames = new List<int>();
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                var carrier = (Enemy)Spawn("Enemy\\AutoCarrier", Ahead(player, 200));
                int frames = 0;
                bool landed = false;
                StepUntil(i_game, () =>
                {
                    player.HP = player.MaxHP;
                    string state = State(carrier);
                    // Idle frames are counted only between a landing and the next jump, so the
                    // idle before the first jump does not count.
                    if (state == "StateLand")
                        landed = true;
                    else if (landed && state == "StateIdle")
                        ++frames;
                    else if (landed && state == "StateJump")
                    {
                        idleFrames.Add(frames);
                        frames = 0;
                        landed = false;
                    }
                    // Stops after two landing-to-jump gaps have been measured.
                    return idleFrames.Count == 2;
                }, 900);
                carrier.Active = false;
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.Equal(2, idleFrames.Count);
            // Each gap must be at least 55 frames, a little under a second at 60 frames a second.
            Assert.True(idleFrames.All(f => f >= 55), string.Join(", ", idleFrames));
        }

        [Fact]
        public void BoomerangBilly_ThrowsAgainAfterItsBoomerangHitThePlayer()
        {
            int throws = 0, hits = 0;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                var billy = (Enemy)Spawn("Enemy\\BoomerangBilly", Ahead(player, 80));
                bool flew = false;
                int hp = player.HP;
                StepUntil(i_game, () =>
                {
                    // A hit is counted when his HP fell below the value refilled a frame earlier;
                    // his HP is then refilled again.
                    if (player.HP < hp)
                        ++hits;
                    player.HP = hp = player.MaxHP;
                    // A throw is counted on the frame a boomerang owned by this enemy first
                    // becomes active, not on every frame it flies.
                    bool flying = Scene2d.Active.GetGameObjectsOfType<Paris.Game.Actor.Projectiles.Boomerang>().Any(b => b.Active && b.Owner == billy);
                    if (flying && !flew)
                        ++throws;
                    flew = flying;
                    return throws == 2;
                }, 900);
                billy.Active = false;
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.True(hits > 0);
            Assert.Equal(2, throws);
        }

        [Fact]
        public void FragmentShot_CutsItsOwnDamageAndLeavesTheOneItWasGivenWhole()
        {
            float given = 0, shot = 0;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                // The player bullet pool is added before Projectile.Spawn draws from it.
                GameObjectPoolManager.Singleton.AddPool(BulletData.PLAYER_BULLET_PROJECT, 1);
                // 20 damage and 10 incendiary damage make 30 in all.
                var dmg = new MKDamageInfo(player, 20, 10, ElementalType.Incendiary);
                var bullet = Paris.Game.Actor.Projectiles.Projectile.Spawn(player, player.Position + new Vector3(0, -20, 0),
                    new Vector3(player.IsFacingRight ? 300 : -300, 0, 0), dmg, ProjectileSettingType.PlayerFragment, false);
                given = dmg.Damage + dmg.ElementalDamage;
                // The fragment shot's own total must be 30 × 0.35 = 10.5, while the damage info
                // handed in still sums to 30 afterwards.
                shot = bullet.GetAttackBoxDamageInfo().Damage + ((MKDamageInfo)bullet.GetAttackBoxDamageInfo()).ElementalDamage;
                bullet.Active = false;
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.Equal(30f, given);
            Assert.Equal(30f * 0.35f, shot, 3);
        }

        [Theory]
        [InlineData("MetalWolf", "StateEnter")]
        [InlineData("MunsterLander", "StateActivating")]
        [InlineData("PrimeSoldier", "StateEnter")]
        public void Boss_EntersThenShotRunsItsAttacksToItsDeath(string i_sBoss, string i_sEntry)
        {
            var states = new List<string>();
            bool dying = false;
            Exception failure = RunningGame.Run(i_game =>
            {
                // Each boss fights on open ground, where its fight zone fits inside the level, and
                // the player walks back to his old spot afterwards.
                Player player = InOpenGround(i_game, out Vector3 from, out bool facingRight);
                var boss = (Boss)Spawn("Enemy\\" + i_sBoss, Ahead(player, 100));
                states = Fight(i_game, player, boss, 4800);
                dying = boss.IsDying;
                boss.Active = false;
                WalkBack(i_game, player, from, facingRight);
            });

            Assert.True(failure == null, failure?.ToString());
            // The first recorded state must be the boss's own entrance state, followed by at least
            // one attack state.
            Assert.Equal(i_sEntry, states.First());
            Assert.Contains(states, s => s != i_sEntry && s != "StateIdle" && s != "StateDead");
            Assert.True(dying, string.Join(", ", states));
        }

        [Fact]
        public void Neil_TalkedToFightsItsFirstFormTransformsAndDiesInItsSecond()
        {
            string waiting = null;
            var states = new List<string>();
            bool dying = false;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InOpenGround(i_game, out Vector3 from, out bool facingRight);
                // Spawned 40 ahead, close enough to talk to; after 10 frames it must still be
                // waiting to enter.
                var boss = (Boss)Spawn("Enemy\\Neil", Ahead(player, 40));
                StepUntil(i_game, () => false, 10);
                waiting = State(boss);
                // Talk to him (the shoot key near an NPC), then leave the talk: the fight starts.
                Tap(i_game, Keys.J, 30, () => player.PersonalHUD.InMenu);
                Tap(i_game, Keys.K, 120, () => State(boss) != "StateWaitToEnter");
                states = Fight(i_game, player, boss, 4800);
                dying = boss.IsDying;
                boss.Active = false;
                WalkBack(i_game, player, from, facingRight);
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.Equal("StateWaitToEnter", waiting);
            Assert.Equal("StateEnter", states.First());
            Assert.Contains("StateTransform", states);
            // StateCrazy8 must come after StateTransform, in his second form.
            Assert.Contains("StateCrazy8", states.SkipWhile(s => s != "StateTransform"));
            Assert.True(dying, string.Join(", ", states));
        }

        [Fact]
        public void BossKilledAsTheMainObjective_EndsTheMissionWithItsReportAndTheWayBackToCamp()
        {
            // Private 6, Revenge Raid: kill the Bigtank. Its body resting on the ground must count
            // as done dying, or the back-to-camp countdown waits for ever.
            bool completed = false;
            Paris.Game.HUD.SubMenu.MissionReport report = null;
            string camp = null;
            Exception failure = RunningGame.Run(i_game =>
            {
                // Starts the mission given by the rank and mission indices used here; the Bigtank
                // is already in its scene.
                Player player = MissionsTests.StartMission(i_game, 1, 5);
                Fight(i_game, player, Scene2d.Active.GetGameObjectsOfType<Bigtank>().First(), 4800);
                completed = MissionData.CurrentMission.MainMission.Completed;
                // After the fight, the report is shown and the return to camp made, and the scene
                // reached is checked to be camp.
                report = MissionsTests.ReportAndBackToCamp(i_game, player);
                camp = RunningGame.Current();
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.True(completed);
            Assert.NotNull(report);
            Assert.Equal(MissionData.HQ_SCENE, camp);
        }

        [Fact]
        public void MetalWolf_EntranceInSavingMissZeroLeavesNoFlashAndGoesOnToItsFight()
        {
            // General 3, Saving Miss Zero: the wolf's entrance flashes the view red on its frames 47
            // and 49; after it the level is seen again.
            string entered = null, after = null;
            // Starts as red, so the assert below passes only if the flash colour read after the
            // entrance is the off value.
            Color flash = Color.Red;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = MissionsTests.StartMission(i_game, 9, 2);
                var wolf = Scene2d.Active.GetGameObjectsOfType<Paris.Game.Actor.MetalWolf>().First();
                // Walks right until the wolf starts its entrance.
                Hold(i_game, Keys.D, 600, () => State(wolf) == "StateEnter");
                entered = State(wolf);
                // His HP is refilled while waiting for the wolf to leave StateEnter; one more step
                // lets its next state and the flash settle before they are read.
                StepUntil(i_game, () => { player.HP = player.MaxHP; return State(wolf) != "StateEnter"; }, 600);
                i_game.Step(STEP);
                after = State(wolf);
                flash = Scene2d.Active.FlashColor;
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.Equal("StateEnter", entered);
            Assert.Equal("StateRun", after);
            Assert.Equal(Scene2d.SCENE2D_FLASH_OFF, flash);
        }
    }
}
