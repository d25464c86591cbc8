/*
 * Marks a searchable object by the string ID it is stored under.
 */
namespace Common.ServiceInfrastructure.Search
{
    public interface IObjectForSearch
    {
        string ID { get; set; }
    }
}
