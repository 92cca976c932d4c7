/*
 * Holds a fixed set of string constants in the DevExpress.XtraPrinting namespace, each equal to
 * its own field name.
 */
namespace DevExpress.XtraPrinting {
	/// <summary>
	/// Being const, each value is copied at compile time into any assembly that uses it, so
	/// changing one means rebuilding those callers.
	/// </summary>
	public class SR {
		public const string Brick = "Brick";
		public const string Side = "Side";
		public const string Value = "Value";
		public const string Detail = "Detail";
		public const string PageHeader = "PageHeader";
		public const string PageFooter = "PageFooter";
		public const string DetailHeader = "DetailHeader";
		public const string DetailFooter = "DetailFooter";
		public const string ReportHeader = "ReportHeader";
		public const string ReportFooter = "ReportFooter";
		public const string BrickMove = "BrickMove";
		public const string BrickDown = "BrickDown";
		public const string BrickUp = "BrickUp";
		public const string BrickClick = "BrickClick";
		public const string BrickDoubleClick = "BrickDoubleClick";
		/// <summary>
		/// Margin and page-settings names keep the same pattern, with the text matching the field
		/// name exactly, including case.
		/// </summary>
		public const string BeforeMarginsChange = "BeforeMarginsChange";
		public const string AfterMarginsChange = "AfterMarginsChange";
		public const string PageSettingsChanged = "PageSettingsChanged";
		public const string X = "X";
		public const string Y = "Y";
	}
}
