/*
 * Defines the per-player input interface that gameplay code queries, plus a variant driven by
 * network packets. In MainController every action query answers false, the mouse delta is zero and
 * the player index is One, so a subclass overrides only the inputs its device supports. DirToByte
 * and ByteToDir pack the signs of a direction into one byte of bit flags. NetworkController fills
 * its pad direction from that byte in ReadPacket, and GetDirection returns it until the next
 * packet or a Reset.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Paris.Engine.Controller;
using Paris.Game.Data;
using Paris.System.Input;

namespace Paris.Game.Controller
{
    public class MainController : BaseController
    {
        /// <summary>
        /// One horizontal and one vertical flag can be set together, so a diagonal fits in a single
        /// byte.
        /// </summary>
        enum ByteDir
        {
            Left = 1 << 0,
            Right = 1 << 1,
            Up = 1 << 2,
            Down = 1 << 3,
        }

        public virtual void Reset()
        {

        }
        /// <summary>
        /// Only the sign of each axis is kept, so magnitude is lost: (0.3, -0.8) becomes Right |
        /// Down = 2 | 8 = 10. An axis that is exactly zero sets no flag.
        /// </summary>
        protected byte DirToByte(Vector2 i_vDir)
        {
            ByteDir bOut = 0;

            if (i_vDir.X < 0.0f)
                bOut |= ByteDir.Left;
            else if (i_vDir.X > 0.0f)
                bOut |= ByteDir.Right;

            if (i_vDir.Y < 0.0f)
                bOut |= ByteDir.Down;
            else if (i_vDir.Y > 0.0f)
                bOut |= ByteDir.Up;

            return (byte)bOut;
        }
        /// <summary>
        /// Turns each axis back into a unit step, so 10 becomes (1, -1); the result is not
        /// normalized, and a diagonal has a length of about 1.41.
        /// </summary>
        protected Vector2 ByteToDir(byte i_byte)
        {
            Vector2 vOut = Vector2.Zero;

            // If both horizontal bits are set, Left wins because it is tested first; in the same
            // way Down wins over Up.
            if ((i_byte & (byte)ByteDir.Left) != 0)
                vOut.X = -1.0f;
            else if ((i_byte & (byte)ByteDir.Right) != 0)
                vOut.X = 1.0f;

            if ((i_byte & (byte)ByteDir.Down) != 0)
                vOut.Y = -1.0f;
            else if ((i_byte & (byte)ByteDir.Up) != 0)
                vOut.Y = 1.0f;

            return vOut;
        }

        /// <summary>
        /// Each action query below answers false here, meaning not triggered, unless a subclass
        /// overrides it.
        /// </summary>
        public virtual bool Abandon()
        {
            return false;
        }

        public virtual bool AbandonRevive()
        {
            return false;
        }

        public virtual bool Help()
        {
            return false;
        }

        public virtual bool Jump()
        {
            return false;
        }

        public virtual bool PowerJump()
        {
            return false;
        }

        public virtual bool Shoot(ShotType i_shotType)
        {
            return false;
        }

        public virtual bool Melee()
        {
            return false;
        }

        public virtual bool Pickup()
        {
            return false;
        }

        public virtual bool Roll(byte i_playerID)
        {
            return false;
        }

        public virtual bool Talk()
        {
            return false;
        }

        public virtual bool Reload()
        {
            return false;
        }

        public virtual bool ShowInventory()
        {
            return false;
        }

        public virtual bool SwitchItem()
        {
            return false;
        }
        public virtual bool ShowQuickLineMenu()
        {
            return false;
        }

        public virtual bool UseItem(bool i_bCanBeHeld)
        {
            return false;
        }

        public virtual bool DropItem()
        {
            return false;
        }

        public virtual bool Deposit()
        {
            return false;
        }

        public virtual bool ResetSight()
        {
            return false;
        }

        public virtual bool Pause()
        {
            return false;
        }
        
        public virtual bool ShowSubMenu()
        {
            return false;
        }

        public virtual bool SwapColor()
        {
            return false;
        }

        public virtual bool SelectGun()
        {
            return false;
        }

        public virtual bool SelectLeftItem()
        {
            return false;
        }

        public virtual bool SelectRightItem()
        {
            return false;
        }

        public virtual bool SelectTransceiver()
        {
            return false;
        }

        public virtual Vector2 GetMouseDelta()
        {
            return Vector2.Zero;
        }
        
        public virtual bool IsInputIdle()
        {
            return false;
        }

        public virtual PlayerIndex GetPlayerIndex()
        {
            return PlayerIndex.One;
        }

        public virtual void ReadPacket(BinaryReader i_packetReader)
        {
        }

        public virtual void WritePacket(BinaryWriter i_packetWriter, bool i_bZeroOut)
        {
        }
    }

    /// <summary>
    /// Takes its direction only from received packets and reports no controller type; every action
    /// query keeps the base answer of false.
    /// </summary>
    class NetworkController : MainController
    {
        Vector2 m_vPadDir = Vector2.Zero;

        public override ParisInputType GetControllerType()
        {
            return ParisInputType.None;
        }
        /// <summary>
        /// Ignores the mouse-delta flag and returns the last decoded direction, which is zero
        /// before the first packet and after a Reset.
        /// </summary>
        public override Vector2 GetDirection(bool i_bGetMouseDelta)
        {
            return m_vPadDir;
        }

        public override void Reset()
        {
            base.Reset();

            m_vPadDir = Vector2.Zero;
        }

        public override void ReadPacket(BinaryReader i_packetReader)
        {
            base.ReadPacket(i_packetReader);

            // Reads exactly one byte per packet, so the sender's packet must place the direction
            // byte at this position.
            m_vPadDir = ByteToDir(i_packetReader.ReadByte());
        }
    }
}
