using Microsoft.Xna.Framework;
using Paris.Engine.Save;
using Paris.System;
#if IOS
using Monotouch.StoreKit;
using Monotouch.Foundation;
using MonoTouch.UIKit;
using MonoTouch.ObjCRuntime;
#endif 

namespace Paris.Engine
{
    public class InAppPurchaseManager : InAppPurchaseManagerBase
    {
        private bool m_bNeedRefresh = true;

        public InAppPurchaseManager()
        {
        }

        public override string Key
        {
            get
            {
                if (Steam.SteamWorks.Singleton.Initialized)
                {
                    return Steam.SteamWorks.Singleton.Username;
                }
                return base.Key;
            }
        }

        public override void Init()
        {
            base.Init();
            m_bNeedRefresh = true;
        }

        public override void Uninit()
        {
            base.Uninit();
        }

        public override void Tick()
        {
            base.Tick();
            UpdateIAP();
        }

        private void UpdateIAP()
        {
            if (m_bNeedRefresh)
            {
                if (Paris.Engine.Steam.SteamWorks.Singleton.Initialized)
                {
                    if (Paris.Engine.Save.SaveSystemBase.Singleton.Ready)
                    {
                        for (int iIndex = 0; iIndex < m_iapPurchases.Count; iIndex++)
                        {
                            m_iapPurchases[iIndex].TryAlreadyBought();
                        }
                        m_bNeedRefresh = false;
                    }
                }
            }
        }
    }
}
