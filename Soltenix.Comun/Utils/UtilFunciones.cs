using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ZXing;
using ZXing.QrCode;

namespace Soltenix.Comun.Utils
{
    /// <summary>
    /// Helpers shared by the forms and the managers: list and query conversion, amounts as the screens format them
    /// ("##,##0.00": comma grouping, dot decimals), key filters, printers and the invoice QR.
    /// </summary>
    public static partial class UtilFunciones
    {
        #region Campos
        /// <summary>City of the local and of the central server, set once at login.</summary>
        public static string ciudad;
        public static string ciudadCentral;
        #endregion

        #region Listas y consultas
        /// <summary>One column per public property of T, in declaration order and named after it; one row per item.</summary>
        public static DataTable ConvertirListaDataTable<T>(this IEnumerable<T> lista)
        {
            var tabla = new DataTable(typeof(T).Name);
            var propiedades = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                       .Where(p => p.GetIndexParameters().Length == 0).ToArray();
            foreach (var p in propiedades)
                tabla.Columns.Add(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
            foreach (var item in lista)
                tabla.Rows.Add(propiedades.Select(p => p.GetValue(item, null) ?? DBNull.Value).ToArray());
            return tabla;
        }

        /// <summary>Runs the query and copies each element onto a new TDto, member by member of the same name.</summary>
        public static IEnumerable<TDto> TransformarIQueryableADto<TDto>(this IQueryable source)
        {
            var destino = typeof(TDto).GetProperties().Where(p => p.CanWrite).ToArray();
            var lista = new List<TDto>();
            foreach (object elemento in (IEnumerable)source)
            {
                var dto = Activator.CreateInstance<TDto>();
                foreach (var p in destino)
                {
                    var origen = elemento.GetType().GetProperty(p.Name);
                    if (origen == null)
                        continue;
                    object valor = origen.GetValue(elemento, null);
                    Type tipo = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                    if (valor != null && !tipo.IsInstanceOfType(valor))
                        valor = Convert.ChangeType(valor, tipo, CultureInfo.InvariantCulture);
                    p.SetValue(dto, valor, null);
                }
                lista.Add(dto);
            }
            return lista;
        }

        /// <summary>A query that already yields the DTO: runs it as it is.</summary>
        public static IEnumerable<T> TransformarIQueryableADto<T>(this IQueryable<T> source)
        {
            return source.ToList();
        }

        public static DataTable Filtra(DataTable tabla, string filtro, string orden)
        {
            return new DataView(tabla, filtro, orden, DataViewRowState.CurrentRows).ToTable();
        }
        #endregion

        #region Importes
        /// <summary>An amount as the screens show it ("1,234.50"); empty text is 0.</summary>
        public static double StringToTipoDouble(string texto)
        {
            if (string.IsNullOrWhiteSpace(texto))
                return 0;
            return double.Parse(texto, NumberStyles.Number, CultureInfo.InvariantCulture);
        }

        public static decimal StringToTipoDecimal(string texto)
        {
            if (string.IsNullOrWhiteSpace(texto))
                return 0;
            return decimal.Parse(texto, NumberStyles.Number, CultureInfo.InvariantCulture);
        }

        /// <summary>Drops the group separators of a formatted amount, before it is written in words.</summary>
        public static string Sincomas(string texto)
        {
            return texto.Replace(",", "");
        }
        #endregion

        #region Formularios
        /// <summary>Opens the form as an MDI child of the parent.</summary>
        public static void EjecutarForm(Form padre, Form formulario)
        {
            formulario.MdiParent = padre;
            formulario.Show();
            formulario.BringToFront();
        }

        public static bool ValidaEmail(string email)
        {
            return Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        public static void solonumeros(KeyPressEventArgs e)
        {
            e.Handled = !(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar));
        }

        public static void NumeroDecimal(KeyPressEventArgs e)
        {
            e.Handled = !(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar) || e.KeyChar == '.');
        }

        /// <summary>Letters, digits, spaces and control keys (names, complements).</summary>
        public static void SoloLetrasNumeros(KeyPressEventArgs e)
        {
            e.Handled = !(char.IsLetterOrDigit(e.KeyChar) || char.IsControl(e.KeyChar) || e.KeyChar == ' ');
        }
        #endregion

        #region Impresoras y QR
        /// <summary>The installed printer for a logical name, or "" when there is none.</summary>
        public static string ImprimirEnImpresoraX(string alias)
        {
            return BuscarImpresora(alias) ?? "";
        }

        /// <summary>The installed printer for the alias a point of sale names; the alias itself when none matches.</summary>
        public static string RutaImpresoraporAlias(string alias)
        {
            return BuscarImpresora(alias) ?? alias;
        }

        /// <summary>An installed printer named as the alias, or shared under it (\\server\alias).</summary>
        private static string BuscarImpresora(string alias)
        {
            string nombre = (alias ?? "").Trim();
            return PrinterSettings.InstalledPrinters.Cast<string>()
                   .FirstOrDefault(p => string.Equals(p, nombre, StringComparison.OrdinalIgnoreCase)
                                     || p.EndsWith("\\" + nombre, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Writes the text as a QR image, codigoqr.jpg in the folder: pMargen modules of margin, pTamano * 10 pixels wide.</summary>
        public static void generaQR(string texto, int pMargen, int pTamano, string carpeta)
        {
            var escritor = new BarcodeWriter
            {
                Format = BarcodeFormat.QR_CODE,
                Options = new QrCodeEncodingOptions { Margin = pMargen, Width = pTamano * 10, Height = pTamano * 10, CharacterSet = "UTF-8" }
            };
            Directory.CreateDirectory(carpeta);
            using (var imagen = escritor.Write(texto))
                imagen.Save(carpeta + "codigoqr.jpg", ImageFormat.Jpeg);
        }
        #endregion
    }
}
