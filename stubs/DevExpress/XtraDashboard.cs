// Stands in for DevExpress dashboard, data and painting types that 004's interfaces name in their
// signatures. Nothing calls them: bare declarations in the namespaces 004's usings name (the two
// dashboard controls in the namespace enclosing 004's own, as IHistoryItem has no usings). The
// anchors only make a namespace that 004 names but takes no type from exist.
using System;

namespace DevExpress.XtraDashboard
{
    public class DashboardViewer {}
    public class DashboardDesigner {}
}

namespace DevExpress.XtraDashboard.ViewItems
{
    public class DragAreaControl {}
}

namespace DevExpress.XtraDashboard.Utils
{
    public class ContentProviderEventArgs : EventArgs {}
}

namespace DevExpress.DashboardCommon.DB
{
    public class DataSelection {}
}

namespace DevExpress.DashboardCommon.DataProcessing
{
    public class DataReference {}
    public class DataReferences {}
}

namespace DevExpress.DashboardCommon.Native
{
    public interface IDataConnectionParametersProvider {}
    public interface IWaitFormActivator {}
    public interface IErrorHandler {}
}

namespace DevExpress.DashboardCommon.Localization
{
    internal static class NamespaceAnchor {}
}

namespace DevExpress.Xpo.DB
{
    public class DBTable {}
}

namespace DevExpress.Utils.Drawing
{
    public class ObjectPainter {}
}

namespace DevExpress.Utils.Paint
{
    internal static class NamespaceAnchor {}
}

namespace DevExpress.XtraTreeList.Nodes
{
    internal static class NamespaceAnchor {}
}
