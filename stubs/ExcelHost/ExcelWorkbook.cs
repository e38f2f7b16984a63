// Stand-in for Excel, the host program (not the product's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    public class ExcelWorkbook : Workbook
    {
        private readonly ExcelApplication _application;
        private readonly ExcelDocumentProperties _properties = new ExcelDocumentProperties();

        internal ExcelWorkbook(ExcelApplication application)
        {
            _application = application;
            Worksheets = new List<ExcelWorksheet>();
            // The name is "Book" plus four random hex digits; Excel numbers new workbooks Book1,
            // Book2 and so on.
            Name = "Book" + Guid.NewGuid().ToString("N").Substring(0, 4);
        }

        public string Name { get; internal set; }

        public List<ExcelWorksheet> Worksheets { get; private set; }

        public object CustomDocumentProperties
        {
            get { return _properties; }
        }

        public ExcelApplication Application
        {
            get { return _application; }
        }

        public ExcelWorksheet AddSheet(string name)
        {
            var sheet = new ExcelWorksheet(this, name);
            Worksheets.Add(sheet);
            return sheet;
        }

        /// <summary>
        /// Makes this workbook and its first sheet the active ones.
        /// </summary>
        public void Activate()
        {
            _application.ActiveWorkbook = this;
            // Always activates the first sheet; Excel returns to the sheet that was last active in
            // that workbook.
            if (Worksheets.Count > 0)
                Worksheets[0].Activate();
        }

        internal void ActivateSheet(ExcelWorksheet sheet)
        {
            _application.ActiveWorkbook = this;
            _application.ActiveSheet = sheet;
            _application.ActiveCell = sheet.Cell(1, 1);
        }

        /// <summary>
        /// Writes the workbook in the stand-in's own plain format: a line "[sheet]"
        /// per sheet, then a line "address&lt;TAB&gt;formula or value" per filled cell.
        /// </summary>
        public void SaveCopyAs(object Filename)
        {
            var text = new StringBuilder();
            foreach (var sheet in Worksheets)
            {
                text.AppendLine("[" + sheet.Name + "]");
                foreach (var cell in sheet.FilledCells)
                    text.AppendLine(ExcelWorksheet.Address(cell.Key.Item1, cell.Key.Item2) + "\t" + (cell.Value.Formula ?? Convert.ToString(cell.Value.Value)));
            }
            // Writes plain UTF-8 text rather than an Excel file format, and Load reads every
            // constant back as a string.
            File.WriteAllText((string)Filename, text.ToString(), Encoding.UTF8);
        }

        internal void Load(string path)
        {
            ExcelWorksheet sheet = null;
            foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
            {
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    sheet = AddSheet(line.Substring(1, line.Length - 2));
                }
                else if (sheet != null && line.Contains("\t"))
                {
                    var parts = line.Split(new[] { '\t' }, 2);
                    var cell = sheet.GetCell(parts[0]);
                    if (parts[1].StartsWith("="))
                        cell.Formula = parts[1];
                    else
                        cell.Value = parts[1];
                }
            }
            if (Worksheets.Count == 0)
                AddSheet("Sheet1");
        }
    }

    public class ExcelDocumentProperties : DocumentProperties
    {
        private readonly List<ExcelDocumentProperty> _items = new List<ExcelDocumentProperty>();

        public DocumentProperty Add(string Name, bool LinkToContent, object Type, object Value, object LinkSource)
        {
            var property = new ExcelDocumentProperty(Name) { Value = Value };
            _items.Add(property);
            return property;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.Cast<DocumentProperty>().GetEnumerator();
        }
    }

    public class ExcelDocumentProperty : DocumentProperty
    {
        internal ExcelDocumentProperty(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public object Value { get; set; }
    }
}
