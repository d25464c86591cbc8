using System.Threading.Tasks;

namespace Common.ServiceInfrastructure.Service
{
    public interface IServiceRegistrar
    {
        /// <summary>
        /// Attempts to register this service with Consul.
        /// </summary>
        /// <param name="secondsToDeregisterIfFailing">Defaults to 120 seconds. Amount of seconds to wait in between failed health checks before removing the service.</param>
        Task RegisterThisService(double secondsToDeregisterIfFailing = 120);

        /// <summary>
        /// Checks if this service is registered or not.
        /// </summary>
        /// <returns>True if registered, false if not registered.</returns>
        Task<bool> IsRegistered();

        /// <summary>
        /// Attempts to remove this service from the consul registry. Does not matter whether or not it already exists.
        /// </summary>
        Task DeregisterThisService();
    }
}
