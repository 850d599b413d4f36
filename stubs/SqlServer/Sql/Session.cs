// A stand-in for Microsoft SQL Server, for this project's programs and tests:
// one client connection's state: current catalog, its SQLite connection, transaction, #temp tables and variables.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn.Sql
{
    /// <summary>A T-SQL variable: its type and its value as stored in SQLite; a table variable names its temp table.</summary>
    public sealed class Var
    {
        public SqlType Type; public object Value = DBNull.Value; public string Table; public TableInfo TableInfo; public bool Output;
    }

    public sealed class Session : IDisposable
    {
        public readonly Server Server;
        public Catalog Current { get; private set; }
        public readonly string LoginCatalog;
        readonly Dictionary<string, SqliteConnection> _conns = new Dictionary<string, SqliteConnection>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, TableInfo> _temp = new Dictionary<string, TableInfo>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, Var> Vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
        public bool NoCount, XactAbort;
        public long RowCount;
        public int TranCount;
        public long TransactionId;
        public bool LastEndWasRollback;
        static long _lastTransaction;
        int _tableVars;

        public Session(Server server, Catalog catalog) { Server = server; Current = catalog; LoginCatalog = catalog.Name; }

        /// <summary>The SQLite connection of the current catalog (other catalogs get attached to it when a name needs them).</summary>
        public SqliteConnection Conn
        {
            get
            {
                if (!_conns.TryGetValue(Current.Name, out var c)) _conns[Current.Name] = c = Catalog.Open(Current.FilePath);
                return c;
            }
        }

        readonly HashSet<string> _attached = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        void Attach(Catalog cat)
        {
            if (_attached.Contains(Current.Name + "/" + cat.Name)) return;
            // SQL Server lets a statement reach another database inside an open transaction. Here,
            // a catalog not yet attached to this connection cannot be reached once a transaction
            // is open, because SQLite attaches only in autocommit mode. This is why Begin attaches
            // every catalog first.
            if (!Conn.AutoCommit()) throw new TsqlException(7202, 11, $"The SQL Server stand-in cannot open catalog '{cat.Name}' for the first time inside a transaction.");
            Catalog.Exec(Conn, $"ATTACH DATABASE '{cat.FilePath.Replace("'", "''")}' AS {Translator.Q(cat.Name)}");
            _attached.Add(Current.Name + "/" + cat.Name);
        }

        public void Use(string name)
        {
            if (TranCount > 0 && !name.Equals(Current.Name, StringComparison.OrdinalIgnoreCase))
                throw new TsqlException(3902, 16, "USE is not allowed inside a transaction in the SQL Server stand-in.");
            Current = Server.Find(name) ?? throw new TsqlException(911, 16, $"Database '{name}' does not exist. Make sure that the name is entered correctly.");
        }

        // ---------- names ----------

        /// <summary>A table name as SQLite knows it: "schema.table" in the catalog's file; #temp in the temp schema; other catalogs attached.</summary>
        public (string sql, TableInfo info) Resolve(SchemaObjectName n, bool mustExist = true)
        {
            string name = n.BaseIdentifier.Value;
            if (name.StartsWith("#"))
            {
                _temp.TryGetValue(name, out var ti);
                if (ti == null && mustExist) throw new TsqlException(208, 16, $"Invalid object name '{name}'.");
                return ("temp." + Translator.Q(name), ti);
            }
            var db = n.DatabaseIdentifier?.Value;
            var cat = db == null ? Current : Server.Find(db) ?? throw new TsqlException(208, 16, $"Invalid object name '{Full(n)}'.");
            string prefix = cat == Current ? "" : Translator.Q(cat.Name) + ".";
            if (cat != Current) Attach(cat);
            var schema = n.SchemaIdentifier?.Value;
            TableInfo info = schema != null ? cat.Table(schema + "." + name) : cat.TableBySimpleName(name);
            if (info == null && mustExist) throw new TsqlException(208, 16, $"Invalid object name '{Full(n)}'.");
            return (prefix + Translator.Q(info?.SqliteName ?? (schema ?? "dbo") + "." + name), info);
        }

        /// <summary>Whether a table or procedure named by text ("SOLTENIX.X", "tempdb..#t") exists.</summary>
        public bool Exists(string name)
        {
            var parts = name.Split('.').Select(p => p.Trim().Trim('[', ']')).ToArray();
            var n = new SchemaObjectName();
            foreach (var p in parts) n.Identifiers.Add(new Identifier { Value = p });
            if (parts[^1].StartsWith("#")) return _temp.ContainsKey(parts[^1]);
            var cat = parts.Length >= 3 && parts[^3] != "" ? Server.Find(parts[^3]) : Current;
            if (cat == null) return false;
            string schema = parts.Length >= 2 && parts[^2] != "" ? parts[^2] : null;
            var key = (schema ?? "dbo") + "." + parts[^1];
            return (schema != null ? cat.Table(key) : cat.TableBySimpleName(parts[^1])) != null || cat.Procedure(key) != null;
        }

        public Catalog CatalogOf(SchemaObjectName n) =>
            n.DatabaseIdentifier == null ? Current : Server.Find(n.DatabaseIdentifier.Value) ?? throw new TsqlException(911, 16, $"Database '{n.DatabaseIdentifier.Value}' does not exist.");

        static string Full(SchemaObjectName n) => string.Join(".", System.Linq.Enumerable.Select(n.Identifiers, i => i.Value));

        public void AddTemp(TableInfo t) => _temp[t.SqliteName] = t;
        public void DropTemp(string name) => _temp.Remove(name);

        public (string, TableInfo) TableVariable(string name)
        {
            if (!Vars.TryGetValue(name, out var v) || v.Table == null) throw new TsqlException(1087, 15, $"Must declare the table variable \"{name}\".");
            return ("temp." + Translator.Q(v.Table), v.TableInfo);
        }

        public string NewTableVariableName(string name) => name + "#" + (++_tableVars);

        public SqlType VarType(string name) =>
            Vars.TryGetValue(name, out var v) ? v.Type : throw new TsqlException(137, 15, $"Must declare the scalar variable \"{name}\".");

        // ---------- transactions (one SQLite transaction for the outermost T-SQL one) ----------

        public void Begin()
        {
            if (TranCount++ == 0)
            {
                foreach (var cat in Server.All) if (cat != Current) Attach(cat); // SQLite attaches outside transactions only
                Catalog.Exec(Conn, "BEGIN IMMEDIATE");
                TransactionId = System.Threading.Interlocked.Increment(ref _lastTransaction);
            }
        }

        public void Commit()
        {
            if (TranCount == 0) throw new TsqlException(3902, 16, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (--TranCount == 0) { Catalog.Exec(Conn, "COMMIT"); TransactionId = 0; LastEndWasRollback = false; }
        }

        public void Rollback()
        {
            if (TranCount == 0) throw new TsqlException(3903, 16, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            TranCount = 0; TransactionId = 0; LastEndWasRollback = true;
            if (!Conn.AutoCommit()) Catalog.Exec(Conn, "ROLLBACK");
            Current.Load(Conn); // a rolled-back CREATE TABLE leaves no column types behind
        }

        /// <summary>What sp_reset_connection does when a pooled connection is reused.</summary>
        public void Reset()
        {
            if (TranCount > 0) Rollback();
            foreach (var t in new List<string>(_temp.Keys)) { Catalog.Exec(Conn, "DROP TABLE IF EXISTS temp." + Translator.Q(t)); }
            _temp.Clear();
            Vars.Clear(); NoCount = XactAbort = false;
            Current = Server.Find(LoginCatalog);
        }

        public void Dispose()
        {
            foreach (var c in _conns.Values) { try { c.Dispose(); } catch { } }
            _conns.Clear();
        }
    }

    static class SqliteExtensions
    {
        public static bool AutoCommit(this SqliteConnection c) => SQLitePCL.raw.sqlite3_get_autocommit(c.Handle) != 0;
    }
}
