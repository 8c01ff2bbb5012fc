// Stand-in for the symbol types of the ArcGIS WPF map SDK (see Map.cs); nothing is drawn.
using System.Windows.Controls;
using System.Windows.Media;

namespace ESRI.ArcGIS.Client.Symbols
{
    public abstract class Symbol
    {
    }

    public class MarkerSymbol : Symbol
    {
        public ControlTemplate ControlTemplate { get; set; }
    }

    public class SimpleLineSymbol : Symbol
    {
        public enum LineStyle
        {
            Solid
        }

        public SimpleLineSymbol(Color color, double width)
        {
            Color = color;
            Width = width;
        }

        public Color Color { get; set; }

        public double Width { get; set; }

        public LineStyle Style { get; set; }
    }
}
