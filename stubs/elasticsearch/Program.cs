// Stand-in for an Elasticsearch 7.x server, for running and testing the platform on a machine that has none:
// no registry serves Elasticsearch. Documents are kept in memory, per index, and only the REST calls that this
// project's NEST 7.17.5 client makes are answered, doing the real work on those documents: the product check,
// index create/exists/settings, document index/get/delete/update, _bulk, _count, _search (match_all, bool,
// match, match_phrase, range, regexp; from, size, sort) and _sql (SELECT ... FROM index WHERE f = 'v' AND ...).
// HTTPS with basic auth. Started by ./start beside this file.
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

// Serves every request under one lock on a single in-memory store, so requests run one after
// another. Unlike Elasticsearch, replies report a fixed took of 1 and one successful shard out of
// one, whatever the index settings ask for.
var builder = WebApplication.CreateBuilder(args);
builder.Logging.ClearProviders();
var conf = builder.Configuration;
var certificate = X509Certificate2.CreateFromPemFile(conf["cert"], conf["key"]);
builder.WebHost.ConfigureKestrel(k => k.ListenLocalhost(int.Parse(conf["port"] ?? "9738"), l => l.UseHttps(certificate)));
var credentials = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(conf["user"] + ":" + conf["password"]));

var store = new Store();
var app = builder.Build();
app.Run(async ctx =>
{
    ctx.Response.Headers["X-Elastic-Product"] = "Elasticsearch";
    Reply reply;
    if (ctx.Request.Headers.Authorization.ToString() != credentials)
    {
        ctx.Response.Headers.WWWAuthenticate = "Basic realm=\"security\" charset=\"UTF-8\"";
        reply = Reply.Error(401, "security_exception", "missing authentication credentials for REST request [" + ctx.Request.Path + "]");
    }
    else
    {
        var body = await new StreamReader(ctx.Request.Body).ReadToEndAsync();
        try
        {
            lock (store) reply = store.Handle(ctx.Request.Method, ctx.Request.Path.Value.Trim('/').Split('/', StringSplitOptions.RemoveEmptyEntries), body);
        }
        catch (Exception e) when (e is FormatException or System.Text.Json.JsonException or InvalidOperationException or KeyNotFoundException)
        {
            reply = Reply.Error(400, "parsing_exception", e.Message);
        }
    }
    ctx.Response.StatusCode = reply.Status;
    if (reply.Body == null || ctx.Request.Method == "HEAD") return;
    ctx.Response.ContentType = "application/json; charset=UTF-8";
    await ctx.Response.WriteAsync(reply.Body.ToJsonString());
});
app.Run();

record Reply(int Status, JsonNode Body)
{
    public static Reply Error(int status, string type, string reason) => new(status, new JsonObject
    {
        ["error"] = new JsonObject { ["root_cause"] = new JsonArray(new JsonObject { ["type"] = type, ["reason"] = reason }), ["type"] = type, ["reason"] = reason },
        ["status"] = status
    });
}

class Index
{
    public string Name;
    public JsonObject Properties = new();
    public JsonObject Settings = new();
    public Dictionary<string, JsonObject> Docs = new();
    public Dictionary<string, long> Versions = new();
}

class Store
{
    static readonly string[] NumberTypes = { "long", "integer", "short", "byte", "double", "float", "half_float", "scaled_float" };
    readonly Dictionary<string, Index> indices = new();
    long seqNo;

