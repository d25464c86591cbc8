/*
 * Adds a processor name, version and time-to-live to the service discovery configuration contract.
 */
using System;

namespace Common.ServiceInfrastructure.ConfigurationParts
{
    public interface IProcessorRegistrationConfiguration : IServiceDiscoveryConfiguration
    {
        string ProcessorName { get; set; }

        string ProcessorVersion { get; set; }

        TimeSpan TimeToLive { get; set; }
    }
}
