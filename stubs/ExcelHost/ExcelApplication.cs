// Stand-in for Excel, the host program (not the product's code): a plain
// in-memory Excel that keeps workbooks of worksheets of cells and implements
// the interop interfaces that the add-in calls, so that its code runs here.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    public class ExcelApplication : Application
    {
        public ExcelApplication()
        {
            Workbooks = new ExcelWorkbooks(this);
            ActiveWindow = new ExcelWindow();
            MultiThreadedCalculation = new ExcelMultiThreadedCalculation();
            RTD = new ExcelRTD();
            Calculation = XlCalculation.xlCalculationAutomatic;
            ScreenUpdating = true;
        }

        public event AppEvents_SheetChangeEventHandler SheetChange;

        public Range ActiveCell { get; internal set; }

        public object ActiveSheet { get; internal set; }

        public Window ActiveWindow { get; private set; }

        public Workbook ActiveWorkbook { get; internal set; }

        public XlCalculation Calculation { get; set; }

        public MultiThreadedCalculation MultiThreadedCalculation { get; private set; }

        public RTD RTD { get; private set; }

        public bool ScreenUpdating { get; set; }

        public object StatusBar { get; set; }

        public Workbooks Workbooks { get; private set; }

        internal void OnSheetChange(ExcelWorksheet sheet, Range target)
        {
            var handler = SheetChange;
            if (handler != null)
                handler(sheet, target);
        }
    }

    public class ExcelWorkbooks : Workbooks
    {
        private readonly ExcelApplication _application;
        private readonly List<ExcelWorkbook> _items = new List<ExcelWorkbook>();

        internal ExcelWorkbooks(ExcelApplication application)
        {
            _application = application;
        }

        /// <summary>
        /// A new workbook with one sheet, or a copy of a file that SaveCopyAs wrote.
        /// </summary>
        public Workbook Add(object Template)
        {
            // Only the plain text format that SaveCopyAs writes can be read, and the workbook is
            // named after the file; Excel opens its own file formats and names a workbook made
            // from a template after the template, with a number appended.
            var workbook = new ExcelWorkbook(_application);
            var path = Template as string;
            if (!string.IsNullOrEmpty(path))
            {
                workbook.Load(path);
                workbook.Name = Path.GetFileName(path);
            }
            else
            {
                workbook.AddSheet("Sheet1");
            }
            _items.Add(workbook);
            workbook.Activate();
            return workbook;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class ExcelWindow : Window
    {
        /// <summary>
        /// These are only stored values; in Excel, setting FreezePanes actually freezes the panes
        /// at the split or the active cell.
        /// </summary>
        public bool FreezePanes { get; set; }

        public int SplitColumn { get; set; }

        public int SplitRow { get; set; }
    }

    public class ExcelMultiThreadedCalculation : MultiThreadedCalculation
    {
        public int ThreadCount { get; set; }
    }

    public class ExcelRTD : RTD
    {
        public int ThrottleInterval { get; set; }
    }
}
