namespace Bralerio.AppServices.Exception
{
    /// <summary>
    /// The exception that the VMGold application throws for its own errors and for the system errors it wraps.
    /// </summary>
    public class Exception : System.ApplicationException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">message</param>
        public Exception(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="innerException">the exception that caused this one</param>
        public Exception(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
