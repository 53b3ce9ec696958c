/*
 * Holds a fixed table of purchasable content, each entry pairing a name with an identifier string
 * and an IAPType.
 */
using Paris.Engine;

namespace Paris.Game.Data
{
	public static class IAPData
	{
		public struct IAPInfo
		{
			public string m_sName;
			public string m_sID;
			public IAPType m_iapType;
			public IAPInfo( string i_sName, string i_sID, IAPType i_iapType )
			{
				m_sName = i_sName;
				m_sID = i_sID;
				m_iapType = i_iapType;
			}
		}

		/// <summary>
		/// All four entries are entitlements, and their identifiers are kept as strings rather than
		/// numbers.
		/// </summary>
		public static readonly IAPInfo[] IAP_INFO = new IAPInfo[]
		{
			new IAPInfo( "BackerKnife", "245800", IAPType.Entitlement ),
			new IAPInfo( "BackerKnifeGun", "245801", IAPType.Entitlement ),
			new IAPInfo( "FlinthookGame", "401710", IAPType.Entitlement ),
			new IAPInfo( "FlinthookDLC", "245802", IAPType.Entitlement ),
		};
	}
}
