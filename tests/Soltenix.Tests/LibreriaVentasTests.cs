/*
 * Drives the sale-side managers end to end against the database. Each test first inserts its own
 * rows, either with raw SQL or through the Factura, Cajero, ClienteCxC and ClienteDelivery
 * helpers. It then builds a manager, calls it, and checks both the returned objects and the tables
 * read back with SQL. The xUnit collection "Sql" keeps these tests from running in parallel with
 * the others in that collection. Names such as "CAJERO PRUEBA UNO", "1/4 POLLO" and "GASEOSA
 * 500ML" are not inserted here, so the tests expect the database to already hold user 0002 and
 * products 101001 and 102001. Tuples let one Assert.Equal check several fields at once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Xunit;

using static Soltenix.Tests.Consultas;

namespace Soltenix.Tests
{
    /// <summary>
    /// Soltenix.Gestor's sale-side jobs that no screen reaches (invoice annulment and
    /// reprint, cashiers and advances, payment-type adjustments, sales and balances reports, voucher lots and
    /// reports, SFE contingency, delivery companies, payment methods, delivery addresses and complaints,
    /// dosages, discounts), called as a program would (new XxxManager() on ConexionBDCOI's settings) on rows
    /// each test inserts: codes starting with 77, dates in 2035.
    /// </summary>
    [Collection("Sql")]
    public class LibreriaVentasTests
    {
        #region Ayudas
        /// <summary>A cash invoice of one line (Efectivo = Cobrado = Anotado = monto) at 10:00, in Factur or FacturTemp.</summary>
        static void Factura(string tabla, int id, int factura, string autorizacion, string fecha, int nro, decimal monto, string suc = "01", string producto = "101001", int cantidad = 1)
        {
            // Sends a header row and one detail row in a single batch. The detail table follows
            // the header table: "Factur" gets FacturDetalle, and any other name gets
            // FacturDetalleTemp. CodControl is "AB-" plus the number, so invoice 7701 gets
            // AB-7701. Nit is the number as text and Nombre is "ZZ CLIENTE " plus the number,
            // which the search tests filter on. The detail line holds the whole amount, so the
            // unit price is monto / cantidad: 25 over 2 gives 12.5 in the reprint test. Estado
            // starts as 'V', and tests that need annulled invoices update it to 'A' afterwards.
            Sql($"INSERT INTO SOLTENIX.{tabla} (CodSucursal, IdFactur, NumAutorizacion, Factura, Comanda, Fecha, CodControl, Anotado, Descuento, Cobrado, Vale, FechaHoraRegistro, Estado, NroHabilitacionCajero, Moneda, CuentasXCobrar, Vales, Tarjeta, Cambio, Efectivo, CodUsuario, Nit, Nombre, CodPuntoDeVenta) " +
                $"VALUES ('{suc}', {id}, '{autorizacion}', {factura}, 7, '{fecha}', 'AB-{factura}', {monto}, 0, {monto}, 0, '{fecha} 10:00', 'V', {nro}, 0, 0, 0, 0, 0, {monto}, '0002', '{factura}', 'ZZ CLIENTE {factura}', '01');" +
                $"INSERT INTO SOLTENIX.{(tabla == "Factur" ? "FacturDetalle" : "FacturDetalleTemp")} (CodSucursal, IdFactur, CodProducto, Cantidad, Anotado, Descuento, Cobrado) VALUES ('{suc}', {id}, '{producto}', {cantidad}, {monto}, 0, {monto})");
        }

        /// <summary>
        /// Activo and Cerrado are always opposite, so a closed session has Activo 0 and Cerrado 1.
        /// The session always belongs to user 0002 in branch 01, with MontoInicio 100 and Terminal
        /// 'T1', which ObtenerDatosDeCajero is later expected to return.
        /// </summary>
        static void Cajero(int nro, string fechaHora, bool cerrado) =>
            Sql("INSERT INTO SOLTENIX.Cajeros (CodSucursal, NroHabilitacionCajero, CodUsuarioCajero, Activo, FechaHora, MontoInicio, Cerrado, DeclaradoBs, DeclaradoUs, Turno, CodPuntoDeVenta, CierreTurno, CotizCompra, Diferencia, Terminal) " +
                $"VALUES ('01', {nro}, '0002', {(cerrado ? 0 : 1)}, '{fechaHora}', 100, {(cerrado ? 1 : 0)}, 0, 0, 1, '01', 0, 6.86, 0, 'T1')");

        /// <summary>
        /// Credito and Saldo are stored separately, and the saldos test expects Consumo = Credito −
        /// Saldo (300 − 100 = 200). CodSap is "C" plus the code (C7751), which the CxC sales report
        /// returns as Codigo. RazonSocial is the name plus " SRL", which the
        /// vouchers-without-invoice help returns. The full name reads as nombre + " PRUEBA CXC".
        /// </summary>
        static void ClienteCxC(string cod, string nombre, decimal credito, decimal saldo) =>
            Sql("INSERT INTO SOLTENIX.ClientesCuentasPorCobrar (CodCliente, Nombres, Paterno, Materno, Credito, Saldo, RazonSocial, Estado, FechaCreacion, FechaInicio, CodSap) " +
                $"VALUES ('{cod}', '{nombre}', 'PRUEBA', 'CXC', {credito}, {saldo}, '{nombre} SRL', 1, '20350101', '20350101', 'C{cod}')");
        #endregion

        #region Anulacion y reimpresion de facturas
        [Fact]
        public void AnulacionFactura_BuscaLaFacturaYValidaLaManual()
        {
            // One closed invoice of amount 50 with a two-unit line, under authorization
            // 290401100063.
            Factura("Factur", 770101, 7701, "290401100063", "20350110", 770101, 50, cantidad: 2);
            // The Sfe_Facturas row gives the invoice a Cuf, which ObtenerDatosFactura is expected
            // to join in.
            Sql("INSERT INTO SOLTENIX.Sfe_Facturas (ExternalId, KrakenId, CodSucursal, IdFactur, Cuf, InvoiceNumber, TipoMetodoPago, FechaRegistro) VALUES ('01-7701', 7701, '01', 770101, 'CUF7701', 7701, 1, '20350110')");
            var manager = new AnulacionFacturaManager();
            var fecha = new DateTime(2035, 1, 10);

            // The lookup by authorization, invoice number and branch yields one row per detail
            // line, carrying IdFactur, product, quantity and the SFE Cuf.
            var porAutorizacion = manager.ObtenerDatosFactura("290401100063", 7701, "01").Single();
            Assert.Equal((770101, "101001", 2m, "CUF7701"), (porAutorizacion.IdFactur, porAutorizacion.CodProducto, porAutorizacion.Cantidad, porAutorizacion.Cuf));
            // The authorization is passed with surrounding spaces and still matches, so the test
            // expects ObtenerDatosTurnoAnterior to ignore that padding.
            Assert.Equal("AB-7701", manager.ObtenerDatosTurnoAnterior(" 290401100063 ", 7701, "01").Single().CodControl);
            Assert.Equal(770101, manager.ObtenerDatosFacturaSfe(fecha, 7701, "01").Single().IdFactur);
            Assert.Equal(770101, manager.ObtenerDatosFacturaSfeCentral(fecha, 7701, "01").Single().IdFactur);
            // The same SFE lookup one day later finds nothing, so the date must match the
            // invoice's own day.
            Assert.Empty(manager.ObtenerDatosFacturaSfe(fecha.AddDays(1), 7701, "01"));

            // The manual dosage 290401100064 runs from 1 to 500.
            var valida = manager.ValidarFacturaManual(77, "290401100064");
            // The expected ValidarFacturaManual codes are 0 with Data = the number as text for a
            // free number inside the dosage range (77), and 2 for a number outside 1..500 (7701).
            // They are 1 for an authorization this test never inserts.
            Assert.Equal((0, "77"), (valida.Success, valida.Data));
            Assert.Equal(2, manager.ValidarFacturaManual(7701, "290401100064").Success);
            Assert.Equal(1, manager.ValidarFacturaManual(77, "7700000000").Success);
            var manual = new FacturaManualManager();
            // ValidaFactura is true while number 77 is unused under the manual authorization. Once
            // a FacturTemp row takes that number, it turns false.
            Assert.True(manual.ValidaFactura("290401100064", 77, "01"));
            Factura("FacturTemp", 770102, 77, "290401100064", "20350110", 770102, 20);
            Assert.False(manual.ValidaFactura("290401100064", 77, "01"));
        }

        [Fact]
        public void AnulacionFactura_TurnoAnteriorManualYRegistroKraken()
        {
            // Dosage whose Actual is 40, so the replacement invoice issued from it is expected to
            // take number 41.
            Sql("INSERT INTO SOLTENIX.Dosificacion (NumAutorizacion, EnUso, Actual, FechaExpiracion, Final, Finalizada, Inicio, Llave, RManual, Numero, Sfc, CodUsuario, Fecha, CodSucursal, CodLeyenda) " +
                "VALUES ('7700000011', 1, 40, '20351231', NULL, 0, 1, 'A3#k9Lm$2Qw', 0, 77, '1', '0001', '20350101', '77', '01')");
            Factura("Factur", 770111, 7711, "290401100063", "20350111", 770111, 45);
            var manager = new AnulacionFacturaManager();

            // Annuls invoice 770111 and issues a replacement under authorization 7700000011 with
            // the next number (40 + 1 = 41). The replacement keeps the 45 amount and uses the new
            // name and NIT.
            var nueva = manager.GrabaAnulacionFacturaTurnoAnterior("7700000011", 770111, "01", "NIT ERRADO", "0001", "ZZ RAZON NUEVA", "7711001");
            Assert.Equal(("7700000011", 41, "ZZ RAZON NUEVA", "7711001", 45m), ((string)nueva.Rows[0]["NumAutorizacion"], (int)nueva.Rows[0]["Factura"], (string)nueva.Rows[0]["Nombre"], (string)nueva.Rows[0]["Nit"], (decimal)nueva.Rows[0]["Monto"]));
            Assert.Equal("A", Uno<string>("SELECT Estado FROM SOLTENIX.Factur WHERE IdFactur = 770111"));
            // DatosFacturaAnulada works on a context supplied by the caller, built from the same
            // connection string; the using block disposes it.
            using (var contexto = new EVNETECEntities(ConexionBDCOI.CadenaConexion()))
            {
                var datos = manager.DatosFacturaAnulada(770111, "01", contexto);
                // The annulled original still reads back with Estado 'A', its Cobrado of 45 and
                // its number 7711.
                Assert.Equal(("A", 45m, 7711), ((string)datos.Rows[0]["Estado"], (decimal)datos.Rows[0]["Cobrado"], (int)datos.Rows[0]["Factura"]));
            }

            // A manual invoice of the open shift (branch 77: no stock rows to give back) is deleted with its history kept.
            Factura("FacturTemp", 770112, 78, "290401100064", "20350111", 770112, 30, "77");
            // The lines to delete are passed as a DataTable with IdFactur as int, CodProducto as
            // string and Cantidad as decimal, one row per detail line.
            var lineas = new DataTable();
            lineas.Columns.Add("IdFactur", typeof(int)); lineas.Columns.Add("CodProducto"); lineas.Columns.Add("Cantidad", typeof(decimal));
            lineas.Rows.Add(770112, "101001", 1m);
            Assert.True(manager.EliminarRegistroFacturaManual(lineas, "0001", "MAL LLENADA", "77"));
            // After deletion the FacturTemp row is gone and exactly one history row records the
            // reason given.
            Assert.Equal((0, 1), (Uno<int>("SELECT COUNT(*) FROM SOLTENIX.FacturTemp WHERE IdFactur = 770112"), Uno<int>("SELECT COUNT(*) FROM SOLTENIX.HistorialEliminacionFacturasManuales WHERE IdFactur = 770112 AND Motivo = 'MAL LLENADA'")));

            var anulada = new Sfe_FacturasAnuladasKrakenDto { CodSucursal = "01", IdFactur = 770111, ExternalId = "01-7711", InvoiceNumber = 7711 };
            // Action 1 registers the annulment in the Kraken table, and Data returns the IdFactur
            // as text.
            var registrada = manager.Sfe_FacturasAnuladasKrakenInsertUpdate(anulada, 1);
            Assert.Equal((0, "770111"), (registrada.Success, registrada.Data));
            Assert.Equal("01-7711", manager.ObtenerSfe_FacturasAnuladasKraken().Single(f => f.IdFactur == 770111).ExternalId);
            // Action 2 on the same record also succeeds and removes it from the list read back
            // below.
            Assert.Equal(0, manager.Sfe_FacturasAnuladasKrakenInsertUpdate(anulada, 2).Success);
            Assert.DoesNotContain(manager.ObtenerSfe_FacturasAnuladasKraken(), f => f.IdFactur == 770111);
        }

        [Fact]
        public void ReimpresionFactura_BuscaLeeDetalleYRegistra()
        {
            // An open-shift invoice of 25 for two units of product 102001, and a closed invoice
            // under the same authorization, so the search must cover both tables.
            Factura("FacturTemp", 770201, 7721, "7700000002", "20350112", 770201, 25, producto: "102001", cantidad: 2);
            Factura("Factur", 770202, 7722, "7700000002", "20350111", 770202, 60, cantidad: 3);
            var manager = new ReimpresionDatosFacturaManager();

            // Empty strings leave a filter unused. Searching by authorization alone returns both
            // invoices, and the test expects 7721 before 7722.
            Assert.Equal(new[] { 7721, 7722 }, manager.BuscaFactura("", "7700000002", "", "", "01").Select(f => f.Factura));
            Assert.Equal(770202, manager.BuscaFactura("7722", "", "", "ZZ CLIENTE 7722", "01").Single().IdFactur);
            var datos = manager.ObtieneDatosFactura("7700000002", 7721).Single();
            Assert.Equal(("ZZ CLIENTE 7721", 25m, "AB-7721"), (datos.Nombre, datos.Cobrado, datos.CodControl));
            var abierta = manager.ObtieneDatosFacturaDetalle("7700000002", 7721).Single();
            // The open invoice's detail gives Unit = Importe / Cantidad = 25 / 2 = 12.5.
            Assert.Equal(("102001", 2m, 12.5m, 25m), (abierta.Codigo, abierta.Cantidad, abierta.Unit, abierta.Importe));
            // The closed invoice's detail (3 units) is found through the same method.
            Assert.Equal(3m, manager.ObtieneDatosFacturaDetalle("7700000002", 7722).Single().Cantidad);

            // Success is reported as Tuple (true, ""). The fiscal flag true is stored as Fiscal =
            // 1.
            Assert.Equal(Tuple.Create(true, ""), manager.InsertaHistorialReimpresionFactura(770201, "0001", "01", true));
            Assert.Equal(1, Uno<int>("SELECT COUNT(*) FROM SOLTENIX.ReimpresionFacturas WHERE IdFactur = 770201 AND Fiscal = 1"));
        }
        #endregion

        #region Cajeros
        [Fact]
        public void Cajeros_DelDiaParaCierreYDatosDeLaSesion()
        {
            // Two sessions of the same cashier on one day: a morning one already closed and an
            // afternoon one still open.
            Cajero(770301, "20350201 08:00", true);
            Cajero(770302, "20350201 15:00", false);
            var manager = new CajerosManager();
            var fecha = new DateTime(2035, 2, 1);

            // Both sessions belong to user 0002, yet the per-date list is expected to hold one row
            // for that cashier.
            var lista = manager.ObtenerListaCajerosPorFecha(fecha, fecha, "01").Single();
            Assert.Equal(("01", "0002", "CAJERO PRUEBA UNO"), (lista.CodSucursal, lista.CodUsuarioCajero, lista.NombreCompleto));
            // With an empty branch filter the list still has that single row.
            Assert.Single(manager.ObtenerListaCajerosPorFecha(fecha, fecha, ""));
            // With the closed flag true, the list for cash closing holds only the closed session
            // 770301.
            Assert.Equal("770301", string.Join(",", manager.ObtenerCajerosParaCierreCaja(fecha, true, "01", false).Select(c => c.NroHabilitacionCajero)));
            // Session data comes back as a DataTable with the cashier's full name, terminal and
            // opening amount from the Cajeros row.
            var sesion = manager.ObtenerDatosDeCajero(770302, "01").Rows[0];
            Assert.Equal(("CAJERO PRUEBA UNO", "T1", 100m), ((string)sesion["NombreCompleto"], (string)sesion["Terminal"], (decimal)sesion["MontoInicio"]));
        }

        [Fact]
        public void CajeroAnticipos_SeGrabanYSeDescuentanDeLoVendido()
        {
            Cajero(770311, "20350202 08:00", false);
            // Two invoices on session 770311: 100 stays valid and 40 is annulled on the next line,
            // so only 100 counts as sold.
            Factura("FacturTemp", 770311, 7731, "290401100063", "20350202", 770311, 100);
            Factura("FacturTemp", 770312, 7732, "290401100063", "20350202", 770311, 40);
            Sql("UPDATE SOLTENIX.FacturTemp SET Estado = 'A' WHERE IdFactur = 770312");
            var manager = new CajeroAnticiposManager();

            Assert.Contains("770311", Columna(manager.ObtenerFechaAnticiposCajero("0002", "01"), "NroHabilitacionCajero").Split(','));
            // Two advances are recorded: 20 local with 2 foreign, then 5 local with 0 foreign.
            // Each call returns "OK".
            Assert.Equal("OK", manager.InsertUodateCajerosAnticipos(770311, 20, 2, "01", new DateTime(2035, 2, 2, 12, 0, 0)));
            Assert.Equal("OK", manager.InsertUodateCajerosAnticipos(770311, 5, 0, "01", new DateTime(2035, 2, 2, 13, 0, 0)));
            // Advances are totalled per currency: true gives local 20 + 5 = 25, and false gives
            // foreign 2 + 0 = 2.
            Assert.Equal((25m, 2m), (manager.ObtenerMontoAnticiposDeCajero(770311, "01", true), manager.ObtenerMontoAnticiposDeCajero(770311, "01", false)));
            // Amount sold = valid sales − local advances − foreign advances × rate. That is 100 −
            // 25 − 2 × 6.96 = 61.08, with the annulled 40 left out.
            Assert.Equal(100m - 25m - 2m * 6.96m, manager.MontoVendidoCajero(770311, 6.96m));
        }

        [Fact]
        public void PagosQR_ConvenioConSaldoYFechasYTransaccionNueva()
        {
            // Agreement row for product 102001 over a period that contains the query date, with
            // Cantidad 10 and Saldo 7.
            Sql("INSERT INTO SOLTENIX.EmpresaProducto (Nit, CodProducto, CodSucursal, FechaInicio, FechaFinal, Cantidad, Saldo, Activo) VALUES ('77NIT', '102001', '01', '20350101', '20351231', 10, 7, 1)");
            // The lookup is expected to return exactly one row with the agreement's Saldo and its
            // start and end dates.
            var convenio = new PagosQRManager().ObtenerDatosEmpresaProducto("77NIT", "102001", "01", new DateTime(2035, 6, 1), true).Rows.Cast<DataRow>().Single();
            Assert.Equal((7m, new DateTime(2035, 1, 1), new DateTime(2035, 12, 31)), (Convert.ToDecimal(convenio["Saldo"]), Convert.ToDateTime(convenio["FechaInicio"]), Convert.ToDateTime(convenio["FechaFinal"])));

            var qr = new ProductoQrTransaccionesTempDto { NroTransaccionBancaria = "8QR1", CodProducto = "101001", NroHabilitacionCajero = 770399, Cantidad = 1, Importe = 25, FechaHoraRegistro = new DateTime(2035, 2, 2, 12, 0, 0), CodSucursal = "01" };
            // The insert takes a list of QR transactions and reports true once they are stored.
            // The count query below confirms the row exists.
            Assert.True(new PagosQRManager().InsertProductoQrTransaccionesTemp(new List<ProductoQrTransaccionesTempDto> { qr }));
            Assert.Equal(1, Uno<int>("SELECT COUNT(*) FROM SOLTENIX.ProductoQrTransaccionesTemp WHERE NroTransaccionBancaria = '8QR1'"));
        }

        [Fact]
        public void TipoTransaccion_AjustaElTipoDeLasFacturasDelCajero()
        {
            // Three payment types; the last column is 0 only for "ZZ INACTIVO 77".
            Sql("INSERT INTO SOLTENIX.TiposTransaccion VALUES (771, 'ZZ QR 77', 1), (772, 'ZZ TRANSFERENCIA 77', 1), (773, 'ZZ INACTIVO 77', 0)");
            Factura("FacturTemp", 770401, 7741, "290401100063", "20350203", 770401, 30);
            Factura("FacturTemp", 770402, 7742, "290401100063", "20350203", 770401, 35);
            // The third invoice belongs to a different session (770499) from the first two.
            Factura("FacturTemp", 770403, 7743, "290401100063", "20350203", 770499, 35);
            var manager = new TipoTransaccionManager();

            var tipos = manager.ObtenerTiposPagoActivos(1).Select(t => t.Nombre).ToList();
            // Only active types are listed, so "ZZ QR 77" appears and "ZZ INACTIVO 77" does not.
            Assert.Equal((true, false), (tipos.Contains("ZZ QR 77"), tipos.Contains("ZZ INACTIVO 77")));
            // Mode 1 lists both invoices of session 770401, each still with type 0; 770403 of the
            // other session is left out.
            Assert.Equal(new[] { (770401, 0), (770402, 0) }, manager.ObtenerFacturasParaAjuste(770401, "01", 1).Select(f => (f.IdFactur, f.TipoTranId)));
            // Before any adjustment ValidarAjusteCajero returns 0; after the adjustment below it
            // returns 1.
            Assert.Equal(0, manager.ValidarAjusteCajero(770401, "01"));

            // Builds the JSON payload the manager expects: an array with one adjustment moving one
            // invoice to type 771.
            string Ajuste(int id) => JsonConvert.SerializeObject(L(new AjusteTransaccionJsonDto { SucursalId = "01", FacturId = id, NuevoTipoTranId = 771 }));
            var hecho = manager.ProcesarAjustesTipoTransaccion(Ajuste(770401), "0001", 770401, "01", 1);
            Assert.Equal((0, "1"), (hecho.Success, hecho.Data));
            // Mode 2 returns only the adjusted invoice, now with type 771 and its name.
            var ajustada = manager.ObtenerFacturasParaAjuste(770401, "01", 2).Single();
            Assert.Equal((770401, 771, "ZZ QR 77"), (ajustada.IdFactur, ajustada.TipoTranId, ajustada.TipoTransaccion));
            Assert.Equal(1, manager.ValidarAjusteCajero(770401, "01"));
            // A further call for session 770401, naming invoice 770403 of another session, is
            // expected to return Success 1.
            Assert.Equal(1, manager.ProcesarAjustesTipoTransaccion(Ajuste(770403), "0001", 770401, "01", 1).Success);
        }
        #endregion

        #region Reportes de ventas y saldos
        [Fact]
        public void VentasPorRestaurante_TiposDeVentaYCuentasPorCobrar()
        {
            ClienteCxC("7751", "ZZ EMPRESA", 1000, 900);
            Cajero(770501, "20350301 08:00", true);
            Factura("Factur", 770501, 7751, "290401100063", "20350301", 770501, 50);
            Factura("Factur", 770502, 7752, "290401100063", "20350301", 770501, 30);
            Factura("Factur", 770503, 7753, "290401100063", "20350301", 770501, 40, producto: "102001", cantidad: 4);
            Factura("Factur", 770504, 7754, "290401100063", "20350301", 770501, 20);
            // Reshapes the day into three payment types. 770502 is paid by card (30). 770503 goes
            // to accounts receivable (40) with CodCliente '0001' and CodUsuarioVenta '7751'.
            // 770504 goes to accounts receivable (20) with CodCliente '0002' and CodUsuarioVenta
            // '0001'.
            Sql(@"UPDATE SOLTENIX.Factur SET Tarjeta = 30, Efectivo = 0 WHERE IdFactur = 770502;
                  UPDATE SOLTENIX.Factur SET CuentasXCobrar = 40, Efectivo = 0, CodCliente = '0001', CodUsuarioVenta = '7751' WHERE IdFactur = 770503;
                  UPDATE SOLTENIX.Factur SET CuentasXCobrar = 20, Efectivo = 0, CodCliente = '0002', CodUsuarioVenta = '0001' WHERE IdFactur = 770504");
            var manager = new VentasPorRestauranteManager();
            var fecha = new DateTime(2035, 3, 1);

            // Expected totals, sorted by TIPO_VENTA. CREDITO sums 40 + 20 = 60 over 2 invoices,
            // Tarjeta is 30 over 1, and Efectivo is 50 with a count of 4.
            Assert.Equal(new[] { ("CREDITO", "Cuentas por Cobrar", 60m, 2), ("CONTADO", "Efectivo", 50m, 4), ("CONTADO", "Tarjeta", 30m, 1) },
                manager.TotalTiposVentasRestaurante(fecha, fecha).Select(v => (v.TIPO, v.TIPO_VENTA, v.VENTAS, v.NUMFACTURAS)).OrderBy(v => v.Item2));
            // Filtering by client 7751 finds invoice 7753, whose CodUsuarioVenta is 7751. The row
            // gives the client's CodSap, full name, product, quantity and total, plus the name of
            // cashier 0002.
            var cliente = manager.ObtieneVentasClientesCxC("01", fecha, fecha, "7751").Single();
            Assert.Equal(("C7751", "ZZ EMPRESA PRUEBA CXC", 7753, "GASEOSA 500ML", 4m, 40m, "CAJERO PRUEBA UNO"), (cliente.Codigo, cliente.Nombre, cliente.Factura, cliente.Producto, cliente.Cantidad, cliente.Total, cliente.Usuario));
            // The personnel CxC report with no filter holds one row, named after user 0001.
            Assert.Equal("ADMINISTRADOR SISTEMA SOLTENIX", manager.ObtieneVentasPersonalCxC("01", fecha, fecha, "").Single().Nombre);
            // The consolidated CxC report with an empty branch returns both receivable invoices.
            Assert.Equal(new[] { 7753, 7754 }, manager.ObtieneVentasConsolidadoCxC("", fecha, fecha).Select(v => v.Factura).OrderBy(f => f));
        }

        [Fact]
        public void SaldosPersonalCliente_SeLeenYSeActualizan()
        {
            // Staff member with Credito 500 and Saldo 200, so Consumo is expected to be 500 − 200
            // = 300.
            Sql("INSERT INTO SOLTENIX.Personal (CodUsuario, Nombre, Paterno, Materno, FechaCrea, Activo, Saldo, Credito) VALUES ('7761', 'ZZ MESERO', 'SALDO', 'PRUEBA', '20350101', 1, 200, 500)");
            ClienteCxC("7761", "ZZ CLIENTE", 300, 100);
            var manager = new SaldosPersonalClienteManager();

            var personal = manager.ObtenerPersonalParaSaldos("7761").Single();
            Assert.Equal(("ZZ MESERO SALDO PRUEBA", 500m, 300m, 200m), (personal.Nombre, personal.Credito, personal.Consumo, personal.Saldo));
            var cliente = manager.ObtenerClienteParaSaldos("7761").Single();
            // Client consumption is 300 − 100 = 200, and the name joins Nombres, Paterno and
            // Materno.
            Assert.Equal(("ZZ CLIENTE PRUEBA CXC", 200m), (cliente.Nombre, cliente.Consumo));
            // An empty code lists all staff, including user 0002.
            Assert.Contains(manager.ObtenerPersonalParaSaldos(""), p => p.CodUsuario == "0002");

            personal.Saldo = 450; cliente.Saldo = 280;
            Assert.Equal("OK", manager.ActualizaSaldosPersonal(L(personal)));
            Assert.Equal("OK", manager.ActualizaSaldosCliente(L(cliente)));
            // After the saldo updates, consumption is recomputed from the new saldo: 500 − 450 =
            // 50 and 300 − 280 = 20.
            Assert.Equal((50m, 20m), (manager.ObtenerPersonalParaSaldos("7761").Single().Consumo.Value, manager.ObtenerClienteParaSaldos("7761").Single().Consumo.Value));
            // Updating a staff code with no Personal row does not return "OK".
            Assert.NotEqual("OK", manager.ActualizaSaldosPersonal(L(new PersonalParaSaldosDto { CodUsuario = "7799", Saldo = 1 })));
        }
        #endregion

        #region Vales
        [Fact]
        public void ValesLotes_ClasificacionProductosYClientesSinFactura()
        {
            ClienteCxC("7771", "ZZ LOTES", 0, 0);
            var inicio = new DateTime(2035, 4, 1);
            // The voucher type follows the value: positive means "1" (by value) and zero means "2"
            // (by product). Reference LV77 maps to lot 7771 and any other reference to 7772.
            ValeLiberadoDto Vale(string referencia, int cod, int valor) => new ValeLiberadoDto { CodReferencia = referencia, CodVale = cod, CodTipoVale = valor > 0 ? "1" : "2", CodCliente = "7771", NumLiberado = referencia == "LV77" ? 7771 : 7772, Valor = valor, FechaInicio = inicio, FechaExpiracion = inicio.AddMonths(1), Autorizado = true, CodUsuario = "0001" };
            ValesLiberadosControlLotesDto Lote(string referencia, int num, bool valor) => new ValesLiberadosControlLotesDto { CodReferencia = referencia, CodTipoVale = valor ? "1" : "2", CodCliente = "7771", NumLiberado = num, FechaInicio = "01/04/2035", FechaExpiracion = "01/05/2035", CodUsuario = "0001", ValePorValor = valor };
            // Registers in one call two value vouchers of 20 under LV77 and one product voucher
            // under LP77 for 3 units of 101001. It also registers a control lot for each
            // reference; action 1 is the insert.
            var registro = new ValesLiberadoManager().ValesLiberadosLotesInsertUpdate(new EntidadesValesLiberadosLotesDto
            {
                ValesLiberadosLotes = L(Vale("LV77", 1, 20), Vale("LV77", 2, 20), Vale("LP77", 1, 0)),
                ValesProductos = L(new ValeProductoDto { CodReferencia = "LP77", CodVale = 1, CodCliente = "7771", CodProducto = "101001", Cantidad = 3 }),
                ValesLiberadosControlLotes = L(Lote("LV77", 7771, true), Lote("LP77", 7772, false))
            }, 1);
            Assert.Equal(0, registro.Success);
            var manager = new ValesLiberadosLotesManager();

            // The value flag selects lots by type: true gives the LV77 lot and false gives lot
            // 7772.
            Assert.Equal("LV77", manager.GetValesLiberadosLotesValor(true, "7771").Single().CodReferencia);
            Assert.Equal(7772, manager.GetValesLiberadosLotesClasificacion(false, "7771").Single().NumLiberado);
            var valor = manager.GetProductosValesLotes(true, "7771").Single();
            // The two value vouchers of 20 come back as a single line with Cantidad 2 and Precio
            // 20.
            Assert.Equal(("LV77", 2, 20m), (valor.CodReferencia, valor.Cantidad, valor.Precio));
            var producto = manager.GetProductosValesLotes(false, "7771").Single();
            // The product lot lists its product and the quantity of 3 from ValesProductos.
            Assert.Equal(("101001", "1/4 POLLO", 3), (producto.CodProducto, producto.Articulo, producto.Cantidad));
            Assert.Equal("ZZ LOTES SRL", manager.GetClientesValesLotesSinFactura().Single(c => c.Codigo == "7771").Nombre);
            // Both lots of the client are still without an invoice, listed in the order 7771,
            // 7772.
            Assert.Equal(new[] { 7771, 7772 }, manager.GetValesLotesSinFactura("7771").Select(l => l.NumLiberado));
        }

        [Fact]
        public void ValesReportes_ValorCanjeadoVencimientoResumenEHistorial()
        {
            ClienteCxC("7781", "ZZ VALES", 0, 0);
            Factura("Factur", 770801, 7781, "290401100063", "20350410", 770801, 60);
            // Invoice 770801 carries redemption 7781. Value vouchers 1 and 2 of RV78 are redeemed
            // on it and voucher 3 is not. Product vouchers 1 and 2 of RP78 hold 101001 × 1 and
            // 102001 × 2, and a single modification history row is added.
            Sql(@"UPDATE SOLTENIX.Factur SET NumCanje = 7781, Vale = 1 WHERE IdFactur = 770801;
                  INSERT INTO SOLTENIX.ValesLiberados (CodReferencia, CodVale, CodTipoVale, CodCliente, NumLiberado, Valor, FechaInicio, FechaExpiracion, Autorizado, Anulado, Canjeado, NumCanje, CodUsuario, IdFactur, CodSucursal, CodValeQr, IdRegion, FacturaRespaldo)
                  VALUES ('RV78', 1, '1', '7781', 7781, 30, '20350401', '20350501', 1, 0, 1, 7781, '0001', 770801, '01', 7781001, 1, 9001),
                         ('RV78', 2, '1', '7781', 7781, 30, '20350401', '20350501', 1, 0, 1, 7781, '0001', 770801, '01', 7781002, 1, 9001),
                         ('RV78', 3, '1', '7781', 7781, 30, '20350401', '20350501', 1, 0, 0, NULL, '0001', NULL, NULL, 7781003, 1, 9001),
                         ('RP78', 1, '2', '7781', 7782, 0, '20350401', '20350501', 1, 0, 0, NULL, '0001', NULL, NULL, 7782001, 1, 9002),
                         ('RP78', 2, '2', '7781', 7782, 0, '20350401', '20350501', 1, 0, 0, NULL, '0001', NULL, NULL, 7782002, 1, 9002);
                  INSERT INTO SOLTENIX.ValesProductos (CodReferencia, CodVale, CodCliente, CodProducto, Cantidad) VALUES ('RP78', 1, '7781', '101001', 1), ('RP78', 2, '7781', '102001', 2);
                  INSERT INTO SOLTENIX.HistorialModificacionesVales VALUES ('20350412 09:00', 1, 'RP78', 2, 'RP78', '20350411', 7782, '0001', '01')");
            var manager = new ValesLiberadoManager();
            var desde = new DateTime(2035, 4, 1); var hasta = new DateTime(2035, 4, 30);

            var canjeados = manager.ValesValorReport<ValeLiberadoReporteDto>(desde, hasta, true, "", "7781", false);
            // The redeemed report returns only vouchers 1 and 2, each marked "CANJEADO" with value
            // 30.
            Assert.Equal(new[] { (1, "CANJEADO", 30), (2, "CANJEADO", 30) }, canjeados.Select(v => (v.COD_VALE, v.CANJE, v.VALOR)));
            // Checked against the vouchers' expiration date, only the unredeemed value voucher 3
            // is due.
            var porVencer = manager.ValesValorVencimientoReport<ValeLiberadoReporteDto>(new DateTime(2035, 5, 1), false, "", "7781", false);
            Assert.Equal(new[] { (3, "NO CANJEADO") }, porVencer.Select(v => (v.COD_VALE, v.CANJE))); // once, not once per branch

            var resumen = manager.ValesReporteResumenExtendido<ValeLiberadoReporteResumenDto>(desde, hasta).Where(r => r.Cliente == "ZZ VALES").ToList();
            // The extended summary has one row per redeemed voucher of the client. Each row
            // carries the redeeming invoice's day as dd/MM/yyyy, the type "VALOR", the lot range
            // 1..3 and the voucher price 30.
            Assert.Equal(new[] { ("10/04/2035", "VALOR", 1, 3, 1, 30m), ("10/04/2035", "VALOR", 1, 3, 2, 30m) }, resumen.Select(r => (r.Fecha, r.TipoVale, r.Inicial, r.Final, r.Vale, r.Precio)));
            var historial = manager.ReporteHistModificacionVales<ValeHisModifiDto>(desde, hasta, "01");
            // The modification history report returns each RP78 product voucher with its product
            // name and quantity.
            Assert.Equal(new[] { (1, "1/4 POLLO", (int?)1, 1), (2, "GASEOSA 500ML", (int?)2, 2) }, historial.Select(h => (h.COD_VALE, h.ARTICULO, h.CANTIDAD, h.TIPO)));
        }
        #endregion

        #region SFE
        [Fact]
        public void Contingencia_CafcSeRegistraActualizaYElEventoActivoSeLista()
        {
            var manager = new ContingenciaManager();
            var cafc = new ContingenciaDto { CodSucursal = "77", CodigoCafc = "CAFC-77", FechaVigencia = new DateTime(2035, 6, 30), Activo = true, Inicio = 1, Final = 100 };

            // The insert is expected to return Data "1", and the update below reuses
            // ContingenciaId 1 on that basis.
            var alta = manager.InsertaContingencias(cafc);
            Assert.Equal((0, "1"), (alta.Success, alta.Data));
            Assert.Equal(("CAFC-77", 100), (manager.ObtenerContingencias("77", "", true).Single().CodigoCafc, manager.ObtenerContingencias("77", "", true).Single().Final));
            cafc.ContingenciaId = 1; cafc.Activo = false; cafc.Final = 200;
            // The update deactivates the CAFC and raises Final from 100 to 200.
            Assert.Equal(0, manager.UpdateContingencias(cafc).Success);
            // With the active-only flag the deactivated CAFC no longer appears. With the flag
            // false it appears with the new Final.
            Assert.Empty(manager.ObtenerContingencias("77", "", true));
            Assert.Equal((200, false), (manager.ObtenerContingencias("77", "", false).Single().Final, manager.ObtenerContingencias("77", "", false).Single().Activo));

            // Opens a contingency event for branch 77 under the CUFD and CAFC codes.
            Assert.Equal(0, manager.InsertaEventoContingencias(new EventoContingenciaDto { CodSucursal = "77", CodigoEvento = 77, CodigoCufd = "CUFD-77", FechaInicio = new DateTime(2035, 6, 1, 9, 0, 0), Cafc = "CAFC-77" }).Success);
            var eventos = new Sfe_EventoContingenciasManager();
            var activo = eventos.ObtenerContingenciaActiva(1, "77", true).Single();
            Assert.Equal(("77", "CUFD-77", false), (activo.CodSucursal, activo.CodigoCufd, activo.Cerrado));
            // Closing needs only the branch. After it the active-only query is empty, and the
            // unfiltered query shows the event with Cerrado true.
            Assert.Equal(0, manager.CerrarEventoContingencias(new EventoContingenciaDto { CodSucursal = "77" }).Success);
            Assert.Empty(eventos.ObtenerContingenciaActiva(1, "77", true));
            Assert.True(eventos.ObtenerContingenciaActiva(1, "77", false).Single().Cerrado);
        }
        #endregion

        #region Delivery y formas de pago
        [Fact]
        public void ClientesEmpresaDelivery_PorCodigoListaYAyudas()
        {
            // Three clients: 7791 is an active delivery company, 7792 an inactive one, and 7793 an
            // active credit-note client that is not a delivery company.
            Sql(@"INSERT INTO SOLTENIX.ClientesEmpresaDelivery (CodCliente, Nombre, Nit, Activo, EmpresaDelivery, NotaCredito) VALUES
                  ('7791', 'ZZ PEDIDOS 77', '7791001', 1, 1, 0), ('7792', 'ZZ PEDIDOS INACTIVA 77', '7792001', 0, 1, 0), ('7793', 'ZZ NOTA CREDITO 77', '7793001', 1, 0, 1)");
            var manager = new ClientesEmpresaDeliveryManager();

            var empresa = manager.DatosEmpresaDeliveryPorId("7791", false);
            Assert.Equal(("ZZ PEDIDOS 77", "7791001", true), (empresa.Nombre, empresa.Nit, empresa.Activo));
            var activas = manager.DatosEmpresasDelivery(false).Select(e => e.CodCliente).ToList();
            // The delivery company list leaves out both the inactive company and the non-delivery
            // client.
            Assert.Equal((true, false, false), (activas.Contains("7791"), activas.Contains("7792"), activas.Contains("7793")));
            Assert.Contains(manager.AyudaBusqueda(false, false), a => a.Codigo == "7792");
            // The first AyudaBusqueda flag true drops the inactive company, while false keeps it.
            Assert.DoesNotContain(manager.AyudaBusqueda(true, false), a => a.Codigo == "7792");
            // The credit-note help finds 7793; filtering on codes starting with 77 ignores other
            // rows in the table.
            Assert.Equal("ZZ NOTA CREDITO 77", manager.AyudaBusquedaNotaCredito(true, false).Single(a => a.Codigo.StartsWith("77")).Nombre);
        }

        [Fact]
        public void MetodoPago_IncluyeLasFormasDePagoOnlineDelCliente()
        {
            var online = new FormaPagosOnlineManager();
            var alta = online.FormaPagosOnlineInsert(new FormaPagosOnlineDto { CodCliente = "7791", Nombre = "ZZ BILLETERA 77", Activo = true }, false);
            Assert.Equal(0, alta.Success);
            // Data of a successful insert holds the new FormaPagoOnlineId as text.
            int id = int.Parse(alta.Data);
            Assert.Equal("ZZ BILLETERA 77", online.AyudaBusquedaPorCliente("7791", true, false).Single(a => a.Codigo == id.ToString()).Nombre);

            var metodos = new MetodoPagoManager().FiltroMetodoPago("", false);
            // Codes 0–3 are expected to have fixed descriptions. An online method appears under
            // its id plus 20, so id 5 would be code "25".
            Assert.Equal(new[] { "TODOS", "EFECTIVO", "TARJETA", "Cuentas x Cobrar" }, new[] { "0", "1", "2", "3" }.Select(c => metodos.Single(m => m.CodMetodoPago == c).Descripcion));
            Assert.Equal("ZZ BILLETERA 77", metodos.Single(m => m.CodMetodoPago == (id + 20).ToString()).Descripcion);

            Assert.Equal(0, online.FormaPagosOnlineUpdate(new FormaPagosOnlineDto { CodCliente = "7791", FormaPagoOnlineId = id, Nombre = "ZZ BILLETERA 77", Activo = false }, false).Success);
            // Once the online method is deactivated, its code drops out of the payment method
            // filter.
            Assert.DoesNotContain(new MetodoPagoManager().FiltroMetodoPago("", false), m => m.CodMetodoPago == (id + 20).ToString());
        }

        [Fact]
        public void MotivoAnulacionOnline_SeGrabaFiltraYModifica()
        {
            var manager = new MotivoAnulacionOnlineManager();
            // A new reason is saved with no update flag. Data returns its id, and
            // ReasignacionPedido reads back false.
            var alta = manager.InsertUpdateMotivoAnulacionOnline(new MotivoAnulacionOnlineDto { Descripcion = "ZZ CLIENTE NO RESPONDE 77", Activo = true });
            Assert.Equal(0, alta.Success);

            var leido = manager.FiltroDatos<MotivoAnulacionOnlineDto>("NO RESPONDE 77", true).Single();
            Assert.Equal((alta.Data, false, true), (leido.MotivoAnulacionId.ToString(), leido.ReasignacionPedido, leido.Activo));
            leido.Descripcion = "ZZ DIRECCION ERRADA 77"; leido.ReasignacionPedido = true;
            // The update flag true rewrites the row found by id with the new description and
            // reassignment setting.
            Assert.Equal(0, manager.InsertUpdateMotivoAnulacionOnline(leido, true).Success);
            var modificado = manager.ObtenerDatosMotivoAnulacionOnline<MotivoAnulacionOnlineDto>(alta.Data);
            Assert.Equal(("ZZ DIRECCION ERRADA 77", true), (modificado.Descripcion, modificado.ReasignacionPedido));
            // After the rename, the old text no longer matches the filter.
            Assert.Empty(manager.FiltroDatos<MotivoAnulacionOnlineDto>("NO RESPONDE 77", true));
        }

        /// <summary>A delivery customer with addresses 1 (used by its order, numbered as the customer) and 2 (never used).</summary>
        static void ClienteDelivery(string cod, int pedido)
        {
            // Address 1 is revisado and referenced by the order's DireccionId. Address 2 is not
            // revisado and unused. The order row has Delivery = pedido, EnUso 1 and Facturado 0.
            Sql($@"INSERT INTO SOLTENIX.Direcciones (CodDelivery, DireccionDeliveryId, Descripcion, Activo, CodZona, Revisado, FechaHoraRegistro, CodSucursal) VALUES
                      ('{cod}', 1, 'ZZ CALLE UNO', 1, 1, 1, '20350501', '01'), ('{cod}', 2, 'ZZ CALLE DOS', 1, 1, 0, '20350501', '01');
                  INSERT INTO SOLTENIX.DireccionesDelivery VALUES ('{cod}', 1, '7700001', 1), ('{cod}', 2, '7700002', 1);
                  INSERT INTO SOLTENIX.HistorialAtencionDelivery (CodDelivery, Delivery, Nombre, DireccionId, AtencionDelivery, EnUso, Facturado, Entregado, Total, Cambio, CostoDeEnvio, TotalNeto, Cambio2, Prioridad, CodSucursal, FechaRegistro)
                      VALUES ('{cod}', {pedido}, 'ZZ DELIVERY', 1, 1, 1, 0, 0, 50, 0, 5, 55, 0, 0, '01', '20350501 12:00')");
        }

        [Fact]
        public void ClientesDelivery_DireccionSinPedidosSeDesactivaYElimina()
        {
            ClienteDelivery("77D1", 7701);
            var manager = new ClientesDeliveryManager();

            // VerElimDirecCLientesDelivery is expected to be true for address 1, which the order
            // uses, and false for the unused address 2.
            Assert.Equal((true, false), (manager.VerElimDirecCLientesDelivery("77D1", 1), manager.VerElimDirecCLientesDelivery("77D1", 2)));
            // Deactivation sets Activo to 0 in DireccionesDelivery and keeps the row.
            Assert.True(manager.DesactivaDireccionDelivery("77D1", 2, "01"));
            Assert.False(Uno<bool>("SELECT Activo FROM SOLTENIX.DireccionesDelivery WHERE CodDelivery = '77D1' AND DireccionDeliveryId = 2"));
            // Elimination removes address 2 from Direcciones and DireccionesDelivery. It copies
            // the description and the deleting user into the Eliminada tables, leaving one row in
            // each live table.
            Assert.True(manager.EliminaDireccionCLientesDelivery("77D1", 2, "0001"));
            Assert.Equal((1, 1), (Uno<int>("SELECT COUNT(*) FROM SOLTENIX.Direcciones WHERE CodDelivery = '77D1'"), Uno<int>("SELECT COUNT(*) FROM SOLTENIX.DireccionesDelivery WHERE CodDelivery = '77D1'")));
            Assert.Equal(("ZZ CALLE DOS", "0001"), (Uno<string>("SELECT Descripcion FROM SOLTENIX.DireccionesEliminada WHERE CodDelivery = '77D1'"), Uno<string>("SELECT CodUsuarioElimina FROM SOLTENIX.DireccionesDeliveryEliminada WHERE CodDelivery = '77D1'")));
        }

        [Fact]
        public void ClientesDelivery_ReclamosDelClienteYCancelacionDelPedido()
        {
            ClienteDelivery("77D2", 7702);
            var manager = new ClientesDeliveryManager();

            foreach (var reclamo in new[] { "FRIO", "TARDE", "INCOMPLETO", "SIN CAMBIO" })
                Assert.True(manager.InsertaReclamoDelivery("77D2", reclamo));
            // After four complaints, the customer's list holds only the last three by IdReclamo;
            // "FRIO" is no longer listed.
            Assert.Equal(new[] { "TARDE", "INCOMPLETO", "SIN CAMBIO" }, manager.ObtenerReclamosCLienteDelivery("77D2").OrderBy(r => r.IdReclamo).Select(r => r.Descripcion));
            // The complaint text is written into the order's Reclamo column, found by order number
            // and branch.
            Assert.True(manager.ActualizarReclamosDelivery(7702, "01", "LLEGO FRIO"));
            Assert.Equal("LLEGO FRIO", Uno<string>("SELECT Reclamo FROM SOLTENIX.HistorialAtencionDelivery WHERE CodDelivery = '77D2'"));

            // Cancelling clears EnUso on the order and records the reason in
            // AnulacionPedidoDelivery.
            Assert.True(manager.CancelePedidoDelivery(7702, "0001", "CLIENTE CANCELA", "T1"));
            Assert.False(Uno<bool>("SELECT EnUso FROM SOLTENIX.HistorialAtencionDelivery WHERE CodDelivery = '77D2'"));
            Assert.Equal("CLIENTE CANCELA", Uno<string>("SELECT Motivo FROM SOLTENIX.AnulacionPedidoDelivery WHERE CodDelivery = '77D2' AND Delivery = 7702"));
            // A second cancellation of the same order returns false.
            Assert.False(manager.CancelePedidoDelivery(7702, "0001", "OTRA VEZ", "T1"));
        }
        #endregion

        #region Dosificaciones y descuentos
        [Fact]
        public void Dosificacion_SeGrabaModificaYSeRelevaAlVencer()
        {
            var manager = new DosificacionManager();
            // Builds a dosage for branch "7D" with Actual 0 and a range starting at 1; only
            // number, expiry and in-use flag vary.
            DosificacionDto Dosificacion(string numero, DateTime expira, bool enUso) => new DosificacionDto { NumAutorizacion = numero, EnUso = enUso, Actual = 0, FechaExpiracion = expira, Finalizada = false, Inicio = 1, Llave = "K77", RManual = false, Numero = 77, Sfc = "1", CodUsuario = "0001", Fecha = new DateTime(2035, 1, 1), CodSucursal = "7D", CodLeyenda = "01" };
            bool EnUso(string numero) => Uno<bool>($"SELECT EnUso FROM SOLTENIX.Dosificacion WHERE NumAutorizacion = '{numero}'");

            Assert.Equal("OK", manager.InsertaDosificacion(Dosificacion("7700000021", new DateTime(2035, 1, 31), true)));
            Assert.Equal("OK", manager.InsertaDosificacion(Dosificacion("7700000022", new DateTime(2035, 12, 31), false)));
            // Inserting the same authorization number a second time does not return "OK".
            Assert.NotEqual("OK", manager.InsertaDosificacion(Dosificacion("7700000022", new DateTime(2035, 12, 31), false)));
            var cambio = Dosificacion("7700000022", new DateTime(2035, 12, 31), false); cambio.Llave = "K77-NUEVA"; cambio.Actual = 5;
            // The modification is matched by authorization number and rewrites Llave and Actual.
            Assert.True(manager.ModificarDosificacion(cambio));
            Assert.Equal("K77-NUEVA", Uno<string>("SELECT Llave FROM SOLTENIX.Dosificacion WHERE NumAutorizacion = '7700000022'"));

            var dia = new DateTime(2035, 2, 15);
            // The day passed is after 7700000021 expires. Deactivating it clears EnUso and sets
            // Finalizada.
            Assert.True(manager.DesactivaDosificacionComputarizada("7700000021", "7D", dia));
            Assert.Equal((false, true), (EnUso("7700000021"), Uno<bool>("SELECT Finalizada FROM SOLTENIX.Dosificacion WHERE NumAutorizacion = '7700000021'")));
            // Activating the branch's computerized dosages for that day is expected to put
            // 7700000022, still valid, in use.
            Assert.True(manager.ActivaDosificacionesComputarizada("7D", dia));
            Assert.True(EnUso("7700000022"));
        }

        [Fact]
        public void Descuentos_ReporteYSucursalesConElDescuento()
        {
            // Discount 77D of 10 is active in branch 01 and inactive in branch 00.
            Sql("INSERT INTO SOLTENIX.Descuentos VALUES ('77D', 'ZZ DESCUENTO 77', 10, 1); INSERT INTO SOLTENIX.DescuentosSucursales VALUES ('01', '77D', 1), ('00', '77D', 0)");
            Factura("Factur", 771501, 7791, "290401100063", "20350601", 771501, 100, producto: "102001", cantidad: 5);
            Factura("Factur", 771502, 7792, "290401100063", "20350601", 771501, 100);
            // Both invoices get the discount (100 − 10 = 90 charged), then the second is annulled.
            Sql("UPDATE SOLTENIX.Factur SET CodDescuento = '77D', Descuento = 10, Cobrado = 90 WHERE IdFactur IN (771501, 771502); UPDATE SOLTENIX.Factur SET Estado = 'A' WHERE IdFactur = 771502");
            var manager = new DescuentosManager();

            var fecha = new DateTime(2035, 6, 1);
            // The report holds only the valid invoice: the discount description, 90 charged and 5
            // units of product 102001.
            var linea = manager.ReporteDescuentos(fecha, fecha).Single();
            Assert.Equal(("ZZ DESCUENTO 77", 90m, "GASEOSA 500ML", 5m), (linea.DESCRIPCION, linea.COBRADO, linea.ARTICULO, linea.CANTIDAD));
            // Both branch links are returned with their Activo flag, sorted by branch code.
            Assert.Equal(new[] { ("00", false), ("01", true) }, manager.ObtenerSucursalesConDescuento("77D").Select(s => (s.CodSucursal, s.Activo)).OrderBy(s => s));
        }
        #endregion
    }
}
