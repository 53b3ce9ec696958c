/*
 * Base of network packets: each packet starts with a 16-bit size that counts its own two bytes
 * plus the payload. Write records the start and writes a placeholder, subclasses append their
 * data, and WritePacketSize then seeks back to patch in the real size and appends a 32-bit marker
 * after the payload. Read checks the size against the stream and remembers where the packet ends,
 * which IsAtEndOfPacket and Skip rely on. Write also starts a resend delay that Tick counts down
 * and CanSend checks.
 */
using System;
using System.IO;

using NLog;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Paris.Engine.System.Networking
{
    public class PacketBase
    {
        #region Members
        // Members
        private static Logger log = LogManager.GetCurrentClassLogger();

        int m_dataStartPos = 0;
        protected int m_dataEndPos = 0;

        private float m_fDelayNextRequest = 0.0f;

        #endregion

        /// <summary>
        /// Zero here, so a base packet is sendable again straight after Write; subclasses override
        /// it to throttle.
        /// </summary>
        protected virtual float DelayNextRequestTime
        {
            get { return 0.0f; }
        }

        public bool CanSend
        {
            get { return m_fDelayNextRequest <= 0.0f; }
        }

        public virtual void Tick(float i_fDeltaTime)
        {
            // Only decrements while positive; the value can end slightly below zero, which CanSend
            // still treats as ready.
            if (m_fDelayNextRequest > 0.0f)
                m_fDelayNextRequest -= i_fDeltaTime;
        }

        public bool IsAtEndOfPacket(BinaryReader i_packetReader)
        {
            // Exact equality, so it is true only when the reader stands precisely on the packet
            // end recorded by Read.
            return i_packetReader.BaseStream.Position == m_dataEndPos;
        }

        public virtual void Write(BinaryWriter i_packetWriter, object i_data)
        {
            m_fDelayNextRequest = DelayNextRequestTime;
            m_dataStartPos = (int)i_packetWriter.BaseStream.Position;
            // Write a packet size placeholder; this will be rewritten later
            i_packetWriter.Write((Int16)m_dataEndPos);
        }

        public void WritePacketSize(BinaryWriter i_packetWriter)
        {
            // Rewrite the actual packet size             
            m_dataEndPos = (int)i_packetWriter.BaseStream.Position;
            // Measured from the placeholder's position, so the two header bytes are included; a
            // 10-byte payload gives 12.
            Int16 size = (Int16)(m_dataEndPos - m_dataStartPos);

            // Needs a seekable stream; after patching, it returns to the end so later writes
            // append.
            i_packetWriter.BaseStream.Seek(m_dataStartPos, SeekOrigin.Begin);
            i_packetWriter.Write(size);
            i_packetWriter.BaseStream.Seek(m_dataEndPos, SeekOrigin.Begin);

            // Written after the measured end, so this 32-bit constant is not counted in the size.
            i_packetWriter.Write(0xDEADBEEF);
        }

        public virtual bool Read(BinaryReader i_packetReader)
        {
            m_dataStartPos = (int)i_packetReader.BaseStream.Position;
            Int16 size = i_packetReader.ReadInt16();
            long streamLength = i_packetReader.BaseStream.Length;
            // A size below 2 cannot even cover its header, and one running past the stream length
            // means truncated data; for example start 100, size 20 and length 110 fails. In both
            // cases the end is set to the stream length, so Skip jumps past everything left.
            if (size < sizeof(Int16) || m_dataStartPos + size > streamLength)
            {
                log.Warn("Invalid packet size {0} at position {1}", size, m_dataStartPos);
                m_dataEndPos = (int)streamLength;
                return false;
            }
            m_dataEndPos = m_dataStartPos + size;
            return true;
        }

        public void Skip(BinaryReader i_packetReader)
        {
            i_packetReader.BaseStream.Seek(m_dataEndPos, SeekOrigin.Begin);
        }

        public virtual void RenderDebug(Vector2 l_vPos)
        {
        }
    }
}
