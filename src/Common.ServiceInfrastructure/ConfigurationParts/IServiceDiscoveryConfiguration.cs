using System;

namespace Common.ServiceInfrastructure.ConfigurationParts
{
    /// <summary>
    /// Defines the configuration needed to discover and talk to Service Discovery
    /// </summary>
    public interface IServiceDiscoveryConfiguration
    {
        /// <summary>
        /// The uri of Service Discovery
        /// DEFAULT_VALUE = http://docker.for.mac.localhost:8500/
        /// ENVIRONMENT_VARIABLE = ConsulUri
        /// </summary>
        Uri ConsulUri { get; set; }
    }
}
