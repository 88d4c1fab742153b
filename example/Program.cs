using System;
using Lanrinix.ExcelConnector.Interfaces;

// Writes a few values, a formula and a rounded value through the connector, and prints what it
// reads back.
class Program
{
    static void Main()
    {
        var excel = new Lanrinix.ExcelConnector.MSO.Application();
        Show("Excel", excel);
        excel.Quit();
        excel.Disconnect();

        var calc = new Lanrinix.ExcelConnector.OO.Application();
        Show("Calc", calc);
        calc.Disconnect();
    }

    static void Show(string program, IApplication application)
    {
        IWorkSheet sheet = application.WorkBooks.Add().WorkSheets[1];
        sheet.Name = "Report";
        sheet.Range[1, 1].Value = "Total";
        // A block indexed from 1, as the spreadsheet programs hand it out.
        var block = (object[,])Array.CreateInstance(typeof(object), new[] { 2, 2 }, new[] { 1, 1 });
        block[1, 1] = 1.5;
        block[1, 2] = 2.5;
        block[2, 1] = 3.5;
        block[2, 2] = 4.5;
        sheet.Range["A2:B3"].Value = block;
        sheet.Range[4, 1].FormulaR1C1 = "=SUM(R[-2]C,R[-1]C)";
        sheet.Range[4, 2].RoundValue(3.14159, 2);

        Console.WriteLine("{0}, sheet {1}:", program, sheet.Name);
        Console.WriteLine("  A1 value: {0}", sheet.Range["A1"].Value);
        Console.WriteLine("  A2 value: {0}, B3 value: {1}", sheet.Range[2, 1].Value, sheet.Range[3, 2].Value);
        Console.WriteLine("  A4 text: {0}", sheet.Range[4, 1].Text);
        Console.WriteLine("  B4 text: {0}", sheet.Range[4, 2].Text);
        Console.WriteLine("  block address: {0}", sheet.Range["A2:B3"].Address);
    }
}
