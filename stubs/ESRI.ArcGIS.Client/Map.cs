// Stand-in for the ArcGIS WPF map SDK: a renderer, not rebuilt. The map, its layers and
// graphics hold what the tools put into them and draw nothing.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ESRI.ArcGIS.Client.Geometry;

namespace ESRI.ArcGIS.Client
{
    public class Map : Control
    {
        private readonly ObservableCollection<Layer> _layers = new ObservableCollection<Layer>();

        public ObservableCollection<Layer> Layers
        {
            get { return _layers; }
        }

        /// <summary>
        /// The map area shown on the control; the host sets it.
        /// </summary>
        public Envelope Extent { get; set; }

        /// <summary>
        /// Maps the control's pixels linearly onto Extent, y up; null while there is no extent.
        /// </summary>
        public MapPoint ScreenToMap(Point screenPoint)
        {
            if (Extent == null || ActualWidth <= 0 || ActualHeight <= 0)
                return null;
            return new MapPoint(Extent.XMin + screenPoint.X / ActualWidth * (Extent.XMax - Extent.XMin),
                                Extent.YMax - screenPoint.Y / ActualHeight * (Extent.YMax - Extent.YMin));
        }

        /// <summary>
        /// Only the background is painted, so that the map takes the mouse and its context menu.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(Background ?? Brushes.Transparent, null, new Rect(RenderSize));
        }
    }

    public class Layer
    {
    }

    public class GraphicsLayer : Layer
    {
        private readonly ObservableCollection<Graphic> _graphics = new ObservableCollection<Graphic>();

        public ObservableCollection<Graphic> Graphics
        {
            get { return _graphics; }
        }
    }

    public class Graphic
    {
        private readonly Dictionary<string, object> _attributes = new Dictionary<string, object>();

        public Symbols.Symbol Symbol { get; set; }

        public Geometry.Geometry Geometry { get; set; }

        public IDictionary<string, object> Attributes
        {
            get { return _attributes; }
        }
    }
}
