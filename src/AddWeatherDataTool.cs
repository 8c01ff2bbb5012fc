/*
 * Plots weather stations on the map. On each list change from its editor window, the tool clears
 * its layer. It then converts every item's Lat and Lng through GPSToMars and Web Mercator and adds
 * two graphics at that point, a wind-direction marker and a text label, both carrying the item
 * under "data". The tool's lifecycle matches the polygon tool: Enable adds the layer and opens the
 * window, Disable closes both, and closing the window sets IsEnable to false.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ESRI.ArcGIS.Client;
using ESRI.ArcGIS.Client.Geometry;
using ESRI.ArcGIS.Client.Symbols;
using LidarWare.Tools;
using PMTAnalysLib;

namespace PMTAnalasysTool
{
    public class AddWeatherDataTool : Scan2DLiveTool
    {
        private AddWeatherDataToolWindow _wnd;
        private GraphicsLayer _layer;
        private string _displayName = "添加气象数据";
        private MarkerSymbol _symbol;
        /// <summary>
        /// _symbol draws the wind direction and _fontSymbol the label. Both templates come from
        /// GraphicSymbols.xaml.
        /// </summary>
        private MarkerSymbol _fontSymbol;

        public AddWeatherDataTool()
        {
            //字体标注
            var dict = Application.LoadComponent(new Uri("/PMTAnalasysTool;component/GraphicSymbols.xaml", UriKind.Relative)) as ResourceDictionary;
            _symbol = new MarkerSymbol();
            _symbol.ControlTemplate = dict["WindDirectionSymbol"] as ControlTemplate;
            _fontSymbol = new MarkerSymbol();
            _fontSymbol.ControlTemplate = dict["WeatherDataSymbol"] as ControlTemplate;

            _layer = new GraphicsLayer();
        }

        public override string DisplayName {
            get { return _displayName; }
        }

        public override ToolActiveMode ActiveMode
        {
            get { return ToolActiveMode.Check; }
        }


        protected override void Enable() {
            if (Map.Layers.SingleOrDefault(l => l == _layer) == null)
                Map.Layers.Add(_layer);

            // A window is created once while it stays open. _wnd_Closed resets the field, so the
            // next Enable makes a new one.
            if (_wnd == null) {
                _wnd = new AddWeatherDataToolWindow();
                _wnd.Topmost = true;
                _wnd.Owner = Application.Current.MainWindow;
                _wnd.Closed += _wnd_Closed;
                _wnd.WeatherDataListChanged += _wnd_WeatherDataListChanged;
                _wnd.Show();
            }
        }


        private void _wnd_WeatherDataListChanged(object sender, EventArgs e) {
            AddWeatherDataLayer();
        }

        /// <summary>
        /// Rebuilds from scratch and checks no values, so a row left at the default zero
        /// coordinates is still drawn. It reads _wnd's collection, so it must run while the window
        /// exists.
        /// </summary>
        public void AddWeatherDataLayer() {
            this._layer.Graphics.Clear();
            foreach (var weatherDataItem in this._wnd.WeatherDataItemsCollection)
            {
                double lat, lng;
                GPSToMars.Transform(weatherDataItem.Lat, weatherDataItem.Lng, out lat, out lng);
                // MapPoint takes longitude as X and latitude as Y.
                var pnt = new MapPoint(lng, lat);
                var wm = ESRI.ArcGIS.Client.Bing.Transform.GeographicToWebMercator(pnt);

                var graphic = new Graphic();
                graphic.Symbol = this._symbol;
                graphic.Attributes["data"] = weatherDataItem;
                graphic.Geometry = wm;
                this._layer.Graphics.Add(graphic);

                // A second graphic at the same point and with the same item puts the label symbol
                // over the direction marker's spot.
                var graphicFont = new Graphic();
                graphicFont.Symbol = this._fontSymbol;
                graphicFont.Attributes["data"] = weatherDataItem;
                graphicFont.Geometry = wm;
                this._layer.Graphics.Add(graphicFont);
            }
        }

        protected override void Disable()
        {
            if (_wnd != null)
                _wnd.Close();
            this._layer.Graphics.Clear();
            Map.Layers.Remove(_layer);
        }


        public override void Active() {
        }

        /// <summary>
        /// Releases the window and sets IsEnable to false, so the tool and any menu check bound to
        /// it match the closed window.
        /// </summary>
        void _wnd_Closed(object sender, EventArgs e) {
            _wnd.Closed -= _wnd_Closed;
            _wnd = null;
            IsEnable = false;
        }
    }
}
