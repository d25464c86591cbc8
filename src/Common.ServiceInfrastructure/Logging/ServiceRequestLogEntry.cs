using Nest;
using System;

namespace Common.ServiceInfrastructure.Logging
{
    /// <summary>
    /// Defines the client visible request context
    /// </summary>
    public class ServiceRequestLogEntry    
    {
        /// <summary>
        /// GET/PUT/POST/DELETE
        /// </summary>
        [Text]
        public string Method { get; set; }

        /// <summary>
        /// The API request URI that was invoked
        /// </summary>
        [Text]
        public string Path { get; set; }

        /// <summary>
        /// A NAME-VALUE encoding of the parameters passed to the API (excluding authentication credentials)
        /// </summary>
        [Text]
        public string Parameters { get; set; }

        /// <summary>
        /// The IP address of the API invocater
        /// </summary>
        [Text]
        public string UserHostAddress { get; set; }

        [Date]
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// The geolocation of the client (optional)
        /// </summary>
        [GeoPoint]
        public Nest.GeoLocation GeoLocation { get; set; }

        public ServiceRequestLogEntry()
        {
            Timestamp = DateTime.Now;
        }
    }
}
