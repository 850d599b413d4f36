/*
 * Drives the back-office Windows Forms screens end to end against the shared SQL test database.
 * Each test seeds its own staff codes, voucher series and customers with Sql, opens a form with
 * Muestra, reaches its private controls with Campo, and runs handlers by name with Click or Llama
 * inside EnPantalla. EnPantalla answers the message boxes with the DialogResult values in the
 * order given and returns the texts they showed. The tests then check the controls, those texts,
 * the tables, and, for reports, the DataTable read from the report document by reflection.
 * PantallaIngresoTests logs in through Principal and puts the static Principal.menuPrin back
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using Soltenix.App.Controles;
using Soltenix.App.Formularios;
using Soltenix.App.Formularios.Configuracion;
using Soltenix.App.Formularios.RportesCrystal;
using Soltenix.App.Formularios.Vales;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Reportes;
using Xunit;

using static Soltenix.Tests.Consultas;
using static Soltenix.Tests.Pantalla;

namespace Soltenix.Tests
{
    /// <summary>
    /// The back-office forms, each through its own handlers: the test fills the form's controls and calls the handler
    /// the button runs; the message boxes and the CuadroMensaje it opens are answered as a user would. The forms need
    /// an X display (run under xvfb-run) and, where they print a ticket, a default printer (CUPS: Caja1).
    /// </summary>
    [Collection("Sql")]
    public class BackOfficeTests
    {
        #region Ayudas
        /// <summary>The table that the report shown in the last ReporteViwer opened was given (the Crystal stand-in keeps it).</summary>
        static DataTable ReporteAbierto<TReporte>() where TReporte : ReportDocument
        {
            // Finds the viewer that is open now; IsType then fails the test unless the report
            // source is exactly TReporte, not a subclass.
            var visor = Abierta<ReporteViwer>();
            Assert.NotNull(visor);
            var reporte = Assert.IsType<TReporte>(visor.crystalReportViewer1.ReportSource);
            // Datos is a non-public instance property of ReportDocument, so it is reached by
            // reflection; if the property were absent, GetProperty would return null and this line
            // would throw.
            return (DataTable)typeof(ReportDocument).GetProperty("Datos", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(reporte);
        }

        /// <summary>A staff member of branch 01 with a four-digit code, who can be enabled as a cashier.</summary>
        static void Personal(string pCodigo, string pNombre)
        {
            // Both inserts run in one batch; the code and name go into the SQL text unchanged,
            // with group '02', zero balance and zero credit fixed for every staff member made
            // here.
            Sql($@"INSERT INTO SOLTENIX.Personal (CodUsuario, Nombre, Paterno, Materno, FechaCrea, Activo, CodGrupoPersonal, Saldo, Credito)
                   VALUES ('{pCodigo}', '{pNombre}', 'PRUEBA', 'CAJA', GETDATE(), 1, '02', 0, 0);
                   INSERT INTO SOLTENIX.PersonalSucursal (CodUsuario, CodSucursal, Activo) VALUES ('{pCodigo}', '01', 1)");
        }

        /// <summary>Three product vouchers (1/4 POLLO) of a series for a customer of their own, issued today.</summary>
        static void LiberaVales(string pSerie, string pCliente, int pNumLiberado)
        {
            // The customer and the series row are written before the vouchers, which are then
            // inserted through the manager rather than by SQL.
            Sql($@"INSERT INTO SOLTENIX.ClientesCuentasPorCobrar (CodCliente, Nombres, Paterno, Materno, Ci, Credito, Saldo, CodTipoCliente, RazonSocial, Nit, Estado, FechaCreacion, FechaInicio, ClienteCorporativo)
                   VALUES ('{pCliente}', 'CLIENTE {pSerie}', 'VALES', '', '0', 0, 0, '01', 'EMPRESA {pSerie}', '0', 1, GETDATE(), GETDATE(), 0);
                   INSERT INTO SOLTENIX.ValesSeries (CodReferencia, Fecha, Activo) VALUES ('{pSerie}', GETDATE(), 1)");
            // Vouchers 1 to 3 get CodValeQr = pNumLiberado * 10 + i, so 9201 gives 92011, 92012
            // and 92013; tests that pass different pNumLiberado values get QR codes that do not
            // clash.
            var vales = Enumerable.Range(1, 3).Select(i => new ValeLiberadoDto
            {
                CodReferencia = pSerie, CodVale = i, CodTipoVale = "2", CodCliente = pCliente, NumLiberado = pNumLiberado, Valor = 0,
                FechaInicio = DateTime.Today, FechaExpiracion = DateTime.Today.AddDays(30), Autorizado = true, CodUsuario = "0001",
                Observacion = "VALES " + pSerie, CodValeQr = pNumLiberado * 10 + i, FacturaRespaldo = 55
            }).ToList();
            var productos = vales.Select(v => new ValeProductoDto { CodReferencia = pSerie, CodVale = v.CodVale, CodCliente = pCliente, CodProducto = "101001", Cantidad = 1 }).ToList();
            // The manager answers with the string "OK" when it succeeds; any other answer stops
            // the test here, before a form is opened.
            Assert.Equal("OK", new ValesLiberadoManager().InsertValesLiberados(vales, productos));
        }
        #endregion

        /// <summary>
        /// The three DialogResult values are handed out in turn to the boxes the form shows, across
        /// the wrong and the right password attempts.
        /// </summary>
        [Fact]
        public void HabilitacionCajero_RechazaLaContraseñaErradaYHabilitaConLaDelJefe()
        {
            Personal("0911", "ROSA");
            var mensajes = EnPantalla(() =>
            {
                Ingreso();
                var forma = new HabilitacionCajero();
                Muestra(forma);
                var grilla = Campo<FlexCell.Grid>(forma, "grid1");
                // Row 1 of the grid takes the person as "code-name" in column 1, the opening
                // amount in column 3 and the point of sale in column 5.
                grilla.Cell(1, 1).Text = "0911-ROSA PRUEBA CAJA";
                grilla.Cell(1, 3).Text = "150.00";
                grilla.Cell(1, 5).Text = "CAJA 1";

                // A wrong password first; the count that follows shows a rejected attempt writes
                // no Cajeros row.
                Campo<TextBox>(forma, "txtPassword").Text = "Mala.2026";
                Click(forma, "btnHabilitar_Click");
                Assert.Equal(0, Uno<int>("SELECT COUNT(*) FROM SOLTENIX.Cajeros WHERE CodUsuarioCajero = '0911'"));

                // The row is typed again so the second attempt does not depend on what the
                // rejected one left in the grid.
                grilla.Cell(1, 1).Text = "0911-ROSA PRUEBA CAJA";
                grilla.Cell(1, 3).Text = "150.00";
                grilla.Cell(1, 5).Text = "CAJA 1";
                Campo<TextBox>(forma, "txtPassword").Text = "Admin.2026";
                Click(forma, "btnHabilitar_Click");

                // The list of enabled cashiers shows the new one.
                var lista = Campo<DataGridView>(forma, "dgwCajeros");
                Assert.Contains(lista.Rows.Cast<DataGridViewRow>(), r => Convert.ToString(r.Cells["Codigo"].Value).StartsWith("0911-"));
            }, DialogResult.Yes, DialogResult.OK, DialogResult.Yes);

            // The rejection text is matched exactly, while the success text only has to be
            // contained in a message.
            Assert.Contains("Password incorrecto, por favor revise.", mensajes);
            Assert.Contains(mensajes, m => m.Contains("Proceso realizado correctamente."));
            // "CAJA 1" from the grid is saved as point of sale code 01, and the text "150.00" as
            // MontoInicio 150.
            Assert.Equal("01", Uno<string>("SELECT CodPuntoDeVenta FROM SOLTENIX.Cajeros WHERE CodUsuarioCajero = '0911' AND Activo = 1 AND Cerrado = 0"));
            Assert.Equal(150m, Uno<decimal>("SELECT MontoInicio FROM SOLTENIX.Cajeros WHERE CodUsuarioCajero = '0911' AND Activo = 1 AND Cerrado = 0"));
        }

        [Fact]
        public void CambioPuntoVentaTurnoCajero_MueveAlCajeroSoloConLaContraseñaDelJefe()
        {
            Personal("0912", "PEDRO");
            // The cashier is enabled directly through the manager at point 01 with Turno true, so
            // the form only has something to change.
            Assert.True(new HabilitacionCajeroManager().InsertUpdateCajeros(new Cajeros { CodSucursal = "01", CodUsuarioCajero = "0912", Activo = true, FechaHora = DateTime.Now, MontoInicio = 100, CodUsuario = "0001", Turno = true, CodPuntoDeVenta = "01", CotizCompra = 6.96m, Terminal = "" }));

            var mensajes = EnPantalla(() =>
            {
                Ingreso();
                var forma = new CambioPuntoVentaTurnoCajero();
                Muestra(forma);
                // Grabar stays disabled until the shift boss has confirmed.
                Assert.False(forma.btnGrabar.Enabled);
                // The point-of-sale option is chosen, then the cashier and the target point 02.
                Campo<RadioButton>(forma, "rbtPunto").Checked = true;
                forma.cmbCajeros.SelectedValue = "0912";
                Campo<ComboBox>(forma, "cmbPuntos").SelectedValue = "02";
                Click(forma, "btnConfirmar_Click");

                // The boss dialog comes up for user 0001; the cashier's own password is rejected
                // and leaves Confirmado false.
                var jefe = Abierta<PasswordJefeTurno>();
                Assert.Equal("0001", jefe.Usuario);
                Campo<TextBox>(jefe, "txtPassword").Text = "Cajero.2026";
                Click(jefe, "btnAceptar_Click");
                Assert.False(jefe.Confirmado);
                Campo<TextBox>(jefe, "txtPassword").Text = "Admin.2026";
                Click(jefe, "btnAceptar_Click");
                // After the right password the dialog is gone, the form is shown again with Grabar
                // enabled, and the table still says 01: nothing is saved before Grabar.
                Assert.True(jefe.IsDisposed || !jefe.Visible);
                Assert.True(forma.Visible);
                Assert.True(forma.btnGrabar.Enabled);
                Assert.Equal("01", Uno<string>("SELECT CodPuntoDeVenta FROM SOLTENIX.Cajeros WHERE CodUsuarioCajero = '0912'"));

                Click(forma, "btnGrabar_Click");

                // A shift change saves the shift chosen, here the morning one the cashier already has.
                Ingreso();
                // A second form checks the shift change; the morning option is preselected from
                // the cashier's Turno.
                forma = new CambioPuntoVentaTurnoCajero();
                Muestra(forma);
                forma.cmbCajeros.SelectedValue = "0912";
                Assert.True(Campo<RadioButton>(forma, "rbTurnoM").Checked);
                Click(forma, "btnConfirmar_Click");
                jefe = Abierta<PasswordJefeTurno>();
                Campo<TextBox>(jefe, "txtPassword").Text = "Admin.2026";
                Click(jefe, "btnAceptar_Click");
                Click(forma, "btnGrabar_Click");
            }, DialogResult.OK, DialogResult.Yes, DialogResult.Yes);

            Assert.Contains("Password incorrecto, por favor revise.", mensajes);
            // After both saves the cashier is at point 02 and Turno is still true.
            Assert.Equal("02", Uno<string>("SELECT CodPuntoDeVenta FROM SOLTENIX.Cajeros WHERE CodUsuarioCajero = '0912'"));
            Assert.True(Uno<bool>("SELECT Turno FROM SOLTENIX.Cajeros WHERE CodUsuarioCajero = '0912'"));
        }

        [Fact]
        public void SalidaAlmacenes_DosSalidasSeguidasYSusReportesSinLasLineasDelIngresoDeIgualNumero()
        {
            Personal("0913", "JUAN");
            Assert.True(new HabilitacionCajeroManager().InsertUpdateCajeros(new Cajeros { CodSucursal = "01", CodUsuarioCajero = "0913", Activo = true, FechaHora = DateTime.Now, MontoInicio = 100, CodUsuario = "0001", Turno = true, CodPuntoDeVenta = "01", CotizCompra = 6.96m, Terminal = "" }));
            // Today's count of template 01, confirmed (the form asks for it, with the enabled cashier).
            Assert.True(new ExistenciaDiariaManager().InsertUpdateConteoPlantilla(new List<ConteoPlantilla> { new ConteoPlantilla { CodSucursal = "01", Fecha = DateTime.Today, CodPlantilla = "01", Confirmado = true, FechaHoraConfirmacion = DateTime.Now, CodUsuario = "0001", FechaHoraRegistro = DateTime.Now } }));
            // The stock of 101001 before the exits, so the decrease can be checked afterwards.
            decimal pollo = Uno<decimal>("SELECT Cantidad FROM SOLTENIX.StockInsumoSaldoActual WHERE CodSucursal = '01' AND CodInsumo = '101001'");
            // A receipt today with the number the first exit takes (receipts and exits number apart).
            int salida = Uno<int>("SELECT MAX(Actual) + 1 FROM SOLTENIX.NumeroDocumento WHERE Variable IN ('SALIDA ALMACEN', 'INGRESO MERCADERIA')");
            // The receipt numbered salida carries one line of 104001, quantity 7. The exit report
            // must leave it out although it shares the number.
            Sql($@"UPDATE SOLTENIX.NumeroDocumento SET Actual = CASE Variable WHEN 'SALIDA ALMACEN' THEN {salida} - 1 ELSE {salida} END WHERE Variable IN ('SALIDA ALMACEN', 'INGRESO MERCADERIA');
                   INSERT INTO SOLTENIX.IngresoSalidasAlmacen (CodSucursal, NroIngresoSalida, Ingreso, Fecha, NumFactura, CodUsuario, CodMotivo, Referencia) VALUES ('01', {salida}, 1, GETDATE(), 0, '0001', '01', 'COMPRA');
                   INSERT INTO SOLTENIX.IngresoSalidasAlmacenDetalle VALUES ('01', {salida}, 1, '104001', GETDATE(), 7, 7)");

            var mensajes = EnPantalla(() =>
            {
                Ingreso();
                var forma = new SalidaAlmacenes();
                Muestra(forma);
                var buscador = Campo<TextBox>(forma, "txtBuscaInsumos");
                var lista = Campo<ListView>(forma, "lstBuscaInsumos");
                var grilla = Campo<FlexCell.Grid>(forma, "grdNuevos");
                // Typing filters the list; the item whose third column is the supply is selected,
                // and the double-click handler adds it to grdNuevos.
                void Elige(string pInsumo)
                {
                    buscador.Text = pInsumo;
                    lista.Items.Cast<ListViewItem>().First(i => i.SubItems[2].Text == pInsumo).Selected = true;
                    Click(forma, "lstBuscaInsumos_DoubleClick");
                }
                Elige("POLLO ENTERO");
                Elige("PAPA");
                // Three rows are the header plus POLLO ENTERO and PAPA.
                Assert.Equal(3, grilla.Rows);
                // The user types the quantities, the last one in row 2, column 5.
                grilla.Cell(1, 5).Text = "4";
                grilla.Range(2, 5, 2, 5).SelectCells();
                grilla.Cell(2, 5).Text = "1.5";
                Campo<TextBox>(forma, "txtreferencia").Text = "MERMA DE PRUEBA";
                Click(forma, "btnAceptar_Click");

                // A second exit on the same form.
                Elige("PAPA");
                grilla.Cell(1, 5).Text = "1";
                Campo<TextBox>(forma, "txtreferencia").Text = "MERMA DE PRUEBA 2";
                Click(forma, "btnAceptar_Click");

                // The Reportes tab: the first exit lists its own two lines.
                Campo<ComboBox>(forma, "cmbregistro2").SelectedValue = salida;
                // For exit salida, grdReportes lists 101001 and 102001 only. Rows 1 to Rows - 1
                // skip the header, and the codes are sorted before joining.
                Assert.Equal("101001,102001", string.Join(",", Enumerable.Range(1, Campo<FlexCell.Grid>(forma, "grdReportes").Rows - 1).Select(f => Campo<FlexCell.Grid>(forma, "grdReportes").Cell(f, 1).Text).OrderBy(c => c)));

                // The central exit report of the branch, for today and every reason, opens the rows in ReporteViwer.
                var reporte = new ReporteEgresoCentral();
                Muestra(reporte);
                Campo<ComboBox>(reporte, "cmbSucursal").SelectedValue = "01";
                Campo<RadioButton>(reporte, "rbtnTodosMotivos").Checked = true;
                Click(reporte, "btnProcesar_Click");
                // Every cell of every row is turned to text, so the names are found whatever
                // column holds them.
                var articulos = ReporteAbierto<crtSalidaAlmacenCentral>().Rows.Cast<DataRow>().SelectMany(r => r.ItemArray.Select(Convert.ToString)).ToList();
                Assert.Contains("POLLO ENTERO", articulos);
                Assert.Contains("PAPA", articulos);
                // SERVICIO DE ENVIO is the receipt's supply 104001, which shares its number with
                // the first exit.
                Assert.DoesNotContain("SERVICIO DE ENVIO", articulos);
            }, DialogResult.Yes, DialogResult.No, DialogResult.Yes, DialogResult.No);

            // One success message for each of the two exits.
            Assert.Equal(2, mensajes.Count(m => m.Contains("Proceso realizado correctamente.")));
            // The first exit keeps exactly its two lines under Ingreso = 0, apart from the
            // receipt's line of the same number.
            Assert.Equal(2, Uno<int>($"SELECT COUNT(*) FROM SOLTENIX.IngresoSalidasAlmacenDetalle WHERE CodSucursal = '01' AND NroIngresoSalida = {salida} AND Ingreso = 0"));
            // Only the first exit touched 101001, by 4.
            Assert.Equal(pollo - 4, Uno<decimal>("SELECT Cantidad FROM SOLTENIX.StockInsumoSaldoActual WHERE CodSucursal = '01' AND CodInsumo = '101001'"));
            // The branch's exit report, from a date whose day cannot be a month.
            Assert.Contains("MERMA DE PRUEBA 2", new IngresoSalidasAlmacenManager().ReporteSalidasSucursalDatos("01", new DateTime(2020, 1, 13), DateTime.Today, "").Rows.Cast<DataRow>().Select(r => Convert.ToString(r["Sucursal"])));
            // Today's confirmed count of template 01 is removed, so later tests do not find it.
            Sql("DELETE FROM SOLTENIX.ConteoPlantilla WHERE CodSucursal = '01' AND CodPlantilla = '01' AND Fecha = CAST(CAST(GETDATE() AS date) AS datetime)");
        }

        [Fact]
        public void SalidaAlmacenes_GrabaSoloLasLineasConCantidad()
        {
            Personal("0916", "ANA");
            Assert.True(new HabilitacionCajeroManager().InsertUpdateCajeros(new Cajeros { CodSucursal = "01", CodUsuarioCajero = "0916", Activo = true, FechaHora = DateTime.Now, MontoInicio = 100, CodUsuario = "0001", Turno = true, CodPuntoDeVenta = "01", CotizCompra = 6.96m, Terminal = "" }));
            Assert.True(new ExistenciaDiariaManager().InsertUpdateConteoPlantilla(new List<ConteoPlantilla> { new ConteoPlantilla { CodSucursal = "01", Fecha = DateTime.Today, CodPlantilla = "01", Confirmado = true, FechaHoraConfirmacion = DateTime.Now, CodUsuario = "0001", FechaHoraRegistro = DateTime.Now } }));
            decimal pollo = Uno<decimal>("SELECT Cantidad FROM SOLTENIX.StockInsumoSaldoActual WHERE CodSucursal = '01' AND CodInsumo = '101001'");

            EnPantalla(() =>
            {
                Ingreso();
                var forma = new SalidaAlmacenes();
                Muestra(forma);
                var lista = Campo<ListView>(forma, "lstBuscaInsumos");
                // Both supplies are added through the same search list and double-click handler.
                foreach (string insumo in new[] { "POLLO ENTERO", "PAPA" })
                {
                    Campo<TextBox>(forma, "txtBuscaInsumos").Text = insumo;
                    lista.Items.Cast<ListViewItem>().First(i => i.SubItems[2].Text == insumo).Selected = true;
                    Click(forma, "lstBuscaInsumos_DoubleClick");
                }
                // The quantity of PAPA is left empty.
                Campo<FlexCell.Grid>(forma, "grdNuevos").Cell(1, 5).Text = "2";
                Campo<TextBox>(forma, "txtreferencia").Text = "SALIDA SIN CANTIDAD";
                Click(forma, "btnAceptar_Click");
            }, DialogResult.Yes, DialogResult.No);

            // The exit is found by its reference, taking the highest number if the reference was
            // used before.
            int salida = Uno<int>("SELECT MAX(NroIngresoSalida) FROM SOLTENIX.IngresoSalidasAlmacen WHERE CodSucursal = '01' AND Ingreso = 0 AND Referencia = 'SALIDA SIN CANTIDAD'");
            // Only the POLLO ENTERO line, the one with a quantity, is saved: one line, code
            // 101001.
            Assert.Equal("101001", Uno<string>($"SELECT MIN(CodInsumo) FROM SOLTENIX.IngresoSalidasAlmacenDetalle WHERE CodSucursal = '01' AND NroIngresoSalida = {salida} AND Ingreso = 0"));
            Assert.Equal(1, Uno<int>($"SELECT COUNT(*) FROM SOLTENIX.IngresoSalidasAlmacenDetalle WHERE CodSucursal = '01' AND NroIngresoSalida = {salida} AND Ingreso = 0"));
            // The stock drops by the 2 typed for POLLO ENTERO.
            Assert.Equal(pollo - 2, Uno<decimal>("SELECT Cantidad FROM SOLTENIX.StockInsumoSaldoActual WHERE CodSucursal = '01' AND CodInsumo = '101001'"));
            Sql("DELETE FROM SOLTENIX.ConteoPlantilla WHERE CodSucursal = '01' AND CodPlantilla = '01' AND Fecha = CAST(CAST(GETDATE() AS date) AS datetime)");
        }

        [Fact]
        public void Inventarios_LaPlantillaDeUnInsumoSeLeeYSeGrabaPorSuCodigo()
        {
            // Records whether template 01 was already ticked in each dialog, in click order.
            var marcadas = new List<bool>();
            EnPantalla(() =>
            {
                Ingreso();
                var forma = new Inventarios();
                Muestra(forma);
                var grilla = Campo<DataGridView>(forma, "dgvInventario");
                // Ver Plantilla: the dialog shows template 01 (PLANTILLA DIARIA) of the supply; the user ticks it and accepts.
                OtroModal = dialogo =>
                {
                    // The modal opened by the cell click is the template dialog. Row "01" is found
                    // by column 0, its tick in column 2 is recorded, set, and accepted.
                    var plantilla = (PlantillaInventario)dialogo;
                    DataGridViewRow diaria = plantilla.dgvPlantilla.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells[0].Value) == "01");
                    marcadas.Add(Convert.ToBoolean(diaria.Cells[2].Value));
                    diaria.Cells[2].Value = true;
                    plantilla.btnAceptar.PerformClick();
                };
                foreach (string insumo in new[] { "PAPA", "SERVICIO DE ENVIO" })
                {
                    DataGridViewRow fila = grilla.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells[1].Value) == insumo);
                    // CurrentCell is set before the handler is called directly with column 3 and
                    // the row's index, as a real click would leave it.
                    grilla.CurrentCell = fila.Cells[3];
                    Llama(forma, "dgvInventario_CellClick", grilla, new DataGridViewCellEventArgs(3, fila.Index));
                }
            });

            // PAPA was already in template 01 and SERVICIO DE ENVIO was not.
            Assert.Equal(new[] { true, false }, marcadas);
            // After ticking, supply 104001 is active in template 01.
            Assert.True(Uno<bool>("SELECT Activo FROM SOLTENIX.PlantillaStock WHERE CodPlantilla = '01' AND CodInsumo = '104001'"));
            // The row is removed so other tests see the template as it was.
            Sql("DELETE FROM SOLTENIX.PlantillaStock WHERE CodInsumo = '104001'");
        }

        [Fact]
        public void ReporteVales_ListaLosValesLiberadosSinCobrar()
        {
            LiberaVales("TRV1", "0921", 9201);
            EnPantalla(() =>
            {
                Ingreso();
                var forma = new ReporteVales();
                Muestra(forma);
                // Product vouchers, not collected, over a range.
                Campo<RadioButton>(forma, "rbtValesProductos").Checked = true;
                Campo<RadioButton>(forma, "rbtnNoCobrados").Checked = true;
                Campo<RadioButton>(forma, "rbtnRango").Checked = true;
                Click(forma, "btnProcesar_Click");
                var filas = ReporteAbierto<crtValesLiberadosProd>();
                // Only series TRV1 is looked at, and each voucher number is counted once, so other
                // series and repeated rows do not matter.
                Assert.Equal(new[] { "1", "2", "3" }, filas.Rows.Cast<DataRow>().Where(r => Convert.ToString(r["COD_REFERENCIA"]) == "TRV1").Select(r => Convert.ToString(r["COD_VALE"])).Distinct().OrderBy(v => v));

                // The price-by-product report is a screen of its own; closing it shows the voucher report again.
                Campo<RadioButton>(forma, "rbtValesProductoPrecio").Checked = true;
                // The price-by-product option opens its own form and hides the voucher form until
                // that form closes.
                Click(forma, "btnProcesar_Click");
                var precios = Abierta<ReporteValesPrecioProducto>();
                Assert.NotNull(precios);
                Assert.False(forma.Visible);
                precios.Close();
                Assert.True(forma.Visible);
            });
        }

        [Fact]
        public void ReimpresionVales_ReimprimeLosValesConSuQR()
        {
            LiberaVales("TRI1", "0922", 9202);
            // The reprint password is the Config value WC_PAS_LIBVALES, kept as Seguridad.Encrypt keeps it.
            Assert.True(new ConfiguracionManager().ModificaInsertaValorConfig("WC_PAS_LIBVALES", Seguridad.Encrypt("Vales.2026"), "C"));

            // The form writes its QR picture and the report's schema under "c:\\xmlpos\\" of the working folder.
            string carpeta = Environment.CurrentDirectory;
            // A new folder under the temp path, named with a Guid in "N" form, is made the working
            // folder, so each run writes to a folder of its own.
            Environment.CurrentDirectory = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "soltenix-reimpresion-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                EnPantalla(() =>
                {
                    Ingreso();
                    var forma = new ReimpresionVales();
                    Muestra(forma);
                    Campo<ComboBox>(forma, "cmbNombreCliente").SelectedValue = "0922";
                    var fechas = Campo<ComboBox>(forma, "cmbFechaInicio");
                    var liberaciones = Campo<DataTable>(forma, "dtVales2");
                    // The index of release 9202 in dtVales2 is used as the combo's index, which
                    // assumes the combo lists the table's rows in the same order.
                    int indice = liberaciones.Rows.Cast<DataRow>().ToList().FindIndex(r => Convert.ToString(r["NumLiberado"]) == "9202");
                    Assert.True(indice >= 0);
                    var datos = Campo<DataGridView>(forma, "dgwDatos");
                    // Up to four tries set the index and call the handler directly, stopping as
                    // soon as dgwDatos has rows.
                    for (int vez = 0; vez < 4 && datos.Rows.Count == 0; vez++)
                    {
                        fechas.SelectedIndex = indice;
                        Click(forma, "cmbFechaInicio_SelectedIndexChanged");
                    }
                    // The three vouchers of the release.
                    Assert.Equal(3, datos.Rows.Count);

                    var clave = Campo<TextBox>(forma, "txtPassword");
                    clave.Text = "Otra.2026";
                    // The Validating handler is called directly; a wrong password leaves Imprimir
                    // disabled, and the right one enables it.
                    Llama(forma, "txtPassword_Validating", clave, new System.ComponentModel.CancelEventArgs());
                    Assert.False(Campo<Button>(forma, "btnImprimir").Enabled);
                    clave.Text = "Vales.2026";
                    Llama(forma, "txtPassword_Validating", clave, new System.ComponentModel.CancelEventArgs());
                    Assert.True(Campo<Button>(forma, "btnImprimir").Enabled);
                    Click(forma, "btnImprimir_Click");

                    var filas = ReporteAbierto<crtValesImprimirProductoQR>();
                    Assert.Equal(new[] { "1", "2", "3" }, filas.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["COD_VALE"])).OrderBy(v => v));
                    // Each voucher carries its QR picture (a JPEG) for the printed report.
                    Assert.All(filas.Rows.Cast<DataRow>(), r => Assert.Equal(new byte[] { 0xFF, 0xD8 }, ((byte[])r["IMAGEN_QR"]).Take(2)));
                }, DialogResult.OK);
            }
            finally
            {
                // The working folder is moved back before the temporary one is deleted with
                // everything written into it.
                string temporal = Environment.CurrentDirectory;
                Environment.CurrentDirectory = carpeta;
                System.IO.Directory.Delete(temporal, true);
            }
        }

        [Fact]
        public void AnulacionValeSfe_AnulaElLoteDeUnCliente()
        {
            LiberaVales("TAN1", "0923", 9203);
            var mensajes = EnPantalla(() =>
            {
                Ingreso();
                // The static flag is set before the form is built and stays set for later forms in
                // the process.
                AnulacionValeSfe.EsValeNacional = false;
                var forma = new AnulacionValeSfe();
                Muestra(forma);
                Campo<TextBox>(forma, "txtBuscaDatos").Text = "TAN1";
                var clientes = Campo<DataGridView>(forma, "dgwClientes");
                // The customer row is found by the code in column 0 and made current before Buscar
                // vale reads it.
                var fila = clientes.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells[0].Value) == "0923");
                clientes.CurrentCell = fila.Cells[0];
                Click(forma, "btnBuscarVale_Click");
                var series = Campo<DataGridView>(forma, "dgwSeriesVales");
                series.CurrentCell = series.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells[0].Value) == "TAN1").Cells[0];
                // The double-click handler on the TAN1 series row loads that series' three
                // vouchers into dgwDatosVales.
                Llama(forma, "dgwSeriesVales_CellDoubleClick", series, new DataGridViewCellEventArgs(0, series.CurrentRow.Index));
                Assert.Equal(3, Campo<DataGridView>(forma, "dgwDatosVales").Rows.Count);
                Click(forma, "btnAnular_Click");
            }, DialogResult.Yes);

            Assert.Contains(mensajes, m => m.Contains("ANULADA"));
            // All three vouchers are marked Anulado, and none is left in ValesLiberadosVigentes.
            Assert.Equal(3, Uno<int>("SELECT COUNT(*) FROM SOLTENIX.ValesLiberados WHERE CodReferencia = 'TAN1' AND Anulado = 1"));
            Assert.Equal(0, Uno<int>("SELECT COUNT(*) FROM SOLTENIX.ValesLiberadosVigentes WHERE CodReferencia = 'TAN1'"));
        }

        [Fact]
        public void ConfiguracionUnidadNegocio_GrabaUnaUnidadNuevaYModificaLaGrilla()
        {
            EnPantalla(() =>
            {
                Ingreso();
                var forma = new ConfiguracionUnidadNegocio();
                Muestra(forma);
                // The code the form proposes is read before saving and used to find the saved row.
                string codigo = Campo<TextBox>(forma, "txtCodigo").Text;
                Campo<TextBox>(forma, "txtNombre").Text = "CAJA DE 12";
                Click(forma, "btnGrabar_Click");
                Assert.True(Uno<bool>($"SELECT Activo FROM SOLTENIX.Unidades WHERE CodUnidad = '{codigo}' AND DescripcionUnidad = 'CAJA DE 12'"));

                var grilla = Campo<FlexCell.Grid>(forma, "grdProductos");
                // The grid row is found by the code in column 1; setting column 3 to "False" and
                // pressing Modificar deactivates the unit.
                int fila = Enumerable.Range(1, grilla.Rows - 1).First(f => grilla.Cell(f, 1).Text == codigo);
                grilla.Cell(fila, 3).Text = "False";
                Click(forma, "btnModificar_Click");
                Assert.False(Uno<bool>($"SELECT Activo FROM SOLTENIX.Unidades WHERE CodUnidad = '{codigo}' AND DescripcionUnidad = 'CAJA DE 12'"));
                // The unit goes, so that the catalogue tests still find the codes they expect.
                Sql($"DELETE FROM SOLTENIX.Unidades WHERE CodUnidad = '{codigo}'");
            });
        }
    }

    /// <summary>
    /// The login screen (Principal) through its own handlers; the session it starts asks the invoicing service for a
    /// token, so the web-API stand-in of the sale tests answers.
    /// </summary>
    [Collection("Sql")]
    public class PantallaIngresoTests : IClassFixture<VentaTests.ServiciosVenta>
    {
        /// <summary>0001 logged in at a new login screen, whose menu strip the test then uses; the strip before it is put back.</summary>
        static List<string> ComoAdministrador(Action<Principal> pPasos)
        {
            // The current strip is kept and put back in finally, even when a step fails.
            MenuStrip barra = Principal.menuPrin;
            try
            {
                return EnPantalla(() =>
                {
                    var ingreso = new Principal();
                    Muestra(ingreso);
                    Campo<TextBox>(ingreso, "txtUsuario").Text = "0001";
                    Campo<TextBox>(ingreso, "txtPassword").Text = "Admin.2026";
                    Click(ingreso, "btnIngresar_Click");
                    pPasos(ingreso);
                });
            }
            finally
            {
                Principal.menuPrin = barra;
            }
        }

        /// <summary>
        /// Collects the leaves: an item with sub-items is replaced by its leaves, recursively. For
        /// example, A with B (holding C and D) and E yields C, D, E. Items that are not
        /// ToolStripMenuItem, such as separators, are skipped.
        /// </summary>
        static IEnumerable<ToolStripMenuItem> Hojas(ToolStripItemCollection pOpciones) =>
            pOpciones.OfType<ToolStripMenuItem>().SelectMany(o => o.DropDownItems.Count == 0 ? new[] { o } : Hojas(o.DropDownItems));

        [Fact]
        public void MenuDeBarras_CadaOpcionAbreSuFormaYAlCerrarlaVuelveAlMenuPrincipal()
        {
            var mensajes = ComoAdministrador(ingreso =>
            {
                // The leaves are collected into a list before any click, so the loop walks a fixed
                // list.
                foreach (ToolStripMenuItem hoja in Hojas(Principal.menuPrin.Items).ToList())
                {
                    // The visible MDI children before the click. After it, the one new visible
                    // form is closed; SingleOrDefault throws if a click showed more than one.
                    var antes = ingreso.MdiChildren.Where(f => f.Visible).ToList();
                    hoja.PerformClick();
                    Application.DoEvents();
                    // A form that refuses to open (Salidas de almacén with no cashier today) has closed itself.
                    ingreso.MdiChildren.Where(f => f.Visible).Except(antes).SingleOrDefault()?.Close();
                    Application.DoEvents();
                    // The item's text is the failure message, naming the option that did not
                    // return to the main menu.
                    Assert.True(MenuPrincipal.MPrincipal.Visible && Principal.menuPrin.Enabled, hoja.Text);
                }
                // The trees the strip does not list still open from their sub-menus.
                Click(MenuPrincipal.MPrincipal, "btnSistemas_Click");
                Click(Abierta<SubMenuRennonoTI>(), "btnAltasBajas_Click");
                Click(Abierta<SubMemuAltasBajasCambios>(), "btnDescuentos_Click");
                Assert.NotNull(Abierta<Soltenix.App.Formularios.Arboles.ArbolBase>());
            });
            // No option may report that it is unavailable.
            Assert.DoesNotContain(mensajes, m => m.Contains("no esta disponible"));
        }

        [Fact]
        public void UnidadDeNegocio_AbiertaDesdeLaBarraYLuegoDesdeSuSubMenuVuelveASuSubMenu()
        {
            ComoAdministrador(ingreso =>
            {
                Hojas(Principal.menuPrin.Items).First(h => h.Text == "Unidad de negocio").PerformClick();
                Abierta<ConfiguracionUnidadNegocio>().Close();
                Click(MenuPrincipal.MPrincipal, "btnSistemas_Click");
                Click(Abierta<SubMenuRennonoTI>(), "btnAltasBajas_Click");
                var subMenu = Abierta<SubMemuAltasBajasCambios>();
                Click(subMenu, "btnUnidadNegocio_Click");
                Abierta<ConfiguracionUnidadNegocio>().Close();
                // A form opened from its sub-menu returns to that sub-menu, with the main menu
                // left hidden, even after the same form was opened from the strip.
                Assert.True(subMenu.Visible);
                Assert.False(MenuPrincipal.MPrincipal.Visible);
            });
        }

        [Fact]
        public void PersonalNuevo_EligeSuContrasenaEntraConSuMenuYVuelveAEntrar()
        {
            // As Ficha del Personal leaves a new staff member (a Login, no HistorialLogin), with the cashier's accesses.
            Sql($@"INSERT INTO SOLTENIX.Personal (CodUsuario, Nombre, Paterno, Materno, FechaCrea, Activo, CodGrupoPersonal, Saldo, Credito)
                   VALUES ('0914', 'LUIS', 'PRUEBA', 'INGRESO', GETDATE(), 1, '02', 0, 0);
                   INSERT INTO SOLTENIX.PersonalSucursal (CodUsuario, CodSucursal, Activo) VALUES ('0914', '01', 1);
                   INSERT INTO SOLTENIX.Login (CodUsuario, Pass, Opciones, FechaExp, Activo, Bloqueado) VALUES ('0914', '{Seguridad.Encrypt("Nuevo.2026")}', '0', '20991231', 1, 0);
                   INSERT INTO SOLTENIX.Accesos (CodUsuario, Proceso, Activo, Grabar, Modificar, Eliminar, Fecha, Sucursal, CodPerfil)
                   SELECT '0914', Proceso, Activo, Grabar, Modificar, Eliminar, Fecha, Sucursal, CodPerfil FROM SOLTENIX.Accesos WHERE CodUsuario = '0002'");
            MenuStrip barra = Principal.menuPrin;   // each Principal makes the static strip anew

            // A new login screen; pNueva is what the user types in the change-password dialog if the login opens it.
            List<string> Ingresa(string pPassword, string pNueva = null)
            {
                return EnPantalla(() =>
                {
                    var ingreso = new Principal();
                    Muestra(ingreso);
                    Campo<TextBox>(ingreso, "txtUsuario").Text = "0914";
                    Campo<TextBox>(ingreso, "txtPassword").Text = pPassword;
                    OtroModal = f =>
                    {
                        Campo<TextBox>(f, "txtActual").Text = pPassword;
                        Campo<TextBox>(f, "txtNueva").Text = Campo<TextBox>(f, "txtConfirma").Text = pNueva;
                        Click(f, "btnGrabar_Click");
                    };
                    Click(ingreso, "btnIngresar_Click");
                    Assert.NotNull(Abierta<MenuPrincipal>());
                    // The strip holds only VENTAS, the accesses copied from 0002.
                    Assert.Equal(new[] { "VENTAS" }, Principal.menuPrin.Items.Cast<ToolStripItem>().Select(i => i.Text));
                });
            }

            try
            {
                var mensajes = Ingresa("Nuevo.2026", "Nuevo.2027");
                // The first login shows the pending-password message before the change.
                Assert.Contains(mensajes, m => m.Contains(Principal.MensajeIngreso(Principal.PasswordPendiente)));
                Assert.Contains(mensajes, m => m.Contains("La contraseña fue cambiada."));
                // The login is recorded in HistorialLogin with this machine's name as Terminal.
                Assert.Equal(Environment.MachineName, Uno<string>("SELECT Terminal FROM SOLTENIX.HistorialLogin WHERE CodUsuario = '0914'"));

                // A pending reset takes the same way; then the chosen password lets the user straight in.
                Sql("UPDATE SOLTENIX.HistorialLogin SET Reinicio = 1 WHERE CodUsuario = '0914'");
                Assert.Contains(Ingresa("Nuevo.2027", "Nuevo.2028"), m => m.Contains("La contraseña fue cambiada."));
                // With no change pending, logging in shows no message at all.
                Assert.Empty(Ingresa("Nuevo.2028"));
            }
            finally
            {
                Principal.menuPrin = barra;
            }
        }
    }
}
