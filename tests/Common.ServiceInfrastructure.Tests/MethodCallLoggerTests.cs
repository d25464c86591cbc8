/*
 * Tests MethodCallLogger through the shared node and reads its writes back with NEST. The tests
 * expect every call of one method to land in a single index. That index's name joins the
 * kebab-cased instance prefix, the lower-cased method name and the suffix. They also expect that
 * index to join the group alias, even when it existed before, and LogSuffixType to give either
 * nothing or an underscore with year and month.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Common.ServiceInfrastructure.Logging;
using Nest;
using Xunit;

namespace Common.ServiceInfrastructure.Tests
{
    public class MethodCallLoggerTests
    {
        [Fact]
        public async Task LogsEachCallOfAMethodIntoOneIndexOfTheGroupAlias()
        {
            var logger = new MethodCallLogger("service-calls", ElasticsearchNode.Uri, "InstanceOffer", LogSuffixType.YearAndMonth);

            await logger.LogMethodCall("GetOffer", new ServiceRequestLogEntry { Method = "GET", Path = "/api/offers/1" });
            await logger.LogMethodCall("GetOffer", new ServiceRequestLogEntry { Method = "GET", Path = "/api/offers/2" });

            // The node compares the term with the stored field exactly, so this expects the logger
            // to store the method name under methodName.
            var response = await ElasticsearchNode.Client.SearchAsync<MethodCallDocument>(s => s
                .Index("service-calls")
                .Query(q => q.Term("methodName", "GetOffer")));

            // The month is not zero-padded, so March gives -3, not -03.
            var index = $"instance-offer-getoffer_{DateTime.Now.Year}-{DateTime.Now.Month}";
            Assert.All(response.Hits, hit => Assert.Equal(index, hit.Index));
            // The order of hits is not fixed, so the paths are sorted; Single expects each logged
            // call to hold exactly one parameter.
            Assert.Equal(new[] { "/api/offers/1", "/api/offers/2" }, response.Documents.Select(call => call.MethodParameters.Single().Path).OrderBy(path => path));
        }

        [Fact]
        public async Task WithoutAPrefixTheIndexIsTheLowerCasedMethodNameAndAnIndexOutsideTheAliasJoinsIt()
        {
            // The index exists before the logger runs and belongs to no alias, so the test checks
            // that logging adds it to other-calls.
            await ElasticsearchNode.Client.Indices.CreateAsync("checkavailability");
            var logger = new MethodCallLogger("other-calls", ElasticsearchNode.Uri, "", LogSuffixType.None);

            await logger.LogMethodCall("CheckAvailability", new ServiceNotAvailableLogEntry { ServiceName = "Offers" });

            Assert.True((await ElasticsearchNode.Client.Indices.AliasExistsAsync("other-calls", a => a.Index("checkavailability"))).Exists);
        }

        [Fact]
        public void TheSuffixIsEmptyOrTheYearAndMonthOfToday()
        {
            Assert.Equal("", LogSuffixType.None.GetSuffixString());
            Assert.Equal($"_{DateTime.Now.Year}-{DateTime.Now.Month}", LogSuffixType.YearAndMonth.GetSuffixString());
        }

        /// <summary>
        /// NEST's default serializer maps the camel-cased fields methodName and methodParameters
        /// onto these properties and ignores other fields in the source.
        /// </summary>
        public class MethodCallDocument
        {
            public string MethodName { get; set; }
            public ServiceRequestLogEntry[] MethodParameters { get; set; }
        }
    }
}
