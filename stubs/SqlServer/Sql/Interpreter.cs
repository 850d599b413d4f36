// A stand-in for Microsoft SQL Server, for this project's programs and tests:
// runs T-SQL batches and procedures statement by statement on SQLite, sending result sets and row counts to the client.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn.Sql
{
    /// <summary>Where results go: the TDS writer (or nothing, when loading scripts).</summary>
    public interface IResults
    {
        void Columns(List<Column> cols);
        void Row(object[] values);
        /// <summary>A statement ended: curCmd is TDS's command code (0xC1 select, 0xC3 insert, 0xC4 delete, 0xC5 update).</summary>
        void Done(ushort curCmd, long? count);
    }

    public sealed class Interpreter
    {
        enum Flow { Next, Return, Break, Continue }
        const ushort Select = 0xC1, Insert = 0xC3, Delete = 0xC4, Update = 0xC5;

        readonly Session _s;
        readonly IResults _out;
        int _return;
        TsqlException _caught;
        static readonly ConcurrentDictionary<string, TSqlScript> Parsed = new ConcurrentDictionary<string, TSqlScript>();

        public Interpreter(Session s, IResults output) { _s = s; _out = output; }

        public static TSqlScript Parse(string sql)
        {
            if (Parsed.TryGetValue(sql, out var cached)) return cached;
            var parser = new TSql160Parser(true);
            var frag = parser.Parse(new StringReader(sql), out IList<ParseError> errors);
            if (errors.Count > 0) throw new TsqlException(102, 15, errors[0].Message + $" (line {errors[0].Line})");
            if (Parsed.Count > 5000) Parsed.Clear();
            return Parsed[sql] = (TSqlScript)frag;
        }

        /// <summary>Runs a batch; 'vars' are sp_executesql's parameters.</summary>
        public void ExecuteBatch(string sql, Dictionary<string, Var> vars = null)
        {
            var script = Parse(sql);
            _s.Vars = vars ?? new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
            try
            {
                foreach (var batch in script.Batches)
                    foreach (var st in batch.Statements)
                        if (Run(st, sql) == Flow.Return) return;
            }
            finally { DropTableVariables(_s.Vars); }
        }

        /// <summary>Runs a procedure called by RPC; its OUTPUT parameters are written back into 'args'. Returns its RETURN value.</summary>
        public int CallProcedure(string name, List<(string name, Var value)> args)
        {
            var parts = name.Split('.').Select(p => p.Trim().Trim('[', ']')).ToArray();
            var son = new SchemaObjectName();
            foreach (var p in parts) son.Identifiers.Add(new Identifier { Value = p });
            return RunProcedure(son, args);
        }

        // ================= statements =================

        Flow RunList(IEnumerable<TSqlStatement> list, string text)
        {
            foreach (var st in list) { var f = Run(st, text); if (f != Flow.Next) return f; }
            return Flow.Next;
        }

        Flow Run(TSqlStatement st, string text)
        {
            switch (st)
            {
                case SelectStatement sel: RunSelect(sel); break;
                case InsertStatement ins: Dml(t => t.Insert(ins.InsertSpecification, ins.WithCtesAndXmlNamespaces), Insert); break;
                case UpdateStatement up: Dml(t => t.Update(up.UpdateSpecification), Update); break;
                case DeleteStatement del: Dml(t => t.Delete(del.DeleteSpecification), Delete); break;
                case TruncateTableStatement tr:
                    {
                        var (sql, info) = _s.Resolve(tr.TableName);
                        // TRUNCATE TABLE becomes a DELETE of every row, and for non-temp tables
                        // the table's sqlite_sequence row is then removed so identity numbering
                        // restarts, as SQL Server's TRUNCATE resets the seed. For temp tables that
                        // step is skipped, and any failure in it is ignored.
                        NonQuery("DELETE FROM " + sql, null);
                        if (!sql.StartsWith("temp.")) NonQuery("DELETE FROM sqlite_sequence WHERE name = '" + info.SqliteName.Replace("'", "''") + "'", null, quiet: true);
                        break;
                    }
                case DeclareVariableStatement d:
                    foreach (var el in d.Declarations)
                    {
                        var v = new Var { Type = SqlType.From(el.DataType) };
                        if (el.Value != null) v.Value = Eval(el.Value, v.Type);
                        _s.Vars[el.VariableName.Value] = v;
                    }
                    break;
                case DeclareTableVariableStatement dt:
                    {
                        var name = dt.Body.VariableName.Value;
                        var table = _s.NewTableVariableName(name);
                        var cols = new List<Column>();
                        NonQuery(new Translator(_s).CreateTable("temp." + Translator.Q(table), dt.Body.Definition, cols, out _), null);
                        _s.Vars[name] = new Var { Type = SqlType.Unknown, Table = table, TableInfo = new TableInfo { SqliteName = table, BaseName = name, Columns = cols } };
                        break;
                    }
                case SetVariableStatement sv:
                    {
                        if (sv.CursorDefinition != null || sv.AssignmentKind != AssignmentKind.Equals && sv.AssignmentKind != AssignmentKind.AddEquals) throw NotHandled(st);
                        var t = _s.VarType(sv.Variable.Name);
                        var value = sv.AssignmentKind == AssignmentKind.AddEquals
                            ? new BinaryExpression { FirstExpression = sv.Variable, SecondExpression = sv.Expression, BinaryExpressionType = BinaryExpressionType.Add }
                            : sv.Expression;
                        _s.Vars[sv.Variable.Name].Value = Eval(value, t);
                        break;
                    }
                case IfStatement ifs:
                    if (Test(ifs.Predicate)) return Run(ifs.ThenStatement, text);
                    if (ifs.ElseStatement != null) return Run(ifs.ElseStatement, text);
                    break;
                case WhileStatement w:
                    while (Test(w.Predicate))
                    {
                        var f = Run(w.Statement, text);
                        if (f == Flow.Break) break;
                        if (f == Flow.Return) return f;
                    }
                    break;
                case BreakStatement: return Flow.Break;
                case ContinueStatement: return Flow.Continue;
                case BeginEndBlockStatement be: return RunList(be.StatementList.Statements, text);
                case ReturnStatement ret:
                    _return = ret.Expression != null ? (int)Functions.ToLong(Eval(ret.Expression, SqlType.Int)) : 0;
                    return Flow.Return;
                case TryCatchStatement tc:
                    try { return RunList(tc.TryStatements.Statements, text); }
                    catch (TsqlException e)
                    {
                        var outer = _caught;
                        _caught = e;
                        try { return RunList(tc.CatchStatements.Statements, text); }
                        finally { _caught = outer; }
                    }
                case RaiseErrorStatement re:
                    {
                        // RAISERROR(msg, severity, state, args…): printf-style %d %i %u %s %x %o; severity 10 or less is only a message
                        int sev = (int)Functions.ToLong(Eval(re.SecondParameter, SqlType.Int)), state = (int)Functions.ToLong(Eval(re.ThirdParameter, SqlType.Int));
                        var first = Eval(re.FirstParameter, SqlType.Unknown);
                        var args = new Queue<object>(re.OptionalParameters.Select(p => Eval(p, SqlType.Unknown)));
                        string msg = first is string f ? System.Text.RegularExpressions.Regex.Replace(f, @"%%|%[-+ 0#]*(\d+|\*)?(\.(\d+|\*))?(h|l|I64)?([diouxXs])", m =>
                            m.Value == "%%" ? "%" : args.Count == 0 ? "(null)" : args.Dequeue() is var v && Functions.IsNull(v) ? "(null)"
                            : m.Groups[5].Value is "x" or "X" ? Functions.ToLong(v).ToString(m.Groups[5].Value) : m.Groups[5].Value is "s" ? Functions.ToText(v)
                            : Functions.ToLong(v).ToString()) : $"Error {first}.";
                        // Severity 10 or less is dropped without any message being sent, while SQL
                        // Server returns it to the client as an informational message. Above 10
                        // this throws, so the rest of the batch is skipped; in SQL Server,
                        // RAISERROR outside TRY lets the batch go on.
                        if (sev > 10) throw new TsqlException(first is string ? 50000 : (int)Functions.ToLong(first), sev, msg, state) { Raised = true };
                        break;
                    }
                case ThrowStatement th:
                    if (th.ErrorNumber == null) throw _caught ?? new TsqlException(10704, 16, "To rethrow an error, a THROW statement must be used inside a CATCH block.");
                    // The error number is not checked here, while SQL Server's THROW requires it
                    // to be 50000 or more.
                    throw new TsqlException((int)Functions.ToLong(Eval(th.ErrorNumber, SqlType.Int)), 16, Functions.ToText(Eval(th.Message, SqlType.NVarChar(2048))), (int)Functions.ToLong(Eval(th.State, SqlType.Int)));
                case ExecuteStatement ex: RunExecute(ex); break;
                case ProcedureStatementBody proc:
                    {
                        var name = proc.ProcedureReference.Name;
                        var key = (name.SchemaIdentifier?.Value ?? "dbo") + "." + name.BaseIdentifier.Value;
                        var cat = _s.CatalogOf(name);
                        if (proc is CreateProcedureStatement && cat.Procedure(key) != null)
                            throw new TsqlException(2714, 16, $"There is already an object named '{name.BaseIdentifier.Value}' in the database.");
                        cat.SetProcedure(_s.Conn, key, text.Substring(st.StartOffset, st.FragmentLength));
                        break;
                    }
                case DropProcedureStatement dp:
                    foreach (var o in dp.Objects) _s.CatalogOf(o).SetProcedure(_s.Conn, (o.SchemaIdentifier?.Value ?? "dbo") + "." + o.BaseIdentifier.Value, null);
                    break;
                case CreateTableStatement ct: CreateTable(ct.SchemaObjectName, ct.Definition); break;
                case DropTableStatement drop:
                    foreach (var o in drop.Objects)
                    {
                        var (sql, info) = _s.Resolve(o, mustExist: false);
                        if (info == null)
                        {
                            if (drop.IsIfExists) continue;
                            throw new TsqlException(3701, 11, $"Cannot drop the table '{o.BaseIdentifier.Value}', because it does not exist or you do not have permission.");
                        }
                        NonQuery("DROP TABLE " + sql, null);
                        if (sql.StartsWith("temp.")) _s.DropTemp(info.SqliteName); else _s.CatalogOf(o).DropTable(_s.Conn, info.SqliteName);
                    }
                    break;
                case CreateIndexStatement ci:
                    {
                        var (sql, info) = _s.Resolve(ci.OnName);
                        // Only the column names are read. Sort direction, INCLUDE columns, a
                        // filter and CLUSTERED are ignored, so the SQLite index is a plain index
                        // on those columns.
                        var cols = string.Join(", ", ci.Columns.Select(c => Translator.Q(c.Column.MultiPartIdentifier.Identifiers[^1].Value)));
                        var at = sql.StartsWith("temp.") ? "temp." : "";
                        NonQuery($"CREATE {(ci.Unique ? "UNIQUE " : "")}INDEX {at}{Translator.Q(info.SqliteName + "." + ci.Name.Value)} ON {Translator.Q(info.SqliteName)} ({cols})", null);
                        break;
                    }
                case AlterTableAddTableElementStatement alt:
                    {
                        var (sql, info) = _s.Resolve(alt.SchemaObjectName);
                        if (alt.Definition.TableConstraints.Count > 0 || alt.Definition.Indexes.Count > 0) throw NotHandled(st);
                        var cols = new List<Column>();
                        var create = new Translator(_s).CreateTable("x", alt.Definition, cols, out _);
                        var defs = create.Substring(create.IndexOf('(') + 1).TrimEnd(')').Split(", \"");
                        for (int i = 0; i < cols.Count; i++)
                        {
                            NonQuery("ALTER TABLE " + sql + " ADD COLUMN " + (i == 0 ? defs[i] : "\"" + defs[i]), null);
                            info.Columns.Add(cols[i]);
                        }
                        var cat = _s.CatalogOf(alt.SchemaObjectName);
                        cat.DropTable(_s.Conn, info.SqliteName); cat.AddTable(_s.Conn, info);
                        break;
                    }
                // CREATE SCHEMA records nothing here, while SQL Server creates a schema object.
                case CreateSchemaStatement: break; // schemas are the first part of the SQLite table names
                case CreateDatabaseStatement cd: _s.Server.Create(cd.DatabaseName.Value); break;
                case UseStatement use: _s.Use(use.DatabaseName.Value); break;
                case PredicateSetStatement ps:
                    if ((ps.Options & SetOptions.NoCount) != 0) _s.NoCount = ps.IsOn;
                    if ((ps.Options & SetOptions.XactAbort) != 0) _s.XactAbort = ps.IsOn;
                    break;
                // These statements do nothing here. SET IDENTITY_INSERT is ignored because
                // explicit identity values are always accepted, whereas SQL Server rejects them
                // unless it is ON. PRINT sends no message to the client, GRANT and DENY change no
                // permissions, and SET ROWCOUNT is accepted only with 0.
                case SetIdentityInsertStatement: case SetCommandStatement: case SetTransactionIsolationLevelStatement:
                case SetRowCountStatement r when r.NumberRows is IntegerLiteral il && il.Value == "0":
                case PrintStatement: case GrantStatement: case DenyStatement:
                    break; // identity values may always be given; language and DATEFIRST are fixed (Spanish, 1)
                case BeginTransactionStatement: _s.Begin(); break;
                case CommitTransactionStatement: _s.Commit(); break;
                case RollbackTransactionStatement: _s.Rollback(); break;
                default: throw NotHandled(st);
            }
            return Flow.Next;
        }

        static TsqlException NotHandled(TSqlFragment f) =>
            new TsqlException(40517, 16, $"The SQL Server stand-in does not handle {f.GetType().Name} yet (line {f.StartLine}).");

        void RunSelect(SelectStatement sel)
        {
            var tr = new Translator(_s);
            if (sel.Into != null)
            {
                var q = tr.Query(sel.QueryExpression, null, out var qc, sel.WithCtesAndXmlNamespaces);
                var (sqlRef, existing) = _s.Resolve(sel.Into, mustExist: false);
                if (existing != null) throw new TsqlException(2714, 16, $"There is already an object named '{sel.Into.BaseIdentifier.Value}' in the database.");
                if (qc.Any(c => c.Name == "")) throw new TsqlException(1038, 15, "An object or column name is missing or empty.");
                var def = string.Join(", ", qc.Select(c => Translator.Q(c.Name) + (c.Type.IsInteger ? " INTEGER" : c.Type.IsNumeric ? " REAL" : c.Type.IsBinary ? " BLOB" : " TEXT COLLATE CI")));
                NonQuery("CREATE TABLE " + sqlRef + " (" + def + ")", null);
                RegisterTable(sel.Into, sqlRef, qc.Select(c => new Column(c.Name, c.Type.Kind == K.Unknown ? SqlType.Int : c.Type)).ToList());
                long n = NonQuery("INSERT INTO " + sqlRef + " " + q, tr);
                _s.RowCount = n;
                _out.Done(Select, _s.NoCount ? null : n);
                return;
            }
            var sql = tr.Query(sel.QueryExpression, null, out var cols, sel.WithCtesAndXmlNamespaces);
            var rows = Rows(sql, tr);
            _s.RowCount = rows.Count;
            if (sel.QueryExpression is QuerySpecification qs && qs.SelectElements.Any(e => e is SelectSetVariable))
            {
                foreach (var row in rows)
                    for (int i = 0; i < cols.Count; i++) _s.Vars[cols[i].Name].Value = row[i];
                return;
            }
            for (int i = 0; i < cols.Count; i++)
                if (cols[i].Type.Kind == K.Unknown)
                {
                    var v = rows.Select(r => r[i]).FirstOrDefault(x => !(x is DBNull));
                    cols[i] = new Column(cols[i].Name, v == null ? SqlType.Int : SqlType.OfSqlite(v));
                }
            _out.Columns(cols);
            foreach (var r in rows)
            {
                var values = new object[cols.Count];
                for (int i = 0; i < values.Length; i++) values[i] = cols[i].Type.FromSqlite(r[i]);
                _out.Row(values);
            }
            _out.Done(Select, _s.NoCount ? null : rows.Count);
        }

        void Dml(Func<Translator, string> translate, ushort cmd)
        {
            var tr = new Translator(_s);
            long n = NonQuery(translate(tr), tr);
            _s.RowCount = n;
            _out.Done(cmd, _s.NoCount ? null : n);
        }

        void CreateTable(SchemaObjectName name, TableDefinition def)
        {
            var (sqlRef, existing) = _s.Resolve(name, mustExist: false);
            if (existing != null) throw new TsqlException(2714, 16, $"There is already an object named '{name.BaseIdentifier.Value}' in the database.");
            // A table can only be created in the current database, while SQL Server also accepts a
            // three-part name that points to another database.
            if (_s.CatalogOf(name) != _s.Current) throw new TsqlException(2760, 16, $"Create the table in its own catalog (USE {name.DatabaseIdentifier.Value}).");
            var cols = new List<Column>();
            NonQuery(new Translator(_s).CreateTable(sqlRef, def, cols, out var seed), null);
            var info = RegisterTable(name, sqlRef, cols);
            if (seed != null) NonQuery($"INSERT INTO sqlite_sequence(name, seq) VALUES ('{info.SqliteName.Replace("'", "''")}', {seed})", null);
        }

        TableInfo RegisterTable(SchemaObjectName name, string sqlRef, List<Column> cols)
        {
            var baseName = name.BaseIdentifier.Value;
            var info = new TableInfo { BaseName = baseName, Columns = cols };
            if (baseName.StartsWith("#")) { info.SqliteName = baseName; _s.AddTemp(info); }
            else { info.SqliteName = (name.SchemaIdentifier?.Value ?? "dbo") + "." + baseName; _s.CatalogOf(name).AddTable(_s.Conn, info); }
            return info;
        }

        void RunExecute(ExecuteStatement ex)
        {
            var spec = ex.ExecuteSpecification;
            if (spec.ExecutableEntity is not ExecutableProcedureReference pr || pr.ProcedureReference.ProcedureReference == null) throw NotHandled(ex);
            var args = new List<(string, Var)>();
            var outputs = new List<(int index, string callerVar)>();
            foreach (var p in pr.Parameters)
            {
                SqlType t = SqlType.Unknown;
                object value = DBNull.Value;
                if (p.ParameterValue is VariableReference vr) { t = _s.VarType(vr.Name); value = _s.Vars[vr.Name].Value; }
                else if (p.ParameterValue is not DefaultLiteral) { var tr = new Translator(_s); var sql = tr.Expr(p.ParameterValue, new Scope(null), out t); value = Scalar("SELECT " + sql, tr); }
                if (p.IsOutput && p.ParameterValue is VariableReference ov) outputs.Add((args.Count, ov.Name));
                args.Add((p.Variable?.Name, p.ParameterValue is DefaultLiteral ? null : new Var { Type = t, Value = value, Output = p.IsOutput }));
            }
            int rc = RunProcedure(pr.ProcedureReference.ProcedureReference.Name, args);
            foreach (var (i, name) in outputs) _s.Vars[name].Value = Translator.AssignValue(args[i].Item2.Value, args[i].Item2.Type, _s.VarType(name));
            if (spec.Variable != null) _s.Vars[spec.Variable.Name].Value = (long)rc;
        }

        /// <summary>Runs a stored procedure with its own variables; OUTPUT values are written back into 'args'.</summary>
        int RunProcedure(SchemaObjectName name, List<(string name, Var value)> args)
        {
            var cat = _s.CatalogOf(name);
            var text = cat.Procedure((name.SchemaIdentifier?.Value ?? "dbo") + "." + name.BaseIdentifier.Value)
                       ?? (name.SchemaIdentifier == null ? cat.ProcedureBySimpleName(name.BaseIdentifier.Value) : null)
                       ?? throw new TsqlException(2812, 16, $"Could not find stored procedure '{string.Join(".", name.Identifiers.Select(i => i.Value))}'.");
            var body = (ProcedureStatementBody)Parse(text).Batches[0].Statements[0];
            var vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
            var saved = _s.Vars;
            bool noCount = _s.NoCount, xactAbort = _s.XactAbort; // SET options made inside a procedure end with it
            int tranCount = _s.TranCount;
            var bound = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < args.Count; i++)
            {
                string pname = args[i].name != null ? "@" + args[i].name.Trim().TrimStart('@')
                    : i < body.Parameters.Count ? body.Parameters[i].VariableName.Value
                    : throw new TsqlException(8144, 16, $"Procedure or function {name.BaseIdentifier.Value} has too many arguments specified.");
                bound[pname] = i;
            }
            try
            {
                _s.Vars = vars;
                foreach (var p in body.Parameters)
                {
                    var t = SqlType.From(p.DataType);
                    var v = new Var { Type = t, Output = p.Modifier == ParameterModifier.Output };
                    if (bound.TryGetValue(p.VariableName.Value, out var i) && args[i].value != null)
                        v.Value = Translator.AssignValue(args[i].value.Value, args[i].value.Type, t);
                    else if (p.Value != null) v.Value = Eval(p.Value, t);
                    else throw new TsqlException(201, 16, $"Procedure or function '{name.BaseIdentifier.Value}' expects parameter '{p.VariableName.Value}', which was not supplied.");
                    vars[p.VariableName.Value] = v;
                }
                foreach (var k in bound.Keys)
                    if (!vars.ContainsKey(k)) throw new TsqlException(8145, 16, $"{k} is not a parameter for procedure {name.BaseIdentifier.Value}.");
                _return = 0;
                try { RunList(body.StatementList?.Statements ?? new List<TSqlStatement>(), text); }
                catch (TsqlException e) when (_s.XactAbort && !e.Raised && _s.TranCount > 0) { _s.Rollback(); throw; } // XACT_ABORT ON: an error (not RAISERROR's) ends the transaction
                if (_s.TranCount != tranCount)
                    throw new TsqlException(266, 16, $"Transaction count after EXECUTE indicates a mismatching number of BEGIN and COMMIT statements. Previous count = {tranCount}, current count = {_s.TranCount}.");
                foreach (var (pname, i) in bound)
                    if (args[i].value != null && args[i].value.Output) { args[i].value.Value = vars[pname].Value; args[i].value.Type = vars[pname].Type; }
                return _return;
            }
            finally { DropTableVariables(vars); _s.Vars = saved; _s.NoCount = noCount; _s.XactAbort = xactAbort; _return = 0; } // a caller's own RETURN value starts at 0
        }

        void DropTableVariables(Dictionary<string, Var> vars)
        {
            foreach (var v in vars.Values)
                if (v.Table != null) { try { NonQuery("DROP TABLE IF EXISTS temp." + Translator.Q(v.Table), null, quiet: true); } catch (TsqlException) { } }
        }

        // ================= evaluation =================

        /// <summary>An expression's value, converted to the type 'to', as stored in SQLite.</summary>
        object Eval(ScalarExpression e, SqlType to)
        {
            var tr = new Translator(_s);
            var sql = tr.Expr(e, new Scope(null), out var t);
            return Scalar("SELECT " + Translator.AssignSql(sql, t, to), tr);
        }

        bool Test(BooleanExpression b)
        {
            var tr = new Translator(_s);
            var sql = "SELECT CASE WHEN " + tr.Bool(b, new Scope(null)) + " THEN 1 ELSE 0 END";
            return Functions.ToLong(Scalar(sql, tr)) == 1;
        }

        // ================= SQLite =================

        SqliteCommand Command(string sql, Translator tr)
        {
            var cmd = _s.Conn.CreateCommand();
            cmd.CommandText = sql;
            if (tr != null)
                foreach (var name in tr.Vars) cmd.Parameters.AddWithValue(Translator.ParamName(name), VarValue(name));
            return cmd;
        }

        object VarValue(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "@@ROWCOUNT": return _s.RowCount;
                case "@@TRANCOUNT": return (long)_s.TranCount;
                // @@ERROR reads the error of the CATCH block now running and is 0 elsewhere. SQL
                // Server resets it after every statement, but here it keeps its value through the
                // whole CATCH block.
                case "@@ERROR": return (long)(_caught?.Number ?? 0);
                case "@@ERROR_NUMBER": return _caught == null ? DBNull.Value : (object)(long)_caught.Number;
                case "@@ERROR_SEVERITY": return _caught == null ? DBNull.Value : (object)(long)_caught.Class;
                case "@@ERROR_STATE": return _caught == null ? DBNull.Value : (object)(long)_caught.State;
                // ERROR_LINE is always 1 and ERROR_PROCEDURE is always NULL here, where SQL Server
                // gives the line and the procedure in which the error arose.
                case "@@ERROR_LINE": return _caught == null ? DBNull.Value : (object)1L;
                case "@@ERROR_MESSAGE": return _caught == null ? DBNull.Value : (object)_caught.Message;
                case "@@ERROR_PROCEDURE": return DBNull.Value;
                default: return _s.Vars[name].Value ?? DBNull.Value;
            }
        }

        List<object[]> Rows(string sql, Translator tr)
        {
            try
            {
                using var cmd = Command(sql, tr);
                using var r = cmd.ExecuteReader();
                var rows = new List<object[]>();
                while (r.Read()) { var row = new object[r.FieldCount]; r.GetValues(row); rows.Add(row); }
                return rows;
            }
            catch (SqliteException e) { throw Errors.Map(e, _s); }
        }

        object Scalar(string sql, Translator tr)
        {
            var rows = Rows(sql, tr);
            return rows.Count > 0 ? rows[0][0] : DBNull.Value;
        }

        long NonQuery(string sql, Translator tr, bool quiet = false)
        {
            try { using var cmd = Command(sql, tr); return cmd.ExecuteNonQuery(); }
            catch (SqliteException e) { if (quiet) return 0; throw Errors.Map(e, _s); }
        }
    }

    /// <summary>SQLite errors as SQL Server reports them.</summary>
    static class Errors
    {
        public static TsqlException Map(SqliteException e, Session s)
        {
            string msg = e.Message;
            if (TsqlException.Last != null && msg.Contains(TsqlException.Last.Message)) return TsqlException.Last;
            int i = msg.IndexOf(": '", StringComparison.Ordinal);
            string detail = i >= 0 ? msg.Substring(i + 3).TrimEnd('.', '\'') : msg;
            string Failed() => detail.Substring(detail.IndexOf("failed: ", StringComparison.Ordinal) + 8);
            string TableOf(string colRef) => colRef.Split(',')[0].Trim() is var c && c.LastIndexOf('.') > 0 ? c.Substring(0, c.LastIndexOf('.')) : c;
            switch (e.SqliteExtendedErrorCode)
            {
                case 1555: // SQLITE_CONSTRAINT_PRIMARYKEY
                    // The constraint name is built as PK_ plus the last part of the table name,
                    // which need not match the name SQL Server was given or generated for the key.
                    return new TsqlException(2627, 14, $"Violation of PRIMARY KEY constraint 'PK_{TableOf(Failed()).Split('.')[^1]}'. Cannot insert duplicate key in object '{TableOf(Failed())}'.");
                case 2067: // SQLITE_CONSTRAINT_UNIQUE: a unique index (2601) or a UNIQUE/PRIMARY KEY constraint (2627)
                    {
                        var table = TableOf(Failed());
                        bool index = IsCreatedIndex(s, table, Failed().Split(',').Select(c => c.Trim().Substring(c.Trim().LastIndexOf('.') + 1)).ToList());
                        return index
                            ? new TsqlException(2601, 14, $"Cannot insert duplicate key row in object '{table}' with unique index. The duplicate key value is not shown by the stand-in.")
                            : new TsqlException(2627, 14, $"Violation of UNIQUE KEY constraint. Cannot insert duplicate key in object '{table}'.");
                    }
                case 1299: // SQLITE_CONSTRAINT_NOTNULL
                    {
                        var c = Failed();
                        return new TsqlException(515, 16, $"Cannot insert the value NULL into column '{c.Substring(c.LastIndexOf('.') + 1)}', table '{TableOf(c)}'; column does not allow nulls. INSERT fails.");
                    }
            }
            if (detail.StartsWith("no such table: ")) return new TsqlException(208, 16, $"Invalid object name '{detail.Substring(15)}'.");
            if (detail.StartsWith("no such column: ")) return new TsqlException(207, 16, $"Invalid column name '{detail.Substring(16)}'.");
            if (e.SqliteErrorCode == 5 || e.SqliteErrorCode == 6) return new TsqlException(1222, 16, "Lock request time out period exceeded.");
            // SQLite errors not matched above all become error 50000 with severity 16 and SQLite's
            // own text, where SQL Server would report its own error number and message.
            return new TsqlException(50000, 16, "SQLite: " + detail);
        }

        static bool IsCreatedIndex(Session s, string table, List<string> cols)
        {
            try
            {
                using var cmd = s.Conn.CreateCommand();
                cmd.CommandText = $"SELECT il.origin, (SELECT group_concat(name, ',') FROM pragma_index_info(il.name)) FROM pragma_index_list({Sqlite(table)}) il WHERE il.\"unique\" = 1";
                using var r = cmd.ExecuteReader();
                while (r.Read())
                    if (r.GetString(0) == "c" && r.GetString(1).Split(',').OrderBy(x => x).SequenceEqual(cols.OrderBy(x => x), StringComparer.OrdinalIgnoreCase)) return true;
            }
            catch (SqliteException) { }
            return false;
        }

        static string Sqlite(string s) => "'" + s.Replace("'", "''") + "'";
    }
}
