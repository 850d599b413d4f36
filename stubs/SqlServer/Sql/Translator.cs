// A stand-in for Microsoft SQL Server, for this project's programs and tests:
// translates T-SQL queries and expressions (parsed by ScriptDom) into SQLite SQL, typing every expression as SQL Server would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn.Sql
{
    /// <summary>A FROM source: alias, its table's simple name, and its columns (null when unknown).</summary>
    public sealed class Source { public string Alias, Table; public List<Column> Columns; }

    public sealed class Scope
    {
        public Scope Parent; public List<Source> Sources = new List<Source>();
        public Dictionary<string, List<Column>> Ctes = new Dictionary<string, List<Column>>(StringComparer.OrdinalIgnoreCase);
        public List<Column> Select; // select-list columns, visible to ORDER BY
        public Scope(Scope parent) { Parent = parent; }
        public List<Column> Cte(string name) { for (var s = this; s != null; s = s.Parent) if (s.Ctes.TryGetValue(name, out var c)) return c; return null; }
    }

    public sealed partial class Translator
    {
        readonly Session _s;
        /// <summary>The variables the translated SQL uses, as SQLite parameters named "@" + lower-case name.</summary>
        public readonly HashSet<string> Vars = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public Translator(Session s) { _s = s; }

        public static string Q(string id) => "\"" + id.Replace("\"", "\"\"") + "\"";
        static string Lit(string s) => "'" + s.Replace("'", "''") + "'";
        /// <summary>The SQLite parameter of a variable: "@name" for @name, "@__rowcount" for @@ROWCOUNT.</summary>
        public static string ParamName(string var) => var.StartsWith("@@") ? "@__" + var.Substring(2).ToLowerInvariant() : "@" + var.TrimStart('@').ToLowerInvariant();
        static TsqlException NotSupported(TSqlFragment f) =>
            new TsqlException(40517, 16, $"The SQL Server stand-in does not handle {f.GetType().Name} yet (line {f.StartLine}).");

        // ================= queries =================

        public string Query(QueryExpression q, Scope outer, out List<Column> cols, WithCtesAndXmlNamespaces ctes = null)
        {
            var sc = new Scope(outer);
            var sb = new StringBuilder();
            if (ctes != null && ctes.CommonTableExpressions.Count > 0)
            {
                sb.Append("WITH ");
                bool first = true;
                foreach (var cte in ctes.CommonTableExpressions)
                {
                    var body = Query(cte.QueryExpression, sc, out var cc);
                    if (cte.Columns.Count > 0) for (int i = 0; i < cc.Count && i < cte.Columns.Count; i++) cc[i] = new Column(cte.Columns[i].Value, cc[i].Type);
                    sc.Ctes[cte.ExpressionName.Value] = cc;
                    if (!first) sb.Append(", ");
                    first = false;
                    sb.Append(Q(cte.ExpressionName.Value)).Append('(').Append(string.Join(", ", cc.Select(c => Q(c.Name)))).Append(") AS (").Append(body).Append(')');
                }
                sb.Append(' ');
            }
            sb.Append(QueryBody(q, sc, out cols));
            return sb.ToString();
        }

        string QueryBody(QueryExpression q, Scope sc, out List<Column> cols)
        {
            switch (q)
            {
                case QuerySpecification spec when spec.ForClause is JsonForClause jf: return ForJson(spec, jf, sc, out cols);
                case QuerySpecification spec: return Spec(spec, sc, out cols);
                case QueryParenthesisExpression p:
                    {
                        var inner = QueryBody(p.QueryExpression, new Scope(sc), out cols);
                        return "SELECT * FROM (" + inner + ")" + OrderAndLimit(p.OrderByClause, p.OffsetClause, null, sc);
                    }
                case BinaryQueryExpression b:
                    {
                        string Member(QueryExpression m, out List<Column> c)
                        {
                            var t = QueryBody(m, new Scope(sc), out c);
                            bool wrap = m is QueryParenthesisExpression || m is BinaryQueryExpression
                                || (m is QuerySpecification s && (s.OrderByClause != null || s.TopRowFilter != null || s.OffsetClause != null));
                            return wrap ? "SELECT * FROM (" + t + ")" : t;
                        }
                        var left = Member(b.FirstQueryExpression, out var lc);
                        var right = Member(b.SecondQueryExpression, out var rc);
                        cols = lc.Select((c, i) => new Column(c.Name, i < rc.Count ? SqlType.Higher(c.Type, rc[i].Type) : c.Type)).ToList();
                        string op = b.BinaryQueryExpressionType switch
                        {
                            BinaryQueryExpressionType.Union => b.All ? " UNION ALL " : " UNION ",
                            BinaryQueryExpressionType.Except => " EXCEPT ",
                            _ => " INTERSECT "
                        };
                        var osc = new Scope(sc) { Select = cols };
                        var order = OrderAndLimit(b.OrderByClause, b.OffsetClause, null, osc);
                        // SQLite resolves ORDER BY of a compound SELECT poorly (COLLATE after GROUP BY): order the compound as a subquery
                        return order.Length == 0 ? left + op + right : "SELECT * FROM (" + left + op + right + ")" + order;
                    }
                default: throw NotSupported(q);
            }
        }

        /// <summary>SELECT … FOR JSON PATH/AUTO: one nvarchar(max) value, NULL when there are no rows.</summary>
        string ForJson(QuerySpecification q, JsonForClause jf, Scope sc, out List<Column> cols)
        {
            var inner = Spec(q, new Scope(sc), out var ic);
            var opts = jf.Options.Select(o => o.OptionKind).ToList();
            if (ic.Any(c => c.Name == "")) throw new TsqlException(13605, 16, "Column expressions and data sources without names or aliases cannot be formatted as JSON text using FOR JSON clause. Add alias to the unnamed column or table.");
            static bool IsJson(ScalarExpression e) => e switch
            {
                ParenthesisExpression p => IsJson(p.Expression),
                ScalarSubquery sq => sq.QueryExpression.ForClause is JsonForClause,
                FunctionCall f => f.FunctionName.Value.Equals("JSON_QUERY", StringComparison.OrdinalIgnoreCase),
                _ => false
            };
            var json = q.SelectElements.All(el => el is SelectScalarExpression) ? q.SelectElements.Select(el => IsJson(((SelectScalarExpression)el).Expression)).ToList() : ic.Select(_ => false).ToList();
            var spec = (opts.Contains(JsonForClauseOptions.IncludeNullValues) ? "N|" : "-|") + string.Join("\u0001", ic.Select((c, i) => c.Name + "\u0001" + (c.Type.Kind == K.Unknown ? SqlType.Int : c.Type) + "\u0001" + (json[i] ? "J" : "-")));
            var root = jf.Options.FirstOrDefault(o => o.OptionKind == JsonForClauseOptions.Root);
            string open = opts.Contains(JsonForClauseOptions.WithoutArrayWrapper) ? "" : "[", close = open == "" ? "" : "]";
            if (root != null) { open = "{" + JsonKey(root.Value is StringLiteral r ? r.Value : "root") + ":" + open; close += "}"; }
            cols = new List<Column> { new Column("JSON_F52E2B61-18A1-11d1-B105-00805F49916B", SqlType.NVarChar(-1)) };
            return $"SELECT {Lit(open)} || group_concat(\"__o\", ',') || {Lit(close)} FROM (SELECT tsql_json_obj({Lit(spec)}, {string.Join(", ", ic.Select(c => "\"__f\"." + Q(c.Name)))}) AS \"__o\" FROM ({inner}) AS \"__f\")";
        }
        static string JsonKey(string s) => "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";

        /// <summary>Grouping expressions (as SQL) that a CUBE/ROLLUP member leaves out: they read as NULL in its select list and HAVING.</summary>
        HashSet<string> _nulled;

        string Spec(QuerySpecification q, Scope sc, out List<Column> cols)
        {
            if (q.GroupByClause != null && q.GroupByClause.GroupByOption != GroupByOption.None)
            {
                // WITH CUBE / WITH ROLLUP: the UNION ALL of one GROUP BY per grouping set, the left-out columns NULL
                var keys = q.GroupByClause.GroupingSpecifications.Select(g => g is ExpressionGroupingSpecification eg ? Expr(eg.Expression, FromScope(q, sc), out _) : throw NotSupported(g)).ToList();
                int n = keys.Count;
                var sets = q.GroupByClause.GroupByOption == GroupByOption.Cube
                    ? Enumerable.Range(0, 1 << n).Select(m => Enumerable.Range(0, n).Where(i => (m & (1 << i)) == 0).ToList()).ToList()
                    : Enumerable.Range(0, n + 1).Select(k => Enumerable.Range(0, n - k).ToList()).ToList();
                var members = new List<string>();
                cols = null;
                foreach (var set in sets)
                {
                    members.Add("SELECT * FROM (" + Spec(q, new Scope(sc.Parent), out var mc, set.Select(i => keys[i]).ToList(), keys.Where((_, i) => !set.Contains(i)).ToHashSet()) + ")");
                    cols ??= mc;
                }
                var osc = new Scope(sc) { Select = cols };
                return "SELECT * FROM (" + string.Join(" UNION ALL ", members) + ")" + OrderAndLimit(q.OrderByClause, q.OffsetClause, q.TopRowFilter, osc);
            }
            return Spec(q, sc, out cols, null, null);
        }

        Scope FromScope(QuerySpecification q, Scope sc)
        {
            var fs = new Scope(sc.Parent);
            if (q.FromClause != null) From(q.FromClause.TableReferences, fs);
            return fs;
        }

        string Spec(QuerySpecification q, Scope sc, out List<Column> cols, List<string> groupingSet, HashSet<string> nulled)
        {
            var sb = new StringBuilder("SELECT ");
            if (q.UniqueRowFilter == UniqueRowFilter.Distinct) sb.Append("DISTINCT ");
            string from = q.FromClause != null ? " FROM " + From(q.FromClause.TableReferences, sc) : "";
            cols = new List<Column>();
            var items = new List<string>();
            var outer = _nulled;
            _nulled = nulled;
            foreach (var el in q.SelectElements)
            {
                switch (el)
                {
                    case SelectScalarExpression se:
                        {
                            var x = Expr(se.Expression, sc, out var t);
                            string name = se.ColumnName != null ? se.ColumnName.Value
                                : se.Expression is ColumnReferenceExpression cr && cr.ColumnType == ColumnType.Regular ? cr.MultiPartIdentifier.Identifiers[^1].Value : "";
                            cols.Add(new Column(name, t));
                            items.Add(name.Length > 0 ? x + " AS " + Q(name) : x);
                            break;
                        }
                    case SelectStarExpression star:
                        {
                            var qual = star.Qualifier?.Identifiers[^1].Value;
                            var srcs = sc.Sources.Where(s => qual == null || s.Alias.Equals(qual, StringComparison.OrdinalIgnoreCase) || (s.Table?.Equals(qual, StringComparison.OrdinalIgnoreCase) ?? false)).ToList();
                            if (srcs.Count == 0) throw new TsqlException(4104, 16, $"The multi-part identifier \"{qual}\" could not be bound.");
                            foreach (var s in srcs)
                            {
                                if (s.Columns == null) throw NotSupported(star);
                                foreach (var c in s.Columns) { cols.Add(new Column(c.Name, c.Type)); items.Add(Q(s.Alias) + "." + Q(c.Name) + " AS " + Q(c.Name)); }
                            }
                            break;
                        }
                    case SelectSetVariable sv:
                        {
                            var x = Expr(sv.Expression, sc, out var t);
                            if (sv.AssignmentKind != AssignmentKind.Equals) throw NotSupported(sv);
                            var vt = _s.VarType(sv.Variable.Name);
                            cols.Add(new Column(sv.Variable.Name, vt));
                            items.Add(AssignSql(x, t, vt));
                            break;
                        }
                    default: throw NotSupported(el);
                }
            }
            _nulled = outer;
            sb.Append(string.Join(", ", items)).Append(from);
            if (q.WhereClause != null) sb.Append(" WHERE ").Append(Bool(q.WhereClause.SearchCondition, sc));
            if (groupingSet != null) { if (groupingSet.Count > 0) sb.Append(" GROUP BY ").Append(string.Join(", ", groupingSet)); }
            else if (q.GroupByClause != null)
                sb.Append(" GROUP BY ").Append(string.Join(", ", q.GroupByClause.GroupingSpecifications.Select(g =>
                    g is ExpressionGroupingSpecification eg ? Expr(eg.Expression, sc, out _) : throw NotSupported(g))));
            _nulled = nulled;
            if (q.HavingClause != null) sb.Append(" HAVING ").Append(Bool(q.HavingClause.SearchCondition, sc));
            _nulled = outer;
            sc.Select = cols;
            if (groupingSet == null) sb.Append(OrderAndLimit(q.OrderByClause, q.OffsetClause, q.TopRowFilter, sc));
            return sb.ToString();
        }

        string OrderAndLimit(OrderByClause order, OffsetClause offset, TopRowFilter top, Scope sc)
        {
            var sb = new StringBuilder();
            if (order != null)
                sb.Append(" ORDER BY ").Append(string.Join(", ", order.OrderByElements.Select(o =>
                    Expr(o.Expression, sc, out var t) + (t.IsString ? " COLLATE CI" : "") + (o.SortOrder == SortOrder.Descending ? " DESC" : ""))));
            // TOP … PERCENT is refused, and a WITH TIES flag is never read. LIMIT therefore stops
            // at exactly n rows where SQL Server would add the rows tied with the last one.
            if (top != null)
            {
                if (top.Percent) throw NotSupported(top);
                sb.Append(" LIMIT ").Append(Expr(top.Expression, sc, out _));
            }
            else if (offset != null)
                sb.Append(" LIMIT ").Append(offset.FetchExpression != null ? Expr(offset.FetchExpression, sc, out _) : "-1")
                  .Append(" OFFSET ").Append(Expr(offset.OffsetExpression, sc, out _));
            return sb.ToString();
        }

        // ================= FROM =================

        string From(IList<TableReference> refs, Scope sc) => string.Join(", ", refs.Select(r => TableRef(r, sc)));

        string TableRef(TableReference r, Scope sc)
        {
            switch (r)
            {
                case NamedTableReference n:
                    {
                        var baseName = n.SchemaObject.BaseIdentifier.Value;
                        var alias = n.Alias?.Value ?? baseName;
                        var cte = n.SchemaObject.SchemaIdentifier == null ? sc.Cte(baseName) : null;
                        if (cte != null) { sc.Sources.Add(new Source { Alias = alias, Table = baseName, Columns = cte }); return Q(baseName) + " AS " + Q(alias); }
                        var (sql, info) = _s.Resolve(n.SchemaObject);
                        sc.Sources.Add(new Source { Alias = alias, Table = baseName, Columns = info.Columns });
                        return sql + " AS " + Q(alias);
                    }
                case VariableTableReference v:
                    {
                        var (sql, info) = _s.TableVariable(v.Variable.Name);
                        var alias = v.Alias?.Value ?? v.Variable.Name;
                        sc.Sources.Add(new Source { Alias = alias, Table = v.Variable.Name, Columns = info.Columns });
                        return sql + " AS " + Q(alias);
                    }
                case QueryDerivedTable d:
                    {
                        var sql = Query(d.QueryExpression, sc, out var cols);
                        if (d.Columns.Count > 0) cols = cols.Select((c, i) => new Column(i < d.Columns.Count ? d.Columns[i].Value : c.Name, c.Type)).ToList();
                        sc.Sources.Add(new Source { Alias = d.Alias.Value, Columns = cols });
                        return "(" + sql + ") AS " + Q(d.Alias.Value);
                    }
                case QualifiedJoin j:
                    {
                        var left = TableRef(j.FirstTableReference, sc);
                        var right = TableRef(j.SecondTableReference, sc);
                        string kind = j.QualifiedJoinType switch
                        {
                            QualifiedJoinType.Inner => " JOIN ", QualifiedJoinType.LeftOuter => " LEFT JOIN ",
                            QualifiedJoinType.RightOuter => " RIGHT JOIN ", _ => " FULL JOIN "
                        };
                        return left + kind + right + " ON " + Bool(j.SearchCondition, sc);
                    }
                case OpenJsonTableReference oj:
                    {
                        // OPENJSON: the elements of an array (or the one object) through SQLite's json_each; each column read at its path
                        var doc = Expr(oj.Variable, sc, out _);
                        if (oj.RowPattern != null) doc = $"tsql_json({doc}, {Expr(oj.RowPattern, sc, out _)}, 1)";
                        var alias = oj.Alias?.Value ?? "OPENJSON";
                        List<Column> cols;
                        string sel;
                        if (oj.SchemaDeclarationItems.Count == 0)
                        {
                            cols = new List<Column> { new Column("key", SqlType.NVarChar(4000)), new Column("value", SqlType.NVarChar(-1)), new Column("type", new SqlType(K.TinyInt)) };
                            sel = "\"__j\".key AS \"key\", tsql_json(\"__d\".d, \"__j\".fullkey, \"__j\".type IN ('object', 'array')) AS \"value\", "
                                + "CASE \"__j\".type WHEN 'null' THEN 0 WHEN 'text' THEN 1 WHEN 'integer' THEN 2 WHEN 'real' THEN 2 WHEN 'true' THEN 3 WHEN 'false' THEN 3 WHEN 'array' THEN 4 ELSE 5 END AS \"type\" "
                                + $"FROM (SELECT {doc} AS d) AS \"__d\", json_each(\"__d\".d) AS \"__j\"";
                        }
                        else
                        {
                            cols = oj.SchemaDeclarationItems.Select(i => new Column(i.ColumnDefinition.ColumnIdentifier.Value, i.AsJson ? SqlType.NVarChar(-1) : SqlType.From(i.ColumnDefinition.DataType))).ToList();
                            sel = string.Join(", ", oj.SchemaDeclarationItems.Select((i, k) =>
                            {
                                var name = cols[k].Name;
                                var path = i.Mapping != null ? Expr(i.Mapping, sc, out _) : Lit(Regex.IsMatch(name, @"^[A-Za-z_][A-Za-z0-9_]*$") ? "$." + name : "$.\"" + name + "\"");
                                var v = $"tsql_json(\"__d\".d, {path}, {(i.AsJson ? 1 : 0)}, \"__j\".fullkey)";
                                return Convert(v, SqlType.NVarChar(-1), cols[k].Type) + " AS " + Q(cols[k].Name);
                            })) + $" FROM (SELECT tsql_json_rows({doc}) AS d) AS \"__d\", json_each(\"__d\".d) AS \"__j\"";
                        }
                        sc.Sources.Add(new Source { Alias = alias, Columns = cols });
                        return "(SELECT " + sel + ") AS " + Q(alias);
                    }
                case UnqualifiedJoin u when u.UnqualifiedJoinType == UnqualifiedJoinType.CrossJoin:
                    return TableRef(u.FirstTableReference, sc) + " CROSS JOIN " + TableRef(u.SecondTableReference, sc);
                case JoinParenthesisTableReference p: return "(" + TableRef(p.Join, sc) + ")";
                default: throw NotSupported(r);
            }
        }

        // ================= boolean expressions =================

        public string Bool(BooleanExpression b, Scope sc)
        {
            switch (b)
            {
                case BooleanComparisonExpression c:
                    {
                        var (l, r) = Comparable(c.FirstExpression, c.SecondExpression, sc, out var coll);
                        string op = c.ComparisonType switch
                        {
                            BooleanComparisonType.Equals => "=", BooleanComparisonType.NotEqualToBrackets => "<>",
                            BooleanComparisonType.NotEqualToExclamation => "<>", BooleanComparisonType.GreaterThan => ">",
                            BooleanComparisonType.LessThan => "<", BooleanComparisonType.GreaterThanOrEqualTo => ">=",
                            BooleanComparisonType.LessThanOrEqualTo => "<=", BooleanComparisonType.NotGreaterThan => "<=",
                            BooleanComparisonType.NotLessThan => ">=", _ => throw NotSupported(c)
                        };
                        return $"{l} {op} {r}{coll}";
                    }
                case BooleanBinaryExpression bb:
                    return "(" + Bool(bb.FirstExpression, sc) + (bb.BinaryExpressionType == BooleanBinaryExpressionType.And ? " AND " : " OR ") + Bool(bb.SecondExpression, sc) + ")";
                case BooleanNotExpression n: return "NOT (" + Bool(n.Expression, sc) + ")";
                case BooleanParenthesisExpression p: return "(" + Bool(p.Expression, sc) + ")";
                case BooleanIsNullExpression isn: return Expr(isn.Expression, sc, out _) + (isn.IsNot ? " IS NOT NULL" : " IS NULL");
                case LikePredicate like:
                    {
                        var x = Expr(like.FirstExpression, sc, out _);
                        var p = Expr(like.SecondExpression, sc, out _);
                        var e = like.EscapeExpression != null ? " ESCAPE " + Expr(like.EscapeExpression, sc, out _) : "";
                        return $"{x}{(like.NotDefined ? " NOT" : "")} LIKE {p}{e}";
                    }
                case InPredicate inp:
                    {
                        var x = Expr(inp.Expression, sc, out var t);
                        string list;
                        if (inp.Subquery != null)
                        {
                            list = Query(inp.Subquery.QueryExpression, sc, out var sq);
                            if (sq.Count > 0 && NeedsConversion(sq[0].Type, t, out var to) && to == sq[0].Type) x = Convert(x, t, to);
                        }
                        else list = string.Join(", ", inp.Values.Select(v => { var vs = Expr(v, sc, out var vt); return NeedsConversion(vt, t, out var to) && to == t ? Convert(vs, vt, t) : vs; }));
                        return $"{x}{(t.IsString ? " COLLATE CI" : "")}{(inp.NotDefined ? " NOT" : "")} IN ({list})";
                    }
                case ExistsPredicate ex: return "EXISTS (" + Query(ex.Subquery.QueryExpression, sc, out _) + ")";
                case BooleanTernaryExpression tern:
                    {
                        var (x, lo, coll) = ComparableTriple(tern.FirstExpression, tern.SecondExpression, sc);
                        var (_, hi, _) = ComparableTriple(tern.FirstExpression, tern.ThirdExpression, sc);
                        return $"{x}{coll}{(tern.TernaryExpressionType == BooleanTernaryExpressionType.NotBetween ? " NOT" : "")} BETWEEN {lo} AND {hi}";
                    }
                default: throw NotSupported(b);
            }
        }

        (string, string, string) ComparableTriple(ScalarExpression a, ScalarExpression b, Scope sc)
        {
            var (x, y) = Comparable(a, b, sc, out var c);
            return (x, y, c);
        }

        /// <summary>Both sides of a comparison, converted as SQL Server converts them; strings compare with the CI collation.</summary>
        (string, string) Comparable(ScalarExpression a, ScalarExpression b, Scope sc, out string collate)
        {
            var l = Expr(a, sc, out var ta);
            var r = Expr(b, sc, out var tb);
            collate = "";
            // an explicit COLLATE on either side: accent-insensitive (_AI), case-sensitive (_CS), else the database's CI
            var named = ((a as PrimaryExpression)?.Collation ?? (b as PrimaryExpression)?.Collation)?.Value ?? "";
            // Only the substrings _AI and _CS are looked at, in that order. A CS_AI collation
            // therefore ends up case-insensitive (CIAI), and a collation with neither, such as a
            // _BIN one, uses CI. SQL Server applies the named collation as it is.
            if (ta.IsString && tb.IsString) collate = named.Contains("_AI", StringComparison.OrdinalIgnoreCase) ? " COLLATE CIAI" : named.Contains("_CS", StringComparison.OrdinalIgnoreCase) ? " COLLATE BINARY" : " COLLATE CI";
            else if (NeedsConversion(ta, tb, out var to))
            {
                if (to != ta) l = Convert(l, ta, to);
                if (to != tb) r = Convert(r, tb, to);
            }
            return (l, r);
        }

        /// <summary>Whether comparing a with b needs a conversion of one side, and to which type.</summary>
        static bool NeedsConversion(SqlType a, SqlType b, out SqlType to)
        {
            to = null;
            if (a.Kind == K.Unknown || b.Kind == K.Unknown || a.Kind == b.Kind) return false;
            if (a.IsNumeric && b.IsNumeric) return false;
            if (a.IsString && b.IsString) return false;
            // Two different date/time kinds are both cast to datetime, where SQL Server converts
            // to the kind of higher precedence. So date compared with datetime2 is compared at
            // datetime precision and range.
            if (a.IsDateTime && b.IsDateTime) { to = SqlType.DateTime; return true; }
            to = a.Kind > b.Kind ? a : b;
            return true;
        }

        // ================= scalar expressions =================

        public string Expr(ScalarExpression e, Scope sc, out SqlType t)
        {
            var x = Expr0(e, sc, out t);
            return _nulled != null && _nulled.Contains(x) ? "NULL" : x;
        }

        string Expr0(ScalarExpression e, Scope sc, out SqlType t)
        {
            switch (e)
            {
                case IntegerLiteral i:
                    t = long.TryParse(i.Value, out var iv) && iv <= int.MaxValue ? SqlType.Int : SqlType.Decimal(i.Value.Length, 0);
                    return i.Value;
                case NumericLiteral n:
                    {
                        var v = n.Value; int dot = v.IndexOf('.');
                        int scale = dot < 0 ? 0 : v.Length - dot - 1;
                        t = SqlType.Decimal(Math.Max(v.Replace(".", "").TrimStart('0').Length, scale), scale);
                        return v.StartsWith(".") ? "0" + v : v.EndsWith(".") ? v + "0" : v;
                    }
                case RealLiteral rl: t = SqlType.Float; return double.Parse(rl.Value, CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture);
                case MoneyLiteral m: t = SqlType.Money; return m.Value.TrimStart('$');
                case StringLiteral s:
                    t = s.IsNational ? SqlType.NVarChar(Math.Max(1, s.Value.Length)) : SqlType.VarChar(Math.Max(1, s.Value.Length));
                    return Lit(s.Value);
                case NullLiteral: t = SqlType.Unknown; return "NULL";
                case BinaryLiteral bl: t = new SqlType(K.VarBinary, Math.Max(1, (bl.Value.Length - 2) / 2)); return "X'" + bl.Value.Substring(2) + "'";
                case VariableReference v:
                    t = _s.VarType(v.Name);
                    Vars.Add(v.Name);
                    return ParamName(v.Name);
                case GlobalVariableExpression g: return Global(g, out t);
                case ColumnReferenceExpression c: return Column(c, sc, out t);
                case ParenthesisExpression p: return "(" + Expr(p.Expression, sc, out t) + ")";
                case UnaryExpression u:
                    {
                        var x = Expr(u.Expression, sc, out t);
                        return u.UnaryExpressionType switch { UnaryExpressionType.Negative => "(-" + x + ")", UnaryExpressionType.Positive => x, _ => "(~" + x + ")" };
                    }
                case BinaryExpression bin: return Binary(bin, sc, out t);
                case CastCall cast: return CastTo(cast.Parameter, cast.DataType, null, sc, out t);
                case ConvertCall conv: return CastTo(conv.Parameter, conv.DataType, conv.Style, sc, out t);
                case TryCastCall tc: return TryCast(CastTo(tc.Parameter, tc.DataType, null, sc, out t));
                case TryConvertCall tv: return TryCast(CastTo(tv.Parameter, tv.DataType, tv.Style, sc, out t));
                case SearchedCaseExpression sce:
                    return Case(sce.WhenClauses.Select(w => (Bool(w.WhenExpression, sc), w.ThenExpression)).ToList(), sce.ElseExpression, sc, out t);
                case SimpleCaseExpression simple:
                    return Case(simple.WhenClauses.Select(w => (Bool(new BooleanComparisonExpression
                    { FirstExpression = simple.InputExpression, SecondExpression = w.WhenExpression, ComparisonType = BooleanComparisonType.Equals }, sc), w.ThenExpression)).ToList(),
                        simple.ElseExpression, sc, out t);
                case IIfCall iif: return Case(new List<(string, ScalarExpression)> { (Bool(iif.Predicate, sc), iif.ThenExpression) }, iif.ElseExpression, sc, out t);
                case CoalesceExpression co:
                    {
                        var parts = co.Expressions.Select(x => (sql: Expr(x, sc, out var xt), type: xt)).ToList();
                        t = parts.Select(p => p.type).Aggregate(SqlType.Higher);
                        var rt = t;
                        return "coalesce(" + string.Join(", ", parts.Select(p => Convert(p.sql, p.type, rt, onlyIfNeeded: true))) + ")";
                    }
                case NullIfExpression ni:
                    {
                        var (l, r) = Comparable(ni.FirstExpression, ni.SecondExpression, sc, out var c);
                        Expr(ni.FirstExpression, sc, out t);
                        return $"nullif({l}, {r}{c})";
                    }
                case ScalarSubquery sq:
                    {
                        var sql = Query(sq.QueryExpression, sc, out var cols);
                        t = cols.Count > 0 ? cols[0].Type : SqlType.Unknown;
                        return "(" + sql + ")";
                    }
                case LeftFunctionCall lf: return Call("LEFT", lf.Parameters, sc, out t);
                case RightFunctionCall rf: return Call("RIGHT", rf.Parameters, sc, out t);
                case ParameterlessCall pc:
                    if (pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp) { t = SqlType.DateTime; return "getdate()"; }
                    // CURRENT_USER, SESSION_USER, SYSTEM_USER and USER all give one fixed literal
                    // here rather than the login's name.
                    t = SqlType.NVarChar(128); return Lit("soltenix");
                case FunctionCall f when f.OverClause != null: return Window(f, sc, out t);
                case FunctionCall f:
                    // A call with a target, such as a schema-qualified user-defined function, is
                    // refused. A bare name not listed in Call fails with error 195, so
                    // user-defined scalar functions cannot be called as they can in SQL Server.
                    if (f.CallTarget != null) throw NotSupported(f);
                    return Call(f.FunctionName.Value.ToUpperInvariant(), f.Parameters, sc, out t, f.UniqueRowFilter == UniqueRowFilter.Distinct);
                default: throw NotSupported(e);
            }
        }

        string Global(GlobalVariableExpression g, out SqlType t)
        {
            switch (g.Name.ToUpperInvariant())
            {
                case "@@ROWCOUNT": t = SqlType.Int; Vars.Add("@@rowcount"); return "@__rowcount";
                case "@@TRANCOUNT": t = SqlType.Int; Vars.Add("@@trancount"); return "@__trancount";
                case "@@ERROR": t = SqlType.Int; Vars.Add("@@error"); return "@__error";
                // SQLite's last_insert_rowid() changes on an insert into any rowid table. SQL
                // Server gives NULL when no table with an identity column was affected, while here
                // the inserted row's rowid comes back.
                case "@@IDENTITY": t = SqlType.Decimal(38, 0); return "last_insert_rowid()";
                // Every session reports the same @@SPID, where SQL Server gives each session its
                // own id.
                case "@@SPID": t = new SqlType(K.SmallInt); return "51";
                // @@VERSION and @@SERVERNAME are fixed text, not read from any server setting.
                case "@@VERSION": t = SqlType.NVarChar(300); return Lit("Microsoft SQL Server 2022 (stand-in on SQLite)");
                case "@@SERVERNAME": t = SqlType.NVarChar(128); return Lit("SOLTENIX");
                default: throw new TsqlException(137, 15, $"Must declare the scalar variable \"{g.Name}\".");
            }
        }

        string Column(ColumnReferenceExpression c, Scope sc, out SqlType t)
        {
            t = SqlType.Unknown;
            if (c.ColumnType == ColumnType.Wildcard) return "*";
            if (c.ColumnType != ColumnType.Regular) throw NotSupported(c);
            var ids = c.MultiPartIdentifier.Identifiers;
            string name = ids[^1].Value;
            if (ids.Count == 1)
            {
                // ORDER BY sees the select list's aliases before the FROM's columns
                var alias = sc.Select?.Find(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                if (alias != null) { t = alias.Type; return Q(name); }
                for (var s = sc; s != null; s = s.Parent)
                {
                    foreach (var src in s.Sources)
                    {
                        var col = src.Columns?.Find(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                        if (col != null) { t = col.Type; return Q(src.Alias) + "." + Q(name); }
                    }
                    var sel = s.Select?.Find(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                    if (sel != null) { t = sel.Type; return Q(name); }
                }
                if (sc.Sources.Any(x => x.Columns == null)) return Q(name);
                throw new TsqlException(207, 16, $"Invalid column name '{name}'.");
            }
            string qual = ids[^2].Value;
            for (var s = sc; s != null; s = s.Parent)
            {
                var src = s.Sources.Find(x => x.Alias.Equals(qual, StringComparison.OrdinalIgnoreCase))
                          ?? s.Sources.Find(x => x.Table != null && x.Table.Equals(qual, StringComparison.OrdinalIgnoreCase));
                if (src == null) continue;
                if (src.Columns != null)
                {
                    var col = src.Columns.Find(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                              ?? throw new TsqlException(207, 16, $"Invalid column name '{name}'.");
                    t = col.Type;
                }
                return Q(src.Alias) + "." + Q(name);
            }
            throw new TsqlException(4104, 16, $"The multi-part identifier \"{string.Join(".", ids.Select(i => i.Value))}\" could not be bound.");
        }

        string Binary(BinaryExpression b, Scope sc, out SqlType t)
        {
            var l = Expr(b.FirstExpression, sc, out var tl);
            var r = Expr(b.SecondExpression, sc, out var tr);
            var hi = SqlType.Higher(tl, tr);
            switch (b.BinaryExpressionType)
            {
                case BinaryExpressionType.Add when hi.IsString:
                    t = new SqlType(hi.Kind, tl.Length < 0 || tr.Length < 0 ? -1 : Math.Min(hi.IsUnicode ? 4000 : 8000, tl.Length + tr.Length));
                    return "(" + l + " || " + r + ")";
                // A number added to any date/time kind is taken as days, as SQL Server does for
                // datetime and smalldatetime. SQL Server refuses date, time, datetime2 and
                // datetimeoffset plus an integer with an operand type clash, which this code
                // accepts.
                case BinaryExpressionType.Add when hi.IsDateTime && !(tl.IsDateTime && tr.IsDateTime):
                    t = hi;
                    return tl.IsDateTime ? $"tsql_adddays({l}, {r})" : $"tsql_adddays({r}, {l})";
                case BinaryExpressionType.Subtract when tl.IsDateTime && !tr.IsDateTime:
                    t = tl;
                    return $"tsql_adddays({l}, -({r}))";
                case BinaryExpressionType.Add: case BinaryExpressionType.Subtract:
                case BinaryExpressionType.Multiply: case BinaryExpressionType.Divide: case BinaryExpressionType.Modulo:
                    {
                        t = ArithmeticType(b.BinaryExpressionType, tl, tr);
                        if (tl.IsString && !tr.IsString) l = Convert(l, tl, t);
                        if (tr.IsString && !tl.IsString) r = Convert(r, tr, t);
                        string op = b.BinaryExpressionType switch
                        {
                            BinaryExpressionType.Add => "+", BinaryExpressionType.Subtract => "-", BinaryExpressionType.Multiply => "*",
                            BinaryExpressionType.Divide => "/", _ => "%"
                        };
                        // Non-integer division runs in SQLite floating point, so a decimal
                        // quotient carries double precision rather than the exact scale
                        // ArithmeticType reports. For 1.0/3, 1.0 is decimal(2,1) and 3 is int,
                        // seen as decimal(10,0). The result is typed with scale max(6, 1+10+1) =
                        // 12 and precision 2-1+0+12 = 13, yet it is computed as a double.
                        if (b.BinaryExpressionType == BinaryExpressionType.Divide && !t.IsInteger) l = "CAST(" + l + " AS REAL)";
                        if (op is "/" or "%") r = $"tsql_div({r})"; // SQLite gives NULL, SQL Server error 8134
                        return "(" + l + " " + op + " " + r + ")";
                    }
                case BinaryExpressionType.BitwiseAnd: t = hi; return "(" + l + " & " + r + ")";
                case BinaryExpressionType.BitwiseOr: t = hi; return "(" + l + " | " + r + ")";
                case BinaryExpressionType.BitwiseXor: t = hi; return $"(({l} | {r}) - ({l} & {r}))";
                default: throw NotSupported(b);
            }
        }

        /// <summary>The result type of arithmetic, with SQL Server's precision and scale rules for decimals.</summary>
        static SqlType ArithmeticType(BinaryExpressionType op, SqlType a, SqlType b)
        {
            if (a.IsString && b.IsString) return SqlType.Float;
            if (a.IsString || a.Kind == K.Unknown) a = b.Kind == K.Unknown ? SqlType.Int : b;
            if (b.IsString || b.Kind == K.Unknown) b = a;
            if (a.Kind == K.Float || b.Kind == K.Float || a.Kind == K.Real || b.Kind == K.Real) return SqlType.Float;
            if (a.IsInteger && b.IsInteger) { var h = a.Kind >= b.Kind ? a : b; return h.Kind == K.Bit || h.Kind == K.TinyInt || h.Kind == K.SmallInt ? SqlType.Int : h; }
            if (a.Kind != K.Decimal && b.Kind != K.Decimal) return SqlType.Money;
            var (p1, s1) = a.AsDecimal(); var (p2, s2) = b.AsDecimal();
            int p, s;
            switch (op)
            {
                case BinaryExpressionType.Multiply: p = p1 + p2 + 1; s = s1 + s2; break;
                case BinaryExpressionType.Divide: s = Math.Max(6, s1 + p2 + 1); p = p1 - s1 + s2 + s; break;
                case BinaryExpressionType.Modulo: s = Math.Max(s1, s2); p = Math.Min(p1 - s1, p2 - s2) + s; break;
                default: s = Math.Max(s1, s2); p = Math.Max(p1 - s1, p2 - s2) + s + 1; break;
            }
            if (p > 38) { s = Math.Max(Math.Min(s, 6), s - (p - 38)); p = 38; }
            return SqlType.Decimal(p, s);
        }

        string Case(List<(string when, ScalarExpression then)> whens, ScalarExpression elseExpr, Scope sc, out SqlType t)
        {
            var thens = whens.Select(w => (sql: Expr(w.then, sc, out var tt), type: tt)).ToList();
            string els = null; SqlType te = SqlType.Unknown;
            if (elseExpr != null) els = Expr(elseExpr, sc, out te);
            t = thens.Select(x => x.type).Append(te).Aggregate(SqlType.Higher);
            var rt = t;
            var sb = new StringBuilder("CASE");
            for (int i = 0; i < whens.Count; i++) sb.Append(" WHEN ").Append(whens[i].when).Append(" THEN ").Append(Convert(thens[i].sql, thens[i].type, rt, onlyIfNeeded: true));
            if (els != null) sb.Append(" ELSE ").Append(Convert(els, te, rt, onlyIfNeeded: true));
            return sb.Append(" END").ToString();
        }

        static string TryCast(string cast) => cast.StartsWith("tsql_cast(") ? "tsql_trycast(" + cast.Substring(10) : cast;

        string CastTo(ScalarExpression x, DataTypeReference dt, ScalarExpression style, Scope sc, out SqlType t)
        {
            var v = Expr(x, sc, out var from);
            t = SqlType.From(dt, 30);
            string st = style != null ? Expr(style, sc, out _) : null;
            return Convert(v, from, t, style: st);
        }

        /// <summary>A value converted from one SQL Server type to another (CAST semantics), done in C# when SQLite cannot.</summary>
        public static string Convert(string sql, SqlType from, SqlType to, string style = null, bool onlyIfNeeded = false)
        {
            if (to.Kind == K.Unknown || sql == "NULL") return sql;
            if (style == null)
            {
                if (from.Kind == K.Unknown && onlyIfNeeded) return sql;
                if (from.IsString && to.IsString)
                    return to.Length > 0 && (from.Length < 0 || from.Length > to.Length) ? $"substr({sql}, 1, {to.Length})" : sql;
                if (from.IsInteger && to.IsInteger && to.Kind != K.Bit && from.Kind != K.Bit || from.IsInteger && to.Kind >= K.Decimal && to.Kind <= K.Float && to.Kind != K.Decimal) return sql;
                if (from.Kind == to.Kind && (to.Kind != K.Decimal || from.Scale <= to.Scale)) return sql;
                if (onlyIfNeeded && (from.IsNumeric && to.IsNumeric || from.IsDateTime && to.IsDateTime)) return sql;
            }
            return $"tsql_cast({sql}, {Lit(to.ToString())}, {style ?? "NULL"}, {Lit(from.Kind == K.Unknown ? "" : from.ToString())})";
        }

        string Window(FunctionCall f, Scope sc, out SqlType t)
        {
            string name = f.FunctionName.Value.ToUpperInvariant();
            string inner;
            switch (name)
            {
                case "ROW_NUMBER": case "RANK": case "DENSE_RANK": t = SqlType.BigInt; inner = name.ToLowerInvariant() + "()"; break;
                default: inner = Call(name, f.Parameters, sc, out t, f.UniqueRowFilter == UniqueRowFilter.Distinct); break;
            }
            var o = f.OverClause;
            var parts = new List<string>();
            if (o.Partitions.Count > 0) parts.Add("PARTITION BY " + string.Join(", ", o.Partitions.Select(p => Expr(p, sc, out _))));
            if (o.OrderByClause != null) parts.Add(OrderAndLimit(o.OrderByClause, null, null, sc).Trim());
            // Only the partitions and the ordering are passed on. A ROWS or RANGE frame written in
            // T-SQL is never read, leaving SQLite's default frame.
            return inner + " OVER (" + string.Join(" ", parts) + ")";
        }

        static string DatePartName(ScalarExpression e) => e switch
        {
            ColumnReferenceExpression c => c.MultiPartIdentifier.Identifiers[^1].Value.ToLowerInvariant(),
            StringLiteral s => s.Value.ToLowerInvariant(),
            IdentifierLiteral i => i.Value.ToLowerInvariant(),
            _ => throw NotSupported(e)
        };

        string Call(string name, IList<ScalarExpression> args, Scope sc, out SqlType t, bool distinct = false)
        {
            var a = new List<string>(); var ta = new List<SqlType>();
            bool datePart = name is "DATEADD" or "DATEDIFF" or "DATEPART" or "DATENAME";
            for (int i = 0; i < args.Count; i++)
            {
                if (i == 0 && datePart) { a.Add(Lit(DatePartName(args[0]))); ta.Add(SqlType.VarChar(20)); continue; }
                a.Add(Expr(args[i], sc, out var at)); ta.Add(at);
            }
            string A(int i) => a[i];
            string D = distinct ? "DISTINCT " : "";
            SqlType T0 = ta.Count > 0 ? ta[0] : SqlType.Unknown;
            switch (name)
            {
                case "COUNT": t = SqlType.Int; return $"count({D}{A(0)})";
                case "COUNT_BIG": t = SqlType.BigInt; return $"count({D}{A(0)})";
                case "SUM":
                    t = T0.Kind switch
                    {
                        K.Bit or K.TinyInt or K.SmallInt or K.Int => SqlType.Int, K.BigInt => SqlType.BigInt,
                        K.Decimal => SqlType.Decimal(38, T0.Scale), K.Money or K.SmallMoney => SqlType.Money,
                        K.Unknown => SqlType.Unknown, _ => SqlType.Float
                    };
                    return $"sum({D}{A(0)})";
                case "AVG":
                    t = T0.Kind switch
                    {
                        K.Bit or K.TinyInt or K.SmallInt or K.Int => SqlType.Int, K.BigInt => SqlType.BigInt,
                        K.Decimal => SqlType.Decimal(38, Math.Max(6, (int)T0.Scale)), K.Money or K.SmallMoney => SqlType.Money,
                        K.Unknown => SqlType.Unknown, _ => SqlType.Float
                    };
                    return t.IsInteger ? $"CAST(avg({D}{A(0)}) AS INTEGER)" : $"avg({D}{A(0)})";
                case "MIN": case "MAX":
                    t = T0;
                    return $"{name.ToLowerInvariant()}({D}{A(0)}{(T0.IsString ? " COLLATE CI" : "")})";
                case "ISNULL":
                    t = T0.Kind == K.Unknown ? ta[1] : T0;
                    return $"ifnull({A(0)}, {Convert(A(1), ta[1], t, onlyIfNeeded: true)})";
                case "GETDATE": case "SYSDATETIME": case "GETUTCDATE": case "CURRENT_TIMESTAMP":
                    t = name == "SYSDATETIME" ? new SqlType(K.DateTime2, 0, 0, 7) : SqlType.DateTime;
                    return name == "GETUTCDATE" ? "tsql_cast(datetime('now'), 'datetime', NULL, 'varchar(30)')" : "getdate()";
                case "DATEADD": t = ta[2].IsDateTime ? ta[2] : SqlType.DateTime; return $"dateadd({A(0)}, {A(1)}, {Convert(A(2), ta[2], t, onlyIfNeeded: true)})";
                case "DATEDIFF": t = SqlType.Int; return $"datediff({A(0)}, {DateArg(1)}, {DateArg(2)})";
                case "DATEPART": t = SqlType.Int; return $"datepart({A(0)}, {DateArg(1)})";
                case "DATENAME": t = SqlType.NVarChar(30); return $"datename({A(0)}, {DateArg(1)})";
                case "YEAR": case "MONTH": case "DAY": t = SqlType.Int; return $"{name.ToLowerInvariant()}({DateArg(0)})";
                case "EOMONTH": t = SqlType.Date; return $"eomonth({DateArg(0)})";
                case "LEN": t = T0.Length < 0 ? SqlType.BigInt : SqlType.Int; return $"len({Text(0)})";
                case "DATALENGTH": // bytes: 2 a character for nvarchar, 1 for varchar (SQLite keeps UTF-8)
                    t = SqlType.Int;
                    return T0.IsString ? $"(length({A(0)}) * {(T0.IsUnicode ? 2 : 1)})" : $"length(CAST({A(0)} AS BLOB))";
                case "UNICODE": case "ASCII": t = SqlType.Int; return $"{name.ToLowerInvariant()}({Text(0)})";
                case "CHAR": case "NCHAR": t = name == "CHAR" ? new SqlType(K.Char, 1) : new SqlType(K.NChar, 1); return $"tsql_char({A(0)}, {(name == "NCHAR" ? 1 : 0)})";
                case "REVERSE": t = StrType(T0); return $"reverse({Text(0)})";
                case "JSON_VALUE": t = SqlType.NVarChar(4000); return $"tsql_json({A(0)}, {A(1)}, 0)";
                case "JSON_QUERY": t = SqlType.NVarChar(-1); return $"tsql_json({A(0)}, {(a.Count > 1 ? A(1) : "'$'")}, 1)";
                case "ISJSON": t = SqlType.Int; return $"isjson({A(0)})";
                case "LTRIM": t = StrType(T0); return $"ltrim({Text(0)}, ' ')";
                case "RTRIM": t = StrType(T0); return $"rtrim({Text(0)}, ' ')";
                case "TRIM": t = StrType(T0); return $"trim({Text(0)}, ' ')";
                case "UPPER": case "LOWER": t = StrType(T0); return $"{name.ToLowerInvariant()}({Text(0)})";
                // SQLite's substr counts a negative start from the end of the string. So
                // SUBSTRING('abc', -1, 3) gives 'c' here and 'a' in SQL Server, which counts
                // positions before the first character.
                case "SUBSTRING": t = StrType(T0); return $"substr({Text(0)}, {A(1)}, {A(2)})";
                case "LEFT": case "RIGHT": t = StrType(T0); return $"{name.ToLowerInvariant()}({Text(0)}, {A(1)})";
                case "CHARINDEX": t = SqlType.Int; return a.Count > 2 ? $"charindex({Text(0)}, {Text(1)}, {A(2)})" : $"charindex({Text(0)}, {Text(1)})";
                case "REPLACE": t = StrType(T0); return $"replace({Text(0)}, {Text(1)}, {Text(2)})";
                case "CONCAT":
                    // SQL Server returns varchar(max) or nvarchar(max) when any argument is a max
                    // type. Here the result is always typed nvarchar(4000) or varchar(8000).
                    t = ta.Any(x => x.IsUnicode) ? SqlType.NVarChar(4000) : SqlType.VarChar(8000);
                    return "concat(" + string.Join(", ", a.Select((_, i) => Text(i))) + ")";
                case "SPACE": t = SqlType.VarChar(8000); return $"space({A(0)})";
                case "REPLICATE": t = StrType(T0); return $"replicate({Text(0)}, {A(1)})";
                case "STR": t = SqlType.VarChar(a.Count > 1 && args[1] is IntegerLiteral il ? int.Parse(il.Value) : 10); return $"str({string.Join(", ", a)})";
                case "ROUND": t = T0; return $"round({string.Join(", ", a)})";
                case "ABS": t = T0; return $"abs({A(0)})";
                case "CEILING": case "FLOOR": t = T0.Kind == K.Decimal ? SqlType.Decimal(T0.Precision, 0) : T0; return $"{name.ToLowerInvariant()}({A(0)})";
                case "POWER": t = T0.IsInteger ? SqlType.Int : SqlType.Float; return $"power({A(0)}, {A(1)})";
                case "SQRT": t = SqlType.Float; return $"power({A(0)}, 0.5)";
                case "SIGN": t = T0; return $"sign({A(0)})";
                case "NEWID": t = SqlType.Guid; return "newid()";
                // Both read last_insert_rowid() and ignore any argument. So IDENT_CURRENT('T')
                // gives the connection's last inserted rowid, not table T's current identity as in
                // SQL Server.
                case "SCOPE_IDENTITY": case "IDENT_CURRENT": t = SqlType.Decimal(38, 0); return "last_insert_rowid()";
                case "ISNUMERIC": case "ISDATE": t = SqlType.Int; return $"{name.ToLowerInvariant()}({A(0)})";
                case "NULLIF": t = T0; return $"nullif({A(0)}, {A(1)})";
                // DB_NAME always names the current catalog. An id argument, which SQL Server uses
                // to pick a database, is translated but not used.
                case "DB_NAME": t = SqlType.NVarChar(128); return Lit(_s.Current.Name);
                case "DB_ID": case "OBJECT_ID":
                    {
                        // resolved now, from a literal name: scripts use them to test whether a catalog or table exists
                        t = SqlType.Int;
                        if (args.Count == 0 || args[0] is not StringLiteral lit) throw new TsqlException(40517, 16, $"The SQL Server stand-in needs a literal name in {name}.");
                        bool found = name == "DB_ID" ? _s.Server.Find(lit.Value) != null : _s.Exists(lit.Value);
                        // Both give 1 for any existing name instead of its real database or object
                        // id. A script may test them against NULL but cannot use the number.
                        return found ? "1" : "NULL";
                    }
                case "ERROR_NUMBER": case "ERROR_SEVERITY": case "ERROR_STATE": case "ERROR_LINE":
                case "ERROR_MESSAGE": case "ERROR_PROCEDURE":
                    t = name == "ERROR_MESSAGE" || name == "ERROR_PROCEDURE" ? SqlType.NVarChar(4000) : SqlType.Int;
                    Vars.Add("@@" + name); return ParamName("@@" + name);
                default: throw new TsqlException(195, 15, $"'{name}' is not a recognized built-in function name.");
            }
            string Text(int i) => ta[i].IsString || ta[i].Kind == K.Unknown ? a[i] : Convert(a[i], ta[i], SqlType.VarChar(8000));
            string DateArg(int i) => ta[i].IsDateTime ? a[i] : Convert(a[i], ta[i], SqlType.DateTime);
            // string functions give varchar/nvarchar, never the padded char/nchar
            static SqlType StrType(SqlType x) => !x.IsString ? SqlType.VarChar(8000) : new SqlType(x.IsUnicode ? K.NVarChar : K.VarChar, x.Length);
        }
    }
}
