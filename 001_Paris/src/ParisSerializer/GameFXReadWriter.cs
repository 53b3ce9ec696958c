/*
 * Adds GameFX physics and flash settings to the stream written by FXReadWriter. Read and Write
 * process the base data first. Then, only when SerializingInstances is false, they handle a fixed
 * run of fields: bounce ratio, collision box, flash duration and flag, gravity factor and flag,
 * playfield collision flag and maximum bounce count. Nothing extra is stored when
 * SerializingInstances is true.
 */
using System.Collections.Generic;
using System.IO;
using Paris.Game.Actor;
using Paris.Engine;
using Paris;
using Microsoft.Xna.Framework;


namespace ParisSerializer
{
    public class GameFXReadWriter : FXReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.GameFX";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
			if (obj == null)
				obj = new GameFX();
			
			base.Read(reader, ref obj);

			GameFX cObj = (GameFX)obj;

            if (ParisObject.SerializingInstances == false)
            {
				// Each read must match Write in order and type. Floats take 4 bytes, booleans 1
				// and Int32 values 4, so this block spans 8 + 16 + 4 + 1 + 4 + 1 + 1 + 4 = 39
				// bytes after the base data.
				float bounceRatioX = reader.ReadSingle();
				float bounceRatioY = reader.ReadSingle();
				cObj.BounceRatio = new Vector2(bounceRatioX, bounceRatioY); 
				int collisionBoxX = reader.ReadInt32();
				int collisionBoxY = reader.ReadInt32();
				int collisionBoxW = reader.ReadInt32();
				int collisionBoxH = reader.ReadInt32();
				cObj.CollisionBox = new Rectangle(collisionBoxX, collisionBoxY, collisionBoxW, collisionBoxH);
				cObj.FlashDuration = reader.ReadSingle();
				cObj.FlashOnStop = reader.ReadBoolean();
				cObj.GravityFactor = reader.ReadSingle();
				cObj.HasGravity = reader.ReadBoolean();
				cObj.IsCollidingWithPlayfield = reader.ReadBoolean();
				cObj.MaxBounceTimes = reader.ReadInt32();
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);

            GameFX cObj = (GameFX)obj;

            if (ParisObject.SerializingInstances == false)
            {
				// BounceRatio is stored as two Single values and CollisionBox as X, Y, Width,
				// Height, the same split Read reassembles.
				writer.Write(cObj.BounceRatio.X);
				writer.Write(cObj.BounceRatio.Y);
				writer.Write(cObj.CollisionBox.X);
				writer.Write(cObj.CollisionBox.Y);
				writer.Write(cObj.CollisionBox.Width);
				writer.Write(cObj.CollisionBox.Height);
				writer.Write(cObj.FlashDuration);
				writer.Write(cObj.FlashOnStop);
				writer.Write(cObj.GravityFactor);
				writer.Write(cObj.HasGravity);
				writer.Write(cObj.IsCollidingWithPlayfield);
				writer.Write(cObj.MaxBounceTimes);
            }
            else
            {
            }
        }

		public override List<string> GetDendencies(object obj)
		{
			GameFX cObj = (GameFX)obj;

			List<string> deps = base.GetDendencies(obj);
			deps.Add("ParisSerializer.GameFXReadWriter"); 
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\GameFXSerializer.cs"); 
										
			return deps;
		}
    }    
}
