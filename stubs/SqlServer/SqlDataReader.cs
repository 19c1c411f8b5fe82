// Stand-in for System.Data.SqlClient over SQLite, for machines without SQL Server: a reader over
// result sets already read into memory (so no lock is held while the caller reads). Values have
// their column's declared type: bit → bool, int → int, decimal → decimal, datetime → DateTime,
// uniqueidentifier → Guid, nvarchar → string; expression columns keep SQLite's own type.
using System.Collections;
using System.Data.Common;
using System.Globalization;

namespace System.Data.SqlClient
{
    /// <summary>
    /// GetSchemaTable is not overridden, so DbDataReader's base version throws
    /// NotSupportedException, where SqlClient's reader returns a schema DataTable.
    /// </summary>
    public sealed class SqlDataReader : DbDataReader
    {
        private readonly Results results;
        private readonly SqlConnection closeWith;
        private int set;
        private int row = -1;
        private bool closed;

        internal SqlDataReader(Results results, SqlConnection closeWith)
        {
            this.results = results;
            this.closeWith = closeWith;
        }

        private ResultSet Current => set < results.Sets.Count ? results.Sets[set] : null;

        private object[] CurrentRow
        {
            get
            {
                var cur = Current;
                if (cur == null || row < 0 || row >= cur.Rows.Count)
                    throw new InvalidOperationException("Invalid attempt to read when no data is present.");
                return cur.Rows[row];
            }
        }

        public override int FieldCount => Current?.Names.Length ?? 0;
        public override bool HasRows => Current?.Rows.Count > 0;
        public override bool IsClosed => closed;
        public override int RecordsAffected => results.RecordsAffected;
        public override int Depth => 0;
        public override object this[int ordinal] => GetValue(ordinal);
        public override object this[string name] => GetValue(GetOrdinal(name));

        public override bool Read()
        {
            var cur = Current;
            if (cur == null) return false;
            if (row + 1 < cur.Rows.Count)
            {
                row++;
                return true;
            }
            row = cur.Rows.Count;
            return false;
        }

        public override bool NextResult()
        {
            if (set >= results.Sets.Count) return false;
            set++;
            row = -1;
            return set < results.Sets.Count;
        }

        public override string GetName(int ordinal) => Current.Names[ordinal];
        public override Type GetFieldType(int ordinal) => Current.Types[ordinal];
        public override string GetDataTypeName(int ordinal) => Current.TypeNames[ordinal];

        public override int GetOrdinal(string name)
        {
            var names = Current?.Names ?? Array.Empty<string>();
            int i = Array.IndexOf(names, name);
            if (i < 0) i = Array.FindIndex(names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (i < 0) throw new IndexOutOfRangeException(name);
            return i;
        }

        public override object GetValue(int ordinal) => CurrentRow[ordinal];

        public override int GetValues(object[] values)
        {
            var r = CurrentRow;
            int n = Math.Min(values.Length, r.Length);
            Array.Copy(r, values, n);
            return n;
        }

        public override bool IsDBNull(int ordinal) => GetValue(ordinal) is DBNull;

        /// <summary>
        /// Unlike SqlClient, whose typed getters throw InvalidCastException unless the value
        /// already has the asked type, this stub converts with Convert.ChangeType, so GetInt32 on a
        /// long column returns an int instead of failing.
        /// </summary>
        private T As<T>(int ordinal)
        {
            var v = GetValue(ordinal);
            return v is T t ? t : (T)System.Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture);
        }

        public override bool GetBoolean(int ordinal) => As<bool>(ordinal);
        public override byte GetByte(int ordinal) => As<byte>(ordinal);
        public override char GetChar(int ordinal) => As<char>(ordinal);
        public override DateTime GetDateTime(int ordinal) => As<DateTime>(ordinal);
        public override decimal GetDecimal(int ordinal) => As<decimal>(ordinal);
        public override double GetDouble(int ordinal) => As<double>(ordinal);
        public override float GetFloat(int ordinal) => As<float>(ordinal);
        public override short GetInt16(int ordinal) => As<short>(ordinal);
        public override int GetInt32(int ordinal) => As<int>(ordinal);
        public override long GetInt64(int ordinal) => As<long>(ordinal);
        public override string GetString(int ordinal) => As<string>(ordinal);

        /// <summary>
        /// A string that parses as a Guid is accepted here, where SqlClient's GetGuid throws
        /// InvalidCastException for a column that is not uniqueidentifier.
        /// </summary>
        public override Guid GetGuid(int ordinal) =>
            GetValue(ordinal) is Guid g ? g : Guid.Parse(GetValue(ordinal).ToString());

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            var data = (byte[])GetValue(ordinal);
            if (buffer == null) return data.Length;
            int n = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
            Array.Copy(data, dataOffset, buffer, bufferOffset, n);
            return n;
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            var data = GetString(ordinal);
            if (buffer == null) return data.Length;
            int n = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
            data.CopyTo((int)dataOffset, buffer, bufferOffset, n);
            return n;
        }

        public override IEnumerator GetEnumerator() => new DbEnumerator(this);

        public override void Close()
        {
            if (closed) return;
            closed = true;
            closeWith?.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }
    }
}
