/*
 * Editor window for weather station rows. A form edits CurWeatherDataItem, and save appends a copy
 * of it to WeatherDataItemsCollection. Delete removes the current row and renumbers the rest.
 * Import and export read and write the list as an XML .weatherData file. Save, delete and import
 * raise WeatherDataListChanged, which AddWeatherDataTool handles by redrawing all markers.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using LidarWare.Tools;
using Microsoft.Research.DynamicDataDisplay;
using PMTAnalysLib;

namespace PMTAnalasysTool
{
    public partial class AddWeatherDataToolWindow : Window
    {
        /// <summary>
        /// WeatherDataListChanged事件
        /// </summary>
        public event EventHandler WeatherDataListChanged;

        /// <summary>
        /// Starts null. The constructor assigns the collection that the tool redraws from.
        /// </summary>
        public static readonly DependencyProperty WeatherDataItemsCollectionProperty = DependencyProperty.Register("WeatherDataItemsCollection", typeof(ObservableCollection<WeatherDataItem>), typeof(AddWeatherDataToolWindow), new UIPropertyMetadata(null));
        public static readonly DependencyProperty CurWeatherDataItemProperty = DependencyProperty.Register("CurWeatherDataItem", typeof(WeatherDataItem), typeof(AddWeatherDataToolWindow));

        /// <summary>
        /// The collection must exist before the template is built, because its Index reads Count.
        /// The template's coordinates and wind values start at zero and its label color at white.
        /// </summary>
        public AddWeatherDataToolWindow()
        {
            InitializeComponent();
            
            //构造当前目标源实体
            WeatherDataItemsCollection = new ObservableCollection<WeatherDataItem>();
            CurWeatherDataItem = new WeatherDataItem
            {
                Index = WeatherDataItemsCollection.Count + 1,
                SiteName = "站点名称",
                Lat = 0,
                Lng = 0,
                WindDirection = 0,
                WindSpeed = 0,
                FontColor = Colors.White,
            };
        }

        public ObservableCollection<WeatherDataItem> WeatherDataItemsCollection
        {
            get { return (ObservableCollection<WeatherDataItem>)GetValue(WeatherDataItemsCollectionProperty); }
            set { SetValue(WeatherDataItemsCollectionProperty, value); }
        }

        public WeatherDataItem CurWeatherDataItem
        {
            get { return (WeatherDataItem)GetValue(CurWeatherDataItemProperty); }
            set { SetValue(CurWeatherDataItemProperty, value); }
        }

        /// <summary>
        /// Values are copied into a new item, so further form edits do not change saved rows. A
        /// third saved row gets Index 3.
        /// </summary>
        private void _btnSaveTarget_Click(object sender, RoutedEventArgs e)
        {
            // Only a site name is required; latitude, longitude and wind values may stay at zero.
            // After a delete the grid has no selection and CurWeatherDataItem is null.
            if (CurWeatherDataItem != null && !string.IsNullOrEmpty(CurWeatherDataItem.SiteName))
            {
                //构造数据对象
                var item = new WeatherDataItem
                {
                    Index = WeatherDataItemsCollection.Count + 1,
                    SiteName = CurWeatherDataItem.SiteName,
                    Lat = CurWeatherDataItem.Lat,
                    Lng = CurWeatherDataItem.Lng,
                    WindDirection = CurWeatherDataItem.WindDirection,
                    WindSpeed = CurWeatherDataItem.WindSpeed,
                    FontColor = CurWeatherDataItem.FontColor
                };

                //新增列表数据集
                WeatherDataItemsCollection.Add(item);

                //触发源列表数据集更改事件
                NotifyWeatherDataListChanged();
            }
        }

        private void _btnDeleteTarget_Click(object sender, RoutedEventArgs e)
        {
            if (CurWeatherDataItem != null)
            {
                // Rows are matched by reference. The unsaved form template is not in the list, so
                // deleting while it is current finds nothing and raises no change.
                var item = WeatherDataItemsCollection.SingleOrDefault(p => p == CurWeatherDataItem);
                if (item != null)
                {
                    // With rows 1, 2 and 3, removing row 2 renumbers the old row 3 to 2.
                    WeatherDataItemsCollection.Remove(item);
                    // 重新编号 1..n，新增行的 Count + 1 始终不重复
                    for (var i = 0; i < WeatherDataItemsCollection.Count; i++)
                        WeatherDataItemsCollection[i].Index = i + 1;
                    //触发源列表数据集更改事件
                    NotifyWeatherDataListChanged();
                }
            }
        }

        /// <summary>
        /// The list is cleared and refilled from the file rather than merged, with no renumbering.
        /// One change event then redraws every marker.
        /// </summary>
        private void _btnImportWeatherList_Click(object sender, RoutedEventArgs e)
        {
            var sofd = new System.Windows.Forms.OpenFileDialog();
            sofd.Filter = "气象数据文件|*.weatherData";
            if (sofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var list = Serializer.FromXMLFile<ObservableCollection<WeatherDataItem>>(sofd.FileName);
                WeatherDataItemsCollection.Clear();
                WeatherDataItemsCollection.AddMany(list);

                //触发源列表数据集更改事件
                NotifyWeatherDataListChanged();
            }
        }

        /// <summary>
        /// Export is skipped on an empty list. The dialog appends .weatherData when the user types
        /// a name without an extension.
        /// </summary>
        private void _btnExportWeatherList_Click(object sender, RoutedEventArgs e)
        {
            if (WeatherDataItemsCollection.Count > 0)
            {
                var sofd = new System.Windows.Forms.SaveFileDialog();
                sofd.AddExtension = true;
                sofd.DefaultExt = "weatherData";
                sofd.Filter = "气象数据文件|*.weatherData";
                if (sofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Serializer.ToXMLFile(WeatherDataItemsCollection, sofd.FileName);
                }
            }
        }

        /// <summary>
        /// 触发源列表数据集更改事件
        /// </summary>
        protected void NotifyWeatherDataListChanged()
        {
            // The event is raised only when a tool has subscribed. The tool handles it by
            // rebuilding its whole layer.
            if (WeatherDataListChanged != null)
                WeatherDataListChanged(this, new EventArgs());
        }
    }
}