    public Reply Handle(string method, string[] path, string body)
    {
        // A fixed version, 7.14.0, is reported on every call.
        if (path.Length == 0)
            return new(200, new JsonObject
            {
                ["name"] = "standin", ["cluster_name"] = "elasticsearch", ["cluster_uuid"] = "standin",
                ["version"] = new JsonObject { ["number"] = "7.14.0", ["build_flavor"] = "default", ["build_type"] = "zip", ["lucene_version"] = "8.9.0", ["minimum_wire_compatibility_version"] = "6.8.0", ["minimum_index_compatibility_version"] = "6.0.0-beta1" },
                ["tagline"] = "You Know, for Search"
            });
        if (path[0] == "_sql" && method == "POST") return Sql(JsonNode.Parse(body).AsObject());
        if (path[0] == "_bulk" && method is "POST" or "PUT") return Bulk(null, body);
        indices.TryGetValue(path[0], out var index);
        var action = path.Length > 1 ? path[1] : "";
        var id = path.Length > 2 ? Uri.UnescapeDataString(path[2]) : null;
        switch (method, action)
        {
            case ("HEAD", ""): return new(index == null ? 404 : 200, null);
            case ("PUT", ""): return index != null ? Reply.Error(400, "resource_already_exists_exception", "index [" + path[0] + "] already exists") : Create(path[0], body);
            case ("POST" or "PUT", "_bulk"): return Bulk(path[0], body);
            case ("PUT" or "POST", "_doc"): return Put(index ?? Create(path[0]), id ?? Guid.NewGuid().ToString("N"), JsonNode.Parse(body).AsObject());
        }
        if (index == null) return Reply.Error(404, "index_not_found_exception", "no such index [" + path[0] + "]");
        switch (method, action)
        {
            case ("GET", "_settings"): return new(200, new JsonObject { [index.Name] = new JsonObject { ["settings"] = Nest(index.Settings) } });
            case ("GET", "_doc"):
                return index.Docs.TryGetValue(id, out var doc)
                    ? new(200, Meta(index, id, new JsonObject { ["found"] = true, ["_source"] = doc.DeepClone() }))
                    : new(404, new JsonObject { ["_index"] = index.Name, ["_type"] = "_doc", ["_id"] = id, ["found"] = false });
            case ("DELETE", "_doc"): return Delete(index, id);
            // Only a partial update given under doc is handled; Elasticsearch also takes script,
            // upsert and doc_as_upsert bodies, which this stub does not handle.
            case ("POST", "_update"): return Update(index, id, JsonNode.Parse(body)["doc"].AsObject());
            case ("GET" or "POST", "_count"):
                var query = body.Length > 0 ? JsonNode.Parse(body)["query"] : null;
                return new(200, new JsonObject { ["count"] = index.Docs.Values.Count(d => query == null || Matches(index, query.AsObject(), d)), ["_shards"] = Shards() });
            case ("GET" or "POST", "_search"): return Search(index, body.Length > 0 ? JsonNode.Parse(body).AsObject() : new JsonObject());
        }
        return Reply.Error(400, "illegal_argument_exception", "no handler for [" + method + "] /" + string.Join('/', path));
    }

    Reply Create(string name, string body)
    {
        var request = body.Length > 0 ? JsonNode.Parse(body).AsObject() : new JsonObject();
        Create(name, request["mappings"]?["properties"]?.AsObject(), request["settings"]?.AsObject());
        return new(200, new JsonObject { ["acknowledged"] = true, ["shards_acknowledged"] = true, ["index"] = name });
    }

    Index Create(string name, JsonObject properties = null, JsonObject settings = null)
    {
        var index = indices[name] = new Index { Name = name, Properties = (JsonObject)properties?.DeepClone() ?? new JsonObject() };
        Flatten(settings, "", index.Settings);
        foreach (var key in index.Settings.Select(p => p.Key).Where(k => !k.StartsWith("index.")).ToList())
        {
            index.Settings["index." + key] = index.Settings[key].DeepClone();
            index.Settings.Remove(key);
        }
        index.Settings["index.provided_name"] = name;
        return index;
    }

    static void Flatten(JsonObject source, string prefix, JsonObject into)
    {
        foreach (var (key, value) in source ?? new JsonObject())
            if (value is JsonObject child) Flatten(child, prefix + key + ".", into);
            else into[prefix + key] = value?.ToString();
    }

