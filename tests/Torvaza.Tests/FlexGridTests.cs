using System;
using System.Windows.Forms;
using AxMSHierarchicalFlexGridLib;
using Microsoft.Win32;
using Torvaza.TorvazaWindowsApplication;
using Xunit;

namespace Torvaza.Tests
{
    /// <summary>D7: ADOAxMSHFlexGrid on the flex-grid stand-in (rows 20 pixels high, columns 64 wide until set).</summary>
    public class FlexGridTests : IDisposable
    {
        const string Key = @"Software\TorvazaTests";
        readonly string savedRoot = ADOAxMSHFlexGrid.LdREGRoot;

        public void Dispose()
        {
            ADOAxMSHFlexGrid.LdREGRoot = savedRoot;
            Registry.CurrentUser.DeleteSubKeyTree(Key, false);
        }

        private static AxMSHFlexGrid Grid(params string[] rows)
        {
            var g = new AxMSHFlexGrid { Name = "网格", Width = 300, Height = 60, Rows = rows.Length + 1, Cols = 4 };
            for (int i = 0; i < rows.Length; i++)
            {
                string[] cells = rows[i].Split(',');
                for (int j = 0; j < cells.Length; j++) g.set_TextMatrix(i + 1, j, cells[j]);
            }
            return g;
        }

        [Fact] // D7: the grid grows until its last row and column lie past the visible area
        public void SetFillFlexGridRowsAndCols_FillsTheVisibleArea()
        {
            var g = new AxMSHFlexGrid { Width = 200, Height = 100 };
            ADOAxMSHFlexGrid.SetFillFlexGridRowsAndCols(g);
            // rows start at 0, 20, …, 80 within 100 pixels: 5 shown, the 6th past them
            Assert.Equal(6, g.Rows);
            // columns start at 0, 64, 128, 192 within 200 pixels: 4 shown, the 5th past them
            Assert.Equal(5, g.Cols);
            Assert.Equal(1, g.ColSel); // cell (1, 1) is empty: the selection stays
            g.set_TextMatrix(1, 1, "数据");
            ADOAxMSHFlexGrid.SetFillFlexGridRowsAndCols(g);
            Assert.Equal(4, g.ColSel);
        }

        [Fact] // D7 slip: the selection runs from column k (the current column) to column l
        public void SelectCurrentRow_SelectsColumnsKToL()
        {
            AxMSHFlexGrid g = Grid("1,甲,a", "2,乙,b", "3,丙,c");
            Assert.False(ADOAxMSHFlexGrid.SelectCurrentRowInFlexGrid(g, 1, "丙", (short)2, (short)3));
            Assert.Equal(new[] { 3, 2, 3, 3 }, new[] { g.Row, g.Col, g.ColSel, g.TopRow });
            Assert.True(ADOAxMSHFlexGrid.SelectCurrentRowInFlexGrid(g, 1, "丁", (short)2, (short)3));
        }

        [Fact] // D7: a row found by two columns; a row matching only the first is passed over
        public void SelectCurrentRow_ByTwoColumns()
        {
            AxMSHFlexGrid g = Grid("1,甲,a", "2,甲,b", "3,乙,b");
            Assert.False(ADOAxMSHFlexGrid.SelectCurrentRowInFlexGrid(g, 1, "甲", 2, "b"));
            Assert.Equal(new[] { 2, 3, 2 }, new[] { g.Row, g.ColSel, g.TopRow });
        }

        [Fact] // D7 slip: SelectFirstRowInFlexGrid set ColSel twice and stayed on the current row
        public void SelectFirstRow_MovesToRowOne()
        {
            AxMSHFlexGrid g = Grid("1,甲,a", "2,乙,b", "3,丙,c");
            g.Row = 3;
            ADOAxMSHFlexGrid.SelectFirstRowInFlexGrid(g);
            Assert.Equal(new[] { 1, 3, 1 }, new[] { g.Row, g.ColSel, g.TopRow });
        }

        [Fact] // D7: column widths of the grids on a form, nested ones too, saved and restored
        public void ColumnWidths_SavedAndRestored()
        {
            ADOAxMSHFlexGrid.LdREGRoot = @"HKEY_CURRENT_USER\" + Key + @"\Grids\";
            var form = new Form { Name = "窗体" };
            var panel = new Panel();
            form.Controls.Add(panel);
            AxMSHFlexGrid g = Grid();
            panel.Controls.Add(g);
            g.Cols = 3;
            g.set_ColWidth(0, 100);
            g.set_ColWidth(2, 80);
            var helper = new ADOAxMSHFlexGrid();
            helper.SaveFlexGridsColsWidthInWindowsFind<AxMSHFlexGrid>(form, form);
            Assert.Equal("100,64,80,", Registry.GetValue(@"HKEY_CURRENT_USER\" + Key + @"\Grids", "窗体-网格", null));

            panel.Controls.Remove(g);
            AxMSHFlexGrid again = Grid();
            again.Cols = 3;
            panel.Controls.Add(again);
            helper.GetAndSetFlexGridsColsWidthInWindowsFind<AxMSHFlexGrid>(form, form);
            Assert.Equal(new[] { 100, 64, 80 }, new[] { again.get_ColWidth(0), again.get_ColWidth(1), again.get_ColWidth(2) });

            again.Name = "未存"; // nothing saved for it: its widths stay
            again.set_ColWidth(0, 30);
            helper.GetAndSetFlexGridsColsWidthInWindowsFind<AxMSHFlexGrid>(form, form);
            Assert.Equal(30, again.get_ColWidth(0));
        }
    }
}
