/*
 * Carries one logging event as public fields: its severity level, message text and timestamp.
 */
#region Using Directives

using System;
using System.Diagnostics;

#endregion

namespace NLog
{
	/// <summary>
	/// Represents a logging event.
	/// </summary>
	public class LogEventInfo
	{
		public LogLevel Level;
		public string Message;
        public DateTime TimeStamp;
        
        private void SetStackTrace(StackTrace t1, int t2)
        {

        }
    }
}
