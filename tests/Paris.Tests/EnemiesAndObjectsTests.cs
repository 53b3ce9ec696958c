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
            if (SpawnedPlayer() != null)
            {
                // Later tests go on from where the last one left the player: standing, unhurt.
                Player player = SpawnedPlayer();
                StepUntil(i_game, () => State(player) == "StateIdle" && !player.IsMeleeAttacking, 900);
                player.HP = player.MaxHP;
                StepUntil(i_game, () => false, 90);
                return player;
            }
            return RunningGame.StartIntroMission(i_game);
        }

        private static GameObject2d Spawn(string i_sTemplate, Vector3 i_vPosition)
        {
            GameObjectPoolManager.Singleton.AddPool(i_sTemplate, 1);
            return GameObjectPoolManager.Singleton.SpawnObject(i_sTemplate, i_vPosition, false, false);
        }

        /// <summary>Holds the key down for the given frames, then lets it go.</summary>
        private static void Hold(RunningGame.SteppedGame i_game, Keys i_key, int i_frames, Func<bool> i_until = null)
        {
            RunningGame.PressedKeys().Add(i_key);
            for (int frame = 0; frame < i_frames && (i_until == null || !i_until()); ++frame)
                i_game.Step(STEP);
            RunningGame.PressedKeys().Remove(i_key);
            i_game.Step(STEP);
        }

        /// <summary>Taps the key again and again (down one frame, up the next).</summary>
        private static void Tap(RunningGame.SteppedGame i_game, Keys i_key, int i_frames, Func<bool> i_until)
        {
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
                Player player = InIntroMission(i_game);
                // A drop is rolled against the loot table's no-drop weight: a few kills give one.
                for (int attempt = 0; attempt < 6 && dropped.Count == 0; ++attempt)
                {
                    player.HP = player.MaxHP;
                    var patrol = (Enemy)Spawn("Enemy\\Patrol", Ahead(player, 60));
                    Tap(i_game, Keys.J, 240, () => patrol.HP <= 0);
                    if (patrol.HP <= 0)
                        ++killed;
                    StepUntil(i_game, () => false, 60);
                    foreach (Pickup pickup in Scene2d.Active.GetGameObjectsOfType<Pickup>().Where(p => p.Active && !(p is C4)).ToList())
                    {
                        int[] before = (int[])player.Invntry.ItemQty.Clone();
                        // Walk onto it, then Down picks it up.
                        Hold(i_game, pickup.Position.X > player.Position.X ? Keys.D : Keys.A, 120, () => Math.Abs(pickup.Position.X - player.Position.X) < 6);
                        Tap(i_game, Keys.S, 60, () => !pickup.Active);
                        int[] after = player.Invntry.ItemQty;
                        for (int i = 0; i < after.Length; ++i)
                            if (after[i] > before[i])
                                dropped.Add((ItemType)i);
                        pickedUp |= !pickup.Active;
                    }
                }
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.True(killed > 0);
            Assert.True(pickedUp);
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
            Assert.Equal("StateAppear", states.First());
            Assert.Contains(states, s => s != "StateAppear" && s != "StateIdle" && s != "StateDead");
            Assert.Equal("StateDead", states.Last());
            Assert.True(dead);
        }

        [Fact]
        public void Knife_MeleeOnThePatrolAtHandKillsIt()
        {
            bool attacked = false;
            int hp = 1;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                var patrol = (Enemy)Spawn("Enemy\\Patrol", Ahead(player, 24));
                // One press of the melee key: the blade is out on frames 3 to 6 of the swing.
                RunningGame.PressedKeys().Add(Keys.I);
                i_game.Step(STEP);
                RunningGame.PressedKeys().Remove(Keys.I);
                StepUntil(i_game, () =>
                {
                    attacked |= player.IsMeleeAttacking;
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
            i_player.Invntry.EquippedItems[i_iSlot].ItmType = i_item;
            i_player.Invntry.EquippedItems[i_iSlot].QTY = 3;
            i_player.Invntry.ItemQty[(int)i_item] = 3;
            StepUntil(i_game, () => !i_player.IsMeleeAttacking && State(i_player) == "StateIdle", 600);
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
                StepUntil(i_game, () => State(player) == "StateIdle" && Scene2d.Active.GetGameObjectsOfType<C4>().Any(c => c.Active && State(c) == "StateIdle"), 120);
                C4 charge = Scene2d.Active.GetGameObjectsOfType<C4>().FirstOrDefault(c => c.Active);
                set = charge != null;
                // The same item again sets off the charge that is down.
                StepUntil(i_game, () => false, 30);
                Tap(i_game, Keys.J, 60, () => charge == null || State(charge) == "StateExplode");
                log = "player " + player.Position + " " + State(player) + " c4 " + (charge == null ? "none" : charge.Position + " " + State(charge)) + " patrol " + patrol.Position + " " + State(patrol);
                StepUntil(i_game, () => patrol.HP <= 0, 300);
                hp = patrol.HP;
                patrol.Active = false;
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.True(set);
            Assert.True(hp == 0, log);
        }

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
                triesBefore = GameInfo.Singleton.NumberOfTriesLeft;
                var patrol = (Enemy)Spawn("Enemy\\Patrol", player.Position);
                player.HP = 1;
                StepUntil(i_game, () =>
                {
                    if (states.LastOrDefault() != State(player))
                        states.Add(State(player));
                    // The patrol has done its work once the player is down.
                    if (State(player) == "StateDead")
                        patrol.Active = false;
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
                StepUntil(i_game, () => ((FSM)ms_hudFsm.GetValue(hud)).CurrentStateName == "StateShowFailure", 1200);
                hudState = ((FSM)ms_hudFsm.GetValue(hud)).CurrentStateName;
                patrol.Active = false;
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.Contains("StateDead", states);
            Assert.Equal(triesBefore - 1, triesAfter);
            Assert.True(hpBack > 1);
            Assert.Equal("StateShowFailure", hudState);
        }

        [Fact]
        public void Breakable_ShotBreaks()
        {
            int hp = 1;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InIntroMission(i_game);
                var crate = (BreakableObject)Spawn("Objects\\BreakableObject", Ahead(player, 60));
                Tap(i_game, Keys.J, 120, () => crate.HP <= 0);
                StepUntil(i_game, () => false, 30);
                hp = crate.HP;
                crate.Active = false;
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.Equal(0, hp);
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
                var ladder = (Ladder)Spawn("Objects\\Ladder", player.Position);
                ladder.Zone = new Rectangle(-8, -96, 16, 96);
                i_game.Step(STEP);
                startY = player.Position.Y;
                Hold(i_game, Keys.W, 90, () =>
                {
                    if (states.LastOrDefault() != State(player))
                        states.Add(State(player));
                    return false;
                });
                endY = player.Position.Y;
                ladder.Active = false;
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
                PlayerSpawner.Singleton.ZipLines.Add(line);
                startX = player.Position.X;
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
                door.Zone = exit.Zone = new Rectangle(-16, -48, 32, 48);
                door.Exit = new Paris.Engine.GameObject.GameObjectHandle(exit);
                exitAt = exit.Position;
                StepUntil(i_game, () => false, 10);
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
        /// Walks the player to open ground in the middle of the intro level, where a boss's fight
        /// zone (512 wide around its spot) stays inside the level's walls; returns where the
        /// player stood and which way he faced, for WalkBack.
        /// </summary>
        private static Player InOpenGround(RunningGame.SteppedGame i_game, out Vector3 o_from, out bool o_facingRight)
        {
            Player player = InIntroMission(i_game);
            o_from = player.Position;
            o_facingRight = player.IsFacingRight;
            Hold(i_game, player.Position.X < 400 ? Keys.D : Keys.A, 300, () => Math.Abs(player.Position.X - 400) < 8);
            StepUntil(i_game, () => State(player) == "StateIdle", 120);
            return player;
        }

        /// <summary>The player walks back to where the other tests left him, facing as he did.</summary>
        private static void WalkBack(RunningGame.SteppedGame i_game, Player i_player, Vector3 i_from, bool i_bFacingRight)
        {
            StepUntil(i_game, () => State(i_player) == "StateIdle", 300);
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
                float distance = i_boss.Position.X - i_player.Position.X;
                Keys toward = distance > 0 ? Keys.D : Keys.A;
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
        public void MetalWolf_ShotRunsItsAttacksToItsDeath()
        {
            var states = new List<string>();
            bool dying = false;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InOpenGround(i_game, out Vector3 from, out bool facingRight);
                var boss = (Boss)Spawn("Enemy\\MetalWolf", Ahead(player, 100));
                states = Fight(i_game, player, boss, 4800);
                dying = boss.IsDying;
                boss.Active = false;
                WalkBack(i_game, player, from, facingRight);
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.Equal("StateEnter", states.First());
            Assert.Contains("StateRun", states);
            Assert.True(dying, string.Join(", ", states));
        }

        [Fact]
        public void MunsterLander_ActivatesThenShotRunsItsAttacksToItsDeath()
        {
            var states = new List<string>();
            bool dying = false;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InOpenGround(i_game, out Vector3 from, out bool facingRight);
                var boss = (Boss)Spawn("Enemy\\MunsterLander", Ahead(player, 100));
                states = Fight(i_game, player, boss, 4800);
                dying = boss.IsDying;
                boss.Active = false;
                WalkBack(i_game, player, from, facingRight);
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.Equal("StateActivating", states.First());
            Assert.Contains(states, s => s != "StateActivating" && s != "StateIdle" && s != "StateDead");
            Assert.True(dying, string.Join(", ", states));
        }

        [Fact]
        public void PrimeSoldier_TeleportsInThenShotRunsItsPatternsToItsDeath()
        {
            var states = new List<string>();
            bool dying = false;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = InOpenGround(i_game, out Vector3 from, out bool facingRight);
                var boss = (Boss)Spawn("Enemy\\PrimeSoldier", Ahead(player, 100));
                states = Fight(i_game, player, boss, 4800);
                dying = boss.IsDying;
                boss.Active = false;
                WalkBack(i_game, player, from, facingRight);
            });

            Assert.True(failure == null, failure?.ToString());
            Assert.Equal("StateEnter", states.First());
            Assert.Contains(states, s => s != "StateEnter" && s != "StateIdle" && s != "StateDead");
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
            Assert.Contains("StateCrazy8", states.SkipWhile(s => s != "StateTransform"));
            Assert.True(dying, string.Join(", ", states));
        }
    }
}
