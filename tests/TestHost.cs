using System;
using System.IO;
using System.Linq;
using Brivovo.Renmevio.Excel.BLL;
using Brivovo.Renmevio.Office.Data;
using ExcelHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Brivovo.Renmevio.Excel.BLL.Tests
{
    /// <summary>
    /// The tests' data in the add-in's database, and one stand-in Excel that the add-in was started in.
    /// </summary>
    public static class TestHost
    {
        /// <summary>
        /// Data script and add-in load run once per test run, on first use of Excel. If this
        /// throws, Lazy keeps the exception and every later access rethrows it.
        /// </summary>
        private static readonly Lazy<ExcelApplication> _excel = new Lazy<ExcelApplication>(() =>
        {
            using (var connection = Database.Open())
            using (var command = connection.CreateCommand())
            {
                // The script is read from the test output folder and runs before the add-in loads.
                command.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData.sql"));
                command.ExecuteNonQuery();
            }
            var excel = new ExcelApplication();
            excel.Workbooks.Add(null);
            ExcelAddIn.Load(excel);
            return excel;
        });

        public static ExcelApplication Excel
        {
            get { return _excel.Value; }
        }

        /// <summary>
        /// Whether a form, such as the wait dialog, is still shown.
        /// </summary>
        public static bool AnyFormVisible
        {
            get { return System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Any(form => form.Visible); }
        }

        /// <summary>
        /// A new active sheet of the started Excel.
        /// </summary>
        public static ExcelWorksheet NewSheet()
        {
            // A Guid in "N" form makes each sheet name unique, so sheets left by earlier tests
            // never clash.
            var sheet = ((ExcelWorkbook)Excel.ActiveWorkbook).AddSheet("Sheet" + Guid.NewGuid().ToString("N"));
            sheet.Activate();
            return sheet;
        }
    }
}
