/*
 * Contract for asynchronously logging an event object of any reference type.
 */
using System.Threading.Tasks;

namespace Common.ServiceInfrastructure.Logging
{
    public interface IEventLogger
    {
        Task LogEvent<TEvent>(TEvent eventObject) where TEvent : class;
    }
}
