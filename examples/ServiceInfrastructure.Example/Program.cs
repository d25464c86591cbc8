/*
 * Runs the library end to end against an Elasticsearch node, found at the ElasticSearchUri
 * environment variable or a local default. It logs two method calls through MethodCallLogger. It
 * then writes three OrderShipped events into an index under the alias events with the low-level
 * client, and reads them back through EventLogQuery on that alias, printing each HTML result.
 */
using System;
using System.Threading.Tasks;
using Common.ServiceInfrastructure.Logging;
using Elasticsearch.Net;
using Nest;
using Newtonsoft.Json;

namespace ServiceInfrastructure.Example
{
    public class OrderShipped
    {
        public string ID { get; set; }
        /// <summary>
        /// Only this property is renamed in the JSON, so documents carry referenceNumber beside ID,
        /// Header and Carrier, which Newtonsoft writes under their C# names.
        /// </summary>
        [JsonProperty("referenceNumber")]
        public string ReferenceNumber { get; set; }
        public string Header { get; set; }
        public string Carrier { get; set; }
    }

    public static class Program
    {
        public static async Task Main()
        {
            var elasticSearchUri = new Uri(Environment.GetEnvironmentVariable("ElasticSearchUri") ?? "http://127.0.0.1:9200/");

            var logger = new MethodCallLogger("service-calls", elasticSearchUri, "InstanceOffer", LogSuffixType.YearAndMonth);
            await logger.LogMethodCall("GetOffer", new ServiceRequestLogEntry { Method = "GET", Path = "/api/offers/7" });
            await logger.LogMethodCall("CheckAvailability", new ServiceNotAvailableLogEntry { ServiceName = "PricingService", AttemptNumber = 1 });

            var client = new ElasticClient(new ConnectionSettings(elasticSearchUri));
            // On a second run the index already exists and the create is refused; NEST reports
            // that as an invalid response without throwing by default, so the run goes on.
            await client.Indices.CreateAsync("order-events", c => c.Aliases(a => a.Alias("events")));
            foreach (var orderShipped in new[]
            {
                new OrderShipped { ID = "1", ReferenceNumber = "R-100", Header = "Order R-100 shipped", Carrier = "Post" },
                new OrderShipped { ID = "2", ReferenceNumber = "R-100", Header = "Order R-100 reshipped", Carrier = "Rail" },
                new OrderShipped { ID = "3", ReferenceNumber = "R-200", Header = "Order R-200 shipped", Carrier = "Road" },
            })
            {
                // The full type name, here ServiceInfrastructure.Example.OrderShipped, is stored
                // as the document type, the form TypeFinder.GetTypeFromFullName resolves from the
                // assemblies it is given; indexing an existing ID again replaces that document.
                await client.LowLevel.IndexUsingTypeAsync<StringResponse>("order-events", typeof(OrderShipped).FullName, orderShipped.ID, PostData.String(JsonConvert.SerializeObject(orderShipped)));
            }

            var query = new EventLogQuery("events", elasticSearchUri, new[] { typeof(Program).Assembly });

            Console.WriteLine("Events of reference number R-100:");
            // Two of the three stored documents carry R-100, and the search goes through the alias
            // events rather than one index.
            foreach (var html in await query.GetByReferenceNumber("R-100"))
            {
                Console.WriteLine(html);
            }

            Console.WriteLine("Event 3 of order-events:");
            foreach (var html in await query.GetByID("3", "order-events"))
            {
                Console.WriteLine(html);
            }
        }
    }
}
