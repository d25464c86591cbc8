/*
 * Contract for asynchronously logging a method name with its parameter object.
 */
using System.Threading.Tasks;

namespace Common.ServiceInfrastructure.Logging
{
    public interface IMethodCallLogger
    {
        Task LogMethodCall<TParameter>(string methodName, TParameter parameterObject) where TParameter : class;
    }
}
