// Stand-in for DevExpress.XtraEditors.Controls (an outside library no registry serves): the border
// styles of an editor or tree list.
namespace DevExpress.XtraEditors.Controls
{
	public enum BorderStyles { NoBorder }
}
