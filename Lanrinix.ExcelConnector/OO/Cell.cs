/*
 * Finds one cell of a UNO-style sheet from a 1-based row and column, stores the numbers 0-based
 * and fetches the cell once in the constructor; FormulaR1C1 converts and writes a formula using
 * those stored numbers.
 */
using System;
using Lanrinix.DynamicLinker;
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.OO
{
    internal class Cell
    {
        int column;
        int row;
        object cell;
        object workSheet;
        Cell(object obj) { 
            workSheet = obj;
        }

        public Cell(object obj, int row, int col)
        {
            this.workSheet = obj;
            this.row = row - 1;
            this.column = col - 1;

            // getCellByPosition takes the column first: Cell(sheet, 3, 2) stores row 2 and column
            // 1 and calls getCellByPosition(1, 2).
            this.cell = DynamicLink.Invoke(this.workSheet, "getCellByPosition", BindingFlags.InvokeMethod, this.column, this.row);
        }

        public object Object
        {
            get { return this.cell; }
        }
        public int Row
        {
            get { return this.row; }
            // Changing Row or Col does not fetch the cell again; only the numbers FormulaR1C1
            // passes to ConvertR1C1 change.
            set
            {
                this.row = value;
            }
        }
        public int Col
        {
            get { return this.column; }
            set { this.column = value; }
        }
        public string FormulaR1C1
        {
            set
            {
                string val = Consts.ConvertR1C1(value, row, column);
                val = val.Replace(',', ';');
                try
                {
                    DynamicLink.Invoke(cell, "setFormula", BindingFlags.InvokeMethod, val);
                }
                catch {
                    // The fallback turns each ';' into '.'; a second failure propagates to the
                    // caller.
                    DynamicLink.Invoke(cell, "setFormula", BindingFlags.InvokeMethod, val.Replace(';','.'));
                }
            }
        }
    }
}
