using System;
using System.Collections.Generic;
using System.IO;
using NLog;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.System.Networking.Packets;
using Paris.Engine.System.Networking.HandlePackets.Packets;
using Paris.System.Utilities;

namespace Paris.Engine.System.Networking
{
    /// <summary>
    /// Builds outgoing packets in one unreliable stream and a ring of 200 reliable packets. It also
    /// dispatches incoming bytes to a handler picked by packet type index.
    /// </summary>
    public class PacketManager : IDisposable
    {
        /// <summary>
        /// Each packet's body is followed by these 4 bytes. Read compares the last 4 bytes of the
        /// buffer against this value before it parses each packet.
        /// </summary>
        public const uint DEADBEEF = 0xDEADBEEF;

        static NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The position in this list is the packet type byte on the wire. The order of the Add
        /// calls in Init defines those numbers.
        /// </summary>
        private List<PacketBase> m_packetReadWriters = new List<PacketBase>();
        public List<PacketBase> PacketReadWriters { get { return m_packetReadWriters; } }

        private BinaryWriter m_binaryWriter;
        // Used for sending, this is the packet we are writing not the current bitstream we are reading from
        public MemoryStream PacketToSend
        {
            get
            {
                return m_memoryStream;
            }
        }
        private MemoryStream m_memoryStream;


        #region ReliablePacket members

        // Max number we store reliable packet ids
        private const int MAX_RELIABLE_QUEUE = 200;

        // All current reliable packets that have been sent and not confirmed
        ReliablePacket[] m_reliablePacketList = new ReliablePacket[MAX_RELIABLE_QUEUE];
        public ReliablePacket[] ReliablePackets
        {
            get
            {
                return m_reliablePacketList;
            }
        }

        // Current reliable packet that we are calling write on
        public ReliablePacket CurrentReliablePacket
        {
            get
            {
                return m_reliablePacketList[m_iCurrentReliablePacketID];
            }
        }

        // Different arrays for the number of players, we need to keep separate packets per players
        short[][] m_reliablePacketReceived = new short[4][];
        /// <summary>
        /// Per player, the next slot to overwrite in that player's ring of received reliable ids.
        /// </summary>
        int[] m_iCurrentReceivedPacket = new int[4];
        int m_iCurrentReliablePacketID;

        #endregion

