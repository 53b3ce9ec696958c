using System.Collections.Generic;
using Microsoft.Xna.Framework;
#if IOS
using Monotouch.StoreKit;
using Monotouch.Foundation;
using MonoTouch.UIKit;
using MonoTouch.ObjCRuntime;
#endif 
namespace Paris.Engine
{
    public class InAppPurchaseManagerBase
    {
        private static InAppPurchaseManager ms_singleton;

        internal List<IAPPurchase> m_iapPurchases = new List<IAPPurchase>();

        public static InAppPurchaseManager Singleton {
            get {
                if (InAppPurchaseManagerBase.ms_singleton == null) {
                    InAppPurchaseManagerBase.ms_singleton = new InAppPurchaseManager();
                }
                return InAppPurchaseManagerBase.ms_singleton;
            }
        }

        public virtual string Key
        {
            get
            {
                return "9871236";
            }
        }

        public virtual void Init()
        {
        }

        public virtual void AddIAP(string i_sName, IAPType i_iapType, string i_sIdentifier)
        {
            m_iapPurchases.Add(new IAPPurchase(i_sName, i_iapType, i_sIdentifier));
        }

        public void Buy(int i_iapID)
        {
            m_iapPurchases[i_iapID].RequestBuy();
        }

        public void ForceBuy(int i_iapID)
        {
            m_iapPurchases[i_iapID].Bought = true;
        }

        public bool IsBought(int i_iapID)
        {
            return m_iapPurchases[i_iapID].Bought;
        }

        public virtual void Uninit()
        {
        }

        public virtual void Tick()
        {
            for (int iIndex = 0; iIndex < m_iapPurchases.Count; iIndex++)
            {
                m_iapPurchases[iIndex].Tick();
            }
        }
    }
}
