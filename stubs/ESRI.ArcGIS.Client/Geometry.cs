// Stand-in for the geometry types of the ArcGIS WPF map SDK (see Map.cs).
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ESRI.ArcGIS.Client.Geometry
{
    /// <summary>
    /// Geometry is empty here, while the ArcGIS class carries a spatial reference and an extent.
    /// </summary>
    public abstract class Geometry
    {
    }

    public class MapPoint : Geometry
    {
        public MapPoint()
        {
        }

        public MapPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }
    }

    public class PointCollection : ObservableCollection<MapPoint>
    {
        public PointCollection()
        {
        }

        public PointCollection(IEnumerable<MapPoint> points) : base(points)
        {
        }
    }

    public class Polyline : Geometry
    {
        private readonly ObservableCollection<PointCollection> _paths = new ObservableCollection<PointCollection>();

        public ObservableCollection<PointCollection> Paths
        {
            get { return _paths; }
        }
    }

    public class Envelope : Geometry
    {
        public Envelope(double x1, double y1, double x2, double y2)
        {
            XMin = System.Math.Min(x1, x2);
            YMin = System.Math.Min(y1, y2);
            XMax = System.Math.Max(x1, x2);
            YMax = System.Math.Max(y1, y2);
        }

        public double XMin { get; set; }

        public double YMin { get; set; }

        public double XMax { get; set; }

        public double YMax { get; set; }
    }
}
