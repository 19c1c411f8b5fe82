// Stand-in for System.Data.SqlClient over SQLite, for machines without SQL Server: a command's
// parameters. Names are looked up ignoring case and a leading '@', as SQL Server binds them.
using System.Collections;
using System.Data.Common;

namespace System.Data.SqlClient
{
    public sealed class SqlParameterCollection : DbParameterCollection
    {
        private readonly List<SqlParameter> items = new();

        internal SqlParameterCollection()
        {
        }

        public override int Count => items.Count;
        public override object SyncRoot => ((ICollection)items).SyncRoot;

        /// <summary>
        /// This accepts null and a parameter already held by another collection, where SqlClient
        /// throws ArgumentNullException or ArgumentException.
        /// </summary>
        public SqlParameter Add(SqlParameter value)
        {
            items.Add(value);
            return value;
        }

        public override int Add(object value)
        {
            items.Add((SqlParameter)value);
            return items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (var v in values) Add(v);
        }

        public override void Clear() => items.Clear();
        public override bool Contains(object value) => items.Contains(value as SqlParameter);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
        public override IEnumerator GetEnumerator() => items.GetEnumerator();
        public override int IndexOf(object value) => items.IndexOf(value as SqlParameter);

        public override int IndexOf(string parameterName)
        {
            string bare = Bare(parameterName);
            return items.FindIndex(p => string.Equals(Bare(p.ParameterName), bare, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value) => items.Insert(index, (SqlParameter)value);
        public override void Remove(object value) => items.Remove(value as SqlParameter);
        public override void RemoveAt(int index) => items.RemoveAt(index);
        public override void RemoveAt(string parameterName) => items.RemoveAt(Index(parameterName));
        protected override DbParameter GetParameter(int index) => items[index];
        protected override DbParameter GetParameter(string parameterName) => items[Index(parameterName)];
        protected override void SetParameter(int index, DbParameter value) => items[index] = (SqlParameter)value;
        protected override void SetParameter(string parameterName, DbParameter value) => items[Index(parameterName)] = (SqlParameter)value;

        private int Index(string parameterName)
        {
            int i = IndexOf(parameterName);
            if (i < 0) throw new IndexOutOfRangeException($"An SqlParameter with ParameterName '{parameterName}' is not contained by this SqlParameterCollection.");
            return i;
        }

        private static string Bare(string name) => (name ?? "").TrimStart('@');
    }
}
