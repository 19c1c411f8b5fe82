// Stand-in for System.Data.SqlClient over SQLite, for machines without SQL Server: the one place
// where the program's T-SQL is turned into SQL that SQLite runs. Statements the stand-in learns
// later (CREATE DATABASE, USE, triggers, ...) belong here too.
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.SqlClient
{
    /// <summary>
    /// Rewrites T-SQL for SQLite. A small tokenizer keeps string literals, [bracketed] and "quoted"
    /// names and comments whole, so nothing inside a literal is ever changed. The rewrites:
    /// <list type="bullet">
    /// <item>TOP n / TOP (n) / TOP(n) → removed, LIMIT n added at the end of that SELECT (before the
    /// ")" closing its subquery, or before ";" / the end); TOP (100) PERCENT → removed.</item>
    /// <item>ISNULL( → IFNULL(; N'…' → '…'; DATEDIFF(d, … → DATEDIFF('d', …;
    /// DELETE [x].[y] WHERE → DELETE FROM [x].[y] WHERE; SET NOCOUNT ON/OFF → removed.</item>
    /// <item>schema.table.* → table.*; [db].[schema].[table] (schema one of the attached ones) →
    /// [schema].[table]; schema.vwName (a view the schema script made as a TEMP view) → temp.vwName.</item>
    /// <item>+ with a quoted literal as a direct operand → || (numeric + never has one);
    /// 'True' / 'False' literals → 1 / 0 (the code writes them into bit columns).</item>
    /// </list>
    /// It also reports the @parameter spellings the text uses, so values bind whatever their case.
    /// The change-tracking install's statements get their SQLite effect (see RewriteInstall).
    /// </summary>
    internal static class TSqlRewriter
    {
        internal sealed class Rewritten
        {
            public string Sql;
            public List<string> Parameters;
        }

        private enum Kind { Space, Comment, String, Word, Quoted, Number, Punct }

        private sealed class Token
        {
            public Kind Kind;
            public string Text;
            public Token(Kind kind, string text) { Kind = kind; Text = text; }
            public override string ToString() => Text;
        }

        public static Rewritten Rewrite(string sql, ISet<string> schemas, ISet<string> tempViews)
        {
            var trigger = CreateTrigger.Match(sql ?? "");
            if (trigger.Success)
            {
                // Saved in dbo.__triggers so the engine makes the TEMP trigger again on every open.
                var made = Rewrite(Translate(trigger), schemas, tempViews);
                string name = TriggerName(trigger.Groups["name"].Value);
                made.Sql += ";\nINSERT OR REPLACE INTO dbo.__triggers (name, sql) VALUES ('" + name + "', '" +
                            made.Sql.Replace("'", "''") + "');";
                return made;
            }
            sql = RewriteInstall(sql ?? "");
            var tokens = Tokenize(sql);
            RewriteNames(Significant(tokens), schemas, tempViews);
            RewriteKeywords(Significant(tokens));
            RewriteConcatenation(Significant(tokens));
            RewriteBitLiterals(Significant(tokens));

            var parameters = new List<string>();
            foreach (var t in tokens)
            {
                if (t.Kind == Kind.Word && t.Text.Length > 1 && t.Text[0] == '@' && t.Text[1] != '@' &&
                    !parameters.Contains(t.Text))
                    parameters.Add(t.Text);
            }

            string tail = RewriteTop(tokens);
            var text = new StringBuilder(sql?.Length ?? 0);
            foreach (var t in tokens) text.Append(t.Text);
            text.Append(tail);
            return new Rewritten { Sql = text.ToString(), Parameters = parameters };
        }

        // ---- change-tracking install (/InstallDatabase, /DropDatabase) -------------------------

        private static readonly Regex CreateTrigger = new(
            @"^\s*CREATE\s+TRIGGER\s+(?<name>\S+)\s+ON\s+(?<table>\S+)\s+(WITH\s+ENCRYPTION\s+)?AFTER\s+(?<op>INSERT|UPDATE|DELETE)\s+AS\s+BEGIN\b(?<body>.*)\bEND\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex DropTrigger = new(@"^\s*DROP\s+TRIGGER\s+(?<name>\S+)\s*;?\s*$", RegexOptions.IgnoreCase);

        /// <summary>[GNR].[TG_INSERT_Party] → GNR_TG_INSERT_Party, the TEMP trigger's name.</summary>
        private static string TriggerName(string name) => name.Replace("[", "").Replace("]", "").Replace('.', '_');

        /// <summary>
        /// A T-SQL AFTER trigger as a SQLite TEMP trigger (only a TEMP trigger may write into another
        /// attached file): the "inserted" rows an INSERT … SELECT reads become NEW.column, SET NOCOUNT
        /// and WITH ENCRYPTION go, and it fires for each row as SQL Server's trigger writes one entry
        /// for each row of the statement.
        /// </summary>
        private static string Translate(Match trigger)
        {
            string body = trigger.Groups["body"].Value;
            body = Regex.Replace(body, @"\s+FROM\s+inserted\b", "", RegexOptions.IgnoreCase);
            body = Regex.Replace(body, @"\binserted\.", "NEW.", RegexOptions.IgnoreCase);
            body = Regex.Replace(body, @"SET\s+NOCOUNT\s+ON\s*;?", "", RegexOptions.IgnoreCase).Trim().TrimEnd(';');
            return "CREATE TEMP TRIGGER " + TriggerName(trigger.Groups["name"].Value) + " AFTER " + trigger.Groups["op"].Value +
                   " ON " + trigger.Groups["table"].Value + " FOR EACH ROW BEGIN " + body + "; END";
        }

        /// <summary>
        /// CREATE DATABASE and the USE … ALTER DATABASE … IF … EXEC batch do nothing: one data folder
        /// is one instance, and Temp_db's dbo is the folder's dbo. CREATE TABLE loses the clauses
        /// SQLite lacks (ROWGUIDCOL, CLUSTERED, ON/TEXTIMAGE_ON [PRIMARY], (max)) and its text and
        /// date columns compare as the schema script's do; ALTER TABLE … DEFAULT … FOR goes.
        /// DROP TRIGGER drops the TEMP trigger and its saved text.
        /// </summary>
        private static string RewriteInstall(string sql)
        {
            if (Regex.IsMatch(sql, @"^\s*(CREATE\s+DATABASE|USE)\s", RegexOptions.IgnoreCase))
                return "";
            var drop = DropTrigger.Match(sql);
            if (drop.Success)
            {
                string name = TriggerName(drop.Groups["name"].Value);
                return "DROP TRIGGER temp." + name + "; DELETE FROM dbo.__triggers WHERE name = '" + name + "';";
            }
            if (!Regex.IsMatch(sql, @"^\s*CREATE\s+TABLE\s", RegexOptions.IgnoreCase))
                return sql;
            sql = Regex.Replace(sql, @"\bROWGUIDCOL\b|\b(NON)?CLUSTERED\b|\bTEXTIMAGE_ON\s+\[PRIMARY\]|\bON\s+\[PRIMARY\]|\(\s*max\s*\)", "", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bALTER\s+TABLE\s+\S+\s+ADD\s+CONSTRAINT\s+\S+\s+DEFAULT\s*\(.*?\)\s+FOR\s+\S+\s*;?", "", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"(\[n?(var)?char\](\s*\(\s*\d+\s*\))?)", "$1 COLLATE TSQL_CI", RegexOptions.IgnoreCase);
            return Regex.Replace(sql, @"(\[datetime\])", "$1 COLLATE TSQL_DATE", RegexOptions.IgnoreCase);
        }

        // ---- tokenizer ---------------------------------------------------------------------

        private static bool IsWordStart(char c) => char.IsLetter(c) || c == '_' || c == '@' || c == '#';
        private static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$';

        private static List<Token> Tokenize(string s)
        {
            var list = new List<Token>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                char next = i + 1 < n ? s[i + 1] : '\0';
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    while (i < n && char.IsWhiteSpace(s[i])) i++;
                    list.Add(new Token(Kind.Space, s[start..i]));
                }
                else if (c == '-' && next == '-')
                {
                    while (i < n && s[i] != '\n') i++;
                    list.Add(new Token(Kind.Comment, s[start..i]));
                }
                else if (c == '/' && next == '*')
                {
                    int end = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? n : end + 2;
                    list.Add(new Token(Kind.Comment, s[start..i]));
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && next == '\''))
                {
                    if (c != '\'') { i++; start = i; } // N'…' is a plain literal to SQLite
                    i++;
                    while (i < n)
                    {
                        if (s[i] == '\'')
                        {
                            if (i + 1 < n && s[i + 1] == '\'') { i += 2; continue; }
                            i++;
                            break;
                        }
                        i++;
                    }
                    list.Add(new Token(Kind.String, s[start..i]));
                }
                else if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"';
                    i++;
                    while (i < n)
                    {
                        if (s[i] == close)
                        {
                            if (i + 1 < n && s[i + 1] == close) { i += 2; continue; }
                            i++;
                            break;
                        }
                        i++;
                    }
                    list.Add(new Token(Kind.Quoted, s[start..i]));
                }
                else if (IsWordStart(c))
                {
                    while (i < n && IsWordChar(s[i])) i++;
                    list.Add(new Token(Kind.Word, s[start..i]));
                }
                else if (char.IsDigit(c) || (c == '.' && char.IsDigit(next)))
                {
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '.')) i++;
                    list.Add(new Token(Kind.Number, s[start..i]));
                }
                else
                {
                    i++;
                    list.Add(new Token(Kind.Punct, s[start..i]));
                }
            }
            return list;
        }

        private static List<Token> Significant(List<Token> tokens) =>
            tokens.Where(t => t.Kind != Kind.Space && t.Kind != Kind.Comment && t.Text.Length > 0).ToList();

        private static bool IsWord(Token t, string word) =>
            t != null && t.Kind == Kind.Word && string.Equals(t.Text, word, StringComparison.OrdinalIgnoreCase);

        private static bool IsPunct(Token t, string p) => t != null && t.Kind == Kind.Punct && t.Text == p;

        private static bool IsName(Token t) =>
            t != null && (t.Kind == Kind.Quoted || (t.Kind == Kind.Word && t.Text[0] != '@'));

        private static string NameOf(Token t) => t.Kind == Kind.Quoted ? t.Text[1..^1] : t.Text;

        private static Token At(List<Token> sig, int i) => i >= 0 && i < sig.Count ? sig[i] : null;

        // ---- rewrites ----------------------------------------------------------------------

        /// <summary>Dotted names: db.schema.table, schema.vwName, schema.table.*</summary>
        private static void RewriteNames(List<Token> sig, ISet<string> schemas, ISet<string> views)
        {
            for (int i = 0; i < sig.Count; i++)
            {
                if (!IsName(sig[i]) || IsPunct(At(sig, i - 1), ".")) continue;
                // Collect the chain name . name . name [. *]
                var parts = new List<int> { i };
                int j = i;
                while (IsPunct(At(sig, j + 1), ".") && (IsName(At(sig, j + 2)) || IsPunct(At(sig, j + 2), "*")))
                {
                    j += 2;
                    parts.Add(j);
                    if (sig[j].Text == "*") break;
                }
                if (parts.Count < 2) continue;
                bool IsSchema(int k) => k < parts.Count && IsName(sig[parts[k]]) && schemas.Contains(NameOf(sig[parts[k]]));

                // [Temp_db].[dbo].[X] → [dbo].[X]: one folder is one SQL Server instance.
                if (parts.Count >= 3 && !IsSchema(0) && IsSchema(1) && IsName(sig[parts[2]]))
                {
                    sig[parts[0]].Text = "";
                    sig[parts[0] + 1].Text = "";
                    parts.RemoveAt(0);
                }
                // GNR.vwParty → temp.vwParty
                if (IsSchema(0) && IsName(sig[parts[1]]) && views.Contains(NameOf(sig[parts[1]])))
                    sig[parts[0]].Text = "temp";
                // GNR.Party.* → Party.*
                if (parts.Count == 3 && sig[parts[2]].Text == "*" &&
                    (IsSchema(0) || sig[parts[0]].Text == "temp"))
                {
                    sig[parts[0]].Text = "";
                    sig[parts[0] + 1].Text = "";
                }
                i = j;
            }
        }

        private static void RewriteKeywords(List<Token> sig)
        {
            for (int i = 0; i < sig.Count; i++)
            {
                var t = sig[i];
                if (t.Kind != Kind.Word) continue;
                var next = At(sig, i + 1);
                if (IsWord(t, "ISNULL") && IsPunct(next, "("))
                {
                    t.Text = "IFNULL";
                }
                else if (IsWord(t, "DATEDIFF") && IsPunct(next, "(") && At(sig, i + 2)?.Kind == Kind.Word &&
                         IsPunct(At(sig, i + 3), ","))
                {
                    sig[i + 2].Text = "'" + sig[i + 2].Text + "'";
                }
                else if (IsWord(t, "DELETE") && IsName(next) && !IsWord(next, "FROM") && !IsWord(next, "TOP"))
                {
                    var prev = At(sig, i - 1);
                    bool partOfClause = IsWord(prev, "ON") || IsWord(prev, "AFTER") || IsWord(prev, "FOR") ||
                                        IsWord(prev, "OF") || IsWord(prev, "INSTEAD") || IsPunct(prev, ",");
                    if (!partOfClause) next.Text = "FROM " + next.Text;
                }
                else if (IsWord(t, "SET") && IsWord(next, "NOCOUNT") &&
                         (IsWord(At(sig, i + 2), "ON") || IsWord(At(sig, i + 2), "OFF")))
                {
                    t.Text = next.Text = sig[i + 2].Text = "";
                    if (IsPunct(At(sig, i + 3), ";")) sig[i + 3].Text = "";
                }
            }
        }

        /// <summary>'%' + @Search + '%' → '%' || @Search || '%'.</summary>
        private static void RewriteConcatenation(List<Token> sig)
        {
            for (int i = 0; i < sig.Count; i++)
            {
                if (IsPunct(sig[i], "+") &&
                    (At(sig, i - 1)?.Kind == Kind.String || At(sig, i + 1)?.Kind == Kind.String))
                    sig[i].Text = "||";
            }
        }

        private static void RewriteBitLiterals(List<Token> sig)
        {
            foreach (var t in sig)
            {
                if (t.Kind != Kind.String) continue;
                if (string.Equals(t.Text, "'True'", StringComparison.OrdinalIgnoreCase)) t.Text = "1";
                else if (string.Equals(t.Text, "'False'", StringComparison.OrdinalIgnoreCase)) t.Text = "0";
            }
        }

        /// <summary>SELECT [DISTINCT] TOP … → SELECT [DISTINCT] … LIMIT n. Returns text to append at the end.</summary>
        private static string RewriteTop(List<Token> tokens)
        {
            string tail = "";
            var sig = Significant(tokens);
            for (int i = 0; i < sig.Count; i++)
            {
                if (!IsWord(sig[i], "SELECT")) continue;
                int k = i + 1;
                if (IsWord(At(sig, k), "DISTINCT") || IsWord(At(sig, k), "ALL")) k++;
                if (!IsWord(At(sig, k), "TOP")) continue;

                int after;
                string limit;
                if (IsPunct(At(sig, k + 1), "("))
                {
                    int depth = 0, m = k + 1;
                    for (; m < sig.Count; m++)
                    {
                        if (IsPunct(sig[m], "(")) depth++;
                        else if (IsPunct(sig[m], ")") && --depth == 0) break;
                    }
                    limit = string.Concat(sig.Skip(k + 2).Take(m - k - 2).Select(t => t.Text + " ")).Trim();
                    after = m + 1;
                }
                else if (At(sig, k + 1) is { Kind: Kind.Number or Kind.Word } count)
                {
                    limit = count.Text;
                    after = k + 2;
                }
                else continue;

                bool percent = IsWord(At(sig, after), "PERCENT");
                if (percent) after++;
                if (IsWord(At(sig, after), "WITH") && IsWord(At(sig, after + 1), "TIES")) after += 2;

                for (int r = k; r < after && r < sig.Count; r++) sig[r].Text = "";
                if (percent) continue;

                // The end of this SELECT: the ")" that closes its subquery, a ";" or the end.
                int depth2 = 0, p = after;
                for (; p < sig.Count; p++)
                {
                    if (IsPunct(sig[p], "(")) depth2++;
                    else if (IsPunct(sig[p], ")") && depth2-- == 0) break;
                    else if (IsPunct(sig[p], ";") && depth2 == 0) break;
                }
                if (p < sig.Count) sig[p].Text = " LIMIT " + limit + " " + sig[p].Text;
                else tail += "\nLIMIT " + limit;
            }
            return tail;
        }
    }
}
