/*
 * Helpers for an MSHFlexGrid control: growing its rows and columns to fill the view, finding a row
 * by cell text and selecting and scrolling to it, binding a combo box to a query result, and
 * saving or restoring column widths in the registry through a WshShell object. The row-search
 * methods return false when a row matched and true when none did, leaving the grid alone in that
 * case. The recursive finder methods walk a control tree and hand each grid of type T to the
 * per-grid save or restore. Restore can only read back what an earlier save wrote under the same
 * container-and-grid name.
 */
using System;
using System.Windows.Forms;
using System.Data;
using ADODB;
using AxMSHierarchicalFlexGridLib;
using IWshRuntimeLibrary;

namespace Torvaza.TorvazaWindowsApplication
{
    public class ADOAxMSHFlexGrid
    {
        public static WshShell reg = new WshShellClass();
        /// <summary>
        /// Value names are appended directly to this string, so a form named "Main" with grid
        /// "grid1" writes to LdREGRoot + "Main-grid1".
        /// </summary>
        public static string LdREGRoot = "HKEY_CURRENT_USER\\Software\\VB and VBA Program Settings\\" + "SyroRo2012Application";

        public static Connection cn = new ConnectionClass();

        /// <summary>
        /// Sets the fill flex grid rows and cols.
        /// </summary>
        /// <param name="flexGrid">Flex grid.</param>
        public static void SetFillFlexGridRowsAndCols(AxMSHFlexGrid flexGrid)
        {
            // Keeps adding a row while the last row is still visible, so the loop stops once the
            // grid's rows reach past the visible area; the column loop below does the same
            // horizontally.
            while (flexGrid.get_RowIsVisible(flexGrid.Rows - 1))
            {
                flexGrid.Rows = flexGrid.Rows + 1;
            }
            while (flexGrid.get_ColIsVisible(flexGrid.Cols - 1))
            {
                flexGrid.Cols = flexGrid.Cols + 1;
            }
            // Only when cell (1,1) holds text is the selection widened to the last column.
            bool isNotEmptyString = flexGrid.get_TextMatrix(1, 1) != "";
            if (isNotEmptyString)
            {
                flexGrid.ColSel = flexGrid.Cols - 1;
            }
        }


        /// <summary>
        /// Fills the combo box from the query result.
        /// </summary>
        public static void FieldFillComboBox0(ComboBox comboBox, string strSQL, string displayMember, string valueMember, string serverIPorName, string DBName)
        {
            TorvazaDataBaseApplication ldada = new TorvazaDataBaseApplication();
            // The combo box binds to the query result's default view.
            DataTable table = ldada.GetTabelOfQueryOneString(strSQL, serverIPorName, DBName);
            comboBox.DataSource = table.DefaultView;
            comboBox.DisplayMember = displayMember;
            comboBox.ValueMember = valueMember;
        }

