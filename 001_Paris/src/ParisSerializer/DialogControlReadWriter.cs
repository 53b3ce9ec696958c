using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Paris.Game.Menu.Control;
using Paris;
using Microsoft.Xna.Framework;

namespace ParisSerializer
{
    /// <summary> Paris DialogControl Class Serializer </summary>
    public class DialogControlReadWriter : MenuObjectReadWriter
    {
        /// <summary>Type of class readwriter links to</summary>
        public override string LinkedClass()
        {
            // Must be the full type name of DialogControl for this readwriter to be matched to it.
            return "Paris.Game.Menu.Control.DialogControl";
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
            if(obj == null) obj = new Paris.Game.Menu.Control.DialogControl();

            //call the parent class read first
            base.Read(reader, ref obj);


            //cast the object to the correct type, we do this because object is a pointer
            Paris.Game.Menu.Control.DialogControl local = (Paris.Game.Menu.Control.DialogControl)obj;

            //check if this is serializing as an asset, if true we read the game object instance data
            if (Paris.Engine.ParisObject.SerializingInstances == true)
            {
                // Fields are read in exactly the order Write puts them; any change on one side
                // must be made on the other or later fields are misread.
                float local_x = reader.ReadSingle();
                float local_y = reader.ReadSingle();
                local.BoxSize = new Vector2(local_x, local_y);
                // BinaryReader strings carry a length prefix; an empty string here may stand for a
                // null saved by Write.
                local.BoxTexturePath = reader.ReadString();
                local.CenterText = reader.ReadBoolean();
                float local_x2 = reader.ReadSingle();
                float local_y2 = reader.ReadSingle();
                local.DropShadowOffset = new Vector2(local_x2, local_y2);
                float local_x3 = reader.ReadSingle();
                float local_y3 = reader.ReadSingle();
                local.LineOffset = new Vector2(local_x3, local_y3);
                local.MoreArrowPath = reader.ReadString();
                float local_x4 = reader.ReadSingle();
                float local_y4 = reader.ReadSingle();
                local.MoreArrowPos = new Vector2(local_x4, local_y4);
                float local_x5 = reader.ReadSingle();
                float local_y5 = reader.ReadSingle();
                local.Offset = new Vector2(local_x5, local_y5);
                local.Text = (Paris.Game.Data.LocID)reader.ReadInt32();
                // Color is four bytes in R, G, B, A order.
                byte local_r = reader.ReadByte();
                byte local_g = reader.ReadByte();
                byte local_b = reader.ReadByte();
                byte local_a = reader.ReadByte();
                local.TextColor = new Color(local_r, local_g, local_b, local_a);
                local.TextFont = (Paris.FontData.FontType)reader.ReadInt32();
                float local_x6 = reader.ReadSingle();
                float local_y6 = reader.ReadSingle();
                local.TextOffset = new Vector2(local_x6, local_y6);
                local.TextSound = (Paris.Game.Data.SndID)reader.ReadInt32();
                // TextSpeed is the last field, a 4-byte float.
                local.TextSpeed = reader.ReadSingle();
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
            Paris.Game.Menu.Control.DialogControl local = (Paris.Game.Menu.Control.DialogControl)obj;

            //check if this is serializing as an asset, if true we write the game object instance data
            if (Paris.Engine.ParisObject.SerializingInstances == true)
            {
                // Each Vector2 is written as two floats, X then Y, 8 bytes in all.
                writer.Write(local.BoxSize.X);
                writer.Write(local.BoxSize.Y);
                //for strings, we check first for nulls
                writer.Write(local.BoxTexturePath == null ? "" : local.BoxTexturePath);
                // A bool takes one byte.
                writer.Write(local.CenterText);
                writer.Write(local.DropShadowOffset.X);
                writer.Write(local.DropShadowOffset.Y);
                writer.Write(local.LineOffset.X);
                writer.Write(local.LineOffset.Y);
                //for strings, we check first for nulls
                writer.Write(local.MoreArrowPath == null ? "" : local.MoreArrowPath);
                writer.Write(local.MoreArrowPos.X);
                writer.Write(local.MoreArrowPos.Y);
                writer.Write(local.Offset.X);
                writer.Write(local.Offset.Y);
                writer.Write((int)local.Text);
                // Color channels are written as single bytes, R, G, B, A.
                writer.Write(local.TextColor.R);
                writer.Write(local.TextColor.G);
                writer.Write(local.TextColor.B);
                writer.Write(local.TextColor.A);
                writer.Write((int)local.TextFont);
                writer.Write(local.TextOffset.X);
                writer.Write(local.TextOffset.Y);
                writer.Write((int)local.TextSound);
                writer.Write(local.TextSpeed);
            }
            else
            {
            }

        }
        /// <summary>Get list of dependencies</summary>
        public override List<string> GetDendencies(object obj)
        {
            //cast to the type of this readwriter(we do here so if you need to pull file names and stuff you can)
            Paris.Game.Menu.Control.DialogControl local = (Paris.Game.Menu.Control.DialogControl)obj;
            // Parent entries come before this class's own entries.
            List<string> local_list = base.GetDendencies(obj);

            //please make sure the path is in the format of a windows path, not a unix path
            local_list.Add("ParisSerializer.DialogControlReadWriter"); //add our own readwriter first, that way our own is applied last
            local_list.Add(@"Paris\Game\ParisSerializer\Paris\Game\Menu\Control\DialogControlSerializer.cs");
            // The enum types used by the sound, font and text fields are listed so they are part
            // of the dependencies.
            local_list.Add("Paris.Game.Data.SndID"); //TextSound
            local_list.Add("Paris.FontData+FontType"); //TextFont
            local_list.Add("Paris.Game.Data.LocID"); //Text
            if(local.BoxTexturePath != null && local.BoxTexturePath.Length > 0) local_list.Add(@"Data\" + local.BoxTexturePath);
            // Same rule as the box texture: null or empty adds nothing.
            if(local.MoreArrowPath != null && local.MoreArrowPath.Length > 0) local_list.Add(@"Data\" + local.MoreArrowPath);
            return local_list;
        }
    }
}
