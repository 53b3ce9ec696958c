/*
 * Packs assets into a fresh temporary content root in the .zpbn layout and loads them back through
 * ParisContentManager, checking that string tables, game objects and actor templates survive the
 * trip. It also checks caching, the JSON file taking precedence and the load failures. The .zpbn
 * layout is a deflate stream holding the read/writer's full type name followed by that
 * read/writer's payload. ParisObject.SerializingInstances chooses between instance data and
 * class-scope data, so each test sets it before WritePacked. Dispose resets the flag, disposes the
 * manager and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Paris;
using Paris.AnimationData;
using Paris.Engine;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.System.Serializer;
using Paris.Game.Actor.Objects;
using ParisSerializer;
using Xunit;

namespace Paris.Tests
{
    /// <summary>
    /// Packed content written through the read/writers and loaded back through the content
    /// manager, and the content manager's other paths. One class, so the static
    /// ParisObject.SerializingInstances is never shared by two tests at once.
    /// </summary>
    public class ContentSerializerTests : IDisposable
    {
        private readonly string m_root;
        private readonly ParisContentManager m_content;

        public ContentSerializerTests()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each test instance gets its
            // own folder and its assets never collide with another test's.
            m_root = Path.Combine(Path.GetTempPath(), "ContentSerializerTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_root);
            m_content = new ParisContentManager(new GameServiceContainer(), m_root);
        }

        public void Dispose()
        {
            // The flag is static, so it is reset first; a test that left it true would otherwise
            // change what the next test writes.
            ParisObject.SerializingInstances = false;
            m_content.Dispose();
            // The recursive delete also removes the nested asset folders that WritePacked creates.
            Directory.Delete(m_root, true);
        }

        /// <summary>Writes a .zpbn file: deflate, the read/writer's type name, then its payload.</summary>
        private void WritePacked(string i_sAssetName, ObjectReadWriter i_readWriter, object i_obj)
        {
            // Asset names use backslashes as the game does; swapping them for the platform
            // separator turns "Global\\Loc\\French" into Global/Loc/French.zpbn under the root on
            // any OS.
            string path = Path.Combine(m_root, i_sAssetName.Replace('\\', Path.DirectorySeparatorChar) + ".zpbn");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The nested usings dispose innermost first, so the writer flushes and the deflate
            // stream writes its final block before the file closes.
            using (FileStream file = File.Create(path))
            using (DeflateStream deflate = new DeflateStream(file, CompressionMode.Compress))
            using (BinaryWriter writer = new BinaryWriter(deflate))
            {
                // BinaryWriter writes the name length-prefixed; the loader uses this name to pick
                // the read/writer for the payload that follows.
                writer.Write(i_readWriter.GetType().FullName);
                i_readWriter.Write(writer, i_obj);
            }
        }

        [Fact]
        public void StringTable_WrittenLikeTheLocEditor_LoadsInIdOrder()
        {
            // A non-ASCII character and an empty entry check that both survive, and the list's
            // order is the order the ids read back in.
            List<string> table = new List<string> { "Oui", "Français", "" };
            WritePacked("Global\\Loc\\French", new ListStringSerializer(), table);

            // The name is given without the .zpbn extension, exactly as it was passed to
            // WritePacked.
            List<string> loaded = m_content.Load<List<string>>("Global\\Loc\\French");

            Assert.Equal(table, loaded);
        }

        [Fact]
        public void GameObject_InstanceData_RoundTripsThroughTheReadWriters()
        {
            ZipLine zipLine = new ZipLine();
            zipLine.Name = "ZipLine01";
            zipLine.Position = new Vector3(10, 20, 0);
            zipLine.InstancePriority = PrioritySettings.Priority.Top;
            zipLine.StartActive = false;
            zipLine.End = new Vector2(50, 60);

            // True makes the read/writer store instance fields: name, position, priority, active
            // flag and end point.
            ParisObject.SerializingInstances = true;
            WritePacked("2d\\Actor2d\\Objects\\ZipLine", new ZipLineReadWriter(), zipLine);

            GameObject2d loaded = m_content.Load<GameObject2d>("2d\\Actor2d\\Objects\\ZipLine");

            ZipLine loadedZipLine = Assert.IsType<ZipLine>(loaded);
            Assert.Equal("ZipLine01", loadedZipLine.Name);
            Assert.Equal(new Vector3(10, 20, 0), loadedZipLine.Position);
            // Only Position was set, yet InitialPosition must come back equal to it after loading.
            Assert.Equal(new Vector3(10, 20, 0), loadedZipLine.InitialPosition);
            Assert.Equal(PrioritySettings.Priority.Top, loadedZipLine.InstancePriority);
            Assert.False(loadedZipLine.StartActive);
            Assert.Equal(new Vector2(50, 60), loadedZipLine.End);
        }

        [Fact]
        public void GameObject_ClassData_CarriesOnlyClassScopeFields()
        {
            ZipLine zipLine = new ZipLine();
            zipLine.Name = "NotStored";
            zipLine.ClassPriority = PrioritySettings.Priority.BottomMost;
            zipLine.End = new Vector2(5, 5);

            // False stores only class-scope fields, so the set Name and End are dropped and load
            // back as "" and Vector2.Zero.
            ParisObject.SerializingInstances = false;
            WritePacked("2d\\Actor2d\\Objects\\ZipLineTemplate", new ZipLineReadWriter(), zipLine);

            ZipLine loaded = (ZipLine)m_content.Load<GameObject2d>("2d\\Actor2d\\Objects\\ZipLineTemplate");

            Assert.Equal(PrioritySettings.Priority.BottomMost, loaded.ClassPriority);
            Assert.Equal("", loaded.Name);
            Assert.Equal(Vector2.Zero, loaded.End);
        }

        [Fact]
        public void ActorTemplate_ClassData_RoundTripsThroughTheActor2dChain()
        {
            Platform platform = new Platform();
            platform.ClassPriority = PrioritySettings.Priority.Top;
            platform.CollisionBox = new Rectangle(-8, -4, 16, 8);
            platform.FallingWeight = 3;
            platform.FallPattern = Platform.FallPatterns.Elevate;
            platform.JumpThrough = false;
            // Each field gets a non-default value, so a field lost anywhere in the read/writer
            // chain fails its own assertion below.
            platform.MoveSpeed = 42.5f;

            ParisObject.SerializingInstances = false;
            WritePacked("2d\\Actor2d\\Objects\\Platform", new PlatformReadWriter(), platform);

            // The asset is requested as the base GameObject2d, but the concrete Platform must come
            // back.
            Platform loaded = Assert.IsType<Platform>(m_content.Load<GameObject2d>("2d\\Actor2d\\Objects\\Platform"));

            Assert.Equal(PrioritySettings.Priority.Top, loaded.ClassPriority);
            Assert.Equal(new Rectangle(-8, -4, 16, 8), loaded.CollisionBox);
            Assert.Equal(3, loaded.FallingWeight);
            Assert.Equal(Platform.FallPatterns.Elevate, loaded.FallPattern);
            Assert.False(loaded.JumpThrough);
            Assert.Equal(42.5f, loaded.MoveSpeed);
        }

        [Fact]
        public void Load_SameName_ReturnsTheCachedAssetUntilUnloaded()
        {
            WritePacked("Global\\Loc\\English", new ListStringSerializer(), new List<string> { "Yes" });

            List<string> first = m_content.Load<List<string>>("Global\\Loc\\English");
            Assert.True(m_content.IsAssetLoaded("Global\\Loc\\English"));
            // Assert.Same checks reference identity: the second load returns the cached object
            // instead of reading the file again.
            Assert.Same(first, m_content.Load<List<string>>("Global\\Loc\\English"));

            m_content.UnloadAsset("Global\\Loc\\English");

            Assert.False(m_content.IsAssetLoaded("Global\\Loc\\English"));
            // Once unloaded, the asset is read from disk again, giving a new object.
            Assert.NotSame(first, m_content.Load<List<string>>("Global\\Loc\\English"));
        }

        [Fact]
        public void Load_JsonAsset_IsReadBeforeThePackedOne()
        {
            List<string> jsonTable = new List<string> { "from json" };
            string path = Path.Combine(m_root, "Global", "Loc", "Japanese.json");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The JSON file shares the .zpbn file's base name, and the test expects the JSON
            // content to win.
            Assert.True(JsonSerializerHelper.Serialize(jsonTable, path));
            WritePacked("Global\\Loc\\Japanese", new ListStringSerializer(), new List<string> { "from zpbn" });

            Assert.Equal(jsonTable, m_content.Load<List<string>>("Global\\Loc\\Japanese"));
        }

        [Fact]
        public void Load_UnknownReadWriterName_Throws()
        {
            string path = Path.Combine(m_root, "Bad.zpbn");
            using (FileStream file = File.Create(path))
            using (DeflateStream deflate = new DeflateStream(file, CompressionMode.Compress))
            using (BinaryWriter writer = new BinaryWriter(deflate))
            {
                // The name of a type that does not exist, followed by a four-byte int so the
                // payload is not empty.
                writer.Write("ParisSerializer.NoSuchReadWriter");
                writer.Write(0);
            }

            Assert.Throws<ContentLoadException>(() => m_content.Load<List<string>>("Bad"));
        }

        [Fact]
        public void Load_AssetOfAnotherType_Throws()
        {
            WritePacked("Global\\Loc\\Table", new ListStringSerializer(), new List<string> { "a" });

            // The stored asset is a List<string>, so asking for a GameObject2d must fail with
            // ContentLoadException.
            Assert.Throws<ContentLoadException>(() => m_content.Load<GameObject2d>("Global\\Loc\\Table"));
        }

        [Fact]
        public void Load_MissingAsset_Throws()
        {
            // No file is written under this name.
            Assert.Throws<ContentLoadException>(() => m_content.Load<List<string>>("Global\\Loc\\Missing"));
        }

        [Fact]
        public void PlaceholderAnimationSets_HoldEveryPickupAnimationTheirCodePlays()
        {
            // Pickup.SetItem and the Cook's menu play ItemInfo.PickupAnim on these two sets.
            int count = Enum.GetValues(typeof(PickupsAnimList)).Length;
            // The manager reads the real Content folder next to the test binaries instead of the
            // temporary root. Each set must hold at least as many animations as PickupsAnimList
            // has values.
            using (var content = new ParisContentManager(new GameServiceContainer(), Path.Combine(AppContext.BaseDirectory, "Content")))
                foreach (string set in new[] { "2d\\Animations\\GameObjects\\Pickup\\Pickup", "2d\\Animations\\Menu\\Generic\\Placeholder" })
                    Assert.True(content.Load<AnimatedObject2dData>(set).AnimationList.Count >= count, set);
        }
    }
}
