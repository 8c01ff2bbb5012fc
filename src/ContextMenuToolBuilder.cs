/*
 * Builds context menu entries for tools through one shared instance. Build gives each tool the
 * builder's Map and Graph, and it binds the check mark of Check and MutexCheck tools to their
 * IsEnable. A click toggles a Check or MutexCheck tool or calls Active on other tools. The same
 * click turns off every other MutexCheck tool. Map and Graph must be set before Build, since Build
 * copies them into the tools at that time.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ESRI.ArcGIS.Client;
using LidarWare.LUCDUXClient;

namespace PMTAnalasysTool
{
    public class ContextMenuToolBuilder
    {

        /// <summary>
        /// Holds the items from every Build call, so mutual exclusion spans all menus built by the
        /// instance.
        /// </summary>
        private List<MenuItem> _mitList = new List<MenuItem>();

        private static ContextMenuToolBuilder _builder;

        public static ContextMenuToolBuilder Instance {
            get {
                if (_builder == null)
                    _builder = new ContextMenuToolBuilder();

                return _builder;
            }
        }

        public Map Map { get; set; }

        public SectorDataGraph Graph { get; set; }

        public ContextMenu Build(ContextMenu ctxMenu, params Scan2DLiveTool[] tools) {
            // A given menu gets a separator before the tool items. With null, a new menu is made.
            var ctx = ctxMenu ?? new ContextMenu();
            if(ctxMenu != null)
                ctx.Items.Add(new Separator());

            for (var i = 0; i < tools.Length; i++) {
                var mit = new MenuItem { Header = tools[i].DisplayName };
                mit.Tag = tools[i];
                tools[i].Map = Map;
                tools[i].Graph = Graph;
                mit.Click += mit_Click;
                switch (tools[i].ActiveMode) {
                    case ToolActiveMode.MutexCheck:
                    case ToolActiveMode.Check:
                        mit.SetBinding(MenuItem.IsCheckedProperty, new Binding("IsEnable") { Source = tools[i] });
                        break;
                    default:
                        break;
                }
                ctx.Items.Add(mit);
                _mitList.Add(mit);
            }
            return ctx;
        }

        void mit_Click(object sender, RoutedEventArgs e) {
            var clickedMit = (MenuItem)sender;
            var tool = (Scan2DLiveTool)clickedMit.Tag;
            // If A is a MutexCheck tool that is on, clicking any other item B turns A off,
            // whatever B's mode. Check tools are never switched off by other items.
            for (var i = 0; i < _mitList.Count; i++) {
                if (_mitList[i] == clickedMit) {
                    switch (tool.ActiveMode) {
                        case ToolActiveMode.MutexCheck:
                        case ToolActiveMode.Check:
                            tool.IsEnable = !tool.IsEnable;
                            break;
                        default:
                            tool.Active();
                            break;
                    }
                } else {
                    switch (((Scan2DLiveTool)_mitList[i].Tag).ActiveMode) {
                        case ToolActiveMode.MutexCheck:
                            ((Scan2DLiveTool)_mitList[i].Tag).IsEnable = false;
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }
}
