// Part of the stand-in for the lidar client (see SectorDataGraph.cs): the scan grid and the real
// search for the grid cell under a map point.
using System.Windows;

namespace LidarWare.Controls.WPF
{
    public class GridDataSource
    {
        /// <param name="data">the value of each ray and bin, [ray, bin]</param>
        /// <param name="positions">the map position of each value, [ray, bin]</param>
        public GridDataSource(double[,] data, Point[,] positions)
        {
            Data = data;
            Positions = positions;
        }

        public double[,] Data { get; private set; }

        public Point[,] Positions { get; private set; }

        // 射线数
        public int Width
        {
            get { return Data.GetLength(0); }
        }

        // 每条射线的距离库数
        public int Height
        {
            get { return Data.GetLength(1); }
        }
    }

    public class ContainnedRect
    {
        // 射线序号
        public int X { get; set; }

        // 距离库序号
        public int Y { get; set; }

        public double PickedData { get; set; }
    }

    public static class GeometryHelper
    {
        /// <summary>
        /// The cell between positions i..i+1 and j..j+1 that holds the point, carrying the value
        /// at (i, j); null outside the grid.
        /// </summary>
        public static ContainnedRect GetContainnedRect(GridDataSource source, Point point)
        {
            if (source == null)
                return null;
            var p = source.Positions;
            for (var i = 0; i < source.Width - 1; i++)
            {
                for (var j = 0; j < source.Height - 1; j++)
                {
                    if (Contains(new[] { p[i, j], p[i + 1, j], p[i + 1, j + 1], p[i, j + 1] }, point))
                        return new ContainnedRect { X = i, Y = j, PickedData = source.Data[i, j] };
                }
            }
            return null;
        }

        // Crossing test: a ray from the point crosses the outline an odd number of times inside.
        private static bool Contains(Point[] corners, Point point)
        {
            var inside = false;
            for (int k = 0, l = corners.Length - 1; k < corners.Length; l = k++)
            {
                if ((corners[k].Y > point.Y) != (corners[l].Y > point.Y)
                    && point.X < (corners[l].X - corners[k].X) * (point.Y - corners[k].Y) / (corners[l].Y - corners[k].Y) + corners[k].X)
                    inside = !inside;
            }
            return inside;
        }
    }
}
