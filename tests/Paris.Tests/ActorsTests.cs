/*
 * Runs game actors (an enemy bat, a pickup, projectiles) and the keyboard configuration against
 * the game's static singletons. The constructor writes the JSON assets the actors load into a
 * folder of its own, points a global ParisContentManager at it and opens a Scene2d, and Dispose
 * deletes the folder. xUnit builds a new instance for each test, so each test gets fresh files and
 * a fresh scene. The item table is static and survives between instances, so it is filled only
 * once per process.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics.Playfield;
using Paris.Engine.Scene;
using Paris.Engine.System.Input;
using Paris.Game;
using Paris.Game.Actor;
using Paris.Game.Actor.Projectiles;
using Paris.Game.Controller;
using Paris.Game.Data;
using Xunit;

namespace Paris.Tests
{
    /// <summary>
    /// Actors run in an open scene whose content (the minimap icons and pooled templates their
    /// Init loads) is written to a temporary folder.
    /// </summary>
    [Collection("Singletons")]
    public class ActorsTests : IDisposable
    {
        /// <summary>
        /// The smallest animation set the loader takes: one animation "A" with a single 8x8 frame
        /// of 0.1 s and no texture files.
        /// </summary>
        private const string ANIMATION_SET = "{\"$type\":\"Paris.Engine.Graphics.Animations.AnimatedObject2dData, Paris\",\"AnimationList\":[{\"name\":\"A\",\"cycleOnLastFrame\":false,\"frame\":[{\"pos\":\"0,0\",\"rect\":\"0,0,8,8\",\"frameDuration\":0.1}]}],\"TextureFilename\":[]}";

        /// <summary>
        /// A new GUID per instance keeps each test's assets apart from other tests and from earlier
        /// runs.
        /// </summary>
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "ActorsTests_" + Guid.NewGuid().ToString("N"));

        public ActorsTests()
        {
            // All four minimap icons get the same minimal set; only their paths differ.
            foreach (string icon in new[] { "HostageMapIcon/Hostagemapicon", "EnemyMapIcon/Enemymapicon", "ItemMapIcon/Itemmapicon", "MaterialMapIcon/Materialmapicon" })
                WriteAsset("2d/Animations/Menu/" + icon, ANIMATION_SET);
            // These templates hold only a $type, so each one loads as the named class with its
            // default values.
            WriteAsset("2d/Actor2d/Pickup/Pickup", "{\"$type\":\"Paris.Game.Actor.Pickup, Paris\"}");
            WriteAsset("2d/Actor2d/FX/ShockFX", "{\"$type\":\"Paris.Game.Actor.GameFX, Paris\"}");

            var services = new GameServiceContainer();
            var contexts = new ContextManager(services);
            // With UseGlobalContentManager set, every content load in these tests reads from
            // m_root.
            contexts.GlobalContentManager = new ParisContentManager(services, m_root);
            contexts.UseGlobalContentManager = true;
            // The scene is not kept in a field; the tests reach it through Scene2d.Active.
            new Scene2d();
            // Loaded once at boot by the game, with the knives' animation set it ships.
            if (ItemData.ItemInfos.Count == 0)
            {
                // The knives set is copied from the build output's Content folder into m_root,
                // because InitItemInfos loads it through the content manager set up above.
                const string KNIVES = "2d/Animations/GameObjects/Knives/Knives";
                WriteAsset(KNIVES, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Content", KNIVES + ".json")));
                ItemData.InitItemInfos();
            }
        }

        public void Dispose()
        {
            // Recursive, so every asset a test wrote goes with the folder.
            Directory.Delete(m_root, true);
        }

        private void WriteAsset(string i_sName, string i_sJson)
        {
            // Asset names use '/' and are stored as name plus ".json" under m_root.
            string path = Path.Combine(m_root, i_sName + ".json");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, i_sJson);
        }

        /// <summary>
        /// The collision box spans x -8 to 8 and y -16 to 0. MaxHP is set before Reset, and the
        /// tests count on HP starting at MaxHP.
        /// </summary>
        private static Bat MakeBat(int i_iMaxHP)
        {
            var bat = new Bat();
            bat.CollisionBox = new Rectangle(-8, -16, 16, 16);
            bat.MaxHP = i_iMaxHP;
            bat.Init();
            bat.Reset();
            return bat;
        }

        /// <summary>
        /// There is no attacker. The elemental type defaults to ElementalType.Count, paired with
        /// zero elemental damage.
        /// </summary>
        private static MKDamageInfo Hit(float i_fDmg, float i_fElmDmg = 0, ElementalType i_elmType = ElementalType.Count)
        {
            return new MKDamageInfo(null, i_fDmg, i_fElmDmg, i_elmType);
        }

        [Fact]
        public void Enemy_DamageLowersHPAndAtZeroItDies()
        {
            Bat bat = MakeBat(10);

            Assert.True(bat.DoDamage(null, Hit(4)));
            Assert.Equal(6, bat.HP);
            Assert.False(bat.IsDying);

            // 6 - 40 would be -34, but HP stops at 0 and the bat starts dying.
            Assert.True(bat.DoDamage(null, Hit(40)));
            Assert.Equal(0, bat.HP);
            Assert.True(bat.IsDying);
        }

        [Fact]
        public void Enemy_RefusesTheSameHitTwiceAndAnyHitOnceDying()
        {
            Bat bat = MakeBat(10);
            MKDamageInfo hit = Hit(3);

            Assert.True(bat.DoDamage(null, hit));
            // The same MKDamageInfo instance is refused a second time, so HP stays at 10 - 3 = 7.
            Assert.False(bat.DoDamage(null, hit));
            Assert.Equal(7, bat.HP);

            // 7 damage takes HP from 7 to 0; after that even a new hit is refused.
            bat.DoDamage(null, Hit(7));
            Assert.False(bat.DoDamage(null, Hit(1)));
        }

        [Fact]
        public void Enemy_ResistancesScaleRawAndElementalDamageAndFractionsAreDropped()
        {
            Bat bat = MakeBat(100);
            bat.RawResistance = 0.25f;
            bat.ElementalResistance[(int)ElementalType.Incendiary] = 0.5f;

            // Raw 40 * (1 - 0.25) = 30 plus incendiary 20 * (1 - 0.5) = 10 gives 40, so HP goes
            // from 100 to 60.
            bat.DoDamage(null, Hit(40, 20, ElementalType.Incendiary));
            Assert.Equal(60, bat.HP);

            // 1.2 * 0.75 = 0.9 is dropped to 0, so HP is unchanged.
            bat.DoDamage(null, Hit(1.2f));
            Assert.Equal(60, bat.HP);
        }

        [Fact]
        public void Enemy_StunnedTakesDoubleDamageAndTheHitIsLeftAsItWas()
        {
            Bat bat = MakeBat(20);
            bat.Stun(1.0f);
            MKDamageInfo hit = Hit(3);

            // While stunned, 3 becomes 6 and HP goes 20 - 6 = 14. hit.Damage keeps 3, so the
            // doubling is not written back into the info.
            bat.DoDamage(null, hit);

            Assert.Equal(14, bat.HP);
            Assert.Equal(3f, hit.Damage);
        }

        [Fact]
        public void Pickup_TakenByThePlayerDisappears()
        {
            var pickup = new Pickup();
            pickup.CollisionBox = new Rectangle(-8, -8, 16, 16);
            pickup.Init();
            pickup.Reset();
            pickup.SetItem(new[] { ItemType.Papaya });
            var player = new Player();

            // The pickup must be offered to the player before TryPickup can take it.
            player.SetPickupAvailable(pickup);
            player.TryPickup(false);
            // Taking the pickup turns its body off at once, but it stays active until its next
            // Tick.
            Assert.False(pickup.BodyComponent.Enabled);
            Assert.True(pickup.Active);

            pickup.Tick(0.016f);
            Assert.False(pickup.Active);
        }

        [Fact]
        public void KeyboardConfig_DefaultsAreTheGameKeys()
        {
            var config = new PlayerController.MKKeyboardConfig();

            Assert.Equal(Keys.W, config.GetConfigKey(BaseGameKeys.Up));
            Assert.Equal(Keys.D, config.GetConfigKey(BaseGameKeys.Right));
            // Game-specific keys are passed as BaseGameKeys by casting the GameKeysData.GameKeys
            // value.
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
            // Right keeps its default D, so a rebind touches only the key it names.
            Assert.Equal(Keys.D, config.GetConfigKey(BaseGameKeys.Right));
        }

        [Fact]
        public void KeyboardConfig_RebindingAKeyChangesTheKeyThePlayerUses()
        {
            var config = new PlayerController.MKKeyboardConfig();

            config.SetConfigKey((BaseGameKeys)GameKeysData.GameKeys.Shoot, Keys.Y);

            Assert.Equal(Keys.Y, config.GetConfigKey((BaseGameKeys)GameKeysData.GameKeys.Shoot));
            // The Shoot property reads the same binding that SetConfigKey changed.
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
            // Both the rebound direction and the rebound game key are back at their defaults (W
            // and L).
            Assert.Equal(Keys.L, config.GetConfigKey((BaseGameKeys)GameKeysData.GameKeys.Cancel));
        }

        [Fact]
        public void Projectile_ShotWithoutABodyFliesOnItsMenuDisplacement()
        {
            // The bullet template borrows the enemy map icon as its animation set. Its path's
            // backslashes are escaped once for JSON and once for C#.
            WriteAsset("2d/Actor2d/Bullets/ElectroBullet", "{\"$type\":\"Paris.Game.Actor.Projectiles.ElectroBullet, Paris\",\"AnimationSet\":\"2d\\\\Animations\\\\Menu\\\\EnemyMapIcon\\\\Enemymapicon\"}");
            WriteAsset("2d/Actor2d/FX/ElementalFX", "{\"$type\":\"Paris.Game.Actor.GameFX, Paris\"}");
            // A fixed seed makes the random parts of the spawn repeat from run to run.
            ParisMath.Randomize(1);
            Scene2d.Active.Playfield = new Playfield();
            Scene2d.Active.Playfield.InitLayers();
            // Spawn needs a playfield with layers and a pool holding at least one electro bullet.
            GameObjectPoolManager.Singleton.AddPool(BulletData.ELECTRO_BULLET_PROJECT, 1);

            Projectile shot = Projectile.Spawn(null, Vector3.Zero, new Vector3(120, 0, 0), null, ProjectileSettingType.Electrocutioneer, false);

            Assert.Null(shot.BodyComponent);
            // With no body, the given velocity becomes the menu displacement's maximum speed.
            Assert.Equal(new Vector3(120, 0, 0), shot.MenuDisplacement.MaxSpeed);
        }

        [Fact]
        public void ElectroBullet_DirectionStepsClockwiseFromRight()
        {
            var bullet = new ElectroBullet();

            bullet.Direction = ElectroBullet.Directions.Right;
            // The speed comes from a direction angle, so it is compared within 0.01 rather than
            // exactly.
            Assert.True(Vector3.Distance(new Vector3(120, 0, 0), bullet.MenuDisplacement.Speed) < 0.01f);

            // Positive Y points down, so the third step is straight down.
            bullet.Direction = ElectroBullet.Directions.Down;
            Assert.True(Vector3.Distance(new Vector3(0, 120, 0), bullet.MenuDisplacement.Speed) < 0.01f);

            bullet.Direction = ElectroBullet.Directions.UpLeft;
            Vector3 speed = bullet.MenuDisplacement.Speed;
            Assert.True(speed.X < 0 && speed.Y < 0);
            // A diagonal keeps the full speed of 120, checked to two decimal places, with both
            // components negative.
            Assert.Equal(120.0f, speed.Length(), 2);
        }
    }
}
