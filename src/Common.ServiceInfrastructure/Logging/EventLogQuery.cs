/*
 * Searches Elasticsearch for logged events and renders each hit as an HTML string. Both public
 * lookups build a term query and pass it to ListHtmlEvents, which runs the search, resolves each
 * hit's document type to a CLR type through a TypeFinder built from the supplied assemblies, and
 * converts the hit source to vertical HTML titled with the humanized index name. GetByID searches
 * whatever index or alias the caller names, while GetByReferenceNumber searches the alias given at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Support.Extensions;
using Nest;
using Newtonsoft.Json.Linq;
using Humanizer;
using System.Reflection;
using Common.Support;

namespace Common.ServiceInfrastructure.Logging
{
    public class EventLogQuery
    {
        private readonly IConnectionSettingsValues _connectionSettings;
        private readonly string _aliasName;
        private readonly TypeFinder _typeFinder;

        public EventLogQuery(string aliasName, Uri elasticSearchUri, Assembly[] typeLookupAssemblies)
        {
            _aliasName = aliasName;

            _connectionSettings = new ConnectionSettings(elasticSearchUri);

            _typeFinder = new TypeFinder(typeLookupAssemblies);
        }

        /// <summary>
        /// A term query is not analyzed, so id must equal the stored ID value exactly.
        /// </summary>
        public async Task<IEnumerable<string>> GetByID(string id, string eventGroupName)
        {
            var search = new SearchRequest(eventGroupName)
            {
                Query = new TermQuery()
                {
                    Field = "ID",
                    Value = id
                }
            };

            return await ListHtmlEvents(search);
        }

        public async Task<IEnumerable<string>> GetByReferenceNumber(string referenceNumber)
        {
            var search = new SearchRequest(_aliasName)
            {
                Query = new TermQuery()
                {
                    Field = "referenceNumber",
                    Value = referenceNumber
                }
            };

            return await ListHtmlEvents(search);
        }

        private async Task<IEnumerable<string>> ListHtmlEvents(SearchRequest search, TypeInfo eventTypeInfo = null, string headerTagPropertyName = "header")
        {
            var client = new ElasticClient(_connectionSettings);

            var response = await client.SearchAsync<object>(search);

            var results = new List<string>();

            foreach (var hit in response.Hits)
            {
                // Example: an index named order_events becomes the title Order Events.
                var indexName = hit.Index.Humanize(LetterCasing.Title);

                var documentTypeName = hit.Type;

                // hit.Type must be a full type name the TypeFinder can resolve from the lookup
                // assemblies.
                var type = _typeFinder.GetTypeFromFullName(documentTypeName);

                var jEvent = JObject.FromObject(hit.Source);

                var htmlEntry = jEvent.ToHTML(indexName, layout: HTMLLayout.Vertical, logEntryType: type.GetTypeInfo(), headerTagPropertyName: headerTagPropertyName);

                results.Add(htmlEntry);
            }

            return results;
        }
    }
}
