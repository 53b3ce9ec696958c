using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Paris.Game.Mission;
using Paris;
using Microsoft.Xna.Framework;

namespace ParisSerializer
{
    /// <summary> Paris ExterminationZone Class Serializer </summary>
    public class ExterminationZoneReadWriter : GameObject2dReadWriter
    {
        /// <summary>Type of class readwriter links to</summary>
        public override string LinkedClass()
        {
            // Must be the full type name of ExterminationZone for this readwriter to be matched to
            // it.
            return "Paris.Game.Mission.ExterminationZone";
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
            if(obj == null) obj = new Paris.Game.Mission.ExterminationZone();

            //call the parent class read first
            base.Read(reader, ref obj);


            //cast the object to the correct type, we do this because object is a pointer
            Paris.Game.Mission.ExterminationZone local = (Paris.Game.Mission.ExterminationZone)obj;

            //check if this is serializing as an asset, if true we read the game object instance data
            if (Paris.Engine.ParisObject.SerializingInstances == true)
            {
                // The zone is four ints in X, Y, Width, Height order, 16 bytes, matching Write; a
                // zone at 10,20 sized 30 by 40 is stored as 10, 20, 30, 40.
                int local_x = reader.ReadInt32();
                int local_y = reader.ReadInt32();
                int local_w = reader.ReadInt32();
                int local_h = reader.ReadInt32();
                // Width and Height are read back as stored, so a negative size is kept.
                local.Zone = new Rectangle(local_x, local_y, local_w, local_h);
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
            Paris.Game.Mission.ExterminationZone local = (Paris.Game.Mission.ExterminationZone)obj;

            //check if this is serializing as an asset, if true we write the game object instance data
            if (Paris.Engine.ParisObject.SerializingInstances == true)
            {
                // Written as X, Y, Width, Height, the order Read expects.
                writer.Write(local.Zone.X);
                writer.Write(local.Zone.Y);
                writer.Write(local.Zone.Width);
                writer.Write(local.Zone.Height);
            }
            else
            {
            }

        }
        /// <summary>Get list of dependencies</summary>
        public override List<string> GetDendencies(object obj)
        {
            //cast to the type of this readwriter(we do here so if you need to pull file names and stuff you can)
            Paris.Game.Mission.ExterminationZone local = (Paris.Game.Mission.ExterminationZone)obj;
            // Parent entries from the 2D game object readwriter come before this class's own
            // entries.
            List<string> local_list = base.GetDendencies(obj);

            //please make sure the path is in the format of a windows path, not a unix path
            local_list.Add("ParisSerializer.ExterminationZoneReadWriter"); //add our own readwriter first, that way our own is applied last
            // Windows path of this serializer's source, under Mission to match the namespace.
            local_list.Add(@"Paris\Game\ParisSerializer\Paris\Game\Mission\ExterminationZoneSerializer.cs");
            return local_list;
        }
    }
}
