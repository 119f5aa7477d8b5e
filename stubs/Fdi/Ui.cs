// Stand-ins for the FDI host's device instance UI manager (Fdi.Ui, Fdi.Ui.View): the online device
// browser and the UID renderer. The renderer is a plain host stand-in: it shows the values of the
// edit context that it is given, each in a text box, beside a menu tree of its page.
namespace Fdi.Ui
{
    using System;
    using Fdi.Ui.View;
    using Stubs;
    using uFDI.Infrastructure.Dtm.Ui;
    using uFDI.Infrastructure.Frame;
    using uFdiDtm.DeviceUI.Model;

    /// <summary>
    /// The host's client site of the default UIP manager.
    /// </summary>
    public interface IDefaultUipManagerClientSite
    {
    }

    /// <summary>
    /// The host's client site of the device instance UI manager.
    /// </summary>
    public interface IDeviceInstanceUiManagerClientSite
    {
    }

    /// <summary>
    /// The host's factory of device windows.
    /// </summary>
    public interface IDeviceWindowFactory
    {
    }

    /// <summary>
    /// Creates the device browser and the UID renderers of a device instance.
    /// </summary>
    public interface IDeviceInstanceUiManager
    {
        IAsyncResult BeginCreateOnlineDeviceBrowser(int windowHandle, int uiContext, object parent, AsyncCallback callback);
        IDeviceInstanceUiManager EndCreateOnlineDeviceBrowser(IAsyncResult result);
        IAsyncResult BeginCreateUidRenderer(EditContext editContext, string nodePath, TraceEventTypes traceLevel, Context context, object parent, AsyncCallback callback, object state);
        UidView EndCreateUidRenderer(IAsyncResult result);
    }

    /// <summary>
    /// Host stand-in of the device instance UI manager.
    /// </summary>
    public class DeviceInstanceUiManager : IDeviceInstanceUiManager
    {
        public IAsyncResult BeginCreateOnlineDeviceBrowser(int windowHandle, int uiContext, object parent, AsyncCallback callback)
        {
            return AsyncCall.Completed<IDeviceInstanceUiManager>(this, callback);
        }

        public IDeviceInstanceUiManager EndCreateOnlineDeviceBrowser(IAsyncResult result)
        {
            return AsyncCall.End<IDeviceInstanceUiManager>(result);
        }

        /// <summary>
        /// Builds the view on the calling thread, which owns it, and then calls back.
        /// </summary>
        public IAsyncResult BeginCreateUidRenderer(EditContext editContext, string nodePath, TraceEventTypes traceLevel, Context context, object parent, AsyncCallback callback, object state)
        {
            return AsyncCall.Completed(new UidView(editContext, nodePath), callback);
        }

        public UidView EndCreateUidRenderer(IAsyncResult result)
        {
            return AsyncCall.End<UidView>(result);
        }
    }
}

namespace Fdi.Ui.View
{
    using System.Windows.Controls;
    using System.Windows.Data;
    using uFdiDtm.DeviceUI.Model;

    /// <summary>
    /// Host stand-in of a rendered page: a text box for each value of the edit context.
    /// </summary>
    public class UidView : ContentControl
    {
        public UidView(EditContext editContext, string nodePath)
        {
            TreeView menuTree = new TreeView();
            menuTree.Items.Add(new TreeViewItem { Header = nodePath });
            MenuTreeView = menuTree;

            StackPanel page = new StackPanel();
            foreach (EditContextValue value in editContext.Values)
            {
                DockPanel row = new DockPanel();
                row.Children.Add(new TextBlock { Text = value.Name, Width = 200 });
                TextBox box = new TextBox();
                box.SetBinding(TextBox.TextProperty, new Binding("Value") { Source = value, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
                row.Children.Add(box);
                page.Children.Add(row);
            }
            Content = page;
        }

        /// <summary>
        /// The menu tree of the page.
        /// </summary>
        public Control MenuTreeView { get; }
    }
}