    static JsonObject Nest(JsonObject flat)
    {
        var root = new JsonObject();
        foreach (var (key, value) in flat)
        {
            var parts = key.Split('.');
            var node = root;
            foreach (var part in parts[..^1]) node = (node[part] ??= new JsonObject()).AsObject();
            node[parts[^1]] = value.DeepClone();
        }
        return root;
    }

    static JsonObject Shards() => new() { ["total"] = 1, ["successful"] = 1, ["skipped"] = 0, ["failed"] = 0 };

    JsonObject Meta(Index index, string id, JsonObject extra = null)
    {
        var meta = new JsonObject { ["_index"] = index.Name, ["_type"] = "_doc", ["_id"] = id, ["_version"] = index.Versions.GetValueOrDefault(id, 1), ["_seq_no"] = seqNo, ["_primary_term"] = 1 };
        foreach (var (key, value) in extra ?? new JsonObject()) meta[key] = value?.DeepClone();
        return meta;
    }

    Reply Put(Index index, string id, JsonObject source)
    {
        var created = !index.Docs.ContainsKey(id);
        MapNewFields(index, source);
        index.Docs[id] = source;
        index.Versions[id] = created ? 1 : index.Versions[id] + 1;
        seqNo++;
        return new(created ? 201 : 200, Meta(index, id, new JsonObject { ["result"] = created ? "created" : "updated", ["_shards"] = Shards() }));
    }

    Reply Delete(Index index, string id)
    {
        var found = index.Docs.Remove(id);
        seqNo++;
        return new(found ? 200 : 404, Meta(index, id, new JsonObject { ["result"] = found ? "deleted" : "not_found", ["_shards"] = Shards() }));
    }

    Reply Update(Index index, string id, JsonObject doc)
    {
        if (!index.Docs.TryGetValue(id, out var stored))
            return Reply.Error(404, "document_missing_exception", "[_doc][" + id + "]: document missing");
        var before = stored.ToJsonString();
        Merge(stored, doc);
        MapNewFields(index, stored);
        var changed = before != stored.ToJsonString();
        if (changed) { index.Versions[id]++; seqNo++; }
        return new(200, Meta(index, id, new JsonObject { ["result"] = changed ? "updated" : "noop", ["_shards"] = Shards() }));
    }

    static void Merge(JsonObject into, JsonObject doc)
    {
        foreach (var (key, value) in doc)
            if (value is JsonObject child && into[key] is JsonObject existing) Merge(existing, child);
            else into[key] = value?.DeepClone();
    }

    // Dynamic mapping of fields that the index's mapping does not name yet, as Elasticsearch infers them.
    static void MapNewFields(Index index, JsonObject source)
    {
        // Only top-level fields whose value is a scalar, or an array whose first item is a scalar,
        // get a mapping here. Unlike Elasticsearch, object fields and their inner fields are never
        // mapped, so queries on them match nothing.
        foreach (var (key, value) in source)
        {
            if (index.Properties.ContainsKey(key) || value == null) continue;
            var sample = value is JsonArray array ? array.FirstOrDefault() : value;
            if (sample is not JsonValue v) continue;
            index.Properties[key] = v.GetValueKind() switch
            {
                System.Text.Json.JsonValueKind.True or System.Text.Json.JsonValueKind.False => new JsonObject { ["type"] = "boolean" },
                System.Text.Json.JsonValueKind.Number => new JsonObject { ["type"] = v.ToJsonString().Contains('.') ? "float" : "long" },
                _ when Regex.IsMatch(v.ToString(), @"^\d{4}-\d{2}-\d{2}") && DateTimeOffset.TryParse(v.ToString(), out _) => new JsonObject { ["type"] = "date" },
                _ => new JsonObject { ["type"] = "text", ["fields"] = new JsonObject { ["keyword"] = new JsonObject { ["type"] = "keyword", ["ignore_above"] = 256 } } }
            };
        }
    }

