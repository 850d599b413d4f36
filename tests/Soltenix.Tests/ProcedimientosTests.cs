/*
 * Checks the branch database's stored procedures and queries by calling the Managers the program
 * uses, then reading the affected tables back. Each test writes its own rows with Sql, calls one
 * or more Managers, and compares the returned values and the table contents, read with Uno and
 * Columna, against numbers worked out from those rows. Habilita opens a cashier session and Vende
 * records a 50 Bs sale, so the cash-closing, invoicing and cancellation tests start from a saved
 * sale. All tests in the Sql collection share one database process from ServidorSql and are not
 * run in parallel. Rows left by one test stay visible to the others.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using Soltenix.Comun.ImpuestosInternos;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Xunit;

using static Soltenix.Tests.Consultas;

namespace Soltenix.Tests
{
    /// <summary>
    /// The stored procedures (database/1*.sql) and hand-written T-SQL on the SQL Server stand-in, through the
    /// Managers as the program calls them, on rows each test inserts (codes of their own, dates far ahead).
    /// </summary>
    [Collection("Sql")]
    public class ProcedimientosTests
    {
        #region Ayudas
        /// <summary>A sale of two 1/4 pollos (50 Bs) on the seeded dosage, through spInsertFactur.</summary>
        static DataTable Vende(int pNroHabilitacion, bool pSfe)
        {
            // Factura is 9001 when pSfe is set and 0 otherwise. With 0 the save assigns the
            // number, which the control-code test expects to be positive. Efectivo 100 minus
            // Cambio 50 equals the 50 charged.
            var factura = new FacturTempDto
            {
                CodSucursal = "01", NumAutorizacion = "290401100063", Factura = pSfe ? 9001 : 0, Fecha = DateTime.Today, CodCliente = "0000",
                Cobrado = 50, Anotado = 50, Nombre = "PEREZ", Nit = "4189179011", TipoConsumo = "MESA", Estado = "V", CodPuntoDeVenta = "01",
                NroHabilitacionCajero = pNroHabilitacion, CodUsuario = "0002", CodUsuarioVenta = "0002", Efectivo = 100, Cambio = 50, FechaHoraRegistro = DateTime.Now
            };
            // One detail line of quantity 2 whose Anotado and Cobrado are the line total of 50,
            // not a unit price. The cancellation test reads the 2 back as CantidadProd.
            var detalle = new List<FacturDetalleTempDto> { new FacturDetalleTempDto { CodSucursal = "01", CodProducto = "101001", Cantidad = 2, Anotado = 50, Cobrado = 50 } };
            // The material row carries the same cashier session number. The invoice test finds its
            // 0.5 under the new IdFactur, and the cancellation test expects it to be gone.
            var material = new List<MaterialUsoProduccionTemporalDto> { new MaterialUsoProduccionTemporalDto { NroHabilitacionCajero = pNroHabilitacion, CodSucursal = "01", CodProducto = "101001", CodInsumo = "101001", CodTipoProduccion = "F", Cantidad = 0.5m } };
            // Callers index Rows[0] of the returned table for IdFactur, Factura, Llave and
            // CodControl. A null or empty result therefore ends the test with an exception rather
            // than an assertion message.
            return new FacturacionManager().GrabaFacturaJson(factura, detalle, material, null, 0, 0, null, 5, pSfe);
        }

        /// <summary>
        /// Opens a session for cashier 0002 at point of sale 01 and returns its
        /// NroHabilitacionCajero. The lookup matches FechaHora written only to the minute, so
        /// callers pass dates with zero seconds and a minute no other test uses.
        /// </summary>
        static int Habilita(DateTime pFecha)
        {
            // Asserting the bool here stops the test at a failed insert rather than at the lookup
            // below.
            Assert.True(new HabilitacionCajeroManager().InsertUpdateCajeros(new Cajeros { CodSucursal = "01", CodUsuarioCajero = "0002", Activo = true, FechaHora = pFecha, MontoInicio = 100, CodUsuario = "0001", Turno = true, CodPuntoDeVenta = "01", CotizCompra = 6.86m, Terminal = "T1" }));
            // Uno uses First, which throws when the query returns no row.
            return Uno<int>($"SELECT NroHabilitacionCajero FROM SOLTENIX.Cajeros WHERE CodUsuarioCajero = '0002' AND FechaHora = '{pFecha:yyyyMMdd HH:mm}'");
        }
        #endregion

        #region Clientes
        [Fact]
        public void ClientesDelivery_BuscaPorCiTelefonoYApellido()
        {
            // Both surnames start with ZZA. D902 also has a second phone, 4455009, whose last
            // column is 0 while the other phones have 1.
            Sql(@"INSERT INTO SOLTENIX.ClientesDelivery (CodDelivery, Nombre, Paterno, Materno, Ci) VALUES ('D901', 'ANA', 'ZZAPATA', 'LIMA', '7788001'), ('D902', 'LUIS', 'ZZARATE', 'ROCA', '7788002');
                  INSERT INTO SOLTENIX.DireccionesDelivery VALUES ('D901', 1, '4455001', 1), ('D902', 1, '4455002', 1), ('D902', 2, '4455009', 0)");
            var manager = new ClientesDeliveryManager();

            // The CI goes in the first argument and the phone in the fifth. Each lookup must
            // return just the one matching client.
            Assert.Equal("D901", Columna(manager.FiltrarDatosClientesDelivery("7788001", "", "", "", "", "", false), "CodDelivery"));
            Assert.Equal("D902", Columna(manager.FiltrarDatosClientesDelivery("", "", "", "", "4455002", "", false), "CodDelivery"));
            // Columna joins an empty table to an empty string and returns null only for a null
            // table, so "" here means a table with no rows.
            Assert.Equal("", Columna(manager.FiltrarDatosClientesDelivery("", "", "", "", "4455009", "", false), "CodDelivery")); // inactive phone
            // A surname fragment in the second argument finds both clients. The expected string
            // also fixes their order, D901 before D902.
            Assert.Equal("D901,D902", Columna(manager.FiltrarDatosClientesDelivery("", "ZZA", "", "", "", "", false), "CodDelivery"));
        }

        [Fact]
        public void ClienteEventual_SeGrabaYSeActualiza()
        {
            var manager = new ClientesEventualManager();
            var cliente = new ClientesEventualDto { Ci = "9900771", Nit = "9900771", Nombre = "PEDRO", RazonSocial = "PEDRO SRL", Fecha = DateTime.Now };

            // A Success of 0 is the good result in these Managers' replies. The second call sends
            // the same Ci and Nit with only Nombre changed and must succeed as an update, which
            // the read-back of PEDRO PABLO confirms.
            Assert.Equal(0, manager.Sp_ClientesEventualInsertUpdate(cliente, 1).Success);
            cliente.Nombre = "PEDRO PABLO";
            Assert.Equal(0, manager.Sp_ClientesEventualInsertUpdate(cliente, 1).Success);

            var leidos = new ClientesDeliveryManager().ObtieneNitRazonClienteEventualPorCi("9900771");
            Assert.Equal("PEDRO PABLO", Columna(leidos, "Nombre"));
            Assert.Equal("PEDRO SRL", Columna(leidos, "RazonSocial"));
        }
        #endregion

        #region Caja y reportes
        [Fact]
        public void Cajero_SeHabilitaVendeYCierra()
        {
            var fecha = new DateTime(2031, 3, 4, 9, 0, 0);
            int nro = Habilita(fecha);
            int idFactur = (int)Vende(nro, true).Rows[0]["IdFactur"];

            // 250.5 is stored as DeclaradoBs and -1.25 as Diferencia. The query below checks both,
            // together with the closed, inactive state and a closing time.
            Assert.True(new CierreCajaManager().SpInsertUpdateCierreCajero(nro, "01", 250.5m, 10m, -1.25m));

            Assert.Equal(-1.25m, Uno<decimal>($"SELECT Diferencia FROM SOLTENIX.Cajeros WHERE NroHabilitacionCajero = {nro} AND Cerrado = 1 AND Activo = 0 AND DeclaradoBs = 250.5 AND FechaHoraCerrado IS NOT NULL"));

            // Closing the session moves its sale: the row appears in Factur with Jornalizado set
            // and is gone from FacturTemp. The two counts together show a move rather than a copy.
            Assert.Equal(1, Uno<int>($"SELECT COUNT(*) FROM SOLTENIX.Factur WHERE CodSucursal = '01' AND IdFactur = {idFactur} AND Jornalizado = 1"));
            Assert.Equal(0, Uno<int>($"SELECT COUNT(*) FROM SOLTENIX.FacturTemp WHERE CodSucursal = '01' AND IdFactur = {idFactur}"));
            // An unknown session number makes the call return false instead of throwing.
            Assert.False(new CierreCajaManager().SpInsertUpdateCierreCajero(999999, "01", 0, 0, 0)); // no such session
        }

        [Fact]
        public void Reporte_CajerosCerradosConSusTipos()
        {
            var fecha = new DateTime(2031, 3, 5, 8, 30, 0);
            // The session is inserted directly, already closed and inactive, with its own number
            // 880001 and a date no other test uses. The report for that date should therefore hold
            // exactly this row.
            Sql("INSERT INTO SOLTENIX.Cajeros (CodSucursal, NroHabilitacionCajero, CodUsuarioCajero, Activo, FechaHora, MontoInicio, Cerrado, DeclaradoBs, DeclaradoUs, Turno, CodPuntoDeVenta, CierreTurno, CotizCompra, Diferencia) " +
                "VALUES ('01', 880001, '0002', 0, '20310305 08:30', 120.50, 1, 300.75, 20, 0, '01', 0, 6.86, 0)");

            // Single throws unless the call returns exactly one cashier.
            var cajero = new CajerosManager().ObtenerCajerosParaCierreCaja(fecha, false, "01", false).Single();

            Assert.Equal(880001, cajero.NroHabilitacionCajero);
            Assert.Equal(300.75m, cajero.DeclaradoBs);
            Assert.Equal(120.50m, cajero.MontoInicio);
            Assert.False(cajero.Turno);
            Assert.Equal(fecha, cajero.FechaHora);
            // The name is not in the inserted row; the report takes it from the existing person
            // row of user 0002.
            Assert.Equal("CAJERO PRUEBA UNO", cajero.NombreCompleto);
        }

        [Fact]
        public void Reporte_DiferenciaDeConteoPorDiaYTotalDeSucursal()
        {
            // 10 + 5 + 2 - 1 - 1 = 15 available, 4 left: 11 used; 12 sold gives 1. Next day 4 - 2 used, 2 sold: 0.
            Sql(@"INSERT INTO SOLTENIX.ExistenciaDiaria (CodSucursal, Fecha, CodPlantilla, CodInsumo, Inicial, CantIngreso, CantTraspaso, CantDesperdiciada, CantRefrigerio, CantControlCalidad, InventarioFinal, Uso, Ventas, Diferencia, CantVerificada, Procesado)
                  VALUES ('01', '20310901', '01', 'T902', 10, 5, 2, 1, 1, 0, 4, 11, 12, 1, 4, 1), ('01', '20310902', '01', 'T902', 4, 0, 0, 0, 0, 0, 2, 2, 2, 0, 2, 1);
                  INSERT INTO SOLTENIX.ConteoPlantilla (CodSucursal, Fecha, CodPlantilla, Confirmado) VALUES ('01', '20310901', '01', 1), ('01', '20310902', '01', 1)");

            var filas = new ExistenciaDiariaManager().ReporteDiferenciaConteo(new DateTime(2031, 9, 1), new DateTime(2031, 9, 2), "T902");

            // Rows come newest day first, followed by a total row whose FECHA is null.
            Assert.Equal(new DateTime?[] { new DateTime(2031, 9, 2), new DateTime(2031, 9, 1), null }, filas.Select(f => f.FECHA));
            // The total's DIFERENCIA is the two days' 1 + 0 = 1.
            Assert.Equal(new[] { 0m, 1m, 1m }, filas.Select(f => f.DIFERENCIA));
            // The total's INICIAL adds both days' opening stock: 10 + 4 = 14.
            Assert.Equal(new[] { 4m, 10m, 14m }, filas.Select(f => f.INICIAL));
            // Every row, the total included, carries the branch name, which the inserted rows do
            // not hold.
            Assert.All(filas, f => Assert.Equal("SUCURSAL PRADO", f.NOMBRE_SUCURSAL));
        }

        [Fact]
        public void Eventos_TotalAsignadoMenosProgramado()
        {
            // For event 8801, product 101001 has assignments of 7 and 3 and a scheduled 4. Insumo
            // 102001 has an assignment of 5 and nothing scheduled.
            Sql(@"INSERT INTO SOLTENIX.AsignacionProductosInsumos VALUES (880001, 8801, '01', '20310101', 7, '101001', NULL), (880002, 8801, '01', '20310101', 3, '101001', NULL), (880003, 8801, '01', '20310101', 5, NULL, '102001');
                  INSERT INTO SOLTENIX.CronogramaEventos (CodEvento, CronogramaEventosId, CodSucursal, Cantidad, CodProducto, CodInsumo, FechaRegistro) VALUES (8801, 880001, '01', 4, '101001', NULL, '20310101')");
            var manager = new EventosManager();

            // For the product, 7 + 3 assigned minus 4 scheduled gives 6.
            Assert.Equal(6, manager.ObetenrTotalAsignacionCronograma(8801, "101001", "", "01"));
            // With the product empty and the insumo given, 5 assigned minus nothing scheduled
            // gives 5.
            Assert.Equal(5, manager.ObetenrTotalAsignacionCronograma(8801, "", "102001", "01"));
        }
        #endregion

        #region Almacen
        [Fact]
        public void Almacen_IngresoYSalidaEnElKardex()
        {
            // The stock row starts with 50 of T901, which the final check builds on: 50 + 10 - 3 =
            // 57.
            Sql(@"INSERT INTO SOLTENIX.StockInsumo (CodInsumo, CodInsumoPadre, Articulo, Activo, CodSap) VALUES ('T901', '102', 'CEBOLLA', 1, 'IN-T901');
                  INSERT INTO SOLTENIX.StockInsumoSaldoActual VALUES ('01', 50, 'T901', 0, 100)");
            var manager = new IngresoSalidasAlmacenManager();
            var fecha = new DateTime(2031, 5, 6);
            // One entry of 10 with motive 01 and one exit of 3 with motive 02. The stock list
            // passes the quantity signed (+10, -3), while the detail keeps it positive and Ingreso
            // gives the direction.
            foreach (var (ingreso, motivo, cantidad) in new[] { (true, "01", 10m), (false, "02", 3m) })
                Assert.Equal("OK", manager.InsertUpdateIngresoSalidasAlmacen(
                    new IngresoSalidasAlmacenDto { CodSucursal = "01", Ingreso = ingreso, Fecha = fecha, CodUsuario = "0001", CodMotivo = motivo, Referencia = "PRUEBA" },
                    new List<IngresoSalidasAlmacenDetalleDto> { new IngresoSalidasAlmacenDetalleDto { CodSucursal = "01", Ingreso = ingreso, CodInsumo = "T901", Fecha = fecha, Cantidad = cantidad } },
                    new List<StockInsumoSaldoActualDto> { new StockInsumoSaldoActualDto { CodSucursal = "01", CodInsumo = "T901", Cantidad = ingreso ? cantidad : -cantidad } }));

            // Dates go in as yyyyMMdd strings, and both bounds are the day of the movements.
            var kardex = new KardexManager().KardexLIst("20310506", "20310506", "T901", "01");

            Assert.Equal("SALDO INICIAL,INGRESO,SALIDA,SALDO FINAL", Columna(kardex, "TIPO"));
            // The kardex balance is built from the day's movements, starting at 0: 0 + 10 = 10,
            // then 10 - 3 = 7, and the final row repeats 7. Formatting with F4 and the invariant
            // culture keeps the text independent of decimal scale and machine culture.
            Assert.Equal("0.0000,10.0000,7.0000,7.0000", string.Join(",", kardex.Rows.Cast<DataRow>().Select(r => ((decimal)r["SALDO"]).ToString("F4", System.Globalization.CultureInfo.InvariantCulture))));
            Assert.Equal("IN-T901", kardex.Rows[0]["COD_SAP"]);
            Assert.Equal(57m, Uno<decimal>("SELECT Cantidad FROM SOLTENIX.StockInsumoSaldoActual WHERE CodInsumo = 'T901'"));
        }
        #endregion

        #region Vales
        [Fact]
        public void Vales_LiberadosSeListanPorSerieYSeAnulan()
        {
            var manager = new ValesLiberadoManager();
            var inicio = new DateTime(2031, 6, 1);
            // Two vouchers, CodVale 1 and 2, of series SRT9 and batch 8801. Each is worth 50 and
            // has its own CodValeQr, 880001 and 880002.
            var vales = Enumerable.Range(1, 2).Select(i => new ValeLiberadoDto { CodReferencia = "SRT9", CodVale = i, CodTipoVale = "1", CodCliente = "C901", NumLiberado = 8801, Valor = 50, FechaInicio = inicio, FechaExpiracion = inicio.AddMonths(1), Autorizado = true, CodUsuario = "0001", CodValeQr = 880000 + i }).ToList();

            Assert.Equal("OK", manager.InsertValesLiberados(vales, new List<ValeProductoDto>()));
            // The client's vouchers group into a single series carrying the reference, batch and
            // start date inserted.
            var serie = manager.ObtenerValesSeries("C901").Single();
            Assert.Equal(("SRT9", 8801, inicio), (serie.CodReferencia, serie.NumLiberado, serie.FechaInicio));
            // Both vouchers come back when filtered by client, reference, start date and batch.
            Assert.Equal(2, manager.ObtenerdatosValesLiberados("C901", "SRT9", inicio, 0, 8801).Count);
            // The series' last value voucher, and none for a reference that is only part of its name.
            Assert.Equal((2, 0), (manager.ObtieneUltimoLiberadoValor("C901", "SRT9"), manager.ObtieneUltimoLiberadoValor("C901", "RT9")));

            // Annulling by client, reference, batch and start date removes the series from the
            // list and leaves no current vouchers for C901.
            Assert.Equal(0, manager.AnulaLoteVale(new LotesValesDto { CodCliente = "C901", CodReferencia = "SRT9", NumLiberado = 8801, FechaInicio = inicio }).Success);
            Assert.Empty(manager.ObtenerValesSeries("C901"));
            Assert.Equal(0, Uno<int>("SELECT COUNT(*) FROM SOLTENIX.ValesLiberadosVigentes WHERE CodCliente = 'C901'"));
        }

        [Fact]
        public void Vales_LotesSeRegistranYSeAnulan()
        {
            var manager = new ValesLiberadoManager();
            var inicio = new DateTime(2031, 7, 1);
            // Three vouchers of batch 8802, each with 2 of product 101001, and no control rows
            // yet.
            var lote = new EntidadesValesLiberadosLotesDto
            {
                ValesLiberadosLotes = Enumerable.Range(1, 3).Select(i => new ValeLiberadoDto { CodReferencia = "LTT9", CodVale = i, CodTipoVale = "2", CodCliente = "C902", NumLiberado = 8802, FechaInicio = inicio, FechaExpiracion = inicio.AddMonths(2), Autorizado = true, CodUsuario = "0001" }).ToList(),
                ValesProductos = Enumerable.Range(1, 3).Select(i => new ValeProductoDto { CodReferencia = "LTT9", CodVale = i, CodCliente = "C902", CodProducto = "101001", Cantidad = 2 }).ToList(),
                ValesLiberadosControlLotes = new List<ValesLiberadosControlLotesDto>()
            };

            // Action 1 registers the batch, and Data returns "3", the count of vouchers sent.
            var registro = manager.ValesLiberadosLotesInsertUpdate(lote, 1);
            Assert.Equal((0, "3"), (registro.Success, registro.Data));
            var lotes = new ValesLiberadosLotesManager();
            var control = lotes.GetValesLiberadosControlLotes(false, "C902").Single();
            // FechaInicio comes back as text in day/month/year form.
            Assert.Equal(("LTT9", 8802, "01/07/2031", false), (control.CodReferencia, control.NumLiberado, control.FechaInicio, control.ValePorValor));
            // Grouping the batch's product rows by product gives a single group of 3 × 2 = 6.
            Assert.Equal(new[] { 6 }, lotes.GetValesProductosLotes("C902").GroupBy(p => p.CodProducto).Select(g => g.Sum(p => p.Cantidad)));

            // Action 3 takes the control row just read. Afterwards neither the control list nor
            // the batch list holds anything for C902.
            lote.ValesLiberadosControlLotes = new List<ValesLiberadosControlLotesDto> { control };
            Assert.Equal(0, manager.ValesLiberadosLotesInsertUpdate(lote, 3).Success);
            Assert.Empty(lotes.GetValesLiberadosControlLotes(false, "C902"));
            Assert.Empty(lotes.GetValesLiberadosLotes("C902"));
        }
        #endregion

        #region Facturacion
        [Fact]
        public void Factura_SeGrabaConElCodigoDeControlDeLaDosificacion()
        {
            // Cashier session 0 and invoice number 0: the sale is saved without a session, and the
            // save assigns the number.
            var factura = Vende(0, false).Rows[0];

            Assert.True((int)factura["Factura"] > 0);
            Assert.Equal("290401100063", factura["NumAutorizacion"]);
            Assert.Equal(50m, factura["Monto"]);
            Assert.Equal("1/4 POLLO", factura["Articulo"]);
            // The control code is computed again from the authorization number, invoice number,
            // NIT, the date as yyyyMMdd, the amount and the key returned in Llave. It must equal
            // the stored CodControl.
            Assert.Equal(CodigoControl.Codigo_Control("290401100063", (int)factura["Factura"], "4189179011", DateTime.Today.ToString("yyyyMMdd"), 50m, (string)factura["Llave"]), factura["CodControl"]);
            Assert.Equal(0.5m, Uno<decimal>($"SELECT Cantidad FROM SOLTENIX.MaterialUsoProduccionTemporal WHERE IdFactur = {factura["IdFactur"]}"));
        }

        [Fact]
        public void Factura_SeAnulaYSeReimprimeAnulada()
        {
            // Saved with pSfe set; the whole returned table is what the cancellation below takes
            // as input.
            var venta = Vende(0, true);

            var anulada = new AnulacionFacturaManager().AnularFacturaSinjornalizarSFE(venta, "0001", "ERROR DE CAJA", "01", false, true);

            Assert.Equal("A", Columna(anulada, "Estado"));
            Assert.Equal(venta.Rows[0]["IdFactur"], anulada.Rows[0]["IdFactur"]);
            Assert.Equal(2m, anulada.Rows[0]["CantidadProd"]);
            // Cancelling also deletes the 0.5 material row the sale wrote.
            Assert.Equal(0, Uno<int>($"SELECT COUNT(*) FROM SOLTENIX.MaterialUsoProduccionTemporal WHERE IdFactur = {venta.Rows[0]["IdFactur"]}"));
        }
        #endregion

        #region Cocina y SFE
        [Fact]
        public void PantallaCocina_ListaYEntregaComandas()
        {
            var ahora = DateTime.Now;
            // Orders 8801 and 8802 each get two products. FechaHora is now plus (order - 8802)
            // minutes, so 8801 is one minute older than 8802.
            Assert.True(new FacturacionManager().InsertaComandasEnPantalla(new[] { 8801, 8802 }.SelectMany(c => new[] { "101001", "102001" }.Select(p =>
                new ComandasEnPantallaDto { Comanda = c, Cantidad = 1, CodProducto = p, FechaHora = ahora.AddMinutes(c - 8802), Pantalla = "PT9", CodPuntoDeVenta = "01", Factura = c })).ToList()));
            var manager = new PantallaCocinaManager();

            // The screen list comes oldest first, one row per product.
            Assert.Equal("8801,8801,8802,8802", Columna(manager.ObtieneComandasenPantalla("PT9"), "Comanda"));
            // Delivering order 8801 touches its two rows, reported as "2" in Data.
            var entrega = manager.ModificaComandasenPantalla(8801, "01", "PT9", 0);
            Assert.Equal((0, "2"), (entrega.Success, entrega.Data));
            // A second delivery of the same order finds nothing left and answers Success 1.
            Assert.Equal(1, manager.ModificaComandasenPantalla(8801, "01", "PT9", 0).Success);
            Assert.Equal("8802,8802", Columna(manager.ObtieneComandasenPantalla("PT9"), "Comanda"));
        }

        [Fact]
        public void Contingencia_EventoSeAbreVerificaYCierra()
        {
            var manager = new ContingenciaManager();
            var evento = new EventoContingenciaDto { CodSucursal = "T9", CodigoEvento = 2, CodigoCufd = "CUFD-T9", FechaInicio = new DateTime(2031, 8, 1, 10, 0, 0), Cafc = "CAFC-T9" };

            var alta = manager.InsertaEventoContingencias(evento);
            // Data is the new event's EventoContingenciaId, 1, which the close below needs.
            Assert.Equal((0, "1"), (alta.Success, alta.Data));
            // While the event is open, verification answers Success 0 with the event serialized as
            // JSON in Data.
            var abierto = manager.VerificaEventoContingencias(evento);
            Assert.Equal(0, abierto.Success);
            var leido = JsonConvert.DeserializeObject<EventoContingenciaDto>(abierto.Data);
            Assert.Equal(("T9", 1, 2, "CAFC-T9", evento.FechaInicio, false), (leido.CodSucursal, leido.EventoContingenciaId, leido.CodigoEvento, leido.Cafc, leido.FechaInicio, leido.Cerrado));
            Assert.Contains(manager.ObtenerListaEventoContingencia(3, true, 1), e => e.CodSucursal == "T9" && e.CodigoCufd == "CUFD-T9");

            // Closing goes by the id returned at creation. Afterwards verification answers 1, as
            // no open event remains, and the row's Cerrado is set.
            evento.EventoContingenciaId = 1;
            Assert.Equal(0, manager.CerrarEventoContingencias(evento).Success);
            Assert.Equal(1, manager.VerificaEventoContingencias(evento).Success);
            Assert.True(Uno<bool>("SELECT Cerrado FROM SOLTENIX.Sfe_EventoContingencias WHERE CodSucursal = 'T9'"));
        }
        #endregion
    }
}
