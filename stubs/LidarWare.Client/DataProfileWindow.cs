// Part of the stand-in for the lidar client (see SectorDataGraph.cs): the profile window in its
// plainest working form, the picked position and ray as text and the curve as a list of points.
using System.Windows;
using System.Windows.Controls;
using LidarWare.LUCDUXClient;

namespace LidarWare.Controls.WPF
{
    public class DataProfileWindow : Window
    {
        private readonly TextBlock _text = new TextBlock { Margin = new Thickness(4) };
        private readonly ListBox _list = new ListBox { Height = 300 };
        private Point _dataPosition;
        private LidarRawData _rawDataInfo;
        private Point[] _detailData;

        public DataProfileWindow()
        {
            Title = "廓线";
            Width = 320;
            SizeToContent = SizeToContent.Height;
            var panel = new StackPanel();
            panel.Children.Add(_text);
            panel.Children.Add(_list);
            Content = panel;
        }

        // 拾取点：(距离, 数值)
        public Point DataPosition
        {
            get { return _dataPosition; }
            set { _dataPosition = value; ShowInfo(); }
        }

        public LidarRawData RawDataInfo
        {
            get { return _rawDataInfo; }
            set { _rawDataInfo = value; ShowInfo(); }
        }

        // 廓线：(距离, 数值)
        public Point[] DetailData
        {
            get { return _detailData; }
            set { _detailData = value; _list.ItemsSource = value; }
        }

        private void ShowInfo()
        {
            _text.Text = string.Format("距离 {0:F1} 数值 {1:G4}", _dataPosition.X, _dataPosition.Y)
                         + (_rawDataInfo == null ? "" : string.Format("\n{0} 方位 {1} 俯仰 {2}",
                             _rawDataInfo.AcquiredAt, _rawDataInfo.Heading, _rawDataInfo.Pitch));
        }
    }
}
