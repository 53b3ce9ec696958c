/*
 * Exception for leaderboard service errors that can keep the ErrorMessage it came from in Details.
 */
namespace Mogade
{
    using System;

    public class MogadeException : Exception
    {
        public ErrorMessage Details { get; set; }

        public MogadeException()
        {
        }

        /// <summary>
        /// Passes the message's text and inner exception on to the string overload, so Details
        /// stays null here; only the two-argument ErrorMessage constructor sets it.
        /// </summary>
        public MogadeException(ErrorMessage message) :
            this(message.Message, message.InnerException)
        {
        }

        public MogadeException(string message) :
            base(message)
        {
        }

        public MogadeException(string message, Exception innerException) :
            base(message, innerException)
        {
        }

        public MogadeException(ErrorMessage message, Exception innerException) :
            base(message.Message, innerException)
        {
            Details = message;
        }
    }
}
