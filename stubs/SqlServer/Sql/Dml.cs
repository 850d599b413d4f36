// A stand-in for Microsoft SQL Server, for this project's programs and tests:
// translates INSERT, UPDATE, DELETE and CREATE TABLE into SQLite, converting values to the columns' SQL Server types.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn.Sql
{
    public sealed partial class Translator
    {
        /// <summary>Whether storing a value of type 'from' into 'to' needs a conversion (none between like types, no truncation).</summary>
        static bool AssignConverts(SqlType from, SqlType to) =>
            !(from.Kind == K.Unknown || to.Kind == K.Unknown || from.Kind == to.Kind && to.Kind != K.Decimal && !to.IsString || from.IsString && to.IsString && !(to.Length > 0 && (from.Length < 0 || from.Length > to.Length))
              || from.IsNumeric && to.IsNumeric && to.Kind != K.Bit && to.Kind != K.Decimal || from.IsDateWithTime && to.IsDateWithTime && to.Kind != K.SmallDateTime);

        /// <summary>SQL for a value stored into a column or variable of type 'to'.</summary>
        public static string AssignSql(string sql, SqlType from, SqlType to) => AssignConverts(from, to) ? Convert(sql, from, to) : sql;
        static string Assign(string sql, SqlType from, SqlType to) => AssignSql(sql, from, to);

        /// <summary>A value stored into a column: as Assign, but text longer than a string column is an error (2628), not cut.</summary>
        static string Store(string sql, SqlType from, Column col, TableInfo table) =>
            col.Type.IsString && col.Type.Length > 0 && (from.Kind == K.Unknown || from.Length < 0 || from.Length > col.Type.Length)
                ? $"tsql_fit({(from.IsString || from.Kind == K.Unknown ? sql : Convert(sql, from, new SqlType(col.Type.Kind, -1)))}, {col.Type.Length}, {Lit(table.BaseName)}, {Lit(col.Name)})"
                : Assign(sql, from, col.Type);

        /// <summary>The same for a value already computed (as SQLite stores it).</summary>
        public static object AssignValue(object v, SqlType from, SqlType to) =>
            Functions.IsNull(v) ? DBNull.Value : AssignConverts(from, to) ? Functions.Cast(v, to.ToString(), null, from.ToString()) ?? DBNull.Value : v;

        (string sql, TableInfo info, string alias) Target(TableReference r)
        {
            switch (r)
            {
                case NamedTableReference n: { var (sql, info) = _s.Resolve(n.SchemaObject); return (sql, info, n.Alias?.Value ?? n.SchemaObject.BaseIdentifier.Value); }
                case VariableTableReference v: { var (sql, info) = _s.TableVariable(v.Variable.Name); return (sql, info, v.Variable.Name); }
                default: throw NotSupported(r);
            }
        }

        public string Insert(InsertSpecification ins, WithCtesAndXmlNamespaces ctes)
        {
            var (tsql, info, _) = Target(ins.Target);
            var cols = ins.Columns.Count > 0
                ? ins.Columns.Select(c => info.Find(c.MultiPartIdentifier.Identifiers[^1].Value)
                    ?? throw new TsqlException(207, 16, $"Invalid column name '{c.MultiPartIdentifier.Identifiers[^1].Value}'.")).ToList()
                : info.Columns.Where(c => !c.Identity).ToList();
            string head = "INSERT INTO " + tsql + " (" + string.Join(", ", cols.Select(c => Q(c.Name))) + ")";
            switch (ins.InsertSource)
            {
                case ValuesInsertSource v when v.IsDefaultValues: return "INSERT INTO " + tsql + " DEFAULT VALUES";
                case ValuesInsertSource v:
                    {
                        var sc = new Scope(null);
                        var rows = v.RowValues.Select(row =>
                        {
                            if (row.ColumnValues.Count != cols.Count)
                                throw new TsqlException(row.ColumnValues.Count > cols.Count ? 109 : 110, 15, "There are fewer columns in the INSERT statement than values specified in the VALUES clause. The number of values in the VALUES clause must match the number of columns specified in the INSERT statement.");
                            // A DEFAULT in a VALUES row is written as NULL, so the column's
                            // default is not applied. SQL Server would store the column's default
                            // there.
                            return "(" + string.Join(", ", row.ColumnValues.Select((x, i) => x is DefaultLiteral ? "NULL" : Store(Expr(x, sc, out var t), t, cols[i], info))) + ")";
                        });
                        return head + " VALUES " + string.Join(", ", rows);
                    }
                case SelectInsertSource s:
                    {
                        var q = Query(s.Select, null, out var qc, ctes);
                        if (qc.Count != cols.Count) throw new TsqlException(120, 15, "The select list for the INSERT statement contains fewer items than the insert list. The number of SELECT values must match the number of INSERT columns.");
                        var names = string.Join(", ", qc.Select((_, i) => Q("c" + i)));
                        return $"WITH \"__src\"({names}) AS ({q}) " + head + " SELECT "
                            + string.Join(", ", qc.Select((c, i) => Store(Q("c" + i), c.Type, cols[i], info))) + " FROM \"__src\"";
                    }
                default: throw NotSupported(ins.InsertSource);
            }
        }

        public string Update(UpdateSpecification u)
        {
            // TOP in an UPDATE is refused here as not supported. SQL Server accepts it and updates
            // at most that many rows.
            if (u.TopRowFilter != null) throw NotSupported(u.TopRowFilter);
            var targetName = (u.Target as NamedTableReference)?.SchemaObject;
            var sc = new Scope(null);
            string from = null; Source inFrom = null;
            if (u.FromClause != null)
            {
                from = From(u.FromClause.TableReferences, sc);
                if (targetName != null && targetName.SchemaIdentifier == null)
                    inFrom = sc.Sources.Find(x => x.Alias.Equals(targetName.BaseIdentifier.Value, StringComparison.OrdinalIgnoreCase));
            }
            if (inFrom != null)
            {
                // the target is one of the FROM's sources (UPDATE A SET … FROM T A JOIN …): update its rows by rowid
                var (tsql, info, _) = Target(FindNamed(u.FromClause.TableReferences, inFrom.Alias));
                var sets = Sets(u.SetClauses, sc, info);
                string where = u.WhereClause != null ? " WHERE " + Bool(u.WhereClause.SearchCondition, sc) : "";
                string key = Q(inFrom.Alias) + ".rowid";
                string cond = (where.Length > 0 ? where + " AND " : " WHERE ") + key + " = \"__t\".rowid";
                string lhs = sets.Count == 1 ? Q(sets[0].col) : "(" + string.Join(", ", sets.Select(s => Q(s.col))) + ")";
                return $"UPDATE {tsql} AS \"__t\" SET {lhs} = (SELECT {string.Join(", ", sets.Select(s => s.val))} FROM {from}{cond}) WHERE \"__t\".rowid IN (SELECT {key} FROM {from}{where})";
            }
            var (sql, tinfo, alias) = Target(u.Target);
            var tsc = new Scope(null);
            tsc.Sources.Add(new Source { Alias = alias, Table = alias, Columns = tinfo.Columns });
            tsc.Sources.AddRange(sc.Sources);
            var sets2 = Sets(u.SetClauses, tsc, tinfo);
            var sb = new StringBuilder($"UPDATE {sql} AS {Q(alias)} SET ").Append(string.Join(", ", sets2.Select(s => Q(s.col) + " = " + s.val)));
            if (from != null) sb.Append(" FROM ").Append(from);
            if (u.WhereClause != null) sb.Append(" WHERE ").Append(Bool(u.WhereClause.SearchCondition, tsc));
            return sb.ToString();
        }

        List<(string col, string val)> Sets(IList<SetClause> clauses, Scope sc, TableInfo info)
        {
            var list = new List<(string, string)>();
            foreach (var c in clauses)
            {
                // Only plain column assignments are taken. SQL Server also accepts SET @variable =
                // expression and SET @variable = column = expression, which throw here.
                if (c is not AssignmentSetClause a || a.Column == null || a.Variable != null) throw NotSupported(c);
                var name = a.Column.MultiPartIdentifier.Identifiers[^1].Value;
                var col = info.Find(name) ?? throw new TsqlException(207, 16, $"Invalid column name '{name}'.");
                var val = Expr(a.NewValue, sc, out var t);
                if (a.AssignmentKind != AssignmentKind.Equals)
                {
                    var op = a.AssignmentKind switch
                    {
                        AssignmentKind.AddEquals => col.Type.IsString ? "||" : "+", AssignmentKind.SubtractEquals => "-",
                        AssignmentKind.MultiplyEquals => "*", AssignmentKind.DivideEquals => "/", _ => throw NotSupported(c)
                    };
                    val = "(" + Q(col.Name) + " " + op + " " + val + ")";
                }
                list.Add((col.Name, Store(val, t, col, info)));
            }
            return list;
        }

        /// <summary>The table (or table variable) of the FROM that has this alias.</summary>
        static TableReference FindNamed(IEnumerable<TableReference> refs, string alias)
        {
            foreach (var r in refs)
            {
                switch (r)
                {
                    case NamedTableReference n when (n.Alias?.Value ?? n.SchemaObject.BaseIdentifier.Value).Equals(alias, StringComparison.OrdinalIgnoreCase): return n;
                    case VariableTableReference v when (v.Alias?.Value ?? v.Variable.Name).Equals(alias, StringComparison.OrdinalIgnoreCase): return v;
                    case JoinTableReference j: { var x = FindNamed(new[] { j.FirstTableReference, j.SecondTableReference }, alias); if (x != null) return x; break; }
                    case JoinParenthesisTableReference p: { var x = FindNamed(new[] { p.Join }, alias); if (x != null) return x; break; }
                }
            }
            return null;
        }

        public string Delete(DeleteSpecification d)
        {
            // TOP in a DELETE is refused here as well. SQL Server deletes at most that many rows.
            if (d.TopRowFilter != null) throw NotSupported(d.TopRowFilter);
            var sc = new Scope(null);
            if (d.FromClause != null)
            {
                var from = From(d.FromClause.TableReferences, sc);
                var name = ((NamedTableReference)d.Target).SchemaObject;
                var src = sc.Sources.Find(x => x.Alias.Equals(name.BaseIdentifier.Value, StringComparison.OrdinalIgnoreCase));
                var named = src != null ? FindNamed(d.FromClause.TableReferences, src.Alias) : null;
                var (tsql, _, _) = Target(named ?? d.Target);
                string where = d.WhereClause != null ? " WHERE " + Bool(d.WhereClause.SearchCondition, sc) : "";
                return $"DELETE FROM {tsql} WHERE rowid IN (SELECT {Q(src?.Alias ?? name.BaseIdentifier.Value)}.rowid FROM {from}{where})";
            }
            var (sql, info, alias) = Target(d.Target);
            sc.Sources.Add(new Source { Alias = alias, Table = alias, Columns = info.Columns });
            return $"DELETE FROM {sql} AS {Q(alias)}" + (d.WhereClause != null ? " WHERE " + Bool(d.WhereClause.SearchCondition, sc) : "");
        }

        /// <summary>The SQLite column type that gives each SQL Server type the right storage class.</summary>
        static string Affinity(SqlType t) =>
            t.IsInteger ? "INTEGER" : t.IsNumeric ? "REAL" : t.IsBinary ? "BLOB" : "TEXT";

        /// <summary>CREATE TABLE: the SQLite statement and the columns with their SQL Server types; identity seed in 'seed'.</summary>
        public string CreateTable(string sqliteRef, TableDefinition def, List<Column> cols, out long? seed)
        {
            seed = null;
            var sc = new Scope(null);
            var parts = new List<string>();
            var pk = new List<string>();
            string ident = null;
            foreach (var cd in def.ColumnDefinitions)
            {
                // Computed columns are refused here, though SQL Server allows them in CREATE
                // TABLE.
                if (cd.ComputedColumnExpression != null) throw NotSupported(cd);
                var t = SqlType.From(cd.DataType);
                var name = cd.ColumnIdentifier.Value;
                bool identity = cd.IdentityOptions != null;
                cols.Add(new Column(name, t, identity));
                var sb = new StringBuilder(Q(name)).Append(' ');
                if (identity)
                {
                    ident = name;
                    sb.Append("INTEGER PRIMARY KEY AUTOINCREMENT");
                    // Only the identity seed is read. The declared increment is ignored and
                    // AUTOINCREMENT steps by one, whereas SQL Server steps by the declared
                    // increment.
                    if (cd.IdentityOptions.IdentitySeed != null) seed = long.Parse(Expr(cd.IdentityOptions.IdentitySeed, sc, out _).Trim('(', ')')) - 1;
                }
                else sb.Append(Affinity(t));
                foreach (var con in cd.Constraints)
                {
                    switch (con)
                    {
                        case NullableConstraintDefinition n when !n.Nullable && !identity: sb.Append(" NOT NULL"); break;
                        case UniqueConstraintDefinition uc when uc.IsPrimaryKey: if (!identity) pk.Add(name); break;
                        case UniqueConstraintDefinition: sb.Append(" UNIQUE"); break;
                        case DefaultConstraintDefinition dc: sb.Append(" DEFAULT (").Append(Assign(Expr(dc.Expression, sc, out var dt), dt, t)).Append(')'); break;
                    }
                }
                if (cd.DefaultConstraint != null) sb.Append(" DEFAULT (").Append(Assign(Expr(cd.DefaultConstraint.Expression, sc, out var dt2), dt2, t)).Append(')');
                if (t.IsString || t.Kind == K.UniqueIdentifier) sb.Append(" COLLATE CI");
                parts.Add(sb.ToString());
            }
            foreach (var con in def.TableConstraints)
            {
                if (con is not UniqueConstraintDefinition uc) continue; // foreign keys and checks are not enforced
                var names = uc.Columns.Select(c => c.Column.MultiPartIdentifier.Identifiers[^1].Value).ToList();
                if (uc.IsPrimaryKey && ident == null) pk.AddRange(names);
                else if (!(uc.IsPrimaryKey && names.Count == 1 && names[0].Equals(ident, StringComparison.OrdinalIgnoreCase)))
                    parts.Add("UNIQUE (" + string.Join(", ", names.Select(Q)) + ")");
            }
            if (pk.Count > 0) parts.Add((ident != null ? "UNIQUE (" : "PRIMARY KEY (") + string.Join(", ", pk.Select(Q)) + ")");
            return "CREATE TABLE " + sqliteRef + " (" + string.Join(", ", parts) + ")";
        }
    }
}
