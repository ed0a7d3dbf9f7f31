using System;
using System.Text;

namespace SWAN.Infrastructure.Errors
{
    /// <summary>
    /// We want FOCUS to notify the user of any exceptions, but NOT Break in System Dev, 
    /// this exception is used throughout FOCUS - VERY IMPORTANT  - do NOT remove
    /// </summary>
    public class FOCUSException : Exception
    {
        public FOCUSException()
        {
        }

        public FOCUSException(string message)
            : base(message)
        {
        }

        public FOCUSException(string message, Exception exception)
            : base(message, exception)
        {
        }

        /// <summary>
        /// Joins this message with the messages of directly nested FOCUSExceptions, with a blank
        /// line between them. The chain stops at the first inner exception of another type.
        /// </summary>
        public string UserPresentableMessage
        {
            get
            {
                var buf = new StringBuilder();

                buf.Append(Message);

                Exception ex = this;

                // Loop through all inner FOCUS exceptions
                while ((ex = ex.InnerException) is FOCUSException)
                {
                    buf.Append(Environment.NewLine);
                    buf.Append(Environment.NewLine);
                    buf.Append(ex.Message);
                }

                return buf.ToString();
            }
        }
    }
}
