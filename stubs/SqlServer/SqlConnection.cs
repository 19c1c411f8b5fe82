// Stand-in for System.Data.SqlClient over SQLite, for machines without SQL Server.
//
// How it stores data: the environment variable SQLSERVER_STANDIN_DIR names the data folder
// (default: SqlServerData beside the program), read on every Open. One folder is one SQL Server
// instance: the connection string's server, database and user are ignored. Each schema the code
// names (ACC, DST, FMK, GNR, INV, RPA, SLS, dbo, General) is a SQLite file in that folder, attached
// under its name; [Temp_db].[dbo].[X] reaches the same dbo.X. A new folder gets the ERP's tables
// from schema.sql; views are TEMP views made on every open (see schema.sql). The T-SQL rewrites
// are in TSqlRewriter, locking and transactions in Engine, value conversions in SqlValues.
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;

namespace System.Data.SqlClient
{
    public sealed class SqlConnection : DbConnection
    {
        private string connectionString;
        private ConnectionState state = ConnectionState.Closed;

        internal Engine Engine { get; private set; }

        /// <summary>The transaction begun on this connection, while it is open.</summary>
        internal SqlTransaction OpenTransaction { get; set; }

        public SqlConnection()
        {
        }

        public SqlConnection(string connectionString)
        {
            this.connectionString = connectionString;
        }

        [AllowNull]
        public override string ConnectionString
        {
            get => connectionString ?? "";
            set => connectionString = value;
        }

        public override string Database => "";
        public override string DataSource => Engine?.Folder ?? "";
        public override string ServerVersion => "16.00.1000";
        public override ConnectionState State => state;

        /// <summary>All databases live in the one folder; nothing to switch.</summary>
        public override void ChangeDatabase(string databaseName)
        {
        }

        public override void Open()
        {
            if (state == ConnectionState.Open)
                throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
            try
            {
                Engine = Engine.ForCurrentFolder();
            }
            catch (Microsoft.Data.Sqlite.SqliteException e)
            {
                throw new SqlException(e.Message, e);
            }
            state = ConnectionState.Open;
        }

        /// <summary>Closing with a transaction still open rolls it back, as SQL Server does.</summary>
        public override void Close()
        {
            var tx = OpenTransaction;
            OpenTransaction = null;
            state = ConnectionState.Closed;
            try { tx?.RollbackOnClose(); } catch (SqlException) { }
        }

        public new SqlTransaction BeginTransaction() => BeginTransaction(IsolationLevel.Unspecified);

        public new SqlTransaction BeginTransaction(IsolationLevel iso) => (SqlTransaction)BeginDbTransaction(iso);

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            CheckCanBegin();
            var tx = Engine.Begin(this, isolationLevel);
            OpenTransaction = tx;
            return tx;
        }

        /// <summary>Runs synchronously up to the wait, so the transaction's flow token is set in
        /// the caller's flow (see Engine).</summary>
        protected override ValueTask<DbTransaction> BeginDbTransactionAsync(IsolationLevel isolationLevel, CancellationToken cancellationToken)
        {
            CheckCanBegin();
            var pending = Engine.BeginAsync(this, isolationLevel, cancellationToken);
            if (pending.IsCompletedSuccessfully)
            {
                OpenTransaction = (SqlTransaction)pending.Result;
                return pending;
            }
            return new ValueTask<DbTransaction>(Remember(pending));
        }

        private async Task<DbTransaction> Remember(ValueTask<DbTransaction> pending)
        {
            var tx = await pending.ConfigureAwait(false);
            OpenTransaction = (SqlTransaction)tx;
            return tx;
        }

        private void CheckCanBegin()
        {
            if (state != ConnectionState.Open)
                throw new InvalidOperationException("BeginTransaction requires an open and available Connection. The connection's current state is closed.");
            if (OpenTransaction != null)
                throw new InvalidOperationException("SqlConnection does not support parallel transactions.");
        }

        public new SqlCommand CreateCommand() => new() { Connection = this };

        protected override DbCommand CreateDbCommand() => CreateCommand();

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }
    }
}
