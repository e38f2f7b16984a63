using System;
using System.IO;
using System.Linq;
using Brivovo.Renmevio.Excel.BLL;
using Brivovo.Renmevio.Office.Data;
using ExcelHost;

// Does the host's part: the stand-in Excel on the sample data service, the
// add-in's start, each formula of the command line entered into a cell, and
// the sheet's filled cells printed.
public static class Program
{
    public static void Main(string[] args)
    {
        using (var connection = Database.Open())
        using (var command = connection.CreateCommand())
        {
            command.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleData.sql"));
            command.ExecuteNonQuery();
        }

        var excel = new ExcelApplication();
        var workbook = (ExcelWorkbook)excel.Workbooks.Add(null);
        var sheet = workbook.Worksheets[0];
        ExcelAddIn.Load(excel);

        var row = 1;
        foreach (var formula in args)
        {
            var cell = sheet.Cell(row, 1);
            cell.Formula = formula;
            row = sheet.FilledCells.Max(c => c.Key.Item1) + 2;
        }

        Console.Write(sheet.Print());
    }
}
