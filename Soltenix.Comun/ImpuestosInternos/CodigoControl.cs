using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Soltenix.Comun.ImpuestosInternos
{
    /// <summary>
    /// Código de control de la factura según la especificación versión 7 del Servicio de
    /// Impuestos Nacionales (SIN): dígitos Verhoeff, AllegedRC4 y Base64 propio del SIN.
    /// </summary>
    public static class CodigoControl
    {
        /// <summary>
        /// Tabla de multiplicación del algoritmo Verhoeff (grupo diédrico D5).
        /// </summary>
        private static readonly int[,] MatrizK =
        {
            { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 },
            { 1, 2, 3, 4, 0, 6, 7, 8, 9, 5 },
            { 2, 3, 4, 0, 1, 7, 8, 9, 5, 6 },
            { 3, 4, 0, 1, 2, 8, 9, 5, 6, 7 },
            { 4, 0, 1, 2, 3, 9, 5, 6, 7, 8 },
            { 5, 9, 8, 7, 6, 0, 4, 3, 2, 1 },
            { 6, 5, 9, 8, 7, 1, 0, 4, 3, 2 },
            { 7, 6, 5, 9, 8, 2, 1, 0, 4, 3 },
            { 8, 7, 6, 5, 9, 3, 2, 1, 0, 4 },
            { 9, 8, 7, 6, 5, 4, 3, 2, 1, 0 }
        };

        /// <summary>
        /// Tabla de permutaciones del algoritmo Verhoeff.
        /// </summary>
        private static readonly int[,] MatrizP =
        {
            { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 },
            { 1, 5, 7, 6, 2, 8, 3, 0, 9, 4 },
            { 5, 8, 0, 3, 7, 9, 6, 1, 4, 2 },
            { 8, 9, 1, 6, 0, 4, 3, 5, 2, 7 },
            { 9, 4, 5, 3, 1, 2, 6, 8, 7, 0 },
            { 4, 2, 8, 6, 5, 7, 3, 9, 0, 1 },
            { 2, 7, 9, 3, 8, 0, 6, 4, 1, 5 },
            { 7, 0, 4, 6, 9, 1, 3, 2, 5, 8 }
        };

        /// <summary>
        /// Inversos del grupo D5, para el algoritmo Verhoeff.
        /// </summary>
        private static readonly int[] VectorInvertir = { 0, 4, 3, 2, 1, 5, 6, 7, 8, 9 };

        /// <summary>
        /// Alfabeto del Base64 del SIN; no es el del Base64 estándar (RFC 4648).
        /// </summary>
        private const string _diccionarioBase64 = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz+/";

        /// <summary>
        /// Genera el código de control de una factura, por ejemplo "6A-DC-53-05-14".
        /// </summary>
        /// <param name="numAutorizacion">Número de autorización de la dosificación.</param>
        /// <param name="numFactura">Número de la factura.</param>
        /// <param name="nit">NIT o CI del comprador ("0" si no tiene).</param>
        /// <param name="fecha">Fecha de la transacción: "yyyyMMdd" o la fecha corta de la cultura actual (ToShortDateString).</param>
        /// <param name="monto">Monto total; se redondea a entero (0,5 hacia arriba).</param>
        /// <param name="llave">Llave de dosificación.</param>
        /// <returns>El código de control en hexadecimal, en pares separados por guiones.</returns>
        public static string Codigo_Control(string numAutorizacion, int numFactura, string nit, string fecha, decimal monto, string llave)
        {
            string autorizacion = numAutorizacion.Trim();
            string factura = numFactura.ToString(CultureInfo.InvariantCulture);
            string nitCliente = string.IsNullOrWhiteSpace(nit) ? "0" : nit.Trim();
            string fechaTransaccion = NormalizarFecha(fecha);
            string montoTransaccion = Math.Round(monto, 0, MidpointRounding.AwayFromZero).ToString("0", CultureInfo.InvariantCulture);

            // Paso 1: dos dígitos Verhoeff a cada dato, suma de los cuatro y cinco dígitos
            // Verhoeff de la suma.
            factura = AgregarVerhoeff(factura, 2);
            nitCliente = AgregarVerhoeff(nitCliente, 2);
            fechaTransaccion = AgregarVerhoeff(fechaTransaccion, 2);
            montoTransaccion = AgregarVerhoeff(montoTransaccion, 2);
            string suma = Sumar(Sumar(factura, nitCliente), Sumar(fechaTransaccion, montoTransaccion));
            string cincoDigitos = AgregarVerhoeff(suma, 5).Substring(suma.Length);

            // Paso 2: cada dígito más uno es la longitud de la cadena que se toma, en orden, de la
            // llave y se concatena al dato correspondiente.
            string[] datos = { autorizacion, factura, nitCliente, fechaTransaccion, montoTransaccion };
            int[] longitudes = new int[5];
            int posicion = 0;
            StringBuilder cadena = new StringBuilder();
            for (int i = 0; i < 5; i++)
            {
                longitudes[i] = (cincoDigitos[i] - '0') + 1;
                cadena.Append(datos[i]).Append(llave, posicion, longitudes[i]);
                posicion += longitudes[i];
            }
            string llaveCifrado = llave + cincoDigitos;
            string cifrado = RC4(cadena.ToString(), llaveCifrado, false);

            // Paso 3: suma total de los códigos ASCII y cinco sumas parciales, la k-ésima sobre
            // las posiciones k, k+5, k+10, ...
            long sumaTotal = 0;
            long[] sumasParciales = new long[5];
            for (int i = 0; i < cifrado.Length; i++)
            {
                sumaTotal += cifrado[i];
                sumasParciales[i % 5] += cifrado[i];
            }

            // Paso 4: suma de (total * parcial / longitud), cada cociente truncado, en Base64.
            long totalBase = 0;
            for (int i = 0; i < 5; i++)
                totalBase += sumaTotal * sumasParciales[i] / longitudes[i];
            string mensaje = Base64(totalBase);

            // Paso 5: AllegedRC4 del mensaje con la misma llave, en pares hexadecimales con guiones.
            return RC4(mensaje, llaveCifrado, true);
        }

        /// <summary>
        /// Lleva la fecha a "yyyyMMdd"; la fecha corta (ToShortDateString) sigue la cultura actual.
        /// </summary>
        private static string NormalizarFecha(string fecha)
        {
            string texto = fecha.Trim();
            if (texto.Length == 8 && texto.All(char.IsDigit))
                return texto;
            return DateTime.Parse(texto, CultureInfo.CurrentCulture).ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Agrega a la cadena numérica tantos dígitos Verhoeff como se pidan, cada uno calculado
        /// sobre la cadena con los anteriores ya agregados.
        /// </summary>
        private static string AgregarVerhoeff(string numero, int cantidad)
        {
            for (int i = 0; i < cantidad; i++)
                numero += Verhoeff(numero);
            return numero;
        }

        /// <summary>
        /// Dígito verificador Verhoeff de una cadena numérica.
        /// </summary>
        private static string Verhoeff(string numero)
        {
            int control = 0;
            string invertido = Reverse_str(numero);
            for (int i = 0; i < invertido.Length; i++)
                control = MatrizK[control, MatrizP[(i + 1) % 8, invertido[i] - '0']];
            return VectorInvertir[control].ToString(CultureInfo.InvariantCulture);
        }

        private static string Reverse_str(string texto)
        {
            char[] caracteres = texto.ToCharArray();
            Array.Reverse(caracteres);
            return new string(caracteres);
        }

        /// <summary>
        /// Suma dos cadenas de dígitos de cualquier longitud (el NIT puede ser largo).
        /// </summary>
        private static string Sumar(string a, string b)
        {
            StringBuilder resultado = new StringBuilder();
            int acarreo = 0;
            for (int i = a.Length - 1, j = b.Length - 1; i >= 0 || j >= 0 || acarreo > 0; i--, j--)
            {
                int digito = acarreo + (i >= 0 ? a[i] - '0' : 0) + (j >= 0 ? b[j] - '0' : 0);
                resultado.Insert(0, (char)('0' + digito % 10));
                acarreo = digito / 10;
            }
            string texto = resultado.ToString().TrimStart('0');
            return texto.Length == 0 ? "0" : texto;
        }

        /// <summary>
        /// Base64 del SIN: el número escrito en base 64 con el alfabeto propio, sin relleno.
        /// </summary>
        private static string Base64(long numero)
        {
            StringBuilder palabra = new StringBuilder();
            do
            {
                palabra.Insert(0, _diccionarioBase64[(int)(numero % 64)]);
                numero /= 64;
            }
            while (numero > 0);
            return palabra.ToString();
        }

        /// <summary>
        /// AllegedRC4 del SIN: RC4 sobre los códigos de los caracteres, con la salida en
        /// hexadecimal en mayúsculas (dos dígitos por byte), opcionalmente separada por guiones.
        /// </summary>
        private static string RC4(string mensaje, string llave, bool conGuiones)
        {
            int[] estado = new int[256];
            for (int i = 0; i < 256; i++)
                estado[i] = i;

            int j = 0;
            for (int i = 0; i < 256; i++)
            {
                j = (j + estado[i] + llave[i % llave.Length]) % 256;
                Intercambiar(estado, i, j);
            }

            StringBuilder cifrado = new StringBuilder();
            int x = 0;
            int y = 0;
            for (int i = 0; i < mensaje.Length; i++)
            {
                x = (x + 1) % 256;
                y = (estado[x] + y) % 256;
                Intercambiar(estado, x, y);
                int valor = (mensaje[i] ^ estado[(estado[x] + estado[y]) % 256]) & 0xFF;
                if (conGuiones && i > 0)
                    cifrado.Append('-');
                cifrado.Append(valor.ToString("X2", CultureInfo.InvariantCulture));
            }
            return cifrado.ToString();
        }

        private static void Intercambiar(int[] estado, int i, int j)
        {
            int temporal = estado[i];
            estado[i] = estado[j];
            estado[j] = temporal;
        }
    }
}
