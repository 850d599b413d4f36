/*
 * Checks the shared helpers against fixed inputs and expected outputs, with no database involved.
 * The helpers covered are amounts written in words with the cents as a fraction over 100, the
 * control code on one fixed set of invoice data, deterministic reversible encryption next to an
 * MD5 digest, list-to-DataTable conversion and the parsing of grouped amount strings.
 */
using System;
using System.Collections.Generic;
using Soltenix.Comun.ImpuestosInternos;
using Soltenix.Comun.Utils;
using Xunit;

namespace Soltenix.Tests
{
    /// <summary>Soltenix.Comun's helpers, called as the invoices, settings and screens call them.</summary>
    public class ComunTests
    {
        /// <summary>
        /// The cases follow Spanish agreement rules: 21 alone is "veintiuno" but shortens to
        /// "veintiún" before "mil", one million is the singular "un millón", and any cents are
        /// written as digits over 100 after the words.
        /// </summary>
        [Theory]
        [InlineData("1", "uno 00/100")]
        [InlineData("16", "dieciséis 00/100")]
        [InlineData("21", "veintiuno 00/100")]
        [InlineData("100", "cien 00/100")]
        [InlineData("101", "ciento uno 00/100")]
        [InlineData("1234.50", "mil doscientos treinta y cuatro 50/100")]
        [InlineData("21000", "veintiún mil 00/100")]
        [InlineData("1000000", "un millón 00/100")]
        [InlineData("2500000.25", "dos millones quinientos mil 25/100")]
        public void ToCardinal_EscribeElImporteDeLaFactura(string importe, string literal)
        {
            Assert.Equal(literal, NumeroLiteral.ToCardinal(importe));
        }

        [Fact]
        public void Codigo_Control_EjemploDeLaEspecificacion()
        {
            // The key is passed through unchanged to each call, so all three codes are built from
            // the same key.
            const string llave = "9rCB7Sv4X29d)5k7N%3ab89p-3(5[A";
            // Authorization, invoice number, second identifier, date and key stay the same across
            // the three calls, so only the amount can move the result, which comes as five hex
            // pairs joined by hyphens.
            Assert.Equal("6A-DC-53-05-14", CodigoControl.Codigo_Control("29040011007", 1503, "4189179011", "20070702", 2500m, llave));
            // The amount is rounded half up before it enters the code.
            Assert.Equal("6A-DC-53-05-14", CodigoControl.Codigo_Control("29040011007", 1503, "4189179011", "20070702", 2499.5m, llave));
            // Rounding 2501 leaves it at 2501, so the code must change; this shows the amount
            // really enters the code after rounding.
            Assert.NotEqual("6A-DC-53-05-14", CodigoControl.Codigo_Control("29040011007", 1503, "4189179011", "20070702", 2501m, llave));
        }

        [Fact]
        public void Seguridad_CifraDeterministaYDescifra()
        {
            string cifrado = Seguridad.Encrypt("sa-Clave1");
            Assert.NotEqual("sa-Clave1", cifrado);
            // Login.Pass is compared encrypted, so the same text must always give the same result.
            Assert.Equal(cifrado, Seguridad.Encrypt("sa-Clave1"));
            Assert.Equal("sa-Clave1", Seguridad.Decrypt(cifrado));
            // GetMD5 is a separate one-way digest and comes back as 32 lowercase hex characters,
            // not in the Encrypt format.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Seguridad.GetMD5("abc"));
        }

        class Fila
        {
            public string CodCliente { get; set; }
            public decimal? Saldo { get; set; }
            public bool Activo { get; set; }
        }

        [Fact]
        public void ConvertirListaDataTable_UnaColumnaPorPropiedadYUnaFilaPorElemento()
        {
            // The second element leaves Saldo null and Activo false, which supplies the null case
            // for the nullable column.
            var tabla = new List<Fila> { new Fila { CodCliente = "C1", Saldo = 10.5m, Activo = true }, new Fila { CodCliente = "C2" } }.ConvertirListaDataTable();

            Assert.Equal(new[] { "CodCliente", "Saldo", "Activo" }, new[] { tabla.Columns[0].ColumnName, tabla.Columns[1].ColumnName, tabla.Columns[2].ColumnName });
            // The column takes the underlying decimal rather than decimal?, because a DataColumn
            // cannot hold a Nullable type; a null value therefore turns into DBNull in its row.
            Assert.Equal(typeof(decimal), tabla.Columns["Saldo"].DataType);
            Assert.Equal(2, tabla.Rows.Count);
            Assert.Equal(10.5m, tabla.Rows[0]["Saldo"]);
            Assert.Equal(DBNull.Value, tabla.Rows[1]["Saldo"]);
        }

        [Fact]
        public void StringToTipoDouble_LeeImportesAgrupadosYVacios()
        {
            Assert.Equal(1234.5, UtilFunciones.StringToTipoDouble("1,234.50"));
            // An empty string reads as 0 rather than throwing.
            Assert.Equal(0, UtilFunciones.StringToTipoDouble(""));
            Assert.Equal(1234.5m, UtilFunciones.StringToTipoDecimal("1,234.50"));
            // Before an amount is written in words its grouping goes.
            Assert.Equal("1234.50", UtilFunciones.Sincomas("1,234.50"));
        }
    }
}
