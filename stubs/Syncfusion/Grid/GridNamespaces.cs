// Stand-in for Syncfusion Essential Studio Windows Forms controls, written from the suite's
// callers: namespaces the suite imports (using directives) without naming any type of them. Each
// holds one internal marker type so that the namespace exists.
namespace Syncfusion.Grid
{
	internal static class NamespaceMarker
	{
	}
}

namespace Syncfusion.Grid.Grouping
{
	internal static class NamespaceMarker
	{
	}
}

namespace Syncfusion.Grid.Export
{
	internal static class NamespaceMarker
	{
	}
}

namespace Syncfusion.Grid.Printing
{
	internal static class NamespaceMarker
	{
	}
}

namespace Syncfusion.Grid.RowFilter
{
	internal static class NamespaceMarker
	{
	}
}

namespace Syncfusion.Grid.DropDown
{
	internal static class NamespaceMarker
	{
	}
}

namespace Syncfusion.Collections
{
	internal static class NamespaceMarker
	{
	}
}

namespace Syncfusion.Windows.Forms.Grid.GridBarCode
{
	internal static class NamespaceMarker
	{
	}
}
