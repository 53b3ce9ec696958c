/*
 * Exposes the configured Url and a Func<bool> network check.
 */
using System;

namespace Mogade
{
	public interface IDriverData
	{
		string Url { get; }
		Func<bool> NetworkCheck { get; }
	}
}
