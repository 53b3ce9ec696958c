using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Paris.Game.Menu.Control;
using Paris;
using Microsoft.Xna.Framework;

namespace ParisSerializer
{
    /// <summary> Paris FashionColorSelector Class Serializer </summary>
    public class FashionColorSelectorReadWriter : MenuObjectReadWriter
    {
        /// <summary>Type of class readwriter links to</summary>
        public override string LinkedClass()
        {
            // Must be the full type name of FashionColorSelector for this readwriter to be matched
            // to it.
            return "Paris.Game.Menu.Control.FashionColorSelector";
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
            if(obj == null) obj = new Paris.Game.Menu.Control.FashionColorSelector();

            //call the parent class read first
            base.Read(reader, ref obj);


            //cast the object to the correct type, we do this because object is a pointer
            Paris.Game.Menu.Control.FashionColorSelector local = (Paris.Game.Menu.Control.FashionColorSelector)obj;

            //check if this is serializing as an asset, if true we read the game object instance data
            if (Paris.Engine.ParisObject.SerializingInstances == true)
            {
                // Read order must match Write: int, two floats, two ints, then a bool, 21 bytes in
                // all.
                local.ColorOffset = reader.ReadInt32();
                float local_x = reader.ReadSingle();
                float local_y = reader.ReadSingle();
                // ColorPadding is built from X then Y.
                local.ColorPadding = new Vector2(local_x, local_y);
                local.MaxHeight = reader.ReadInt32();
                local.MaxWidth = reader.ReadInt32();
                local.NeedToAcceptToSelect = reader.ReadBoolean();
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
            Paris.Game.Menu.Control.FashionColorSelector local = (Paris.Game.Menu.Control.FashionColorSelector)obj;

            //check if this is serializing as an asset, if true we write the game object instance data
            if (Paris.Engine.ParisObject.SerializingInstances == true)
            {
                // Write order must match Read: ColorOffset, ColorPadding X and Y, MaxHeight,
                // MaxWidth, NeedToAcceptToSelect.
                writer.Write(local.ColorOffset);
                writer.Write(local.ColorPadding.X);
                writer.Write(local.ColorPadding.Y);
                writer.Write(local.MaxHeight);
                writer.Write(local.MaxWidth);
                writer.Write(local.NeedToAcceptToSelect);
            }
            else
            {
            }

        }
        /// <summary>Get list of dependencies</summary>
        public override List<string> GetDendencies(object obj)
        {
            //cast to the type of this readwriter(we do here so if you need to pull file names and stuff you can)
            Paris.Game.Menu.Control.FashionColorSelector local = (Paris.Game.Menu.Control.FashionColorSelector)obj;
            // Parent entries come before this class's own entries.
            List<string> local_list = base.GetDendencies(obj);

            //please make sure the path is in the format of a windows path, not a unix path
            local_list.Add("ParisSerializer.FashionColorSelectorReadWriter"); //add our own readwriter first, that way our own is applied last
            // No data paths or enum types are listed, as every field written here is a plain
            // number or bool.
            local_list.Add(@"Paris\Game\ParisSerializer\Paris\Game\Menu\Control\FashionColorSelectorSerializer.cs");
            return local_list;
        }
    }
}
