/*
 * Tracks one reliable message: its bytes, which of the four net slots have acknowledged it, and
 * when to resend it. InitPacket writes a header of true plus a 16-bit id, marks the slots that
 * need no answer, and records where the body starts. Send arms a one-second timer. Tick counts
 * that timer down, then either sets ShouldResend or decides everyone has the message. Received
 * records acknowledgements per slot.
 */
using System;
using System.IO;

namespace Paris.Engine.System.Networking
{
    public class ReliablePacket
    {
        private BinaryWriter m_binaryWriter;
        private MemoryStream m_memoryStream;

        /// <summary>
        /// Stream position just after the header; Used is true once anything is written past it.
        /// </summary>
        private long m_iInitPos;

        private const float DELAY_RESEND = 1.0f;

        private Boolean m_bEveryoneReceived;
        /// <summary>
        /// True means no answer is awaited from that slot: its player is local, absent, has
        /// acknowledged or has left.
        /// </summary>
        private Boolean[] m_bReceived = new Boolean[4];

        private float m_fResendDelay;
        private Boolean m_bShouldResend;
        private Double m_fTimeAlive;

        /// <summary>
        /// Shared by all packets. It wraps to 0 on reaching Int16.MaxValue, so ids run from 0 to
        /// 32766.
        /// </summary>
        private static Int16 ms_currentReliablePacketID = 0;
        private Int16 m_id;

        public ReliablePacket()
        {
            m_memoryStream = new MemoryStream();
            m_binaryWriter = new BinaryWriter(m_memoryStream);
        }

        public BinaryWriter Writer { get { return m_binaryWriter; } }
        public Double TimeAlive { get { return m_fTimeAlive; } }
        public Boolean[] PlayerReceived { get { return m_bReceived; } }
        public MemoryStream MemStream { get { return m_memoryStream; } }
        public Boolean Used { get { return m_iInitPos != m_binaryWriter.BaseStream.Position; } }
        public Boolean EveryoneReceived { get { return m_bEveryoneReceived; } }
        public Boolean ShouldResend { get { return m_bShouldResend; } }
        public Int16 ID { get { return m_id; } }

        public void InitPacket()
        {
            for (int i = 0; i < 4; ++i)
            {
                PlayerInfo player = PlayerManager.Singleton.GetPlayerByNetID(i);
                // Only wait for answer from other players
                m_bReceived[i] = player == null || player.IsLocalPlayer;
            }

            m_id = ms_currentReliablePacketID++;
            if (ms_currentReliablePacketID >= Int16.MaxValue)
            {
                ms_currentReliablePacketID = 0;
            }

            // Rewinds to the start so the same stream is reused. Old bytes past the new data are
            // not cleared, which is why callers take the size from Position.
            m_binaryWriter.Flush();
            m_binaryWriter.Seek(0, SeekOrigin.Begin);
            m_binaryWriter.Write(true); // ReliablePacket
            m_binaryWriter.Write(m_id);

            m_bEveryoneReceived = false;

            m_iInitPos = m_binaryWriter.BaseStream.Position;

            m_bShouldResend = false;
            m_fResendDelay = 0.0f;
            m_fTimeAlive = 0.0f;
        }

        public void Tick(float i_fDeltaTime)
        {
            if (Used && !EveryoneReceived)
            {
                m_fTimeAlive += i_fDeltaTime;

                // The timer runs only after Send. Until then m_fResendDelay is 0 and nothing times
                // out.
                if (m_fResendDelay > 0)
                {
                    m_fResendDelay -= i_fDeltaTime;

                    if (m_fResendDelay <= 0)
                    {
                        if (StillNeedToSend())
                        {
                            m_bShouldResend = true;
                        }
                        else
                        {
                            m_bEveryoneReceived = true;
                        }
                        m_fResendDelay = 0.0f;
                    }
                }
            }
        }

        public void Send()
        {
            m_fResendDelay = DELAY_RESEND;
            m_bShouldResend = false;
        }

        private Boolean StillNeedToSend()
        {
            Boolean b = false;
            for (int i = 0; i < 4; ++i)
            {
                if (!m_bReceived[i])
                {
                    PlayerInfo player = PlayerManager.Singleton.GetPlayerByNetID(i);
                    // A slot whose player is gone, or is no longer a network player, is marked
                    // received so it never holds up completion.
                    if (player != null && player.IsNetworkPlayer) // Player still here
                        b = true;
                    else // Player left
                        m_bReceived[i] = true;
                }
            }
            return b;
        }

        public void Received(Byte i_playerNetID)
        {
            // A net id of 4 or more is ignored, but completion is still rechecked.
            if (i_playerNetID < m_bReceived.Length)
            {
                m_bReceived[i_playerNetID] = true;
            }

            for (int i = 0; i < 4; ++i)
            {
                if (!m_bReceived[i])
                {
                    return;
                }
            }

            m_fResendDelay = 0.0f;
            m_bShouldResend = false;
            m_bEveryoneReceived = true;
        }
    }
}
