using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Paris.Game.Menu.Control;
using Paris;
using Microsoft.Xna.Framework;

namespace ParisSerializer
{
    /// <summary> Paris ButtonControl Class Serializer </summary>
    public class ButtonControlReadWriter : MenuObjectReadWriter
    {
        /// <summary>Type of class readwriter links to</summary>
        public override string LinkedClass()
        {
            // Must be the full type name of ButtonControl for this readwriter to be matched to it.
            return "Paris.Game.Menu.Control.ButtonControl";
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
            if(obj == null) obj = new Paris.Game.Menu.Control.ButtonControl();

            //call the parent class read first
            base.Read(reader, ref obj);


            //cast the object to the correct type, we do this because object is a pointer
            Paris.Game.Menu.Control.ButtonControl local = (Paris.Game.Menu.Control.ButtonControl)obj;

            //check if this is serializing as an asset, if true we read the game object instance data
            if (Paris.Engine.ParisObject.SerializingInstances == true)
            {
                // Fields are read in exactly the order Write puts them; adding, removing or
                // reordering one on either side shifts every later value in the stream.
                local.Alignement = (Paris.Engine.Graphics.Renderer.Alignement)reader.ReadInt32();
                local.Button = (Paris.Engine.Graphics.ButtonRender.BRButtons)reader.ReadInt32();
                local.Case = (Paris.Menu.TextCase)reader.ReadInt32();
                // X is read before Y, matching the write order.
                float local_x = reader.ReadSingle();
                float local_y = reader.ReadSingle();
                local.DropShadowOffset = new Vector2(local_x, local_y);
                local.Text = (Paris.Game.Data.LocID)reader.ReadInt32();
                // Color is stored as four single bytes in R, G, B, A order, 4 bytes in all.
                byte local_r = reader.ReadByte();
                byte local_g = reader.ReadByte();
                byte local_b = reader.ReadByte();
                byte local_a = reader.ReadByte();
                local.TextColor = new Color(local_r, local_g, local_b, local_a);
                // Enums are stored as 32-bit ints; a stored number with no matching member is
                // still cast without error.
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
            Paris.Game.Menu.Control.ButtonControl local = (Paris.Game.Menu.Control.ButtonControl)obj;

            //check if this is serializing as an asset, if true we write the game object instance data
            if (Paris.Engine.ParisObject.SerializingInstances == true)
            {
                // Each enum is written as a 4-byte int, so changing an enum's member values
                // changes what older assets load as.
                writer.Write((int)local.Alignement);
                writer.Write((int)local.Button);
                writer.Write((int)local.Case);
                writer.Write(local.DropShadowOffset.X);
                writer.Write(local.DropShadowOffset.Y);
                writer.Write((int)local.Text);
                // Each channel is a byte, so the color takes 4 bytes, read back in the same order.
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
            Paris.Game.Menu.Control.ButtonControl local = (Paris.Game.Menu.Control.ButtonControl)obj;
            // Parent entries come before this class's own entries.
            List<string> local_list = base.GetDendencies(obj);

            //please make sure the path is in the format of a windows path, not a unix path
            local_list.Add("ParisSerializer.ButtonControlReadWriter"); //add our own readwriter first, that way our own is applied last
            local_list.Add(@"Paris\Game\ParisSerializer\Paris\Game\Menu\Control\ButtonControlSerializer.cs");
            // Nested types use '+' between outer and inner class, the reflection form of the type
            // name.
            local_list.Add("Paris.FontData+FontType"); //TextFont
            local_list.Add("Paris.Engine.Graphics.ButtonRender+BRButtons"); //Button
            local_list.Add("Paris.Menu.TextCase"); //Case
            local_list.Add("Paris.Game.Data.LocID"); //Text
            local_list.Add("Paris.Engine.Graphics.Renderer+Alignement"); //Alignement
            return local_list;
        }
    }
}
