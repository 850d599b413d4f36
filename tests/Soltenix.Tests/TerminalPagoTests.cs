using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using _POSLibrary;
using Xunit;

namespace Soltenix.Tests
{
    /// <summary>A payment through _LibraryPOS to the terminal stand-in (stubs/PaymentTerminal) on a socat pseudo-terminal pair.</summary>
    public class TerminalPagoTests
    {
        // Mono's SerialPort always sets DTR through ioctl(TIOCMGET), which a pseudo-terminal refuses (ENOTTY), so
        // _OpenPort_POS returns false there. Mapping that one native call to libc's isatty lets the port open; it must
        // happen before the process first opens a SerialPort.
        [DllImport("__Internal")]
        static extern void mono_dllmap_insert(IntPtr assembly, string dll, string func, string tdll, string tfunc);

        [Fact]
        public void Pago_EsAprobadoConSuMonto_YUnaTramaDanadaRecibeNack()
        {
            // Looks for socat in each directory on PATH.
            string socat = Environment.GetEnvironmentVariable("PATH").Split(':').Select(d => Path.Combine(d, "socat")).FirstOrDefault(File.Exists);
            Assert.True(socat != null, "socat is not installed (apt-get install -y socat): the terminal stand-in needs its pseudo-terminal pair");
            var compilar = Iniciar("dotnet", $"build \"{Path.Combine(ServidorSql.Raiz, "stubs", "PaymentTerminal", "PaymentTerminal.csproj")}\" -c Release");
            // The output is read to the end before WaitForExit, so a full pipe cannot stall the
            // build.
            string salida = compilar.StandardOutput.ReadToEnd();
            compilar.WaitForExit();
            Assert.True(compilar.ExitCode == 0, "the terminal stand-in did not build:\n" + salida);

            string nombre = Path.Combine(Path.GetTempPath(), "pos-" + Guid.NewGuid().ToString("N"));
            Process par = null, terminal = null;
            try
            {
                par = Iniciar(socat, $"-d -d pty,raw,echo=0,link={nombre}-terminal pty,raw,echo=0,link={nombre}-caja");
                // Waits up to 100 × 50 ms = 5 s for socat to create both links.
                for (int i = 0; i < 100 && !(File.Exists(nombre + "-terminal") && File.Exists(nombre + "-caja")); i++)
                    Thread.Sleep(50);
                string dll = Path.Combine(ServidorSql.Raiz, "stubs", "PaymentTerminal", "bin", "Release", "net10.0", "PaymentTerminal.dll");
                terminal = Iniciar("dotnet", $"\"{dll}\" {nombre}-terminal");
                string linea;
                while ((linea = terminal.StandardOutput.ReadLine()) != null && !linea.StartsWith("listening")) { }
                if (linea == null)
                    throw new InvalidOperationException("the terminal stand-in did not start: " + terminal.StandardError.ReadToEnd());

                mono_dllmap_insert(IntPtr.Zero, "MonoPosixHelper", "set_signal", "libc.so.6", "isatty");
                // The first mapping redirects only set_signal. This one sends the library's other
                // functions to libMonoPosixHelper.so.
                mono_dllmap_insert(IntPtr.Zero, "MonoPosixHelper", null, "libMonoPosixHelper.so", null);
                var pos = new _LibraryPOS();
                Assert.True(pos._OpenPort_POS(nombre + "-caja"));
                pos.PortUSB.ReadTimeout = 5000;

                // Sends the sale request for 1500 and keeps the frame, which is resent later. The
                // terminal must answer with ACK (0x06) first.
                string trama = pos._DataToPOS(7, 1500, "T0001", 2);
                Assert.Equal(0x06, pos.PortUSB.ReadByte());
                var respuesta = new byte[512];
                int n = 0;
                // Reads at least 3 bytes so the length is present. Bytes 1–2, turned into text by
                // _ByteArrayToString, give the length, and the whole response is 5 bytes longer:
                // if they read 57, reading stops at 62 bytes.
                while (n < 3 || n < 5 + int.Parse(pos._ByteArrayToString(respuesta.Skip(1).Take(2).ToArray())))
                    n += pos.PortUSB.Read(respuesta, n, respuesta.Length - n);
                // The response is acknowledged before it is parsed.
                pos._ACKtoPOS();
                pos.LoadedLRC_Variable(pos._ByteArrayToString(respuesta.Take(n).ToArray()));

                Assert.Equal(pos.SeparateLRC(), pos._CalculateLRC());
                Assert.Equal("1000  3", Encoding.ASCII.GetString(pos.BufferPresHeader));
                // BufferFieldData follows this field order, so index 2 is field 40 and index 4 is
                // field 53. Index 3, field 42, is not checked.
                Assert.Equal(new[] { 48, 1, 40, 42, 53 }, pos.UnpackingFieldName.ToArray());
                Assert.Equal("00", pos._DPackageData_POS(pos.BufferFieldData[0], 48));
                Assert.Matches("^[0-9]{6}$", pos._DPackageData_POS(pos.BufferFieldData[1], 1));
                // 1500 comes back as a 12-digit, zero-padded amount.
                Assert.Equal("000000001500", pos._DPackageData_POS(pos.BufferFieldData[2], 40));
                // T0001 is padded to 10 characters.
                Assert.Equal("T0001     ", pos._DPackageData_POS(pos.BufferFieldData[4], 53));

                // The same frame with one amount digit changed but the old LRC.
                byte[] danada = pos.StringToByteArray(trama);
                // Flips the low bit of byte 33 without recomputing the LRC, so the terminal must
                // answer NACK (0x15).
                danada[33] ^= 0x01;
                pos.PortUSB.Write(danada, 0, danada.Length);
                Assert.Equal(0x15, pos.PortUSB.ReadByte());
                Assert.True(pos._ClosePort_POS());
            }
            catch (Exception e)
            {
                Parar(terminal);
                throw new Exception(e.Message + "\nThe terminal stand-in's output:\n" + terminal?.StandardOutput.ReadToEnd(), e);
            }
            finally
            {
                // Called again after catch as well, which Parar allows because it skips processes
                // that have already exited.
                Parar(terminal);
                Parar(par);
                File.Delete(nombre + "-terminal");
                File.Delete(nombre + "-caja");
            }
        }

        static void Parar(Process proceso)
        {
            // Null and already-exited processes are skipped.
            if (proceso != null && !proceso.HasExited)
            {
                proceso.Kill();
                proceso.WaitForExit();
            }
        }

        static Process Iniciar(string programa, string argumentos)
        {
            // Output and error are redirected so the callers can wait for the ready line and
            // include the output in failure messages.
            return Process.Start(new ProcessStartInfo(programa, argumentos) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
        }
    }
}
