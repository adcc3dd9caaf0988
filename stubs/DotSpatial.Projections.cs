// Stand-in for DotSpatial.Projections, with only the members the program calls (shapefiles are written/read through NetTopologySuite.IO.Esri.Shapefile).
namespace DotSpatial.Projections
{
    /// <summary>A coordinate system held as its ESRI WKT (the .prj content).</summary>
    public class ProjectionInfo
    {
        private readonly string _esriString;

        public ProjectionInfo(string esriString)
        {
            _esriString = esriString;
        }

        public string ToEsriString()
        {
            return _esriString;
        }
    }

    public static class KnownCoordinateSystems
    {
        public static class Geographic
        {
            public static class World
            {
                public static ProjectionInfo WGS1984
                {
                    get
                    {
                        return new ProjectionInfo("GEOGCS[\"GCS_WGS_1984\",DATUM[\"D_WGS_1984\",SPHEROID[\"WGS_1984\",6378137.0,298.257223563]],"
                            + "PRIMEM[\"Greenwich\",0.0],UNIT[\"Degree\",0.0174532925199433]]");
                    }
                }
            }
        }
    }
}
