/*
 * Tests EventLogQuery against the shared node. The constructor stores three OrderShipped events,
 * two in order-events and one in return-events, each index under the alias events. The tests
 * expect HTML renderings from a search by reference number across the alias and from a search by
 * ID within one index. xUnit builds a new instance for each test while the node lives for the
 * whole process, so the constructor runs again. Re-creating an index then gets an error response
 * that NEST does not throw by default, and storing an ID again replaces its document.
 */
using System.Linq;
using System.Threading.Tasks;
using Common.ServiceInfrastructure.Logging;
using Elasticsearch.Net;
using Newtonsoft.Json;
using Xunit;

namespace Common.ServiceInfrastructure.Tests
{
    public class EventLogQueryTests
    {
        private readonly EventLogQuery _query = new EventLogQuery("events", ElasticsearchNode.Uri, new[] { typeof(OrderShipped).Assembly });

        public EventLogQueryTests()
        {
            // Only this document has Items, so it is the one whose table holds an array value.
            Store("order-events", new OrderShipped { ID = "1", ReferenceNumber = "R-100", Header = "Order 1 shipped", Carrier = "<Post>", Items = new[] { "box" } });
            Store("order-events", new OrderShipped { ID = "2", ReferenceNumber = "R-200", Header = "Order 2 shipped", Carrier = "Rail" });
            Store("return-events", new OrderShipped { ID = "3", ReferenceNumber = "R-100", Header = "Order 1 returned", Carrier = "Road" });
        }

        [Fact]
        public async Task GivesTheEventsOfAReferenceNumberAcrossTheAliasAsHtml()
        {
            // Sorting the HTML puts the heading Order Events before Return Events, since O sorts
            // before R.
            var events = (await _query.GetByReferenceNumber("R-100")).OrderBy(html => html).ToList();

            Assert.Equal(2, events.Count);
            Assert.Contains("<h1>Order Events</h1><h2>Order 1 shipped</h2><table><tr><th>ID</th><td>1</td></tr>", events[0]);
            // Humanizer turns the property ReferenceNumber into Reference number, and ToHTML's
            // case-insensitive lookup finds its value under the JSON field referenceNumber.
            Assert.Contains("<tr><th>Reference number</th><td>R-100</td></tr>", events[0]);
            // ToHTML HTML-encodes <Post>. Items is no JValue, so ValueText writes it as compact
            // JSON ["box"], whose quotes are then encoded as &quot;.
            Assert.Contains("<td>&lt;Post&gt;</td></tr><tr><th>Items</th><td>[&quot;box&quot;]</td>", events[0]);
            Assert.Contains("<h1>Return Events</h1><h2>Order 1 returned</h2>", events[1]);
        }

        [Fact]
        public async Task GivesTheEventOfAnIdWithinItsGroupOnly()
        {
            var events = (await _query.GetByID("2", "order-events")).ToList();

            Assert.Single(events);
            Assert.Contains("<h2>Order 2 shipped</h2>", events[0]);
            // The node answers a search on an unknown index with 404 index_not_found_exception,
            // and the test expects an empty result rather than an exception.
            Assert.Empty(await _query.GetByID("2", "missing-events"));
        }

        private static void Store(string index, OrderShipped orderShipped)
        {
            ElasticsearchNode.Client.Indices.Create(index, c => c.Aliases(a => a.Alias("events")));
            ElasticsearchNode.Client.LowLevel.IndexUsingType<StringResponse>(index, typeof(OrderShipped).FullName, orderShipped.ID, PostData.String(JsonConvert.SerializeObject(orderShipped)));
        }

        public class OrderShipped
        {
            public string ID { get; set; }
            [JsonProperty("referenceNumber")]
            public string ReferenceNumber { get; set; }
            public string Header { get; set; }
            public string Carrier { get; set; }
            public string[] Items { get; set; }
        }
    }
}
