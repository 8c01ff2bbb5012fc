/*
 * Builds a WPF window around a Map whose context menu carries four tools, fed by a synthetic
 * sector scan. For each ray and bin, CreateScan fills a constant extinction value and a map
 * position in web-mercator metres. It also packs the two channels' photon counts as bytes. Main
 * then sizes the map extent from those positions. The builder singleton gets Map and Graph before
 * Build is called with the tools.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using ESRI.ArcGIS.Client;
using ESRI.ArcGIS.Client.Geometry;
using LidarWare.Controls.WPF;
using LidarWare.LUCDUXClient;
using LidarWare.Tools;
using PMTAnalasysTool;
using Transform = ESRI.ArcGIS.Client.Bing.Transform;

namespace ToolHost
{
    /// <summary>
    /// Does the host client's part: a map over one small scan, and the tools in its context menu.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var app = new Application();
            var graph = CreateScan();

            // 地图范围：扫描网格外加边距
            double xMin = double.MaxValue, yMin = double.MaxValue, xMax = double.MinValue, yMax = double.MinValue;
            // Positions are in web-mercator metres, so the 500 margin added below is in those
            // units rather than ground metres.
            foreach (var p in graph.DataSource.Positions)
            {
                xMin = Math.Min(xMin, p.X); yMin = Math.Min(yMin, p.Y);
                xMax = Math.Max(xMax, p.X); yMax = Math.Max(yMax, p.Y);
            }
            var map = new Map { Extent = new Envelope(xMin - 500, yMin - 500, xMax + 500, yMax + 500) };

            ContextMenuToolBuilder.Instance.Map = map;
            ContextMenuToolBuilder.Instance.Graph = graph;
            map.ContextMenu = ContextMenuToolBuilder.Instance.Build(null, new AddPolygonTool(), new AddWeatherDataTool(),
                                                                     new PickingDataTool(), new VerticalScanGraphTool());

            app.Run(new Window { Title = "ToolHost", Width = 800, Height = 600, Content = map });
        }

        /// <summary>
        /// Stands in for the lidar device: a horizontal sector scan whose rays each see one
        /// aerosol extinction, with the map position of every bin around the GCJ-02 scan centre.
        /// </summary>
        private static SectorDataGraph CreateScan()
        {
            const int rays = 9, bins = 40;
            const double resolution = 30, pitch = 5;
            // The raw records keep this WGS-84 location, while the bin positions are laid out
            // around its GCJ-02 shift.
            var location = new GeoLocation(116.3975f, 39.9087f, 50f);
            var centre = GPSToMars.ToMars(location);
            var c = Transform.GeographicToWebMercator(new MapPoint(centre.Longitude, centre.Latitude));
            // web mercator metres per ground metre at this latitude
            var scale = 1 / Math.Cos(centre.Latitude * Math.PI / 180);

            var data = new double[rays, bins];
            var positions = new Point[rays, bins];
            var raws = new ObservableCollection<LidarRawData>();
            for (var i = 0; i < rays; i++)
            {
                // Rays fan from 30° to 110° in 10° steps. Extinction rises 20% per ray; for
                // example, ray 4 gets 0.0002·1.8 = 0.00036 per metre.
                double heading = 30 + 10 * i, ext = 0.0002 * (1 + 0.2 * i);
                var a = new int[bins];
                var b = new int[bins];
                for (var j = 0; j < bins; j++)
                {
                    var r = (j + 1) * resolution;
                    // Counts follow C·exp(−2σr)/r², and B is A/10, so (A+B)·r² is proportional to
                    // exp(−2σr) and −½ of its log slope gives back ext. For ray 0, bin 0, r = 30
                    // gives 1e12·e^−0.012/900 ≈ 1.098e9, which is within int range.
                    a[j] = (int)(1e12 * Math.Exp(-2 * ext * r) / (r * r));
                    b[j] = a[j] / 10;
                    data[i, j] = ext;
                    // Slant range is projected to the ground with the cosine of the pitch, then
                    // multiplied by scale to become web-mercator distance.
                    var ground = r * Math.Cos(pitch * Math.PI / 180) * scale;
                    // Heading is measured from north: sine drives the east (X) offset and cosine
                    // the north (Y) offset.
                    positions[i, j] = new Point(c.X + ground * Math.Sin(heading * Math.PI / 180),
                                                c.Y + ground * Math.Cos(heading * Math.PI / 180));
                }
                // Only ABin and BBin are filled, not A and B. Each ray is stamped one second after
                // the previous one.
                raws.Add(new LidarRawData
                {
                    Heading = heading, Pitch = pitch, Resolution = resolution,
                    ABin = ToBytes(a), BBin = ToBytes(b), NumberOfPhoton = 1000, Energy = 10,
                    Location = location, Temperature = 20, AtomPressure = 1013, Humidity = 50,
                    AcquiredAt = DateTime.Now.AddSeconds(i)
                });
            }

            return new SectorDataGraph
            {
                ScanInfo = new ScanInfo { Location = location },
                RawDatas = new RawDataSet { Collection = raws },
                DataSource = new GridDataSource(data, positions),
                DisplayMode = SectorDataGraphDisplayMode.Horizontal
            };
        }

        private static byte[] ToBytes(int[] values)
        {
            var bytes = new byte[values.Length * 4];
            // BlockCopy counts in bytes, four per int, and copies in machine byte order. On
            // little-endian machines this is the layout ToInt32Array reads back.
            Buffer.BlockCopy(values, 0, bytes, 0, bytes.Length);
            return bytes;
        }
    }
}