    Reply Bulk(string defaultIndex, string body)
    {
        var lines = body.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        var items = new JsonArray();
        var errors = false;
        for (var i = 0; i < lines.Length; i++)
        {
            var (action, meta) = JsonNode.Parse(lines[i]).AsObject().First();
            var name = meta["_index"]?.ToString() ?? defaultIndex;
            var index = indices.GetValueOrDefault(name) ?? Create(name);
            var id = meta["_id"]?.ToString();
            var reply = action switch
            {
                "index" or "create" => Put(index, id ?? Guid.NewGuid().ToString("N"), JsonNode.Parse(lines[++i]).AsObject()),
                "update" => Update(index, id, JsonNode.Parse(lines[++i])["doc"].AsObject()),
                "delete" => Delete(index, id),
                _ => Reply.Error(400, "illegal_argument_exception", "Malformed action/metadata line [" + (i + 1) + "]")
            };
            var item = reply.Body.AsObject();
            if (item["error"] != null)
            {
                errors = true;
                item = new JsonObject { ["_index"] = name, ["_type"] = "_doc", ["_id"] = id, ["error"] = item["error"]!.DeepClone() };
            }
            item["status"] = reply.Status;
            items.Add(new JsonObject { [action] = item });
        }
        return new(200, new JsonObject { ["took"] = 1, ["errors"] = errors, ["items"] = items });
    }

    Reply Search(Index index, JsonObject request)
    {
        var from = request["from"]?.GetValue<int>() ?? 0;
        var size = request["size"]?.GetValue<int>() ?? 10;
        var window = int.Parse(index.Settings["index.max_result_window"]?.ToString() ?? "10000");
        if (from + size > window)
            return Reply.Error(400, "illegal_argument_exception", "Result window is too large, from + size must be less than or equal to: [" + window + "] but was [" + (from + size) + "].");
        var hits = index.Docs.Where(d => request["query"] == null || Matches(index, request["query"].AsObject(), d.Value)).ToList();
        var sorts = (request["sort"] as JsonArray ?? new JsonArray()).Select(s => s.AsObject().First()).ToList();
        // Sorts by the first value of a field. On multi-valued fields Elasticsearch takes the
        // lowest value for ascending and the highest for descending. Text fields are ordered
        // ordinally here instead of failing, as Elasticsearch does without fielddata.
        if (sorts.Count > 0)
            hits.Sort((a, b) =>
            {
                foreach (var (field, order) in sorts)
                {
                    var descending = (order is JsonObject o ? o["order"]?.ToString() : order?.ToString()) == "desc";
                    var x = Values(a.Value, field).FirstOrDefault();
                    var y = Values(b.Value, field).FirstOrDefault();
                    if (x == null || y == null) { if (x != y) return x == null ? 1 : -1; continue; }
                    var c = Compare(TypeOf(index, field), x, y);
                    if (c != 0) return descending ? -c : c;
                }
                return 0;
            });
        // With no sort, hits keep the store's enumeration order and each scores 1.0, where
        // Elasticsearch would rank them by computed relevance.
        var page = hits.Skip(from).Take(size).Select(h => (JsonNode)new JsonObject
        {
            ["_index"] = index.Name, ["_type"] = "_doc", ["_id"] = h.Key, ["_score"] = sorts.Count > 0 ? null : 1.0, ["_source"] = h.Value.DeepClone()
        }).ToArray();
        return new(200, new JsonObject
        {
            ["took"] = 1, ["timed_out"] = false, ["_shards"] = Shards(),
            ["hits"] = new JsonObject { ["total"] = new JsonObject { ["value"] = hits.Count, ["relation"] = "eq" }, ["max_score"] = sorts.Count > 0 || hits.Count == 0 ? null : 1.0, ["hits"] = new JsonArray(page) }
        });
    }

    string TypeOf(Index index, string field)
    {
        if (index.Properties[field] is JsonObject mapping) return mapping["type"]?.ToString() ?? "object";
        var dot = field.LastIndexOf('.');
        return dot > 0 ? index.Properties[field[..dot]]?["fields"]?[field[(dot + 1)..]]?["type"]?.ToString() : null;
    }

