// Stand-in for System.Data.SqlClient over SQLite, for machines without SQL Server: the engine that
// owns one data folder (one "SQL Server instance") and runs every command of that folder.
using System.Data.Common;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    /// <summary>
    /// One engine per data folder. It holds ONE open SqliteConnection whose main database is in
    /// memory and which has the nine schema files attached (ACC.db … General.db), the collations
    /// and functions registered, and the TEMP views made. Every SqlConnection of the folder runs
    /// its commands through it.
    ///
    /// Locking: a SemaphoreSlim "gate" lets one command or one transaction in at a time. A
    /// transaction takes the gate at BEGIN and keeps it until COMMIT/ROLLBACK. The logical flow that
    /// began it (an AsyncLocal token, set synchronously by BeginTransaction so the caller's flow
    /// carries it) runs its commands inside the transaction without waiting, on any connection:
    /// that is how the code's writes on a second connection during an open transaction neither
    /// deadlock nor fail (they then commit or roll back with that transaction). Other flows wait,
    /// as long as the command timeout, like a blocked command on SQL Server. A transaction begun in
    /// a flow that already holds one becomes a SAVEPOINT.
    /// </summary>
    internal sealed class Engine
    {
        internal static readonly string[] SchemaNames = { "ACC", "DST", "FMK", "GNR", "INV", "RPA", "SLS", "dbo", "General" };
        internal static readonly HashSet<string> Schemas = new(SchemaNames, StringComparer.OrdinalIgnoreCase);
        private const int TransactionWaitSeconds = 30;

        private static readonly object registryLock = new();
        private static readonly Dictionary<string, Engine> engines = new();
        private static readonly AsyncLocal<object> flow = new();
        private static readonly string tablesScript, viewsScript;
        private static readonly HashSet<string> tempViews = new(StringComparer.OrdinalIgnoreCase);

        static Engine()
        {
            using var stream = typeof(Engine).Assembly.GetManifestResourceStream("SqlServer.schema.sql")
                               ?? throw new InvalidOperationException("schema.sql is not embedded in the stand-in");
            string script = new StreamReader(stream).ReadToEnd();
            int tables = script.IndexOf("-- @tables", StringComparison.Ordinal);
            int views = script.IndexOf("-- @views", StringComparison.Ordinal);
            tablesScript = script[tables..views];
            viewsScript = script[views..];
            foreach (Match m in Regex.Matches(viewsScript, @"CREATE TEMP VIEW IF NOT EXISTS (\w+)"))
                tempViews.Add(m.Groups[1].Value);
        }

        internal readonly string Folder;
        private readonly SemaphoreSlim gate = new(1, 1);
        private readonly object execLock = new();
        private SqliteConnection db;          // null while closed (suspended)
        private volatile object owner;        // flow token of the open transaction
        private int depth;                    // 1 = BEGIN, 2.. = SAVEPOINTs
        private long generation;              // counts outer transactions
        private DateTime lastUse;             // last command of the open transaction
        private static readonly TimeSpan AbandonedAfter = TimeSpan.FromSeconds(2);

        private Engine(string folder) { Folder = folder; }

        /// <summary>The engine of the folder SQLSERVER_STANDIN_DIR names now (read on every Open).</summary>
        internal static Engine ForCurrentFolder()
        {
            string folder = Environment.GetEnvironmentVariable("SQLSERVER_STANDIN_DIR");
            if (string.IsNullOrWhiteSpace(folder)) folder = Path.Combine(AppContext.BaseDirectory, "SqlServerData");
            folder = Path.GetFullPath(folder);
            Engine engine;
            lock (registryLock)
            {
                if (!engines.TryGetValue(folder, out engine))
                {
                    engine = new Engine(folder);
                    engines[folder] = engine;
                }
                else if (!File.Exists(Path.Combine(folder, "GNR.db")))
                {
                    // The folder was wiped: reopening makes a fresh schema.
                    engine.CloseDatabase();
                }
                // Keep files open only for the folder in use (tests switch folders often).
                foreach (var other in engines.Values)
                    if (other != engine) other.TrySuspend();
            }
            lock (engine.execLock) engine.EnsureOpen();
            return engine;
        }

        private void TrySuspend()
        {
            if (!gate.Wait(0)) return;
            try { CloseDatabase(); }
            finally { gate.Release(); }
        }

        private void CloseDatabase()
        {
            lock (execLock)
            {
                db?.Dispose();
                db = null;
            }
        }

        /// <summary>Opens the SQLite connection if needed. Caller holds execLock.</summary>
        private void EnsureOpen()
        {
            if (db != null) return;
            Directory.CreateDirectory(Folder);
            var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = ":memory:", Pooling = false }.ToString());
            try
            {
                c.Open();
                SqlValues.Register(c);
                foreach (var schema in SchemaNames)
                {
                    using var attach = c.CreateCommand();
                    attach.CommandText = $"ATTACH DATABASE @file AS \"{schema}\"";
                    attach.Parameters.AddWithValue("@file", Path.Combine(Folder, schema + ".db"));
                    attach.ExecuteNonQuery();
                }
                Run(c, "PRAGMA busy_timeout = 5000;" +
                       string.Concat(SchemaNames.Select(s => $"PRAGMA \"{s}\".journal_mode = WAL;")));
                using (var probe = c.CreateCommand())
                {
                    probe.CommandText = "SELECT count(*) FROM GNR.sqlite_master";
                    if (Convert.ToInt64(probe.ExecuteScalar()) == 0)
                        Run(c, "BEGIN IMMEDIATE;" + tablesScript + "\nCOMMIT;");
                }
                Run(c, viewsScript);
                // The change-tracking triggers are TEMP triggers: made again from their saved text.
                Run(c, "CREATE TABLE IF NOT EXISTS dbo.__triggers (name TEXT PRIMARY KEY, sql TEXT)");
                var saved = new List<string>();
                using (var read = c.CreateCommand())
                {
                    read.CommandText = "SELECT sql FROM dbo.__triggers";
                    using var rows = read.ExecuteReader();
                    while (rows.Read()) saved.Add(rows.GetString(0));
                }
                foreach (var trigger in saved) Run(c, trigger);
            }
            catch
            {
                c.Dispose();
                throw;
            }
            db = c;
        }

        private static void Run(SqliteConnection c, string sql)
        {
            using var cmd = c.CreateCommand();
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        // ---- transactions --------------------------------------------------------------------

        private bool FlowOwnsTransaction => flow.Value is { } token && token == owner;

        internal SqlTransaction Begin(SqlConnection connection, IsolationLevel level)
        {
            if (FlowOwnsTransaction) return Nested(connection, level);
            var token = new object();
            flow.Value = token;
            if (!WaitGate(TimeSpan.FromSeconds(TransactionWaitSeconds))) throw TimeoutError();
            return Start(connection, level, token);
        }

        /// <summary>Not an async method: the token must be set in the caller's flow.</summary>
        internal ValueTask<DbTransaction> BeginAsync(SqlConnection connection, IsolationLevel level, CancellationToken cancel)
        {
            if (FlowOwnsTransaction) return new ValueTask<DbTransaction>(Nested(connection, level));
            var token = new object();
            flow.Value = token;
            if (gate.Wait(0)) return new ValueTask<DbTransaction>(Start(connection, level, token));
            return new ValueTask<DbTransaction>(WaitAndStart(connection, level, token, cancel));
        }

        private async Task<DbTransaction> WaitAndStart(SqlConnection connection, IsolationLevel level, object token, CancellationToken cancel)
        {
            if (!await WaitGateAsync(TimeSpan.FromSeconds(TransactionWaitSeconds), cancel).ConfigureAwait(false))
                throw TimeoutError();
            return Start(connection, level, token);
        }

        private SqlTransaction Start(SqlConnection connection, IsolationLevel level, object token)
        {
            try
            {
                lock (execLock)
                {
                    EnsureOpen();
                    Run(db, "BEGIN IMMEDIATE");
                    depth = 1;
                    generation++;
                    owner = token;
                    lastUse = DateTime.UtcNow;
                    return new SqlTransaction(connection, this, level, 1, generation);
                }
            }
            catch (SqliteException e)
            {
                gate.Release();
                throw new SqlException(e.Message, e);
            }
            catch
            {
                gate.Release();
                throw;
            }
        }

        private SqlTransaction Nested(SqlConnection connection, IsolationLevel level)
        {
            lock (execLock)
            {
                EnsureOpen();
                depth++;
                Run(db, $"SAVEPOINT sp{depth}");
                return new SqlTransaction(connection, this, level, depth, generation);
            }
        }

        internal bool IsActive(SqlTransaction tx) => tx.Generation == generation && tx.Level <= depth && owner != null;

        internal void End(SqlTransaction tx, bool commit)
        {
            bool release = false;
            try
            {
                lock (execLock)
                {
                    if (!IsActive(tx)) return;  // already ended by an enclosing transaction
                    bool open = db != null && SQLitePCL.raw.sqlite3_get_autocommit(db.Handle) == 0;
                    if (tx.Level == 1)
                    {
                        depth = 0;
                        owner = null;
                        release = true;
                        if (!open) return;
                        try { Run(db, commit ? "COMMIT" : "ROLLBACK"); }
                        catch (SqliteException e)
                        {
                            if (SQLitePCL.raw.sqlite3_get_autocommit(db.Handle) == 0) Run(db, "ROLLBACK");
                            throw new SqlException(e.Message, e);
                        }
                    }
                    else
                    {
                        depth = tx.Level - 1;
                        if (!open) return;
                        string sp = "sp" + tx.Level;
                        Run(db, commit ? $"RELEASE {sp}" : $"ROLLBACK TO {sp}; RELEASE {sp}");
                    }
                }
            }
            finally
            {
                if (release) gate.Release();
            }
        }

        // ---- commands ------------------------------------------------------------------------

        /// <summary>True when the command may run inside the open transaction without waiting.</summary>
        private bool InsideTransaction(SqlTransaction tx) =>
            FlowOwnsTransaction || (tx != null && tx.Engine == this && IsActive(tx));

        internal Results Execute(SqlCommand command)
        {
            bool inside = InsideTransaction(command.Transaction);
            if (!inside && !WaitGate(WaitTime(command))) throw TimeoutError();
            try
            {
                lock (execLock) return RunCommand(command);
            }
            finally
            {
                if (!inside) gate.Release();
            }
        }

        internal async Task<Results> ExecuteAsync(SqlCommand command, CancellationToken cancel)
        {
            bool inside = InsideTransaction(command.Transaction);
            if (!inside && !await WaitGateAsync(WaitTime(command), cancel).ConfigureAwait(false)) throw TimeoutError();
            try
            {
                lock (execLock) return RunCommand(command);
            }
            finally
            {
                if (!inside) gate.Release();
            }
        }

        /// <summary>
        /// Waits for the gate. SQL Server locks rows, so a transaction that its code left open
        /// (returned without commit, rollback or dispose) blocks only the rows it wrote; here it
        /// would hold the whole folder. A transaction idle for AbandonedAfter while another flow
        /// waits is taken as abandoned and rolled back, and the gate passes on.
        /// </summary>
        private bool WaitGate(TimeSpan timeout)
        {
            var until = timeout == Timeout.InfiniteTimeSpan ? DateTime.MaxValue : DateTime.UtcNow + timeout;
            while (!gate.Wait(TimeSpan.FromMilliseconds(250)))
            {
                if (ReleaseAbandoned()) continue;
                if (DateTime.UtcNow >= until) return false;
            }
            return true;
        }

        private async Task<bool> WaitGateAsync(TimeSpan timeout, CancellationToken cancel)
        {
            var until = timeout == Timeout.InfiniteTimeSpan ? DateTime.MaxValue : DateTime.UtcNow + timeout;
            while (!await gate.WaitAsync(TimeSpan.FromMilliseconds(250), cancel).ConfigureAwait(false))
            {
                if (ReleaseAbandoned()) continue;
                if (DateTime.UtcNow >= until) return false;
            }
            return true;
        }

        private bool ReleaseAbandoned()
        {
            lock (execLock)
            {
                if (owner == null || DateTime.UtcNow - lastUse < AbandonedAfter) return false;
                if (db != null && SQLitePCL.raw.sqlite3_get_autocommit(db.Handle) == 0) Run(db, "ROLLBACK");
                depth = 0;
                owner = null;
            }
            gate.Release();
            return true;
        }

        private static TimeSpan WaitTime(SqlCommand command) =>
            command.CommandTimeout <= 0 ? Timeout.InfiniteTimeSpan : TimeSpan.FromSeconds(command.CommandTimeout);

        private static SqlException TimeoutError() =>
            new("Execution Timeout Expired. The timeout period elapsed prior to completion of the operation or the server is not responding.");

        /// <summary>Rewrites, binds and runs the batch, and reads every result set into memory.</summary>
        private Results RunCommand(SqlCommand command)
        {
            EnsureOpen();
            lastUse = DateTime.UtcNow;
            var rewritten = TSqlRewriter.Rewrite(command.CommandText, Schemas, tempViews);
            var results = new Results();
            if (string.IsNullOrWhiteSpace(rewritten.Sql)) return results;
            try
            {
                using var cmd = db.CreateCommand();
                cmd.CommandText = rewritten.Sql;
                foreach (SqlParameter p in command.Parameters)
                {
                    string bare = p.ParameterName?.TrimStart('@', ':', '$') ?? "";
                    foreach (var spelled in rewritten.Parameters)
                        if (string.Equals(spelled[1..], bare, StringComparison.OrdinalIgnoreCase) &&
                            !cmd.Parameters.Contains(spelled))
                            cmd.Parameters.AddWithValue(spelled, SqlValues.ToSqlite(p.Value));
                }
                using var reader = cmd.ExecuteReader();
                do
                {
                    if (reader.FieldCount > 0) results.Sets.Add(SqlValues.ReadSet(reader));
                } while (reader.NextResult());
                results.RecordsAffected = reader.RecordsAffected;
                return results;
            }
            catch (SqliteException e)
            {
                throw new SqlException(e.Message, e);
            }
            catch (InvalidOperationException e) when (e.Message.Contains("parameter", StringComparison.OrdinalIgnoreCase))
            {
                throw new SqlException(e.Message, e);
            }
        }
    }

    /// <summary>Everything one command produced, read into memory.</summary>
    internal sealed class Results
    {
        public readonly List<ResultSet> Sets = new();
        public int RecordsAffected = -1;

        /// <summary>First column of the first row of the first result set; null when the batch
        /// selects nothing (an INSERT, UPDATE or DELETE).</summary>
        public object Scalar => Sets.Count > 0 && Sets[0].Rows.Count > 0 ? Sets[0].Rows[0][0] : null;
    }

    internal sealed class ResultSet
    {
        public string[] Names;
        public Type[] Types;
        public string[] TypeNames;
        public readonly List<object[]> Rows = new();
    }
}
