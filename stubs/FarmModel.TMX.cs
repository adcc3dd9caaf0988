// Stand-in for the display vendor's card SDK (Trimble.Ag.FarmModel): reads/writes the plain card format (AgData.json) described in README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Trimble.Ag.FarmModel.Guidance;
using Trimble.Ag.FarmModel.Spatial;

namespace Trimble.Ag.FarmModel.TMX
{
    public class TMXReader
    {
        private string folder;

        public void ValidateFolder(string folder) => this.folder = folder;

        public void ReadFiles(Summary summary)
        {
            string path = Path.Combine(folder, "AgData.json");
            try
            {
                JObject root;
                using (var reader = new JsonTextReader(File.OpenText(path)) { DateParseHandling = DateParseHandling.None })
                {
                    root = JObject.Load(reader);
                }
                summary.Clients.Clear();
                summary.Farms.Clear();
                summary.Fields.Clear();
                summary.Tasks.Clear();
                Read(root, summary);
            }
            catch (Exception e)
            {
                throw new InvalidDataException(path + ": " + e.Message, e);
            }
        }

        private static void Read(JObject root, Summary summary)
        {
            foreach (JToken c in Items(root, "clients"))
            {
                summary.Clients.Add(new Client((string)c["key"]) { Name = (string)c["name"] });
            }
            foreach (JToken f in Items(root, "farms"))
            {
                summary.Farms.Add(new Farm((string)f["key"]) { Name = (string)f["name"], Client = Find(summary.Clients, x => x.Key, f["client"], "client") });
            }
            foreach (JToken f in Items(root, "fields"))
            {
                var field = new Field((string)f["key"])
                {
                    Name = (string)f["name"],
                    Farm = f["farm"] == null ? null : Find(summary.Farms, x => x.Key, f["farm"], "farm"),
                    Boundary = f["boundary"] == null ? null : (MultiPolygon)GeoJson.ToGeometry(f["boundary"])
                };
                foreach (JToken g in Items(f, "guidance"))
                {
                    var group = new PatternGroup();
                    foreach (JToken p in Items(g, "patterns"))
                    {
                        Line line = GeoJson.ToLine(p["coordinates"]);
                        group.Patterns.Add((string)p["type"] == "ABLine"
                            ? new ABLine { Name = (string)p["name"], A = line.First(), B = line.Last() }
                            : (Pattern)new Curve { Name = (string)p["name"], Points = line });
                    }
                    field.GuidanceGroups.Add(group);
                }
                foreach (JToken l in Items(f, "landmarks"))
                {
                    field.Landmarks.Add(new Landmark { Type = Parse<LandmarkType>(l["type"]), Name = (string)l["name"], Geometry = GeoJson.ToGeometry(l["geometry"]) });
                }
                summary.Fields.Add(field);
            }
            foreach (JToken t in Items(root, "tasks"))
            {
                var task = new Task
                {
                    Type = Parse<TaskType>(t["type"]),
                    Name = (string)t["name"],
                    Field = t["field"] == null ? null : Find(summary.Fields, x => x.Key, t["field"], "field"),
                    Crop = t["crop"] == null ? null : new Crop { Name = (string)t["crop"] },
                    UpdatedUTC = t["updated"] == null ? (DateTime?)null : ParseDate(t["updated"])
                };
                foreach (JToken s in Items(t, "sessions"))
                {
                    var session = new Session();
                    session.Products.AddRange(Items(s, "products").Select(p => new ProductUse { Product = new Product { Name = (string)p } }));
                    foreach (JToken d in Items(s, "dataSets"))
                    {
                        var dataSet = new DataSet();
                        foreach (JToken sm in Items(d, "samples"))
                        {
                            var sample = new Sample { Geometry = GeoJson.ToGeometry(sm["geometry"]), CreatedUTC = ParseDate(sm["created"]) };
                            sample.SampleValues.AddRange(Items(sm, "values").Select(v => new SampleValue { SensorUseValue = ReadValue(v) }));
                            dataSet.Samples.Add(sample);
                        }
                        session.DataSets.Add(dataSet);
                    }
                    task.Sessions.Add(session);
                }
                summary.Tasks.Add(task);
            }
        }

        private static SensorUseValue ReadValue(JToken v)
        {
            var sensor = new Sensor { Key = (string)v["sensor"], Units = (string)v["units"], SensorType = Parse<SensorType>(v["sensorType"]) };
            return new SensorUseValue { SensorUse = new SensorUse { Sensor = sensor }, Value = (double)v["value"] };
        }

        private static IEnumerable<JToken> Items(JToken parent, string name) => (IEnumerable<JToken>)parent[name] ?? Enumerable.Empty<JToken>();

