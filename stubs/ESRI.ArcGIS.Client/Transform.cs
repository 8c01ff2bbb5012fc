// Stand-in for the coordinate transform of the ArcGIS WPF map SDK (see Map.cs): the spherical
// (web) mercator formulas, done for real.
using System;
using ESRI.ArcGIS.Client.Geometry;

namespace ESRI.ArcGIS.Client.Bing
{
    public static class Transform
    {
        private const double EarthRadius = 6378137.0;

        public static MapPoint GeographicToWebMercator(MapPoint geographic)
        {
            double x = geographic.X * Math.PI / 180 * EarthRadius;
            double y = Math.Log(Math.Tan(Math.PI / 4 + geographic.Y * Math.PI / 360)) * EarthRadius;
            return new MapPoint(x, y) { Z = geographic.Z };
        }

        public static MapPoint WebMercatorToGeographic(MapPoint webMercator)
        {
            double lon = webMercator.X / EarthRadius * 180 / Math.PI;
            double lat = (2 * Math.Atan(Math.Exp(webMercator.Y / EarthRadius)) - Math.PI / 2) * 180 / Math.PI;
            return new MapPoint(lon, lat) { Z = webMercator.Z };
        }
    }
}
