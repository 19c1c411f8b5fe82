// Stand-in for System.Data.SqlClient over SQLite, for machines without SQL Server: a command
// parameter. Only the value and the name matter; the name binds to the SQL's @name whatever the
// case, with or without '@' (Dapper passes both).
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;

namespace System.Data.SqlClient
{
    public sealed class SqlParameter : DbParameter
    {
        private string parameterName = "";
        private string sourceColumn = "";

        public SqlParameter()
        {
        }

        public SqlParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public override DbType DbType { get; set; } = DbType.String;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }

        [AllowNull]
        public override string ParameterName { get => parameterName; set => parameterName = value ?? ""; }

        public override int Size { get; set; }
        public override byte Precision { get; set; }
        public override byte Scale { get; set; }

        [AllowNull]
        public override string SourceColumn { get => sourceColumn; set => sourceColumn = value ?? ""; }

        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }
        public override void ResetDbType() => DbType = DbType.String;
    }
}
