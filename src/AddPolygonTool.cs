/*
 * Shows the user's target polygons on the map. The tool owns one graphics layer and one editor
 * window, and whenever the window reports a list change it clears the layer and rebuilds it from
 * the window's PolygonItemsCollection. Each item becomes a closed outline plus a marker at the
 * mean of its vertices, and the marker carries the item under "data". Enable adds the layer and
 * opens the window. Disable closes both, and closing the window by hand sets IsEnable to false.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ESRI.ArcGIS.Client;
using ESRI.ArcGIS.Client.Geometry;
using ESRI.ArcGIS.Client.Symbols;
using LidarWare.Tools;
using PMTAnalysLib;

namespace PMTAnalasysTool
{
    public class AddPolygonTool : Scan2DLiveTool
    {
        private AddPolygonToolWindow _wnd;
        private GraphicsLayer _layer;
        private string _displayName = "添加目标源";
        private MarkerSymbol _symbol;

        /// <summary>
        /// The marker's look comes from the PolygonSymbol template, and this one symbol instance is
        /// shared by every marker graphic.
        /// </summary>
        public AddPolygonTool()
        {
            //字体标注
            var dict = Application.LoadComponent(new Uri("/PMTAnalasysTool;component/GraphicSymbols.xaml", UriKind.Relative)) as ResourceDictionary;
            _symbol = new MarkerSymbol();
            _symbol.ControlTemplate = dict["PolygonSymbol"] as ControlTemplate;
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

            // A window is created only when none is open. _wnd_Closed clears the field, so the
            // next Enable builds a fresh one.
            if (_wnd == null) {
                _wnd = new AddPolygonToolWindow();
                _wnd.Topmost = true;
                _wnd.Owner = Application.Current.MainWindow;
                _wnd.Closed += _wnd_Closed;
                _wnd.TargetListChanged += _wnd_TargetListChanged;
                _wnd.Show();
            }
        }


        private void _wnd_TargetListChanged(object sender, EventArgs e) {
            AddTargetLayer();
        }

        /// <summary>
        /// Reads _wnd's collection, so it must run while the window exists. The layer is emptied
        /// first so that deleted or edited rows leave no stale graphics.
        /// </summary>
        public void AddTargetLayer() {
            this._layer.Graphics.Clear();
            foreach (var polygonItem in this._wnd.PolygonItemsCollection)
            {
                var graphicLine = new Graphic();
                graphicLine.Symbol = new SimpleLineSymbol(polygonItem.BorderColor, polygonItem.BorderWidth);
                var geo = new Polyline();
                graphicLine.Geometry = geo;

                var graphic = new Graphic();
                graphic.Symbol = this._symbol;
                graphic.Attributes["data"] = polygonItem;
                // Points are split on spaces (extra spaces ignored) and each pair is "lat,lng"; a
                // pair without a comma or with a non-number leaves its point empty, and that
                // polygon is not drawn while the others still are.
                var strs = polygonItem.CoordinatePoints.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // newPnts has one extra slot to close the outline: for three pairs it holds four
                // points, and the last repeats the first.
                var newPnts = new MapPoint[strs.Length + 1];
                var pnts = new MapPoint[strs.Length];
                for (var i = 0; i < strs.Length; i++) {
                    var latLngStrs = strs[i].Split(',');
                    double lat, lng, srcLat, srcLng;
                    if (latLngStrs.Length < 2 || !double.TryParse(latLngStrs[0], out srcLat) || !double.TryParse(latLngStrs[1], out srcLng))
                        continue;
                    // Coordinates go through GPSToMars before the Web Mercator projection.
                    // MapPoint takes longitude as X and latitude as Y.
                    GPSToMars.Transform(srcLat, srcLng, out lat, out lng);
                    var pnt = new MapPoint(lng, lat);
                    var wm = ESRI.ArcGIS.Client.Bing.Transform.GeographicToWebMercator(pnt);
                    pnts[i] = wm;
                    newPnts[i] = wm;
                }
                // This check must come before the closing point and the averaging, since Average
                // throws on no points and a null vertex breaks both.
                if (strs.Length == 0 || pnts.Contains(null))
                    continue;
                newPnts[strs.Length] = newPnts[0];
                // This is the plain vertex mean, not the area centroid: for (0,0), (2,0) and (2,2)
                // it lands at (4/3, 2/3).
                graphic.Geometry = new MapPoint(pnts.Average(m => m.X), pnts.Average(m => m.Y));
                geo.Paths.Add(new PointCollection(newPnts));

                this._layer.Graphics.Add(graphic);
                this._layer.Graphics.Add(graphicLine);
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
        /// Unsubscribes and drops the window. Setting IsEnable to false keeps the tool and its
        /// bound menu check in line with the closed window.
        /// </summary>
        void _wnd_Closed(object sender, EventArgs e) {
            _wnd.Closed -= _wnd_Closed;
            _wnd = null;
            IsEnable = false;
        }
    }
}
