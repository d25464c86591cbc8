using System.Threading.Tasks;

namespace Common.ServiceInfrastructure.Service
{
    public interface IServiceAvailabilityChecker
    {
        /// <summary>
        /// Checks if service is available. Does not check licensing status.
        /// </summary>
        /// <param name="serviceName">The name of the service to search for. Needs to be registered as a service in Consul.</param>
        /// <returns>Returns true if any services under the provided name exist, including inactive/unlicensed services.</returns>
        Task<bool> IsServiceAvailable(string serviceName, bool canTryToReregister = true);
    }
}
