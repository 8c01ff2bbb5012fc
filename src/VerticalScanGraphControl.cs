/*
 * Templated control whose look comes from a default style keyed to its own type; it exposes
 * DataGraph read-only.
 */
using System.Windows;
using System.Windows.Controls;
using LidarWare.LUCDUXClient;


namespace PMTAnalasysTool
{
    public class VerticalScanGraphControl : Control
    {
        static VerticalScanGraphControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VerticalScanGraphControl),
                new FrameworkPropertyMetadata(typeof(VerticalScanGraphControl)));
        }

        private SectorDataGraph _dataGraph = null;
        public SectorDataGraph DataGraph
        {
            get { return _dataGraph; }
        }
    }
}
