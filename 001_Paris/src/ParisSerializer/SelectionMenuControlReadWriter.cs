using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Paris.Game.Menu.Control;
using Paris;
using Microsoft.Xna.Framework;

namespace ParisSerializer
{
    /// <summary> Paris SelectionMenuControl Class Serializer </summary>
    public class SelectionMenuControlReadWriter : MenuObjectReadWriter
    {
        /// <summary>Type of class readwriter links to</summary>
        public override string LinkedClass()
        {
            // Must be the full type name of SelectionMenuControl for this readwriter to be matched
            // to it.
            return "Paris.Game.Menu.Control.SelectionMenuControl";
        }

        /// <summary>Read object from buffer</summary>
        /// <remarks>This is the main read method for the class. Subclasses must call their parent
        /// class's version first before reading their own variables. This read method expects
        /// the object passed to be null or the correct class expected by the read writer.
        /// If the object is null it is created here.
        ///</remarks>
        public override void Read(BinaryReader reader, ref object obj)
        {
            //if the object is null create the object
            if(obj == null) obj = new Paris.Game.Menu.Control.SelectionMenuControl();

            //call the parent class read first
            base.Read(reader, ref obj);


            //cast the object to the correct type, we do this because object is a pointer
            Paris.Game.Menu.Control.SelectionMenuControl local = (Paris.Game.Menu.Control.SelectionMenuControl)obj;

            //check if this is serializing as an asset, if true we read the game object instance data
            if (Paris.Engine.ParisObject.SerializingInstances == true)
            {
                // Fields are read in exactly the order Write puts them; changing one side alone
                // misreads every later field.
                local.AllowSelectingDisabled = reader.ReadBoolean();
                float local_x = reader.ReadSingle();
                float local_y = reader.ReadSingle();
                local.ArrowOffset = new Vector2(local_x, local_y);
                local.Centered = reader.ReadBoolean();
                // A null CursorAnim is saved as an empty string, so it loads back as empty, not
                // null.
                local.CursorAnim = reader.ReadString();
                float local_x2 = reader.ReadSingle();
                float local_y2 = reader.ReadSingle();
                local.CursorOffset = new Vector2(local_x2, local_y2);
                // MaxShownItems is read as written, with no range check.
                local.MaxShownItems = reader.ReadInt32();
                local.MoveSound = (Paris.Game.Data.SndID)reader.ReadInt32();
                float local_x3 = reader.ReadSingle();
                float local_y3 = reader.ReadSingle();
                local.Offset = new Vector2(local_x3, local_y3);
                // Same null-to-empty rule as CursorAnim.
                local.ScrollArrowPath = reader.ReadString();
            }   else
            {
            }
        }

        /// <summary>Write object to buffer</summary>
        /// <remarks>This is the main write method for the class. Subclasses must call their parent
        /// class's version first before writing their own variables. This write method expects
        /// the object passed to be non-null and the correct class expected by the read writer.
        ///</remarks>
        public override void Write(BinaryWriter writer, object obj)
        {
            //call the parent class write first
            base.Write(writer, obj);

            //cast the object to the correct type, we do this because object is a pointer
            Paris.Game.Menu.Control.SelectionMenuControl local = (Paris.Game.Menu.Control.SelectionMenuControl)obj;

            //check if this is serializing as an asset, if true we write the game object instance data
            if (Paris.Engine.ParisObject.SerializingInstances == true)
            {
                // Write order must match Read field for field.
                writer.Write(local.AllowSelectingDisabled);
                writer.Write(local.ArrowOffset.X);
                writer.Write(local.ArrowOffset.Y);
                writer.Write(local.Centered);
                //for strings, we check first for nulls
                writer.Write(local.CursorAnim == null ? "" : local.CursorAnim);
                writer.Write(local.CursorOffset.X);
                writer.Write(local.CursorOffset.Y);
                // MaxShownItems is a 4-byte int.
                writer.Write(local.MaxShownItems);
                writer.Write((int)local.MoveSound);
                writer.Write(local.Offset.X);
                writer.Write(local.Offset.Y);
                //for strings, we check first for nulls
                writer.Write(local.ScrollArrowPath == null ? "" : local.ScrollArrowPath);
            }
            else
            {
            }

        }
        /// <summary>Get list of dependencies</summary>
        public override List<string> GetDendencies(object obj)
        {
            //cast to the type of this readwriter(we do here so if you need to pull file names and stuff you can)
            Paris.Game.Menu.Control.SelectionMenuControl local = (Paris.Game.Menu.Control.SelectionMenuControl)obj;
            // Parent entries come before this class's own entries.
            List<string> local_list = base.GetDendencies(obj);

            //please make sure the path is in the format of a windows path, not a unix path
            local_list.Add("ParisSerializer.SelectionMenuControlReadWriter"); //add our own readwriter first, that way our own is applied last
            local_list.Add(@"Paris\Game\ParisSerializer\Paris\Game\Menu\Control\SelectionMenuControlSerializer.cs");
            // Only non-empty paths are added, each under the Data folder; null and empty both add
            // nothing.
            if(local.CursorAnim != null && local.CursorAnim.Length > 0) local_list.Add(@"Data\" + local.CursorAnim);
            if(local.ScrollArrowPath != null && local.ScrollArrowPath.Length > 0) local_list.Add(@"Data\" + local.ScrollArrowPath);
            // The sound enum type is listed because MoveSound is stored as its int value.
            local_list.Add("Paris.Game.Data.SndID"); // MoveSound
            return local_list;
        }
    }
}
