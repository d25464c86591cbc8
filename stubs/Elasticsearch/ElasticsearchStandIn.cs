// A stand-in for an Elasticsearch 7 node, for the tests and the example: no Elasticsearch server can be had here.
// It keeps indices in memory and answers only the calls that Common.ServiceInfrastructure sends through NEST 7.17.5.
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Stubs.Elasticsearch
{
    public class ElasticsearchStandIn
    {
        private record Document(string Type, string Id, JsonNode? Source);

        private class Index
        {
            public HashSet<string> Aliases { get; } = new();
            public List<Document> Documents { get; } = new();
        }

        private readonly Dictionary<string, Index> _indices = new();
        private readonly HttpListener _listener = new();

        public static void Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:9200/";
            Start(prefix);
            Console.WriteLine("Elasticsearch stand-in listening on " + prefix);
            Thread.Sleep(Timeout.Infinite);
        }

        public static ElasticsearchStandIn Start(string prefix)
        {
            var node = new ElasticsearchStandIn();
            node._listener.Prefixes.Add(prefix);
            node._listener.Start();
            Task.Run(node.Serve);
            return node;
        }

        private async Task Serve()
        {
            while (true)
            {
                var context = await _listener.GetContextAsync();
                var request = context.Request;
                var body = JsonNode.Parse(new StreamReader(request.InputStream).ReadToEnd() is { Length: > 0 } text ? text : "{}");
                var path = request.Url!.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();

                var (status, answer) = (request.HttpMethod, path) switch
                {
                    ("GET", []) => (200, new JsonObject { ["version"] = new JsonObject { ["number"] = "7.17.0" }, ["tagline"] = "You Know, for Search" }),
                    ("HEAD", [var index]) => (_indices.ContainsKey(index) ? 200 : 404, null),
                    ("PUT", [var index]) => CreateIndex(index, body),
                    ("HEAD", [var index, "_alias", var alias]) => (_indices.TryGetValue(index, out var found) && found.Aliases.Contains(alias) ? 200 : 404, null),
                    ("POST", ["_aliases"]) => AddAliases(body),
                    ("PUT" or "POST", [var index, var type, var id]) => Store(index, type, id, body),
                    ("GET" or "POST", [var name, "_search"]) => Search(name, body),
                    _ => Error(400, "illegal_argument_exception", request.HttpMethod + " " + request.Url.AbsolutePath)
                };

                context.Response.StatusCode = status;
                context.Response.Headers["X-elastic-product"] = "Elasticsearch";
                if (answer != null)
                {
                    context.Response.ContentType = "application/json";
                    var bytes = Encoding.UTF8.GetBytes(answer.ToJsonString());
                    context.Response.OutputStream.Write(bytes);
                }
                context.Response.Close();
            }
        }

        private (int, JsonObject) CreateIndex(string name, JsonNode? body)
        {
            if (_indices.ContainsKey(name))
            {
                return Error(400, "resource_already_exists_exception", "index [" + name + "] already exists");
            }

            var index = _indices[name] = new Index();
            // Only the aliases of the create body are kept and settings and mappings are dropped,
            // where Elasticsearch would apply them.
            foreach (var alias in body?["aliases"]?.AsObject() ?? new JsonObject())
            {
                index.Aliases.Add(alias.Key);
            }
            return (200, new JsonObject { ["acknowledged"] = true, ["index"] = name });
        }

        private (int, JsonObject) AddAliases(JsonNode? body)
        {
            foreach (var add in body!["actions"]!.AsArray().Select(action => action?["add"]).OfType<JsonNode>())
            {
                _indices[(string)add["index"]!].Aliases.Add((string)add["alias"]!);
            }
            return (200, new JsonObject { ["acknowledged"] = true });
        }

        private (int, JsonObject) Store(string indexName, string type, string id, JsonNode? source)
        {
            if (!_indices.TryGetValue(indexName, out var index))
            {
                index = _indices[indexName] = new Index();
            }

            index.Documents.RemoveAll(document => document.Id == id);
            index.Documents.Add(new Document(type, id, source));
            // Always answers 201 and created, even when an existing ID was replaced, where
            // Elasticsearch answers 200 and updated.
            return (201, new JsonObject { ["_index"] = indexName, ["_type"] = type, ["_id"] = id, ["result"] = "created" });
        }

        private (int, JsonObject) Search(string name, JsonNode? body)
        {
            var indices = _indices.Where(index => index.Key == name || index.Value.Aliases.Contains(name)).ToList();
            if (indices.Count == 0)
            {
                return Error(404, "index_not_found_exception", "no such index [" + name + "]");
            }

            // Only a body holding a single term query is read, where Elasticsearch accepts any
            // query and matches all documents when none is given.
            var term = body!["query"]!["term"]!.AsObject().Single();
            var value = term.Value!["value"];
            var hits = new JsonArray(indices
                .SelectMany(index => index.Value.Documents
                    .Where(document => JsonNode.DeepEquals(document.Source?[term.Key], value))
                    .Select(document => new JsonObject
                    {
                        ["_index"] = index.Key, ["_type"] = document.Type, ["_id"] = document.Id, ["_score"] = 1.0, ["_source"] = document.Source?.DeepClone()
                    }))
                .ToArray<JsonNode?>());

            var total = new JsonObject { ["value"] = hits.Count, ["relation"] = "eq" };
            return (200, new JsonObject { ["hits"] = new JsonObject { ["total"] = total, ["hits"] = hits } });
        }

        private static (int, JsonObject) Error(int status, string type, string reason)
        {
            return (status, new JsonObject { ["error"] = new JsonObject { ["type"] = type, ["reason"] = reason }, ["status"] = status });
        }
    }
}
