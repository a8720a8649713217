// Stand-in for Excel, a host program that can't be had here (no COM under Mono). Not a rebuild:
// only what ShowPatternInExcel calls. It keeps the values written into cells, and SaveAs writes
// them as tab-separated rows (row 1 first, columns A, B, ...), then one line a chart with its type
// and source range, such as "xlXYScatterLines A1:B3".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSheetType { xlWorksheet }

    public enum XlChartType { xlXYScatterLines }

    public enum XlFileFormat { xlExcel8 }

    public enum XlSaveAsAccessMode { xlNoChange }

    public class Application
    {
        public Workbooks Workbooks { get; private set; }

        public object ActiveSheet { get; internal set; }

        public Application()
        {
            Workbooks = new Workbooks(this);
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Workbooks
    {
        private readonly Application application;

        internal Workbooks(Application application)
        {
            this.application = application;
        }

        public Workbook Add(object template)
        {
            var workbook = new Workbook();
            application.ActiveSheet = workbook.Sheet;
            return workbook;
        }
    }

    public class Workbook
    {
        internal readonly Worksheet Sheet = new Worksheet();

        /// <summary>
        /// FileFormat and every other option are ignored here, and the file is always plain text,
        /// unlike Excel, which writes a workbook in the requested format such as xlExcel8.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage,
            object TextVisualLayout, object Local)
        {
            var lines = new List<string>();
            if (Sheet.Cells.Count > 0)
            {
                var lastRow = Sheet.Cells.Keys.Max(cell => cell.Item1);
                var lastColumn = Sheet.Cells.Keys.Max(cell => cell.Item2);
                for (var row = 1; row <= lastRow; row++)
                {
                    var values = new List<string>();
                    for (var column = 1; column <= lastColumn; column++)
                    {
                        object value;
                        Sheet.Cells.TryGetValue(Tuple.Create(row, column), out value);
                        values.Add(Convert.ToString(value, CultureInfo.InvariantCulture));
                    }
                    lines.Add(string.Join("\t", values));
                }
            }
            foreach (var chartObject in Sheet.Charts)
            {
                var chart = chartObject.Chart;
                lines.Add(chart.ChartType + " " + (chart.Source == null ? "" : chart.Source.Address));
            }
            File.WriteAllLines((string)Filename, lines);
        }

        /// <summary>
        /// The body is empty in this stub, unlike Excel, which closes the workbook and, depending
        /// on SaveChanges, may save it first.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
        }
    }

    public class Worksheet
    {
        internal readonly Dictionary<Tuple<int, int>, object> Cells = new Dictionary<Tuple<int, int>, object>();
        internal readonly List<ChartObject> Charts = new List<ChartObject>();

        public Range get_Range(object Cell1, object Cell2)
        {
            var address = Cell2 is string ? Cell1 + ":" + Cell2 : (string)Cell1;
            return new Range(this, address);
        }

        /// <summary>
        /// Index is ignored and the whole collection always comes back, unlike Excel, where an
        /// index returns a single chart object.
        /// </summary>
        public object ChartObjects(object Index)
        {
            return new ChartObjects(this);
        }
    }

    public class Range
    {
        private readonly Worksheet sheet;

        public string Address { get; private set; }

        internal Range(Worksheet sheet, string address)
        {
            this.sheet = sheet;
            Address = address;
        }

        /// <summary>
        /// Writes the value into every cell of the range, such as "A1" or "A1:B3".
        /// </summary>
        public void set_Value(object RangeValueDataType, object value)
        {
            var corners = Address.Split(':').Select(ParseCell).ToList();
            var first = corners.First();
            var last = corners.Last();
            for (var row = first.Item1; row <= last.Item1; row++)
            {
                for (var column = first.Item2; column <= last.Item2; column++)
                {
                    sheet.Cells[Tuple.Create(row, column)] = value;
                }
            }
        }

        /// <summary>
        /// "B12" gives row 12, column 2.
        /// </summary>
        private static Tuple<int, int> ParseCell(string cell)
        {
            // Absolute addresses such as "$A$1" throw here, while Excel accepts them.
            var m = Regex.Match(cell.ToUpperInvariant(), "^([A-Z]+)([0-9]+)$");
            if (!m.Success)
            {
                throw new ArgumentException("Not a cell address: " + cell);
            }
            var column = m.Groups[1].Value.Aggregate(0, (number, letter) => number * 26 + letter - 'A' + 1);
            return Tuple.Create(int.Parse(m.Groups[2].Value), column);
        }
    }

    public class ChartObjects
    {
        private readonly Worksheet sheet;

        internal ChartObjects(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public ChartObject Add(double Left, double Top, double Width, double Height)
        {
            var chartObject = new ChartObject();
            sheet.Charts.Add(chartObject);
            return chartObject;
        }
    }

    public class ChartObject
    {
        public Chart Chart { get; private set; }

        internal ChartObject()
        {
            Chart = new Chart();
        }
    }

    public class Chart
    {
        internal Range Source;

        public XlChartType ChartType { get; set; }

        public void SetSourceData(Range Source, object PlotBy)
        {
            this.Source = Source;
        }
    }
}
