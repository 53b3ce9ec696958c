/*
 * Exposes one static method that accepts a single message string.
 */
namespace Paris.System.Utilities
{
    public static class Trace
    {
        public static void WriteLine (string i_sMessage )
        {
        }
    }

    
}
