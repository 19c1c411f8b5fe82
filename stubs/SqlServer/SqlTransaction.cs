// Stand-in for System.Data.SqlClient over SQLite, for machines without SQL Server: a local
// transaction. Commit/Rollback end it; disposing it while still open rolls it back.
using System.Data.Common;

namespace System.Data.SqlClient
{
    /// <summary>
    /// SqlClient's Save(name) and Rollback(name) for named savepoints are not provided here.
    /// </summary>
    public sealed class SqlTransaction : DbTransaction
    {
        private readonly SqlConnection connection;
        private readonly IsolationLevel isolationLevel;
        private bool completed;

        internal readonly Engine Engine;
        internal readonly int Level;          // 1 = the BEGIN, 2.. = a SAVEPOINT in the same flow
        internal readonly long Generation;

        internal SqlTransaction(SqlConnection connection, Engine engine, IsolationLevel isolationLevel, int level, long generation)
        {
            this.connection = connection;
            Engine = engine;
            this.isolationLevel = isolationLevel;
            Level = level;
            Generation = generation;
        }

        internal bool IsCompleted => completed;

        /// <summary>Null once the transaction has completed, as in SqlClient.</summary>
        public new SqlConnection Connection => completed ? null : connection;

        protected override DbConnection DbConnection => Connection;

        public override IsolationLevel IsolationLevel =>
            isolationLevel == IsolationLevel.Unspecified ? IsolationLevel.ReadCommitted : isolationLevel;

        public override void Commit() => Finish(true);

        public override void Rollback() => Finish(false);

        private void Finish(bool commit)
        {
            if (completed)
                throw new InvalidOperationException("This SqlTransaction has completed; it is no longer usable.");
            completed = true;
            if (connection.OpenTransaction == this) connection.OpenTransaction = null;
            Engine.End(this, commit);
        }

        internal void RollbackOnClose()
        {
            if (completed) return;
            completed = true;
            Engine.End(this, false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !completed)
            {
                completed = true;
                if (connection.OpenTransaction == this) connection.OpenTransaction = null;
                try { Engine.End(this, false); } catch (SqlException) { }
            }
            base.Dispose(disposing);
        }
    }
}
