// Stand-in for DotSpatial.Topology, with only the members the program calls (shapefiles are written/read through NetTopologySuite.IO.Esri.Shapefile).
using System.Collections.Generic;

namespace DotSpatial.Topology
{
    public enum FeatureType
    {
        Point,
        Line,
        Polygon
    }

    public class Coordinate
    {
        public double X;
        public double Y;
        public double Z;

        /// <summary>A 2D coordinate (Z is NaN).</summary>
        public Coordinate(double x, double y)
            : this(x, y, double.NaN)
        {
        }

        public Coordinate(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    public class CoordinateList : List<Coordinate>
    {
        /// <summary>Adds c; when allowRepeated is false, skips c if it repeats the last coordinate's X and Y.</summary>
        public void Add(Coordinate c, bool allowRepeated)
        {
            if (!allowRepeated && Count > 0 && this[Count - 1].X == c.X && this[Count - 1].Y == c.Y)
            {
                return;
            }
            Add(c);
        }
    }

    public abstract class Geometry
    {
        protected Geometry(IEnumerable<Coordinate> coordinates)
        {
            Coordinates = new List<Coordinate>(coordinates);
        }

        public IList<Coordinate> Coordinates { get; }
    }

    public class Point : Geometry
    {
        public Point(Coordinate c)
            : base(c == null ? new Coordinate[0] : new[] { c })
        {
        }
    }

    public class LineString : Geometry
    {
        public LineString(CoordinateList coordinates)
            : base(coordinates)
        {
        }
    }

    /// <summary>A polygon with a single shell ring.</summary>
    public class Polygon : Geometry
    {
        public Polygon(CoordinateList shell)
            : base(shell)
        {
        }
    }
}
