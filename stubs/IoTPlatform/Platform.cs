// Stand-in for the remote IoT data platform: the routes and the in-memory data of every tenant.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace IoTPlatform
{
    /// <summary>
    /// A response: status, body with its content type, and the Location of a new event.
    /// </summary>
    public record Reply(int Status, byte[] Body = null, string ContentType = null, string Location = null)
    {
        public static Reply Text(int status, string text)
        {
            return new Reply(status, Encoding.UTF8.GetBytes(text), "text/plain; charset=utf-8");
        }

        public static Reply Json(JsonNode node)
        {
            return new Reply(200, Encoding.UTF8.GetBytes(node.ToJsonString()), "application/json; charset=utf-8");
        }
    }

    /// <summary>
    /// A request that the platform refuses, with its status and one line that says why.
    /// </summary>
    public class PlatformException : Exception
    {
        public int Status { get; }

        public PlatformException(int status, string message) : base(message)
        {
            this.Status = status;
        }
    }

    /// <summary>
    /// A data point: its body, Content-Type, format and date.
    /// </summary>
    public class Point
    {
        public byte[] Body { get; set; }
        public string ContentType { get; set; }
        public string Format { get; set; }
        public string Date { get; set; }

        /// <summary>
        /// The body as a JSON object, or null when it is none.
        /// </summary>
        public JsonObject AsObject()
        {
            try
            {
                return JsonNode.Parse(this.Body) as JsonObject;
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }

    public class Tenant
    {
        public Dictionary<string, Dictionary<string, Point>> Present { get; } = new Dictionary<string, Dictionary<string, Point>>();
        public Dictionary<string, List<Point>> Past { get; } = new Dictionary<string, List<Point>>();
        public SortedDictionary<string, JsonObject> Metadata { get; } = new SortedDictionary<string, JsonObject>(StringComparer.Ordinal);
        public Dictionary<string, List<JsonObject>> AccessCodes { get; } = new Dictionary<string, List<JsonObject>>();
        public List<JsonObject> Events { get; } = new List<JsonObject>();
        public int LastEventID { get; set; }

        public List<Point> PastOf(string path)
        {
            List<Point> points;
            if (!this.Past.TryGetValue(path, out points))
            {
                points = this.Past[path] = new List<Point>();
            }
            return points;
        }
    }

    public class Platform
    {
        private static readonly string[] Formats = { "bin.gz", "json", "csv", "txt", "bin" };

        private readonly string accessCode;
        private readonly Dictionary<string, Tenant> tenants = new Dictionary<string, Tenant>();

        public Platform(string accessCode)
        {
            this.accessCode = accessCode;
        }

        public Reply Handle(HttpRequest request, byte[] body)
        {
            try
            {
                if (request.Headers.Authorization != "Bearer " + this.accessCode)
                {
                    throw new PlatformException(401, "the access code is wrong");
                }
                string[] segments = request.Path.Value.Trim('/').Split('/');
                if (segments.Length < 3 || segments[0] != "v1")
                {
                    throw new PlatformException(404, "no such API version or path: " + request.Path);
                }
                lock (this.tenants)
                {
                    Tenant tenant;
                    if (!this.tenants.TryGetValue(segments[1], out tenant))
                    {
                        tenant = this.tenants[segments[1]] = new Tenant();
                    }
                    var call = new Call(tenant, request, segments.Skip(2).ToArray(), body);
                    switch (call.Route[0])
                    {
                        case "_access_codes":
                            return call.AccessCodes();
                        case "_events":
                            return call.Events();
                        default:
                            return call.Resources();
                    }
                }
            }
            catch (PlatformException ex)
            {
                return Reply.Text(ex.Status, ex.Message);
            }
        }

        /// <summary>
        /// One request of a tenant: its method, the path after the tenant, its query and body.
        /// </summary>
        private class Call
        {
            private readonly Tenant tenant;
            private readonly HttpRequest request;
            private readonly byte[] body;

            public string[] Route { get; }

            public Call(Tenant tenant, HttpRequest request, string[] route, byte[] body)
            {
                this.tenant = tenant;
                this.request = request;
                this.Route = route;
                this.body = body;
            }

            private string Method
            {
                get { return this.request.Method; }
            }

            private string Query(string key)
            {
                string value = this.request.Query[key];
                return string.IsNullOrEmpty(value) ? null : value;
            }

            private static PlatformException NotFound(string what)
            {
                return new PlatformException(404, "not found: " + what);
            }

            private static string Join(IEnumerable<string> segments)
            {
                return string.Join("/", segments);
            }

            #region Data points and metadata

            public Reply Resources()
            {
                string last = this.Route[this.Route.Length - 1];
                string[] parent = this.Route.Take(this.Route.Length - 1).ToArray();
                if (last == "_resources" && parent.Length > 0)
                {
                    return this.Metadata(Join(parent));
                }
                if (last == "_count" && parent.Length > 1 && parent[parent.Length - 1] == "_past" && this.Method == "GET")
                {
                    string path = Join(parent.Take(parent.Length - 1));
                    Filter filter = Filter.Parse(this.Query("$filter"));
                    return Reply.Text(200, this.tenant.PastOf(path).Count(filter.Matches).ToString());
                }

                string format = Formats.FirstOrDefault(f => last.EndsWith("." + f)) ?? "json";
                string name = last.EndsWith("." + format) ? last.Substring(0, last.Length - format.Length - 1) : last;
                string resource = Join(parent);
                if (name == "_present" && parent.Length > 0 && this.Method == "GET")
                {
                    Dictionary<string, Point> present;
                    Point point;
                    if (!this.tenant.Present.TryGetValue(resource, out present) || !present.TryGetValue(format, out point))
                    {
                        throw NotFound("no present point of " + resource);
                    }
                    return this.Read(point);
                }
                if (name == "_past" && parent.Length > 0)
                {
                    return this.PastPoints(resource, format);
                }
                if (name.StartsWith("_past(") && name.EndsWith(")") && parent.Length > 0)
                {
                    string date = name.Substring(6, name.Length - 7);
                    Point point = this.tenant.PastOf(resource).FirstOrDefault(p => p.Date == date && p.Format == format);
                    if (point == null)
                    {
                        throw NotFound("no point of " + resource + " at " + date);
                    }
                    if (this.Method == "PUT")
                    {
                        return this.Update(point);
                    }
                    return this.Method == "GET" ? this.Read(point) : throw NotFound(Join(this.Route));
                }

                switch (this.Method)
                {
                    case "PUT":
                        return this.Store(Join(parent.Concat(new[] { name })), format);
                    case "POST":
                        return this.RegisterMetadata(Join(this.Route));
                    case "DELETE":
                        if (!this.tenant.Metadata.Remove(Join(this.Route)))
                        {
                            throw NotFound("no metadata of " + Join(this.Route));
                        }
                        return new Reply(204);
                    default:
                        throw NotFound(Join(this.Route));
                }
            }

            private Reply Store(string path, string format)
            {
                var point = new Point
                {
                    Body = this.Content(format),
                    ContentType = this.request.ContentType,
                    Format = format,
                    Date = this.Query("$date") ?? DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture),
                };
                if (this.Query("$retain") != "false")
                {
                    List<Point> past = this.tenant.PastOf(path);
                    past.RemoveAll(p => p.Date == point.Date && p.Format == format);
                    past.Add(point);
                }
                Dictionary<string, Point> present;
                if (!this.tenant.Present.TryGetValue(path, out present))
                {
                    present = this.tenant.Present[path] = new Dictionary<string, Point>();
                }
                present[format] = point;
                return new Reply(200);
            }

            private Reply Update(Point point)
            {
                point.Body = this.Content(point.Format);
                point.ContentType = this.request.ContentType ?? point.ContentType;
                point.Date = this.Query("$newdate") ?? point.Date;
                return new Reply(200);
            }

            /// <summary>
            /// The request's body as a point of that format: JSON must parse, CSV loses its first $skip lines.
            /// </summary>
            private byte[] Content(string format)
            {
                if (format == "json")
                {
                    ParseJson(this.body);
                }
                string skip = this.Query("$skip");
                if (format == "csv" && skip != null)
                {
                    string[] lines = Encoding.UTF8.GetString(this.body).Split('\n');
                    return Encoding.UTF8.GetBytes(string.Join("\n", lines.Skip(ParseCount(skip))));
                }
                return this.body;
            }

            private Reply Read(Point point)
            {
                if (point.Format != "json" || this.Query("$select") == null)
                {
                    return new Reply(200, point.Body, point.ContentType ?? "application/octet-stream");
                }
                return Reply.Json(this.Select(ParseJson(point.Body)));
            }

            private Reply PastPoints(string path, string format)
            {
                Filter filter = Filter.Parse(this.Query("$filter"));
                List<Point> past = this.tenant.PastOf(path);
                if (this.Method == "DELETE")
                {
                    if (this.Query("$filter") == null)
                    {
                        throw new PlatformException(400, "a delete needs $filter");
                    }
                    past.RemoveAll(filter.Matches);
                    return new Reply(200);
                }
                if (this.Method != "GET")
                {
                    throw NotFound(path + "/_past");
                }
                Point[] points = this.Page(past.Where(p => p.Format == format)
                                               .OrderBy(p => p.Date, StringComparer.Ordinal)
                                               .Where(filter.Matches)).ToArray();
                if (format == "json")
                {
                    return Reply.Json(new JsonArray(points.Select(p => this.Select(ParseJson(p.Body))).ToArray()));
                }
                byte[] newline = { (byte)'\n' };
                byte[] joined = points.SelectMany((p, i) => i == 0 ? p.Body : newline.Concat(p.Body)).ToArray();
                return new Reply(200, joined, "text/plain; charset=utf-8");
            }

            /// <summary>
            /// Keeps only the $select properties of an object, or of each object in a list.
            /// </summary>
            private JsonNode Select(JsonNode node)
            {
                string select = this.Query("$select");
                if (select == null)
                {
                    return node;
                }
                string[] names = select.Split(',').Select(n => n.Trim()).ToArray();
                foreach (JsonObject item in (node is JsonArray ? node.AsArray().ToArray() : new[] { node }).OfType<JsonObject>())
                {
                    foreach (string key in item.Select(property => property.Key).Where(key => !names.Contains(key)).ToArray())
                    {
                        item.Remove(key);
                    }
                }
                return node;
            }

            private Reply RegisterMetadata(string path)
            {
                if (this.tenant.Metadata.ContainsKey(path))
                {
                    throw new PlatformException(409, "metadata of " + path + " exists");
                }
                this.tenant.Metadata[path] = this.body.Length == 0 ? new JsonObject() : ParseObject(this.body);
                return new Reply(201);
            }

            private Reply Metadata(string path)
            {
                if (this.Method == "GET")
                {
                    var below = this.tenant.Metadata.Where(entry => entry.Key == path || entry.Key.StartsWith(path + "/"));
                    return Reply.Json(new JsonArray(this.Page(below).Select(entry => new JsonObject
                    {
                        ["path"] = entry.Key,
                        ["metadata"] = entry.Value.DeepClone(),
                    }).ToArray()));
                }
                if (this.Method == "PUT" && this.tenant.Metadata.ContainsKey(path))
                {
                    this.tenant.Metadata[path] = ParseObject(this.body);
                    return new Reply(200);
                }
                throw NotFound("no metadata of " + path);
            }

            #endregion

            #region Access codes and events

            public Reply AccessCodes()
            {
                bool count = this.Route.Length == 3 && this.Route[2] == "_count";
                if (this.Route.Length != 2 && !count)
                {
                    throw NotFound(Join(this.Route));
                }
                string code = this.Route[1];
                bool exists = this.tenant.AccessCodes.ContainsKey(code);
                if (this.Method == "POST" && !count)
                {
                    if (exists)
                    {
                        throw new PlatformException(409, "records of " + code + " exist");
                    }
                    this.tenant.AccessCodes[code] = this.Records();
                    return new Reply(201);
                }
                if (!exists)
                {
                    throw NotFound("no records of " + code);
                }
                switch (count ? "COUNT " + this.Method : this.Method)
                {
                    case "COUNT GET":
                        return Reply.Text(200, this.Matching(this.tenant.AccessCodes[code]).Count().ToString());
                    case "GET":
                        return this.List(this.tenant.AccessCodes[code]);
                    case "PUT":
                        this.tenant.AccessCodes[code] = this.Records();
                        return new Reply(200);
                    case "DELETE":
                        this.tenant.AccessCodes.Remove(code);
                        return new Reply(204);
                    default:
                        throw NotFound(Join(this.Route));
                }
            }

            /// <summary>
            /// The body's records: a JSON object, or a list of objects.
            /// </summary>
            private List<JsonObject> Records()
            {
                JsonNode node = ParseJson(this.body);
                if (node is JsonArray && node.AsArray().All(item => item is JsonObject))
                {
                    return node.AsArray().Select(item => (JsonObject)item.DeepClone()).ToList();
                }
                return new List<JsonObject> { ParseObject(this.body) };
            }

            public Reply Events()
            {
                if (this.Route.Length == 1)
                {
                    if (this.Method == "GET")
                    {
                        return this.List(this.tenant.Events);
                    }
                    if (this.Method == "POST")
                    {
                        JsonObject newEvent = ParseObject(this.body);
                        string id = (++this.tenant.LastEventID).ToString();
                        newEvent["$id"] = id;
                        this.tenant.Events.Add(newEvent);
                        string url = string.Format("{0}://{1}{2}/{3}", this.request.Scheme, this.request.Host, this.request.Path.Value.TrimEnd('/'), id);
                        return new Reply(201, Location: url);
                    }
                }
                JsonObject found = this.Route.Length == 2
                    ? this.tenant.Events.FirstOrDefault(e => (string)e["$id"] == this.Route[1])
                    : null;
                if (found == null)
                {
                    throw NotFound(Join(this.Route));
                }
                switch (this.Method)
                {
                    case "GET":
                        return Reply.Json(found.DeepClone());
                    case "PUT":
                        found["$response"] = ParseJson(this.body);
                        return new Reply(200);
                    case "DELETE":
                        this.tenant.Events.Remove(found);
                        return new Reply(204);
                    default:
                        throw NotFound(Join(this.Route));
                }
            }

            private IEnumerable<JsonObject> Matching(IEnumerable<JsonObject> records)
            {
                Filter filter = Filter.Parse(this.Query("$filter"));
                return records.Where(record => filter.Matches(record, null));
            }

            private Reply List(IEnumerable<JsonObject> records)
            {
                return Reply.Json(new JsonArray(this.Page(this.Matching(records)).Select(record => record.DeepClone()).ToArray()));
            }

            #endregion

            /// <summary>
            /// $skip, then $top.
            /// </summary>
            private IEnumerable<T> Page<T>(IEnumerable<T> items)
            {
                string skip = this.Query("$skip");
                string top = this.Query("$top");
                items = skip == null ? items : items.Skip(ParseCount(skip));
                return top == null ? items : items.Take(ParseCount(top));
            }

            private static int ParseCount(string text)
            {
                int count;
                if (!int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out count))
                {
                    throw new PlatformException(400, "not a count: " + text);
                }
                return count;
            }

            private static JsonNode ParseJson(byte[] content)
            {
                try
                {
                    return JsonNode.Parse(content);
                }
                catch (JsonException)
                {
                    throw new PlatformException(400, "the body is not JSON");
                }
            }

            private static JsonObject ParseObject(byte[] content)
            {
                JsonObject value = ParseJson(content) as JsonObject;
                if (value == null)
                {
                    throw new PlatformException(400, "the body is not a JSON object");
                }
                return value;
            }
        }
    }
}
