/*
 * Exercises the managers for stock, recipes, events, kardex, count templates, supply reports,
 * prices and supplier orders against the live database. Each test first inserts its own products,
 * supplies, invoices and movements through raw SQL helpers, then calls a manager as the program
 * would. Returned DataTables are flattened by Campos and Filas into strings, and stored effects
 * are read back with single-value queries. Several tests run a chain in which later calls read
 * what earlier calls wrote, for example an event that is registered, assigned, scheduled, emptied
 * and closed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Xunit;

using static Soltenix.Tests.Consultas;

namespace Soltenix.Tests
{
    /// <summary>
    /// Soltenix.Gestor's stock, recipe, event and inventory jobs that no screen reaches, called as a
    /// program would (new XxxManager() on ConexionBDCOI's settings) on rows each test inserts: codes starting with 8,
    /// dates in 2034.
    /// </summary>
    [Collection("Sql")]
    public class LibreriaInventarioTests
    {
        #region Ayudas
        /// <summary>
        /// Joins the named columns with "|". Decimal values get up to four fractional digits, no
        /// trailing zeros and invariant culture, so 12.0000 becomes "12" and 5.5000 becomes "5.5";
        /// everything else goes through Convert.ToString, so DBNull turns into an empty string.
        /// </summary>
        static string Campos(DataRow r, params string[] cols) => string.Join("|", cols.Select(c => r[c] is decimal d ? d.ToString("0.####", System.Globalization.CultureInfo.InvariantCulture) : Convert.ToString(r[c])));
        /// <summary>
        /// Builds one Campos string per row and joins the rows with commas in the table's own
        /// order, so every assert on it also checks row order.
        /// </summary>
        static string Filas(DataTable t, params string[] cols) => string.Join(",", t.Rows.Cast<DataRow>().Select(r => Campos(r, cols)));
        /// <summary>A product (unit, reference quantity given) made of supplies (unit KILOGRAMO, supplier 8PR) by its recipe.</summary>
        static void Receta(string producto, int referencia, params (string insumo, decimal cantidad)[] insumos) =>
            Sql($"INSERT INTO SOLTENIX.StockProducto (CodProducto, CodProductoPadre, Activo, Articulo, Precio, CodUnidad, CodSap, CantidadReferencia, Extra, Refrigerio) VALUES ('{producto}', '101', 1, 'PRODUCTO {producto}', 30, '01', 'PT{producto}', {referencia}, 0, 0);" +
                string.Concat(insumos.Select(i => $"INSERT INTO SOLTENIX.StockInsumo (CodInsumo, CodInsumoPadre, Articulo, Activo, CodUnidad, CodSap, CodProveedor) SELECT '{i.insumo}', '102', 'INSUMO {i.insumo}', 1, '02', 'IN-{i.insumo}', '8PR' WHERE NOT EXISTS (SELECT 1 FROM SOLTENIX.StockInsumo WHERE CodInsumo = '{i.insumo}');" +
                    $"INSERT INTO SOLTENIX.RecetasDetalle (CodProducto, CodInsumo, Cantidad, CodUsuario) VALUES ('{producto}', '{i.insumo}', {i.cantidad.ToString(System.Globalization.CultureInfo.InvariantCulture)}, '0001');")));

        /// <summary>An invoice of a cashier session of that day (at the given time, its shift already closed) whose sale used that much of a supply.</summary>
        static void VentaConInsumo(int id, string fechaHora, string insumo, decimal cantidad) =>
            Sql($"INSERT INTO SOLTENIX.Cajeros (CodSucursal, NroHabilitacionCajero, CodUsuarioCajero, Activo, FechaHora, MontoInicio, Cerrado, DeclaradoBs, DeclaradoUs, Turno, CodPuntoDeVenta, CierreTurno, CotizCompra, Diferencia, Terminal) " +
                $"VALUES ('01', {id}, '0002', 0, '{fechaHora}', 100, 1, 0, 0, 1, '01', 1, 6.86, 0, 'T1');" +
                "INSERT INTO SOLTENIX.Factur (CodSucursal, IdFactur, NumAutorizacion, Factura, Comanda, Fecha, Anotado, Descuento, Cobrado, Vale, FechaHoraRegistro, Estado, NroHabilitacionCajero, Moneda, CuentasXCobrar, Vales, Tarjeta, Cambio, Efectivo, CodUsuario) " +
                $"VALUES ('01', {id}, '290401100063', {id}, 1, '{fechaHora.Substring(0, 8)}', 10, 0, 10, 0, '{fechaHora}', 'V', {id}, 0, 0, 0, 0, 0, 10, '0002');" +
                $"INSERT INTO SOLTENIX.MaterialUsoProduccion VALUES (1, '01', {id}, '101001', '{insumo}', '01', '{fechaHora.Substring(0, 8)}', {cantidad.ToString(System.Globalization.CultureInfo.InvariantCulture)})");
        #endregion

        #region Productos
        [Fact]
        public void AdicionesYExtras_SeGrabanLeenYBorran()
        {
            var adiciones = new AdicionManager();
            // 8A2 is saved inactive; the single "8A" match below shows that ObtieneAdicion returns
            // only the active addition, with its name uppercased.
            Assert.Equal("OK", adiciones.InsertaModificaAdicion(new List<AdicionDisponibles> { new AdicionDisponibles { CodAdicion = "8A1", Nombre = "papas extra", Activo = true }, new AdicionDisponibles { CodAdicion = "8A2", Nombre = "arroz", Activo = false } }));
            Assert.Equal("PAPAS EXTRA", adiciones.ObtieneAdicion().Single(a => a.CodAdicion.StartsWith("8A")).Nombre);
            Assert.Equal("OK", adiciones.InsertaModificaAdicion(new List<AdicionDisponibles> { new AdicionDisponibles { CodAdicion = "8A2", Nombre = "arroz blanco", Activo = false } })); // an existing one is modified
            Assert.Equal("ARROZ BLANCO", Uno<string>("SELECT Nombre FROM SOLTENIX.AdicionDisponibles WHERE CodAdicion = '8A2'"));

            var extras = new ExtrasManager();
            // The two extras are saved by two different methods, and 8E2 names 801001 only as its
            // second product.
            Assert.Equal("OK", extras.InsertaModificaExtras(new List<Extras> { new Extras { CodExtra = "8E1", Titulo = "salsa", CodProducto = "801001", CodProducto2 = "" } }));
            Assert.True(extras.ModificaInsertaExtras(new List<Extras> { new Extras { CodExtra = "8E2", Titulo = "queso", CodProducto = "801002", CodProducto2 = "801001" } }, null));
            // Reading by product matches either product column, so both extras come back for
            // 801001.
            Assert.Equal("8E1,8E2", string.Join(",", extras.ObtieneExtraProducto("801001").Select(e => e.CodExtra).OrderBy(c => c)));
            Assert.True(extras.BorraExtraProducto("801001"));
            Assert.Equal("8E2", extras.ObtieneExtraProducto("801001").Single().CodExtra); // kept: 801001 is its second product only
        }

        [Fact]
        public void PresasYSodas_DelProductoSeReemplazanYBorran()
        {
            // Portions and drinks are first seeded as available rows, which the product lists
            // below refer to.
            Sql("INSERT INTO SOLTENIX.PresasDisponibles VALUES ('8P1', 'PIERNA', 1), ('8P2', 'ALA', 1); INSERT INTO SOLTENIX.SodasDisponibles VALUES ('8S1', 'COLA', 1)");
            var presas = new PresasManager();
            Assert.True(presas.ModificaInsertaPresas(new List<Presas> { new Presas { CodPresas = "8P1", Titulo = "pierna", CodProducto = "802001", CodProducto2 = "" } }));
            // The second argument names the product whose portions get replaced: 8P1 is dropped
            // and only 8P2 remains.
            Assert.Equal("OK", presas.InsertaModificaPresas(new List<Presas> { new Presas { CodPresas = "8P2", Titulo = "ala", CodProducto = "802001", CodProducto2 = "" } }, "802001"));
            Assert.Equal("OK", presas.InsertaModificaPresas(new List<Presas>(), "8020")); // another product: 802001 keeps its portions
            // After the replacement only 8P2 is left, with its title uppercased.
            Assert.Equal("8P2|ALA", string.Join(",", presas.ObtienePresasProducto("802001").Select(p => p.CodPresas + "|" + p.Titulo)));
            // The available list filters by code prefix, and both seeded portions match "8P".
            Assert.Equal(2, presas.ObtieneListaPresasDisponibles("8P").Count);
            Assert.True(presas.BorraPresasProducto("802001"));
            Assert.Empty(presas.ObtienePresasProducto("802001"));

            var sodas = new SodasManager();
            // Drinks follow the same replace-by-product rule as portions, but this method returns
            // bool instead of "OK".
            Assert.True(sodas.ModificaInsertaSodas(new List<Sodas> { new Sodas { CodSodas = "8S1", Titulo = "cola", CodProducto = "802001", CodProducto2 = "" } }, "802001"));
            Assert.True(sodas.ModificaInsertaSodas(new List<Sodas>(), "8020")); // another product: 802001 keeps its drinks
            Assert.Equal("COLA", sodas.ObtieneListaSodasProducto("802001").Single().Titulo);
            // Available drinks expose Nombre while the product's drinks expose Titulo; both hold
            // the uppercased name.
            Assert.Equal("COLA", sodas.ObtieneListaSodasDisponibles("8S").Single().Nombre);
            Assert.True(sodas.BorraSodasProducto("802001"));
            Assert.Empty(sodas.ObtieneListaSodasProducto("802001"));
        }
        #endregion

        #region Eventos
        [Fact]
        public void Eventos_SeGrabaAsignaProgramaYCierra()
        {
            // The recipe says 2 units of 803001 take 0.5 kg of 8I301 and 1 kg of 8I302, so one
            // unit needs 0.25 and 0.5.
            Receta("803001", 2, ("8I301", 0.5m), ("8I302", 1m));
            var fecha = new DateTime(2034, 3, 1);
            var manager = new EventosManager();
            // ObtieneNumeroEvento gives the number the next saved event will take; saving uses it,
            // so the following call returns one more.
            int numero = manager.ObtieneNumeroEvento();
            Assert.Equal("OK", manager.InsertUpdateEventos(new Eventos { FechaRegistro = fecha, NombreEvento = "BODA 8", FechaEvento = "01/03/2034", Nit = "8001", RazonSocial = "NOVIOS" },
                new List<ProductosEventos> { new ProductosEventos { CodProducto = "803001", Cantidad = 10, FechaRegistro = fecha } }));
            Assert.Equal(numero + 1, manager.ObtieneNumeroEvento());
            // Pending events show the number and " - " in front of the name.
            Assert.Equal(numero + " - BODA 8", manager.ObtenerEventosPendientes().First(e => e.CodEvento == numero).NombreEvento);
            // The event's product line comes back with the product's article name and the 10
            // ordered.
            Assert.Equal("PRODUCTO 803001|10", string.Join(",", manager.ObtenerPorductosPorEvento(numero).Select(p => p.Articulo + "|" + p.Cantidad)));
            // 10 units against a reference quantity of 2 scale the recipe by 5: 0.5 × 5 = 2.5 kg
            // of 8I301 and 1 × 5 = 5 kg of 8I302.
            Assert.Equal("INSUMO 8I301|2.5000|KILOGRAMO,INSUMO 8I302|5.0000|KILOGRAMO", string.Join(",", manager.ObtieneInsumosNecesariosDeProducto(10, "803001").OrderBy(i => i.CodInsumo)
                .Select(i => i.Articulo + "|" + i.Cantidad.ToString("F4", System.Globalization.CultureInfo.InvariantCulture) + "|" + i.DescripcionUnidad)));

            // The last flag tells a product line (true) from a supply line (false), and each call
            // carries lines of one kind only.
            Assert.True(manager.InsertaAsignacionProductosInsumos(new List<AsignacionProductosInsumos> { new AsignacionProductosInsumos { CodEvento = numero, CodSucursal = "01", FechaRegistro = fecha, Cantidad = 6, CodProducto = "803001" } }, numero, "01", true));
            Assert.True(manager.InsertaAsignacionProductosInsumos(new List<AsignacionProductosInsumos> { new AsignacionProductosInsumos { CodEvento = numero, CodSucursal = "01", FechaRegistro = fecha, Cantidad = 3, CodInsumo = "8I302" } }, numero, "01", false));
            // The expected 4 matches the 10 ordered less the 6 assigned to the branch.
            Assert.Equal(4, manager.ObetenrTotalEventosAsignacion(numero, "803001"));
            // Only branch 01 received lines, so it is the only branch of the event.
            Assert.Equal("01|SUCURSAL PRADO", string.Join(",", manager.ObtenerSucursalesPorEvento(numero).Select(s => s.CodSucursal + "|" + s.NombreSucursal)));
            // The branch listing gives the supply line first and then the product line, each with
            // its assigned quantity.
            Assert.Equal("INSUMO 8I302|3,PRODUCTO 803001|6", string.Join(",", manager.ObtieneProductosInsumosporEventoySucursal(numero, "01").Select(p => p.Articulo + "|" + p.Cantidad)));
            // The branch's mail address comes from the seeded branch data, and exactly one branch
            // gets mail.
            Assert.Equal("prado@soltenix.local", manager.CorreosSucursalesParaEventos(numero).Single().Correo1);
            Assert.Equal("PRODUCTO 803001|SUCURSAL PRADO,INSUMO 8I302|SUCURSAL PRADO", string.Join(",", manager.ObtieneSucursalesResumenEvento(numero).Select(s => s.Articulo + "|" + s.NombreSucursal)));
            // Both summaries return DataTables; the product summary carries the SAP code that the
            // Receta helper wrote as "PT" plus the product code.
            Assert.Equal("BODA 8", manager.ObtenerResumenEvento(numero).Rows[0]["NombreEvento"]);
            Assert.Equal("PT803001", manager.ObtenerResumenProductosEvento(numero).Rows[0]["CodSap"]);

            // The schedule sends 4 of the product and 1 kg of the supply to branch 01; saving it
            // also writes the kitchen order checked below.
            Assert.True(manager.InsertaCronogramaEventos(new List<CronogramaEventos> {
                new CronogramaEventos { CodEvento = numero, CodSucursal = "01", Cantidad = 4, CodProducto = "803001", Encargado = "JUAN", Ruta = "R1", HoraSalida = "10:00", HoraLlegada = "11:00", FechaRegistro = fecha },
                new CronogramaEventos { CodEvento = numero, CodSucursal = "01", Cantidad = 1, CodInsumo = "8I302", Encargado = "JUAN", Ruta = "R1", HoraSalida = "10:00", HoraLlegada = "11:00", FechaRegistro = fecha } }, numero));
            Assert.Equal("PRODUCTO 803001|4,INSUMO 8I302|1", string.Join(",", manager.ObtieneCronogramaCodEvento(numero).Select(c => c.Articulo + "|" + c.Cantidad)));
            var total = manager.ObtieneCronogramaTotalGeneral(numero, "01").Single();
            Assert.Equal((2, 2), (total.TotalProductos, total.TotalInsumos));
            // kitchen order: 4 of 803001 need 1 kg of 8I301 and 2 kg of 8I302, plus the 1 kg of 8I302 sent as it is
            Assert.Equal((1m, 3m), (Uno<decimal>($"SELECT Cantidad FROM SOLTENIX.PedidoEventos WHERE CodEvento = {numero} AND CodInsumo = '8I301'"), Uno<decimal>($"SELECT Cantidad FROM SOLTENIX.PedidoEventos WHERE CodEvento = {numero} AND CodInsumo = '8I302'")));

            // Deleting the branch's assignment empties the branch summary; closing the event then
            // takes it off the pending list.
            Assert.True(manager.DeleteAsignacionProductosInsumos(numero, "01"));
            Assert.Empty(manager.ObtieneSucursalesResumenEvento(numero));
            Assert.True(manager.ActualizaEventosFInalizados(numero));
            Assert.DoesNotContain(manager.ObtenerEventosPendientes(), e => e.CodEvento == numero);
        }

        [Fact]
        public void EventosSucursal_LoProgramadoSeDesagregaYSeEnvia()
        {
            // One unit of 803101 uses 0.5 / 2 = 0.25 kg of 8I311.
            Receta("803101", 2, ("8I311", 0.5m));
            // The event is seeded already assigned and scheduled for branch 01: 6 of the product
            // (note FRIO) and 2 of the supply, with a balance of 20 for the supply.
            Sql(@"INSERT INTO SOLTENIX.Eventos (CodEvento, FechaRegistro, Generado, NombreEvento, FechaEvento, Enviado) VALUES (88311, '20340302', 0, 'CENA 8', '02/03/2034', 0);
                  INSERT INTO SOLTENIX.AsignacionProductosInsumos VALUES (883111, 88311, '01', '20340302', 6, '803101', NULL), (883112, 88311, '01', '20340302', 2, NULL, '8I311');
                  INSERT INTO SOLTENIX.CronogramaEventos (CodEvento, CronogramaEventosId, CodSucursal, Cantidad, CodProducto, CodInsumo, Encargado, Ruta, HoraSalida, HoraLlegada, FechaRegistro, Nota) VALUES
                      (88311, 883111, '01', 6, '803101', NULL, 'ANA', 'R2', '09:00', '09:30', '20340302', 'FRIO'), (88311, 883112, '01', 2, NULL, '8I311', 'ANA', 'R2', '09:00', '09:30', '20340302', NULL);
                  INSERT INTO SOLTENIX.StockInsumoSaldoActual VALUES ('01', 20, '8I311', 0, 100)");
            var manager = new EventosSucursalManager();
            // The day is passed as dd/MM/yyyy text, the same form stored in FechaEvento.
            Assert.Equal("88311", Columna(manager.ObtieneEventosPorFecha("02/03/2034"), "CodEvento"));
            var programado = manager.ObtieneProductosInsumosByEvento(88311);
            // Upper-casing makes the boolean text compare the same in any casing; neither line has
            // been sent yet, and the supply line has no note.
            Assert.Equal("8I311|2||FALSE,803101|6|FRIO|FALSE", string.Join(",", programado.Rows.Cast<DataRow>().Select(r => $"{r["Codigo"]}|{r["Cantidad"]}|{r["Nota"]}|{r["Enviado"]}".ToUpper())));
            // The repeated product is merged: 6 + 2 = 8 units at 0.25 each give one line of 2 kg.
            var insumos = manager.DesagragadoProductos(new List<DesagragadoProductoDto> { new DesagragadoProductoDto { CodProducto = "803101", Cantidad = 6 }, new DesagragadoProductoDto { CodProducto = "803101", Cantidad = 2 } });
            Assert.Equal("8I311|2.0000", string.Join(",", insumos.Select(i => i.CodInsumo + "|" + i.Cantidad.ToString("F4", System.Globalization.CultureInfo.InvariantCulture))));

            DateTime ahora = new DateTime(2034, 3, 2, 9, 0, 0);
            // The product line is sent together with a stock exit of 4 for the supply, passing the
            // balance left after it, 20 − 4 = 16.
            Assert.Equal("OK", manager.InsertUpdateEventosSucursal(new List<EnviaEvento> {
                    new EnviaEvento { CodSucursal = "01", CodEvento = 88311, NombreEvento = "CENA 8", FechaEvento = "02/03/2034", CodProducto = "803101", Cantidad = 6, HoraSalida = "09:00", HoraLlegada = "09:30", Encargado = "ANA", Ruta = "R2", Enviado = true, FechaRegistro = ahora } },
                new List<IngresoSalidasAlmacenDetalle> { new IngresoSalidasAlmacenDetalle { CodSucursal = "01", Ingreso = false, CodInsumo = "8I311", Fecha = ahora, Cantidad = 4, SaldoActual = 16 } }, "01", "0001"));
            Assert.Equal(16m, Uno<decimal>("SELECT Cantidad FROM SOLTENIX.StockInsumoSaldoActual WHERE CodSucursal = '01' AND CodInsumo = '8I311'"));
            // The exit's header carries reference Eventos and reason 06.
            Assert.Equal("Eventos|06", Uno<string>("SELECT TOP 1 Referencia + '|' + CodMotivo FROM SOLTENIX.IngresoSalidasAlmacen A JOIN SOLTENIX.IngresoSalidasAlmacenDetalle D ON A.CodSucursal = D.CodSucursal AND A.NroIngresoSalida = D.NroIngresoSalida AND A.Ingreso = D.Ingreso WHERE D.CodInsumo = '8I311'"));
            Assert.Equal("8I311", Columna(manager.ObtieneProductosInsumosByEvento(88311), "Codigo")); // the product went out
        }

        [Fact]
        public void EventosSucursal_ElMismoInsumoEnDosSucursalesSaleUnaVezPorSucursal()
        {
            // One unit of 803201 uses 1 kg of 8I321.
            Receta("803201", 1, ("8I321", 1m));
            // The same supply is assigned and scheduled for branch 01 (2, FRIO) and central 00 (3,
            // CALIENTE).
            Sql(@"INSERT INTO SOLTENIX.Eventos (CodEvento, FechaRegistro, Generado, NombreEvento, FechaEvento, Enviado) VALUES (88321, '20340303', 0, 'CENA 9', '03/03/2034', 0);
                  INSERT INTO SOLTENIX.AsignacionProductosInsumos VALUES (883211, 88321, '01', '20340303', 2, NULL, '8I321'), (883212, 88321, '00', '20340303', 3, NULL, '8I321');
                  INSERT INTO SOLTENIX.CronogramaEventos (CodEvento, CronogramaEventosId, CodSucursal, Cantidad, CodProducto, CodInsumo, Encargado, Ruta, HoraSalida, HoraLlegada, FechaRegistro, Nota) VALUES
                      (88321, 883211, '01', 2, NULL, '8I321', 'ANA', 'R2', '09:00', '09:30', '20340303', 'FRIO'), (88321, 883212, '00', 3, NULL, '8I321', 'ANA', 'R2', '09:00', '09:30', '20340303', 'CALIENTE')");
            var programado = new EventosSucursalManager().ObtieneProductosInsumosByEvento(88321);
            // Each branch keeps its own line with its own quantity and note; the supply is not
            // merged across branches.
            Assert.Equal("SUCURSAL PRADO|2|FRIO,CENTRAL|3|CALIENTE", Filas(programado, "NombreSucursal", "Cantidad", "Nota"));
        }
        #endregion

        #region Kardex
        [Fact]
        public void Kardex_MovimientosPorTipoYStockInicialDelMes()
        {
            Receta("804001", 1, ("8I401", 1m));
            // Template 8PL4 holds 8I401. The day has an entry of 12 and an exit of 2, leaving
            // balances of 12 and then 10, and the month opens with a processed count that verified
            // 5.5.
            Sql(@"INSERT INTO SOLTENIX.Plantilla VALUES ('8PL4', 'PLANTILLA KARDEX', 1); INSERT INTO SOLTENIX.PlantillaStock VALUES ('8PL4', '8I401', 1);
                  INSERT INTO SOLTENIX.IngresoSalidasAlmacen (CodSucursal, NroIngresoSalida, Ingreso, Fecha, NumFactura, CodUsuario, CodMotivo, CodProveedor, Referencia) VALUES ('01', 884001, 1, '20340405 08:15', 884001, '0001', '01', NULL, 'COMPRA 8'), ('01', 884002, 0, '20340405 09:00', 884002, '0001', '02', NULL, 'MERMA 8');
                  INSERT INTO SOLTENIX.IngresoSalidasAlmacenDetalle VALUES ('01', 884001, 1, '8I401', '20340405 08:15', 12, 12), ('01', 884002, 0, '8I401', '20340405 09:00', 2, 10);
                  INSERT INTO SOLTENIX.ExistenciaDiaria (CodSucursal, Fecha, CodPlantilla, CodInsumo, Inicial, InventarioFinal, Uso, Ventas, Diferencia, CantVerificada, Procesado) VALUES ('01', '20340401', '8PL4', '8I401', 0, 5, 0, 0, 0, 5.5, 1)");
            var manager = new KardexManager();
            // The arguments are the from and to days as yyyyMMdd, the supply, the branch, a reason
            // code (empty here) and the movement kind.
            var ingresos = manager.ProfundidadKardexList("20340405", "20340405", "8I401", "01", "", "INGRESO");
            // The entry row gives the movement number as CODIGO, reason 01 as INGRESO POR COMPRA,
            // the date as dd/MM/yyyy and the time as HH:mm in its own column.
            Assert.Equal("884001|INGRESO POR COMPRA|12|KILOGRAMO|05/04/2034|08:15|0001|COMPRA 8", Campos(ingresos.Rows.Cast<DataRow>().Single(), "CODIGO", "DESCRIPCION", "CANTIDAD", "UMEDIDA", "FECHA", "HORA", "USUARIO", "REFERENCIA"));
            // Reason 02 matches the exit movement 884002.
            Assert.Equal("884002", Columna(manager.ProfundidadKardexList("20340405", "20340405", "8I401", "01", "02", "SALIDA"), "CODIGO"));
            // No exit with reason 06 exists that day, so the table is empty.
            Assert.Equal(0, manager.ProfundidadKardexList("20340405", "20340405", "8I401", "01", "06", "SALIDA").Rows.Count);

            // Although it is called with branch "00" and a time in the afternoon, the call is
            // expected to return branch 01's verified 5.5 for the month, under the template's name
            // and the supply's family.
            var inicial = manager.StockInicialesMes(new DateTime(2034, 4, 1, 17, 0, 0), "8PL4", "00").Rows.Cast<DataRow>().Single();
            Assert.Equal("8I401|SUCURSAL PRADO|PLANTILLA KARDEX|IN-8I401|5.5|VERDURAS", Campos(inicial, "COD_INSUMO", "NOMBRE_SUCURSAL", "DESCRIPCION_PLANTILLA", "COD_SAP", "CANT_VERIFICADA", "FAMILIA"));
        }
        #endregion

        #region Plantillas
        [Fact]
        public void PlantillasDeConteo_InsumosSeAsignanYSeLeen()
        {
            Receta("805001", 1, ("8I501", 1m), ("8I502", 1m));
            Sql("INSERT INTO SOLTENIX.Plantilla VALUES ('8PL5', 'PLANTILLA CAMARA 8', 1), ('8PL6', 'PLANTILLA BARRA 8', 1)");
            var inventarios = new InventariosManager();
            // The first call puts both supplies into 8PL5 as active.
            Assert.True(inventarios.InsertarPlanillaStock(new List<PlantillaInsumoLista> { new PlantillaInsumoLista { CodPlantilla = "8PL5", CodInsumo = "8I501", Activo = true }, new PlantillaInsumoLista { CodPlantilla = "8PL5", CodInsumo = "8I502", Activo = true } }));
            // The second call turns 8I502 off in 8PL5 and adds it to 8PL6, so one list can mix
            // updates and inserts across templates.
            Assert.True(inventarios.InsertarPlanillaStock(new List<PlantillaInsumoLista> { new PlantillaInsumoLista { CodPlantilla = "8PL5", CodInsumo = "8I502", Activo = false }, new PlantillaInsumoLista { CodPlantilla = "8PL6", CodInsumo = "8I502", Activo = true } }));

            // Only active template lines are read, so 8I502 no longer appears in 8PL5.
            Assert.Equal("8I501|INSUMO 8I501", string.Join(",", new PlantillaManager().ObtenerInsumosPorPlantilla("8PL5").Rows.Cast<DataRow>().Select(r => Campos(r, "CodInsumo", "Articulo"))));
            // The supplies themselves stay active; switching off a template line leaves the
            // supply's own flag untouched.
            Assert.Equal(new bool?[] { true, true }, inventarios.ListaInsumos().Where(i => i.CodInsumo.StartsWith("8I50")).OrderBy(i => i.CodInsumo).Select(i => i.Activo));
            using (var contexto = new EVNETECEntities(ConexionBDCOI.CadenaConexion()))
            {
                // The filter matches the article text, and both supplies share the "INSUMO 8I50"
                // prefix.
                Assert.Equal("8I501,8I502", string.Join(",", inventarios.ListaInsumosPorFiltro("INSUMO 8I50", contexto).Select(i => i.CodInsumo).OrderBy(c => c)));
                // The template lines of a supply are listed with their flag, inactive ones
                // included.
                Assert.Equal("8PL5|False,8PL6|True", string.Join(",", inventarios.ObtienePlantillaStockPorInsumo("8I502", contexto).OrderBy(p => p.CodPlantilla).Select(p => p.CodPlantilla + "|" + p.Activo)));
                // The templates offered are those that do not yet hold the supply: 8PL6 is offered
                // for 8I501, while 8PL5, which already holds it, is not.
                var plantillas = inventarios.PlantillaByInsumo("8I501", contexto);
                Assert.Contains("8PL6", plantillas);
                Assert.DoesNotContain("8PL5", plantillas);
                // Keeping only active lines leaves 8PL6 for 8I502.
                Assert.Equal("PLANTILLA BARRA 8|True", string.Join(",", inventarios.ListaPlantillasPorCodInsumo("8I502", contexto).Where(p => p.Activo).Select(p => p.DescripcionPlantilla + "|" + p.Activo)));
            }
        }
        #endregion

        #region Reportes de insumos
        [Fact]
        public void ReportesInsumos_ConsumoPorHoraPorItemYContraReceta()
        {
            // One unit of 806001 takes 1 kg of 8I601; the recipe gives the expected use that is
            // compared with the count below.
            Receta("806001", 1, ("8I601", 1m));
            // Three sales use 8I601 that day: 1.5 and 2 in the 12:00 hour, and 0.5 in the 14:00
            // hour.
            VentaConInsumo(886001, "20340601 12:10", "8I601", 1.5m);
            VentaConInsumo(886002, "20340601 12:40", "8I601", 2m);
            VentaConInsumo(886003, "20340601 14:05", "8I601", 0.5m);
            // The daily count for 8PL7 opens at 10, with 1 wasted and a final count of 5.
            Sql("INSERT INTO SOLTENIX.ExistenciaDiaria (CodSucursal, Fecha, CodPlantilla, CodInsumo, Inicial, CantIngreso, CantTraspaso, CantDesperdiciada, CantRefrigerio, CantControlCalidad, InventarioFinal, Uso, Ventas, Diferencia, CantVerificada, Procesado) " +
                "VALUES ('01', '20340601', '8PL7', '8I601', 10, 0, 0, 1, 0, 0, 5, 4, 4, 0, 5, 1)");
            var manager = new ReportesInsumosManager();
            var fecha = new DateTime(2034, 6, 1);
            // #TMP's CANTIDAD is a plain decimal, decimal(18,0): 3.5 in the 12:00 hour is kept as 4, as SQL Server keeps it
            Assert.Equal("12:00|4,14:00|1", string.Join(",", manager.HourlyInsumos(fecha, "01", 60, "8I601").Rows.Cast<DataRow>().Select(r => ((DateTime)r["Fecha"]).ToString("HH:mm") + "|" + ((decimal)r["Cantidad"]).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture))));
            // Use by item sums every sale in the range: 1.5 + 2 + 0.5 = 4.
            var consumo = manager.ObtenerConsumoItemsInventario(fecha, fecha, "01").Single(c => c.CodInsumo == "8I601");
            Assert.Equal(("INSUMO 8I601", 4m), (consumo.Articulo, consumo.Cantidad));
            var receta = manager.ObtieneConsumoVsReceta(fecha, fecha, "8I601", "8PL7").Single(); // 4 by recipe, 10 - 1 wasted - 5 counted = 4 used
            // Recipe use and counted use agree at 4, so both the difference and the percentage are
            // 0.
            Assert.Equal(("VERDURAS", "IN-8I601", "KILOGRAMO", "SUCURSAL PRADO", 4m, 4m, 0m, 0m), (receta.FAMILIA, receta.CODIGO_SAP, receta.MEDIDA, receta.SUCURSAL, receta.CANTIDAD_A_UTILIZAR, receta.CANTIDAD_UTILIZADA, receta.DIFERENCIA, receta.Porcentaje));
        }

        [Fact]
        public void ReportesInsumos_ConsumoDeLaSesionAbiertaSoloDeLaSucursalYFaltanteSinSaldo()
        {
            // One unit of 806002 takes 1 kg of 8I602, and no balance row is inserted for it.
            Receta("806002", 1, ("8I602", 1m));
            // an open session's invoice of branch 01 used 1.5; another branch's session used 4
            Sql("INSERT INTO SOLTENIX.FacturTemp (CodSucursal, IdFactur, NumAutorizacion, Factura, Comanda, Fecha, Anotado, Descuento, Cobrado, Vale, FechaHoraRegistro, Estado, NroHabilitacionCajero, Moneda, CuentasXCobrar, Vales, Tarjeta, Cambio, Efectivo, CodUsuario) " +
                "VALUES ('01', 886011, '290401100063', 886011, 1, '20340602', 10, 0, 10, 0, '20340602 12:00', 'V', 886011, 0, 0, 0, 0, 0, 10, '0002');" +
                "INSERT INTO SOLTENIX.MaterialUsoProduccionTemporal VALUES (886011, '01', 886011, '806002', '8I602', '01', 1.5), (886012, '02', 886012, '806002', '8I602', '01', 4)");
            var consumo = new ReportesInsumosManager().ObtenerConsumoItemsInventario(DateTime.Today, new DateTime(2034, 6, 2), "01").Single(c => c.CodInsumo == "8I602");
            Assert.Equal(1.5m, consumo.Cantidad);
            // 8I602 has no balance row in branch 01: it is reported as lacking
            Assert.Equal(new[] { "8I602" }, new FacturacionManager().ObtenerInsumosFaltantesDeProducto(1, "806002", "01").Select(i => i.CodInsumo));
        }
        #endregion

        [Fact]
        public void ReportesExistenciaDiaria_ReconstruccionDelConteoYSuHistorial()
        {
            Receta("807001", 1, ("8I701", 1m), ("8I702", 1m));
            // The movements of 8I702 are dated today, so no count comes after them; 8I701 has only
            // older movements followed by a confirmed count.
            string hoy = DateTime.Today.ToString("yyyyMMdd");
            // For 8I701: 8 in, 1.5 wasted, a final of 6.5, 6 counted, a difference of 0.5,
            // confirmed at 20:00 on the count day.
            Sql(@"INSERT INTO SOLTENIX.Plantilla VALUES ('8PL7', 'PLANTILLA EXISTENCIA 8', 1); INSERT INTO SOLTENIX.PlantillaStock VALUES ('8PL7', '8I701', 1);
                  INSERT INTO SOLTENIX.IngresoSalidasAlmacen (CodSucursal, NroIngresoSalida, Ingreso, Fecha, NumFactura, CodUsuario, CodMotivo, Referencia) VALUES
                      ('01', 887001, 1, '20340701 10:00', 1, '0001', '01', 'COMPRA'), ('01', 887002, 0, '20340701 11:00', 2, '0001', '02', 'MERMA'),
                      ('01', 887003, 1, '" + hoy + @" 10:00', 3, '0001', '01', 'COMPRA'), ('01', 887004, 0, '" + hoy + @" 11:00', 4, '0001', '02', 'MERMA');
                  INSERT INTO SOLTENIX.IngresoSalidasAlmacenDetalle VALUES ('01', 887001, 1, '8I701', '20340701 10:00', 8, 8), ('01', 887002, 0, '8I701', '20340701 11:00', 1.5, 6.5),
                      ('01', 887003, 1, '8I702', '" + hoy + @" 10:00', 4, 4), ('01', 887004, 0, '8I702', '" + hoy + @" 11:00', 1, 3);
                  INSERT INTO SOLTENIX.ExistenciaDiaria (CodSucursal, Fecha, CodPlantilla, CodInsumo, Inicial, CantIngreso, CantTraspaso, CantDesperdiciada, CantRefrigerio, CantControlCalidad, InventarioFinal, Uso, Ventas, Diferencia, CantVerificada, Procesado, FechaConfirmacion)
                      VALUES ('01', '20340702', '8PL7', '8I701', 0, 8, 0, 1.5, 0, 0, 6.5, 0, 1, 0.5, 6, 1, '20340702 20:00')");
            var manager = new ReportesExistenciaDiariaManager();

            // since the last confirmed count (none for 8I702: since its first movement), up to today
            Assert.Equal("8I702|4.0000|INGRESO MERCADERIA|0001-ADMINISTRADOR SISTEMA SOLTENIX", Filas(manager.ObtenerReconstruccionIngresosConteo("8I702", "01"), "Codigo", "Cantidad", "TipoIngreso", "Usuario"));
            // its query joins header and detail without Ingreso: every movement, with the balance after it and the quantity moved
            Assert.Equal("8I702|4.0000|4.0000,8I702|3.0000|1.0000", Filas(manager.ObtenerReconstruccionSalidasConteo("8I702", "01"), "Codigo", "Cantidad", "Sucursal"));
            Assert.Equal(0, manager.ObtenerReconstruccionIngresosConteo("8I701", "01").Rows.Count); // counted on 02/07/2034
            foreach (var vacio in new[] { manager.ObtenerReconstruccionTransferenciasSucursalConteo("8I702", "01"), manager.ObtenerReconstruccionRefrigerioConteo("8I702", "01"), manager.ObtenerReconstruccionControlCalidadConteo("8I702", "01") })
                Assert.Equal(0, vacio.Rows.Count);
            // The start date is the day of the last count, and the end is its confirmation time,
            // which is still before the limit passed in.
            Assert.Equal(new DateTime(2034, 7, 2), manager.ObtieneExistenciaFechaIni("8I701", "01"));
            Assert.Equal(new DateTime(2034, 7, 2, 20, 0, 0), manager.ObtieneExistenciaFechaFin("8I701", "01", new DateTime(2034, 7, 3)));

            var reporte = manager.ObtenerExistenciaDiariaReporte("8PL7", "01", "20340702", 0).Single();
            // 8 in, 6.5 by calculation and 6 counted, matching the seeded count row.
            Assert.Equal(("INSUMO 8I701", 8m, 6.5m, 6m), (reporte.Articulo, reporte.CantIngreso, reporte.InventarioFinal, reporte.CantVerificada));

            DateTime desde = new DateTime(2034, 7, 1), hasta = new DateTime(2034, 7, 31);
            foreach (int mes in new[] { 0, 7 }) // by dates, by month
            {
                Assert.Equal("8I701|8.0000|INGRESO MERCADERIA", Filas(manager.ObtenerReconstruccionIngresosConteoHistorial("8I701", "01", desde, hasta, mes), "Codigo", "Cantidad", "TipoIngreso"));
                // The exits history lists each movement with the balance after it: 8 after the
                // purchase and 6.5 after the 1.5 of waste.
                Assert.Equal("8I701|8.0000|INGRESO POR COMPRA,8I701|6.5000|SALIDA POR DESPERDICIO", Filas(manager.ObtenerReconstruccionSalidasConteoHistorial("8I701", "01", desde, hasta, mes), "Codigo", "Cantidad", "TipoIngreso"));
                // The differences history gives the 0.5 gap as Cantidad and the counted 6 in the
                // Usuario column.
                Assert.Equal("8I701|0.5000|6.0000", Filas(manager.ObtenerReconstruccionDiferenciasConteoHistorial("8I701", "01", desde, hasta, mes), "Codigo", "Cantidad", "Usuario"));
                foreach (var vacio in new[] { manager.ObtenerReconstruccionTransferenciasSucursalConteoHistorial("8I701", "01", desde, hasta, mes), manager.ObtenerReconstruccionRefrigerioConteoHistorial("8I701", "01", desde, hasta, mes), manager.ObtenerReconstruccionControlCalidadConteooHistorial("8I701", "01", desde, hasta, mes) })
                    Assert.Equal(0, vacio.Rows.Count);
            }
        }

        #region Recetas
        [Fact]
        public void Recetas_LocalYCentralSeGrabanBuscanActualizanYBorran()
        {
            // Receta with no supplies creates only the product with reference quantity 2, so the
            // recipe lines are written through the manager.
            Receta("808001", 2);
            // Supplies 8I8001 and 8I8002 have no recipe lines; the product and both supplies are
            // copied to the central tables so the central calls can find them.
            Sql(@"INSERT INTO SOLTENIX.StockInsumo (CodInsumo, CodInsumoPadre, Articulo, Activo, CodUnidad, CodUnidad2, CodSap) VALUES ('8I8001', '102', 'HARINA 8', 1, '02', '02', 'IN-8I8001'), ('8I8002', '102', 'ACEITE 8', 1, '02', '02', 'IN-8I8002');
                  INSERT INTO SOLTENIX.StockProductoCentral SELECT * FROM SOLTENIX.StockProducto WHERE CodProducto = '808001';
                  INSERT INTO SOLTENIX.StockInsumoCentral SELECT * FROM SOLTENIX.StockInsumo WHERE CodInsumo LIKE '8I800_'");
            var manager = new RecetasManager();
            // Every line built here belongs to 808001 and user 0001; only the supply and the
            // quantity vary.
            RecetasDetalleDto Linea(string insumo, decimal cantidad) => new RecetasDetalleDto { CodProducto = "808001", CodInsumo = insumo, Cantidad = cantidad, CodUsuario = "0001" };
            // Sorts by supply code and writes product, supply, quantity with at most two decimals,
            // and unit for each line.
            string Lineas(IEnumerable<RecetasDePorductosDto> r) => string.Join(",", r.OrderBy(x => x.CodInsumo).Select(x => $"{x.NombreProducto}|{x.NombreInsumo}|{x.CantidadInsumo:0.##}|{x.Unidad}"));

            // the branch's recipes
            Assert.Contains(manager.ObtieneProductosRecetas("PRODUCTO 8080", false), p => p.CodProducto == "808001");
            // The recipe starts with a single line of 0.25 kg of 8I8001.
            Assert.Equal("OK", manager.InsertaReceta(new List<RecetasDetalleDto> { Linea("8I8001", 0.25m) }));
            Assert.True(manager.VerificaProductoConReceta("808001"));
            Assert.Equal("808001", manager.ObtieneProductosRecetas("PRODUCTO 8080", true).Single().CodProducto);
            Assert.Equal("8I8001|KILOGRAMO,8I8002|KILOGRAMO", string.Join(",", manager.ObtieneInsumosParaReceta(" 8", true).Where(i => i.CodInsumo.StartsWith("8I800")).Select(i => i.CodInsumo + "|" + i.UnidadReceta).OrderBy(c => c)));
            // Updating replaces the whole line set: 8I8001 goes to 0.3 and 8I8002 comes in at
            // 0.05, while the old 0.25 moves to history.
            Assert.True(manager.ActualizaRecetasDetalle(new List<RecetasDetalleDto> { Linea("8I8001", 0.3m), Linea("8I8002", 0.05m) }));
            Assert.Equal("PRODUCTO 808001|HARINA 8|0.3|KILOGRAMO,PRODUCTO 808001|ACEITE 8|0.05|KILOGRAMO", Lineas(manager.RecetasDeProductos("808001", "808001")));
            var historial = manager.ObtieneHistorialRecetasDeProducto("808001", "").Single();
            Assert.Equal(("8I8001", 0.25m), (historial.CodInsumo, historial.Cantidad));
            // The history filter takes the date as dd/MM/yyyy HH:mm, here the entry's own time, so
            // the same row comes back.
            Assert.Single(manager.ObtieneHistorialRecetasDeProducto("808001", historial.Fecha.ToString("dd/MM/yyyy HH:mm")));
            // A lowercase name fragment finds the uppercase ACEITE 8.
            Assert.Equal("ACEITE 8", manager.BusquedaRecetasDeProductos<RecetasDePorductosDto>("8080", "", "aceite", "", "").Single().NombreInsumo);
            Assert.Contains(manager.ProductosConRecetaList(true), p => p.CodProducto == "808001");
            Assert.Contains(manager.ObtieneProductos<StockProductoDto>("808001"), p => p.CodProducto == "808001");
            // Deleting by product removes the whole recipe, as the empty read after it shows.
            Assert.True(manager.DeleteRecetasDetalle("808001"));
            Assert.Empty(manager.RecetasDeProductos("808001", "808001")); // it takes out the whole recipe

            // the central catalog's, through spRecetasDetalleInsertUpdate and spRecetasDetalleConsultas
            Assert.False(manager.VerificaProductoConRecetaCentral("808001"));
            // The central recipe also starts with 0.25 kg of 8I8001.
            Assert.Equal("OK", manager.InsertaRecetaCentral(new List<RecetasDetalleDto> { Linea("8I8001", 0.25m) }));
            Assert.True(manager.VerificaProductoConRecetaCentral("808001"));
            // The central update also replaces the whole line set: only 8I8002 at 0.1 stays, and
            // 8I8001's 0.25 moves to history.
            Assert.True(manager.ActualizaRecetasDetalleCentral(new List<RecetasDetalleDto> { Linea("8I8002", 0.1m) }));
            Assert.Equal("PRODUCTO 808001|ACEITE 8|0.1|KILOGRAMO", Lineas(manager.RecetasDeProductosCentral("808001", "808001")));
            Assert.Equal("8I8001|0.25", string.Join(",", manager.ObtieneHistorialRecetasDeProductoCentral("808001", "").Select(h => $"{h.CodInsumo}|{h.Cantidad:0.##}")));
            // The central search finds the product through a supply's SAP code.
            Assert.Equal("808001", manager.BusquedaRecetasDeProductosCentral("8080", "", "", "IN-8I8002", "").Single().CodProducto);
            Assert.Equal("808001", manager.ObtieneProductosRecetasCentral("PRODUCTO 8080", true).Single().CodProducto);
            Assert.Equal(2, manager.ObtieneInsumosParaRecetaCentral(" 8", true).Count(i => i.CodInsumo.StartsWith("8I800")));
            Assert.Contains(manager.ProductosConRecetaListCentral(true), p => p.CodProducto == "808001");
            Assert.Contains(manager.ObtieneProductosCentral("808001"), p => p.CodProducto == "808001");
            Assert.True(manager.DeleteRecetasDetalleCentral("808001"));
            Assert.False(manager.VerificaProductoConRecetaCentral("808001"));
            // After deletion the central history holds two entries, one for each former line.
            Assert.Equal(2, manager.ObtieneHistorialRecetasDeProductoCentral("808001", "").Count);
        }
        #endregion

        #region Stock
        [Fact]
        public void StockInsumo_SaldoSeRecalculaDesdeElConteoYLosInsumosDeReceta()
        {
            Receta("809001", 1, ("8I901", 1m));
            // The stored balance starts at 99. A processed count verified 10, then 5 came in after
            // it; the sale added below uses 2 more.
            Sql(@"INSERT INTO SOLTENIX.StockInsumoSaldoActual VALUES ('01', 99, '8I901', 0, 100);
                  INSERT INTO SOLTENIX.StockInsumoCentral SELECT * FROM SOLTENIX.StockInsumo WHERE CodInsumo = '8I901';
                  INSERT INTO SOLTENIX.RecetasDetalleCentral SELECT * FROM SOLTENIX.RecetasDetalle WHERE CodProducto = '809001';
                  INSERT INTO SOLTENIX.ExistenciaDiaria (CodSucursal, Fecha, CodPlantilla, CodInsumo, Inicial, InventarioFinal, Uso, Ventas, Diferencia, CantVerificada, Procesado) VALUES ('01', '20340901', '8PL9', '8I901', 0, 12, 0, 0, 0, 10, 1);
                  INSERT INTO SOLTENIX.IngresoSalidasAlmacen (CodSucursal, NroIngresoSalida, Ingreso, Fecha, NumFactura, CodUsuario, CodMotivo) VALUES ('01', 889001, 1, '20340905', 1, '0001', '01');
                  INSERT INTO SOLTENIX.IngresoSalidasAlmacenDetalle VALUES ('01', 889001, 1, '8I901', '20340905', 5, 15)");
            VentaConInsumo(889002, "20340906 12:00", "8I901", 2);
            var manager = new StockInsumoManager();
            // The recalculation starts from the last count and the later movements, not from the
            // stored 99.
            Assert.True(manager.RecalculoSaldosStockPorPlantilla("8I901"));
            Assert.Equal(13m, Uno<decimal>("SELECT Cantidad FROM SOLTENIX.StockInsumoSaldoActual WHERE CodSucursal = '01' AND CodInsumo = '8I901'")); // 10 counted + 5 in - 2 sold
            // Supplies used in recipes and holding a balance in branch 01 are listed with the
            // unit's name.
            Assert.Equal("INSUMO 8I901|KILOGRAMO", string.Join(",", manager.ObtenerStockInsumosEnReceta("01").Where(i => i.CodInsumo == "8I901").Select(i => i.Articulo + "|" + i.Unidad)));
            // The central list is called with an empty filter and still includes the supply copied
            // to the central tables.
            Assert.Contains(manager.ObtenerStockInsumosEnRecetaCentral("").Select(i => i.CodInsumo), c => c == "8I901");
            Assert.DoesNotContain(manager.ObtenerStockInsumosEnReceta("00").Select(i => i.CodInsumo), c => c == "8I901"); // no balance in 00
        }

        [Fact]
        public void StockProducto_PreciosPromocionesOnlineYProductosConReceta()
        {
            Receta("809101", 1, ("8I911", 1m));
            // 809102 has no recipe, so the recipe-product check below keeps only 809101.
            Receta("809102", 1);
            var manager = new StockManager();
            Assert.Contains(manager.ObtenerProductosParaCambioPrecio().Rows.Cast<DataRow>(), r => (string)r["CodProducto"] == "809101");
            // Both products come back at the seeded price of 30 with the unit UNIDAD, in code
            // order.
            Assert.Equal("809101|30|UNIDAD,809102|30|UNIDAD", Filas(manager.ProductosPrecios("809101", "809102", ""), "CodProducto", "PrecioActual", "DescripcionUnidad"));
            Assert.Equal("OK", manager.UpdateStockProductoPrecio(new List<StockProductoDto> { new StockProductoDto { CodProducto = "809101", Precio = 32.5m }, new StockProductoDto { CodProducto = "809102", Precio = 12m } }));
            Assert.Equal("32.5,12", Filas(manager.ProductosPrecios("809101", "809102", ""), "Precio"));
            // One unknown code makes the whole batch fail, so the call does not return "OK".
            Assert.NotEqual("OK", manager.UpdateStockProductoPrecio(new List<StockProductoDto> { new StockProductoDto { CodProducto = "809101", Precio = 1m }, new StockProductoDto { CodProducto = "8NOEXISTE", Precio = 1m } }));
            Assert.Equal(32.5m, Uno<decimal>("SELECT Precio FROM SOLTENIX.StockProducto WHERE CodProducto = '809101'")); // the batch rolled back
            Assert.Equal("809101", string.Join(",", manager.ObtenerProductosConReceta().Where(p => p.CodProducto.StartsWith("8091")).Select(p => p.CodProducto)));

            // Success 0 stands for a successful save; option 1 adds 809101 with quantity 2.
            Assert.Equal(0, manager.InsertUpdateProductosOnline(new List<ProductosPromocionOnlineDto> { new ProductosPromocionOnlineDto { CodProducto = "809101", Cantidad = 2, Activo = true } }, 1).Success);
            // Option 2 sets 809101 to 3 and inactive, but does not add the new 809102.
            Assert.Equal(0, manager.InsertUpdateProductosOnline(new List<ProductosPromocionOnlineDto> { new ProductosPromocionOnlineDto { CodProducto = "809101", Cantidad = 3, Activo = false }, new ProductosPromocionOnlineDto { CodProducto = "809102", Cantidad = 1, Activo = true } }, 2).Success);
            Assert.Equal("PRODUCTO 809101|3|False", string.Join(",", manager.ProductosPromocionOnlineList().Where(p => p.CodProducto.StartsWith("8091")).Select(p => p.Articulo + "|" + p.Cantidad + "|" + p.Activo))); // option 2 only updates
        }
        #endregion

        #region Pedidos a proveedores
        [Fact]
        public void PedidosCentral_SugerenciaPorEventosTemporalesYCorreoDelProveedor()
        {
            // Event dates are stored as text of today in dd/MM/yyyy, and the order queries search
            // by that day.
            string hoy = DateTime.Today.ToString("dd/MM/yyyy");
            // Supplier 8PR5 keeps its mail address in Observaciones. Its supply has equivalence 30
            // and a balance of 40, and an event order asks for 12.5 plus 2 extra.
            Sql(@"INSERT INTO SOLTENIX.Proveedores (CodProveedor, NombreProveedor, Observaciones, CodSap, Activo) VALUES ('8PR5', 'GRANJA 8', 'pedidos@granja8.local', 'P-8PR5', 1);
                  INSERT INTO SOLTENIX.StockInsumo (CodInsumo, CodInsumoPadre, Articulo, Activo, Equivalencia, CodUnidad, CodUnidad2, CodSap, CodProveedor) VALUES ('8I8501', '102', 'HUEVO 8', 1, 30, '01', '02', 'IN-8I8501', '8PR5');
                  INSERT INTO SOLTENIX.StockInsumoSaldoActual VALUES ('01', 40, '8I8501', 10, 100);
                  INSERT INTO SOLTENIX.Eventos (CodEvento, FechaRegistro, Generado, NombreEvento, FechaEvento, FechaPedido, Enviado) VALUES (88501, GETDATE(), 0, 'FERIA 8', '" + hoy + @"', '" + hoy + @"', 0);
                  INSERT INTO SOLTENIX.PedidoEventos VALUES (88501, '01', '8I8501', 12.5, 2, 0, '8PR5')");
            var manager = new PedidosCentralManager();
            Assert.Equal("8PR5|GRANJA 8|88501|FERIA 8", Filas(manager.ObtieneProveedoresEventos("8PR5"), "CodProveedor", "NombreProveedor", "CodEvento", "NombreEvento"));
            // The suggestion pairs each event order with the supply's balance in the branch.
            var sugerido = manager.ObtieneDatosPedidosEventosPorProveedor("8PR5", "01").Single();
            // Empaque and Manipuleo give the names of the supply's two units, and Saldo comes from
            // the balance row.
            Assert.Equal((88501, "8I8501", "KILOGRAMO", "UNIDAD", 40m, 12.5m, 2m, "VERDURAS"), (sugerido.CodEvento, sugerido.CodInsumo, sugerido.Empaque, sugerido.Manipuleo, sugerido.Saldo, sugerido.CantidadEvento, sugerido.Adicional, sugerido.Familia));
            Assert.Equal("pedidos@granja8.local", Columna(manager.ObtieneCorreoSiEsProveedorExterno("8PR5"), "correo"));

            // The temporary order asks for 12.5 + 2 = 14.5, with the balance of 40 copied in, and
            // the last flag set to false.
            Assert.True(manager.InsertUpdatePedidosCentralTemp(new PedidosCentralTemp { CodSucursal = "01", Fecha = DateTime.Today, CodUsuario = "0001", CodProveedor = "8PR5", Referencia = "EVENTOS" },
                new List<PedidosCentralDetalleTemp> { new PedidosCentralDetalleTemp { CodSucursal = "01", CodInsumo = "8I8501", Cantidad = 14.5m, SaldoActual = 40 } }, false));
            Assert.Contains(manager.ObtienePedidosTempProveedorSinSap(), p => p.CodProveedor == "8PR5" && p.Referencia == "EVENTOS");
            // Marking today's events as generated turns on Generado for event 88501.
            Assert.True(manager.ActualizaPeididosEventos(DateTime.Today));
            Assert.True(Uno<bool>("SELECT Generado FROM SOLTENIX.Eventos WHERE CodEvento = 88501"));
            // Clearing the temporary order table leaves nothing in the unsent list.
            Assert.True(manager.LimpiaTBLPedidoTMP());
            Assert.Empty(manager.ObtienePedidosTempProveedorSinSap());
        }

        [Fact]
        public void PedidosCentral_UnInsumoEnDosEventosNoMultiplicaElSaldo()
        {
            string hoy = DateTime.Today.ToString("dd/MM/yyyy");
            Sql(@"INSERT INTO SOLTENIX.Proveedores (CodProveedor, NombreProveedor, Observaciones, CodSap, Activo) VALUES ('8PR9', 'GRANJA 9', '', 'P-8PR9', 1);
                  INSERT INTO SOLTENIX.StockInsumo (CodInsumo, CodInsumoPadre, Articulo, Activo, Equivalencia, CodUnidad, CodUnidad2, CodSap, CodProveedor) VALUES ('8I8591', '102', 'HUEVO 9', 1, 30, '01', '02', 'IN-8I8591', '8PR9');
                  INSERT INTO SOLTENIX.StockInsumoSaldoActual VALUES ('01', 40, '8I8591', 10, 100);
                  INSERT INTO SOLTENIX.Eventos (CodEvento, FechaRegistro, Generado, NombreEvento, FechaEvento, FechaPedido, Enviado) VALUES
                      (88591, GETDATE(), 0, 'FERIA 9', '" + hoy + @"', '" + hoy + @"', 0), (88592, GETDATE(), 0, 'FERIA 10', '" + hoy + @"', '" + hoy + @"', 0);
                  INSERT INTO SOLTENIX.PedidoEventos VALUES (88591, '01', '8I8591', 12.5, 2, 0, '8PR9'), (88592, '01', '8I8591', 5, 1, 0, '8PR9')");
            var sugerido = new PedidosCentralManager().ObtieneDatosPedidosEventosPorProveedor("8PR9", "01").Single();
            // The two orders for one supply are summed, 12.5 + 5 = 17.5 and 2 + 1 = 3, into one
            // row with the later event's code, while the balance stays 40 instead of being counted
            // twice.
            Assert.Equal((88592, 40m, 17.5m, 3m), (sugerido.CodEvento, sugerido.Saldo, sugerido.CantidadEvento, sugerido.Adicional));
        }
        #endregion

        #region Zonas
        [Fact]
        public void ZonasYDirecciones_DeLaSucursalSeLeenYLaDireccionSeGraba()
        {
            // 8802 is inactive.
            Sql("INSERT INTO SOLTENIX.Zona VALUES (8801, 'ZONA SUR 8', '01', 0, '20340101', 1), (8802, 'ZONA ESTE 8', '01', 0, '20340101', 0)");
            var manager = new ZonaCostoManager();
            // Only active zones come back, with their code and description.
            Assert.Contains("8801|ZONA SUR 8", Filas(manager.ObtenerZonas("01"), "CodZona", "Descripcion"));
            Assert.DoesNotContain("8802|", Filas(manager.ObtenerZonas("01"), "CodZona", "Descripcion")); // inactive
            // The name search ignores case and trailing spaces.
            Assert.Equal("8801", Columna(manager.ObtenerZonasPorNombre("01", "zona sur 8 "), "CodZona"));
            // One zone is read by id, with both its description and its branch.
            Assert.Equal(("ZONA SUR 8", "01"), (manager.ObtenerZonaPorId(8801).Descripcion, manager.ObtenerZonaPorId(8801).CodSucursal));
            // The branch list leaves out central 00.
            using (var contexto = new EVNETECEntities(ConexionBDCOI.CadenaConexion()))
                Assert.DoesNotContain(manager.ObtieneDatosSucursales(contexto), s => s.CodSucursal == "00");

            // Id 0 inserts a new address and returns the next id for that delivery customer, first
            // 1 and then 2; an existing id updates that address and returns the same id.
            int id = manager.InsertUpdateDirecciones("01", "CALLE 8 N 10", true, 8801, 0, "8D01", "PORTON VERDE");
            Assert.Equal(1, id);
            Assert.Equal(2, manager.InsertUpdateDirecciones("01", "AV 8 N 20", true, 8801, 0, "8D01", null));
            Assert.Equal(id, manager.InsertUpdateDirecciones("01", "CALLE 8 N 12", true, 8801, id, "8D01", "PORTON ROJO"));
            // Both addresses are listed in id order, the first with its updated text.
            Assert.Equal("1|CALLE 8 N 12,2|AV 8 N 20", Filas(manager.ObtenerDirecciones("01", "8D01"), "DireccionDeliveryId", "Descripcion"));
            Assert.Equal("PORTON ROJO", Uno<string>("SELECT Referencia FROM SOLTENIX.Direcciones WHERE CodDelivery = '8D01' AND DireccionDeliveryId = 1"));
        }
        #endregion
    }
}