        protected bool mIsDisposed = false;

        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the writer is disposed. The flag makes a second Dispose call do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing == true && mIsDisposed == false)
            {
                mIsDisposed = true;

                if (m_binaryWriter != null)
                {
                    m_binaryWriter.Dispose();
                    m_binaryWriter = null;
                }
            }
        }

        public void Init()
        {
            m_memoryStream = new MemoryStream();
            m_binaryWriter = new BinaryWriter(m_memoryStream);


            // Four player slots, indices 0 to 3. -1 marks an empty slot, so an incoming reliable
            // number of -1 always matches one and counts as already received.
            for (int i = 0; i < 4; ++i)
            {
                // initialize the array of reliable packetids received
                m_reliablePacketReceived[i] = new short[MAX_RELIABLE_QUEUE];
                m_iCurrentReceivedPacket[i] = 0;
                for (int j = 0; j < MAX_RELIABLE_QUEUE; ++j)
                {
                    m_reliablePacketReceived[i][j] = -1;
                }
            }

            for (int i = 0; i < MAX_RELIABLE_QUEUE; ++i)
            {
                m_reliablePacketList[i] = new ReliablePacket();
            }
            // Only the current slot is prepared here, so the first reliable Write has a packet
            // ready to write into.
            m_reliablePacketList[m_iCurrentReliablePacketID].InitPacket();

            // Engine Packet 
            m_packetReadWriters.Add(new Packets.PacketKeepAlive());

            // Only used for reliable packets to receive if somebody received the packet ok
            m_packetReadWriters.Add(new PacketReceived());
            
            // GameObject packet, send GameObject params to other game instances
            m_packetReadWriters.Add(new PacketGameObject());

            // Spawn packet, send the information of a gameobject that should be spawned in the world.
            m_packetReadWriters.Add(new PacketObjectSpawned());

            // Message packet used to show messages on the server / client
            m_packetReadWriters.Add(new PacketMessage());

            m_packetReadWriters.Add(new PacketSavegame());

            m_packetReadWriters.Add(new PacketSyncNetworkIDs());

            m_packetReadWriters.Add(new PacketKickPlayer());

            m_packetReadWriters.Add(new Packets.PacketPlayerReady());

            // The nine engine packets take types 0 to 8. Packets from AddGamePackets continue at
            // 9.
            Assert.Throw(m_packetReadWriters.Count == 9, "Not all packet read writers are initialized.");
        }

        /// <summary>
        /// Returns null when no used slot is still waiting on someone. Only a strictly greater
        /// TimeAlive wins, so a waiting packet with TimeAlive 0 is never returned.
        /// </summary>
        public ReliablePacket GetOldestReliablePacketNotEveryoneReceived()
        {
            ReliablePacket oldestPacket = null;

            double fTimeAlive = 0.0;

            foreach(ReliablePacket reliablePacket in m_reliablePacketList)
            {
                if (reliablePacket.Used && !reliablePacket.EveryoneReceived)
                {
                    if (reliablePacket.TimeAlive > fTimeAlive)
                    {
                        fTimeAlive = reliablePacket.TimeAlive;
                        oldestPacket = reliablePacket;
                    }
                }
            }

            return oldestPacket;
        }

        /// <summary>
        /// Rewinds the unreliable writer and writes false as the leading flag. Read expects that
        /// reliable flag as the first value of a buffer.
        /// </summary>
        public void ResetPacket()
        {
            if (m_binaryWriter != null)
            {
                m_binaryWriter.Flush();
                m_binaryWriter.Seek(0, SeekOrigin.Begin);
                m_binaryWriter.Write((bool)false);
            }

            if (CurrentReliablePacket.Used)
                FindNextReliablePacket();
        }

        public void ResetAllPackets()
        {
            ResetPacket();
            foreach (ReliablePacket rp in m_reliablePacketList)
            {
                rp.InitPacket();
            }
        }

        /// <summary>
        /// i_playerNetID must be 0 to 3. Afterwards every id from that player is accepted again.
        /// </summary>
        public void ResetReliablePacketsRead(int i_playerNetID)
        {
            // initialize the array of reliable packetids received
            for (int j = 0; j < MAX_RELIABLE_QUEUE; ++j)
            {
                m_reliablePacketReceived[i_playerNetID][j] = -1;
            }
        }

        public void Tick(float i_fDeltaTime)
        {
            // tick the packets, checking to see if we need to draw them etc.
            foreach (PacketBase packet in m_packetReadWriters)
            {
                packet.Tick(i_fDeltaTime);
            }
            foreach (ReliablePacket rp in m_reliablePacketList)
            {
                rp.Tick(i_fDeltaTime);
            }
        }

        public void AddGamePackets(PacketBase[] i_packets)
        {
            foreach (PacketBase packet in i_packets)
            {
                m_packetReadWriters.Add(packet);
            }
        }

        /// <summary>
        /// Always moves at least one slot, wrapping 199 to 0. It then skips busy slots for at most
        /// 200 steps. If every slot is busy, it stops after a full lap and re-initialises the slot
        /// it reached, dropping that packet.
        /// </summary>
        private void FindNextReliablePacket()
        {
            // find the next reliable packet that is available
            // if the packet is still marked by the author to
            // get written then just reset the packet, marked timeout
            // this could be due to a disconnect
            // for now, just reset the packet
            m_iCurrentReliablePacketID++;
            if (m_iCurrentReliablePacketID >= MAX_RELIABLE_QUEUE)
                m_iCurrentReliablePacketID = 0;
            for (int i = MAX_RELIABLE_QUEUE;
                CurrentReliablePacket.Used && !CurrentReliablePacket.EveryoneReceived && i > 0;
                --i)
            {
                // if the packet is being used the continue loop
                // and continu to find a packet not being used
                // this will cause packets to fail if we are in a situation
                // where we are holding reliablepackets for too long
                // to stop this from happening, we either need to 
                // support more reliable packets or attempt to resend reliable
                // packets
                m_iCurrentReliablePacketID++;
                if (m_iCurrentReliablePacketID >= MAX_RELIABLE_QUEUE)
                    m_iCurrentReliablePacketID = 0;
            }
            // initialize the packet just incase it was marked as available making a new one.
            CurrentReliablePacket.InitPacket();
        }

        public void Receive(BinaryReader i_binaryReader, int i_end)
        {
            Read(i_binaryReader, i_end);
        }

        /// <summary>
        /// Silently drops the data when the type cannot send or there is no connection. The layout
        /// is the type byte, then the payload, then the size written by the handler.
        /// </summary>
        public void Write(byte i_packetType, object i_data,
                            bool i_bReliable)
        {
            Assert.Throw(i_packetType >= 0 && i_packetType < m_packetReadWriters.Count, "Invalid packet type");

            if (m_packetReadWriters[i_packetType].CanSend == false)
                return;

            if (!NetworkManager.Singleton.IsConnected)
                return;

            // Reliable data goes into the current reliable packet. Everything else shares the one
            // unreliable stream.
            BinaryWriter writer = (i_bReliable == true) ? CurrentReliablePacket.Writer : m_binaryWriter;

            // write the bitstream to the packet to send
            writer.Write(i_packetType);

            m_packetReadWriters[i_packetType].Write(writer, i_data);

            // write the size of this packet to be read
            m_packetReadWriters[i_packetType].WritePacketSize(writer);
        }

        /// <summary>
        /// Returns true when the packet should be processed. Sender 255 skips duplicate checks
        /// entirely. Each of players 0 to 3 remembers its last 200 ids, so after 200 newer ids an
        /// old id is accepted again.
        /// </summary>
        bool ProcessReliablePacket(byte i_playerNetId, Int16 i_packetNumber)
        {
            // if the packet is from the host, don't do reliable packet stuff
            // because we don't want to keep a lot of client packet ids
            // the reason is since the host is a client and the client that hosts
            // would have it's reliablepacketid's that could clash.
            if (i_playerNetId == 255)
                return true;

            // a sender id outside the known player slots has no received list,
            // so the packet is not processed
            if (i_playerNetId >= m_reliablePacketReceived.Length || m_reliablePacketReceived[i_playerNetId] == null)
                return false;

            // if we receive this packet id, (id's are unique per client)
            // then don't read the information since it was already
            // received
            for (int i = 0; i < MAX_RELIABLE_QUEUE; ++i)
            {
                if (m_reliablePacketReceived[i_playerNetId][i] == i_packetNumber)
                {
                    // we already have received this packet so don't process
                    return false;
                }
            }

            // add the reliable packet id to the list so we know we received this packet 
            // before.
            m_reliablePacketReceived[i_playerNetId][m_iCurrentReceivedPacket[i_playerNetId]] = i_packetNumber;
            ++m_iCurrentReceivedPacket[i_playerNetId];
            if (m_iCurrentReceivedPacket[i_playerNetId] >= MAX_RELIABLE_QUEUE)
                m_iCurrentReceivedPacket[i_playerNetId] = 0;

            return true;
        }

        /// <summary>
        /// Buffer layout: a reliable flag, then a 16-bit number if the flag is set. After that come
        /// repeated entries of a type byte, a body and a 4-byte trailer, up to i_end.
        /// </summary>
        private void Read(BinaryReader i_binaryReader, int i_end)
        {
            // if we reach the calculated end of the stream then
            // quit out
            if (i_binaryReader.BaseStream.Position >= i_end)
                return;

            // check to see if we received this packet already
            // read if the packet is reliable or not
            bool bReliable = i_binaryReader.ReadBoolean();

            if (bReliable)
            {
                // determine if this reliable packet is read before and skip it
                // if it has been read already
                Int16 iReliablePacketNumber = i_binaryReader.ReadInt16();

                // if the packet is not player id 255 (not the host), the tellhostyouarealive 
                // shouldn't be send, so don't reply with
                // a reply packet.
                // a reply packet for this packet is required because his packet will
                // be resent
                // THIS CODE WILL ONLY OCCUR ON THE HOST
                if (NetworkManager.Singleton.CurrentSender != 255)
                {
                    // writeback the id so sender knows it was received
                    this.Write(1, iReliablePacketNumber, false);
                }

                // if not processing the packet, return from this current
                // info we were reading, keep reading
                // no more reliable packets to read
                if (!ProcessReliablePacket(NetworkManager.Singleton.CurrentSender, iReliablePacketNumber))
                {
                    // The reliable flag covers the whole buffer, so a duplicate discards
                    // everything after it.
                    return;
                }
            }

            // repeat while we have data to read.
            while (i_binaryReader.BaseStream.Position < i_end)
            {
                // get the packet type from the bytestream we have read.
                byte iPacketType = i_binaryReader.ReadByte();

                // check if we have a packet, where previous stream
                // was truncated, if so we don't want to read any packets
                // which could crash the next time.
                long nOldPosition = i_binaryReader.BaseStream.Position;
                // Go to check the deadbeef signature at the end of the packet
                i_binaryReader.BaseStream.Seek((i_end - 4), SeekOrigin.Begin);
                // This always reads the last 4 bytes of the whole buffer, not of the current
                // packet. It therefore catches only a cut-off buffer end.
                uint nEndPacketSignature = i_binaryReader.ReadUInt32();
                i_binaryReader.BaseStream.Seek((i_end - 4), SeekOrigin.Begin);

                if (nEndPacketSignature != DEADBEEF)
                {
                    log.Error("Packet of type '{0}' has been truncated, magic number is {1}, packet will not be processed.", (PacketType)iPacketType, nEndPacketSignature.ToString("X8"));
                    // dont read the rest of the ion, since of the beginning of the packet
                    // we dont know what was trash and what was not trash.
                    // in-order for this to work we need to know packet length
                    // at the beginning and not the end.
                    return;
                }

                // go back to the position where we can read the packet.
                i_binaryReader.BaseStream.Seek(nOldPosition, SeekOrigin.Begin);
                
                // check if we have an invalid packet type, then skip it.
                if (iPacketType >= m_packetReadWriters.Count)
                {
                    // invalid packet, dont read the rest of the ion.
                    return;
                }

                // use the read function of the appropriate packet to determine
                // what to do with the data.
                if (m_packetReadWriters[iPacketType].Read(i_binaryReader) == false)
                {
                    m_packetReadWriters[iPacketType].Skip(i_binaryReader);
                }
                // check if the packet was read successfully and not bad
                // if so, skip the packet, encase there is more data after
                // the data we have read to keep us at correct bit location.
                else if (m_packetReadWriters[iPacketType].IsAtEndOfPacket(i_binaryReader) == false)
                {
                    m_packetReadWriters[iPacketType].Skip(i_binaryReader);
                }
                // Consumes the 4-byte trailer without comparing it.
                i_binaryReader.ReadInt32(); // read our deadbeef, or whatever is at the end of the packet
            }
        }

        public void RenderDebug()
        {
            Vector2 vPosition = new Vector2(10, 10);
            foreach (PacketBase packet in m_packetReadWriters)
            {
                packet.RenderDebug(vPosition);
                // Each handler's debug output gets a 24-pixel row.
                vPosition.Y += 24;
            }
        }

        /// <summary>
        /// Marks every reliable slot as received by that player, so no packet keeps waiting on a
        /// player who has left.
        /// </summary>
        public void KickPlayer(byte i_playerID)
        {
            for (int i = 0; i < MAX_RELIABLE_QUEUE; ++i )
            {
                m_reliablePacketList[i].Received(i_playerID);
            }
        }

        /// <summary>
        /// Every slot carrying this id is marked, not only the first match.
        /// </summary>
        public void MarkPacketReceived(byte i_playerNetID, short i_packetNumber)
        {
            for (int i = 0; i < MAX_RELIABLE_QUEUE; ++i)
            {
                if (m_reliablePacketList[i].ID == i_packetNumber)
                {
                    m_reliablePacketList[i].Received(i_playerNetID);
                }
            }
        }

    }
}
