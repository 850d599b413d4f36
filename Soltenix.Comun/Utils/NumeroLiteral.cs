using System;
using System.Globalization;

namespace Soltenix.Comun.Utils
{
    /// <summary>
    /// Convierte un importe a su literal en español, tal como se imprime en la factura
    /// ("SON: MIL DOSCIENTOS TREINTA Y CUATRO 50/100"). Los llamadores anteponen "SON: " y pasan
    /// el resultado a mayúsculas; aquí se devuelve en minúsculas y sin moneda.
    /// </summary>
    public class NumeroLiteral
    {
        private static readonly string[] _unidades =
        {
            "cero", "uno", "dos", "tres", "cuatro", "cinco", "seis", "siete", "ocho", "nueve",
            "diez", "once", "doce", "trece", "catorce", "quince", "dieciséis", "diecisiete", "dieciocho", "diecinueve",
            "veinte", "veintiuno", "veintidós", "veintitrés", "veinticuatro", "veinticinco", "veintiséis", "veintisiete", "veintiocho", "veintinueve"
        };

        private static readonly string[] _decenas =
        {
            "", "", "", "treinta", "cuarenta", "cincuenta", "sesenta", "setenta", "ochenta", "noventa"
        };

        private static readonly string[] _centenas =
        {
            "", "ciento", "doscientos", "trescientos", "cuatrocientos", "quinientos", "seiscientos", "setecientos", "ochocientos", "novecientos"
        };

        /// <summary>
        /// Devuelve el literal de un importe: la parte entera en palabras seguida de los centavos
        /// en la forma "NN/100". Ejemplo: "1234.50" devuelve "mil doscientos treinta y cuatro 50/100".
        /// </summary>
        /// <param name="numero">Importe con punto decimal y sin separador de miles ("1234.50", o la salida de double.ToString()).</param>
        /// <returns>El literal en minúsculas ("menos ..." si es negativo), o cadena vacía si el texto no es un número.</returns>
        public static string ToCardinal(string numero)
        {
            if (string.IsNullOrWhiteSpace(numero))
                return string.Empty;

            string texto = numero.Trim();
            // double.ToString() under a culture with a comma decimal ("1234,5") has no grouping,
            // so a lone comma with no dot can only be the decimal separator.
            if (texto.IndexOf('.') < 0 && texto.IndexOf(',') >= 0 && texto.IndexOf(',') == texto.LastIndexOf(','))
                texto = texto.Replace(',', '.');

            decimal valor;
            if (!decimal.TryParse(texto, NumberStyles.Float, CultureInfo.InvariantCulture, out valor))
                return string.Empty;

            // Cents are rounded half away from zero, so 10.005 prints as "diez 01/100".
            valor = Math.Round(valor, 2, MidpointRounding.AwayFromZero);
            // A negative amount (a voucher worth more than the sale) gets its words with its sign.
            string signo = valor < 0 ? "menos " : string.Empty;
            valor = Math.Abs(valor);
            decimal entero = decimal.Truncate(valor);
            int centavos = (int)((valor - entero) * 100);
            return signo + Convertir((int)entero, false) + " " + centavos.ToString("00", CultureInfo.InvariantCulture) + "/100";
        }

        /// <summary>
        /// Convierte un entero no negativo.
        /// </summary>
        /// <param name="numero">Entero a convertir.</param>
        /// <param name="apocopar">true si le sigue un sustantivo ("un millón", "veintiún mil"): "uno" pasa a "un".</param>
        private static string Convertir(int numero, bool apocopar)
        {
            if (numero >= 1000000)
            {
                // The count of millions is under a million, so "mil millones" comes out of the thousands section.
                int millones = numero / 1000000;
                int resto = numero % 1000000;
                string texto = millones == 1 ? "un millón" : Miles(millones, true) + " millones";
                return resto == 0 ? texto : texto + " " + Miles(resto, apocopar);
            }
            return Miles(numero, apocopar);
        }

        /// <summary>
        /// Convierte un entero de 0 a 999 999.
        /// </summary>
        private static string Miles(int numero, bool apocopar)
        {
            int miles = numero / 1000;
            int resto = numero % 1000;
            if (miles == 0)
                return Centenas(resto, apocopar);

            // One thousand is "mil", never "un mil".
            string texto = miles == 1 ? "mil" : Centenas(miles, true) + " mil";
            return resto == 0 ? texto : texto + " " + Centenas(resto, apocopar);
        }

        /// <summary>
        /// Convierte un entero de 0 a 999.
        /// </summary>
        private static string Centenas(int numero, bool apocopar)
        {
            if (numero == 100)
                return "cien";

            int centena = numero / 100;
            int resto = numero % 100;
            if (centena == 0)
                return Decenas(resto, apocopar);

            return resto == 0 ? _centenas[centena] : _centenas[centena] + " " + Decenas(resto, apocopar);
        }

        /// <summary>
        /// Convierte un entero de 0 a 99.
        /// </summary>
        private static string Decenas(int numero, bool apocopar)
        {
            if (numero < 30)
            {
                if (apocopar && numero == 1)
                    return "un";
                if (apocopar && numero == 21)
                    return "veintiún";
                return _unidades[numero];
            }

            int decena = numero / 10;
            int unidad = numero % 10;
            if (unidad == 0)
                return _decenas[decena];

            return _decenas[decena] + " y " + (apocopar && unidad == 1 ? "un" : _unidades[unidad]);
        }
    }
}
