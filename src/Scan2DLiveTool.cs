/*
 * Base for map tools switched on and off through IsEnable, plus two value converters for bindings.
 * Setting IsEnable to a new value raises PropertyChanged and then calls the subclass's Enable or
 * Disable. Setting the same value does nothing, so each real switch runs exactly one of them.
 * Subclasses read Map and Graph, so both must be set before a tool is switched on.
 */
using System;
using ESRI.ArcGIS.Client;
using System.ComponentModel;
using LidarWare.LUCDUXClient;

namespace PMTAnalasysTool
{
    /// <summary>
    /// 二维扫描实时工具
    /// </summary>
    public abstract class Scan2DLiveTool : INotifyPropertyChanged
    {        
        public abstract string DisplayName { get; }

        public abstract ToolActiveMode ActiveMode { get; }

        public Map Map { get; set; }

        public SectorDataGraph Graph { get; set; }

        private bool _isEnable = false;

        public bool IsEnable
        {
            get { return _isEnable; }
            set
            {
                // Because of this guard, Enable never runs twice without a Disable in between.
                if (_isEnable != value)
                {
                    bool oldValue = _isEnable;
                    _isEnable = value;
                    // Listeners see the new value before Enable or Disable has run.
                    this.NotifyPropertyChanged("IsEnable");
                    this.OnIsEnableChanged(oldValue, value);
                }
                       
            }
        }

        private void OnIsEnableChanged(bool oldValue, bool newValue)
        {
            if(newValue)
                Enable();
            else 
                Disable(); 		
        }

        protected abstract void Enable();

        protected abstract void Disable();

        public abstract void Active();

        public event PropertyChangedEventHandler PropertyChanged;
        
        protected void NotifyPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }

    public class ColorToSolidColorBrushConverter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // value must be a boxed Color; any other type throws InvalidCastException. A null
                // value gives a null brush.
                return new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)value);
            }
            else
                return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            System.Windows.Media.SolidColorBrush brush = value as System.Windows.Media.SolidColorBrush;
            if (brush != null)
                return brush.Color;
            // Input that is not a SolidColorBrush, null included, yields default(Color) instead of
            // failing.
            return default(System.Windows.Media.Color);
        }

        #endregion
    }


    public class WindDirectionToImageRotate : System.Windows.Data.IValueConverter
    {

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // value must be a boxed float. The remainder keeps the sign: 450 gives 90 and -30
            // stays -30, returned as a double.
            return ((float)value) % 360d;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings can use this converter, since converting back throws.
            throw new NotImplementedException();
        }

        #endregion
    }

}
