/*
 * Log entry naming a service, the Consul URL searched and an attempt number, with NEST field
 * mapping attributes; Timestamp is fixed to local time at construction.
 */
using Nest;
using System;

namespace Common.ServiceInfrastructure.Logging
{
    public class ServiceNotAvailableLogEntry
    {
        [Text]
        public string ServiceName { get; set; }
        [Text]
        public string SearchedConsulUrl { get; set; }
        [Number]
        public int AttemptNumber { get; set; }

        [Date]
        public DateTime Timestamp { get; }

        public ServiceNotAvailableLogEntry()
        {
            this.Timestamp = DateTime.Now;
        }
    }
}
