#region Using Directives


#endregion

namespace NLog
{
    /// <summary>
    /// Severity of a logging event, lowest first.
    /// </summary>
    public enum LogLevel
    {
        Debug,
        Info,
        Warn,
        Error,
        Fatal
    }
}