        private static T Parse<T>(JToken name) => (T)Enum.Parse(typeof(T), (string)name);

        private static DateTime ParseDate(JToken s) =>
            DateTime.Parse((string)s, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);

        private static T Find<T>(List<T> items, Func<T, string> key, JToken wanted, string what)
        {
            T found = items.FirstOrDefault(x => key(x) == (string)wanted);
            if (found == null)
            {
                throw new InvalidDataException("no " + what + " with key '" + wanted + "'");
            }
            return found;
        }
    }

    public class TMXWriter
    {
        private string folder;

        public void ValidateFolder(string folder) => this.folder = folder;

        public void WriteFiles(Summary summary)
        {
            var root = new JObject
            {
                ["clients"] = new JArray(summary.Clients.Select(c => Obj("key", c.Key, "name", c.Name))),
                ["farms"] = new JArray(summary.Farms.Select(f => Obj("key", f.Key, "name", f.Name, "client", f.Client?.Key))),
                ["fields"] = new JArray(summary.Fields.Select(WriteField)),
                ["tasks"] = new JArray()
            };
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "AgData.json"), root.ToString(Formatting.Indented));
        }

        private static JObject WriteField(Field field)
        {
            JObject o = Obj("key", field.Key, "name", field.Name, "farm", field.Farm?.Key);
            if (field.Boundary != null)
            {
                o["boundary"] = GeoJson.FromGeometry(field.Boundary);
            }
            if (field.GuidanceGroups.Count > 0)
            {
                o["guidance"] = new JArray(field.GuidanceGroups.Select(g => new JObject { ["patterns"] = new JArray(g.Patterns.Select(WritePattern)) }));
            }
            if (field.Landmarks.Count > 0)
            {
                o["landmarks"] = new JArray(field.Landmarks.Select(l => Obj("type", l.Type.ToString(), "name", l.Name).With("geometry", GeoJson.FromGeometry(l.Geometry))));
            }
            return o;
        }

        private static JObject WritePattern(Pattern pattern)
        {
            var ab = pattern as ABLine;
            Line line = ab != null ? new Line { ab.A, ab.B } : ((Curve)pattern).Points;
            return Obj("type", ab != null ? "ABLine" : "Curve", "name", pattern.Name).With("coordinates", GeoJson.FromLine(line));
        }

        // Builds an object from name/value pairs, leaving out null values.
        private static JObject Obj(params string[] pairs)
        {
            var o = new JObject();
            for (int i = 0; i < pairs.Length; i += 2)
            {
                if (pairs[i + 1] != null)
                {
                    o[pairs[i]] = pairs[i + 1];
                }
            }
            return o;
        }
    }

    // GeoJSON geometry <-> Spatial types; coordinates are [longitude, latitude].
    internal static class GeoJson
    {
        public static JObject With(this JObject o, string name, JToken value)
        {
            o[name] = value;
            return o;
        }

        public static object ToGeometry(JToken geometry)
        {
            JToken c = geometry["coordinates"];
            switch ((string)geometry["type"])
            {
                case "Point": return ToPoint(c);
                case "LineString": return ToLine(c);
                case "Polygon": return ToPolygon(c);
                case "MultiPolygon":
                    var multi = new MultiPolygon();
                    multi.AddRange(c.Select(ToPolygon));
                    return multi;
                default: throw new InvalidDataException("unknown geometry type '" + geometry["type"] + "'");
            }
        }

        public static Point ToPoint(JToken c) => new Point((double)c[1], (double)c[0]);

        public static Line ToLine(JToken c) => new Line(c.Select(ToPoint));

        public static Polygon ToPolygon(JToken c)
        {
            var polygon = new Polygon();
            polygon.AddRange(c.Select(ToLine));
            return polygon;
        }

        public static JObject FromGeometry(object geometry)
        {
            if (geometry is MultiPolygon multi)
            {
                return Geometry("MultiPolygon", new JArray(multi.Select(FromPolygon)));
            }
            if (geometry is Polygon polygon)
            {
                return Geometry("Polygon", FromPolygon(polygon));
            }
            if (geometry is Line line)
            {
                return Geometry("LineString", FromLine(line));
            }
            return Geometry("Point", FromPoint((Point)geometry));
        }

        private static JObject Geometry(string type, JArray coordinates) => new JObject { ["type"] = type, ["coordinates"] = coordinates };

        public static JArray FromPoint(Point p) => new JArray(p.Longitude, p.Latitude);

        public static JArray FromLine(Line line) => new JArray(line.Select(FromPoint));

        public static JArray FromPolygon(Polygon polygon) => new JArray(polygon.Select(FromLine));
    }
}
