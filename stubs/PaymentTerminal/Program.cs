// A device stand-in for the card-payment terminal that ServicePOSShared (_POSLibrary._LibraryPOS) drives over a
// serial port. There is no terminal and no bank: this program opens one end of a pseudo-terminal pair made with socat
// and answers the frames the library writes on the other end.
//   Frame: STX, length (2 bytes, BCD: the bytes from the transport header to the last field), transport header
//   "6000000000", presentation header (7 ASCII characters, the transaction), fields (0x1C, ID as 2 ASCII digits,
//   data length as 2 binary bytes, ASCII data), ETX, LRC (XOR of every byte after STX through ETX).
//   Every frame gets ACK (0x06), or NACK (0x15) when its ETX or LRC is wrong. A payment ("1000002": fields 40 amount,
//   42 cash register, 48, 53 transaction number, 88 card type) is then approved with a reply-host frame ("1000  3"):
//   48 response "00", 01 approval code (six digits derived from the amount and transaction number), 40 amount,
//   42 cash register and 53 transaction number echoed. A close request ("1001000") gets a reply-close frame
//   ("1001  0", field 90: payments approved since start). Other frames only get the ACK. A NACK from the cash
//   register resends the last reply.
// Start:
//   socat -d -d pty,raw,echo=0,link=/tmp/pos-terminal pty,raw,echo=0,link=/tmp/pos-caja &
//   dotnet run --project stubs/PaymentTerminal -- /tmp/pos-terminal
// and open /tmp/pos-caja with _LibraryPOS._OpenPort_POS.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace PaymentTerminalStandIn
{
    public static class Program
    {
        const byte STX = 0x02, ETX = 0x03, ACK = 0x06, NACK = 0x15, Separador = 0x1C;

        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: PaymentTerminal <pseudo-terminal>   (one end of a socat pty pair)");
                return 2;
            }
            using var puerto = new FileStream(args[0], FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            Console.WriteLine("listening on " + args[0]);
            byte[] ultimaRespuesta = null;
            int aprobados = 0, b;
            while ((b = puerto.ReadByte()) >= 0)
            {
                if (b == ACK || b == NACK)
                {
                    Console.WriteLine(b == ACK ? "<- ACK" : "<- NACK");
                    if (b == NACK && ultimaRespuesta != null)
                        Enviar(puerto, ultimaRespuesta);
                    continue;
                }
                if (b != STX)
                {
                    Console.WriteLine($"<- byte {b:X2} outside a frame, ignored");
                    continue;
                }
                byte[] longitud = Leer(puerto, 2);
                string bcd = Convert.ToHexString(longitud);
                byte[] cuerpo = bcd.All(char.IsDigit) ? Leer(puerto, int.Parse(bcd)) : Array.Empty<byte>();
                byte[] cola = bcd.All(char.IsDigit) ? Leer(puerto, 2) : new byte[] { 0, 0 };
                Console.WriteLine("<- " + Convert.ToHexString(new[] { STX }.Concat(longitud).Concat(cuerpo).Concat(cola).ToArray()));
                if (cola[0] != ETX || Lrc(longitud.Concat(cuerpo).Append(ETX)) != cola[1])
                {
                    Enviar(puerto, new[] { NACK });
                    continue;
                }
                Enviar(puerto, new[] { ACK });
                if (cuerpo.Length < 17)
                    continue;
                var campos = Campos(cuerpo);
                switch (Encoding.ASCII.GetString(cuerpo, 10, 7))
                {
                    case "1000002":
                        string monto = campos.GetValueOrDefault("40", ""), transaccion = campos.GetValueOrDefault("53", "");
                        ultimaRespuesta = Trama("1000  3", ("48", "00"), ("01", Aprobacion(monto, transaccion)), ("40", monto),
                            ("42", campos.GetValueOrDefault("42", "")), ("53", transaccion));
                        aprobados++;
                        Enviar(puerto, ultimaRespuesta);
                        break;
                    case "1001000":
                        ultimaRespuesta = Trama("1001  0", ("48", "00"), ("90", aprobados.ToString("D12")));
                        Enviar(puerto, ultimaRespuesta);
                        break;
                }
            }
            return 0;
        }

        /// <summary>Six digits from the amount and the transaction number: the same request always gets the same code.</summary>
        static string Aprobacion(string monto, string transaccion)
        {
            int h = 7;
            foreach (char c in monto + transaccion)
                h = (h * 31 + c) % 1000000;
            return h.ToString("D6");
        }

        static Dictionary<string, string> Campos(byte[] cuerpo)
        {
            var campos = new Dictionary<string, string>();
            for (int i = 17; i + 4 <= cuerpo.Length;)
            {
                if (cuerpo[i] == Separador) { i++; continue; }
                int largo = Math.Min(cuerpo[i + 2] * 256 + cuerpo[i + 3], cuerpo.Length - i - 4);
                campos[Encoding.ASCII.GetString(cuerpo, i, 2)] = Encoding.ASCII.GetString(cuerpo, i + 4, largo);
                i += 4 + largo;
            }
            return campos;
        }

        static byte[] Trama(string presentacion, params (string id, string dato)[] campos)
        {
            var cuerpo = new List<byte>(Encoding.ASCII.GetBytes("6000000000" + presentacion));
            foreach (var (id, dato) in campos)
            {
                cuerpo.Add(Separador);
                cuerpo.AddRange(Encoding.ASCII.GetBytes(id));
                cuerpo.Add((byte)(dato.Length >> 8));
                cuerpo.Add((byte)dato.Length);
                cuerpo.AddRange(Encoding.ASCII.GetBytes(dato));
            }
            var trasStx = Convert.FromHexString(cuerpo.Count.ToString("0000")).Concat(cuerpo).Append(ETX).ToList();
            return new[] { STX }.Concat(trasStx).Append(Lrc(trasStx)).ToArray();
        }

        static byte Lrc(IEnumerable<byte> bytes) => bytes.Aggregate((byte)0, (x, y) => (byte)(x ^ y));

        static byte[] Leer(Stream puerto, int n)
        {
            var datos = new byte[n];
            puerto.ReadExactly(datos);
            return datos;
        }

        static void Enviar(Stream puerto, byte[] datos)
        {
            puerto.Write(datos);
            puerto.Flush();
            Console.WriteLine("-> " + Convert.ToHexString(datos));
        }
    }
}
