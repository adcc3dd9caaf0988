// Stand-in for DotSpatial.Data, with only the members the program calls (shapefiles are written/read through NetTopologySuite.IO.Esri.Shapefile).
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using DotSpatial.Projections;
using DotSpatial.Topology;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Dbf;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using NetTopologySuite.IO.Esri.Shapefiles.Readers;
using NetTopologySuite.IO.Esri.Shapefiles.Writers;
using Nts = NetTopologySuite.Geometries;

namespace DotSpatial.Data
{
    public enum CoordinateType
    {
        Regular,
        Z
    }

    public interface IFeature
    {
        DataRow DataRow { get; }

        /// <summary>X is longitude, Y latitude; a polygon's shell ring.</summary>
        IList<Coordinate> Coordinates { get; }
    }

    public class Feature : IFeature
    {
        public Feature(Geometry geometry, DataRow dataRow)
        {
            Coordinates = geometry.Coordinates;
            DataRow = dataRow;
        }

        public DataRow DataRow { get; }

        public IList<Coordinate> Coordinates { get; }
    }

    public class FeatureSet
    {
        private static readonly string[] Extensions = { ".shp", ".shx", ".dbf", ".prj", ".cpg" };

        public FeatureSet(FeatureType featureType)
        {
            FeatureType = featureType;
            DataTable = new DataTable();
            Features = new List<IFeature>();
        }

        public FeatureType FeatureType { get; set; }

        public CoordinateType CoordinateType { get; set; }

        public ProjectionInfo Projection { get; set; }

        public DataTable DataTable { get; set; }

        public List<IFeature> Features { get; }

        /// <summary>Adds the geometry with a new (empty) row of DataTable.</summary>
        public IFeature AddFeature(Geometry geometry)
        {
            DataRow row = DataTable.NewRow();
            DataTable.Rows.Add(row);
            var feature = new Feature(geometry, row);
            Features.Add(feature);
            return feature;
        }

        /// <summary>Writes the .shp/.shx/.dbf (UTF-8) and .prj of this feature set.</summary>
        public void SaveAs(string fileName, bool overwrite)
        {
            if (!overwrite && File.Exists(Path.ChangeExtension(fileName, ".shp")))
            {
                throw new IOException("The file already exists: " + fileName);
            }
            foreach (string ext in Extensions)
            {
                File.Delete(Path.ChangeExtension(fileName, ext));
            }

            var fields = new List<DbfField>();
            foreach (DataColumn column in DataTable.Columns)
            {
                string name = column.ColumnName.Length > 10 ? column.ColumnName.Substring(0, 10) : column.ColumnName;
                if (column.DataType == typeof(double) || column.DataType == typeof(int))
                {
                    fields.Add(new DbfNumericDoubleField(name));
                }
                else
                {
                    int length = Features.Select(f => Encoding.UTF8.GetByteCount(AsText(f.DataRow[column]) ?? "")).DefaultIfEmpty(0).Max();
                    fields.Add(new DbfCharacterField(name, Math.Min(Math.Max(length, 1), 254)));
                }
            }

            bool z = CoordinateType == CoordinateType.Z;
            ShapeType shapeType = FeatureType == FeatureType.Point ? (z ? ShapeType.PointZM : ShapeType.Point)
                : FeatureType == FeatureType.Line ? (z ? ShapeType.PolyLineZM : ShapeType.PolyLine)
                : (z ? ShapeType.PolygonZM : ShapeType.Polygon);
            var options = new ShapefileWriterOptions(shapeType, fields.ToArray())
            {
                Encoding = new UTF8Encoding(false),
                Projection = Projection?.ToEsriString()
            };
            var factory = new Nts.GeometryFactory();
            using (ShapefileWriter writer = Shapefile.OpenWrite(fileName, options))
            {
                foreach (IFeature feature in Features)
                {
                    List<Nts.Coordinate> coords = feature.Coordinates
                        .Select(c => z ? new Nts.CoordinateZ(c.X, c.Y, double.IsNaN(c.Z) ? 0 : c.Z) : new Nts.Coordinate(c.X, c.Y))
                        .ToList();
                    if (FeatureType == FeatureType.Point)
                    {
                        writer.Geometry = factory.CreatePoint(coords[0]);
                    }
                    else if (FeatureType == FeatureType.Line)
                    {
                        writer.Geometry = factory.CreateLineString(coords.ToArray());
                    }
                    else
                    {
                        if (!coords[0].Equals2D(coords[coords.Count - 1]))
                        {
                            coords.Add(coords[0].Copy());
                        }
                        writer.Geometry = factory.CreatePolygon(coords.ToArray());
                    }

                    for (int i = 0; i < fields.Count; i++)
                    {
                        object value = feature.DataRow[i];
                        if (fields[i] is DbfNumericDoubleField number)
                        {
                            number.NumericValue = value is DBNull ? (double?)null : Convert.ToDouble(value, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            ((DbfCharacterField)fields[i]).StringValue = AsText(value);
                        }
                    }
                    writer.Write();
                }
            }
        }

        /// <summary>Reads a shapefile (dbf as UTF-8): numeric fields become double columns, the others string columns.</summary>
        public static FeatureSet Open(string fileName)
        {
            using (ShapefileReader reader = Shapefile.OpenRead(fileName, new ShapefileReaderOptions { Encoding = Encoding.UTF8 }))
            {
                string shapeType = reader.ShapeType.ToString();
                var fs = new FeatureSet(shapeType.Contains("Polygon") ? FeatureType.Polygon
                    : shapeType.Contains("Line") ? FeatureType.Line : FeatureType.Point);
                fs.CoordinateType = shapeType.Contains("Z") ? CoordinateType.Z : CoordinateType.Regular;
                if (!string.IsNullOrEmpty(reader.Projection))
                {
                    fs.Projection = new ProjectionInfo(reader.Projection);
                }
                foreach (DbfField field in reader.Fields)
                {
                    bool numeric = field.FieldType == DbfType.Numeric || field.FieldType == DbfType.Float;
                    fs.DataTable.Columns.Add(field.Name, numeric ? typeof(double) : typeof(string));
                }

                while (reader.Read(out bool deleted))
                {
                    if (deleted)
                    {
                        continue;
                    }
                    var coords = new CoordinateList();
                    if (reader.Geometry != null && !reader.Geometry.IsEmpty)
                    {
                        // Only the first part of a multipart shape is kept, and of a polygon only
                        // its outer ring; DotSpatial's own reader keeps every part and hole of the
                        // geometry.
                        Nts.Geometry part = reader.Geometry.GetGeometryN(0);
                        Nts.Geometry source = part is Nts.Polygon polygon ? polygon.ExteriorRing : part;
                        coords.AddRange(source.Coordinates.Select(c => new Coordinate(c.X, c.Y, c.Z)));
                    }
                    Geometry geometry = fs.FeatureType == FeatureType.Point ? new Point(coords.FirstOrDefault())
                        : fs.FeatureType == FeatureType.Line ? (Geometry)new LineString(coords) : new Polygon(coords);
                    IFeature feature = fs.AddFeature(geometry);
                    for (int i = 0; i < reader.Fields.Count; i++)
                    {
                        object value = reader.Fields[i].Value;
                        feature.DataRow[i] = value == null ? DBNull.Value
                            : fs.DataTable.Columns[i].DataType == typeof(double) ? Convert.ToDouble(value, CultureInfo.InvariantCulture)
                            : (object)AsText(value);
                    }
                }
                return fs;
            }
        }

        private static string AsText(object value)
        {
            return value == null || value is DBNull ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
