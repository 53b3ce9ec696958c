/*
 * These xUnit facts check the engine's pieces directly: movement integration, tiles and tile
 * layers, rigid bodies against tiles and against each other, object handles, math helpers, JSON
 * converters, localisation, messaging, scenes, the camera and object pools. Many of them touch
 * process-wide state: the object registry, the message system, ContextManager's singleton, the
 * pool manager and Scene2d's static list of open scenes. Each test that registers, links or opens
 * something undoes it in a finally block, so later tests start from the same state. The rigid-body
 * tests follow one order: set position and speed, Tick to move, then DoPlayfieldCollision or
 * SolveCollision to push the body back out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.GameObject;
using Paris.Engine.Graphics.Playfield;
using Paris.Engine.Messaging;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Engine.System.Localisation;
using Paris.Engine.System.Serializer;
using Paris.Engine.Types;
using Paris.System.Helper;
using Paris.Game.Actor;
using Paris.Game.Mission;
using Paris.Game.Mission.MissionTypes;
using Xunit;

namespace Paris.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, never in parallel, so tests that
    /// share these singletons cannot interleave.
    /// </summary>
    [Collection("Singletons")]
    public class EngineTests
    {
        /// <summary>
        /// Builds an empty layer whose map is indexed [x][y]; the test below reads TileMap[2][3]
        /// for the 16-pixel tile at x 32, y 48, so each column array holds i_height tiles.
        /// </summary>
        private static TileLayer MakeLayer(int i_width, int i_height)
        {
            TileLayer layer = new TileLayer();
            Tile[][] map = new Tile[i_width][];
            for (int x = 0; x < i_width; ++x)
            {
                map[x] = new Tile[i_height];
            }
            layer.TileMap = map;
            return layer;
        }

        [Fact]
        public void Displacement_SpeedMovesTowardMaxSpeedAndStopsThere()
        {
            var disp = new Vector3Displacement();
            disp.Acceleration = new Vector3(100, 0, 0);
            disp.MaxSpeed = new Vector3(30, 0, 0);

            // Speed is updated before position: 100 * 0.1 gives a speed of 10, and the position
            // then moves by 10 * 0.1 = 1.
            disp.Tick(0.1f);
            Assert.Equal(10f, disp.Speed.X, 3);
            Assert.Equal(1f, disp.Position.X, 3);

            // Without the cap, speed would reach 10 + 100 * 1 = 110; it is held at MaxSpeed, 30.
            disp.Tick(1.0f);
            Assert.Equal(30f, disp.Speed.X, 3);
        }

        [Fact]
        public void Displacement_NoAccelerationMovesAtMaxSpeedAndDisabledDoesNotMove()
        {
            var disp = new Vector3Displacement();
            disp.Speed = new Vector3(0, -200, 0);
            disp.MaxSpeed = new Vector3(0, 400, 0);

            // With no acceleration, speed jumps to MaxSpeed whatever its sign was, here from -200
            // to 400.
            disp.Tick(0.5f);
            Assert.Equal(400f, disp.Speed.Y, 3);

            // A disabled displacement ignores Tick, so the position must equal the one saved just
            // before.
            disp.Enabled = false;
            Vector3 before = disp.Position;
            disp.Tick(0.5f);
            Assert.Equal(before, disp.Position);
        }

        [Fact]
        public void Tile_MaskTablesStartAtTileOne()
        {
            // Id 0 and an id past the table's end, such as 500, both give no mask, so lookups stay
            // in range.
            Assert.Equal(PlayfieldMask.NONE, new Tile { tileId = 0 }.Mask);
            Assert.Equal(PlayfieldMask.PHYSICALS, new Tile { tileId = (int)TileIds.Solid }.Mask);
            Assert.True(new Tile { tileId = (int)TileIds.JumpThru }.Mask.Has(PlayfieldMask.FALLTHRU));
            Assert.False(new Tile { tileId = (int)TileIds.Sludge }.Modifier.Solid);
            Assert.Equal(PlayfieldMask.NONE, new Tile { tileId = 500 }.Mask);
        }

        [Fact]
        public void TileLayer_SetTilesAndFindThemInARectangle()
        {
            TileLayer layer = MakeLayer(10, 10);

            // In 16-pixel tiles this rectangle covers exactly one cell: column 32 / 16 = 2, row 48
            // / 16 = 3.
            layer.SetTilesId(new Rectangle(32, 48, 16, 16), (int)TileIds.Solid);

            Assert.Equal((int)TileIds.Solid, layer.TileMap[2][3].tileId);
            // The query rectangle spans x 30..40 and y 40..50, so it reaches into cell (2, 3) and
            // finds the solid tile.
            Assert.True(layer.HasCollidableTileOfType(PlayfieldMask.PLAYER, new Rectangle(30, 40, 10, 10)));
            Assert.False(layer.HasCollidableTileOfType(PlayfieldMask.PLAYER, new Rectangle(0, 0, 16, 16)));
            // Coordinates are divided by 16 and floored: 47.9 / 16 = 2.99 gives 2, and 63 / 16 =
            // 3.94 gives 3.
            Assert.Equal(new Vector2(2, 3), layer.ConvertCoordToTile(new Vector2(47.9f, 63f)));
        }

        [Fact]
        public void TileLayer_SnapRectToTileRoundsEdgesToTheGrid()
        {
            // Each world edge goes to its nearest multiple of 16 (95 becomes 96, 115 becomes 112,
            // 70 becomes 64, 98 becomes 96), and the result is made relative to the position
            // again: 96 - 100 = -4, 64 - 100 = -36.
            Rectangle snapped = TileLayer.SnapRectToTile(new Vector3(100, 100, 0), new Rectangle(-5, -30, 20, 28));

            // World edges 95..115 x 70..98 snap to 96..112 x 64..96.
            Assert.Equal(new Rectangle(-4, -36, 16, 32), snapped);
        }

        [Fact]
        public void RigidBody_FallingOntoSolidGroundIsPushedUpAndStops()
        {
            TileLayer layer = MakeLayer(10, 10);
            // This fills tile row 6 (y 96..112) across all ten columns with solid ground.
            layer.SetTilesId(new Rectangle(0, 96, 160, 16), (int)TileIds.Solid);

            // The box spans x -8..8 and y -16..0 around the position, so Position.Y is the body's
            // bottom edge.
            var body = new RigidBody(null, new Rectangle(-8, -16, 16, 16));
            body.CollideWithTiles = PlayfieldMask.PLAYER;
            body.Position = new Vector3(50, 90, 0);
            body.Displacement.Speed = new Vector3(0, 200, 0);
            body.Displacement.MaxSpeed = new Vector3(0, 200, 0);

            // Tick only moves the body, 200 * 0.05 = 10 down to y 100, four pixels into the
            // ground; DoPlayfieldCollision then pushes it back out.
            body.Tick(0.05f);
            body.DoPlayfieldCollision(layer);

            Assert.True(body.HasCollidedWithPlayfieldOnY);
            Assert.Equal(96f, body.Position.Y, 3);
            // A negative Y correction means the body was pushed upward.
            Assert.True(body.PlayfieldCollision.Y < 0);
            Assert.Equal(0f, body.Displacement.Speed.Y, 3);
        }

        [Fact]
        public void RigidBody_FallThroughTilesOnlyHoldFromAboveAndNotWhenDropping()
        {
            TileLayer layer = MakeLayer(10, 10);
            layer.SetTilesId(new Rectangle(0, 96, 160, 16), (int)TileIds.JumpThru);

            var body = new RigidBody(null, new Rectangle(-8, -16, 16, 16));
            body.CollideWithTiles = PlayfieldMask.PLAYER;

            // Jumping up through it from below: no collision.
            body.Position = new Vector3(50, 120, 0);
            // MaxSpeed gets the same sign as Speed because, with no acceleration, speed is set to
            // MaxSpeed on each Tick.
            body.Displacement.Speed = new Vector3(0, -200, 0);
            body.Displacement.MaxSpeed = new Vector3(0, -200, 0);
            body.Tick(0.05f);
            // Moving up from y 120 to 110, the box (y 94..110) overlaps the jump-through row, but
            // upward movement does not collide with it.
            body.DoPlayfieldCollision(layer);
            Assert.False(body.CollidingWithPlayfield);

            // Landing from above: held on top.
            body.Position = new Vector3(50, 94, 0);
            body.Displacement.Speed = new Vector3(0, 200, 0);
            body.Displacement.MaxSpeed = new Vector3(0, 200, 0);
            // Falling from y 94 to 104 lands in the row, and the body is held at its top, y 96.
            body.Tick(0.05f);
            body.DoPlayfieldCollision(layer);
            Assert.True(body.HasCollidedWithPlayfieldOnY);
            Assert.Equal(96f, body.Position.Y, 3);

            // Dropping through on purpose.
            body.FallThru = true;
            // Landing zeroed the vertical speed, so it has to be set again before the drop.
            body.Displacement.Speed = new Vector3(0, 200, 0);
            body.Tick(0.05f);
            // With FallThru set, the body moves to y 106 inside the row and is not stopped.
            body.DoPlayfieldCollision(layer);
            Assert.False(body.CollidingWithPlayfield);
        }

        [Fact]
        public void RigidBody_RayCastHitsTheBoxEdgeOnlyForItsCollisionType()
        {
            var body = new RigidBody(null, new Rectangle(0, 0, 10, 10));
            // With its box at offset (0, 0, 10, 10), the body covers x 20..30 and y 0..10, so the
            // ray along y 5 enters it at its left edge, x 20.
            body.Position = new Vector3(20, 0, 0);
            body.CollisionType = CollisionMask.ENEMY;

            Vector2 hit;
            var ray = new RayCastInfo(new Vector2(0, 5), new Vector2(100, 5), PlayfieldMask.NONE, CollisionMask.ENEMY);
            Assert.True(body.RayCast(ray, out hit));
            Assert.Equal(20f, hit.X, 3);

            // The ray's collision mask is PLAYER while the body's type is ENEMY, so this ray
            // ignores the body.
            var otherRay = new RayCastInfo(new Vector2(0, 5), new Vector2(100, 5), PlayfieldMask.NONE, CollisionMask.PLAYER);
            Assert.False(body.RayCast(otherRay, out hit));
        }

        [Fact]
        public void Handle_ResolvesRegisteredObjectsAndInvalidResolvesNothing()
        {
            var obj = new GameObject2d();
            // Registering puts the object into the shared registry, so its handle can resolve it
            // by id.
            obj.Register(Guid.NewGuid());
            try
            {
                GameObjectHandle handle = obj.GetHandle();

                Assert.Same(obj, handle.Object);
                Assert.Same(obj, handle.To<GameObject2d>());
                // Two handles built from the same id are equal, so equality goes by id.
                Assert.Equal(new GameObjectHandle(obj.Id), handle);
                Assert.Null(GameObjectHandle.Invalid.Object);
                Assert.NotEqual(GameObjectHandle.Invalid, handle);
            }
            finally
            {
                // Unregistered in finally so the shared registry does not keep this object for
                // later tests.
                obj.Unregister();
            }
        }

        [Fact]
        public void Registry_GivesANewIdWhenTheAskedOneIsTaken()
        {
            Guid id = Guid.NewGuid();
            var first = new GameObject2d();
            var second = new GameObject2d();
            first.Register(id);
            // This id is already taken by first, so second is registered under a new one, and that
            // new id still resolves to it.
            second.Register(id);
            try
            {
                Assert.Equal(id, first.Id);
                Assert.NotEqual(id, second.Id);
                Assert.Same(second, GameObjectRegistry.Singleton.Resolve(second.Id));
            }
            finally
            {
                first.Unregister();
                second.Unregister();
            }
        }

        [Fact]
        public void Easing_CurvesKeepTheirEndsAndBackOvershoots()
        {
            Assert.Equal(0f, Easing.EaseInOut(0, 10, 0, EasingType.Quadratic, EasingType.Quadratic), 3);
            // At t = 0.5 the quadratic in and out halves meet at the middle of 0..10.
            Assert.Equal(5f, Easing.EaseInOut(0, 10, 0.5, EasingType.Quadratic, EasingType.Quadratic), 3);
            Assert.Equal(10f, Easing.EaseInOut(0, 10, 1, EasingType.Quadratic, EasingType.Quadratic), 3);
            // Cubic ease-in gives 10 * 0.5^3 = 1.25.
            Assert.Equal(1.25f, Easing.EaseIn(0, 10, 0.5, EasingType.Cubic), 3);
            // Back curves leave the range: ease-in dips below the start early, ease-out passes the
            // end late.
            Assert.True(Easing.EaseIn(0, 10, 0.2, EasingType.Back) < 0);
            Assert.True(Easing.EaseOut(0, 10, 0.8, EasingType.Back) > 10);
        }

        [Fact]
        public void ParisMath_RectangleHelpers()
        {
            // A quarter turn maps (x, y) to (-y, x): x 0..10, y 0..4 becomes x -4..0, y 0..10.
            Assert.Equal(new Rectangle(-4, 0, 4, 10), ParisMath.Rotate90D(new Rectangle(0, 0, 10, 4)));
            // Union grows the rectangle just enough to include the point (30, 20).
            Assert.Equal(new Rectangle(0, 0, 30, 20), new Rectangle(0, 0, 10, 10).Union(30, 20));
            // Only X and Y are clamped: -3 rises to the rectangle's left edge, 10; Y 5 is already
            // inside 0..20; Z stays 7.
            Assert.Equal(new Vector3(10, 5, 7), new Vector3(-3, 5, 7).Clamp(new Rectangle(10, 0, 20, 20)));
            Assert.Equal(new Rectangle(5, 7, 2, 2), new Rectangle(1, 2, 2, 2).OffsetExt(new Vector2(4, 5)));
        }

        [Fact]
        public void Masks_AddRemoveAndTests()
        {
            PlayfieldMask mask = PlayfieldMask.AI.Add(PlayfieldMask.FALLTHRU);
            Assert.True(mask.Has(PlayfieldMask.AI | PlayfieldMask.FALLTHRU));
            Assert.False(mask.Remove(PlayfieldMask.FALLTHRU).HasSome(PlayfieldMask.FALLTHRU));
            // Has needs every bit of its argument, while HasSome needs only one.
            Assert.False(CollisionMask.PLAYER.Has(CollisionMask.PLAYER | CollisionMask.HOSTAGE));
            Assert.True(CollisionMask.PLAYER.HasSome(CollisionMask.PLAYER | CollisionMask.HOSTAGE));
        }

        [Fact]
        public void Json_ClassPropertiesComeBackWithTheirTypes()
        {
            var info = new ClassPropertyInfo();
            info.ClassOptions.Add(new PropertyData("HP", 100));
            info.ClassOptions.Add(new PropertyData("Speed", 2.5f));
            info.ClassOptions.Add(new PropertyData("Box", new Rectangle(-8, -16, 16, 16)));
            info.ClassOptions.Add(new PropertyData("Offset", new Vector2(3, 4)));

            // The same converters must be used to write and to read, so the values come back with
            // their own types.
            var converters = new Newtonsoft.Json.JsonConverter[] { new ClassPropertyInfoConverter(), new RectangleConverter(), new VectorConverter() };
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(info, converters);
            // A Rectangle is written as a single comma-separated string.
            Assert.Contains("\"-8,-16,16,16\"", json);

            var read = Newtonsoft.Json.JsonConvert.DeserializeObject<ClassPropertyInfo>(json, converters);
            // Json.NET reads a bare integer into an object as a long by default, so this checks
            // that the value comes back as an int.
            Assert.IsType<int>(read.ClassOptions[0].PropertyValue);
            Assert.Equal(100, read.ClassOptions[0].PropertyValue);
            Assert.Equal(2.5f, read.ClassOptions[1].PropertyValue);
            Assert.Equal(new Rectangle(-8, -16, 16, 16), read.ClassOptions[2].PropertyValue);
            Assert.Equal(new Vector2(3, 4), read.ClassOptions[3].PropertyValue);
        }

        [Fact]
        public void LocManager_LanguageListAndUnknownLanguageIgnored()
        {
            var loc = new LocManager();
            // The third array indexes the font list for each language: English gets 1,
            // "Fonts\\Game", and French gets 0. The last argument, -1, selects no language.
            loc.Init(new[] { "English", "French" }, new[] { "English", "Fran\u00e7ais" }, new[] { 1, 0 }, new[] { "Fonts\\Japanese", "Fonts\\Game" }, -1);

            Assert.Equal(2, loc.LanguageList.Count);
            Assert.Equal("Fran\u00e7ais", loc.LanguageList[1].LanguageName);
            Assert.Equal("Fonts\\Game", loc.LanguageList[0].FontName);
            // With no language selected, the code name is empty.
            Assert.Equal("", loc.LanguageCodeName);

            // An unknown name leaves the current language unchanged.
            loc.SetLanguage("German");
            Assert.Equal(-1, loc.CurrentLanguage);
        }

        /// <summary>
        /// A listener that keeps what reaches it.
        /// </summary>
        private class Listener : ParisObject
        {
            /// <summary>
            /// Every sender is kept in arrival order, so the tests can check both who sent and how
            /// many messages arrived.
            /// </summary>
            public readonly List<ParisObject> Senders = new List<ParisObject>();
            /// <summary>
            /// Only the last extra-info object is kept, for identity checks.
            /// </summary>
            public MessageExtraInfo LastInfo;

            /// <summary>
            /// Links this listener to a message type so that broadcasts of that type can reach it.
            /// </summary>
            public void Listen(int i_messageType)
            {
                LinkMessage(i_messageType);
            }

            /// <summary>
            /// Called for each message that reaches this listener; it only records what arrived.
            /// </summary>
            public override void ProcessMessage(ParisObject i_sender, int i_messageType, MessageExtraInfo i_param)
            {
                Senders.Add(i_sender);
                LastInfo = i_param;
            }
        }

        // A message number no game object links, so other tests' messages never reach these listeners.
        private const int PROBE_MESSAGE = 250;

        [Fact]
        public void Messages_SentToAllReachOnlyLinkedListenersWithFocus()
        {
            var sender = new ParisObject();
            var linked = new Listener();
            var unfocused = new Listener();
            var other = new Listener();
            linked.Listen(PROBE_MESSAGE);
            unfocused.Listen(PROBE_MESSAGE);
            // A linked listener that has lost focus gets no broadcasts.
            unfocused.LoseFocus();
            var info = new MessageExtraInfo();
            try
            {
                MessageSystem.Singleton.SendMessage(sender, PROBE_MESSAGE, info);

                // Only the linked listener that still has focus received the message, once, from
                // this sender.
                Assert.Equal(new[] { sender }, linked.Senders);
                // The same extra-info object is passed on to the listener.
                Assert.Same(info, linked.LastInfo);
                Assert.Empty(unfocused.Senders);
                Assert.Empty(other.Senders);

                // Uninit unlinks: nothing more arrives.
                linked.Uninit();
                // After Uninit the count stays at one, so the listener is no longer linked.
                MessageSystem.Singleton.SendMessage(sender, PROBE_MESSAGE, info);
                Assert.Single(linked.Senders);
            }
            finally
            {
                // Uninit again in finally, so no listener stays linked to the shared message
                // system if an assert fails.
                linked.Uninit();
                unfocused.Uninit();
            }
        }

        [Fact]
        public void Messages_SentToOneReachOnlyThatOneEvenUnlinked()
        {
            var sender = new ParisObject();
            var target = new Listener();
            var linked = new Listener();
            linked.Listen(PROBE_MESSAGE);
            target.LoseFocus();
            try
            {
                // A message sent straight to a target reaches it even though it is unlinked and
                // out of focus, while linked listeners of that type get nothing.
                MessageSystem.Singleton.SendMessageTo(sender, target, PROBE_MESSAGE, null, false, false);

                Assert.Equal(new[] { sender }, target.Senders);
                Assert.Empty(linked.Senders);
            }
            finally
            {
                linked.Uninit();
            }
        }

        [Fact]
        public void Collisions_AFallingBodyLandsOnAPlatformBody()
        {
            // Placed at (50, 100), the platform's box spans x 18..82 and y 100..116, so its top is
            // at y 100.
            var platform = new RigidBody(null, new Rectangle(-32, 0, 64, 16));
            platform.CollisionType = CollisionMask.PLAYFIELD;
            platform.PlayfieldType = PlayfieldMask.PHYSICALS;
            platform.Position = new Vector3(50, 100, 0);
            // A zero-second tick leaves the platform where it is; its position is checked
            // unchanged at the end.
            platform.Tick(0f);

            var body = new RigidBody(null, new Rectangle(-8, -16, 16, 16));
            body.CollideWithTiles = PlayfieldMask.PLAYER;
            body.Position = new Vector3(50, 95, 0);
            body.Displacement.Speed = new Vector3(0, 200, 0);
            body.Displacement.MaxSpeed = new Vector3(0, 200, 0);
            // The body falls 200 * 0.05 = 10 from y 95 to 105, with its box (y 89..105) five
            // pixels into the platform.
            body.Tick(0.05f);
            Assert.Equal(105f, body.Position.Y, 3);

            // Only the moving body is pushed: back to the platform's top, y 100, with its vertical
            // speed cleared.
            new CollisionManager().SolveCollision(body, platform);

            Assert.Equal(100f, body.Position.Y, 3);
            Assert.Equal(0f, body.Displacement.Speed.Y, 3);
            Assert.Equal(new Vector3(50, 100, 0), platform.Position);
        }

        [Fact]
        public void Collisions_APlatformNobodyStandsOnPushesNothing()
        {
            // The body does not collide with the platform's kind of tiles: the pair stays overlapping.
            var platform = new RigidBody(null, new Rectangle(-32, 0, 64, 16));
            platform.CollisionType = CollisionMask.PLAYFIELD;
            platform.PlayfieldType = PlayfieldMask.PHYSICALS;
            platform.Position = new Vector3(50, 100, 0);
            platform.Tick(0f);

            var ghost = new RigidBody(null, new Rectangle(-8, -16, 16, 16));
            // No tile types to collide with, so a PHYSICALS platform does not stop this body.
            ghost.CollideWithTiles = PlayfieldMask.NONE;
            ghost.Position = new Vector3(50, 95, 0);
            ghost.Displacement.Speed = new Vector3(0, 200, 0);
            ghost.Displacement.MaxSpeed = new Vector3(0, 200, 0);
            ghost.Tick(0.05f);

            new CollisionManager().SolveCollision(ghost, platform);

            Assert.Equal(105f, ghost.Position.Y, 3);
        }

        [Fact]
        public void Scene_ObjectsAreFoundByTypeAndByNameAsMissionsLookThemUp()
        {
            // Constructing the scene adds it to the static list of open scenes; the finally block
            // takes it out again.
            var scene = new Scene2d();   // a new scene is the active one
            try
            {
                var patrol = new Patrol();
                var boss = new WarDroid();
                var zone = new ExtractionZone();
                zone.Name = "ExtractionZone";
                scene.AddGameObject(new GameObjectLayer.GameObjectData { m_gameObject = patrol });
                scene.AddGameObject(new GameObjectLayer.GameObjectData { m_gameObject = boss });
                scene.AddGameObject(new GameObjectLayer.GameObjectData { m_gameObject = zone });

                Assert.Same(scene, Scene2d.Active);
                // Type lookup returns the enemies in the order they were added and leaves out the
                // zone.
                Assert.Equal(new Enemy[] { patrol, boss }, scene.GetGameObjectsOfType<Enemy>());
                Assert.Same(zone, scene.FindObject("ExtractionZone"));
                Assert.Same(zone, scene.GetGameObject2dByName("ExtractionZone"));
                Assert.Null(scene.FindObject("Nowhere"));

                // An assassination marks its targets on the minimap, bosses excepted.
                new MissionAssassination(typeof(Patrol), 1, 0, 0f).Reset();
                new MissionAssassination(typeof(WarDroid), 1, 0, 0f).Reset();
                Assert.True(patrol.ShowTargetMinimap);
                Assert.False(boss.ShowTargetMinimap);
            }
            finally
            {
                // Out of the open scenes again (Uninit would need the running game's renderer).
                var open = (List<Scene2d>)typeof(Scene2d).GetField("ms_opennedScenes", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                // Removed by reflection, since the list is private and static and would otherwise
                // keep this scene for later tests.
                open.Remove(scene);
            }
        }

        [Fact]
        public void Camera_InViewNeedsTheObjectNearOnBothAxes()
        {
            var camera = new GameCamera2d();
            // The view size is private, so it is set by reflection to 320 x 180.
            typeof(GameCamera2d).GetField("m_vSize", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(camera, new Vector2(320, 180));

            // The camera sits at the origin: its screen's center is (160, 90).
            Assert.True(camera.InView(new Rectangle(200, 100, 16, 16)));
            // Near on Y (82) but far on X, so not in view.
            Assert.False(camera.InView(new Rectangle(5000, 82, 16, 16)));
            // Near on X (152) but far on Y, so not in view.
            Assert.False(camera.InView(new Rectangle(152, 3000, 16, 16)));
        }

        [Fact]
        public void Scene_CreateObjectWithoutAContentManagerAddsNoEntry()
        {
            var services = new GameServiceContainer();
            // A content manager rooted at the test output's Content folder becomes the global one.
            new ContextManager(services).GlobalContentManager = new ParisContentManager(services, Path.Combine(AppContext.BaseDirectory, "Content"));
            var scene = new Scene2d();   // a new scene is the active one
            // ContextManager's private static singleton is saved here, then cleared for the call
            // and put back in finally.
            FieldInfo singleton = typeof(ContextManager).GetField("ms_singleton", BindingFlags.Static | BindingFlags.NonPublic);
            object manager = singleton.GetValue(null);
            try
            {
                scene.Playfield = new Playfield();
                scene.Playfield.InitLayers();
                // Cleared only after InitLayers, so the layers are built while the singleton is
                // still set.
                singleton.SetValue(null, null);

                scene.Playfield.GOLayer.CreateObject("2d\\Actor2d\\FX\\DustFX", Vector2.Zero);

                // Creating the object with no ContextManager singleton must not leave an entry
                // whose object is null.
                Assert.DoesNotContain(scene.GameObject2dList, data => data.m_gameObject == null);
            }
            finally
            {
                // Restored so that later tests see the ContextManager again.
                singleton.SetValue(null, manager);
                var open = (List<Scene2d>)typeof(Scene2d).GetField("ms_opennedScenes", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                open.Remove(scene);
            }
        }

        [Fact]
        public void Pool_SpawnsFromThePoolGrowsWhenEmptyAndReusesWhatCameBack()
        {
            var services = new GameServiceContainer();
            new ContextManager(services).GlobalContentManager = new ParisContentManager(services, Path.Combine(AppContext.BaseDirectory, "Content"));
            var scene = new Scene2d();   // a new scene is the active one
            try
            {
                scene.Playfield = new Playfield();
                scene.Playfield.InitLayers();
                GameObjectPoolManager pools = GameObjectPoolManager.Singleton;
                // The pool manager the scene uses is the shared singleton.
                Assert.Same(scene.PoolManager, pools);
                // A pool of one, so the second spawn below finds it empty.
                pools.AddPool("FX\\DustFX", 1);
                Assert.True(pools.ObjectAvailable("FX\\DustFX"));

                GameObject2d first = pools.SpawnObject("FX\\DustFX", new Vector3(10, 20, 0), false, false);
                Assert.Equal(new Vector3(10, 20, 0), first.Position);
                // Spawning also adds the object to the active scene's object list.
                Assert.Contains(scene.GameObject2dList, data => data.m_gameObject == first);
                Assert.False(pools.ObjectAvailable("FX\\DustFX"));

                // None free: the pool grows by one.
                GameObject2d second = pools.SpawnObject("FX\\DustFX", Vector3.Zero, false, false);
                Assert.NotSame(first, second);

                // Gone inactive, the layer takes it out of the scene at its next pass and it is
                // free again for the next spawn.
                first.Active = false;
                // PostTick takes inactive objects out of the scene and gives them back to their
                // pool, so the next spawn reuses first instead of growing the pool.
                scene.Playfield.GOLayer.PostTick(0f);
                Assert.DoesNotContain(scene.GameObject2dList, data => data.m_gameObject == first);
                Assert.True(pools.ObjectAvailable("FX\\DustFX"));
                Assert.Same(first, pools.SpawnObject("FX\\DustFX", Vector3.Zero, false, false));

                // In editor mode no pool is added, so a template without one spawns nothing.
                ContextManager.Singleton.EditorMode = true;
                // This template has no pool, and in editor mode none is added, so SpawnObject
                // returns null.
                Assert.Null(pools.SpawnObject("Objects\\TransceiverSupplyCrate", Vector3.Zero, false, false));
            }
            finally
            {
                ContextManager.Singleton.EditorMode = false;
                var open = (List<Scene2d>)typeof(Scene2d).GetField("ms_opennedScenes", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                open.Remove(scene);
            }
        }
    }
}
