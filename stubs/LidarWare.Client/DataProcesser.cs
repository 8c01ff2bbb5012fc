// Part of the stand-in for the lidar client (see SectorDataGraph.cs): the inversion the picking
// tool calls. No served package does it, so this plain stand-in still computes from its input:
// the range-corrected signal X = (A + B)·r², r = (i + 1)·resolution; ExtAerosol by the slope
// method −½·d(ln X)/dr; PM10 and PM2.5 as ExtAerosol times one fixed factor each.
using System;

namespace LidarWare.LUCDUXClient
{
    public enum ExtMethod
    {
        Default
    }

    public enum PMMethod
    {
        NDM3_85
    }

    public class AlgrithmParams
    {
        private static readonly AlgrithmParams _default = new AlgrithmParams();

        public static AlgrithmParams Default
        {
            get { return _default; }
        }
    }
}

namespace DSP
{
    public class ProcessResult
    {
        public double[] ExtAerosol { get; private set; }

        public double[] PM10 { get; private set; }

        public double[] PM2Dot5 { get; private set; }

        public static ProcessResult Create(int count)
        {
            return new ProcessResult { ExtAerosol = new double[count], PM10 = new double[count], PM2Dot5 = new double[count] };
        }
    }

    public static class DataProcesser
    {
        // µg/m³ for an extinction of 1/m (a mass extinction efficiency of 4 and 6.7 m²/g)
        public const double PM10Factor = 250000;
        public const double PM2Dot5Factor = 150000;

        /// <summary>
        /// Fills result from the two channels; the methods, the conditions of the acquisition and
        /// option are taken but not used by this stand-in. A bin whose slope cannot be taken gets 0.
        /// </summary>
        public static void C0(LidarWare.LUCDUXClient.ExtMethod extMethod, LidarWare.LUCDUXClient.PMMethod pmMethod,
                              int[] a, int[] b, double resolution, int numberOfPhoton, double energy, double altitude,
                              double pitch, double temperature, double atomPressure, double humidity,
                              LidarWare.LUCDUXClient.AlgrithmParams algrithmParams, ref ProcessResult result, bool option)
        {
            var n = Math.Min(Math.Min(a.Length, b.Length), result.ExtAerosol.Length);
            var lnX = new double[n];
            for (var i = 0; i < n; i++)
            {
                var r = (i + 1) * resolution;
                var x = ((double)a[i] + b[i]) * r * r;
                lnX[i] = x > 0 ? Math.Log(x) : double.NaN;
            }
            for (var i = 0; i < n; i++)
            {
                int lo = Math.Max(i - 1, 0), hi = Math.Min(i + 1, n - 1);
                var ext = hi > lo && resolution > 0 ? -0.5 * (lnX[hi] - lnX[lo]) / ((hi - lo) * resolution) : 0;
                if (double.IsNaN(ext))
                    ext = 0;
                result.ExtAerosol[i] = ext;
                result.PM10[i] = ext * PM10Factor;
                result.PM2Dot5[i] = ext * PM2Dot5Factor;
            }
        }
    }
}
