// Stand-in for System.Data.SqlClient over SQLite, for machines without SQL Server: the error a
// failed command throws. Its Message carries SQLite's message.
using System.Data.Common;

namespace System.Data.SqlClient
{
    public sealed class SqlException : DbException
    {
        internal SqlException(string message, Exception inner = null) : base(message, inner)
        {
        }
    }
}
