using System.Linq;
using System.ServiceModel;

namespace mireTec.Shared
{
    /// <summary>
    ///     Defines  ServiceResponse with typed Data.
    ///     This allows a simple way to get error information back from the service
    ///     and provide an option to return typed data.
    /// </summary>
    public class ServiceResponse<T> : EntityBase<ServiceResponse<T>> where T : class
    {
        /// <summary>
        /// Error-only reply: Data stays null, so a client reading Data should check Message first.
        /// </summary>
        public ServiceResponse(string message)
        {
            Message = message;
        }

        /// <summary>
        /// Message and Data can both be set, so data and error text can travel in one reply.
        /// </summary>
        public ServiceResponse(string message, T data)
        {
            Message = message;
            Data = data;
        }

        public ServiceResponse()
        {
        }

        /// <summary>
        ///     Typed Response Data.
        ///     The client can use this property to get a fully typed object back.
        /// </summary>
        public T Data
        {
            get;
            set;
        }

        /// <summary>
        ///     Any service error information
        ///     The client should check this error
        /// </summary>
        public string Message
        {
            get;
            set;
        }
    }
}
