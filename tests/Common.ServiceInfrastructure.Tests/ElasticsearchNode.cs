/*
 * Starts ElasticsearchStandIn once per test process and hands out its URI and new NEST clients.
 * The static initializer runs on first use of the class, so all tests share one node and its
 * indices.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Nest;
using Stubs.Elasticsearch;

namespace Common.ServiceInfrastructure.Tests
{
    /// <summary>
    /// The Elasticsearch stand-in, started once in-process on a free loopback port.
    /// </summary>
    public static class ElasticsearchNode
    {
        public static readonly Uri Uri = Start();

        public static ElasticClient Client => new ElasticClient(new ConnectionSettings(Uri));

        private static Uri Start()
        {
            // Port 0 makes the operating system choose a free port, which is read back and
            // released for the HTTP listener.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var uri = new Uri($"http://127.0.0.1:{port}/");
            ElasticsearchStandIn.Start(uri.ToString());
            return uri;
        }
    }
}
