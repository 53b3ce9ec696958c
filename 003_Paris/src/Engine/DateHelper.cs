using System;

namespace Paris.Engine
{
	public static class DateHelper
	{
		/// <summary>
		/// The current date and time, UTC, from this machine's clock (no time server is asked).
		/// </summary>
		public static DateTime GetNistTime()
		{
			return DateTime.UtcNow;
		}
	}
}