        /// <summary>
        /// Selects the row whose column value matches.
        /// </summary>
        public static bool SelectCurrentRowInFlexGrid(AxMSHFlexGrid MSHFG, int j, string s, short k, short l)
        {
            int i = 0;
            // Starts at row 1, so row 0 is never searched; cell text is trimmed before comparing
            // but s is not, so s must be passed without padding to match.
            for (i = 1; i <= MSHFG.Rows - 1; i++)
            {
                bool isEqual = MSHFG.get_TextMatrix(i, j).Trim() == s;
                if (isEqual)
                {
                    MSHFG.Row = i;
                    // The selection runs from column k to column l.
                    MSHFG.Col = k;
                    MSHFG.ColSel = l;
                    bool isData = MSHFG.Row > 0;
                    if (isData)
                    {
                        // Setting TopRow scrolls the grid so the matched row is the first one
                        // shown.
                        MSHFG.TopRow = MSHFG.Row;
                    }
                    // A match returns false; falling out of the loop returns true.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Selects the row whose column value matches.
        /// </summary>
        public static bool SelectCurrentRowInFlexGrid(AxMSHFlexGrid MSHFG, int j, string s)
        {
            int i = 0;
            for (i = 1; i <= MSHFG.Rows - 1; i++)
            {
                bool isEqual = MSHFG.get_TextMatrix(i, j).Trim() == s;
                if (isEqual)
                {
                    MSHFG.Row = i;
                    // Only ColSel is set here, so the selection spans from the grid's current Col
                    // to the last column.
                    MSHFG.ColSel = MSHFG.Cols - 1;
                    bool isData = MSHFG.Row > 0;
                    if (isData)
                    {
                        MSHFG.TopRow = MSHFG.Row;
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Selects the row whose two column values match.
        /// </summary>
        public static bool SelectCurrentRowInFlexGrid(AxMSHFlexGrid MSHFG, int j, string s, int j1, string s1)
        {
            int i = 0;
            for (i = 1; i <= MSHFG.Rows - 1; i++)
            {
                // A row is chosen only if both columns match; the first such row from the top
                // wins.
                bool isEqual = MSHFG.get_TextMatrix(i, j).Trim() == s
                    && MSHFG.get_TextMatrix(i, j1).Trim() == s1;
                if (isEqual)
                {
                    MSHFG.Row = i;
                    MSHFG.ColSel = MSHFG.Cols - 1;
                    bool isData = MSHFG.Row > 0;
                    if (isData)
                    {
                        MSHFG.TopRow = MSHFG.Row;
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Selects the specified row in the flex grid.
        /// </summary>
        public static void SelectSpecifyRowInFlexGrid(AxMSHFlexGrid MSHFG, int row)
        {
            // The row is used as given, with no range check; passing 0 selects row 0 and skips the
            // scroll.
            MSHFG.Row = row;
            MSHFG.ColSel = MSHFG.Cols - 1;
            bool isData = MSHFG.Row > 0;
            if (isData)
            {
                MSHFG.TopRow = MSHFG.Row;
            }
        }

        /// <summary>
        /// Selects the first row in the flex grid.
        /// </summary>
        public static void SelectFirstRowInFlexGrid(AxMSHFlexGrid MSHFG)
        {
            // Row 1 is the first row the search methods look at, since they begin after row 0.
            MSHFG.Row = 1;
            MSHFG.ColSel = MSHFG.Cols - 1;
            bool isData = MSHFG.Row > 0;
            if (isData)
            {
                MSHFG.TopRow = MSHFG.Row;
            }
        }

        public void SaveFlexGridsColsWidthInWindowsFind<T>(Control this1, Control frmWindows) where T : AxMSHFlexGrid
        {
            // Checks every child and then recurses into any control that has children, so grids
            // nested in panels or tab pages are also found.
            foreach (Control control in frmWindows.Controls)
            {
                if (control is T)
                {
                    SaveFlexGridColsWidthToReg(this1, (T)control);
                }
                if (control.Controls.Count > 0)
                {
                    SaveFlexGridsColsWidthInWindowsFind<T>(this1, control);
                }
            }
        }

        public void SaveFlexGridColsWidthToReg<T>(Control frmWindows, T flexGrid) where T : AxMSHFlexGrid
        {
            int cols = flexGrid.Cols;
            string widthString = "";
            for (int i = 0; i < cols; i++)
            {
                // Each width is followed by a comma, so widths 1000 and 2000 give "1000,2000,"
                // with a trailing comma.
                widthString = widthString + flexGrid.get_ColWidth(i) + ",";
            }
            string name = frmWindows.Name.ToString() + "-" + flexGrid.Name;
            object Value = widthString;
            Object Type = "REG_SZ";
            reg.RegWrite(LdREGRoot + name, ref Value, ref Type);
        }

        public void GetAndSetFlexGridsColsWidthInWindowsFind<T>(Control this1, Control frmWindows) where T : AxMSHFlexGrid
        {
            foreach (Control control in frmWindows.Controls)
            {
                if (control is T)
                {
                    GetAndSetFlexGridColsWidthFromReg(this1, (T)control);
                }
                if (control.Controls.Count > 0)
                {
                    GetAndSetFlexGridsColsWidthInWindowsFind<T>(this1, control);
                }
            }
        }

        public void GetAndSetFlexGridColsWidthFromReg<T>(Control frmWindows, T flexGrid) where T : AxMSHFlexGrid
        {
            string name = frmWindows.Name.ToString() + "-" + flexGrid.Name;
            string[] colsWidth;
            try
            {
                 // A failed read, such as a value that was never saved, returns early and leaves
                 // the current widths unchanged.
                 colsWidth = reg.RegRead(LdREGRoot + name).ToString().Split(',');
            }
            catch
            {
                return;
            }
            // The bound Length - 1 skips the empty element after the trailing comma: "1000,2000,"
            // splits into three parts and only indexes 0 and 1 are applied.
            for (int i = 0; i < colsWidth.Length - 1; i++)
            {
                // Empty entries are skipped, leaving that column's width as it is.
                if (colsWidth[i] != "")
                {
                    flexGrid.set_ColWidth(i, Convert.ToInt32(colsWidth[i]));
                }
            }
        }
    }
}
