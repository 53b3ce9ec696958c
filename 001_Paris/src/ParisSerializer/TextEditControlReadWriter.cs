using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Paris.Game.Menu.Control;
using Paris;
using Microsoft.Xna.Framework;

namespace ParisSerializer
{
    /// <summary> Paris TextEditControl Class Serializer </summary>
    public class TextEditControlReadWriter : MenuObjectReadWriter
    {
        /// <summary>Type of class readwriter links to</summary>
        public override string LinkedClass()
        {
            // Must be the full type name of TextEditControl for this readwriter to be matched to
            // it.
            return "Paris.Game.Menu.Control.TextEditControl";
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
            if(obj == null) obj = new Paris.Game.Menu.Control.TextEditControl();

            //call the parent class read first
            base.Read(reader, ref obj);


            //cast the object to the correct type, we do this because object is a pointer
            Paris.Game.Menu.Control.TextEditControl local = (Paris.Game.Menu.Control.TextEditControl)obj;

            //check if this is serializing as an asset, if true we read the game object instance data
            if (Paris.Engine.ParisObject.SerializingInstances == true)
            {
                // Fields are read in exactly the order Write puts them.
                local.AllowSpaces = reader.ReadBoolean();
                float local_x = reader.ReadSingle();
                float local_y = reader.ReadSingle();
                local.CursorOffset = new Vector2(local_x, local_y);
                float local_x2 = reader.ReadSingle();
                float local_y2 = reader.ReadSingle();
                local.CursorSize = new Vector2(local_x2, local_y2);
                // MaxCharacters is read as written, with no range check.
                local.MaxCharacters = reader.ReadInt32();
                // Color is four bytes in R, G, B, A order.
                byte local_r = reader.ReadByte();
                byte local_g = reader.ReadByte();
                byte local_b = reader.ReadByte();
                byte local_a = reader.ReadByte();
                local.TextColor = new Color(local_r, local_g, local_b, local_a);
                local.TextFont = (Paris.FontData.FontType)reader.ReadInt32();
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
            Paris.Game.Menu.Control.TextEditControl local = (Paris.Game.Menu.Control.TextEditControl)obj;

            //check if this is serializing as an asset, if true we write the game object instance data
            if (Paris.Engine.ParisObject.SerializingInstances == true)
            {
                // Write order must match Read: bool, two Vector2s, an int, four color bytes, then
                // the font as an int.
                writer.Write(local.AllowSpaces);
                writer.Write(local.CursorOffset.X);
                writer.Write(local.CursorOffset.Y);
                writer.Write(local.CursorSize.X);
                writer.Write(local.CursorSize.Y);
                writer.Write(local.MaxCharacters);
                writer.Write(local.TextColor.R);
                writer.Write(local.TextColor.G);
                writer.Write(local.TextColor.B);
                writer.Write(local.TextColor.A);
                writer.Write((int)local.TextFont);
            }
            else
            {
            }

        }
        /// <summary>Get list of dependencies</summary>
        public override List<string> GetDendencies(object obj)
        {
            //cast to the type of this readwriter(we do here so if you need to pull file names and stuff you can)
            Paris.Game.Menu.Control.TextEditControl local = (Paris.Game.Menu.Control.TextEditControl)obj;
            // Parent entries come before this class's own entries.
            List<string> local_list = base.GetDendencies(obj);

            //please make sure the path is in the format of a windows path, not a unix path
            local_list.Add("ParisSerializer.TextEditControlReadWriter"); //add our own readwriter first, that way our own is applied last
            local_list.Add(@"Paris\Game\ParisSerializer\Paris\Game\Menu\Control\TextEditControlSerializer.cs");
            // The font enum type is listed because TextFont is stored as its int value.
            local_list.Add("Paris.FontData+FontType"); //TextFont
            return local_list;
        }
    }
}
