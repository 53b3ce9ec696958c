using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Paris.Game.HUD.SubMenu;
using Paris;
using Microsoft.Xna.Framework;

namespace ParisSerializer
{
    /// <summary> Paris SpyMenu Class Serializer </summary>
    public class SpyMenuReadWriter : NPCMenuReadWriter
    {
        /// <summary>Type of class readwriter links to</summary>
        public override string LinkedClass()
        {
            // Must be the full type name of SpyMenu for this readwriter to be matched to it.
            return "Paris.Game.HUD.SubMenu.SpyMenu";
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
            if(obj == null) obj = new Paris.Game.HUD.SubMenu.SpyMenu();

            //call the parent class read first
            base.Read(reader, ref obj);


            //cast the object to the correct type, we do this because object is a pointer
            Paris.Game.HUD.SubMenu.SpyMenu local = (Paris.Game.HUD.SubMenu.SpyMenu)obj;

            //check if this is serializing as an asset, if true we read the game object instance data
            if (Paris.Engine.ParisObject.SerializingInstances == true)
            {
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
            Paris.Game.HUD.SubMenu.SpyMenu local = (Paris.Game.HUD.SubMenu.SpyMenu)obj;

            //check if this is serializing as an asset, if true we write the game object instance data
            if (Paris.Engine.ParisObject.SerializingInstances == true)
            {
            }
            else
            {
            }

        }
        /// <summary>Get list of dependencies</summary>
        public override List<string> GetDendencies(object obj)
        {
            //cast to the type of this readwriter(we do here so if you need to pull file names and stuff you can)
            Paris.Game.HUD.SubMenu.SpyMenu local = (Paris.Game.HUD.SubMenu.SpyMenu)obj;
            // Parent entries, including NPCMenu's readwriter and file, come before this class's
            // own entries.
            List<string> local_list = base.GetDendencies(obj);

            //please make sure the path is in the format of a windows path, not a unix path
            local_list.Add("ParisSerializer.SpyMenuReadWriter"); //add our own readwriter first, that way our own is applied last
            // Windows path of this serializer's source, listed after the readwriter name.
            local_list.Add(@"Paris\Game\ParisSerializer\Paris\Game\HUD\SubMenu\SpyMenuSerializer.cs");
            return local_list;
        }
    }
}
