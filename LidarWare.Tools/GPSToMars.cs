/*
 * Converts WGS-84 coordinates to GCJ-02 and holds no state, so calls may come in any order.
 * Transform first tests the point against a latitude/longitude rectangle. Inside it, two
 * trigonometric polynomials are evaluated on the offset from (105°E, 35°N), and their results are
 * treated as ground distances. Those distances are turned into degrees with the ellipsoid's
 * curvature radii at the point's latitude. ToMars wraps Transform for GeoLocation and narrows the
 * result to float.
 */
using System;

namespace LidarWare.Tools
{
    /// <summary>
    /// WGS-84 to GCJ-02 (the offset coordinates of maps in China), by the public offset formula;
    /// points outside China are returned unchanged.
    /// </summary>
    public static class GPSToMars
    {
        // Krasovsky 1940 ellipsoid: semi-major axis and first eccentricity squared
        private const double A = 6378245.0;
        private const double EE = 0.00669342162296594323;

        public static void Transform(double wgLat, double wgLon, out double mgLat, out double mgLon)
        {
            // Outside the rectangle both outputs are set to the inputs exactly, so Transform is
            // the identity there.
            if (OutOfChina(wgLat, wgLon))
            {
                mgLat = wgLat;
                mgLon = wgLon;
                return;
            }
            // Both polynomials take x as longitude minus 105 and y as latitude minus 35, and the x
            // argument comes first. Swapping the arguments gives a different shift.
            double dLat = TransformLat(wgLon - 105.0, wgLat - 35.0);
            double dLon = TransformLon(wgLon - 105.0, wgLat - 35.0);
            double radLat = wgLat / 180.0 * Math.PI;
            // magic is 1 − e²·sin²φ. A(1−e²)/magic^1.5 is the meridian radius of curvature and
            // A/√magic the prime-vertical radius. The next two lines therefore divide by the
            // length of one degree of latitude, and by one degree of longitude scaled by cos φ.
            double magic = 1 - EE * Math.Sin(radLat) * Math.Sin(radLat);
            double sqrtMagic = Math.Sqrt(magic);
            dLat = (dLat * 180.0) / ((A * (1 - EE)) / (magic * sqrtMagic) * Math.PI);
            dLon = (dLon * 180.0) / (A / sqrtMagic * Math.Cos(radLat) * Math.PI);
            mgLat = wgLat + dLat;
            mgLon = wgLon + dLon;
        }

        /// <summary>
        /// The location moved to GCJ-02; the altitude is kept.
        /// </summary>
        public static GeoLocation ToMars(GeoLocation location)
        {
            double lat, lng;
            Transform(location.Latitude, location.Longitude, out lat, out lng);
            // GeoLocation's constructor takes longitude first, so lng goes before lat. The cast to
            // float keeps roughly a metre of precision at these magnitudes.
            return new GeoLocation((float)lng, (float)lat, location.Altitude);
        }

        private static bool OutOfChina(double lat, double lon)
        {
            // Bounds are in degrees; a point lying exactly on an edge counts as inside.
            return lon < 72.004 || lon > 137.8347 || lat < 0.8293 || lat > 55.8271;
        }

        private static double TransformLat(double x, double y)
        {
            // The √|x| term keeps the result defined for points west of 105°E, where x is
            // negative.
            double ret = -100.0 + 2.0 * x + 3.0 * y + 0.2 * y * y + 0.1 * x * y + 0.2 * Math.Sqrt(Math.Abs(x));
            ret += (20.0 * Math.Sin(6.0 * x * Math.PI) + 20.0 * Math.Sin(2.0 * x * Math.PI)) * 2.0 / 3.0;
            ret += (20.0 * Math.Sin(y * Math.PI) + 40.0 * Math.Sin(y / 3.0 * Math.PI)) * 2.0 / 3.0;
            ret += (160.0 * Math.Sin(y / 12.0 * Math.PI) + 320 * Math.Sin(y * Math.PI / 30.0)) * 2.0 / 3.0;
            return ret;
        }

        private static double TransformLon(double x, double y)
        {
            double ret = 300.0 + x + 2.0 * y + 0.1 * x * x + 0.1 * x * y + 0.1 * Math.Sqrt(Math.Abs(x));
            ret += (20.0 * Math.Sin(6.0 * x * Math.PI) + 20.0 * Math.Sin(2.0 * x * Math.PI)) * 2.0 / 3.0;
            ret += (20.0 * Math.Sin(x * Math.PI) + 40.0 * Math.Sin(x / 3.0 * Math.PI)) * 2.0 / 3.0;
            ret += (150.0 * Math.Sin(x / 12.0 * Math.PI) + 300.0 * Math.Sin(x / 30.0 * Math.PI)) * 2.0 / 3.0;
            return ret;
        }
    }
}
