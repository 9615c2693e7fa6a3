// Stand-in for adodb.dll (ActiveX Data Objects): a forward/backward recordset over rows held in
// memory, as Redemption's MAPITable.ExecSQL hands it back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ADODB
{
    public class Recordset
    {
        readonly string[] names;
        readonly List<object[]> rows;
        int position;

        public Recordset(string[] names, List<object[]> rows) { this.names = names; this.rows = rows; }

        public int RecordCount => rows.Count;
        public bool EOF => position >= rows.Count;
        public bool BOF => position < 0 || rows.Count == 0;
        public int AbsolutePosition => position + 1;
        public Fields Fields => new Fields(names, EOF || BOF ? null : rows[position]);

        public void MoveFirst() => position = 0;
        public void MoveNext() { if (EOF) throw new InvalidOperationException("Either BOF or EOF is True."); position++; }
        /// <summary>
        /// MovePrevious here never checks BOF and just steps back, unlike ADO, which raises an
        /// error when BOF is already true.
        /// </summary>
        public void MovePrevious() => position--;
        public void MoveLast() => position = rows.Count - 1;
        public void Close() => rows.Clear();
    }

    public class Fields : IEnumerable
    {
        readonly string[] names;
        readonly object[] row;

        internal Fields(string[] names, object[] row) { this.names = names; this.row = row; }

        public int Count => names.Length;

        /// <summary>By 0-based index or by name (case-insensitive).</summary>
        public Field this[object Index]
        {
            get
            {
                int i = Index is int n ? n : Array.FindIndex(names, x => string.Equals(x, Convert.ToString(Index), StringComparison.OrdinalIgnoreCase));
                if (i < 0 || i >= names.Length) throw new ArgumentException("Item cannot be found in the collection: " + Index);
                if (row == null) throw new InvalidOperationException("Either BOF or EOF is True.");
                return new Field(names[i], row[i]);
            }
        }

        public IEnumerator GetEnumerator() => Enumerable.Range(0, names.Length).Select(i => this[i]).ToList().GetEnumerator();
    }

    public class Field
    {
        internal Field(string name, object value) { Name = name; Value = value; }

        public string Name { get; }
        public object Value { get; }
    }
}
