/*
 * Computes the haversine distance in kilometres on a sphere of mean radius 6371 km, after
 * converting GeoLocation's float degrees to radians.
 */
using System;

namespace LidarWare.Tools
{
    public static class GeoHelper
    {
        // 地球平均半径（千米）
        private const double EarthRadius = 6371.0;

        /// <summary>
        /// Great-circle (haversine) distance between two locations, in kilometres.
        /// </summary>
        public static double GetDistance(GeoLocation from, GeoLocation to)
        {
            double lat1 = from.Latitude * Math.PI / 180, lat2 = to.Latitude * Math.PI / 180;
            double dLat = lat2 - lat1;
            double dLon = (to.Longitude - from.Longitude) * Math.PI / 180;
            double h = Math.Sin(dLat / 2) * Math.Sin(dLat / 2)
                       + Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            // Clamping √h to 1 keeps Asin defined when rounding pushes h slightly above 1 for
            // near-antipodal points.
            return 2 * EarthRadius * Math.Asin(Math.Min(1, Math.Sqrt(h)));
        }
    }
}
