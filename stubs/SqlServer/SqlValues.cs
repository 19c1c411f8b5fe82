// Stand-in for System.Data.SqlClient over SQLite, for machines without SQL Server: how values go
// into SQLite and come back as SQL Server's types, and the collations and functions T-SQL needs.
using System.Globalization;
using System.Text;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    internal static class SqlValues
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        private static readonly string[] IsoDateFormats =
        {
            "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm", "yyyy-MM-ddTHH:mm",
            "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFFK", "yyyyMMdd",
        };

        // ---- collations and functions ------------------------------------------------------

        /// <summary>Registers what the schema and the code's SQL need on a new connection.</summary>
        internal static void Register(SqliteConnection c)
        {
            // Text: case-insensitive, trailing spaces ignored (SQL Server's CI collations, ANSI padding).
            c.CreateCollation("TSQL_CI", (a, b) =>
                string.Compare(a.TrimEnd(' '), b.TrimEnd(' '), StringComparison.OrdinalIgnoreCase));
            // Dates stored or spliced as text in any format compare as dates.
            c.CreateCollation("TSQL_DATE", (a, b) =>
                TryParseDate(a, out var x) && TryParseDate(b, out var y)
                    ? DateTime.Compare(x, y)
                    : string.CompareOrdinal(a, b));

            c.CreateFunction("GETDATE", () => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", Invariant), false);
            c.CreateFunction("NEWID", () => Guid.NewGuid().ToString("D"), false);
            c.CreateFunction("HOST_NAME", () => Environment.MachineName, false);
            c.CreateFunction("SUSER_SNAME", () => Environment.UserName, false);
            // sqlite3_last_insert_rowid is per connection and not limited to the current scope or
            // batch, and gives 0 where SQL Server's SCOPE_IDENTITY gives NULL for no insert; it
            // also returns a long, not numeric(38,0).
            c.CreateFunction("SCOPE_IDENTITY", () => (object)SQLitePCL.raw.sqlite3_last_insert_rowid(c.Handle), false);
            // SQL Server's ISNUMERIC also returns 1 for strings such as '$', '+' or '-' alone,
            // which double.TryParse rejects, so such values give 0 here.
            c.CreateFunction<object, long>("ISNUMERIC", v => IsNumeric(v) ? 1 : 0, true);
            c.CreateFunction<string, object, object, object>("DATEDIFF", DateDiff, true);
        }

        private static bool IsNumeric(object v) => v switch
        {
            long or double => true,
            string s => double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, Invariant, out _),
            _ => false,
        };

        private static object DateDiff(string part, object a, object b)
        {
            // Text that parses as no date gives NULL here, where SQL Server raises a conversion
            // error; the week, quarter and millisecond dateparts, which SQL Server accepts, throw
            // below.
            if (a is not string sa || b is not string sb || !TryParseDate(sa, out var x) || !TryParseDate(sb, out var y))
                return null;
            switch (part?.ToLowerInvariant())
            {
                case "d": case "dd": case "day": case "dy": case "y": case "dayofyear":
                    return (long)(y.Date - x.Date).TotalDays;
                case "yy": case "yyyy": case "year":
                    return (long)(y.Year - x.Year);
                case "m": case "mm": case "month":
                    return (long)((y.Year - x.Year) * 12 + y.Month - x.Month);
                case "hh": case "hour":
                    return (long)(Truncate(y, TimeSpan.TicksPerHour) - Truncate(x, TimeSpan.TicksPerHour)).TotalHours;
                case "mi": case "n": case "minute":
                    return (long)(Truncate(y, TimeSpan.TicksPerMinute) - Truncate(x, TimeSpan.TicksPerMinute)).TotalMinutes;
                case "ss": case "s": case "second":
                    return (long)(Truncate(y, TimeSpan.TicksPerSecond) - Truncate(x, TimeSpan.TicksPerSecond)).TotalSeconds;
                default:
                    throw new ArgumentException("DATEDIFF: datepart " + part + " is not supported by the stand-in");
            }
        }

        private static DateTime Truncate(DateTime d, long ticks) => new(d.Ticks - d.Ticks % ticks);

        /// <summary>ISO forms first, then the current culture (the code splices DateTime.ToString()
        /// into its SQL), then the invariant culture.</summary>
        internal static bool TryParseDate(string s, out DateTime d)
        {
            s = s?.Trim() ?? "";
            return DateTime.TryParseExact(s, IsoDateFormats, Invariant, DateTimeStyles.None, out d)
                   || DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)
                   || DateTime.TryParse(s, Invariant, DateTimeStyles.None, out d);
        }

        // ---- values going in ---------------------------------------------------------------

        /// <summary>A parameter value as SQLite should store it, so column affinity, the
        /// collations and the reader conversions below all work.</summary>
        internal static object ToSqlite(object v) => v switch
        {
            null or DBNull => DBNull.Value,
            string or byte[] or long or double => v,
            bool b => b ? 1L : 0L,
            Enum e => Convert.ToInt64(e, Invariant),
            int or short or byte or sbyte or ushort or uint or ulong => Convert.ToInt64(v, Invariant),
            float f => (double)f,
            decimal m => (double)m,
            DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.fffffff", Invariant),
            DateTimeOffset o => o.ToString("yyyy-MM-dd HH:mm:ss.fffffff zzz", Invariant),
            TimeSpan t => t.ToString("c", Invariant),
            Guid g => g.ToString("D"),
            char ch => ch.ToString(),
            _ => Convert.ToString(v, Invariant),
        };

        // ---- values coming out -------------------------------------------------------------

        /// <summary>The .NET type for a declared column type; null = use the value's own type.</summary>
        private static Type TypeOf(string declared) => declared?.Trim('[', ']', '"').ToUpperInvariant() switch
        {
            "BIT" => typeof(bool),
            "INT" => typeof(int),
            "SMALLINT" => typeof(short),
            "TINYINT" => typeof(byte),
            "BIGINT" => typeof(long),
            "DECIMAL" or "NUMERIC" or "MONEY" or "SMALLMONEY" => typeof(decimal),
            "FLOAT" or "DOUBLE" => typeof(double),
            "DATETIME" or "DATETIME2" or "DATE" or "SMALLDATETIME" => typeof(DateTime),
            "UNIQUEIDENTIFIER" => typeof(Guid),
            "NVARCHAR" or "VARCHAR" or "NCHAR" or "CHAR" or "NTEXT" or "XML" or "SYSNAME" => typeof(string),
            "VARBINARY" or "BINARY" or "IMAGE" => typeof(byte[]),
            _ => null, // INTEGER, REAL, TEXT, BLOB: no declared type (an expression) or a plain SQLite one
        };

        /// <summary>Reads the reader's current result set into memory.</summary>
        internal static ResultSet ReadSet(SqliteDataReader r)
        {
            int n = r.FieldCount;
            var set = new ResultSet { Names = new string[n], Types = new Type[n], TypeNames = new string[n] };
            var declared = new Type[n];
            for (int i = 0; i < n; i++)
            {
                set.Names[i] = r.GetName(i);
                try { set.TypeNames[i] = r.GetDataTypeName(i); } catch (Exception) { set.TypeNames[i] = null; }
                declared[i] = TypeOf(set.TypeNames[i]);
            }
            while (r.Read())
            {
                var row = new object[n];
                for (int i = 0; i < n; i++)
                {
                    object raw = r.GetValue(i);
                    row[i] = declared[i] == null ? raw : ToDeclared(raw, declared[i], set.Names[i], set.TypeNames[i]);
                }
                set.Rows.Add(row);
            }
            for (int i = 0; i < n; i++)
            {
                set.Types[i] = declared[i] ?? NaturalType(set, i);
                set.TypeNames[i] = declared[i] == null ? SqlName(set.Types[i]) : set.TypeNames[i].ToLowerInvariant();
            }
            return set;
        }

        /// <summary>An expression column's type: the values' own type (long, double, string, byte[]).</summary>
        private static Type NaturalType(ResultSet set, int i)
        {
            Type type = null;
            foreach (var row in set.Rows)
            {
                var v = row[i];
                if (v is DBNull) continue;
                var t = v.GetType();
                if (type == null) type = t;
                else if (type != t)
                {
                    if ((type == typeof(long) || type == typeof(double)) && (t == typeof(long) || t == typeof(double)))
                        type = typeof(double);
                    else return typeof(object);
                }
            }
            if (type == typeof(double))
                foreach (var row in set.Rows)
                    if (row[i] is long l) row[i] = (double)l;
            // With no non-null value, as in an empty result, the column reports object and
            // "sql_variant", where SqlClient reports the expression's own type even when no row
            // comes back.
            return type ?? typeof(object);
        }

        /// <summary>
        /// Expression types follow SQLite's storage: COUNT(*), which SQL Server types as int, shows
        /// here as bigint with Int64 values.
        /// </summary>
        private static string SqlName(Type t) =>
            t == typeof(long) ? "bigint" : t == typeof(double) ? "float" : t == typeof(string) ? "nvarchar" :
            t == typeof(byte[]) ? "varbinary" : "sql_variant";

        private static object ToDeclared(object raw, Type type, string column, string declared)
        {
            if (raw is DBNull || raw.GetType() == type) return raw;
            try
            {
                object v = ConvertOrNull(raw, type);
                if (v != null) return v;
            }
            catch (Exception e) when (e is FormatException or OverflowException or InvalidCastException or ArgumentException)
            {
            }
            throw new SqlException(
                $"Conversion failed when converting the value '{raw}' of column '{column}' to data type {declared}.");
        }

        private static object ConvertOrNull(object raw, Type type)
        {
            string s = raw as string;
            if (type == typeof(bool))
            {
                if (raw is long l) return l != 0;
                if (raw is double d) return d != 0;
                s = s?.Trim();
                if (bool.TryParse(s, out var b)) return b;
                if (s == "1") return true;
                if (s == "0") return false;
                return null;
            }
            if (type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte))
            {
                object whole = raw switch
                {
                    long l => l,
                    double d => (long)Math.Truncate(d),
                    string t => long.Parse(t.Trim(), NumberStyles.Integer, Invariant),
                    _ => null,
                };
                return whole == null ? null : System.Convert.ChangeType(whole, type, Invariant);
            }
            if (type == typeof(decimal))
            {
                // Decimal parameters go in as doubles (ToSqlite), and the cast from double keeps
                // at most 15 significant digits, so a decimal value with more digits comes back
                // rounded, unlike in SQL Server.
                return raw switch
                {
                    long l => (decimal)l,
                    double d => (decimal)d,
                    string t => decimal.Parse(t.Trim(), NumberStyles.Float, Invariant),
                    _ => null,
                };
            }
            if (type == typeof(double))
            {
                return raw switch
                {
                    long l => (double)l,
                    string t => double.Parse(t.Trim(), NumberStyles.Float, Invariant),
                    _ => null,
                };
            }
            if (type == typeof(DateTime))
                return s != null && TryParseDate(s, out var date) ? date : null;
            if (type == typeof(Guid))
            {
                if (raw is byte[] bytes && bytes.Length == 16) return new Guid(bytes);
                return s != null && Guid.TryParse(s.Trim(), out var g) ? g : null;
            }
            if (type == typeof(string))
            {
                return raw switch
                {
                    long l => l.ToString(Invariant),
                    double d => d.ToString("R", Invariant),
                    byte[] b => Encoding.UTF8.GetString(b),
                    _ => raw.ToString(),
                };
            }
            if (type == typeof(byte[]))
                return s != null ? Encoding.UTF8.GetBytes(s) : null;
            return null;
        }
    }
}
