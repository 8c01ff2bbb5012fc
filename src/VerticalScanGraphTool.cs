/*
 * Switchable tool whose Enable and Disable do nothing, so toggling it only changes IsEnable and
 * raises the base class notification. Also holds a bindable record for one weather station with
 * name, latitude, longitude, wind direction, wind speed and label colour. Its setters raise
 * PropertyChanged only when the value actually changes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using ESRI.ArcGIS.Client;
using ESRI.ArcGIS.Client.Geometry;
using ESRI.ArcGIS.Client.Symbols;
using LidarWare.Tools;



namespace PMTAnalasysTool
{
    public class VerticalScanGraphTool : Scan2DLiveTool
    {
        private string _displayName = "显示切面扫描";
        public override string DisplayName
        {
            get
            {
                return _displayName;
            }
        }

        public override ToolActiveMode ActiveMode
        {
            get
            {
                // Reports Check, where the picking tool reports MutexCheck; the meaning of each
                // mode rests with the code that reads ActiveMode.
                return ToolActiveMode.Check;
            }
        }


        protected override void Enable()
        {
        }

        protected override void Disable()
        {
        }

        public override void Active()
        {
            throw new NotImplementedException();
        }
    }

    public class WeatherDataItem : INotifyPropertyChanged
    {
        //序号
        private int _index;
        public int Index { get { return _index; } set { if(_index!=value) {_index=value;NotifyPropertyChanged("Index");}}}
        //站点名称
        private string _siteName;
        public string SiteName { get { return _siteName; } set { if(_siteName!=value) {_siteName=value;NotifyPropertyChanged("SiteName");}}}
        //站点纬度
        private float _lat;
        /// <summary>
        /// Floats compare with !=, so NaN never equals itself and assigning it raises
        /// PropertyChanged every time; 0.0 and -0.0 count as equal.
        /// </summary>
        public float Lat { get { return _lat; } set { if(_lat!=value) {_lat=value;NotifyPropertyChanged("Lat");}}}
        //站点经度
        private float _lng;
        public float Lng { get { return _lng; } set { if(_lng!=value) {_lng=value;NotifyPropertyChanged("Lng");}}}
        //站点风向
        private float _windDirection;
        /// <summary>
        /// Stored exactly as given, with no wrapping into 0 to 360.
        /// </summary>
        public float WindDirection { get { return _windDirection; } set { if(_windDirection!=value) {_windDirection=value;NotifyPropertyChanged("WindDirection");}}}
        //站点风速
        private float _windSpeed;
        public float WindSpeed { get { return _windSpeed; } set { if(_windSpeed!=value) {_windSpeed=value;NotifyPropertyChanged("WindSpeed");}}}
        //站点字体颜色
        private System.Windows.Media.Color _fontColor;
        public System.Windows.Media.Color FontColor { get { return _fontColor; } set { if(_fontColor!=value) {_fontColor=value;NotifyPropertyChanged("FontColor");}}}

        /// <summary>
        /// PropertyChanged is null when no handler is attached, so it is checked before raising.
        /// </summary>
        private void NotifyPropertyChanged(string name)
        {
            if(null!=PropertyChanged)
                PropertyChanged(this,new PropertyChangedEventArgs(name));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
