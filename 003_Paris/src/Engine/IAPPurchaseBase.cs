/*
 * Holds an in-app purchase's name, type, identifier and bought flag. The base RequestBuy marks the
 * purchase bought at once, while TryAlreadyBought and Tick do nothing; IAPPurchase overrides
 * TryAlreadyBought to ask Steam. Bought can be set only from inside the assembly.
 */
namespace Paris.Engine
{
    internal class IAPPurchaseBase
    {
        private string m_sName = "";
        private IAPType m_iapType;
        private string m_sID = "";

        public IAPPurchaseBase(string i_sName, IAPType i_iapType, string i_sIdentifier)
        {
            m_sName = i_sName;
            m_iapType = i_iapType;
            m_sID = i_sIdentifier;
        }

        public string ID
        {
            get { return m_sID; }
        }

        public string Name
        {
            get { return m_sName; }
        }
        public IAPType IAPType
        {
            get { return m_iapType; }
        }

        bool m_bBought;
        public bool Bought
        {
            get { return m_bBought; }
            internal set { m_bBought = value;}
        }

        public virtual void RequestBuy()
        {
            // No store is consulted here, so any purchase that does not override this counts as
            // bought immediately.
            Bought = true;
        }
        public virtual void TryAlreadyBought()
        {
        }

        public virtual void Tick()
        {
        }


    }
}
