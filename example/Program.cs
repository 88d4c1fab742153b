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
    }

    static void Show(string program, IApplication application)
    {
        IWorkSheet sheet = application.WorkBooks.Add().WorkSheets[1];
        sheet.Name = "Report";
        sheet.Range[1, 1].Value = "Total";
        sheet.Range["A2:B3"].Value = new object[,] { { 1.5, 2.5 }, { 3.5, 4.5 } };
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