    // The values of a field in a document: a multi-field such as name.keyword reads its parent's value.
    static IEnumerable<string> Values(JsonObject source, string field)
    {
        var node = source.ContainsKey(field) || !field.Contains('.') ? source[field] : source[field[..field.LastIndexOf('.')]];
        var values = node is JsonArray array ? array.ToArray() : new[] { node };
        return values.Where(v => v != null).Select(v => v.ToString());
    }

    bool Matches(Index index, JsonObject query, JsonObject doc)
    {
        var (kind, body) = query.First();
        if (kind == "match_all") return true;
        if (kind == "match_none") return false;
        if (kind == "bool")
        {
            JsonNode[] Clauses(string name) => body[name] switch { JsonArray a => a.ToArray(), JsonObject o => new JsonNode[] { o }, _ => Array.Empty<JsonNode>() };
            var must = Clauses("must").Concat(Clauses("filter")).ToArray();
            var should = Clauses("should");
            // Only a plain whole number is accepted. Percentages and the other forms Elasticsearch
            // takes throw FormatException, which becomes a 400 reply.
            var minimumShould = body["minimum_should_match"] != null ? int.Parse(body["minimum_should_match"].ToString()) : should.Length > 0 && must.Length == 0 ? 1 : 0;
            return must.All(q => Matches(index, q.AsObject(), doc))
                && !Clauses("must_not").Any(q => Matches(index, q.AsObject(), doc))
                && should.Count(q => Matches(index, q.AsObject(), doc)) >= minimumShould;
        }
        var (field, condition) = body.AsObject().First();
        var type = TypeOf(index, field);
        if (type == null) return false;
        var values = Values(doc, field);
        string Operand(string name) => condition is JsonObject o ? o[name]?.ToString() : condition?.ToString();
        switch (kind)
        {
            case "match" or "match_phrase" when type == "text":
                var words = Words(Operand("query"));
                return values.Select(Words).Any(v => kind == "match"
                    ? words.Any(v.Contains)
                    : words.Count > 0 && Enumerable.Range(0, Math.Max(0, v.Count - words.Count + 1)).Any(s => v.Skip(s).Take(words.Count).SequenceEqual(words)));
            case "match" or "match_phrase":
                return values.Any(v => Compare(type, v, Operand("query")) == 0);
            case "range":
                return values.Any(v => (Operand("gt") == null || Compare(type, v, Operand("gt")) > 0)
                    && (Operand("gte") == null || Compare(type, v, Operand("gte")) >= 0)
                    && (Operand("lt") == null || Compare(type, v, Operand("lt")) < 0)
                    && (Operand("lte") == null || Compare(type, v, Operand("lte")) <= 0));
            case "regexp":
                // .NET regex syntax is used, so Elasticsearch-only operators such as & or <1-10>
                // are read differently. The pattern is anchored to the whole term, as it is there.
                var regex = new Regex("^(?:" + Operand("value") + ")$");
                return values.SelectMany(v => type == "text" ? Words(v) : new List<string> { v }).Any(regex.IsMatch);
        }
        throw new FormatException("unknown query [" + kind + "]");
    }

    // The standard analyzer, near enough: lower-cased words, dots and apostrophes inside a word kept.
    static List<string> Words(string text) =>
        Regex.Matches((text ?? "").ToLowerInvariant(), @"[\p{L}\p{N}_]+(?:['.][\p{L}\p{N}_]+)*").Select(m => m.Value).ToList();

    // Compares a stored value with another value the way the field's type orders them (-2 where they cannot be compared).
    static int Compare(string type, string value, string other)
    {
        if (NumberTypes.Contains(type))
            return double.TryParse(other, System.Globalization.CultureInfo.InvariantCulture, out var b) && double.TryParse(value, System.Globalization.CultureInfo.InvariantCulture, out var a) ? a.CompareTo(b) : -2;
        if (type == "date")
            return TryDate(value, out var a) && TryDate(other, out var b) ? a.CompareTo(b) : -2;
        if (type == "boolean")
            return bool.TryParse(value, out var a) && bool.TryParse(other, out var b) ? a.CompareTo(b) : -2;
        return Math.Sign(string.CompareOrdinal(value, other));
    }

