// Stand-in for System.Data.SqlClient over SQLite, for machines without SQL Server: a T-SQL batch
// and its parameters, run through the connection's engine (CommandType Text only).
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;

namespace System.Data.SqlClient
{
    /// <summary>
    /// Imitates SqlClient's SqlCommand: each Execute method first checks the command as Validate
    /// does, then passes it to the connection's engine, which returns every result set already read
    /// into memory, and readers are built over those results.
    /// </summary>
    public sealed class SqlCommand : DbCommand
    {
        private string commandText = "";
        private SqlTransaction transaction;
        private readonly SqlParameterCollection parameters = new();

        public SqlCommand()
        {
        }

        public SqlCommand(string cmdText)
        {
            CommandText = cmdText;
        }

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public SqlCommand(string cmdText, SqlConnection connection, SqlTransaction transaction)
        {
            CommandText = cmdText;
            Connection = connection;
            Transaction = transaction;
        }

        [AllowNull]
        public override string CommandText { get => commandText; set => commandText = value ?? ""; }

        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new SqlConnection Connection { get; set; }

        protected override DbConnection DbConnection
        {
            get => Connection;
            set => Connection = (SqlConnection)value;
        }

        public new SqlParameterCollection Parameters => parameters;
        protected override DbParameterCollection DbParameterCollection => parameters;

        /// <summary>A completed transaction reads back as null, as in SqlClient.</summary>
        public new SqlTransaction Transaction
        {
            get => transaction is { IsCompleted: true } ? null : transaction;
            set => transaction = value;
        }

        protected override DbTransaction DbTransaction
        {
            get => Transaction;
            set => Transaction = (SqlTransaction)value;
        }

        /// <summary>
        /// Does nothing in this stub, unlike SqlClient, whose Cancel tries to stop a running
        /// command.
        /// </summary>
        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        public new SqlParameter CreateParameter() => new();
        protected override DbParameter CreateDbParameter() => CreateParameter();

        public override int ExecuteNonQuery() => Run(nameof(ExecuteNonQuery)).RecordsAffected;

        /// <summary>Null for an INSERT, UPDATE or DELETE; for "INSERT …; SELECT …" the SELECT's value.</summary>
        public override object ExecuteScalar() => Run(nameof(ExecuteScalar)).Scalar;

        public new SqlDataReader ExecuteReader() => ExecuteReader(CommandBehavior.Default);

        public new SqlDataReader ExecuteReader(CommandBehavior behavior) =>
            new(Run(nameof(ExecuteReader)), behavior.HasFlag(CommandBehavior.CloseConnection) ? Connection : null);

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => ExecuteReader(behavior);

        public override async Task<int> ExecuteNonQueryAsync(CancellationToken cancellationToken) =>
            (await RunAsync(nameof(ExecuteNonQuery), cancellationToken).ConfigureAwait(false)).RecordsAffected;

        public override async Task<object> ExecuteScalarAsync(CancellationToken cancellationToken) =>
            (await RunAsync(nameof(ExecuteScalar), cancellationToken).ConfigureAwait(false)).Scalar;

        protected override async Task<DbDataReader> ExecuteDbDataReaderAsync(CommandBehavior behavior, CancellationToken cancellationToken) =>
            new SqlDataReader(await RunAsync(nameof(ExecuteReader), cancellationToken).ConfigureAwait(false),
                behavior.HasFlag(CommandBehavior.CloseConnection) ? Connection : null);

        private Results Run(string method) => Connection.Engine.Execute(Validate(method));

        private Task<Results> RunAsync(string method, CancellationToken cancel) =>
            Connection.Engine.ExecuteAsync(Validate(method), cancel);

        /// <summary>SqlClient's checks before a command runs.</summary>
        private SqlCommand Validate(string method)
        {
            if (Connection == null)
                throw new InvalidOperationException($"{method}: Connection property has not been initialized.");
            if (Connection.State != ConnectionState.Open)
                throw new InvalidOperationException($"{method} requires an open and available Connection. The connection's current state is closed.");
            // SqlClient also runs CommandType.StoredProcedure commands, while this stub refuses
            // every type but Text with NotSupportedException.
            if (CommandType != CommandType.Text)
                throw new NotSupportedException("The SQL Server stand-in runs CommandType.Text only.");
            var tx = Transaction;
            if (tx == null && Connection.OpenTransaction != null)
                throw new InvalidOperationException($"{method} requires the command to have a transaction when the connection assigned to the command is in a pending local transaction.  The Transaction property of the command has not been initialized.");
            if (tx != null && tx.Connection != Connection)
                throw new InvalidOperationException("The transaction is either not associated with the current connection or has been completed.");
            return this;
        }
    }
}
