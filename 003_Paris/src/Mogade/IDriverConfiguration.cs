/*
 * Fluent setup: each method returns the configuration so that calls can chain.
 */
using System;

namespace Mogade
{
	public interface IDriverConfiguration
	{
		IDriverConfiguration ConnectTo(string url);
		IDriverConfiguration ConnectToTest();
		IDriverConfiguration NetworkAvailableCheck(Func<bool> networkCheck);
	}
}
