// Stand-in for Microsoft.Office.Interop.Excel (Microsoft Excel's object model), the members that
// 019 EMEClassLibrary and 022 ReplyEmailsExcelAddin call. Workbooks, sheets and cells are held in
// memory; a workbook is saved as a text file: "#Keywords", "#Comments", "#Title" lines, then per
// sheet a "#Sheet<TAB>name" line followed by its rows, cells separated by tabs (\t \n \r \\ and a
// leading # escaped with a backslash). Open reads that file back. The version is EXCEL_VERSION (default 14.0,
// Excel 2010); the command bars (menus and toolbars of Excel before 2007) are Office core's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application() { Workbooks = new Workbooks(this); }
        public string Version { get { return Environment.GetEnvironmentVariable("EXCEL_VERSION") ?? "14.0"; } }
        public Microsoft.Office.Core.CommandBars CommandBars { get; } = new Microsoft.Office.Core.CommandBars();
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; } = true;
        public bool ScreenUpdating { get; set; } = true;
        public Workbooks Workbooks { get; private set; }
        public Workbook ActiveWorkbook { get; internal set; }
        public object ActiveSheet { get { return ActiveWorkbook == null ? null : ActiveWorkbook.ActiveSheet; } }
        /// <summary>The selected range of the active sheet (A1 until something is selected).</summary>
        public object Selection { get { var s = ActiveSheet as Worksheet; return s == null ? null : s.selection; } }
        /// <summary>
        /// Every unsaved change is dropped, where Excel asks about changed workbooks while alerts
        /// are on.
        /// </summary>
        public void Quit() { foreach (Workbook wb in Workbooks.ToList()) wb.Close(false); }
    }

    public class Workbooks : IEnumerable
    {
        private readonly List<Workbook> books = new List<Workbook>();
        internal Workbooks(Application app) { Application = app; }
        public Application Application { get; private set; }
        public int Count { get { return books.Count; } }
        /// <summary>
        /// Names match exactly and a missing one throws InvalidOperationException, where Excel
        /// ignores case and raises a COM error.
        /// </summary>
        public Workbook this[object index] { get { return index is string ? books.First(b => b.Name == (string)index) : books[Convert.ToInt32(index) - 1]; } }
        internal List<Workbook> ToList() { return new List<Workbook>(books); }
        internal void Remove(Workbook wb) { books.Remove(wb); if (Application.ActiveWorkbook == wb) Application.ActiveWorkbook = books.LastOrDefault(); }
        public IEnumerator GetEnumerator() { return books.GetEnumerator(); }

        public Workbook Add(object Template = null)
        {
            // Template is ignored, and the book gets one sheet and a name taken from the count of
            // open books, where Excel uses the template and keeps numbering new books through the
            // session.
            var wb = new Workbook(Application, "Book" + (books.Count + 1));
            wb.Worksheets.Add();
            books.Add(wb);
            Application.ActiveWorkbook = wb;
            return wb;
        }

        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null)
        {
            string path = System.IO.Path.GetFullPath(Filename);
            var wb = new Workbook(Application, System.IO.Path.GetFileName(path)) { FullName = path };
            Worksheet sheet = null;
            // Only this tab text format is read, and UpdateLinks and ReadOnly are ignored; every
            // cell comes back as a string, where Excel restores numbers and dates.
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                if (line.StartsWith("#"))
                {
                    int tab = line.IndexOf('\t');
                    string key = tab < 0 ? line.Substring(1) : line.Substring(1, tab - 1), value = tab < 0 ? "" : Unescape(line.Substring(tab + 1));
                    if (key == "Sheet") { sheet = wb.Worksheets.Add(); sheet.Name = value; }
                    else if (key == "Keywords") wb.Keywords = value;
                    else if (key == "Comments") wb.Comments = value;
                    else if (key == "Title") wb.Title = value;
                    continue;
                }
                if (sheet == null) sheet = wb.Worksheets.Add();
                int row = sheet.UsedRows + 1;
                string[] cells = line.Split('\t');
                sheet.rows[row] = new SortedDictionary<int, object>();
                for (int c = 0; c < cells.Length; c++)
                    if (cells[c].Length > 0) sheet.rows[row][c + 1] = Unescape(cells[c]);
            }
            if (wb.Worksheets.Count == 0) wb.Worksheets.Add();
            wb.Saved = true;
            books.Add(wb);
            Application.ActiveWorkbook = wb;
            return wb;
        }

        internal static string Escape(string s)
        {
            s = s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
            return s.StartsWith("#") ? "\\" + s : s;
        }

        internal static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char n = s[++i];
                sb.Append(n == 't' ? '\t' : n == 'r' ? '\r' : n == 'n' ? '\n' : n);
            }
            return sb.ToString();
        }
    }

    public class Workbook
    {
        internal Workbook(Application app, string name) { Application = app; Name = name; FullName = name; Worksheets = new Sheets(this); }
        public Application Application { get; private set; }
        public string Name { get; private set; }
        public string FullName { get; internal set; }
        public string Path { get { return System.IO.Path.GetDirectoryName(FullName) ?? ""; } }
        public string Keywords { get; set; } = "";
        public string Comments { get; set; } = "";
        public string Title { get; set; } = "";
        public bool Saved { get; set; }
        public Sheets Worksheets { get; private set; }
        public Sheets Sheets { get { return Worksheets; } }
        public object ActiveSheet { get; internal set; }

        public void SaveAs(object Filename, object FileFormat = null, object Password = null)
        {
            string path = System.IO.Path.GetFullPath((string)Filename);
            // With alerts on, an existing file throws where Excel asks whether to replace it;
            // FileFormat and Password are ignored.
            if (File.Exists(path) && Application.DisplayAlerts && !string.Equals(path, FullName))
                throw new IOException("A file named '" + path + "' already exists in this location.");
            FullName = path;
            Name = System.IO.Path.GetFileName(path);
            Save();
        }

        public void Save()
        {
            if (!System.IO.Path.IsPathRooted(FullName)) throw new InvalidOperationException("The workbook has never been saved: use SaveAs.");
            var lines = new List<string> { "#Keywords\t" + Workbooks.Escape(Keywords ?? ""), "#Comments\t" + Workbooks.Escape(Comments ?? ""), "#Title\t" + Workbooks.Escape(Title ?? "") };
            foreach (Worksheet sheet in Worksheets)
            {
                lines.Add("#Sheet\t" + Workbooks.Escape(sheet.Name));
                int cols = sheet.UsedColumns;
                for (int r = 1; r <= sheet.UsedRows; r++)
                {
                    var cells = new string[cols];
                    for (int c = 1; c <= cols; c++) cells[c - 1] = Workbooks.Escape(Range.Format(sheet.Get(r, c)));
                    lines.Add(string.Join("\t", cells));
                }
            }
            File.WriteAllLines(FullName, lines, new UTF8Encoding(false));
            Saved = true;
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            // Without SaveChanges the changes are dropped, where Excel asks the user whether to
            // save them.
            if (SaveChanges is bool && (bool)SaveChanges)
            {
                if (Filename is string) SaveAs(Filename); else Save();
            }
            Application.Workbooks.Remove(this);
        }
    }

    public class Sheets : IEnumerable
    {
        private readonly List<Worksheet> sheets = new List<Worksheet>();
        private readonly Workbook book;
        internal Sheets(Workbook wb) { book = wb; }
        public int Count { get { return sheets.Count; } }
        public object this[object index] { get { return index is string ? sheets.First(s => s.Name == (string)index) : sheets[Convert.ToInt32(index) - 1]; } }
        public IEnumerator GetEnumerator() { return sheets.GetEnumerator(); }

        public Worksheet Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            // Before, After, Count and Type are ignored: one sheet always goes last, where Excel
            // puts it before the active sheet by default.
            var sheet = new Worksheet(book, "Sheet" + (sheets.Count + 1));
            sheets.Add(sheet);
            book.ActiveSheet = sheet;
            return sheet;
        }
    }

    public class Worksheet
    {
        internal const int MaxRows = 1048576, MaxColumns = 16384;
        internal readonly SortedDictionary<int, SortedDictionary<int, object>> rows = new SortedDictionary<int, SortedDictionary<int, object>>();
        internal Range selection;
        internal Worksheet(Workbook wb, string name) { Parent = wb; Name = name; selection = new Range(this, 1, 1, 1, 1, false); }
        public Workbook Parent { get; private set; }
        public string Name { get; set; }
        public Range Cells { get { return new Range(this, 1, 1, MaxRows, MaxColumns, false); } }
        public Range Rows { get { return new Range(this, 1, 1, MaxRows, MaxColumns, true); } }
        /// <summary>
        /// The range always starts at A1, where Excel's used range begins at the first used cell.
        /// </summary>
        public Range UsedRange { get { return new Range(this, 1, 1, Math.Max(1, UsedRows), Math.Max(1, UsedColumns), false); } }
        public void Activate() { Parent.ActiveSheet = this; }

        internal int UsedRows { get { return rows.Where(r => r.Value.Count > 0).Select(r => r.Key).DefaultIfEmpty(0).Max(); } }
        internal int UsedColumns { get { return rows.Values.SelectMany(r => r.Keys).DefaultIfEmpty(0).Max(); } }

        internal object Get(int row, int col)
        {
            SortedDictionary<int, object> r;
            object v;
            return rows.TryGetValue(row, out r) && r.TryGetValue(col, out v) ? v : null;
        }

        internal void Set(int row, int col, object value)
        {
            SortedDictionary<int, object> r;
            if (!rows.TryGetValue(row, out r)) rows[row] = r = new SortedDictionary<int, object>();
            if (value == null || (value is string && ((string)value).Length == 0)) r.Remove(col); else r[col] = value;
            Parent.Saved = false;
        }

        internal void InsertRows(int at, int count)
        {
            if (rows.Keys.Any(k => k > MaxRows - count && rows[k].Count > 0))
                throw new InvalidOperationException("To prevent possible loss of data, Excel cannot shift nonblank cells off of the worksheet.");
            foreach (int k in rows.Keys.Where(k => k >= at).OrderByDescending(k => k).ToList())
            {
                rows[k + count] = rows[k];
                rows.Remove(k);
            }
            Parent.Saved = false;
        }
    }

    /// <summary>A block of cells (Row..Row2, Column..Column2); byRows when it came from Rows.</summary>
    public class Range : IEnumerable
    {
        private readonly Worksheet sheet;
        private readonly int row2, col2;
        private readonly bool byRows;
        internal Range(Worksheet ws, int row, int col, int row2, int col2, bool byRows)
        {
            sheet = ws; Row = row; Column = col; this.row2 = row2; this.col2 = col2; this.byRows = byRows;
        }
        public Worksheet Worksheet { get { return sheet; } }
        public int Row { get; private set; }
        public int Column { get; private set; }
        public Range Rows { get { return new Range(sheet, Row, Column, row2, col2, true); } }
        public Range Cells { get { return new Range(sheet, Row, Column, row2, col2, false); } }
        public int Count { get { return byRows ? row2 - Row + 1 : (row2 - Row + 1) * (col2 - Column + 1); } }
        public Areas Areas { get { return new Areas(this); } }

        /// <summary>Rows[i] is the i-th row, Rows["i:j"] rows i to j; otherwise [row, column] is the cell at that offset.</summary>
        public object this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                string[] span = byRows ? Convert.ToString(RowIndex).Split(':') : new string[0];
                if (span.Length == 2) return new Range(sheet, Row + int.Parse(span[0]) - 1, Column, Row + int.Parse(span[1]) - 1, col2, false);
                int r = Convert.ToInt32(RowIndex);
                if (ColumnIndex == null || ColumnIndex is System.Reflection.Missing)
                {
                    if (byRows) return new Range(sheet, Row + r - 1, Column, Row + r - 1, col2, false);
                    int width = col2 - Column + 1;
                    return Cell(Row + (r - 1) / width, Column + (r - 1) % width);
                }
                return Cell(Row + r - 1, Column + Convert.ToInt32(ColumnIndex) - 1);
            }
        }

        private Range Cell(int r, int c) { return new Range(sheet, r, c, r, c, false); }

        public object Value2
        {
            get
            {
                // Dates come back as the stored DateTime values, where Excel's Value2 gives them
                // as serial numbers.
                if (Row == row2 && Column == col2) return sheet.Get(Row, Column);
                var values = (object[,])Array.CreateInstance(typeof(object), new[] { row2 - Row + 1, col2 - Column + 1 }, new[] { 1, 1 });
                for (int r = Row; r <= row2; r++) for (int c = Column; c <= col2; c++) values[r - Row + 1, c - Column + 1] = sheet.Get(r, c);
                return values;
            }
            set
            {
                var values = value as object[,];
                for (int r = Row; r <= row2; r++)
                    for (int c = Column; c <= col2; c++)
                        sheet.Set(r, c, values == null ? value : values[values.GetLowerBound(0) + r - Row, values.GetLowerBound(1) + c - Column]);
            }
        }
        public object Value { get { return Value2; } set { Value2 = value; } }
        /// <summary>
        /// Fixed invariant formatting is used, where Excel shows the cell's number format.
        /// </summary>
        public string Text { get { return Format(sheet.Get(Row, Column)); } }

        /// <summary>Inserts as many whole rows as this range spans, above it; cells below move down.</summary>
        public object Insert(object Shift = null, object CopyOrigin = null)
        {
            // Shift and CopyOrigin are ignored and whole rows are always inserted, where Excel
            // shifts only the range's own cells for a partial range.
            sheet.InsertRows(Row, row2 - Row + 1);
            return true;
        }

        public object Select() { sheet.selection = this; sheet.Activate(); return true; }

        public IEnumerator GetEnumerator()
        {
            for (int r = Row; r <= row2; r++)
            {
                if (byRows) { yield return new Range(sheet, r, Column, r, col2, false); continue; }
                for (int c = Column; c <= col2; c++) yield return Cell(r, c);
            }
        }

        internal static string Format(object v)
        {
            if (v == null) return "";
            if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss");
            return Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public class Areas : IEnumerable
    {
        private readonly Range range;
        internal Areas(Range r) { range = r; }
        public int Count { get { return 1; } }
        public Range this[int Index] { get { if (Index != 1) throw new ArgumentOutOfRangeException("Index"); return range; } }
        public IEnumerator GetEnumerator() { yield return range; }
    }
}
