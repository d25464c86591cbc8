using System;

namespace Common.ServiceInfrastructure.ConfigurationParts
{
    public interface IServiceRegistrationConfiguration : IServiceDiscoveryConfiguration
    {
        /// <summary>
        /// The non-unique name for this service or microservice. Many running instances may behave as one and be the same service.
        /// DEFAULT_VALUE = InstanceOfferService
        /// ENVIRONMENT_VARIABLE = ServiceName
        /// </summary>
        string ServiceName { get; set; }

        /// <summary>
        /// The version number of this service that is running. Breaking changes should result in an increase of the MAJOR version.
        /// Additions should result in an increase of the MINOR version. And error corrections should correspond to a PATCH version.
        /// DEFAULT_VALUE = " "
        /// ENVIRONMENT_VARIABLE = ServiceVersion
        /// </summary>
        string ServiceVersion { get; set; }

        /// <summary>
        /// The uri of this service that makes the realization of its functional requirements publicly accessible.
        /// Consul will use this service address to handle invocations when a service discovery request determines that this service can best handle an incoming request.
        /// DEFAULT_VALUE = http://docker.for.mac.localhost:{this.PublicWebPort}/
        /// ENVIRONMENT_VARIABLE = ServiceUri
        /// </summary>
        Uri ServiceUri { get; set; }

        /// <summary>
        /// The uri that the consul agent should talk to while checking the health of this service. Doesn't need to be accessible to the outside world.
        /// The final destination may not always be fixed based on environment.
        /// DEFAULT_VALUE = http://docker.for.mac.localhost:{this.PublicWebPort}/api/health
        /// ENVIRONMENT_VARIABLE = ServiceHealthCheckUri
        /// </summary>
        Uri ServiceHealthCheckUri { get; set; }
    }
}
