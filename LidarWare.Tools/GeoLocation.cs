/*
 * Holds a geographic point whose values other classes can only read: longitude and latitude in
 * degrees and altitude in metres, set by a constructor that takes longitude first.
 */
namespace LidarWare.Tools
{
    /// <summary>
    /// 地理位置：经度、纬度（度）和海拔（米）
    /// </summary>
    public class GeoLocation
    {
        public GeoLocation(float longitude, float latitude, float altitude)
        {
            Longitude = longitude;
            Latitude = latitude;
            Altitude = altitude;
        }

        public float Longitude { get; private set; }

        public float Latitude { get; private set; }

        public float Altitude { get; private set; }
    }
}
