// Stands in for AxMSHierarchicalFlexGridLib, the Windows Forms wrapper of the Microsoft
// Hierarchical FlexGrid ActiveX control: a grid of text cells with one fixed row at the top,
// the current cell and selection, the top scrolled row and column widths (in pixels).
using System.Collections.Generic;
using System.Windows.Forms;

namespace AxMSHierarchicalFlexGridLib
{
    public class AxMSHFlexGrid : Control
    {
        /// <summary>The height of every row, in pixels.</summary>
        internal const int RowHeight = 20;
        /// <summary>The width of a column until one is set, in pixels.</summary>
        internal const int DefaultColWidth = 64;

        private readonly List<List<string>> cells = new List<List<string>>();
        private readonly List<int> widths = new List<int>();
        private int col = 1;

        public AxMSHFlexGrid()
        {
            Rows = 2;
            Cols = 2;
            Row = 1;
            ColSel = 1;
            TopRow = 1;
        }

        public int Rows
        {
            get { return cells.Count; }
            set
            {
                while (cells.Count > value) cells.RemoveAt(cells.Count - 1);
                while (cells.Count < value) cells.Add(new List<string>(new string[widths.Count]));
            }
        }

        public int Cols
        {
            get { return widths.Count; }
            set
            {
                while (widths.Count > value) widths.RemoveAt(widths.Count - 1);
                while (widths.Count < value) widths.Add(DefaultColWidth);
                foreach (List<string> row in cells)
                {
                    while (row.Count > value) row.RemoveAt(row.Count - 1);
                    while (row.Count < value) row.Add(null);
                }
            }
        }

        /// <summary>The current row.</summary>
        public int Row { get; set; }

        /// <summary>The current column; setting it makes the selection that one column.</summary>
        public int Col
        {
            get { return col; }
            set { col = value; ColSel = value; }
        }

        /// <summary>The column at the other end of the selection from Col.</summary>
        public int ColSel { get; set; }

        /// <summary>The first row shown below the fixed row.</summary>
        public int TopRow { get; set; }

        public string get_TextMatrix(int Row, int Col)
        {
            return cells[Row][Col] ?? "";
        }

        public void set_TextMatrix(int Row, int Col, string value)
        {
            cells[Row][Col] = value;
        }

        /// <summary>Whether the row's top lies within the control's height: the fixed row, then the rows from TopRow on.</summary>
        public bool get_RowIsVisible(int Index)
        {
            if (Index == 0) return true;
            return Index >= TopRow && (1 + Index - TopRow) * RowHeight < ClientSize.Height;
        }

        /// <summary>Whether the column starts within the control's width.</summary>
        public bool get_ColIsVisible(int Index)
        {
            int left = 0;
            for (int i = 0; i < Index; i++) left += widths[i];
            return left < ClientSize.Width;
        }

        public int get_ColWidth(int Index)
        {
            return widths[Index];
        }

        public void set_ColWidth(int Index, int value)
        {
            widths[Index] = value;
        }
    }
}
