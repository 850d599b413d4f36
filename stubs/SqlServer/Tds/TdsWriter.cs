// A stand-in for Microsoft SQL Server, for this project's programs and tests:
// writes a TDS 7.4 response: ENVCHANGE, LOGINACK, COLMETADATA, ROW, DONE tokens, ERROR, RETURNSTATUS and RETURNVALUE.
using System;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using System.Text;
using SqlServerStandIn.Sql;

namespace SqlServerStandIn.Tds
{
    public sealed class TdsWriter : IResults
    {
        public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
        /// <summary>SQL_Latin1_General_CP1_CI_AS (LCID 0x0409, case-insensitive, sort id 52).</summary>
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        readonly MemoryStream _m = new MemoryStream();
        List<Column> _cols;
        /// <summary>Inside an RPC, statements end with DONEINPROC instead of DONE.</summary>
        public bool InProc;

        public byte[] ToArray() => _m.ToArray();
        public long Length => _m.Length;

        void U8(int v) => _m.WriteByte((byte)v);
        void U16(int v) { U8(v); U8(v >> 8); }
        void I32(int v) => _m.Write(BitConverter.GetBytes(v));
        void I64(long v) => _m.Write(BitConverter.GetBytes(v));
        void Raw(byte[] b) => _m.Write(b);
        void BVarChar(string s) { U8(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }
        void UsVarChar(string s) { U16(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }

        /// <summary>A token with a 2-byte length written after its content.</summary>
        void Sized(byte token, Action body)
        {
            U8(token);
            long at = _m.Position; U16(0);
            body();
            long end = _m.Position;
            _m.Position = at; U16((int)(end - at - 2)); _m.Position = end;
        }

        // ---------- login ----------
        public void EnvChange(byte type, string newValue, string oldValue) => Sized(0xE3, () => { U8(type); BVarChar(newValue); BVarChar(oldValue); });
        public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue) => Sized(0xE3, () =>
        {
            U8(type);
            U8(newValue?.Length ?? 0); if (newValue != null) Raw(newValue);
            U8(oldValue?.Length ?? 0); if (oldValue != null) Raw(oldValue);
        });

        public void LoginAck() => Sized(0xAD, () =>
        {
            U8(1); Raw(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            BVarChar("Microsoft SQL Server");
            Raw(new byte[] { 16, 0, 0x0F, 0xA0 }); // 16.0.4000
        });

        public void Info(int number, string message) => Message(0xAB, number, 0, 1, message);
        public void Error(TsqlException e) => Message(0xAA, e.Number, e.Class, e.State, e.Message);

        void Message(byte token, int number, int cls, int state, string msg) => Sized(token, () =>
        {
            I32(number); U8(state); U8(cls);
            UsVarChar(msg); BVarChar("SOLTENIX"); BVarChar(""); I32(1);
        });

        public void DoneToken(byte token, ushort status, ushort curCmd, long count) { U8(token); U16(status); U16(curCmd); I64(count); }
        public void Done(ushort status, ushort curCmd = 0, long count = 0) => DoneToken(0xFD, status, curCmd, count);
        public void ReturnStatus(int v) { U8(0x79); I32(v); }

        // ---------- IResults ----------
        public void Done(ushort curCmd, long? count) =>
            DoneToken(InProc ? (byte)0xFF : (byte)0xFD, (ushort)(DoneMore | (count != null ? DoneCount : 0)), curCmd, count ?? 0);

        public void Columns(List<Column> cols)
        {
            _cols = cols;
            U8(0x81); U16(cols.Count);
            foreach (var c in cols)
            {
                // Every column is flagged nullable here, where SQL Server sets that bit only for
                // columns that allow NULL. No flag bits other than nullable and identity are ever
                // set.
                I32(0); U16(c.Identity ? 0x11 : 0x09); // nullable; identity
                TypeInfo(c.Type);
                BVarChar(c.Name.Length > 128 ? c.Name.Substring(0, 128) : c.Name);
            }
        }

        public void Row(object[] values)
        {
            U8(0xD1);
            for (int i = 0; i < values.Length; i++) Value(_cols[i].Type, values[i]);
        }

        public void ReturnValue(int ordinal, string name, SqlType t, object value)
        {
            U8(0xAC); U16(ordinal); BVarChar(name); U8(0x01); I32(0); U16(0x09);
            TypeInfo(t); Value(t, value);
        }

        // ---------- types and values ----------
        static int DecimalBytes(int p) => p <= 9 ? 5 : p <= 19 ? 9 : p <= 28 ? 13 : 17;
        static int TimeBytes(int scale) => scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
        static bool Max(SqlType t) => t.Length < 0 || (t.IsUnicode ? t.Length * 2 : t.Length) > 8000;

        void TypeInfo(SqlType t)
        {
            switch (t.Kind)
            {
                case K.TinyInt: U8(0x26); U8(1); break;
                case K.SmallInt: U8(0x26); U8(2); break;
                case K.Int: U8(0x26); U8(4); break;
                case K.BigInt: U8(0x26); U8(8); break;
                case K.Bit: U8(0x68); U8(1); break;
                case K.Decimal: U8(0x6A); U8(DecimalBytes(t.Precision)); U8(t.Precision); U8(t.Scale); break;
                case K.Real: U8(0x6D); U8(4); break;
                case K.Float: U8(0x6D); U8(8); break;
                case K.SmallMoney: U8(0x6E); U8(4); break;
                case K.Money: U8(0x6E); U8(8); break;
                case K.SmallDateTime: U8(0x6F); U8(4); break;
                case K.DateTime: U8(0x6F); U8(8); break;
                case K.Date: U8(0x28); break;
                case K.Time: U8(0x29); U8(t.Scale); break;
                case K.DateTime2: U8(0x2A); U8(t.Scale); break;
                case K.DateTimeOffset: U8(0x2B); U8(t.Scale); break;
                case K.UniqueIdentifier: U8(0x24); U8(16); break;
                case K.Char: case K.VarChar: case K.NChar: case K.NVarChar:
                    {
                        bool max = Max(t);
                        U8(t.Kind switch { K.Char when !max => 0xAF, K.NChar when !max => 0xEF, K.Char or K.VarChar => 0xA7, _ => 0xE7 });
                        U16(max ? 0xFFFF : Math.Max(1, t.IsUnicode ? t.Length * 2 : t.Length));
                        // Every character column and parameter carries this one collation, where
                        // SQL Server sends the collation of each column or expression. Non-Unicode
                        // text below is always encoded with the one code page that goes with it,
                        // whatever the column.
                        Raw(Collation);
                        break;
                    }
                case K.Binary: case K.VarBinary:
                    U8(t.Kind == K.Binary && !Max(t) ? 0xAD : 0xA5); U16(Max(t) ? 0xFFFF : Math.Max(1, t.Length)); break;
                default: throw new InvalidOperationException("no TDS type for " + t);
            }
        }

        void Value(SqlType t, object v)
        {
            bool plp = (t.IsString || t.IsBinary) && Max(t);
            if (v == null)
            {
                if (plp) I64(-1);
                else if (t.IsString || t.IsBinary) U16(0xFFFF);
                else U8(0);
                return;
            }
            switch (t.Kind)
            {
                case K.TinyInt: U8(1); U8(Convert.ToByte(v)); break;
                case K.SmallInt: U8(2); U16(Convert.ToInt16(v)); break;
                case K.Int: U8(4); I32(Convert.ToInt32(v)); break;
                case K.BigInt: U8(8); I64(Convert.ToInt64(v)); break;
                case K.Bit: U8(1); U8((bool)v ? 1 : 0); break;
                case K.Real: U8(4); Raw(BitConverter.GetBytes((float)Convert.ToDouble(v))); break;
                case K.Float: U8(8); Raw(BitConverter.GetBytes(Convert.ToDouble(v))); break;
                case K.Decimal:
                    {
                        var d = Math.Round((decimal)v, Math.Min((int)t.Scale, 28), MidpointRounding.AwayFromZero);
                        int[] bits = decimal.GetBits(d);
                        var mant = (BigInteger)(uint)bits[2] << 64 | (BigInteger)(uint)bits[1] << 32 | (uint)bits[0];
                        int e = bits[3] >> 16 & 0xFF;
                        var mag = e <= t.Scale ? mant * BigInteger.Pow(10, t.Scale - e) : mant / BigInteger.Pow(10, e - t.Scale);
                        int n = DecimalBytes(t.Precision);
                        var bytes = new byte[n - 1];
                        var mb = mag.ToByteArray(isUnsigned: true);
                        Array.Copy(mb, bytes, Math.Min(mb.Length, bytes.Length));
                        U8(n); U8(d < 0 ? 0 : 1); Raw(bytes);
                        break;
                    }
                case K.Money: { long m = (long)Math.Round((decimal)v * 10000); U8(8); I32((int)(m >> 32)); I32((int)m); break; }
                case K.SmallMoney: U8(4); I32((int)Math.Round((decimal)v * 10000)); break;
                case K.DateTime:
                    {
                        var d = (DateTime)v;
                        int days = (d.Date - new DateTime(1900, 1, 1)).Days;
                        long ticks = (long)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3);
                        if (ticks >= 25920000) { days++; ticks = 0; }
                        U8(8); I32(days); I32((int)ticks);
                        break;
                    }
                case K.SmallDateTime:
                    {
                        var d = (DateTime)v;
                        U8(4); U16((d.Date - new DateTime(1900, 1, 1)).Days); U16((int)d.TimeOfDay.TotalMinutes);
                        break;
                    }
                case K.Date: U8(3); Date3((DateTime)v); break;
                case K.Time: U8(TimeBytes(t.Scale)); Time((TimeSpan)v, t.Scale); break;
                case K.DateTime2: { var d = (DateTime)v; U8(TimeBytes(t.Scale) + 3); Time(d.TimeOfDay, t.Scale); Date3(d); break; }
                case K.DateTimeOffset:
                    {
                        var d = (DateTimeOffset)v; var u = d.UtcDateTime;
                        U8(TimeBytes(t.Scale) + 5); Time(u.TimeOfDay, t.Scale); Date3(u); U16((int)d.Offset.TotalMinutes);
                        break;
                    }
                case K.UniqueIdentifier: U8(16); Raw(((Guid)v).ToByteArray()); break;
                default:
                    {
                        byte[] b = t.IsBinary ? (byte[])v : t.IsUnicode ? Encoding.Unicode.GetBytes((string)v) : TdsReader.Latin1252.GetBytes((string)v);
                        if (plp) { I64(b.Length); if (b.Length > 0) { I32(b.Length); Raw(b); } I32(0); }
                        else
                        {
                            int max = t.IsUnicode ? 8000 : 8000;
                            if (b.Length > max) Array.Resize(ref b, max);
                            U16(b.Length); Raw(b);
                        }
                        break;
                    }
            }
        }

        void Date3(DateTime d) { int days = (d.Date - DateTime.MinValue).Days; U8(days); U8(days >> 8); U8(days >> 16); }

        void Time(TimeSpan ts, int scale)
        {
            long v = ts.Ticks;
            for (int i = scale; i < 7; i++) v /= 10;
            int n = TimeBytes(scale);
            for (int i = 0; i < n; i++) { U8((int)(v & 0xFF)); v >>= 8; }
        }
    }
}
