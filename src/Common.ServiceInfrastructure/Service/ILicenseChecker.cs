/*
 * Contract for checking a service's license and fetching its reregistration URL.
 */
using System.Threading.Tasks;

namespace Common.ServiceInfrastructure.Service
{
    public interface ILicenseChecker
    {
        Task<bool> HasValidLicense(string serviceName);

        Task<string> GetReregistrationUrl(string serviceName);
    }
}
