// A stand-in for Microsoft SQL Server, for this project's programs and tests:
// the SQL Server data types, their precedence, and how their values are kept in SQLite and in C#.
using System;
using System.Globalization;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn.Sql
{
    public enum K
    {
        // ordered from the lowest to the highest data type precedence of SQL Server
        Unknown, Binary, VarBinary, Char, VarChar, NChar, NVarChar, UniqueIdentifier,
        Bit, TinyInt, SmallInt, Int, BigInt, SmallMoney, Money, Decimal, Real, Float,
        Time, Date, SmallDateTime, DateTime, DateTime2, DateTimeOffset
    }

    /// <summary>A SQL Server type: kind, length (characters or bytes, -1 = max), precision and scale.</summary>
    public sealed class SqlType
    {
        public readonly K Kind; public readonly int Length; public readonly byte Precision; public readonly byte Scale;
        public SqlType(K kind, int length = 0, int precision = 0, int scale = 0)
        { Kind = kind; Length = length; Precision = (byte)precision; Scale = (byte)scale; }

        public static readonly SqlType Unknown = new SqlType(K.Unknown), Int = new SqlType(K.Int), BigInt = new SqlType(K.BigInt),
            Bit = new SqlType(K.Bit), Float = new SqlType(K.Float), DateTime = new SqlType(K.DateTime), Date = new SqlType(K.Date),
            Guid = new SqlType(K.UniqueIdentifier), Money = new SqlType(K.Money);
        public static SqlType NVarChar(int n) => new SqlType(K.NVarChar, n);
        public static SqlType VarChar(int n) => new SqlType(K.VarChar, n);
        public static SqlType Decimal(int p, int s) => new SqlType(K.Decimal, 0, Math.Min(38, Math.Max(1, p)), Math.Min(s, 38));

        public bool IsString => Kind >= K.Char && Kind <= K.NVarChar;
        public bool IsUnicode => Kind == K.NChar || Kind == K.NVarChar;
        public bool IsBinary => Kind == K.Binary || Kind == K.VarBinary;
        public bool IsInteger => Kind >= K.Bit && Kind <= K.BigInt;
        public bool IsExactNumeric => Kind >= K.Bit && Kind <= K.Decimal;
        public bool IsNumeric => Kind >= K.Bit && Kind <= K.Float;
        public bool IsDateTime => Kind >= K.Time;
        public bool IsDateWithTime => Kind == K.SmallDateTime || Kind == K.DateTime || Kind == K.DateTime2 || Kind == K.DateTimeOffset;

        /// <summary>Precision and scale of an exact numeric type seen as decimal (int is decimal(10,0) …).</summary>
        public (int p, int s) AsDecimal() => Kind switch
        {
            K.Bit => (1, 0), K.TinyInt => (3, 0), K.SmallInt => (5, 0), K.Int => (10, 0), K.BigInt => (19, 0),
            K.SmallMoney => (10, 4), K.Money => (19, 4), K.Decimal => (Precision, Scale), _ => (38, 10)
        };

        public override string ToString() => Kind switch
        {
            K.Decimal => $"decimal({Precision},{Scale})",
            K.Char or K.VarChar or K.NChar or K.NVarChar or K.Binary or K.VarBinary => $"{Kind.ToString().ToLowerInvariant()}({(Length < 0 ? "max" : Length.ToString())})",
            K.Time or K.DateTime2 or K.DateTimeOffset => $"{Kind.ToString().ToLowerInvariant()}({Scale})",
            _ => Kind.ToString().ToLowerInvariant()
        };

        /// <summary>Reads a type written as T-SQL text ("decimal(12,2)", "nvarchar(max)", "int").</summary>
        public static SqlType Parse(string text)
        {
            text = text.Trim().Trim('[', ']');
            string name = text, args = null;
            int i = text.IndexOf('(');
            if (i > 0) { name = text.Substring(0, i).Trim().Trim('[', ']'); args = text.Substring(i + 1).TrimEnd(')', ' '); }
            var a = args == null ? new string[0] : args.Split(',');
            int A(int k, int def) => k < a.Length ? (a[k].Trim().Equals("max", StringComparison.OrdinalIgnoreCase) ? -1 : int.Parse(a[k].Trim())) : def;
            switch (name.ToLowerInvariant())
            {
                case "int": return Int;
                case "bigint": return BigInt;
                case "smallint": return new SqlType(K.SmallInt);
                case "tinyint": return new SqlType(K.TinyInt);
                case "bit": return Bit;
                case "decimal": case "numeric": return Decimal(A(0, 18), A(1, 0));
                case "money": return Money;
                case "smallmoney": return new SqlType(K.SmallMoney);
                case "float": return A(0, 53) <= 24 ? new SqlType(K.Real) : Float;
                case "real": return new SqlType(K.Real);
                case "datetime": return DateTime;
                case "smalldatetime": return new SqlType(K.SmallDateTime);
                case "date": return Date;
                case "time": return new SqlType(K.Time, 0, 0, A(0, 7));
                case "datetime2": return new SqlType(K.DateTime2, 0, 0, A(0, 7));
                case "datetimeoffset": return new SqlType(K.DateTimeOffset, 0, 0, A(0, 7));
                case "uniqueidentifier": return Guid;
                case "char": return new SqlType(K.Char, A(0, 1));
                case "varchar": return new SqlType(K.VarChar, A(0, 1));
                case "nchar": return new SqlType(K.NChar, A(0, 1));
                case "nvarchar": case "sysname": return new SqlType(K.NVarChar, name.Equals("sysname", StringComparison.OrdinalIgnoreCase) ? 128 : A(0, 1));
                // SQL Server keeps text, ntext and xml as types of their own. Here they fold into
                // varchar(max) and nvarchar(max), so ToString and Higher report them as those
                // types.
                case "text": return new SqlType(K.VarChar, -1);
                case "ntext": case "xml": return new SqlType(K.NVarChar, -1);
                case "binary": return new SqlType(K.Binary, A(0, 1));
                case "varbinary": return new SqlType(K.VarBinary, A(0, 1));
                case "image": case "timestamp": case "rowversion": return new SqlType(K.VarBinary, name.Equals("image", StringComparison.OrdinalIgnoreCase) ? -1 : 8);
                default: throw new TsqlException(2715, 16, $"Column, parameter, or variable: Cannot find data type {name}.");
            }
        }

        /// <summary>The type named by a ScriptDom data type; CAST/CONVERT without a length give 30 characters.</summary>
        public static SqlType From(DataTypeReference dt, int defaultLength = 1)
        {
            if (dt is SqlDataTypeReference s)
            {
                string name = s.SqlDataTypeOption.ToString();
                if (s.Parameters.Count == 0)
                    return s.SqlDataTypeOption is SqlDataTypeOption.Char or SqlDataTypeOption.VarChar or SqlDataTypeOption.NChar
                        or SqlDataTypeOption.NVarChar or SqlDataTypeOption.Binary or SqlDataTypeOption.VarBinary
                        ? Parse($"{name}({defaultLength})") : Parse(name);
                var args = string.Join(",", s.Parameters.Select(p => p is MaxLiteral ? "max" : p.Value));
                return Parse($"{name}({args})");
            }
            if (dt is XmlDataTypeReference) return NVarChar(-1);
            return Parse(dt.Name.BaseIdentifier.Value);
        }

        /// <summary>The type of higher precedence, as SQL Server combines operands.</summary>
        public static SqlType Higher(SqlType a, SqlType b)
        {
            if (a.Kind == K.Unknown) return b;
            if (b.Kind == K.Unknown) return a;
            if (a.IsString && b.IsString)
            {
                var kind = (a.IsUnicode || b.IsUnicode) ? K.NVarChar : K.VarChar;
                int len = a.Length < 0 || b.Length < 0 ? -1 : Math.Max(a.Length, b.Length);
                return new SqlType(kind, len);
            }
            if (a.Kind == K.Decimal || b.Kind == K.Decimal)
            {
                if (a.Kind > K.Decimal) return a;
                if (b.Kind > K.Decimal) return b;
                var (p1, s1) = a.AsDecimal(); var (p2, s2) = b.AsDecimal();
                int s = Math.Max(s1, s2);
                return Decimal(Math.Max(p1 - s1, p2 - s2) + s, s);
            }
            return a.Kind >= b.Kind ? a : b;
        }

        // ---- values: C# (what TDS writes and reads) and SQLite (what is stored) ----

        public const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff", DateFormat = "yyyy-MM-dd", TimeFormat = "HH:mm:ss.fff";
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>A value as this stand-in stores it in SQLite (long, double, string, byte[] or DBNull).</summary>
        public static object ToSqlite(object v)
        {
            switch (v)
            {
                case null: case DBNull: return DBNull.Value;
                case bool b: return b ? 1L : 0L;
                case byte or short or int or long: return Convert.ToInt64(v);
                // Whole decimals within long range become integers, and any other decimal becomes
                // a double. Such a value is therefore held to double precision, not to SQL
                // Server's exact digits.
                case decimal d: return d == decimal.Truncate(d) && Math.Abs(d) < long.MaxValue ? (object)(long)d : (double)d;
                case float or double: return Convert.ToDouble(v);
                // Times are written to the millisecond, so datetime2, time and datetimeoffset
                // values lose the finer digits that SQL Server keeps (down to 100 ns at scale 7).
                case DateTime dt: return dt.ToString(DateTimeFormat, Inv);
                // Only the clock part is kept and the offset is dropped, and FromSqlite rebuilds
                // it with a zero offset. SQL Server stores and returns the offset.
                case DateTimeOffset dto: return dto.DateTime.ToString(DateTimeFormat, Inv);
                case TimeSpan ts: return new DateTime(ts.Ticks).ToString(TimeFormat, Inv);
                case Guid g: return g.ToString().ToUpperInvariant();
                default: return v;
            }
        }

        /// <summary>A stored or computed SQLite value, converted to the C# value of this type (null for NULL).</summary>
        public object FromSqlite(object v)
        {
            if (v == null || v is DBNull) return null;
            switch (Kind)
            {
                case K.Bit: return Functions.ToBit(v);
                case K.TinyInt: return (byte)Functions.ToLong(v);
                case K.SmallInt: return (short)Functions.ToLong(v);
                case K.Int: return checked((int)Functions.ToLong(v));
                case K.BigInt: return Functions.ToLong(v);
                case K.Decimal: case K.Money: case K.SmallMoney:
                    return Math.Round(Functions.ToDecimal(v), Kind == K.Decimal ? Scale : 4, MidpointRounding.AwayFromZero);
                case K.Float: case K.Real: return Functions.ToDouble(v);
                case K.Date: return Functions.ToDateTime(v).Date;
                case K.Time: return Functions.ToDateTime(v).TimeOfDay;
                case K.SmallDateTime: case K.DateTime: case K.DateTime2: return Functions.ToDateTime(v);
                case K.DateTimeOffset: return new DateTimeOffset(Functions.ToDateTime(v), TimeSpan.Zero);
                case K.UniqueIdentifier: return v is byte[] gb ? new Guid(gb) : new Guid(Functions.ToText(v));
                // Text turned into binary is encoded as UTF-16 whatever its kind. SQL Server casts
                // varchar to its code-page bytes, so 'ab' gives 0x6162 there and 0x61006200 here.
                case K.Binary: case K.VarBinary: return v is byte[] bytes ? bytes : System.Text.Encoding.Unicode.GetBytes(Functions.ToText(v));
                case K.Char: case K.NChar: return Functions.ToText(v).PadRight(Length);
                case K.VarChar: case K.NVarChar: return Functions.ToText(v);
                default: return v is byte[] ? v : v is string ? v : v is double d ? (object)d : Functions.ToLong(v);
            }
        }

        /// <summary>The type a bare SQLite value shows when nothing else says (int when it fits).</summary>
        public static SqlType OfSqlite(object v) => v switch
        {
            long l => l >= int.MinValue && l <= int.MaxValue ? Int : BigInt,
            double => Float,
            byte[] => new SqlType(K.VarBinary, -1),
            _ => NVarChar(4000)
        };
    }
}
