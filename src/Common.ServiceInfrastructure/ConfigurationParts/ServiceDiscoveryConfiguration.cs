/*
 * Plain settable holder for the Consul URI used by service discovery.
 */
using System;

namespace Common.ServiceInfrastructure.ConfigurationParts
{
    public class ServiceDiscoveryConfiguration : IServiceDiscoveryConfiguration
    {
        public Uri ConsulUri { get; set; }
    }
}
