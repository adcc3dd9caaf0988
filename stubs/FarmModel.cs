// Stand-in for the display vendor's card SDK (Trimble.Ag.FarmModel): the card data model, read/written in the plain card format described in README.
using System;
using System.Collections.Generic;

namespace Trimble.Ag.FarmModel
{
    public enum TaskType { Planting, Harvest, Spraying, Spreading, LandPrep, FarmMaint, Transport, Unknown }

    public enum LandmarkType { Area, Flag, CropTreatmentZone, EnvironmentalTreatmentZone, RedFlag }

    public enum SensorType { AppliedVolume, Other }

    // Fix qualities are numbered from 1.
    public enum GPSQuality { Invalid = 1, GPS = 2, DGPS = 3, PPS = 4, RTK = 5, FloatRTK = 6 }

    public class Summary : IDisposable
    {
        public List<Client> Clients { get; } = new List<Client>();
        public List<Farm> Farms { get; } = new List<Farm>();
        public List<Field> Fields { get; } = new List<Field>();
        public List<Task> Tasks { get; } = new List<Task>();

        public void Dispose()
        {
            Clients.Clear();
            Farms.Clear();
            Fields.Clear();
            Tasks.Clear();
        }
    }

    public class Client
    {
        public Client(string key) => Key = key;

        public string Key { get; }
        public string Name { get; set; }
        public DateTime UpdatedUTC { get; set; }
    }

    public class Farm
    {
        public Farm(string key) => Key = key;

        public string Key { get; }
        public string Name { get; set; }
        public DateTime UpdatedUTC { get; set; }
        public Client Client { get; set; }
    }

    public class Field
    {
        public Field(string key) => Key = key;

        public string Key { get; }
        public string Name { get; set; }
        public DateTime UpdatedUTC { get; set; }
        public Farm Farm { get; set; }
        public Spatial.MultiPolygon Boundary { get; set; }
        public List<Guidance.PatternGroup> GuidanceGroups { get; } = new List<Guidance.PatternGroup>();
        public List<Landmark> Landmarks { get; } = new List<Landmark>();
    }

    public class Landmark
    {
        public LandmarkType Type { get; set; }
        public object Geometry { get; set; }
        public string Name { get; set; }
    }

    public class Task
    {
        public Field Field { get; set; }
        public List<Session> Sessions { get; } = new List<Session>();
        public TaskType Type { get; set; }
        public string Name { get; set; }
        public Crop Crop { get; set; }
        public DateTime? UpdatedUTC { get; set; }
    }

    public class Session
    {
        public List<DataSet> DataSets { get; } = new List<DataSet>();
        public List<ProductUse> Products { get; } = new List<ProductUse>();
    }

    public class DataSet
    {
        public List<Sample> Samples { get; } = new List<Sample>();
    }

    public class Sample
    {
        public object Geometry { get; set; }
        public List<SampleValue> SampleValues { get; } = new List<SampleValue>();
        public DateTime CreatedUTC { get; set; }
    }

    public class SampleValue
    {
        public SensorUseValue SensorUseValue { get; set; }
    }

    public class SensorUseValue
    {
        public SensorUse SensorUse { get; set; }
        public double Value { get; set; }
    }

    public class SensorUse
    {
        public Sensor Sensor { get; set; }
    }

    public class Sensor
    {
        public string Key { get; set; }
        public string Units { get; set; }
        public SensorType SensorType { get; set; }
    }

    public class ProductUse
    {
        public Product Product { get; set; }
    }

    public class Product
    {
        public string Name { get; set; }
    }

    public class Crop
    {
        public string Name { get; set; }
    }
}

namespace Trimble.Ag.FarmModel.Spatial
{
    public class Point
    {
        public Point(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class Line : List<Point>
    {
        public Line() { }

        public Line(IEnumerable<Point> points) : base(points) { }
    }

    // Outer ring first, then holes.
    public class Polygon : List<Line> { }

    public class MultiPolygon : List<Polygon> { }
}

namespace Trimble.Ag.FarmModel.Guidance
{
    using Trimble.Ag.FarmModel.Spatial;

    public class Pattern
    {
        public string Name { get; set; }
    }

    public class ABLine : Pattern
    {
        public Point A { get; set; }
        public Point B { get; set; }
    }

    public class Curve : Pattern
    {
        public Line Points { get; set; }
    }

    public class PatternGroup
    {
        public List<Pattern> Patterns { get; } = new List<Pattern>();
    }

    public class Headland
    {
        public string Name { get; set; }
        public Line Points { get; set; }
    }
}

namespace Trimble.Ag.FarmModel.Extensions
{
    public static class FieldExtensions
    {
        // The card keeps no state for the flags, so every landmark of the field is answered.
        public static IEnumerable<Landmark> GetLandmarks(this Field field, bool includeAreas, bool includeDeleted)
        {
            return field.Landmarks;
        }
    }
}
