/*
 * Editor window for the list of target polygons. A form edits CurPolygonItem, and save appends a
 * copy of it to PolygonItemsCollection. Delete removes the current row and renumbers the rest.
 * Import replaces the list from an XML .polygons file, and export writes the list to one. Save,
 * delete and import each raise TargetListChanged, which AddPolygonTool handles by redrawing its
 * layer.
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
    public partial class AddPolygonToolWindow : Window
    {
        /// <summary>
        /// TargetListChanged事件
        /// </summary>
        public event EventHandler TargetListChanged;

        /// <summary>
        /// Starts null. The constructor assigns the collection that the tool redraws from.
        /// </summary>
        public static readonly DependencyProperty PolygonItemsCollectionProperty = DependencyProperty.Register("PolygonItemsCollection", typeof(ObservableCollection<PolygonItem>), typeof(AddPolygonToolWindow), new UIPropertyMetadata(null));
        public static readonly DependencyProperty CurPolygonItemProperty = DependencyProperty.Register("CurPolygonItem", typeof(PolygonItem), typeof(AddPolygonToolWindow));

        /// <summary>
        /// The collection is created before CurPolygonItem because the template's Index is computed
        /// from its Count, which gives 1.
        /// </summary>
        public AddPolygonToolWindow()
        {
            InitializeComponent();
            
            //构造当前目标源实体
            PolygonItemsCollection = new ObservableCollection<PolygonItem>();
            // The default coordinate text is a format hint; saved unchanged it gives a row that
            // the redraw cannot parse and does not draw.
            CurPolygonItem = new PolygonItem
            {
                Index = PolygonItemsCollection.Count + 1,
                PolygonName = "名称",
                FontSize = 9,
                FontColor = Colors.Red,
                FillColor = Colors.Green,
                BorderColor = Colors.Blue,
                BorderWidth = 1,
                CoordinatePoints = "lat1,lng1 lat2,lng2 lat3,lng3"
            };
        }

        public ObservableCollection<PolygonItem> PolygonItemsCollection
        {
            get { return (ObservableCollection<PolygonItem>)GetValue(PolygonItemsCollectionProperty); }
            set { SetValue(PolygonItemsCollectionProperty, value); }
        }

        public PolygonItem CurPolygonItem
        {
            get { return (PolygonItem)GetValue(CurPolygonItemProperty); }
            set { SetValue(CurPolygonItemProperty, value); }
        }

        /// <summary>
        /// The new row copies each field, so later edits in the form do not alter saved rows. With
        /// two rows saved, the copy gets Index 3.
        /// </summary>
        private void _btnSaveTarget_Click(object sender, RoutedEventArgs e)
        {
            // Both name and coordinates must be non-empty; otherwise nothing is added and no
            // redraw is raised. After a delete the grid has no selection and CurPolygonItem is null.
            if (CurPolygonItem != null && !string.IsNullOrEmpty(CurPolygonItem.PolygonName) && !string.IsNullOrEmpty(CurPolygonItem.CoordinatePoints))
            {
                //构造数据对象
                var item = new PolygonItem
                {
                    Index = PolygonItemsCollection.Count + 1,
                    PolygonName = CurPolygonItem.PolygonName,
                    FontSize = CurPolygonItem.FontSize,
                    FontColor = CurPolygonItem.FontColor,
                    FillColor = CurPolygonItem.FillColor,
                    BorderColor = CurPolygonItem.BorderColor,
                    BorderWidth = CurPolygonItem.BorderWidth,
                    CoordinatePoints = CurPolygonItem.CoordinatePoints
                };

                //新增列表数据集
                PolygonItemsCollection.Add(item);

                //触发源列表数据集更改事件
                NotifyTargetListChanged();
            }
        }

        private void _btnDeleteTarget_Click(object sender, RoutedEventArgs e)
        {
            if (CurPolygonItem != null)
            {
                // Rows are matched by reference, not by their content.
                var item = PolygonItemsCollection.SingleOrDefault(p => p == CurPolygonItem);
                // This is null when CurPolygonItem is the unsaved form template rather than a list
                // row, as before any selection. Then nothing is removed and no change is raised.
                if (item != null)
                {
                    // With rows 1, 2 and 3, removing row 2 turns the old row 3 into row 2, so the
                    // next save gets Index 3.
                    PolygonItemsCollection.Remove(item);
                    // 重新编号 1..n，新增行的 Count + 1 始终不重复
                    for (var i = 0; i < PolygonItemsCollection.Count; i++)
                        PolygonItemsCollection[i].Index = i + 1;
                    //触发源列表数据集更改事件
                    NotifyTargetListChanged();
                }
            }
        }

        /// <summary>
        /// Import replaces the whole list rather than merging, and it does no renumbering of the
        /// rows it reads. One change event then redraws everything.
        /// </summary>
        private void _btnImportTargetList_Click(object sender, RoutedEventArgs e)
        {
            var sofd = new System.Windows.Forms.OpenFileDialog();
            sofd.Filter = "目标源配置清单|*.polygons";
            if (sofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var list = Serializer.FromXMLFile<ObservableCollection<PolygonItem>>(sofd.FileName);
                PolygonItemsCollection.Clear();
                PolygonItemsCollection.AddMany(list);

                //触发源列表数据集更改事件
                NotifyTargetListChanged();
            }
        }

        /// <summary>
        /// Nothing happens on an empty list, so no empty file is written. AddExtension with
        /// DefaultExt appends .polygons when the typed name has no extension.
        /// </summary>
        private void _btnExportTargetList_Click(object sender, RoutedEventArgs e)
        {
            if (PolygonItemsCollection.Count > 0)
            {
                var sofd = new System.Windows.Forms.SaveFileDialog();
                sofd.AddExtension = true;
                sofd.DefaultExt = "polygons";
                sofd.Filter = "目标源配置清单|*.polygons";
                if (sofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Serializer.ToXMLFile(PolygonItemsCollection, sofd.FileName);
                }
            }
        }

        /// <summary>
        /// 触发源列表数据集更改事件
        /// </summary>
        protected void NotifyTargetListChanged()
        {
            // The null check skips raising the event when no tool has subscribed.
            if (TargetListChanged != null)
                TargetListChanged(this, new EventArgs());
        }
    }
}
