/*
 * Contract for getting, adding or updating, and deleting searchable objects by ID; deletion
 * returns a count as a long.
 */
using System.Threading.Tasks;

namespace Common.ServiceInfrastructure.Search
{
    public interface ISearchRepository
    {
        Task<T> GetSearchableObjectOrDefault<T>(string id) where T : class, new();

        Task AddOrUpdateSearchableObject<T>(T searchableObject) where T : class, IObjectForSearch;

        Task<long> DeleteSearchableObject<T>(string id) where T : class, IObjectForSearch;
    }
}
