/*
 * Internal data holder for a service's license record: ID, archived flag, service name and
 * reregistration URL.
 */
namespace Common.ServiceInfrastructure.External
{
    internal class ServiceLicense
    {
        public string ID { get; set; }
        public bool IsArchived { get; set; }
        public string ServiceName { get; set; }
        public string ReregistrationUrl { get; set; }

        public ServiceLicense()
        {

        }
    }
}
