/*
 * A data-bound grid that sets up row-only, multi-row selection and its header styles, binds a
 * DataTable as its data source, and raises a deselection notification. The notification fires when
 * the protected ClearSelections empties the model's selections, or when Escape is released in the
 * current cell. Subscribers attach through SelectionDeselected, which forwards to a private
 * delegate, and both raise paths skip the call when no handler is attached. Exceptions from setup
 * and from either raise path go to ErrorReportForm.ShowDialog rather than being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using FenveRix;
using CalvaZo;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Drawing;

namespace FenveRix.Grid
{
    public class InfoManagerDataGrid : GridDataBoundGrid
    {
        /// <summary>
        /// Backing delegate for SelectionDeselected; it stays null until a handler is added.
        /// </summary>
        private event EventHandler selectionDeselected_;

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            try
            {
                GridBaseStyle gridHeader = new GridBaseStyle();
                GridBaseStyle gridColumnHeader = new GridBaseStyle();
                GridBaseStyle gridRowHeader = new GridBaseStyle();
                GridBaseStyle gridStandard = new GridBaseStyle();
                ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
                this.ActivateCurrentCellBehavior = Syncfusion.Windows.Forms.Grid.GridCellActivateAction.DblClickOnCell;
                this.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple) | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend));
                this.AlphaBlendSelectionColor = Color.FromArgb(64, 192, 192, 192);
                this.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
                gridHeader.Name = "Header";
                gridHeader.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid, Color.Black, Syncfusion.Windows.Forms.Grid.GridBorderWeight.Thick);
                gridHeader.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
                gridHeader.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
                gridHeader.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid, Color.Black, Syncfusion.Windows.Forms.Grid.GridBorderWeight.Thick);
                gridHeader.StyleInfo.CellType = "Header";
                gridHeader.StyleInfo.Font.Bold = true;
                gridHeader.StyleInfo.Interior = new BrushInfo(Color.LightSkyBlue);
                gridHeader.StyleInfo.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
                gridColumnHeader.Name = "Column Header";
                gridColumnHeader.StyleInfo.AutoSize = false;
                gridColumnHeader.StyleInfo.BaseStyle = "Header";
                gridColumnHeader.StyleInfo.CellAppearance = Syncfusion.Windows.Forms.Grid.GridCellAppearance.Raised;
                gridColumnHeader.StyleInfo.CellType = "ColumnHeaderCell";
                gridColumnHeader.StyleInfo.Enabled = false;
                gridColumnHeader.StyleInfo.Font.Bold = false;
                gridColumnHeader.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
                gridColumnHeader.StyleInfo.Interior = new BrushInfo(SystemColors.Control);
                gridRowHeader.Name = "Row Header";
                gridRowHeader.StyleInfo.BaseStyle = "Header";
                gridRowHeader.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Left;
                gridStandard.Name = "Standard";
                gridStandard.StyleInfo.CheckBoxOptions.CheckedValue = "True";
                gridStandard.StyleInfo.CheckBoxOptions.UncheckedValue = "False";
                gridStandard.StyleInfo.Interior = new BrushInfo(SystemColors.Window);
                this.BaseStylesMap.AddRange(new Syncfusion.Windows.Forms.Grid.GridBaseStyle[] {
            gridHeader,
            gridColumnHeader,
            gridRowHeader,
            gridStandard});
                this.ControllerOptions = ((Syncfusion.Windows.Forms.Grid.GridControllerOptions)(Syncfusion.Windows.Forms.Grid.GridControllerOptions.ResizeCells
                            | Syncfusion.Windows.Forms.Grid.GridControllerOptions.ExcelLikeSelectionFrame));
                this.EnableAddNew = false;
                this.EnableRemove = false;
                this.Location = new System.Drawing.Point(3, 60);
                this.Name = "gridFactsExplorer";
                this.Properties.RowHeaders = false;
                this.ResizeRowsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)(((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeSingle | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.InsideGrid)
                            | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OutlineHeaders)));
                this.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayWhenLostFocus;
                this.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.None;
                this.CurrentCellKeyUp += new System.Windows.Forms.KeyEventHandler(InfoManagerDataGrid_CurrentCellKeyUp);
                ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(string.Empty, ex);
            }
        }
        #endregion

        public InfoManagerDataGrid()
        {
            InitializeComponent();
        }

        public event EventHandler SelectionDeselected
        {
            add
            {
                selectionDeselected_ += value;
            }

            remove
            {
                selectionDeselected_ -= value;
            }
        }

        protected void ClearSelections()
        {
            try
            {
                // Selections are cleared before handlers run, so they observe an empty selection.
                this.Model.Selections.Clear();

                if (selectionDeselected_ != null)
                    selectionDeselected_(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(string.Empty, ex);
            }
        }

        public virtual void PopulateGrid(DataTable data)
        {
            // Assigning a new table replaces any previously bound source.
            this.DataSource = data;            
        }

        private void InfoManagerDataGrid_CurrentCellKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Escape only raises the event; unlike ClearSelections, it leaves Model.Selections
                // as they are.
                if (e.KeyCode == Keys.Escape && selectionDeselected_ != null)
                    selectionDeselected_(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(string.Empty, ex);
            }
        }
    }
}
