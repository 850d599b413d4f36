// A stand-in for Microsoft SQL Server, for this project's programs and tests:
// reads what a TDS 7.4 client sends: LOGIN7, SQL batch text, RPC calls with typed parameters, transaction-manager requests.
using System;
using System.Numerics;
using System.Text;
using SqlServerStandIn.Sql;

namespace SqlServerStandIn.Tds
{
    public sealed class TdsReader
    {
        readonly byte[] _b;
        public int Pos;
        public TdsReader(byte[] b, int pos = 0) { _b = b; Pos = pos; }
        public bool More => Pos < _b.Length;
        static readonly Encoding Ansi = CodePagesEncoding();
        static Encoding CodePagesEncoding() { Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); return Encoding.GetEncoding(1252); }
        public static Encoding Latin1252 => Ansi;

        public byte U8() => _b[Pos++];
        public byte Peek() => _b[Pos];
        public ushort U16() { var v = BitConverter.ToUInt16(_b, Pos); Pos += 2; return v; }
        public int I32() { var v = BitConverter.ToInt32(_b, Pos); Pos += 4; return v; }
        public uint U32() { var v = BitConverter.ToUInt32(_b, Pos); Pos += 4; return v; }
        public long I64() { var v = BitConverter.ToInt64(_b, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { var r = new byte[n]; Array.Copy(_b, Pos, r, 0, n); Pos += n; return r; }
        public string Unicode(int chars) { var s = Encoding.Unicode.GetString(_b, Pos, chars * 2); Pos += chars * 2; return s; }
        public string BVarChar() => Unicode(U8());
        public string UsVarChar() => Unicode(U16());

        /// <summary>Skips ALL_HEADERS (transaction descriptor, outstanding requests) at the start of a request.</summary>
        public void SkipAllHeaders() { int total = BitConverter.ToInt32(_b, Pos); if (total >= 4 && total <= _b.Length - Pos) Pos += total; }

        /// <summary>A string at (offset, length in characters) of the LOGIN7 record.</summary>
        public string LoginString(int fieldPos) =>
            Encoding.Unicode.GetString(_b, BitConverter.ToUInt16(_b, fieldPos), BitConverter.ToUInt16(_b, fieldPos + 2) * 2);

        public static string DecodePassword(byte[] b, int fieldPos)
        {
            int off = BitConverter.ToUInt16(b, fieldPos), len = BitConverter.ToUInt16(b, fieldPos + 2) * 2;
            var p = new byte[len];
            for (int i = 0; i < len; i++) { byte x = (byte)(b[off + i] ^ 0xA5); p[i] = (byte)((x << 4 & 0xF0) | (x >> 4 & 0x0F)); }
            return Encoding.Unicode.GetString(p);
        }

        // ---------- TYPE_INFO and values of RPC parameters ----------

        public sealed class TypeInfo { public byte Token; public int Len; public SqlType Type; public bool Plp; }

        public TypeInfo ReadTypeInfo()
        {
            var ti = new TypeInfo { Token = U8() };
            switch (ti.Token)
            {
                case 0x26: ti.Len = U8(); ti.Type = ti.Len switch { 1 => new SqlType(K.TinyInt), 2 => new SqlType(K.SmallInt), 4 => SqlType.Int, _ => SqlType.BigInt }; break;
                case 0x68: ti.Len = U8(); ti.Type = SqlType.Bit; break;
                case 0x6D: ti.Len = U8(); ti.Type = ti.Len == 4 ? new SqlType(K.Real) : SqlType.Float; break;
                case 0x6E: ti.Len = U8(); ti.Type = ti.Len == 4 ? new SqlType(K.SmallMoney) : SqlType.Money; break;
                case 0x6F: ti.Len = U8(); ti.Type = ti.Len == 4 ? new SqlType(K.SmallDateTime) : SqlType.DateTime; break;
                case 0x6A: case 0x6C: ti.Len = U8(); { int p = U8(), s = U8(); ti.Type = SqlType.Decimal(p, s); } break;
                case 0x24: ti.Len = U8(); ti.Type = SqlType.Guid; break;
                case 0x28: ti.Type = SqlType.Date; break;
                case 0x29: ti.Type = new SqlType(K.Time, 0, 0, U8()); break;
                case 0x2A: ti.Type = new SqlType(K.DateTime2, 0, 0, U8()); break;
                case 0x2B: ti.Type = new SqlType(K.DateTimeOffset, 0, 0, U8()); break;
                case 0xE7: case 0xEF: case 0xA7: case 0xAF:
                    {
                        ti.Len = U16(); Pos += 5; ti.Plp = ti.Len == 0xFFFF;
                        bool unicode = ti.Token == 0xE7 || ti.Token == 0xEF;
                        var kind = ti.Token switch { 0xE7 => K.NVarChar, 0xEF => K.NChar, 0xA7 => K.VarChar, _ => K.Char };
                        ti.Type = new SqlType(kind, ti.Plp ? -1 : unicode ? ti.Len / 2 : ti.Len);
                        break;
                    }
                case 0xA5: case 0xAD: ti.Len = U16(); ti.Plp = ti.Len == 0xFFFF; ti.Type = new SqlType(ti.Token == 0xA5 ? K.VarBinary : K.Binary, ti.Plp ? -1 : ti.Len); break;
                case 0x23: case 0x63: ti.Len = I32(); Pos += 5; ti.Type = new SqlType(ti.Token == 0x23 ? K.VarChar : K.NVarChar, -1); break;
                case 0x22: ti.Len = I32(); ti.Type = new SqlType(K.VarBinary, -1); break;
                // XML parameters lose their schema information and become nvarchar(max) here,
                // whereas SQL Server keeps them as xml and can check them against the schema
                // collection.
                case 0xF1: { if (U8() != 0) { BVarChar(); BVarChar(); UsVarChar(); } ti.Plp = true; ti.Type = SqlType.NVarChar(-1); break; }
                case 0x30: ti.Len = 1; ti.Type = new SqlType(K.TinyInt); break;
                case 0x34: ti.Len = 2; ti.Type = new SqlType(K.SmallInt); break;
                case 0x38: ti.Len = 4; ti.Type = SqlType.Int; break;
                case 0x7F: ti.Len = 8; ti.Type = SqlType.BigInt; break;
                case 0x32: ti.Len = 1; ti.Type = SqlType.Bit; break;
                case 0x3B: ti.Len = 4; ti.Type = new SqlType(K.Real); break;
                case 0x3E: ti.Len = 8; ti.Type = SqlType.Float; break;
                case 0x3C: ti.Len = 8; ti.Type = SqlType.Money; break;
                case 0x7A: ti.Len = 4; ti.Type = new SqlType(K.SmallMoney); break;
                case 0x3D: ti.Len = 8; ti.Type = SqlType.DateTime; break;
                case 0x3A: ti.Len = 4; ti.Type = new SqlType(K.SmallDateTime); break;
                // Type tokens not listed, such as sql_variant and table-valued parameters, give
                // error 8016 here, while SQL Server accepts them.
                default: throw new TsqlException(8016, 16, $"The SQL Server stand-in does not read parameters of TDS type 0x{ti.Token:X2}.");
            }
            return ti;
        }

        static bool IsFixed(byte token) => token is 0x30 or 0x34 or 0x38 or 0x7F or 0x32 or 0x3B or 0x3E or 0x3C or 0x7A or 0x3D or 0x3A;

        /// <summary>A parameter value as a C# value (null for NULL).</summary>
        public object ReadValue(TypeInfo ti)
        {
            if (ti.Plp) return ReadPlp(ti);
            int len;
            switch (ti.Token)
            {
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                    len = U16();
                    if (len == 0xFFFF) return null;
                    {
                        var raw = Bytes(len);
                        // Non-Unicode text is always decoded as code page 1252 and the collation
                        // skipped in TYPE_INFO is ignored, where SQL Server uses the code page of
                        // the parameter's collation.
                        return ti.Type.IsBinary ? raw : ti.Type.IsUnicode ? Encoding.Unicode.GetString(raw) : Ansi.GetString(raw);
                    }
                case 0x23: case 0x63: case 0x22:
                    len = I32();
                    if (len == -1) return null;
                    var t = Bytes(len);
                    return ti.Token == 0x22 ? t : ti.Token == 0x63 ? Encoding.Unicode.GetString(t) : Ansi.GetString(t);
            }
            len = IsFixed(ti.Token) ? ti.Len : U8();
            if (len == 0) return null;
            var b = Bytes(len);
            switch (ti.Type.Kind)
            {
                case K.TinyInt: return b[0];
                case K.SmallInt: return BitConverter.ToInt16(b, 0);
                case K.Int: return BitConverter.ToInt32(b, 0);
                case K.BigInt: return BitConverter.ToInt64(b, 0);
                case K.Bit: return b[0] != 0;
                case K.Real: return (double)BitConverter.ToSingle(b, 0);
                case K.Float: return BitConverter.ToDouble(b, 0);
                case K.Money: return ((long)BitConverter.ToInt32(b, 0) << 32 | BitConverter.ToUInt32(b, 4)) / 10000m;
                case K.SmallMoney: return BitConverter.ToInt32(b, 0) / 10000m;
                case K.DateTime:
                    return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) * 10 / 3.0));
                case K.SmallDateTime: return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));
                case K.Decimal:
                    {
                        var mag = new BigInteger(b.AsSpan(1), isUnsigned: true);
                        var d = (decimal)mag / (decimal)BigInteger.Pow(10, ti.Type.Scale);
                        return b[0] == 0 ? -d : d;
                    }
                case K.UniqueIdentifier: return new Guid(b);
                case K.Date: return DateTime.MinValue.AddDays(b[0] | b[1] << 8 | b[2] << 16);
                case K.Time: return new DateTime(1900, 1, 1) + TimeOf(b, b.Length, ti.Type.Scale);
                case K.DateTime2:
                    {
                        int n = b.Length - 3;
                        return DateTime.MinValue.AddDays(b[n] | b[n + 1] << 8 | b[n + 2] << 16) + TimeOf(b, n, ti.Type.Scale);
                    }
                case K.DateTimeOffset:
                    {
                        int n = b.Length - 5;
                        var utc = DateTime.MinValue.AddDays(b[n] | b[n + 1] << 8 | b[n + 2] << 16) + TimeOf(b, n, ti.Type.Scale);
                        return utc.AddMinutes(BitConverter.ToInt16(b, n + 3));
                    }
                default: return b;
            }
        }

        static TimeSpan TimeOf(byte[] b, int n, int scale)
        {
            long v = 0;
            for (int i = n - 1; i >= 0; i--) v = v << 8 | b[i];
            for (int i = scale; i < 7; i++) v *= 10;
            return new TimeSpan(v);
        }

        object ReadPlp(TypeInfo ti)
        {
            ulong total = (ulong)I64();
            if (total == 0xFFFFFFFFFFFFFFFF) return null;
            var ms = new System.IO.MemoryStream();
            for (int chunk = I32(); chunk != 0; chunk = I32()) ms.Write(Bytes(chunk));
            var raw = ms.ToArray();
            return ti.Type.IsBinary ? raw : ti.Type.IsUnicode ? Encoding.Unicode.GetString(raw) : Ansi.GetString(raw);
        }
    }
}
