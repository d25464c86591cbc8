/*
 * Builds NEST connection settings from an Elasticsearch URI alone, with no further options.
 */
using System;
using Nest;

namespace Common.ServiceInfrastructure.Logging
{
    public static class ElasticConnectionFactory
    {
        public static ConnectionSettings GetDefaultConnectionSettings(Uri elasticSearchUri)
        {
            return new ConnectionSettings(elasticSearchUri);
        }
    }
}
