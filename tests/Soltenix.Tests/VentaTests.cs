/*
 * Drives the sale screens as a cashier would, then checks what the program saved. Each test
 * creates a cashier of its own with AbreVenta, opens Facturacion from SubMenuVentas, presses
 * buttons by their codes or handler names, and pays through Facturar. The texts EnPantalla returns
 * are compared with the message boxes the run must show, and the saved rows are read back with
 * Uno. The ServiciosVenta fixture, shared by the whole class, points the configured service URLs
 * at a local web service while the tests run and points them back on dispose. The worked totals
 * use 25 for 1/4 POLLO, 45 for 1/2 POLLO and 8 for the soda.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Xunit;
using System.Windows.Forms;
using Soltenix.App.Formularios;

using static Soltenix.Tests.Consultas;
using static Soltenix.Tests.Pantalla;

namespace Soltenix.Tests
{
    /// <summary>
    /// The cash sale as Facturar saves it with WL_JSON off (the seed): FacturacionManager.GrabaFactura
    /// with the values the form computes for 1/4 POLLO + 1/2 POLLO paid with 100 Bs, then the columns the form
    /// reads back (IdFactur, Factura, Comanda, NumCanje, Monto) and the rows in FacturTemp/FacturDetalleTemp.
    /// </summary>
    [Collection("Sql")]
    public class VentaTests : IClassFixture<VentaTests.ServiciosVenta>
    {
        /// <summary>
        /// The web-API stand-in (invoicing service, QR bridge) on the tests' UrlWebApi, on the central catalog as the
        /// README starts it; the Config URLs that the seed
        /// points at the start's port point at it while these tests run.
        /// </summary>
        public sealed class ServiciosVenta : IDisposable
        {
            /// <summary>
            /// A field initializer, so the service is running and its Url known before the
            /// constructor body rewrites Config with it. It reads the central catalog named after
            /// --sql.
            /// </summary>
            readonly ServidorWebApis _Api = new ServidorWebApis("--sql", $"Data Source={ConfigurationManager.AppSettings["ServerCentral"]};Initial Catalog=SOLTENIX_CENTRAL;User ID=soltenix;Password=Soltenix.2026;Encrypt=False");
            /// <summary>
            /// REPLACE swaps only the fixed address inside every Config value that holds it, so any
            /// path after the address is kept.
            /// </summary>
            public ServiciosVenta() => Sql($"UPDATE SOLTENIX.Config SET Valor = REPLACE(Valor, 'http://127.0.0.1:5080', '{_Api.Url}')");
            public void Dispose()
            {
                // Config is restored before the service stops; the database keeps being used by
                // the rest of the collection.
                Sql($"UPDATE SOLTENIX.Config SET Valor = REPLACE(Valor, '{_Api.Url}', 'http://127.0.0.1:5080')");
                _Api.Dispose();
            }
        }


        #region Ayudas
        /// <summary>
        /// A cashier of their own (the accesses of 0002), enabled today at point of sale 01 (unless told not) and logged in; the sale
        /// screen opened from SubMenuVentas as the program opens it.
        /// </summary>
        static Facturacion AbreVenta(string pCajero, bool pHabilitado = true)
        {
            // The new person gets a copy of every Accesos row of 0002, so the cashier sees the
            // same screens. Each test passes its own code because these rows are not removed
            // afterwards.
            Sql($@"INSERT INTO SOLTENIX.Personal (CodUsuario, Nombre, Paterno, Materno, FechaCrea, Activo, CodGrupoPersonal, Saldo, Credito)
                   VALUES ('{pCajero}', 'CAJERO', 'VENTA', '{pCajero}', GETDATE(), 1, '02', 0, 0);
                   INSERT INTO SOLTENIX.PersonalSucursal (CodUsuario, CodSucursal, Activo) VALUES ('{pCajero}', '01', 1);
                   INSERT INTO SOLTENIX.Accesos (CodUsuario, Proceso, Activo, Grabar, Modificar, Eliminar, Fecha, Sucursal, CodPerfil)
                   SELECT '{pCajero}', Proceso, Activo, Grabar, Modificar, Eliminar, Fecha, Sucursal, CodPerfil FROM SOLTENIX.Accesos WHERE CodUsuario = '0002'");
            // With pHabilitado false the || stops before the insert, so no session row exists and
            // the assertion passes.
            Assert.True(!pHabilitado || new HabilitacionCajeroManager().InsertUpdateCajeros(new Cajeros { CodSucursal = "01", CodUsuarioCajero = pCajero, Activo = true, FechaHora = DateTime.Now, MontoInicio = 100, CodUsuario = "0001", Turno = true, CodPuntoDeVenta = "01", CotizCompra = 6.96m, Terminal = "" }));
            // As the README starts the program: from its folder, with the digital-copy folder of WC_DIR_COPIA.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            System.IO.Directory.CreateDirectory("/tmp/soltenix/copias");
            Ingreso();
            Principal.ObtenerTokenKraken();
            // Set after Ingreso and the token call, so this test's cashier is the current user
            // when the menu opens the sale screen.
            Principal.idUsuarioPrincipal = pCajero;
            var menu = new SubMenuVentas();
            Muestra(menu);
            // Click calls the handler by name, as a press of the menu's sale button would.
            // DoEvents lets pending window messages run before the open sale screen is looked up.
            Click(menu, "btnFacturacion_Click");
            Application.DoEvents();
            return Abierta<Facturacion>();
        }

        /// <summary>The sale screen with this value voucher read in MAS OPCIONES → VALES QR and accepted.</summary>
        static Facturacion AbreVentaConVale(string pCajero, string pCodigoQr)
        {
            var venta = AbreVenta(pCajero);
            Click(venta, "BtnMasOpciones_Click");
            Click(venta, "BtnFacturacionQR_Click");
            var vales = Abierta<ValesQR>();
            Campo<TextBox>(vales, "txtCodigoQr").Text = pCodigoQr;
            Click(vales, "btnAgregar_Click");
            vales.btnAceptar.PerformClick();
            Application.DoEvents();
            return venta;
        }

        /// <summary>Presses the visible menu, sub-menu or combo button of the sale screen that carries this code.</summary>
        static void Boton(Form pForma, string pCodigo)
        {
            // Only visible buttons whose Tag is the code and whose name starts with Btn qualify,
            // so a button with the same Tag on a hidden panel is never pressed. First throws when
            // none is showing. Convert.ToString turns a null Tag into an empty string, so untagged
            // buttons never match.
            var boton = Todos(pForma).OfType<Button>().First(b => b.Visible && Convert.ToString(b.Tag) == pCodigo && b.Name.StartsWith("Btn"));
            boton.PerformClick();
            Application.DoEvents();
        }

        /// <summary>The cashier's order of these menu buttons (menu POLLOS) taken to Facturar.</summary>
        static Facturar AlCobro(string pCajero, params string[] pProductos)
        {
            var venta = AbreVenta(pCajero);
            // The POLLOS menu is opened first because its product buttons only become visible
            // afterwards, and Boton skips hidden ones.
            Boton(venta, "01");
            foreach (string producto in pProductos)
                Boton(venta, producto);
            Click(venta, "BtnFacturacion_Click");
            return Abierta<Facturar>();
        }

        /// <summary>The customer's NIT and name, then cash for the whole amount (Efectivo, Agregar) and Aceptar.</summary>
        static void PagaEnEfectivo(Facturar pCobro, string pNit, string pNombre)
        {
            pCobro.txtCi.Text = pNit;
            pCobro.txtNombre.Text = pNombre;
            Click(pCobro, "BtonEfectivo_Click");
            Click(pCobro, "btonAgregar_Click");
            pCobro.btonAceptar.PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Walks the whole control tree depth first, each control followed by its descendants,
        /// since buttons sit inside nested panels.
        /// </summary>
        static IEnumerable<Control> Todos(Control pControl) => pControl.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Todos(c)));
        #endregion

        [Fact]
        public void VentaDesdeLaPantalla_ConAgregadosYCalculadora()
        {
            // Two pieces, PIERNA and ALA, are offered for product 101002.
            Sql(@"INSERT INTO SOLTENIX.PresasDisponibles (CodPresas, Nombre, Activo) VALUES ('P91', 'PIERNA', 1), ('P92', 'ALA', 1);
                  INSERT INTO SOLTENIX.Presas (CodPresas, CodProducto, Titulo, CodProducto2) VALUES ('P91', '101002', 'PIERNA', '101002'), ('P92', '101002', 'ALA', '101002')");
            Facturar cobro = null;
            var mensajes = EnPantalla(() =>
            {
                var venta = AbreVenta("0931");
                Boton(venta, "01");
                Boton(venta, "0101");
                Boton(venta, "0102");
                var grilla = Campo<FlexCell.Grid>(venta, "gridProductosElegidos");
                // Grid rows include the header: two products give 3, and an empty order leaves 1.
                Assert.Equal(3, grilla.Rows);
                // 25 for 1/4 POLLO plus 45 for 1/2 POLLO.
                Assert.Equal("70.00", venta.LblMontoTotalBs.Text);

                Click(venta, "BtnPresasSabores_Click");
                var agregados = Abierta<Agregados>();
                // ToList collects the two buttons first, so the clicks do not run while the
                // control tree is still being walked.
                foreach (var b in Todos(agregados).OfType<Button>().Where(b => b.Text == "PIERNA" || b.Text == "ALA").ToList())
                    b.PerformClick();
                agregados.Aceptar.PerformClick();
                // Row 2 is the 1/2 POLLO line, and its third column now lists the chosen pieces.
                Assert.Contains("PIERNA", grilla.Cell(2, 3).Text);

                // Selects the first product row, the one whose quantity the calculator changes.
                grilla.Range(1, 1, 1, 2).SelectCells();
                Click(venta, "BtnCambiarCantidad_Click");
                var calculadora = Abierta<Calculadora>();
                calculadora.txtnumeros.Text = "2";
                calculadora.button2.PerformClick();
                // Two 1/4 POLLO and one 1/2 POLLO: 2 × 25 + 45 = 95.
                Assert.Equal("95.00", venta.LblMontoTotalBs.Text);

                Click(venta, "BtnFacturacion_Click");
                Application.DoEvents();
                cobro = Abierta<Facturar>();
                cobro.txtCi.Text = "7654321";
                cobro.txtNombre.Text = "ROJAS";
                Click(cobro, "BtonEfectivo_Click");
                // Cash of 100 against 95 leaves 5 in change, as the report shows.
                cobro.txtMontoBs.Text = "100";
                Click(cobro, "btonAgregar_Click");
                cobro.btonAceptar.PerformClick();
                Application.DoEvents();
                var reporte = Abierta<ReporteVenta>();
                Assert.Equal("5.00", reporte.txtCambio.Text);
                Click(reporte, "btnAceptar_Click"); // the sale screen is ready for the next one
                Assert.True(venta.Enabled);
                Assert.Equal(1, grilla.Rows);
            });
            // The only message is the notice that NIT 7654321 is not registered; the sale still
            // goes through.
            Assert.Equal(new[] { "El cliente no esta registrado en la base de datos." }, mensajes);
            int id = Uno<int>("SELECT IdFactur FROM SOLTENIX.FacturTemp WHERE Nit = '7654321'");
            Assert.Equal((95m, 100m, 5m), (Uno<decimal>($"SELECT Cobrado FROM SOLTENIX.FacturTemp WHERE IdFactur = {id}"), Uno<decimal>($"SELECT Efectivo FROM SOLTENIX.FacturTemp WHERE IdFactur = {id}"), Uno<decimal>($"SELECT Cambio FROM SOLTENIX.FacturTemp WHERE IdFactur = {id}")));
            Assert.Equal((2m, 1m), (Uno<decimal>($"SELECT Cantidad FROM SOLTENIX.FacturDetalleTemp WHERE IdFactur = {id} AND CodProducto = '101001'"), Uno<decimal>($"SELECT Cantidad FROM SOLTENIX.FacturDetalleTemp WHERE IdFactur = {id} AND CodProducto = '101002'")));
            // One statistics row per piece chosen for 101002.
            Assert.Equal(2, Uno<int>($"SELECT COUNT(*) FROM SOLTENIX.EstadisticaPresasSaboresTemp WHERE IdFactur = {id} AND CodProducto = '101002'"));
        }

        [Fact]
        public void VentaDeUnCombo_SusProductosSeAgreganDesdeSusBotones()
        {
            // A combo product with a picture that no image server holds.
            Sql("UPDATE SOLTENIX.MenusVentas SET Grafico = N'pollo.png' WHERE CodMenus = '010301'");
            EnPantalla(() =>
            {
                var venta = AbreVenta("0942");
                Boton(venta, "01");
                // Menu 0103 holds the combos. 010301 and 010302 add the combo's products: 25 + 8 =
                // 33.
                Boton(venta, "0103");
                Boton(venta, "010301");
                Boton(venta, "010302");
                Assert.Equal("33.00", venta.LblMontoTotalBs.Text);
                // Leaves the combo panel before charging.
                Click(venta, "bsalircombo_Click");
                Click(venta, "BtnFacturacion_Click");
                PagaEnEfectivo(Abierta<Facturar>(), "5566778", "COMBO");
            });
            int id = Uno<int>("SELECT IdFactur FROM SOLTENIX.FacturTemp WHERE Nit = '5566778'");
            // Each product of the combo is saved with its own amount.
            Assert.Equal((25m, 8m), (Uno<decimal>($"SELECT Cobrado FROM SOLTENIX.FacturDetalleTemp WHERE IdFactur = {id} AND CodProducto = '101001'"), Uno<decimal>($"SELECT Cobrado FROM SOLTENIX.FacturDetalleTemp WHERE IdFactur = {id} AND CodProducto = '102001'")));
        }

        [Fact]
        public void VentaConDescuentoYSinDatosDelCliente()
        {
            var mensajes = EnPantalla(() =>
            {
                // Two 1/2 POLLO: 2 × 45 = 90.
                var cobro = AlCobro("0932", "0102", "0102");
                // Choosing no customer data fills the NIT with 99002.
                Campo<RadioButton>(cobro, "rbtSinDatos").Checked = true;
                Assert.Equal("99002", cobro.txtCi.Text);
                cobro.txtNombre.Text = "SIN NOMBRE";
                Click(cobro, "BtonEfectivo_Click");
                cobro.txtMontoBs.Text = "100";
                Click(cobro, "btonAgregar_Click");

                Click(cobro, "btonDescontar_Click");
                // The discount dialog's Aceptar applies the discount it shows, 9 of 90 here,
                // leaving 81 net. The 100 paid then gives 19 in change.
                Abierta<Soltenix.App.Formularios.Descuentos>().Aceptar.PerformClick();
                Assert.Equal("81.00", cobro.txtTotal_Neto.Text);
                cobro.btonAceptar.PerformClick();
                Application.DoEvents();
                Assert.Equal("19.00", Abierta<ReporteVenta>().txtCambio.Text);
            });
            // No message is expected, unlike the sales with an unregistered typed NIT.
            Assert.Empty(mensajes);
            int id = Uno<int>("SELECT IdFactur FROM SOLTENIX.FacturTemp WHERE Nombre = 'SIN NOMBRE'");
            Assert.Equal((90m, 9m, 81m, 19m), (Uno<decimal>($"SELECT Anotado FROM SOLTENIX.FacturTemp WHERE IdFactur = {id}"), Uno<decimal>($"SELECT Descuento FROM SOLTENIX.FacturTemp WHERE IdFactur = {id}"), Uno<decimal>($"SELECT Cobrado FROM SOLTENIX.FacturTemp WHERE IdFactur = {id}"), Uno<decimal>($"SELECT Cambio FROM SOLTENIX.FacturTemp WHERE IdFactur = {id}")));
            Assert.Equal("99002", Uno<string>($"SELECT Nit FROM SOLTENIX.FacturTemp WHERE IdFactur = {id}"));
        }

        [Fact]
        public void VentaACuentaPorCobrar_BajaElSaldoDelCliente()
        {
            // Client C933 in the central catalog, with credit 500 and balance 200.
            Sql(@"INSERT INTO SOLTENIX_CENTRAL.SOLTENIX.ClientesCuentasPorCobrar (CodCliente, Nombres, Paterno, Materno, Ci, Credito, Saldo, CodTipoCliente, RazonSocial, Nit, Estado, FechaCreacion, FechaInicio, ClienteCorporativo)
                  VALUES ('C933', 'EMPRESA', 'CREDITO', '', '4455667', 500, 200, '01', 'EMPRESA CREDITO SRL', '1029384756', 1, GETDATE(), GETDATE(), 0)");
            var mensajes = EnPantalla(() =>
            {
                // One 1/2 POLLO, 45, charged to the account.
                var cobro = AlCobro("0933", "0102");
                Click(cobro, "btonCuentasPorCobrar_Click");
                var cuentas = Abierta<CuentasporCobrar>();
                Campo<TextBox>(cuentas, "txtBuscar").Text = "C933";
                Click(cuentas, "btnBuscar_Click");
                cuentas.btnAceptarCxC.PerformClick();
                Application.DoEvents();
                // Choosing the client fills the NIT field with its Nit.
                Assert.Equal("1029384756", cobro.txtCi.Text);
                cobro.btonAceptar.PerformClick();
                Application.DoEvents();
            });
            Assert.Empty(mensajes);
            int id = Uno<int>("SELECT IdFactur FROM SOLTENIX.FacturTemp WHERE Nit = '1029384756'");
            Assert.Equal(45m, Uno<decimal>($"SELECT CuentasXCobrar FROM SOLTENIX.FacturTemp WHERE IdFactur = {id}"));
            // The balance goes from 200 to 200 - 45 = 155.
            Assert.Equal(155m, Uno<decimal>("SELECT Saldo FROM SOLTENIX_CENTRAL.SOLTENIX.ClientesCuentasPorCobrar WHERE CodCliente = 'C933'"));
        }

        [Fact]
        public void VentaConPagoQR_SeFacturaCuandoElBancoDaPorPagadoElQR()
        {
            var mensajes = EnPantalla(() =>
            {
                // One 1/4 POLLO, 25.
                var cobro = AlCobro("0934", "0101");
                cobro.txtCi.Text = "5544332";
                cobro.txtNombre.Text = "QUISPE";
                Click(cobro, "BtonOtraFormaPago_Click");
                var otros = Abierta<Soltenix.App.Formularios.Ventas.FrmOtroPagos>();
                // Form of payment 1 leads to the QR dialog handled below.
                otros.cmbFormasPago.SelectedValue = 1;
                otros.btonAceptar.PerformClick();
                Espera(() => otros.IsDisposed);

                // The QR dialog is modal, so the actions for it are set before Aceptar opens it,
                // and they run while it is shown.
                OtroModal = f =>
                {
                    var qr = (FrmPagoDatosQR)f;
                    qr.btonConfirmarPago.PerformClick(); // not paid yet: the sale waits
                    Espera(() => qr.btonConfirmarPago.Enabled);
                    Assert.True(qr.Visible);
                    using (var web = new System.Net.WebClient())
                        web.UploadString($"{ConfigurationManager.AppSettings["UrlWebApi"]}stand-in/qr/{qr.ResponseWebApiBcpDto.Data.Id}/pagar", "{}");
                    qr.btonConfirmarPago.PerformClick(); // paid: the dialog's own loop saves the sale and closes it
                };
                cobro.btonAceptar.PerformClick();
                // Waits until the sale report opens, which happens once the dialog has saved the
                // sale.
                Espera(() => Abierta<ReporteVenta>() != null);
            });
            // The single message comes from the first confirmation, before the payment.
            Assert.Equal(new[] { "QR Pendiente de pago, vuelva a intentar." }, mensajes);
            int id = Uno<int>("SELECT IdFactur FROM SOLTENIX.FacturTemp WHERE Nit = '5544332'");
            Assert.Equal(25m, Uno<decimal>($"SELECT Cobrado FROM SOLTENIX.FacturTemp WHERE IdFactur = {id}"));
            // The central QR row for this cashier ends with status P.
            Assert.Equal("P", Uno<string>("SELECT Status FROM SOLTENIX_CENTRAL.SOLTENIX.PagosQrBcp WHERE Cajero = '0934'"));
        }

        [Fact]
        public void VentaConValeDeValor_ElValePagaYQuedaCanjeado()
        {
            var mensajes = EnPantalla(() =>
            {
                var venta = AbreVentaConVale("0944", "1001"); // the seed's VV01-1, Bs 50
                // The voucher's 50 shows as the remaining balance before any product is chosen.
                Assert.Equal("50.00", venta.lblSaldoVale.Text);
                Boton(venta, "01");
                Boton(venta, "0101");
                Boton(venta, "0102");
                // 50 minus the order of 25 + 45 = 70 leaves -20.
                Assert.Equal("-20.00", venta.lblSaldoVale.Text);
                Click(venta, "BtnFacturacion_Click");
                PagaEnEfectivo(Abierta<Facturar>(), "2233445", "VALE VALOR"); // cash for the Bs 20 the voucher leaves
                Assert.Equal("50.00", Abierta<ReporteVenta>().txtVales.Text);
            });
            Assert.Equal(new[] { "El cliente no esta registrado en la base de datos." }, mensajes);
            // The invoice records 50 paid by voucher and the remaining 20 in cash.
            Assert.Equal((50m, 20m), (Uno<decimal>("SELECT Vales FROM SOLTENIX.FacturTemp WHERE Nit = '2233445'"), Uno<decimal>("SELECT Efectivo FROM SOLTENIX.FacturTemp WHERE Nit = '2233445'")));
            // The voucher is marked redeemed in the central catalog.
            Assert.True(Uno<bool>("SELECT Canjeado FROM SOLTENIX_CENTRAL.SOLTENIX.ValesLiberados WHERE CodValeQr = 1001"));
        }

        [Fact]
        public void VentaConValeMayorQueLaVenta_ImprimeElTicketYElValeQuedaCanjeado()
        {
            var mensajes = EnPantalla(() =>
            {
                var venta = AbreVentaConVale("0945", "1002"); // the seed's VV01-2, Bs 50
                // Menu 03 holds the drinks.
                Boton(venta, "03");
                Boton(venta, "0301"); // GASEOSA 500ML, Bs 8: the net is -42
                Click(venta, "BtnFacturacion_Click");
                var cobro = Abierta<Facturar>();
                cobro.txtCi.Text = "2233446";
                cobro.txtNombre.Text = "VALE MAYOR";
                // No payment is added, since the voucher covers the whole 8.
                cobro.btonAceptar.PerformClick();
                Application.DoEvents();
                Click(Abierta<ReporteVenta>(), "btnAceptar_Click"); // the sale screen is ready for the next one
                Assert.True(venta.Enabled);
                Assert.Equal(1, Campo<FlexCell.Grid>(venta, "gridProductosElegidos").Rows);
                Click(venta, "BtnFacturacionQR_Click"); // the next sale does not take the voucher again
                Campo<TextBox>(Abierta<ValesQR>(), "txtCodigoQr").Text = "1002";
                Click(Abierta<ValesQR>(), "btnAgregar_Click");
            });
            // The only message comes from reading voucher 1002 a second time.
            Assert.Equal(new[] { "El vale no existe, ya fue canjeado, fue anulado o no está vigente." }, mensajes);
            // The invoice records the voucher's full 50 even though the sale was 8.
            Assert.Equal(50m, Uno<decimal>("SELECT Vales FROM SOLTENIX.FacturTemp WHERE Nit = '2233446'"));
        }

        [Fact]
        public void ValesQR_SinFilaDeCajero_SeAbreIgual()
        {
            var mensajes = EnPantalla(() =>
            {
                var venta = AbreVenta("0971", false); // no cashier row: the screen falls back to PEDIDOS
                Click(venta, "BtnMasOpciones_Click");
                Click(venta, "BtnFacturacionQR_Click");
                Assert.NotNull(Abierta<ValesQR>());
            });
            Assert.Empty(mensajes);
        }

        [Fact]
        public void LimpiarTodo_VaciaElPedidoTrasElSi()
        {
            var mensajes = EnPantalla(() =>
            {
                var venta = AbreVenta("0935");
                Boton(venta, "01");
                Boton(venta, "0101");
                Boton(venta, "0102");
                Click(venta, "BtnLimpiarTodo_Click");
                // The sale screen stays disabled while the yes/no confirmation is open and comes
                // back enabled after Sí.
                Assert.False(venta.Enabled);
                Abierta<SiNo>().btnsi.PerformClick();
                Assert.True(venta.Enabled);
                // The order is empty and its total is back to zero.
                Assert.Equal(1, Campo<FlexCell.Grid>(venta, "gridProductosElegidos").Rows);
                Assert.Equal("0.00", venta.LblMontoTotalBs.Text);
            });
            Assert.Empty(mensajes);
        }

        [Fact]
        public void AnulacionDeUnaFacturaDelTurno_DesdeLaVenta()
        {
            var mensajes = EnPantalla(() =>
            {
                var cobro = AlCobro("0936", "0102");
                PagaEnEfectivo(cobro, "6677889", "MAMANI");

                var venta = Abierta<Facturacion>();
                // The first modal that the cancel button opens gets its own cancel handler
                // pressed, which leads to the AnulacionFactura screen below.
                OtroModal = f => Click(f, "btnAnularFactura_Click");
                Click(venta, "BtnAnularFactura_Click");
                var anulacion = Abierta<AnulacionFactura>();
                // The invoice number is read from the saved sale, since the save assigned it.
                Campo<TextBox>(anulacion, "txtFactura").Text = Uno<int>("SELECT Factura FROM SOLTENIX.FacturTemp WHERE Nit = '6677889'").ToString();
                Click(anulacion, "btnBuscar_Click");
                Campo<TextBox>(anulacion, "txtMotivo").Text = "ERROR DEL CAJERO";
                Click(anulacion, "btnAnular_Click");
            }, DialogResult.OK, DialogResult.Yes);
            // Both a confirmation question and a cancelled notice are expected among the messages.
            Assert.Contains(mensajes, m => m.StartsWith("¿Está seguro de anular la factura"));
            Assert.Contains(mensajes, m => m.Contains(" anulada."));
            // The cancelled sale stays in FacturTemp with Estado A.
            Assert.Equal("A", Uno<string>("SELECT Estado FROM SOLTENIX.FacturTemp WHERE Nit = '6677889'"));
        }

        [Fact]
        public void PedidoEnMesa_SeAsignaYSeCobraDesdeAtencionMesas()
        {
            var mensajes = EnPantalla(() =>
            {
                var venta = AbreVenta("0937");
                Boton(venta, "01");
                Boton(venta, "0102");
                Click(venta, "BtnAtencionMesa_Click");
                var mesas = Abierta<AtencionMesas>();
                Campo<TextBox>(mesas, "txtMesa").Text = "7";
                Campo<TextBox>(mesas, "txtCliente").Text = "MESA SIETE";
                // Assigning the order to table 7 takes it off the sale screen, leaving only the
                // header row.
                Click(mesas, "btnAsignar_Click");
                Assert.Equal(1, Campo<FlexCell.Grid>(venta, "gridProductosElegidos").Rows);
                Click(mesas, "botnClose_Click");

                Click(venta, "BtnAtencionMesa_Click");
                mesas = Abierta<AtencionMesas>();
                // Charging from table attention brings the 45 order back to the sale screen.
                Click(mesas, "btnCobrar_Click");
                Assert.Equal("45.00", venta.LblMontoTotalBs.Text);
                Click(venta, "BtnFacturacion_Click");
                var cobro = Abierta<Facturar>();
                PagaEnEfectivo(cobro, "3322110", "MESA SIETE");
            });
            Assert.Contains(mensajes, m => m.Contains("Pedido asignado a la mesa 7"));
            Assert.Equal(45m, Uno<decimal>("SELECT Cobrado FROM SOLTENIX.FacturTemp WHERE Nit = '3322110'"));
            // Charging removes the table assignment.
            Assert.Equal(0, Uno<int>("SELECT COUNT(*) FROM SOLTENIX.AsignacionAtencionMesa WHERE NroMesa = 7"));
        }

        [Fact]
        public void PedidoDelivery_DesdeClientesDelivery()
        {
            var mensajes = EnPantalla(() =>
            {
                // Opened and closed only to create the cashier and log in.
                AbreVenta("0938").Close();
                // As the menu strip opens it right after the login: the VENTAS menu was never opened.
                SubMenuVentas.SMVentas = null;
                var clientes = new Soltenix.App.Formularios.ClientesDelivery();
                Muestra(clientes);
                Campo<TextBox>(clientes, "txtNombre").Text = "ROSA";
                Campo<TextBox>(clientes, "txtPaterno").Text = "VARGAS";
                Campo<TextBox>(clientes, "txtCi").Text = "8899001";
                Campo<TextBox>(clientes, "txtTelefono").Text = "70711111";
                Campo<TextBox>(clientes, "txtDireccion").Text = "CALLE 1 N 10";
                Click(clientes, "btnGuardar_Click");
                Click(clientes, "btnPedido_Click");
                var venta = Abierta<Facturacion>();
                Boton(venta, "01");
                Boton(venta, "0102");
                Click(venta, "BtnFacturacion_Click");
                var cobro = Abierta<Facturar>();
                Click(cobro, "BtonEfectivo_Click");
                Click(cobro, "btonAgregar_Click");
                // Registrar records the delivery order in place of the usual Aceptar.
                Click(cobro, "btonRegistrar_Click");
                Application.DoEvents();
                Assert.True(venta.IsDisposed); // the sale screen is closed and ClientesDelivery is back
                Assert.True(Abierta<Soltenix.App.Formularios.ClientesDelivery>().Visible);
            });
            Assert.Equal(new[] { "Aceptar Cliente 8899001 grabado. CORRECTO" }, mensajes);
            // A shipping cost of 10 on top of the 45 order gives a total of 55.
            Assert.Equal((10m, 55m), (Uno<decimal>("SELECT CostoDeEnvio FROM SOLTENIX.HistorialAtencionDelivery WHERE CodDelivery = '8899001'"), Uno<decimal>("SELECT Total FROM SOLTENIX.HistorialAtencionDelivery WHERE CodDelivery = '8899001'")));
            Assert.Equal(1, Uno<int>("SELECT Cantidad FROM SOLTENIX.ProductosClientesDelivery WHERE CodDelivery = '8899001' AND CodProducto = '101002'"));
            // Two product rows are saved for the order, one of them the single 1/2 POLLO.
            Assert.Equal(2, Uno<int>("SELECT COUNT(*) FROM SOLTENIX.ProductosClientesDelivery WHERE CodDelivery = '8899001'"));
        }

        [Fact]
        public void HistorialDelivery_ElPedidoElegidoMuestraSusDatosYAlCerrarVuelveAlMenu()
        {
            // One delivery client, D951, with one address, one past order and one product in that
            // order.
            Sql(@"INSERT INTO SOLTENIX.ClientesDelivery (CodDelivery, Nombre, Paterno, Materno, Ci) VALUES ('D951', 'EVA', 'LUNA', 'SOL', '5566001');
                  INSERT INTO SOLTENIX.Direcciones (CodDelivery, DireccionDeliveryId, Descripcion, Activo, CodZona, Revisado, FechaHoraRegistro, CodSucursal) VALUES ('D951', 1, 'CALLE 9', 1, 1, 1, GETDATE(), '01');
                  INSERT INTO SOLTENIX.HistorialAtencionDelivery (CodDelivery, Delivery, Nombre, Nit, RazonSocial, DireccionId, Direccion, AtencionDelivery, EnUso, Facturado, Entregado, Total, Cambio, CostoDeEnvio, TotalNeto, Cambio2, Prioridad, CodSucursal, FechaRegistro)
                  VALUES ('D951', 1, 'EVA LUNA', '5566001019', 'LUNA SRL', 1, 'CALLE 9', 1, 0, 1, 50, 45, 5, 10, 45, 0, 0, '01', GETDATE());
                  INSERT INTO SOLTENIX.ProductosClientesDelivery (CodDelivery, CodProducto, Delivery, Cantidad, Producto, CodSucursal, FechaHoraRegistro) VALUES ('D951', '101002', 1, 1, '1/2 POLLO', '01', GETDATE())");
            EnPantalla(() =>
            {
                Ingreso();
                var historial = new ClientesDeliveryHistorial { CodDelivery = "D951" };
                Muestra(historial);
                // The only order, on the row where the grid's active cell already stands.
                Campo<FlexCell.Grid>(historial, "grid1").Range(1, 1, 1, 1).SelectCells();
                // Choosing the order fills the invoice name and NIT from that order.
                Assert.Equal(("LUNA SRL", "5566001019"), (Campo<TextBox>(historial, "txtFactura").Text, Campo<TextBox>(historial, "txtCINIT").Text));
                Assert.Equal("1/2 POLLO", Campo<FlexCell.Grid>(historial, "grid2").Cell(1, 2).Text);
                Click(historial, "btnCancelar_Click");
                Abierta<Soltenix.App.Formularios.ClientesDelivery>().Close();
                // Closing the history and then the client list returns to the main menu, which
                // must be visible.
                Assert.True(MenuPrincipal.MPrincipal.Visible);
            });
        }

        [Fact]
        public void FacturaDelivery_SeCobraALaEmpresaDelivery()
        {
            EnPantalla(() =>
            {
                var venta = AbreVenta("0943");
                Boton(venta, "01");
                Boton(venta, "0101");
                // For this sale the QR button opens the delivery payment form.
                venta.BtnFacturacionQR.PerformClick();
                var pago = Abierta<FormasPagoClientesDelivery>();
                // Company 0004 is preselected.
                Assert.Equal("0004", Campo<ComboBox>(pago, "cmbEmpresa").SelectedValue);
                Campo<RadioButton>(pago, "rbtEfectivo").Checked = true;
                Campo<RadioButton>(pago, "rbtCi").Checked = true;
                Campo<TextBox>(pago, "txtNit").Text = "6655443";
                Campo<TextBox>(pago, "txtRazonSocial").Text = "QUISPE";
                pago.ibtnAceptar.PerformClick();
                Abierta<Facturar>().btonAceptar.PerformClick();
                Application.DoEvents();
            });
            // The 1/4 POLLO is charged at 25.
            Assert.Equal(25m, Uno<decimal>("SELECT Cobrado FROM SOLTENIX.FacturTemp WHERE Nit = '6655443'"));
        }

        [Fact]
        public void VentaConFacturacionElectronica_SeEnviaAlServicioYSeGuardaSuRespuesta()
        {
            // Turns electronic invoicing on for this test only. The finally below turns it off
            // even on failure, since Config is shared with the other tests.
            Sql("UPDATE SOLTENIX.Config SET Valor = 'True' WHERE Variable = 'ACTIVASFE'");
            try
            {
                var mensajes = EnPantalla(() =>
                {
                    var cobro = AlCobro("0939", "0101");
                    PagaEnEfectivo(cobro, "1122334", "FLORES");
                });
                Assert.Equal(new[] { "El cliente no esta registrado en la base de datos." }, mensajes);
                // The invoice control row validated for this sale's session gives the FacturaId.
                // That invoice's accepted log response must contain a cuf field.
                string factura = Uno<string>("SELECT FacturaId FROM SOLTENIX.Sfe_ControlFacturasKraken WHERE ValidadoSin = 1 AND NroHabilitacionCajero = (SELECT NroHabilitacionCajero FROM SOLTENIX.FacturTemp WHERE Nit = '1122334')");
                Assert.Contains("\"cuf\"", Uno<string>($"SELECT Response FROM SOLTENIX.Sfe_LogKraken WHERE FacturaId = '{factura}' AND Recepcionado = 1"));
            }
            finally
            {
                Sql("UPDATE SOLTENIX.Config SET Valor = 'False' WHERE Variable = 'ACTIVASFE'");
            }
        }

        [Fact]
        public void ComandaDeCocina_SaleEnLaImpresoraQueTieneElProducto()
        {
            // The last job of the Cocina queue (CUPS numbers jobs upwards and may drop the oldest ones).
            Func<int> ultimoCocina = () =>
            {
                // lpstat lists the queue's jobs, each line starting with Cocina-N. The largest N
                // is taken, or 0 when the list is empty.
                using (var lpstat = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("lpstat", "-W all -o Cocina") { UseShellExecute = false, RedirectStandardOutput = true }))
                    return lpstat.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(l => int.Parse(l.Split(' ')[0].Substring("Cocina-".Length))).DefaultIfEmpty(0).Max();
            };
            // The job number before the sales, compared after each one.
            int antes = ultimoCocina();
            EnPantalla(() =>
            {
                var venta = AbreVenta("0940");
                for (int i = 0; i < 2; i++)
                {
                    if (i == 1) // the soda goes to the kitchen printer too
                        Assert.Equal("OK", ConfigurarProductosParaImpresora.GrabaProductos(3, new[] { new Soltenix.Poco.Modelos.Configuracion.ProductosImpresoraDto { CodTexto = "102001", NombreTexto = "GASEOSA 500ML", Grupo = 1 } }));
                    Boton(venta, "03");
                    Boton(venta, "0301");
                    Click(venta, "BtnFacturacion_Click");
                    PagaEnEfectivo(Abierta<Facturar>(), "4433221", "SODA " + i);
                    // The first soda leaves the queue unchanged. The second, sold after the
                    // product is set for printing, adds a kitchen job.
                    Assert.Equal(i == 1, ultimoCocina() > antes);
                    Click(Abierta<ReporteVenta>(), "btnAceptar_Click");
                }
            });
            // Both sales are saved either way.
            Assert.Equal(2, Uno<int>("SELECT COUNT(*) FROM SOLTENIX.FacturTemp WHERE Nit = '4433221'"));
        }

        [Fact]
        public void VentaConDosProductosEnPantalla_CadaUnoLlegaUnaVezALaPantalla()
        {
            // A screen for point of sale 01 is added only for this test and removed in finally.
            Sql("INSERT INTO SOLTENIX.PuntoDeVentaPantalla (CodPuntoDeVenta, CodImpresora, PantallaFisica) VALUES ('01', 1, 'PANTALLA 0946')");
            try
            {
                EnPantalla(() => PagaEnEfectivo(AlCobro("0946", "0101", "0102"), "7788990", "PANTALLA"));
                // Two products in one sale give exactly two rows on that screen.
                Assert.Equal(2, Uno<int>("SELECT COUNT(*) FROM SOLTENIX.ComandasEnPantalla WHERE Pantalla = 'PANTALLA 0946'"));
            }
            finally
            {
                Sql("DELETE FROM SOLTENIX.PuntoDeVentaPantalla WHERE PantallaFisica = 'PANTALLA 0946'");
            }
        }

        [Fact]
        public void ModificacionCotizacion_GrabaLaCotizacionQueLeeLaVenta()
        {
            // The server's date, so the rate is saved for the day the sale reads.
            DateTime hoy = new ConfiguracionManager().FechaServidor();
            try
            {
                Assert.True(ModificacionCotizacion.GrabaCotizacion(hoy, 7.05m, "0001"));
                EnPantalla(() =>
                {
                    var venta = AbreVenta("0941", false); // no cashier row: Facturar takes the latest buy rate
                    Boton(venta, "01");
                    Boton(venta, "0101");
                    Click(venta, "BtnFacturacion_Click");
                    // label15 shows the rate just saved.
                    Assert.Equal("7.05", Campo<Label>(Abierta<Facturar>(), "label15").Text);
                });
            }
            finally
            {
                // Saves 6.96 again for the other tests, which use that rate.
                ModificacionCotizacion.GrabaCotizacion(hoy, 6.96m, "0001");
            }
        }

        [Fact]
        public void VentaEnEfectivo_GrabaLaFacturaConSuTotalYElCodigoDeControl()
        {
            var fecha = new DateTime(2031, 3, 3, 8, 0, 0);
            // A session for 0002 on a day and terminal no other test uses.
            Assert.True(new HabilitacionCajeroManager().InsertUpdateCajeros(new Cajeros { CodSucursal = "01", CodUsuarioCajero = "0002", Activo = true, FechaHora = fecha, MontoInicio = 100, CodUsuario = "0001", Turno = true, CodPuntoDeVenta = "01", CotizCompra = 6.96m, Terminal = "T13" }));
            int habilitacion = Uno<int>($"SELECT NroHabilitacionCajero FROM SOLTENIX.Cajeros WHERE CodUsuarioCajero = '0002' AND FechaHora = '{fecha:yyyyMMdd HH:mm}'");

            var factura = new FacturTempDto
            {
                CodSucursal = "01", NumAutorizacion = "290401100063", Fecha = DateTime.Today, CodCliente = "0001", Anotado = 70, Cobrado = 70,
                Nombre = "PEREZ JUAN", Nit = "1234567", TipoConsumo = "L", Estado = "", CodPuntoDeVenta = "01", NroHabilitacionCajero = habilitacion,
                CodUsuario = "0002", CodUsuarioVenta = "", Efectivo = 100, Cambio = 30, FechaHoraRegistro = DateTime.Now
            };
            var detalle = new List<FacturDetalleTempDto>
            {
                new FacturDetalleTempDto { CodSucursal = "01", CodProducto = "101001", Cantidad = 1, Anotado = 25, Cobrado = 25 },
                new FacturDetalleTempDto { CodSucursal = "01", CodProducto = "101002", Cantidad = 1, Anotado = 45, Cobrado = 45 }
            };

            // Saved with empty material, piece and table lists.
            DataTable grabada = new FacturacionManager().GrabaFactura(factura, detalle, new List<MaterialUsoProduccionTemporalDto>(),
                new List<EstadisticaPresasSaboresDto>(), 0, 0, new List<AsignacionAtencionMesa>(), 9);

            // What Facturar.GrabarYProcesarFacturaNormal and the print read from the saved sale.
            Assert.NotNull(grabada);
            int idFactur = Convert.ToInt32(grabada.Rows[0]["IdFactur"]);
            int numero = Convert.ToInt32(grabada.Rows[0]["Factura"]);
            Assert.True(idFactur > 0);
            Assert.True(numero > 0);
            Assert.True(Convert.ToInt32(grabada.Rows[0]["Comanda"]) > 0);
            // NumCanje is 0, since no voucher is redeemed.
            Assert.Equal(0, Convert.ToInt32(grabada.Rows[0]["NumCanje"]));
            // 25 + 45 = 70.
            Assert.Equal(70m, Convert.ToDecimal(grabada.Rows[0]["Monto"]));
            string codigoControl = Convert.ToString(grabada.Rows[0]["CodControl"]);
            // The control code is four or five pairs of uppercase hex digits joined by dashes.
            Assert.Matches("^[0-9A-F]{2}(-[0-9A-F]{2}){3,4}$", codigoControl);

            Assert.Equal(70m, Uno<decimal>($"SELECT Cobrado FROM SOLTENIX.FacturTemp WHERE IdFactur = {idFactur} AND CodSucursal = '01'"));
            // 100 in cash - 70 = 30 in change.
            Assert.Equal(30m, Uno<decimal>($"SELECT Cambio FROM SOLTENIX.FacturTemp WHERE IdFactur = {idFactur} AND CodSucursal = '01'"));
            Assert.Equal(codigoControl, Uno<string>($"SELECT CodControl FROM SOLTENIX.FacturTemp WHERE IdFactur = {idFactur} AND CodSucursal = '01'"));
            Assert.Equal(2, Uno<int>($"SELECT COUNT(*) FROM SOLTENIX.FacturDetalleTemp WHERE IdFactur = {idFactur} AND CodSucursal = '01'"));
            // The two detail lines add up to the 70 charged.
            Assert.Equal(70m, Uno<decimal>($"SELECT SUM(Cobrado) FROM SOLTENIX.FacturDetalleTemp WHERE IdFactur = {idFactur} AND CodSucursal = '01'"));
        }
    }
}
