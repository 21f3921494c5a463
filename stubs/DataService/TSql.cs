// Part of the stand-in for the store's web service: turns the T-SQL that the program sends into SQLite.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace DataService
{
    public static class TSql
    {
        private const RegexOptions Opt = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        public static string ToSqlite(string sql)
        {
            sql = Paging(sql);
            sql = InCode(sql);
            // The datepart argument a[0] is ignored, so this always counts days, unlike SQL
            // Server's DATEDIFF, which counts in the unit that argument names.
            sql = Rewrite(sql, "datediff", a => string.Format("(julianday(date({2})) - julianday(date({1})))", a[0], a[1], a[2]));
            // A third start argument is dropped, unlike SQL Server's CHARINDEX, which begins the
            // search at that position.
            sql = Rewrite(sql, "charindex", a => string.Format("instr({1}, {0})", a[0], a[1]));
            sql = Rewrite(sql, "convert", Convert);
            sql = Rewrite(sql, "fn_get_oper_name", a => string.Format("(select oper_name from t_sys_operator where oper_id = {0})", a[0]));
            sql = Aliases(sql);
            var top = Regex.Match(sql, @"\bselect\s+top\s+\(?(\d+)\)?\s", Opt);
            if (top.Success)
                sql = sql.Remove(top.Index, top.Length).Insert(top.Index, "select ").TrimEnd().TrimEnd(';') + " limit " + top.Groups[1].Value;
            return sql;
        }

        /// <summary>
        /// select identity(int,1,1) as n,t.* into #tmp from(...) t select ... from #tmp where ...
        /// becomes one select over row_number(); the object_id/drop statements go.
        /// </summary>
        private static string Paging(string sql)
        {
            var m = Regex.Match(sql, @"^\s*(?:if\s+object_id\(.*?\)\s*is\s+not\s+null\s+drop\s+table\s+#\w+\s+)?select\s+identity\s*\(\s*int\s*,\s*1\s*,\s*1\s*\)\s+as\s+(\w+)\s*,\s*(.*?)\s+into\s+(#\w+)\s+from\s*\((.*)\)\s*(\w+)\s+select\s+(.*?)\s+from\s+\3\s+(where\s+.*?)?\s*(?:if\s+object_id\(.*)?$", Opt);
            if (!m.Success)
                return sql;
            return string.Format("select {0} from (select row_number() over () as {1}, {2} from ({3}) {4}) pg {5}",
                m.Groups[6].Value, m.Groups[1].Value, m.Groups[2].Value, m.Groups[4].Value, m.Groups[5].Value, m.Groups[7].Value);
        }

        /// <summary>
        /// Splits the text into code and 'literal' parts; literal parts are odd indexes.
        /// </summary>
        private static List<string> Split(string sql)
        {
            var parts = new List<string>();
            var sb = new StringBuilder();
            bool inLit = false;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'' && inLit && i + 1 < sql.Length && sql[i + 1] == '\'')
                {
                    sb.Append("''");
                    i++;
                    continue;
                }
                if (c == '\'' && !inLit)
                {
                    parts.Add(sb.ToString());
                    sb.Clear();
                    inLit = true;
                }
                sb.Append(c);
                if (c == '\'' && inLit && sb.Length > 1)
                {
                    parts.Add(sb.ToString());
                    sb.Clear();
                    inLit = false;
                }
            }
            parts.Add(sb.ToString());
            return parts;
        }

        private static string InCode(string sql)
        {
            var parts = Split(sql);
            for (int i = 0; i < parts.Count; i += 2)
            {
                string s = parts[i];
                s = Regex.Replace(s, @"with\s*\(\s*nolock\s*\)", "", Opt);
                s = Regex.Replace(s, @"\bdbo\.", "", Opt);
                s = Regex.Replace(s, @"\[(\w+)\]", "$1");
                s = Regex.Replace(s, @"\bisnull\s*\(", "ifnull(", Opt);
                s = Regex.Replace(s, @"\blen\s*\(", "length(", Opt);
                s = Regex.Replace(s, @"\bgetdate\s*\(\s*\)", "datetime('now','localtime')", Opt);
                if (i + 1 < parts.Count)
                    s = Regex.Replace(Regex.Replace(s, @"(^|\W)N$", "$1"), @"\+\s*$", "|| ");
                if (i > 0)
                    s = Regex.Replace(s, @"^\s*\+", " ||");
                parts[i] = s;
            }
            return string.Concat(parts);
        }

        private static bool[] LiteralMask(string sql)
        {
            var mask = new bool[sql.Length];
            int pos = 0;
            var parts = Split(sql);
            for (int i = 0; i < parts.Count; i++)
            {
                for (int j = 0; j < parts[i].Length; j++)
                    mask[pos + j] = i % 2 == 1;
                pos += parts[i].Length;
            }
            return mask;
        }

        /// <summary>
        /// Replaces each call name(args) with build(args), arguments split at top-level commas.
        /// </summary>
        private static string Rewrite(string sql, string name, Func<string[], string> build)
        {
            var re = new Regex(@"\b" + name + @"\s*\(", Opt);
            int start = 0;
            while (true)
            {
                var mask = LiteralMask(sql);
                var m = re.Match(sql, start);
                while (m.Success && mask[m.Index])
                    m = m.NextMatch();
                if (!m.Success)
                    return sql;
                int end;
                var args = Items(sql, mask, m.Index + m.Length, false, out end).Select(a => sql.Substring(a[0], a[1] - a[0]).Trim());
                sql = sql.Substring(0, m.Index) + build(args.ToArray()) + sql.Substring(end + 1);
                start = m.Index;
            }
        }

        /// <summary>
        /// Spans [start, end) of the items from position from on, split at top-level commas, up to the
        /// closing parenthesis (end is its index) or, with atFrom, the select list's top-level from.
        /// </summary>
        private static List<int[]> Items(string sql, bool[] mask, int from, bool atFrom, out int end)
        {
            var items = new List<int[]>();
            int depth = 0, i = from;
            for (; i < sql.Length; i++)
            {
                if (mask[i]) continue;
                char c = sql[i];
                if (c == '(') depth++;
                else if (c == ')' && depth-- == 0) break;
                else if (depth == 0 && c == ',')
                {
                    items.Add(new[] { from, i });
                    from = i + 1;
                }
                else if (atFrom && depth == 0 && FromAt(sql, i))
                    break;
            }
            items.Add(new[] { from, i });
            end = i;
            return items;
        }

        private static bool FromAt(string sql, int i)
        {
            bool Word(int k) => k >= 0 && k < sql.Length && (char.IsLetterOrDigit(sql[k]) || sql[k] == '_');
            return string.Compare(sql, i, "from", 0, 4, StringComparison.OrdinalIgnoreCase) == 0 && !Word(i - 1) && !Word(i + 4);
        }

        /// <summary>
        /// A style argument a[2] is ignored, unlike SQL Server's CONVERT, which uses it to choose
        /// the text format of dates and numbers.
        /// </summary>
        private static string Convert(string[] a)
        {
            string type = a[0].ToLowerInvariant().Replace(" ", "");
            var size = Regex.Match(type, @"\((\d+)(?:,(\d+))?\)");
            if (type.StartsWith("numeric") || type.StartsWith("decimal"))
                return string.Format("round(cast({0} as real), {1})", a[1], size.Groups[2].Success ? size.Groups[2].Value : "0");
            if (type.StartsWith("int") || type.StartsWith("bigint"))
                return string.Format("cast({0} as integer)", a[1]);
            if (type.Contains("char") && size.Success)
                return string.Format("substr(cast({0} as text), 1, {1})", a[1], size.Groups[1].Value);
            if (type.Contains("char"))
                return string.Format("cast({0} as text)", a[1]);
            return a[1];
        }

        /// <summary>
        /// alias=expr in a select list becomes expr as alias.
        /// </summary>
        private static string Aliases(string sql)
        {
            var mask = LiteralMask(sql);
            var sb = new StringBuilder(sql);
            var selects = Regex.Matches(sql, @"\bselect\b", Opt);
            for (int s = selects.Count - 1; s >= 0; s--)
            {
                var sel = selects[s];
                if (mask[sel.Index]) continue;
                int end;
                var items = Items(sql, mask, sel.Index + sel.Length, true, out end);
                for (int k = items.Count - 1; k >= 0; k--)
                {
                    string item = sql.Substring(items[k][0], items[k][1] - items[k][0]);
                    var m = Regex.Match(item, @"^\s*([A-Za-z_]\w*)\s*=(?!=)\s*(.*?)\s*$", Opt);
                    if (m.Success)
                    {
                        sb.Remove(items[k][0], items[k][1] - items[k][0]);
                        sb.Insert(items[k][0], " " + m.Groups[2].Value + " as " + m.Groups[1].Value + " ");
                    }
                }
                sql = sb.ToString();
                mask = LiteralMask(sql);
            }
            return sql;
        }
    }
}
