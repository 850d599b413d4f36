// A stand-in for Microsoft SQL Server, for this project's programs and tests:
// T-SQL's built-in functions, conversions, collation and LIKE, written in C# and registered on each SQLite connection.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn.Sql
{
    public static class Functions
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly CompareInfo Cmp = CultureInfo.InvariantCulture.CompareInfo;
        /// <summary>The database's language: Spanish (DATEFIRST 1, DATEFORMAT dmy).</summary>
        static readonly string[] Months = { "Enero", "Febrero", "Marzo", "Abril", "Mayo", "Junio", "Julio", "Agosto", "Septiembre", "Octubre", "Noviembre", "Diciembre" };
        static readonly string[] Days = { "Lunes", "Martes", "Miércoles", "Jueves", "Viernes", "Sábado", "Domingo" };
        static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

        /// <summary>Case-insensitive comparison that ignores trailing spaces (the database collation, "CI").</summary>
        public static int CompareCI(string a, string b) =>
            Cmp.Compare(a.TrimEnd(' '), b.TrimEnd(' '), CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth);

        public static void Register(SqliteConnection c)
        {
            c.CreateCollation("CI", CompareCI);
            c.CreateFunction("tsql_cast", (object v, string type, object style, string from) => Cast(v, type, style, from), true);
            c.CreateFunction("tsql_adddays", (object d, object n) => IsNull(d) || IsNull(n) ? null : Fmt(ToDateTime(d).AddDays(ToDouble(n)), d), true);
            c.CreateFunction("getdate", () => DateTime.Now.ToString(SqlType.DateTimeFormat, Inv));
            c.CreateFunction("newid", () => Guid.NewGuid().ToString().ToUpperInvariant());
            c.CreateFunction("dateadd", (string part, object n, object d) => IsNull(d) || IsNull(n) ? null : Fmt(DateAdd(part, (long)ToDouble(n), ToDateTime(d)), d), true);
            c.CreateFunction("datediff", (string part, object a, object b) => IsNull(a) || IsNull(b) ? null : (object)DateDiff(part, ToDateTime(a), ToDateTime(b)), true);
            c.CreateFunction("datepart", (string part, object d) => IsNull(d) ? null : (object)DatePart(part, ToDateTime(d)), true);
            c.CreateFunction("datename", (string part, object d) => IsNull(d) ? null : DateName(part, ToDateTime(d)), true);
            c.CreateFunction("year", (object d) => IsNull(d) ? null : (object)(long)ToDateTime(d).Year, true);
            c.CreateFunction("month", (object d) => IsNull(d) ? null : (object)(long)ToDateTime(d).Month, true);
            c.CreateFunction("day", (object d) => IsNull(d) ? null : (object)(long)ToDateTime(d).Day, true);
            c.CreateFunction("len", (object s) => IsNull(s) ? null : (object)(long)ToText(s).TrimEnd(' ').Length, true);
            c.CreateFunction("upper", (object s) => IsNull(s) ? null : ToText(s).ToUpperInvariant(), true);
            c.CreateFunction("lower", (object s) => IsNull(s) ? null : ToText(s).ToLowerInvariant(), true);
            c.CreateFunction("left", (object s, object n) => IsNull(s) || IsNull(n) ? null : Left(ToText(s), (int)ToLong(n)), true);
            c.CreateFunction("right", (object s, object n) => IsNull(s) || IsNull(n) ? null : Right(ToText(s), (int)ToLong(n)), true);
            c.CreateFunction("charindex", (object f, object s) => CharIndex(f, s, 1), true);
            c.CreateFunction("charindex", (object f, object s, object start) => CharIndex(f, s, IsNull(start) ? 1 : ToLong(start)), true);
            c.CreateFunction("replace", (object s, object f, object r) => IsNull(s) || IsNull(f) || IsNull(r) ? null : Replace(ToText(s), ToText(f), ToText(r)), true);
            c.CreateFunction("concat", (object[] a) => { var sb = new StringBuilder(); foreach (var x in a) if (!IsNull(x)) sb.Append(ToText(x)); return sb.ToString(); }, true);
            // A negative count gives an empty string in this stub, whereas SQL Server's SPACE
            // returns NULL for a negative count.
            c.CreateFunction("space", (object n) => IsNull(n) ? null : new string(' ', (int)Math.Max(0, ToLong(n))), true);
            // A negative count gives an empty string in this stub, whereas SQL Server's REPLICATE
            // returns NULL when the count is negative.
            c.CreateFunction("replicate", (object s, object n) => IsNull(s) || IsNull(n) ? null : new StringBuilder().Insert(0, ToText(s), (int)Math.Max(0, ToLong(n))).ToString(), true);
            c.CreateFunction("str", (object[] a) => Str(a), true);
            c.CreateFunction("round", (object[] a) => Round(a), true);
            c.CreateFunction("ceiling", (object x) => IsNull(x) ? null : x is long ? x : Math.Ceiling(ToDouble(x)), true);
            c.CreateFunction("floor", (object x) => IsNull(x) ? null : x is long ? x : Math.Floor(ToDouble(x)), true);
            // This stub always returns a double, so POWER(2, 3) comes back as 8.0, whereas SQL
            // Server returns the type of the first argument: an int gives an int and a decimal
            // gives a decimal.
            c.CreateFunction("power", (object x, object y) => IsNull(x) || IsNull(y) ? null : (object)Math.Pow(ToDouble(x), ToDouble(y)), true);
            c.CreateFunction("isnumeric", (object x) => IsNull(x) ? 0L : x is string s ? (double.TryParse(s.Trim(), NumberStyles.Any, Inv, out _) ? 1L : 0L) : 1L, true);
            c.CreateFunction("isdate", (object x) => IsNull(x) ? 0L : TryDate(ToText(x), null, out _) ? 1L : 0L, true);
            // Only the one-argument form is registered here, while SQL Server's EOMONTH also takes
            // an optional second argument, the number of months to add first.
            c.CreateFunction("eomonth", (object d) => { if (IsNull(d)) return null; var t = ToDateTime(d); return new DateTime(t.Year, t.Month, 1).AddMonths(1).AddDays(-1).ToString(SqlType.DateFormat, Inv); }, true);
            c.CreateFunction("like", (object p, object s) => Like(s, p, null), true);
            c.CreateFunction("like", (object p, object s, object e) => Like(s, p, e), true);
            c.CreateCollation("CIAI", (a, b) => Cmp.Compare(a.TrimEnd(' '), b.TrimEnd(' '), CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth));
            c.CreateFunction("tsql_fit", (object v, long n, string table, string col) => IsNull(v) ? null : Fit(ToText(v), (int)n, table, col), true);
            c.CreateFunction("tsql_div", (object d) => !IsNull(d) && ToDouble(d) == 0 ? throw new TsqlException(8134, 16, "Divide by zero error encountered.") : d, true);
            c.CreateFunction("tsql_trycast", (object v, string type, object style, string from) =>
                { try { return Cast(v, type, style, from); } catch (Exception e) when (e is TsqlException or FormatException or OverflowException) { return null; } }, true);
            c.CreateFunction("unicode", (object s) => IsNull(s) || ToText(s).Length == 0 ? null : (object)(long)ToText(s)[0], true);
            c.CreateFunction("ascii", (object s) => IsNull(s) || ToText(s).Length == 0 ? null : (object)(long)Encoding.Latin1.GetBytes(ToText(s).Substring(0, 1))[0], true);
            c.CreateFunction("tsql_char", (object n, long unicode) => IsNull(n) || ToLong(n) < 0 || ToLong(n) > (unicode != 0 ? 65535 : 255) ? null : unicode != 0 ? ((char)ToLong(n)).ToString() : Encoding.Latin1.GetString(new[] { (byte)ToLong(n) }), true);
            c.CreateFunction("reverse", (object s) => IsNull(s) ? null : new string(ToText(s).Reverse().ToArray()), true);
            c.CreateFunction("tsql_json", (object doc, string path, long query) => Json(doc, path, query != 0, null), true);
            c.CreateFunction("tsql_json", (object doc, string path, long query, string at) => Json(doc, path, query != 0, at), true);
            c.CreateFunction("tsql_json_rows", (object doc) => IsNull(doc) ? null : ToText(doc).TrimStart().StartsWith("{") ? "[" + ToText(doc) + "]" : ToText(doc), true);
            c.CreateFunction("tsql_json_obj", (object[] a) => JsonObject(a), true);
            c.CreateFunction("isjson", (object s) => { if (IsNull(s)) return null; try { using var d = JsonDocument.Parse(ToText(s)); return (object)(d.RootElement.ValueKind is JsonValueKind.Object or JsonValueKind.Array ? 1L : 0L); } catch (JsonException) { return 0L; } }, true);
        }

        // ---- conversions used everywhere ----
        public static bool IsNull(object v) => v == null || v is DBNull;

        public static string ToText(object v) => v switch
        {
            string s => s,
            double d => d.ToString("R", Inv),
            byte[] b => Encoding.Unicode.GetString(b),
            bool b => b ? "1" : "0",
            _ => Convert.ToString(v, Inv)
        };

        public static long ToLong(object v) => v switch
        {
            long l => l,
            double d => (long)Math.Truncate(d),
            string s => ParseLong(s),
            bool b => b ? 1 : 0,
            _ => Convert.ToInt64(v, Inv)
        };

        static long ParseLong(string s)
        {
            if (long.TryParse(s.Trim(), NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, Inv, out var l)) return l;
            if (s.Trim() == "") return 0;
            throw new TsqlException(245, 16, $"Conversion failed when converting the varchar value '{s}' to data type int.");
        }

        public static double ToDouble(object v) => v switch
        {
            long l => l,
            double d => d,
            string s => double.TryParse(s.Trim(), NumberStyles.Float, Inv, out var d) ? d
                : s.Trim() == "" ? 0 : throw new TsqlException(8114, 16, $"Error converting data type varchar to numeric."),
            _ => Convert.ToDouble(v, Inv)
        };

        public static decimal ToDecimal(object v) => v switch
        {
            long l => l,
            double d => (decimal)d,
            string s => decimal.TryParse(s.Trim(), NumberStyles.Float, Inv, out var m) ? m
                : throw new TsqlException(8114, 16, $"Error converting data type varchar to numeric."),
            _ => Convert.ToDecimal(v, Inv)
        };

        public static bool ToBit(object v) => v switch
        {
            long l => l != 0,
            double d => d != 0,
            string s => s.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) ? true
                : s.Trim().Equals("false", StringComparison.OrdinalIgnoreCase) || s.Trim() == "" ? false
                : double.TryParse(s.Trim(), NumberStyles.Float, Inv, out var d) ? d != 0
                : throw new TsqlException(245, 16, $"Conversion failed when converting the varchar value '{s}' to data type bit."),
            bool b => b,
            _ => Convert.ToBoolean(v, Inv)
        };

        static readonly string[] DateFormats = {
            "yyyy-MM-dd H:mm:ss.FFFFFFF", "yyyy-MM-dd H:mm:ss", "yyyy-MM-dd H:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss",
            "yyyyMMdd", "yyyyMMdd H:mm:ss.FFF", "yyyyMMdd H:mm:ss", "yyyyMMdd H:mm", "yyyyMMddH:mm:ss",
            "d/M/yyyy", "d/M/yyyy H:mm:ss", "d/M/yyyy H:mm", "d/M/yyyy h:mm:ss tt", "d/M/yyyy H:mm:ss.FFF", "d-M-yyyy", "d.M.yyyy", "d-M-yyyy H:mm:ss",
            "yyyy/M/d", "yyyy/M/d H:mm:ss", "yyyy.M.d", "HH:mm:ss.FFFFFFF", "HH:mm:ss", "HH:mm", "MMM d yyyy h:mmtt", "MMM d yyyy  h:mmtt" };

        static bool TryDate(string s, int? style, out DateTime d)
        {
            s = s.Trim();
            if (style == 101 || style == 1)
                return DateTime.TryParseExact(s, new[] { "M/d/yyyy", "M/d/yy", "M/d/yyyy H:mm:ss" }, Inv, DateTimeStyles.None, out d);
            if (DateTime.TryParseExact(s, DateFormats, Inv, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.NoCurrentDateDefault, out d))
            {
                if (d.Year == 1 && d.Month == 1 && d.Day == 1 && s.Contains(':') && !s.Contains('-') && !s.Contains('/')) d = Base1900 + d.TimeOfDay;
                return true;
            }
            return false;
        }

        public static DateTime ToDateTime(object v)
        {
            switch (v)
            {
                case DateTime dt: return dt;
                case long l: return Base1900.AddDays(l);
                case double dd: return Base1900.AddDays(dd);
                case string s:
                    if (TryDate(s, null, out var d)) return d;
                    if (s.Trim() == "") return Base1900;
                    throw new TsqlException(241, 16, "Conversion failed when converting date and/or time from character string.");
                default: return Convert.ToDateTime(v, Inv);
            }
        }

        /// <summary>A date as stored; keeps a bare date bare when the input was one.</summary>
        static string Fmt(DateTime d, object like) =>
            d.ToString(like is string s && s.Length == 10 && s[4] == '-' ? SqlType.DateFormat : SqlType.DateTimeFormat, Inv);

        /// <summary>CAST/CONVERT: value to the target type (text), with a CONVERT style, knowing the source type.</summary>
        public static object Cast(object v, string typeText, object styleObj, string fromText)
        {
            if (IsNull(v)) return null;
            var t = SqlType.Parse(typeText);
            var from = string.IsNullOrEmpty(fromText) ? SqlType.OfSqlite(v) : SqlType.Parse(fromText);
            int? style = IsNull(styleObj) ? (int?)null : (int)ToLong(styleObj);
            if (t.IsString)
            {
                string s;
                if (from.IsDateTime && from.Kind != K.Unknown) s = FormatDate(ToDateTime(v), from, style);
                else if (from.Kind == K.Decimal) s = ToDecimal(v).ToString("F" + from.Scale, Inv);
                else if (from.Kind == K.Money || from.Kind == K.SmallMoney) s = ToDecimal(v).ToString(style == 2 ? "F4" : "F2", Inv);
                else if (from.Kind == K.Float || from.Kind == K.Real) s = FloatText(ToDouble(v));
                else if (from.IsBinary && v is byte[] b) s = t.IsUnicode ? Encoding.Unicode.GetString(b) : Encoding.Latin1.GetString(b);
                else s = ToText(v);
                return t.Length > 0 && s.Length > t.Length ? s.Substring(0, t.Length) : s;
            }
            switch (t.Kind)
            {
                case K.Bit: return ToBit(v) ? 1L : 0L;
                // No range check is made for the target type in this stub, so CAST(300 AS tinyint)
                // returns 300, whereas SQL Server raises an arithmetic overflow error when a value
                // does not fit tinyint, smallint or int.
                case K.TinyInt: case K.SmallInt: case K.Int: case K.BigInt:
                    if (v is string si && si.Contains('.') && double.TryParse(si, NumberStyles.Float, Inv, out _))
                        throw new TsqlException(245, 16, $"Conversion failed when converting the varchar value '{si}' to data type int.");
                    return from.IsDateTime ? (long)Math.Round((ToDateTime(v) - Base1900).TotalDays) : ToLong(v);
                case K.Decimal: case K.Money: case K.SmallMoney:
                    {
                        var m = Math.Round(ToDecimal(v), t.Kind == K.Decimal ? t.Scale : 4, MidpointRounding.AwayFromZero);
                        return SqlType.ToSqlite(m);
                    }
                case K.Float: case K.Real: return from.IsDateTime ? (ToDateTime(v) - Base1900).TotalDays : ToDouble(v);
                case K.Date: return ToDateStyled(v, style).ToString(SqlType.DateFormat, Inv);
                case K.Time: return ToDateStyled(v, style).ToString(SqlType.TimeFormat, Inv);
                case K.SmallDateTime:
                    {
                        var d = ToDateStyled(v, style);
                        d = new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, 0).AddMinutes(d.Second * 1000 + d.Millisecond >= 29999 ? 1 : 0);
                        return d.ToString(SqlType.DateTimeFormat, Inv);
                    }
                case K.DateTime2: case K.DateTimeOffset: // these accept an offset (dropped: the clock time is kept)
                    return ToDateStyled(v is string so ? Regex.Replace(so, @"(?<=T\d\d:\d\d(:\d\d(\.\d+)?)?)\s*(Z|[+-]\d\d:?\d\d)$", "") : v, style).ToString(SqlType.DateTimeFormat, Inv);
                case K.DateTime: return ToDateStyled(v, style).ToString(SqlType.DateTimeFormat, Inv);
                case K.UniqueIdentifier: return v is byte[] g ? new Guid(g).ToString().ToUpperInvariant() : new Guid(ToText(v).Trim()).ToString().ToUpperInvariant();
                case K.Binary: case K.VarBinary: return v is byte[] ? v : from.IsUnicode ? Encoding.Unicode.GetBytes(ToText(v)) : Encoding.Latin1.GetBytes(ToText(v));
                default: return v;
            }
        }

        static DateTime ToDateStyled(object v, int? style)
        {
            if (v is string s && style != null)
            {
                if (TryDate(s, style, out var d)) return d;
                throw new TsqlException(241, 16, "Conversion failed when converting date and/or time from character string.");
            }
            return ToDateTime(v);
        }

        static string FloatText(double d)
        {
            // Up to five decimals are kept whatever the size of the number, so 1234.56789 stays
            // 1234.56789 in this stub, whereas SQL Server's default float-to-text conversion keeps
            // at most six significant digits and gives 1234.57.
            var s = d.ToString("0.#####", Inv);
            return Math.Abs(d) >= 1e6 || (d != 0 && Math.Abs(d) < 1e-4) ? d.ToString("0.#####e+0", Inv) : s;
        }

        static string FormatDate(DateTime d, SqlType from, int? style)
        {
            string Mon() => Inv.DateTimeFormat.GetAbbreviatedMonthName(d.Month);
            string H12() => (d.Hour % 12 == 0 ? 12 : d.Hour % 12).ToString().PadLeft(2) + ":" + d.ToString("mm", Inv) + (d.Hour < 12 ? "AM" : "PM");
            switch (style ?? -1)
            {
                case -1 when from.Kind == K.Date: return d.ToString("yyyy-MM-dd", Inv);
                case -1 when from.Kind == K.Time: return d.ToString("HH:mm:ss.fffffff", Inv);
                case -1 when from.Kind == K.DateTime2: return d.ToString("yyyy-MM-dd HH:mm:ss.fffffff", Inv);
                case -1: case 0: case 100: return $"{Mon()} {d.Day,2} {d.Year} {H12()}";
                case 1: return d.ToString("MM/dd/yy", Inv);
                case 101: return d.ToString("MM/dd/yyyy", Inv);
                case 2: return d.ToString("yy.MM.dd", Inv);
                case 102: return d.ToString("yyyy.MM.dd", Inv);
                case 3: return d.ToString("dd/MM/yy", Inv);
                case 103: return d.ToString("dd/MM/yyyy", Inv);
                case 4: return d.ToString("dd.MM.yy", Inv);
                case 104: return d.ToString("dd.MM.yyyy", Inv);
                case 5: return d.ToString("dd-MM-yy", Inv);
                case 105: return d.ToString("dd-MM-yyyy", Inv);
                case 8: case 108: return d.ToString("HH:mm:ss", Inv);
                case 10: return d.ToString("MM-dd-yy", Inv);
                case 110: return d.ToString("MM-dd-yyyy", Inv);
                case 11: return d.ToString("yy/MM/dd", Inv);
                case 111: return d.ToString("yyyy/MM/dd", Inv);
                case 12: return d.ToString("yyMMdd", Inv);
                case 112: return d.ToString("yyyyMMdd", Inv);
                case 20: case 120: return d.ToString("yyyy-MM-dd HH:mm:ss", Inv);
                case 21: case 121: return d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);
                // Milliseconds are always written here, so midnight gives a ".000" ending in this
                // stub, whereas SQL Server's style 126 leaves out the fraction when the
                // milliseconds are zero.
                case 126: return d.ToString("yyyy-MM-ddTHH:mm:ss.fff", Inv);
                // Any other style lands here, including styles SQL Server defines with formats of
                // their own, such as 9, 109, 13, 113 and 127. SQL Server formats those its own way
                // and rejects undefined style numbers with an error, while this stub returns this
                // format for all of them.
                default: return d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);
            }
        }

        // ---- dates ----
        static string Part(string p) => p.ToLowerInvariant() switch
        {
            "yy" or "yyyy" or "year" => "year", "qq" or "q" or "quarter" => "quarter", "mm" or "m" or "month" => "month",
            "dy" or "y" or "dayofyear" => "dayofyear", "dd" or "d" or "day" => "day", "wk" or "ww" or "week" => "week",
            "dw" or "w" or "weekday" => "weekday", "hh" or "hour" => "hour", "mi" or "n" or "minute" => "minute",
            "ss" or "s" or "second" => "second", "ms" or "millisecond" => "millisecond", var x => x
        };

        static int Weekday(DateTime d) => ((int)d.DayOfWeek + 6) % 7 + 1; // DATEFIRST 1: Monday = 1 … Sunday = 7

        static DateTime DateAdd(string part, long n, DateTime d) => Part(part) switch
        {
            "year" => d.AddYears((int)n), "quarter" => d.AddMonths((int)n * 3), "month" => d.AddMonths((int)n),
            "dayofyear" or "day" or "weekday" => d.AddDays(n), "week" => d.AddDays(7 * n), "hour" => d.AddHours(n),
            "minute" => d.AddMinutes(n), "second" => d.AddSeconds(n), "millisecond" => d.AddMilliseconds(n),
            _ => throw new TsqlException(155, 15, $"'{part}' is not a recognized dateadd option.")
        };

        static long DateDiff(string part, DateTime a, DateTime b)
        {
            switch (Part(part))
            {
                case "year": return b.Year - a.Year;
                case "quarter": return (b.Year - a.Year) * 4 + (b.Month - 1) / 3 - (a.Month - 1) / 3;
                case "month": return (b.Year - a.Year) * 12 + b.Month - a.Month;
                case "dayofyear": case "day": case "weekday": return (long)(b.Date - a.Date).TotalDays;
                case "week": return ((long)(b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays) / 7;
                case "hour": return (long)(Trunc(b, TimeSpan.TicksPerHour) - Trunc(a, TimeSpan.TicksPerHour)) / TimeSpan.TicksPerHour;
                case "minute": return (long)(Trunc(b, TimeSpan.TicksPerMinute) - Trunc(a, TimeSpan.TicksPerMinute)) / TimeSpan.TicksPerMinute;
                case "second": return (long)(Trunc(b, TimeSpan.TicksPerSecond) - Trunc(a, TimeSpan.TicksPerSecond)) / TimeSpan.TicksPerSecond;
                // The full millisecond difference is returned as a long in this stub, whereas SQL
                // Server's DATEDIFF returns an int and raises an overflow error when the count
                // does not fit, which happens with spans of about 25 days or more.
                case "millisecond": return (long)(b - a).TotalMilliseconds;
                default: throw new TsqlException(155, 15, $"'{part}' is not a recognized datediff option.");
            }
        }
        static long Trunc(DateTime d, long unit) => d.Ticks / unit * unit;

        static long DatePart(string part, DateTime d)
        {
            switch (Part(part))
            {
                case "year": return d.Year;
                case "quarter": return (d.Month - 1) / 3 + 1;
                case "month": return d.Month;
                case "dayofyear": return d.DayOfYear;
                case "day": return d.Day;
                case "week": return (d.DayOfYear - 1 + Weekday(new DateTime(d.Year, 1, 1)) - 1) / 7 + 1;
                case "weekday": return Weekday(d);
                case "hour": return d.Hour;
                case "minute": return d.Minute;
                case "second": return d.Second;
                case "millisecond": return d.Millisecond;
                // Only the parts Part maps are accepted here, so iso_week, microsecond and
                // nanosecond raise error 155 in this stub, whereas SQL Server's DATEPART accepts
                // them.
                default: throw new TsqlException(155, 15, $"'{part}' is not a recognized datepart option.");
            }
        }

        static string DateName(string part, DateTime d) => Part(part) switch
        {
            "month" => Months[d.Month - 1],
            "weekday" => Days[Weekday(d) - 1],
            _ => DatePart(part, d).ToString(Inv)
        };

        // ---- strings and numbers ----
        static string Left(string s, int n) => n < 0 ? throw new TsqlException(536, 16, "Invalid length parameter passed to the left function.") : s.Substring(0, Math.Min(n, s.Length));
        static string Right(string s, int n) => n < 0 ? throw new TsqlException(536, 16, "Invalid length parameter passed to the right function.") : s.Substring(s.Length - Math.Min(n, s.Length));

        static object CharIndex(object f, object s, long start)
        {
            if (IsNull(f) || IsNull(s)) return null;
            string find = ToText(f), text = ToText(s);
            int from = (int)Math.Max(0, start - 1);
            if (from > text.Length) return 0L;
            return (long)(Cmp.IndexOf(text, find, from, CompareOptions.IgnoreCase) + 1);
        }

        static string Replace(string s, string f, string r)
        {
            if (f.Length == 0) return s;
            var sb = new StringBuilder();
            int i = 0;
            while (true)
            {
                int j = s.IndexOf(f, i, StringComparison.OrdinalIgnoreCase);
                if (j < 0) { sb.Append(s, i, s.Length - i); return sb.ToString(); }
                sb.Append(s, i, j - i).Append(r);
                i = j + f.Length;
            }
        }

        static object Str(object[] a)
        {
            if (IsNull(a[0])) return null;
            int len = a.Length > 1 ? (int)ToLong(a[1]) : 10, dec = a.Length > 2 ? (int)Math.Min(16, ToLong(a[2])) : 0;
            var s = Math.Round(ToDecimal(a[0]), dec, MidpointRounding.AwayFromZero).ToString("F" + dec, Inv);
            return s.Length > len ? new string('*', len) : s.PadLeft(len);
        }

        static object Round(object[] a)
        {
            if (IsNull(a[0]) || IsNull(a[1])) return null;
            int n = (int)ToLong(a[1]);
            bool truncate = a.Length > 2 && !IsNull(a[2]) && ToLong(a[2]) != 0;
            if (a[0] is long l)
            {
                if (n >= 0) return l;
                long p = (long)Math.Pow(10, -n);
                return truncate ? l / p * p : (long)Math.Round((decimal)l / p, MidpointRounding.AwayFromZero) * p;
            }
            var x = ToDecimal(a[0]);
            decimal f = (decimal)Math.Pow(10, Math.Abs(n));
            decimal r = n >= 0
                ? (truncate ? Math.Truncate(x * f) / f : Math.Round(x, Math.Min(n, 28), MidpointRounding.AwayFromZero))
                : (truncate ? Math.Truncate(x / f) * f : Math.Round(x / f, MidpointRounding.AwayFromZero) * f);
            // A decimal input comes back as a double in this stub, whereas SQL Server's ROUND
            // keeps the input's type, so a decimal stays a decimal.
            return (double)r;
        }

        // ---- JSON: JSON_VALUE / JSON_QUERY / OPENJSON's columns (lax and strict paths), FOR JSON's objects ----
        [ThreadStatic] static string _jsonText;
        [ThreadStatic] static JsonDocument _jsonDoc;

        /// <summary>The value at a path ('at' first, then 'path'): a scalar's text (query = false) or an object's or array's JSON (query = true).</summary>
        static object Json(object doc, string path, bool query, string at)
        {
            if (IsNull(doc) || path == null) return null;
            string text = ToText(doc);
            if (text != _jsonText)
            {
                try { _jsonDoc = JsonDocument.Parse(text); _jsonText = text; }
                catch (JsonException) { throw new TsqlException(13609, 16, "JSON text is not properly formatted. Unexpected character is found."); }
            }
            bool strict = path.TrimStart().StartsWith("strict", StringComparison.OrdinalIgnoreCase);
            var e = _jsonDoc.RootElement;
            bool found = (at == null || Walk(ref e, at)) && Walk(ref e, Regex.Replace(path, @"^\s*(lax|strict)\s+", "", RegexOptions.IgnoreCase));
            bool isScalar = found && e.ValueKind is not (JsonValueKind.Object or JsonValueKind.Array);
            if (!found || isScalar == query)
                return strict ? throw new TsqlException(13608, 16, "Property cannot be found on the specified JSON path.") : null;
            return e.ValueKind switch
            {
                JsonValueKind.String => e.GetString(), JsonValueKind.Null => null, JsonValueKind.True => "true", JsonValueKind.False => "false",
                _ => e.GetRawText()
            };
        }

        static bool Walk(ref JsonElement e, string path)
        {
            var m = Regex.Match(path.Trim(), @"^\$((\.(""(?<k>[^""]*)""|(?<k>[^.\[]+)))|\[(?<i>\d+)\])*$");
            if (!m.Success) throw new TsqlException(13607, 16, $"JSON path is not properly formatted ('{path}').");
            var steps = m.Groups["k"].Captures.Select(c => (c.Index, key: c.Value, i: -1))
                .Concat(m.Groups["i"].Captures.Select(c => (c.Index, key: (string)null, i: int.Parse(c.Value)))).OrderBy(x => x.Index);
            foreach (var (_, key, i) in steps)
            {
                if (key != null ? e.ValueKind != JsonValueKind.Object || !e.TryGetProperty(key, out e)
                                : e.ValueKind != JsonValueKind.Array || i >= e.GetArrayLength()) return false;
                if (key == null) e = e[i];
            }
            return true;
        }

        static readonly ConcurrentDictionary<string, (string[] names, SqlType[] types, bool[] json, bool nulls)> JsonSpecs =
            new ConcurrentDictionary<string, (string[], SqlType[], bool[], bool)>();

        /// <summary>One FOR JSON row: a[0] = "N|" or "-|" (INCLUDE_NULL_VALUES or not) then name, type, J/- per column (\u0001 between); then the values.
        /// Dotted names nest ("A.B"); values from FOR JSON and JSON_QUERY go in as JSON.</summary>
        static string JsonObject(object[] a)
        {
            var spec = JsonSpecs.GetOrAdd((string)a[0], k =>
            {
                var p = k.Substring(2).Split('\u0001');
                int n = p.Length / 3;
                return (Enumerable.Range(0, n).Select(i => p[3 * i]).ToArray(), Enumerable.Range(0, n).Select(i => SqlType.Parse(p[3 * i + 1])).ToArray(),
                        Enumerable.Range(0, n).Select(i => p[3 * i + 2] == "J").ToArray(), k[0] == 'N');
            });
            var root = new List<(string, object)>();
            for (int i = 0; i < spec.names.Length; i++)
            {
                object v = a[i + 1];
                if (IsNull(v) && !spec.nulls) continue;
                string json = IsNull(v) ? "null" : spec.json[i] ? ToText(v) : JsonScalar(spec.types[i].FromSqlite(v), spec.types[i]);
                var level = root;
                var parts = spec.names[i].Split('.');
                for (int j = 0; j < parts.Length - 1; j++)
                {
                    var sub = level.FirstOrDefault(x => x.Item1 == parts[j] && x.Item2 is List<(string, object)>).Item2 as List<(string, object)>;
                    if (sub == null) level.Add((parts[j], sub = new List<(string, object)>()));
                    level = sub;
                }
                level.Add((parts[^1], json));
            }
            var sb = new StringBuilder();
            void Write(List<(string, object)> o)
            {
                sb.Append('{');
                for (int i = 0; i < o.Count; i++)
                {
                    if (i > 0) sb.Append(',');
                    sb.Append(JsonString(o[i].Item1)).Append(':');
                    if (o[i].Item2 is List<(string, object)> l) Write(l); else sb.Append((string)o[i].Item2);
                }
                sb.Append('}');
            }
            Write(root);
            return sb.ToString();
        }

        static string JsonScalar(object v, SqlType t) => v switch
        {
            bool b => b ? "true" : "false",
            decimal m => m.ToString(t.Kind == K.Decimal ? "F" + t.Scale : "0.00##", Inv),
            double d => d.ToString("R", Inv),
            byte or short or int or long => Convert.ToString(v, Inv),
            DateTime d => JsonString(t.Kind == K.Date ? d.ToString("yyyy-MM-dd", Inv) : d.ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFF", Inv)),
            byte[] bytes => JsonString(Convert.ToBase64String(bytes)),
            _ => JsonString(ToText(v is Guid g ? g.ToString().ToUpperInvariant() : v is TimeSpan ts ? ts.ToString() : v))
        };

        static string JsonString(string s)
        {
            var sb = new StringBuilder("\"");
            foreach (char c in s)
                sb.Append(c switch { '"' => "\\\"", '\\' => "\\\\", '/' => "\\/", '\n' => "\\n", '\r' => "\\r", '\t' => "\\t", '\b' => "\\b", '\f' => "\\f",
                                     < ' ' => "\\u" + ((int)c).ToString("x4"), _ => c.ToString() });
            return sb.Append('"').ToString();
        }

        // ---- LIKE with T-SQL patterns (%, _, [set], [^set], ESCAPE), case-insensitive ----
        static readonly ConcurrentDictionary<string, Regex> Patterns = new ConcurrentDictionary<string, Regex>();

        static object Like(object s, object p, object e)
        {
            if (IsNull(s) || IsNull(p)) return null;
            string pattern = ToText(p), esc = IsNull(e) ? null : ToText(e);
            var re = Patterns.GetOrAdd(pattern + "\u0001" + esc, _ => new Regex(LikeToRegex(pattern, esc), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant));
            return re.IsMatch(ToText(s)) ? 1L : 0L;
        }

        /// <summary>Text stored into a string column of length n: extra trailing spaces go, other extra characters are error 2628.</summary>
        static string Fit(string s, int n, string table, string col) =>
            s.Length <= n || s.Substring(n).Trim(' ').Length == 0 ? Left(s, n)
            : throw new TsqlException(2628, 16, $"String or binary data would be truncated in table '{table}', column '{col}'. Truncated value: '{Left(s, n)}'.");

        static string LikeToRegex(string p, string esc)
        {
            var sb = new StringBuilder("^");
            for (int i = 0; i < p.Length; i++)
            {
                char c = p[i];
                if (esc != null && esc.Length == 1 && c == esc[0] && i + 1 < p.Length) { sb.Append(Regex.Escape(p[++i].ToString())); continue; }
                if (c == '%') sb.Append(".*");
                else if (c == '_') sb.Append('.');
                else if (c == '[')
                {
                    int j = p.IndexOf(']', i + 1);
                    if (j < 0) { sb.Append("\\["); continue; }
                    string set = p.Substring(i + 1, j - i - 1);
                    bool neg = set.StartsWith("^");
                    if (neg) set = set.Substring(1);
                    sb.Append('[').Append(neg ? "^" : "").Append(set.Replace("\\", "\\\\").Replace("[", "\\[")).Append(']');
                    i = j;
                }
                else sb.Append(Regex.Escape(c.ToString()));
            }
            return sb.Append('$').ToString();
        }
    }
}
