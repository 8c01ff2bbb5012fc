// Stand-in for the lidar client (the host program that loads the tools), which is not rebuilt:
// its scan graph holds what the host sets, and a raw profile only the members the tools read.
using System;
using System.Collections.ObjectModel;
using LidarWare.Controls.WPF;
using LidarWare.Tools;

namespace LidarWare.LUCDUXClient
{
    public enum SectorDataGraphDisplayMode
    {
        Horizontal,
        Vertical
    }

    public class SectorDataGraph
    {
        private RawDataSet _rawDatas = new RawDataSet();

        public ScanInfo ScanInfo { get; set; }

        public RawDataSet RawDatas
        {
            get { return _rawDatas; }
            set { _rawDatas = value; }
        }

        /// <summary>
        /// The scan grid shown on the map: a value and a map position for each ray and bin.
        /// </summary>
        public GridDataSource DataSource { get; set; }

        public SectorDataGraphDisplayMode DisplayMode { get; set; }
    }

    public class ScanInfo
    {
        /// <summary>
        /// 扫描中心（WGS-84）
        /// </summary>
        public GeoLocation Location { get; set; }
    }

    public class RawDataSet
    {
        public ObservableCollection<LidarRawData> Collection { get; set; }
    }

    /// <summary>
    /// One ray of the scan: the two channels' photon counts per bin and the conditions of its
    /// acquisition.
    /// </summary>
    public class LidarRawData
    {
        public int[] A { get; set; }

        public int[] B { get; set; }

        public byte[] ABin { get; set; }

        public byte[] BBin { get; set; }

        // 距离分辨率（米）
        public double Resolution { get; set; }

        public int NumberOfPhoton { get; set; }

        public double Energy { get; set; }

        public GeoLocation Location { get; set; }

        public double Pitch { get; set; }

        public double Heading { get; set; }

        public double Temperature { get; set; }

        public double AtomPressure { get; set; }

        public double Humidity { get; set; }

        public DateTime AcquiredAt { get; set; }
    }
}
