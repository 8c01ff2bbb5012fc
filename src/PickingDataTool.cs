/*
 * Map tool that, while switched on, follows the mouse over the map and reads out the lidar sample
 * under the cursor. Enable adds a reused graphics layer, hooks MouseMove, swaps in a precision
 * cursor and opens a profile window. Disable undoes those steps and closes the window, and closing
 * the window by hand switches the tool off. Each mouse move finds the cell of Graph.DataSource
 * under the point, then decodes and processes that record's raw channels. It fills the tip
 * graphic's attributes, redraws the line from the station to the cursor, and sends the matching
 * range profile to the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ESRI.ArcGIS.Client;
using ESRI.ArcGIS.Client.Geometry;
using ESRI.ArcGIS.Client.Symbols;
using LidarWare.Controls.WPF;
using LidarWare.LUCDUXClient;
using LidarWare.Tools;
using Bing = ESRI.ArcGIS.Client.Bing;

namespace PMTAnalasysTool
{
    public class PickingDataTool : Scan2DLiveTool
    {
        /// <summary>
        /// Holds _line and _tip. It is built on the first Enable and afterwards only added to and
        /// removed from the map.
        /// </summary>
        private GraphicsLayer _layer;
        private Graphic _tip;
        private Graphic _line;

        /// <summary>
        /// _curOld keeps the cursor the map had before Enable so that Disable can put it back.
        /// </summary>
        private Cursor _cur;
        private Cursor _curOld;

        private string _displayName = "拾取数据";
        private DataProfileWindow _wnd;

        public PickingDataTool()
        {
            //初始化图形
            var resourceDictionary = (ResourceDictionary)Application.LoadComponent(
                new Uri("/PMTAnalasysTool;component/GraphicSymbols.xaml", UriKind.Relative));
            // Marker drawn from the PickingDataTip template. Each mouse move fills its Attributes
            // and moves it to the cursor.
            MarkerSymbol symbol = new MarkerSymbol()
            {
                ControlTemplate = resourceDictionary["PickingDataTip"] as ControlTemplate
            };
            _tip = new Graphic();
            _tip.Symbol = symbol;

            _line = new Graphic();
            _line.Symbol = new SimpleLineSymbol(Colors.White, 1) {Style = SimpleLineSymbol.LineStyle.Solid};
            // The two points are created here so that each mouse move can overwrite point 0 with
            // the cursor and point 1 with the station in place.
            _line.Geometry = new Polyline();
            ((Polyline) _line.Geometry).Paths.Add(new ESRI.ArcGIS.Client.Geometry.PointCollection());
            ((Polyline) _line.Geometry).Paths[0].Add(new MapPoint());
            ((Polyline) _line.Geometry).Paths[0].Add(new MapPoint());

            // Loaded once from the application's base directory and reused on every Enable.
            string curFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrecisionSelect.cur");
            _cur = new Cursor(curFile);
        }

        public override string DisplayName
        {
            get { return _displayName; }
        }

        public override ToolActiveMode ActiveMode
        {
            get { return ToolActiveMode.MutexCheck; }
        }

        protected override void Enable()
        {
            if (_layer == null)
            {
                _layer = new GraphicsLayer();
                _layer.Graphics.Add(_line);
                _layer.Graphics.Add(_tip);
            }
            Map.Layers.Add(_layer);
            Map.MouseMove += _map_MouseMovePickingData;
            // The current cursor has to be saved before it is replaced, because Disable restores
            // exactly this value.
            _curOld = Map.Cursor;
            Map.Cursor = _cur;

            // A new window is made on each Enable. Its Closed handler turns the tool off, so
            // closing it by hand runs Disable.
            _wnd = new DataProfileWindow();
            _wnd.Owner = Application.Current.MainWindow;
            _wnd.Topmost = true;
            _wnd.Closed += _wnd_Closed;
            _wnd.Show();
        }

        void _wnd_Closed(object sender, EventArgs e)
        {
            // Goes through the base setter, which calls Disable only if the tool is still on.
            IsEnable = false;
        }

        protected override void Disable()
        {
            // Closed is unhooked before Close so the tool's own Close does not run _wnd_Closed.
            // _wnd is cleared so the next Enable starts a fresh window.
            Map.MouseMove -= _map_MouseMovePickingData;
            Map.Layers.Remove(_layer);
            Map.Cursor = _curOld;
            _wnd.Closed -= _wnd_Closed;
            _wnd.Close();
            _wnd = null;
        }

        void _map_MouseMovePickingData(object sender, MouseEventArgs e)
        {
            // Without scan info or at least one raw record the move is ignored, and the tip keeps
            // its last state.
            if (Graph.ScanInfo == null)
                return;
            if (Graph.RawDatas.Collection == null || Graph.RawDatas.Collection.Count==0)
                return;
            MapPoint ptMouse = Map.ScreenToMap(e.GetPosition(Map));

            // Null means the point is outside the data. Otherwise X indexes the record in
            // RawDatas.Collection and Y the range bin in the processed arrays below.
            var data = GeometryHelper.GetContainnedRect(Graph.DataSource, new Point(ptMouse.X, ptMouse.Y));
            if (data == null)
            {
                // Clearing the geometry hides the tip; the line and the window keep their last
                // values.
                _tip.Geometry = null;
                return;
            }

            //显示测点路线
            var raw = Graph.RawDatas.Collection[data.X];
            // The station location is the origin for the distance. After projection to Web
            // Mercator it is also the far end of the line.
            var glCenter = GPSToMars.ToMars(Graph.ScanInfo.Location);
            MapPoint ptCenter = new MapPoint(glCenter.Longitude, glCenter.Latitude);
            ptCenter = Bing.Transform.GeographicToWebMercator(ptCenter);
            // The mouse point is in the map's Web Mercator units, so it is turned back into
            // longitude and latitude to measure ground distance.
            MapPoint ptGeographic = Bing.Transform.WebMercatorToGeographic(ptMouse);
            GeoLocation glMouse = new GeoLocation((float)ptGeographic.X, (float)ptGeographic.Y, (float)ptGeographic.Z);
            // GetDistance gives kilometres; times 1000 gives the metres that the height, the tip
            // and the profile X axis use.
            double distanceMouse = GeoHelper.GetDistance(glMouse, glCenter) * 1000;

            // Height above the station from distance and pitch in degrees: at 1000 m and 45° the
            // tangent is 1, giving 1000 m; at pitch 0 the height is 0.
            double height = distanceMouse * Math.Tan(raw.Pitch * Math.PI / 180);

            //反演数据
            if (raw.A == null)
                raw.A = raw.ABin.ToInt32Array();
            if (raw.B == null)
                raw.B = raw.BBin.ToInt32Array();
            // pr is sized to the channel length and filled by C0 through ref. The data.Y lookups
            // below index its arrays. A record without Location passes altitude 0.
            DSP.ProcessResult pr = DSP.ProcessResult.Create(raw.A.Length);
            DSP.DataProcesser.C0(ExtMethod.Default, PMMethod.NDM3_85, raw.A, raw.B, raw.Resolution
                                 , raw.NumberOfPhoton, raw.Energy, raw.Location == null ? 0 : raw.Location.Altitude,
                                 raw.Pitch, raw.Temperature, raw.AtomPressure, raw.Humidity,
                                 AlgrithmParams.Default,ref pr,false);

            //显示二维切面扫描
            _tip.Attributes["Longitude"] = ptGeographic.X;
            _tip.Attributes["Latitude"] = ptGeographic.Y;
            _tip.Attributes["Height"] = height;
            // Adds the station's altitude to the relative height: 1000 m above a station at 50 m
            // gives 1050.
            _tip.Attributes["Altitude"] = height + Graph.ScanInfo.Location.Altitude; //相对海平面高度
            _tip.Attributes["Distance"] = distanceMouse;
            _tip.Attributes["DataName"] = "";
            _tip.Attributes["Data"] = data.PickedData;
            _tip.Attributes["ExtData"] = pr.ExtAerosol[data.Y];
            _tip.Attributes["PM10Data"] = pr.PM10[data.Y];
            _tip.Attributes["PM2dot5Data"] = pr.PM2Dot5[data.Y];

            _tip.Attributes["Time"] = raw.AcquiredAt;
            _tip.Geometry = ptMouse;
            ((Polyline) _line.Geometry).Paths[0][0] = ptMouse;
            ((Polyline) _line.Geometry).Paths[0][1] = ptCenter;

            // X is metres from the station and Y is the value of the picked cell.
            _wnd.DataPosition = new Point(distanceMouse, data.PickedData);

            //在切面扫描中，显示曲线
            this.FindData(ptCenter, ptMouse);
        }

        void FindData(MapPoint ptCenter, MapPoint ptMouse)
        {
            //找到对应时间的数据及数据
            double dx = ptMouse.X - ptCenter.X;
            double dy = ptMouse.Y - ptCenter.Y;
            double angle;
            //水平扫描
            if (Graph.DisplayMode == SectorDataGraphDisplayMode.Horizontal)
            {
                // Atan2(dx, dy) measures clockwise from map north: dx=1, dy=0 gives 90, and dx=-1,
                // dy=0 gives -90. The next step turns -90 into 270, so the angle runs from 0 to
                // 360 for the comparison with Heading.
                angle = Math.Atan2(dx, dy)*180/Math.PI;
                if (angle < 0)
                    angle += 360;
                var tmpList = Graph.RawDatas.Collection.OrderBy(dt => dt.Heading);
                // Picks the first record in heading order whose heading is at or above the angle.
                // With headings 10, 20, 30, angle 15 selects 20. An angle below 10 gives null, and
                // so does one above 30, since FirstOrDefault finds none.
                if (tmpList.Count() != 0 && angle >= tmpList.First().Heading)
                    _wnd.RawDataInfo = tmpList.FirstOrDefault(dt => dt.Heading >= angle);
                else
                    _wnd.RawDataInfo = null;
            }
            else
            {
                // Here the angle is measured from the x axis toward y and is not wrapped, so it
                // runs from -180 to 180 and is matched against Pitch the same way. For example,
                // dx=1, dy=1 gives 45.
                angle = Math.Atan2(dy, dx)*180/Math.PI;
                var tmpList = Graph.RawDatas.Collection.OrderBy(dt => dt.Pitch);
                if (tmpList.Count() != 0 && angle >= tmpList.First().Pitch)
                    _wnd.RawDataInfo = tmpList.FirstOrDefault(dt => dt.Pitch >= angle);
                else
                    _wnd.RawDataInfo = null;
            }
            // A null RawDataInfo leads to a null DetailData for the window.
            this.FindData(_wnd.RawDataInfo);
        }

        /// <summary>
        /// Builds one point per range bin of the record's column. X is distance, with bin j at
        /// (j+1) times Resolution, and Y is the grid value.
        /// </summary>
        void FindData(LidarRawData data)
        {
            Point[] points = null;
            if (Graph != null && Graph.DataSource != null && data != null)
            {
                // The record's position in RawDatas.Collection is used as its column in
                // DataSource.Data.
                int xPos = Graph.RawDatas.Collection.IndexOf(data);
                points = new Point[Graph.DataSource.Height];
                if (Graph.DisplayMode == SectorDataGraphDisplayMode.Horizontal)
                {
                    // Horizontal mode projects slant range onto the ground with cos(pitch):
                    // resolution 7.5 at pitch 60° puts bin 0 at 3.75.
                    for (int j = 0; j < Graph.DataSource.Height; j++)
                        points[j] = new Point((j + 1) * data.Resolution * Math.Cos(data.Pitch * Math.PI / 180), Graph.DataSource.Data[xPos, j]);
                }
                else
                {
                    for (int j = 0; j < Graph.DataSource.Height; j++)
                        points[j] = new Point((j + 1) * data.Resolution, Graph.DataSource.Data[xPos, j]);
                }
            }
            _wnd.DetailData = points;
        }

        public override void Active()
        {

        }
    }
}
