/*
 * Message extra info that carries a single PlayerInfo, set by the constructor.
 */
using Paris.Engine.System;

namespace Paris.Engine.Messaging
{
    public class JoinLeaveGameExtraInfo : MessageExtraInfo
    {
        public PlayerInfo m_playerInfo;

        public JoinLeaveGameExtraInfo(PlayerInfo i_playerInfo)
        {
            m_playerInfo = i_playerInfo; 
        }
    }
}