    // Dates without an offset are UTC, as in Elasticsearch; date math after "||" is left out.
    static bool TryDate(string text, out DateTimeOffset date) =>
        DateTimeOffset.TryParse(text?.Split("||")[0], System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal, out date);

    static readonly Dictionary<string, string> SqlTypes = new() { ["date"] = "datetime" };

    Reply Sql(JsonObject request)
    {
        var statement = Regex.Match(request["query"].ToString(),
            @"^\s*select\s+(?<columns>.+?)\s+from\s+""?(?<index>[\w.\-]+)""?(?:\s+where\s+(?<where>.+?))?\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        if (!statement.Success) return Reply.Error(400, "parsing_exception", "line 1:1: cannot parse [" + request["query"] + "]");
        if (!indices.TryGetValue(statement.Groups["index"].Value, out var index))
            return Reply.Error(400, "verification_exception", "Found 1 problem\nline 1:15: Unknown index [" + statement.Groups["index"].Value + "]");
        var columns = statement.Groups["columns"].Value.Trim() == "*"
            ? index.Properties.Where(p => p.Value["type"]?.ToString() is not (null or "object" or "nested")).Select(p => p.Key).OrderBy(k => k, StringComparer.Ordinal).ToList()
            : statement.Groups["columns"].Value.Split(',').Select(c => c.Trim()).ToList();
        var conditions = new List<(string Field, string Value)>();
        var where = statement.Groups["where"].Value;
        if (where.Length > 0)
        {
            // Only field = value conditions joined by AND are accepted; any other WHERE form gets
            // a parsing error here, though Elasticsearch SQL would run it.
            var terms = Regex.Matches(where, @"\G\s*(?<field>[\w.]+)\s*=\s*(?:'(?<text>(?:[^']|'')*)'|(?<number>-?\d+(?:\.\d+)?))\s*(?:and\b|$)", RegexOptions.IgnoreCase);
            if (terms.Sum(m => m.Length) != where.Length) return Reply.Error(400, "parsing_exception", "line 1:1: cannot parse [" + where + "]");
            conditions.AddRange(terms.Select(m => (m.Groups["field"].Value, m.Groups["text"].Success ? m.Groups["text"].Value.Replace("''", "'") : m.Groups["number"].Value)));
        }
        var unknown = columns.Concat(conditions.Select(c => c.Field)).FirstOrDefault(c => TypeOf(index, c) == null);
        if (unknown != null) return Reply.Error(400, "verification_exception", "Found 1 problem\nline 1:8: Unknown column [" + unknown + "]");
        // Rows past fetch_size are dropped and no cursor is returned, whereas Elasticsearch SQL
        // hands back a cursor for the next page.
        var fetchSize = request["fetch_size"]?.GetValue<int>() ?? 1000;
        var rows = index.Docs.Values
            .Where(doc => conditions.All(c => Values(doc, c.Field).Any(v => Compare(TypeOf(index, c.Field), v, c.Value) == 0)))
            .Take(fetchSize)
            .Select(doc => (JsonNode)new JsonArray(columns.Select(c => Cell(doc[c], TypeOf(index, c))).ToArray()));
        return new(200, new JsonObject
        {
            ["columns"] = new JsonArray(columns.Select(c => (JsonNode)new JsonObject { ["name"] = c, ["type"] = SqlTypes.GetValueOrDefault(TypeOf(index, c), TypeOf(index, c)) }).ToArray()),
            ["rows"] = new JsonArray(rows.ToArray())
        });
    }

    // SQL gives dates in UTC with milliseconds.
    static JsonNode Cell(JsonNode value, string type) =>
        type == "date" && value != null && TryDate(value.ToString(), out var date) ? date.UtcDateTime.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'") : value?.DeepClone();
}
