/*
 * Service registrar that can also report its time-to-live check as passing.
 */
using System.Threading.Tasks;

namespace Common.ServiceInfrastructure.Service
{
    public interface IProcessorRegistrar : IServiceRegistrar
    {
        Task PassTTL();
    }
}
