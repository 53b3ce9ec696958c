/*
 * Exposes one static method that accepts a condition and a message.
 */
namespace Paris.System.Utilities
{
    public static class Assert
    {
        public static void Throw(bool assertCondition, string message)
        {
        }
    
    }
}
