/*
 * Declares the form's grid-navigation members: a four-way direction enum, a delegate type that
 * takes a grid plus a column and row index, a static instance bound to setGridCell, and static
 * last row and last column, both starting at 0.
 */
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Drawing.Printing;
using System.Reflection.Emit;

namespace com.ZenleTo.ESLScore
{
    public partial class ESLScoreForm : Form
    {
        enum Direction { Up, Down, Left, Right }
        private delegate void SetColumnAndRowOnGrid(DataGridView grid, int columnIndex, int rowIndex);
        private static SetColumnAndRowOnGrid setCellMethod = new SetColumnAndRowOnGrid(setGridCell);
        private static int _lastRow = 0;
        private static int _lastCol = 0;
    }
}
