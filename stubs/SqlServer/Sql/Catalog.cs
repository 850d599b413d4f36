// A stand-in for Microsoft SQL Server, for this project's programs and tests:
// catalogs (one SQLite file each), the SQL Server types of their tables' columns, their procedures, and T-SQL errors.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn.Sql
{
    /// <summary>An error with SQL Server's number, severity class and message; it reaches the client as an ERROR token.</summary>
    public sealed class TsqlException : Exception
    {
        public readonly int Number, Class, State;
        /// <summary>Made by RAISERROR, which XACT_ABORT does not act on.</summary>
        public bool Raised;
        public TsqlException(int number, int cls, string message, int state = 1) : base(message) { Number = number; Class = cls; State = state; Last = this; }
        /// <summary>The last one made on this thread: SQLite passes on only the message of an error thrown inside a function.</summary>
        [ThreadStatic] public static TsqlException Last;
    }

    public sealed class Column
    {
        public string Name; public SqlType Type; public bool Identity;
        public Column(string name, SqlType type, bool identity = false) { Name = name; Type = type; Identity = identity; }
    }

    /// <summary>A table or view: its SQLite name ("SOLTENIX.Factur", quoted when used) and its columns in order.</summary>
    public sealed class TableInfo
    {
        public string SqliteName; public string BaseName; public List<Column> Columns = new List<Column>();
        public Column Find(string name) => Columns.Find(c => c.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>One database: a SQLite file in the data folder, with the column types and procedures kept in its own tables.</summary>
    public sealed class Catalog
    {
        public readonly string Name, FilePath;
        readonly Dictionary<string, TableInfo> _tables = new Dictionary<string, TableInfo>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, string> _procs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public readonly object Lock = new object();

        public Catalog(string name, string filePath) { Name = name; FilePath = filePath; }

        public const string Setup = "CREATE TABLE IF NOT EXISTS __tsql_columns(tbl TEXT COLLATE NOCASE, col TEXT, ord INT, type TEXT, ident INT);" +
                                    "CREATE TABLE IF NOT EXISTS __tsql_procs(name TEXT COLLATE NOCASE PRIMARY KEY, body TEXT);";

        public static SqliteConnection Open(string file)
        {
            var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false }.ToString());
            c.Open();
            Functions.Register(c);
            Exec(c, "PRAGMA journal_mode=WAL; PRAGMA busy_timeout=15000; PRAGMA synchronous=NORMAL;" + Setup);
            return c;
        }

        public static void Exec(SqliteConnection c, string sql)
        {
            using var cmd = c.CreateCommand();
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        /// <summary>Reads the column types and procedures from the file (at start, and after a rollback).</summary>
        public void Load(SqliteConnection c)
        {
            lock (Lock)
            {
                _tables.Clear(); _procs.Clear();
                using (var cmd = c.CreateCommand())
                {
                    cmd.CommandText = "SELECT tbl, col, type, ident FROM __tsql_columns ORDER BY tbl, ord";
                    using var r = cmd.ExecuteReader();
                    while (r.Read())
                    {
                        if (!_tables.TryGetValue(r.GetString(0), out var t))
                            _tables[r.GetString(0)] = t = new TableInfo { SqliteName = r.GetString(0), BaseName = r.GetString(0).Substring(r.GetString(0).IndexOf('.') + 1) };
                        t.Columns.Add(new Column(r.GetString(1), SqlType.Parse(r.GetString(2)), r.GetInt32(3) != 0));
                    }
                }
                using (var cmd = c.CreateCommand())
                {
                    cmd.CommandText = "SELECT name, body FROM __tsql_procs";
                    using var r = cmd.ExecuteReader();
                    while (r.Read()) _procs[r.GetString(0)] = r.GetString(1);
                }
            }
        }

        public TableInfo Table(string sqliteName) { lock (Lock) return _tables.TryGetValue(sqliteName, out var t) ? t : null; }

        /// <summary>Finds a table by its name without schema: dbo first, then the only other schema that has it.</summary>
        public TableInfo TableBySimpleName(string name)
        {
            lock (Lock)
            {
                if (_tables.TryGetValue("dbo." + name, out var t)) return t;
                TableInfo found = null;
                // An unqualified name falls back from dbo to whichever other schema holds the
                // table, and gives error 208 only when two or more schemas do; SQL Server looks in
                // the caller's default schema and dbo only, and reports 208 for a table that
                // exists only in some other schema.
                foreach (var x in _tables.Values) if (x.BaseName.Equals(name, StringComparison.OrdinalIgnoreCase)) found = found == null ? x : throw new TsqlException(208, 16, $"Invalid object name '{name}'.");
                return found;
            }
        }

        public void AddTable(SqliteConnection c, TableInfo t)
        {
            for (int i = 0; i < t.Columns.Count; i++)
            {
                using var cmd = c.CreateCommand();
                cmd.CommandText = "INSERT INTO __tsql_columns VALUES ($t, $c, $o, $y, $i)";
                cmd.Parameters.AddWithValue("$t", t.SqliteName); cmd.Parameters.AddWithValue("$c", t.Columns[i].Name);
                cmd.Parameters.AddWithValue("$o", i); cmd.Parameters.AddWithValue("$y", t.Columns[i].Type.ToString());
                cmd.Parameters.AddWithValue("$i", t.Columns[i].Identity ? 1 : 0);
                cmd.ExecuteNonQuery();
            }
            lock (Lock) _tables[t.SqliteName] = t;
        }

        public void DropTable(SqliteConnection c, string sqliteName)
        {
            using var cmd = c.CreateCommand();
            cmd.CommandText = "DELETE FROM __tsql_columns WHERE tbl = $t";
            cmd.Parameters.AddWithValue("$t", sqliteName);
            cmd.ExecuteNonQuery();
            lock (Lock) _tables.Remove(sqliteName);
        }

        public string Procedure(string name) { lock (Lock) return _procs.TryGetValue(name, out var p) ? p : null; }

        public string ProcedureBySimpleName(string name)
        {
            // The first procedure in any schema whose name after the dot matches is returned, with
            // no error when several match; SQL Server resolves an unqualified procedure name only
            // in the sys schema, the caller's default schema and dbo.
            lock (Lock) foreach (var kv in _procs) if (kv.Key.Substring(kv.Key.IndexOf('.') + 1).Equals(name, StringComparison.OrdinalIgnoreCase)) return kv.Value;
            return null;
        }

        public void SetProcedure(SqliteConnection c, string name, string body)
        {
            using var cmd = c.CreateCommand();
            cmd.CommandText = body == null ? "DELETE FROM __tsql_procs WHERE name = $n" : "INSERT OR REPLACE INTO __tsql_procs VALUES ($n, $b)";
            cmd.Parameters.AddWithValue("$n", name);
            if (body != null) cmd.Parameters.AddWithValue("$b", body);
            cmd.ExecuteNonQuery();
            lock (Lock) { if (body == null) _procs.Remove(name); else _procs[name] = body; }
        }
    }

    /// <summary>The data folder: one catalog per SQLite file "NAME.db".</summary>
    public sealed class Server
    {
        /// <summary>
        /// The server holds a single user name and password, where SQL Server keeps any number of
        /// logins.
        /// </summary>
        public readonly string DataFolder, User, Password;
        readonly Dictionary<string, Catalog> _catalogs = new Dictionary<string, Catalog>(StringComparer.OrdinalIgnoreCase);

        public Server(string dataFolder, string user, string password)
        {
            DataFolder = Path.GetFullPath(dataFolder); User = user; Password = password;
            Directory.CreateDirectory(DataFolder);
            foreach (var f in Directory.GetFiles(DataFolder, "*.db")) Open(Path.GetFileNameWithoutExtension(f));
        }

        public List<Catalog> All { get { lock (_catalogs) return new List<Catalog>(_catalogs.Values); } }

        public Catalog Find(string name) { lock (_catalogs) return _catalogs.TryGetValue(name ?? "", out var c) ? c : null; }

        public Catalog Create(string name)
        {
            lock (_catalogs)
            {
                if (_catalogs.ContainsKey(name)) throw new TsqlException(1801, 16, $"Database '{name}' already exists. Choose a different database name.");
                return Open(name);
            }
        }

        Catalog Open(string name)
        {
            var cat = new Catalog(name, Path.Combine(DataFolder, name + ".db"));
            using (var c = Catalog.Open(cat.FilePath)) cat.Load(c);
            _catalogs[name] = cat;
            return cat;
        }
    }
}
