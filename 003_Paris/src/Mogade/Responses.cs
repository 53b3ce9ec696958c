using System;
using System.Linq;
using Newtonsoft.Json;

namespace Mogade
{
    public class Response
    {
        /// <summary>
        /// Did the request succeed? (always false if an exception is thrown)
        /// </summary>
		public bool Success { get; internal set; }

        /// <summary>
        /// The raw data of the response (always null if an exception is thrown)
        /// </summary>
		internal string Raw { get; set; }

        /// <summary>
        /// If the response did not succeed, the accompanying error. The property
        /// is always available, regardless if success is true or false
        /// </summary>
        public ErrorMessage Error { get; internal set; }
    }
    
    public class Response<T> : Response
    {
        /// <summary>
        /// The data returned from a request
        /// </summary>
		public T Data { get; internal set; }

		public static Response<T> CreateSuccess(string raw)
		{
			// Data is not set here, so it is null or default until the caller fills it from Raw.
			return new Response<T>
			{
				Success = true,
				Raw = raw
			};
		}

		public static Response<T> CreateError(ErrorMessage error)
		{
			// Raw and Data stay unset on an error response.
			return new Response<T> { Success = false, Error = error };
		}
    }

    public class ErrorMessage
    {
		/// <summary>
		/// An error message (should be shown to the user)
		/// </summary>
		[JsonProperty("error")]
		public string Message { get; internal set; }

        /// <summary>
        /// Addition info (0 or more elements) that should be shown to the user
        /// </summary>
		[JsonProperty("info")]
		public string Info { get; internal set; }

        /// <summary>
        /// If set, there is scheduled maintenance. This should almost never 
        /// be seen, due to the expectant game consumed expected to handle any
        /// maintenance before this point - but still, you may see this if the
        /// maintenance doesn't play out in sync with the documentation
        /// </summary>
		[JsonProperty("maintenance")]
		public string Maintenance { get; internal set; }

		/// <summary>
		/// The exception which generated this error message if one
		/// was thrown. Always null from an HTTP 200 response
		/// </summary>
		public Exception InnerException { get; internal set; }
    }
}
