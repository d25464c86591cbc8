/*
 * Read-only search settings: alias name, Elasticsearch URI, default log suffix type, plus a
 * validity check.
 */
using Common.ServiceInfrastructure.Logging;
using System;

namespace Common.ServiceInfrastructure.ConfigurationParts
{
    public interface ISearchConfiguration
    {
        string OmniSearchAliasName { get; }
        Uri ElasticSearchUri { get; }

        LogSuffixType DefaultLogSuffixType { get; }

        bool IsValid();
    }
}
