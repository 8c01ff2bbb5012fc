/*
 * Bindable description of one labelled polygon: order number, label text with font size and
 * colour, fill and border colours, border width, and vertex coordinates held as one string. Each
 * setter stores the value and raises PropertyChanged with the property's name only when the new
 * value differs. Bound views therefore see one event per real change.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using ESRI.ArcGIS.Client.Geometry;
using System.Windows;

namespace PMTAnalasysTool
{
    /// <summary>
    /// 多边形，自定义
    /// </summary>
    public class PolygonItem :INotifyPropertyChanged
    {
        //序号
        private int _index;
        /// <summary>
        /// The same guard is in every setter: assigning the current value raises no event.
        /// </summary>
        public int Index { get { return _index; } set { if(_index!=value) {_index=value;NotifyPropertyChanged("Index");}}}
        //当前背景多边形区域名称
        private string _polygonName;
        public string PolygonName { get { return _polygonName; } set { if(_polygonName !=value) {_polygonName=value;NotifyPropertyChanged("PolygonName");}}}
        //区域名称字体大小
        private int _fontSize;
        public int FontSize { get { return _fontSize; } set { if(_fontSize!=value) {_fontSize=value;NotifyPropertyChanged("FontSize");}}}
        //区域名称字体颜色
        private System.Windows.Media.Color _fontColor;
        /// <summary>
        /// Color is a struct compared across all its channels, so a change to alpha alone still
        /// notifies.
        /// </summary>
        public System.Windows.Media.Color FontColor { get { return _fontColor; } set { if(_fontColor!=value) {_fontColor=value;NotifyPropertyChanged("FontColor");}}}
        //多边形填充颜色
        private System.Windows.Media.Color _fillColor;
        public System.Windows.Media.Color FillColor { get { return _fillColor; } set { if(_fillColor!=value) {_fillColor=value;NotifyPropertyChanged("FillColor");}}}
        //线框颜色
        private System.Windows.Media.Color _borderColor;
        public System.Windows.Media.Color BorderColor { get { return _borderColor; } set { if(_borderColor!=value) {_borderColor=value;NotifyPropertyChanged("BorderColor");}}}
        //线框宽
        private int _borderWidth;
        public int BorderWidth { get { return _borderWidth; } set { if(_borderWidth!=value) {_borderWidth=value;NotifyPropertyChanged("BorderWidth");}}}
        //多边形顶点坐标点
        private string _coordinatePoints;
        /// <summary>
        /// The vertices are compared as text, so the same points written differently still count as
        /// a change.
        /// </summary>
        public string CoordinatePoints { get { return _coordinatePoints; } set { if(_coordinatePoints!=value) {_coordinatePoints=value;NotifyPropertyChanged("CoordinatePoints");}}}

        private void NotifyPropertyChanged(string name)
        {
            // PropertyChanged is null when nothing is subscribed, so it is checked before raising.
            if(null!=PropertyChanged)
                PropertyChanged(this,new PropertyChangedEventArgs(name));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
