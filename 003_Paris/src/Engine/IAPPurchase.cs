/*
 * In-app purchase checked through Steam: the identifier is parsed as an unsigned 64-bit app ID
 * (non-numeric text throws), TryAlreadyBought sets Bought from Steam ownership, and RequestBuy
 * does nothing.
 */
using System;
using Paris.Engine.Steam;
namespace Paris.Engine
{
    internal class IAPPurchase : IAPPurchaseBase
    {
        UInt64 m_iapID;

        public IAPPurchase(string i_sName, IAPType i_iapType, string i_sIdentifier)
            : base(i_sName, i_iapType, i_sIdentifier)
        {
            m_iapID = Convert.ToUInt64(i_sIdentifier);
        }

        public override void RequestBuy()
        {
        }

        public override void TryAlreadyBought()
        {
            Bought = SteamWorks.ParisSteamUtils_HasAPP(m_iapID);
        }
    }
}
