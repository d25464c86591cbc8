/*
 * Writes one Elasticsearch document per logged method call. Each call derives an index name from
 * the method name, the optional prefix and the suffix type, creates that index with the group
 * alias and a MethodCall mapping if it is absent, adds the alias if it is missing, then indexes a
 * MethodCall holding the parameter object under a new GUID id. These checks run on every call, so
 * a new monthly index is set up on its first use.
 */
using System;
using System.Threading.Tasks;
using Humanizer;
using Nest;

namespace Common.ServiceInfrastructure.Logging
{
    public class MethodCallLogger : IMethodCallLogger
    {
        private readonly ConnectionSettings _elasticConnectionSettings;
        private readonly string _groupNameAlias;
        private readonly string _indexNamePrefix;
        private readonly LogSuffixType _logSuffixType;

        public MethodCallLogger(string groupNameAlias, Uri elasticSearchUri, string indexNamePrefix, LogSuffixType logSuffixType)
        {
            _elasticConnectionSettings = ElasticConnectionFactory.GetDefaultConnectionSettings(elasticSearchUri);
            _groupNameAlias = groupNameAlias;
            _indexNamePrefix = indexNamePrefix;
            _logSuffixType = logSuffixType;
        }

        public async Task LogMethodCall<TParameter>(string methodName, TParameter parameterObject) where TParameter : class
        {
            var client = new ElasticClient(_elasticConnectionSettings);

            // With prefix MyApp, method GetOffer and suffix None the name becomes my-app-getoffer;
            // without a prefix it is getoffer. The suffix is appended after dasherizing, so its
            // underscore is kept.
            var indexName = string.IsNullOrWhiteSpace(_indexNamePrefix) ? string.Format("{0}{1}", methodName.ToLower(), _logSuffixType.GetSuffixString())
                : string.Format("{0}{1}", string.Format("{0}-{1}", _indexNamePrefix, methodName.ToLower()).Underscore().Dasherize(), _logSuffixType.GetSuffixString());

            ExistsResponse indexExistsResponse = null;

            try
            {
                indexExistsResponse = await client.Indices.ExistsAsync(new IndexExistsRequest(Indices.Parse(indexName)));
            }
            catch { }

            if (indexExistsResponse == null || !indexExistsResponse.Exists)
            {
                await client.Indices.CreateAsync(indexName, index => index
                        .Index(indexName)
                        .Aliases(a => a.Alias(_groupNameAlias))
                        .Map<MethodCall>(x => x.AutoMap()));

            }

            var aliasExistsResponse = await client.Indices.AliasExistsAsync(_groupNameAlias, a => a.Index(indexName));

            if (!aliasExistsResponse.Exists)
            {
                var addAliasDescriptor = new BulkAliasDescriptor()
                            .Add(add => add.Alias(_groupNameAlias).Index(indexName));

                await client.Indices.BulkAliasAsync(addAliasDescriptor);
            }

            var methodCall = new MethodCall(methodName, new[] { parameterObject }, DateTime.Now);

            await client.IndexAsync(methodCall, idx => idx
                .Index(indexName)
                .Id(Guid.NewGuid().ToString())
                );
        }
    }
}
