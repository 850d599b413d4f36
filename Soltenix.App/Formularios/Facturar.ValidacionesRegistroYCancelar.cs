/*
 * Finishes a sale in this billing form. It validates customer and payment fields, registers
 * delivery orders and sends their kitchen-screen commands, redeems an external voucher over HTTP,
 * loads customer data from the accounts-receivable form or an external voucher, and cancels a sale
 * by rolling back its payments. Most state is shared through static members of Facturacion
 * (frmFacturacion, frmFacturar, delivery flags, voucher data) and through fields such as NroMesa,
 * _FormaPagoId and VentaConcluida, so every exit path must reset them for the next sale. Child
 * forms (CuentasporCobrar, FrmOtroPagos) are opened with Click handlers wired from here, so their
 * results come back into this form.
 */
using Soltenix.Comun.Utils;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Arboles;
using Soltenix.Poco.Modelos.Ventas;
using Microsoft.PointOfService;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;

namespace Soltenix.App.Formularios
{
    public partial class Facturar : Form
    {
        /// <summary>
        /// Runs after a payment attempt. With pVentaConcluida true it sends screen commands for
        /// non-table orders, re-enables the main billing form, prints missing supplies, shows the
        /// summary and clears all per-sale and delivery state. With false it only handles an
        /// external voucher that was redeemed (Facturacion.EsValeExterno); otherwise it does
        /// nothing.
        /// </summary>
        private void VerificarVentaConcluida(bool pVentaConcluida)
        {
            if (pVentaConcluida)
            {
                // Clears the online-payment label and re-enables the main form's panel and menu,
                // which stay locked while this form is handling the payment.
                Facturacion.frmFacturacion.lblPagoOnline.Text = "";
                Facturacion.frmFacturacion.gbxPrincipal.Enabled = true;
                Facturacion.frmFacturacion.trackBarMenu.Enabled = true;
                //NroMesa es 0 cuando no es pedido en MESAS
                //En tiendaMesas se marca el check de VER EN PANTALLA dependiendo si el cajero quiere o no
                //en MESAS NO estan habilitados los visores de COMANDAS EN PANTALLA
                if (NroMesa == 0)
                {
                    // Read once so every command inserted for this sale carries the same server
                    // timestamp.
                    var fechaServer = _ConfiguracionManager.FechaServidor();
                    TablaCOmandasEnPantalla();
                    var comandasEnPantallaDtos = new List<ComandasEnPantallaDto>();
                    // A command is marked as delivery if either the cashier is selling a delivery
                    // or the global delivery flag is set.
                    var delivery = false;
                    if (Facturacion.CajeroVendeDelivery)
                        delivery = true;
                    else if (Facturacion.varDelivery)
                        delivery = true;

                    // Data rows run from 1 to Rows-1, so row 0 is never read as a product.
                    for (var i = 1; i <= Grilla.Rows - 1; i++)
                    {
                        var codProducto = Grilla.Cell(i, 1).Text.Trim();
                        // A product can be linked to several screens for this point of sale; each
                        // match produces its own command with text built for that screen's printer
                        // type.
                        var matchSeheEncuentra = _PantallasPorProductoDtos.Where(p => p.CodTexto == codProducto && p.CodPuntoDeVenta == _CodPuntoVenta).ToList();
                        if (matchSeheEncuentra.Count > 0)
                        {
                            foreach (var fila in matchSeheEncuentra)
                            {
                                // CR+LF, so each extra detail shows on its own line on the screen.
                                var stringVacio = char.ConvertFromUtf32(13) + char.ConvertFromUtf32(10);
                                // Default text is column 10. The printer-type branches below
                                // either replace it or append more columns.
                                var texto = CortaTexto(Grilla.Cell(i, 10).Text.Trim());
                                // Printer type 2 shows column 9 instead of column 10 whenever
                                // column 9 is non-empty after CortaTexto; otherwise column 10 is
                                // kept.
                                if (fila.CodImpresora == 2)
                                {
                                    if (CortaTexto(Grilla.Cell(i, 9).Text.Trim()) != "")
                                        texto = CortaTexto(Grilla.Cell(i, 9).Text.Trim());
                                }
                                else if (fila.CodImpresora == 3)
                                {
                                    // Printer type 3 keeps text only for products listed in
                                    // _ProductosHamburguesa, using column 10 untrimmed by
                                    // CortaTexto, then appends column 12 indented by two spaces.
                                    // Other products get empty text and are skipped at the
                                    // whitespace check, unless the REFRESCOS suffix makes it
                                    // non-empty.
                                    if (_ProductosHamburguesa.Any(x => x.CodProducto == fila.CodTexto))
                                        texto = Grilla.Cell(i, 10).Text.Trim();
                                    else
                                        texto = string.Empty;
                                    if (!string.IsNullOrEmpty(texto))
                                    {
                                        if (CortaTexto(Grilla.Cell(i, 12).Text.Trim()) != "")
                                            texto = texto + stringVacio + "  " + CortaTexto(Grilla.Cell(i, 12).Text.Trim());
                                    }
                                }
                                else
                                {
                                    // Any other printer type appends columns 8, 12 and 9 in that
                                    // order, each on a new line. For example, "HAMB" with 8="SIN
                                    // CEBOLLA" and 9="EXTRA" gives three lines.
                                    if (CortaTexto(Grilla.Cell(i, 8).Text.Trim()) != "")
                                        texto = texto + stringVacio + CortaTexto(Grilla.Cell(i, 8).Text.Trim());
                                    if (CortaTexto(Grilla.Cell(i, 12).Text.Trim()) != "")
                                        texto = texto + stringVacio + CortaTexto(Grilla.Cell(i, 12).Text.Trim());
                                    if (CortaTexto(Grilla.Cell(i, 9).Text.Trim()) != "")
                                        texto = texto + stringVacio + CortaTexto(Grilla.Cell(i, 9).Text.Trim());
                                }
                                // On the REFRESCOS screen, a "P" in column 11 appends " P LLEVAR"
                                // to the text.
                                if (!string.IsNullOrEmpty(fila.Pantalla) && fila.Pantalla == "REFRESCOS" && Grilla.Cell(i, 11) != null)
                                    if (Grilla.Cell(i, 11).Text.Trim() == "P")
                                        texto += " P LLEVAR";

                                // Entries whose text is empty or whitespace are not sent, so a
                                // screen can receive nothing for a product.
                                if (!string.IsNullOrWhiteSpace(texto))
                                {
                                    // int.Parse throws on a non-numeric quantity or comanda. No
                                    // try block surrounds this loop, so the exception goes to the
                                    // caller.
                                    var comanda = new ComandasEnPantallaDto()
                                    {
                                        Comanda = int.Parse(NumComanda.ToString()),
                                        Cantidad = int.Parse(Grilla.Cell(i, 2).Text),
                                        CodProducto = Grilla.Cell(i, 1).Text,
                                        Texto = texto.Trim(),
                                        Entregado = false,
                                        Pantalla = fila.Pantalla,
                                        Factura = _FacturaPantalla,
                                        FechaHora = fechaServer,
                                        CodPuntoDeVenta = _CodPuntoVenta,
                                        Delivery = delivery,
                                        FacturaAnulada = false,
                                    };
                                    comandasEnPantallaDtos.Add(comanda);
                                }
                            }
                            // Inserted once per grid row, after all of that row's screen matches
                            // are collected.
                            _FacturacionManager.InsertaComandasEnPantalla(comandasEnPantallaDtos);
                            // Reset so the next row does not send this row's commands again.
                            comandasEnPantallaDtos = new List<ComandasEnPantallaDto>();
                        }
                    }
                }

                Facturacion.frmFacturacion.HabilitaBotones();
                Facturacion.frmFacturacion.HabilitaBotonesFactura();
                // Uses the cashier data table field, which must contain at least one row, or
                // Rows[0] throws.
                ImprimirInsumosFaltantes(dtDatosCajero.Rows[0]["NombreCompleto"].ToString().Trim());
                MuestraResumenVenta();
                // Payment type, contingency flag, CAFC code and every delivery marker on both
                // forms are cleared so the next sale starts clean.
                _FormaPagoId = 0;
                PrioridadDelivery();
                EsFacturaContingencia = false;
                CodigoCAFC = "";
                FormaPagoDeliveryDto = null;
                Facturacion.frmFacturacion.FormaPagoDeliveryDto = null;
                Facturacion.CajeroVendeDelivery = false;
                Facturacion.NumComandaDelivery = "0";
                Facturacion.NumeroPedidoDelivery = 0;
                Facturacion.FacturarDesdeClienteDelivery = false;
                // The form is closed when fac is disabled or the card flow is automatic;
                // VentaConcluida is still set afterward.
                if (!fac.Enabled || TarjetaAutomatica)
                {
                    Close();
                }
                VentaConcluida = true;
                // For table orders, the table number and table data are cleared on this form and
                // on both static form references, then the table attention form is closed.
                if (NroMesa != 0)
                {
                    NroMesa = 0;
                    DtMesa = null;
                    if (Facturacion.frmFacturacion != null)
                    {
                        Facturacion.frmFacturacion.NroMesa = 0;
                        Facturacion.frmFacturacion.DtMesa = null;
                    }

                    if (Facturacion.frmFacturar != null)
                    {
                        Facturacion.frmFacturar.NroMesa = 0;
                        Facturacion.frmFacturar.DtMesa = null;
                    }

                    AtencionMesas.AteMesa.Close();
                }
                // QR product id is reset here and on the main form so a later QR sale does not
                // reuse it.
                IdProductoQR = 0;
                EsFacturaContingencia = false;
                Facturacion.frmFacturacion.IdProductoQR = 0;
            }
            else if (Facturacion.EsValeExterno) //cuando es metodo de pago vale: se entra en el if porque EsValeExterno es true. Cuando no es vale no se entra.
            {
                // Voucher payment path: the flag is consumed here so it triggers once, the sale is
                // marked concluded and the main form and its buttons are re-enabled.
                Facturacion.EsValeExterno = false;
                VentaConcluida = true;
                Facturacion.frmFacturacion.HabilitaBotones();
                Facturacion.frmFacturacion.HabilitaBotonesFactura();
                Facturacion.frmFacturacion.Enabled = true;
                EstadoRedimicionValeExterno = false; //El vale ha sido cajeado, por ende la propiedad cambia a false.
            }
        }

        /// <summary>
        /// Sends the voucher code with PUT to the "redeem" endpoint, logs request and response
        /// through InsertaLogFarmaCorp, and stores the outcome in EstadoRedimicionValeExterno. It
        /// returns true only when the call succeeds and the payload status is true, and then saves
        /// the voucher owner's CI in CiClienteCajeExternoCXC.
        /// </summary>
        private async Task<bool> RedimirValeFarmaCop()
        {
            var WC_AUTHORIZATION_GENERAL_KEY = Principal.WC_KEY_FRMCÒRP;
            var WC_MEMBER_KEY = Principal.WC_HEAD_FRMCÒRP;
            var WC_MEMBER_KEY_DATA = Principal.WC_KEYS_FRMCÒRP;
            // The base URL is concatenated directly with "redeem"; no separator is added here.
            var WC_URL = Principal.WC_URL_FRMCÒRP + "redeem";
            var Code = Facturacion.CodeValeExterno;
            var WC_SIGN = Principal.WC_SIGN_FRMCÒRP;

            var apiClient = new FarmaclubApiClient(WC_MEMBER_KEY, WC_AUTHORIZATION_GENERAL_KEY);
            var requestBody = new { code = Code };
            // This JSON string is used only for the log; the client receives the anonymous object
            // itself.
            string jsonRequest = JsonConvert.SerializeObject(requestBody, Newtonsoft.Json.Formatting.None);

            try
            {
                var response = await apiClient.PutAsync<VoucherData>(WC_URL, requestBody, WC_MEMBER_KEY_DATA, WC_SIGN);

                // The log is written before the success check, so failed and successful attempts
                // are both recorded with EstadoRedimido matching response.Exito.
                var logEntidad = new LogValesExternosCanjeadosCxCDtos()
                {
                    CodSucursal = Principal.WC_SUC,
                    Request = jsonRequest,
                    Response = response.Mensaje,
                    Url = WC_URL,
                    Proceso = "Redimir Vale",
                    CodeQR = Code,
                    IdProceso = 1,
                    EstadoRedimido = response.Exito
                };

                _ClienteConvenioManager.InsertaLogFarmaCorp(logEntidad);
                EstadoRedimicionValeExterno = response.Exito;

                if (!response.Exito)
                {
                    // Prefers the message inside the voucher payload and falls back to the
                    // response message when the payload or its msg is null.
                    var mensajeError = response.Resultado?.msg ?? response.Mensaje;
                    MessageBox.Show("No se puede cajear el vale:\n" + mensajeError,"Mensaje al Usuario", MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
                    return false;
                }

                var voucher = response.Resultado;

                // A successful call can still carry status false, meaning the voucher was not
                // redeemed; the flag set above keeps the call's success value.
                if (!voucher.status)
                {
                    MessageBox.Show(voucher.msg ?? "El vale no pudo ser redimido.","Mensaje al Usuario", MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
                    return false;
                }

                // The CI is stored for later use as the customer of the accounts-receivable
                // charge.
                CiClienteCajeExternoCXC = voucher.data.ci;
                return true;
            }
            catch (HttpRequestException httpEx)
            {
                // Transport failures are logged with an "Error HTTP:" prefix and a distinct
                // process name, and the redemption state is forced to false.
                var logEntidad = new LogValesExternosCanjeadosCxCDtos()
                {
                    CodSucursal = Principal.WC_SUC,
                    Request = jsonRequest,
                    Response = "Error HTTP: " + httpEx.Message,
                    Url = WC_URL,
                    Proceso = "Redimir Vale (Fallo HTTP)",
                    CodeQR = Code,
                    IdProceso = 1,
                    EstadoRedimido = false
                };

                _ClienteConvenioManager.InsertaLogFarmaCorp(logEntidad);
                EstadoRedimicionValeExterno = false;

                MessageBox.Show("Error al conectarse con la API:\n" + httpEx.Message,"Mensaje al Usuario", MessageBoxButtons.OK,MessageBoxIcon.Error);
                return false;
            }
            catch (Exception ex)
            {
                // Other exceptions only show a message; no log is written and
                // EstadoRedimicionValeExterno keeps its previous value.
                MessageBox.Show("Error inesperado:\n" + ex.Message,"Mensaje al Usuario", MessageBoxButtons.OK,MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Valida los campos requeridos para registrar una factura.
        /// </summary>
        /// <returns>True si todos los campos son válidos, False en caso de error.</returns>
        private bool ValidarCamposParaFacturar()
        {
            // Every later check also requires isValid, so only the first failing rule sets
            // textoError and one warning is shown. For example, an empty CI reports only
            // "Introduzca el documento de identidad.".
            bool isValid = true;
            string textoError = "";

            // Validación: Documento de Identidad
            if (string.IsNullOrEmpty(txtCi.Text))
            {
                textoError = "Introduzca el documento de identidad.";
                isValid = false;
            }
            else if (Convert.ToDecimal(txtCi.Text) == 0)
            {
                // Convert.ToDecimal throws FormatException on non-numeric text; the exception
                // leaves this method. "0000" parses to 0 and is rejected here.
                textoError = "El documento de identida no puede ser cero (0).";
                isValid = false;
            }
            // Validación: Nombre o Razón Social
            else if (string.IsNullOrEmpty(txtNombre.Text))
            {
                textoError = "Introduzca el Nombre o razon social del Cliente.";
                isValid = false;
            }
            else if (grdPagos.Rows <= 1 && _FormaPagoId == 0)
            {
                // Row 0 of grdPagos holds no payment, so Rows <= 1 means no payment was added; a
                // preset _FormaPagoId removes this requirement.
                textoError = "Debe agregar la forma de pago.";
                isValid = false;
            }

            // Validación: Números de Tarjeta (si aplica)
            if (TipoMetodoPago == 2 && (string.IsNullOrEmpty(txtNroTarjetaInicial.Text) || string.IsNullOrEmpty(txtNroTarjetaFinal.Text)) && isValid && _FormaPagoId == 0)
            {
                // Card checks apply only to payment type 2 with no preset _FormaPagoId, and first
                // report whichever of the two card fields is empty, initial first.
                if (string.IsNullOrEmpty(txtNroTarjetaInicial.Text))
                {
                    textoError = "Debe digitar el numero de tarjeta Inicial, por favor revise.";
                    isValid = false;
                }
                else
                {
                    textoError = "Debe digitar el numero de tarjeta Final, por favor revise.";
                    isValid = false;
                }
            }

            // Validación: Número de Tarjeta Inicial (si aplica)
            if ((TipoMetodoPago == 2 && txtNroTarjetaInicial.Text.Trim().Length != 4) && isValid && _FormaPagoId == 0)
            {
                // Each card field must be exactly four characters after trimming. Because of the
                // else-if, the final field is checked only once the initial one has four.
                textoError = "El numero de tarjeta Inicial debe tener 4 digitos, por favor revise.";
                isValid = false;
            }
            else if ((TipoMetodoPago == 2 && txtNroTarjetaFinal.Text.Trim().Length != 4) && isValid && _FormaPagoId == 0)
            {
                textoError = "El numero de tarjeta Final debe tener 4 digitos, por favor revise.";
                isValid = false;
            }

            // Validación: No ceros en números de tarjeta (si aplica)
            if ((TipoMetodoPago == 2 && !string.IsNullOrEmpty(txtNroTarjetaInicial.Text) && Convert.ToDecimal(txtNroTarjetaInicial.Text) == 0) && isValid && _FormaPagoId == 0)
            {
                // A four-digit field like "0000" converts to decimal 0 and is rejected.
                textoError = "El número de tarjeta Inicial no puede contener solo 0000, por favor revise.";
                isValid = false;
            }

            if ((TipoMetodoPago == 2 && !string.IsNullOrEmpty(txtNroTarjetaFinal.Text) && Convert.ToDecimal(txtNroTarjetaFinal.Text) == 0) && isValid)
            {
                textoError = "El número de tarjeta Final no puede contener solo 0000, por favor revise.";
                isValid = false;
            }

            // Validación: Monto Máximo para CI Genérico
            if (((Convert.ToDecimal(txtTotal_Neto.Text) >= 1000) && (txtCi.Text == Principal.WC_NITSINDATO)) && isValid)
            {
                // With the generic no-data CI the net total must stay below 1000. For example,
                // 999.99 passes, while 1000.00 is rejected.
                textoError = "El monto debe ser menor a 1000 para el documento de Indentidad Cliente Genérico " +
                             "\nDebe colocar el Nit o CI validos, por favor revise.";
                isValid = false;
            }

            // Mostrar mensaje si la validación falla
            if (!isValid)
            {
                // Only the single stored message is shown, as a warning.
                MessageBox.Show(textoError,
                                "Mensaje al Usuario",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }

            return isValid;
        }

        /// <summary> /// Valida los campos requeridos para registrar una factura con QR.
        /// </summary>
        /// <returns> True si todos los campos son válidos, False en caso de error.</returns>
        private bool ValidarCamposParaPagoQR()
        {
            // Same rules and order as ValidarCamposParaFacturar, except there is no requirement
            // that a payment row or payment type exist.
            bool isValid = true;
            string textoError = "";

            // Validación: Documento de Identidad
            if (string.IsNullOrEmpty(txtCi.Text))
            {
                textoError = "Introduzca el documento de identidad.";
                isValid = false;
            }
            else if (Convert.ToDecimal(txtCi.Text) == 0)
            {
                // Non-numeric CI text throws FormatException out of this method, as in the invoice
                // validation.
                textoError = "El documento de identida no puede ser cero (0).";
                isValid = false;
            }
            // Validación: Nombre o Razón Social
            else if (string.IsNullOrEmpty(txtNombre.Text))
            {
                textoError = "Introduzca el Nombre o razon social del Cliente.";
                isValid = false;
            }

            // Validación: Números de Tarjeta (si aplica)
            if (TipoMetodoPago == 2 && (string.IsNullOrEmpty(txtNroTarjetaInicial.Text) || string.IsNullOrEmpty(txtNroTarjetaFinal.Text)) && isValid && _FormaPagoId == 0)
            {
                if (string.IsNullOrEmpty(txtNroTarjetaInicial.Text))
                {
                    textoError = "Debe digitar el numero de tarjeta Inicial, por favor revise.";
                    isValid = false;
                }
                else
                {
                    textoError = "Debe digitar el numero de tarjeta Final, por favor revise.";
                    isValid = false;
                }
            }

            // Validación: Número de Tarjeta Inicial (si aplica)
            if ((TipoMetodoPago == 2 && txtNroTarjetaInicial.Text.Trim().Length != 4) && isValid && _FormaPagoId == 0)
            {
                // Card length and zero checks still run here for payment type 2, with the same
                // four-character rule.
                textoError = "El numero de tarjeta Inicial debe tener 4 digitos, por favor revise.";
                isValid = false;
            }
            else if ((TipoMetodoPago == 2 && txtNroTarjetaFinal.Text.Trim().Length != 4) && isValid && _FormaPagoId == 0)
            {
                textoError = "El numero de tarjeta Final debe tener 4 digitos, por favor revise.";
                isValid = false;
            }

            // Validación: No ceros en números de tarjeta (si aplica)
            if ((TipoMetodoPago == 2 && !string.IsNullOrEmpty(txtNroTarjetaInicial.Text) && Convert.ToDecimal(txtNroTarjetaInicial.Text) == 0) && isValid && _FormaPagoId == 0)
            {
                textoError = "El número de tarjeta Inicial no puede contener solo 0000, por favor revise.";
                isValid = false;
            }

            if ((TipoMetodoPago == 2 && !string.IsNullOrEmpty(txtNroTarjetaFinal.Text) && Convert.ToDecimal(txtNroTarjetaFinal.Text) == 0) && isValid)
            {
                textoError = "El número de tarjeta Final no puede contener solo 0000, por favor revise.";
                isValid = false;
            }

            // Validación: Monto Máximo para CI Genérico
            if (((Convert.ToDecimal(txtTotal_Neto.Text) >= 1000) && (txtCi.Text == Principal.WC_NITSINDATO)) && isValid)
            {
                // The generic-CI limit applies to QR payments too: totals of 1000 or more are
                // refused.
                textoError = "El monto debe ser menor a 1000 para el documento de Indentidad Cliente Genérico " +
                             "\nDebe colocar el Nit o CI validos, por favor revise.";
                isValid = false;
            }

            // Mostrar mensaje si la validación falla
            if (!isValid)
            {
                MessageBox.Show(textoError,
                                "Mensaje al Usuario",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }

            return isValid;
        }


        /// <summary>
        /// Handles Accept on the accounts-receivable form. It acts only when that form set pasa,
        /// then switches payment type to 6 and copies the customer's identity into both the CI and
        /// NIT boxes.
        /// </summary>
        private void btnAceptarCxC_Click(object sender, EventArgs e)
        {
            try
            {
                if (_FrmCxC.pasa)
                {
                    TipoMetodoPago = 6;
                    gbxNroTarjeta.Enabled = false;
                    // Document type is 5 when NIT is selected in the child form, otherwise 1, and
                    // the same choice picks NIT or CI as the identity number.
                    TipoDocumentoIdentidad = _FrmCxC.rbtNit.Checked ? 5 : 1;
                    rbtCi.Checked = _FrmCxC.rbtCi.Checked;
                    rbtNit.Checked = _FrmCxC.rbtNit.Checked;

                    txtCi.Text = _FrmCxC.rbtNit.Checked ? _FrmCxC.NIT : _FrmCxC.CI;
                    txtNombre.Text = _FrmCxC.RazonSocial;
                    txtNit.Text = _FrmCxC.rbtNit.Checked ? _FrmCxC.NIT : _FrmCxC.CI;
                    txtRazonSocial.Text = _FrmCxC.RazonSocial;
                    txtEmail.Text = _FrmCxC.Email;
                    txtComplemento.Text = _FrmCxC.Complemento;
                    txtsaldo.Text = _FrmCxC.SaldoActual;
                    // Client boxes are locked before the voucher is assigned, so the charged
                    // customer cannot be edited afterward.
                    DeshabilitaCajas();
                    // The whole net total is charged to the accounts-receivable voucher;
                    // StringToTipoDouble converts the displayed text.
                    AsignaValeCxC(UtilFunciones.StringToTipoDouble(txtTotal_Neto.Text));
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fills the client boxes from Facturacion.ValeExternoCliente, always as a NIT (type 5)
        /// with payment type 6, and clears email, complement and balance before charging the net
        /// total to the voucher.
        /// </summary>
        public void CargaDAtosClienteValeExterno(object sender, EventArgs e)
        {
            try
            {
                TipoMetodoPago = 6;
                gbxNroTarjeta.Enabled = false;
                TipoDocumentoIdentidad = 5;
                rbtCi.Checked = false;
                rbtNit.Checked = true;

                txtCi.Text = Facturacion.ValeExternoCliente.Nit;
                txtNombre.Text = Facturacion.ValeExternoCliente.Nombres;
                txtNit.Text = Facturacion.ValeExternoCliente.Nit;
                txtRazonSocial.Text = Facturacion.ValeExternoCliente.Nombres;
                txtEmail.Text = "";
                txtComplemento.Text = "";
                txtsaldo.Text = "";
                DeshabilitaCajas();
                AsignaValeCxC(UtilFunciones.StringToTipoDouble(txtTotal_Neto.Text));
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btonCuentasPorCobrar_Click(object sender, EventArgs e)
        {
            // The accounts-receivable form opens only when the central server check passes;
            // otherwise only a message is shown.
            if (VerificaServidorCentral())
            {
                // The form stays disabled while the child is open, and the NIT combo is hidden.
                frmFacturar.Enabled = false;
                cmbNIT.Visible = false;
                _FrmCxC = new CuentasporCobrar();
                // The child receives the net total for its checks, and the Accept handler is wired
                // before showing it so the result comes back to btnAceptarCxC_Click.
                _FrmCxC.PrecioProductos = UtilFunciones.StringToTipoDouble(txtTotal_Neto.Text);
                _FrmCxC.btnAceptarCxC.Click += new EventHandler(btnAceptarCxC_Click);
                // The gross total text is appended to whatever label text the child already has.
                _FrmCxC.Monto.Text = _FrmCxC.Monto.Text + txtTotal.Text;
                UtilFunciones.EjecutarForm(MdiParent, _FrmCxC);
            }
            else
            {
                MessageBox.Show("No Existe conexion con el Servidor Central. Comuniquese con Departamento de Sistemas!!!");
            }
        }

        private void btonTeclado_Click(object sender, EventArgs e)
        {
            // Starts the Windows on-screen keyboard, then returns focus to the last text box
            // clicked, or to the CI box if none was recorded.
            var processId = Process.Start("osk").Id;
            if (TextBoxAux != null)
                ((TextBox)TextBoxAux).Focus();
            else
                txtCi.Focus();
        }

        private void txtCi_Click(object sender, EventArgs e)
        {
            // Records the clicked box so the keyboard button can restore focus to it; the cast
            // there assumes a TextBox.
            TextBoxAux = sender;
        }

        private void txtNombre_Click(object sender, EventArgs e)
        {
            TextBoxAux = sender;
        }

        private void txtNit_Click(object sender, EventArgs e)
        {
            TextBoxAux = sender;
        }

        private void txtRazonSocial_Click(object sender, EventArgs e)
        {
            TextBoxAux = sender;
        }

        private void txtMontoBs_Click(object sender, EventArgs e)
        {
            TextBoxAux = sender;
            // Selecting all lets a typed amount replace the current one.
            txtMontoBs.SelectAll();
        }

        private void txtMontoUs_Click(object sender, EventArgs e)
        {
            TextBoxAux = sender;
            txtMontoBs.SelectAll();
        }

        /// <summary>
        /// Botón que realiza el registro de la factura y venta
        /// </summary>
        private void btonRegistrar_Click(object sender, EventArgs e)
        {
            try
            {
                // Disabled during processing so a second click cannot register the order twice;
                // every exit path below enables it again.
                btonRegistrar.Enabled = false;
                // The non-short-circuit & still evaluates all three tests;
                // ValidarCamposParaFacturar then rechecks the fields in detail.
                if ((txtCi.Text != "") & (txtNombre.Text != "") & (grdPagos.Rows > 1))
                {

                    if (!ValidarCamposParaFacturar())
                    {
                        btonRegistrar.Enabled = true;
                        return;
                    }
                    // Nothing after this runs unless the delivery history is created; with null
                    // the button is simply re-enabled.
                    var historialAtencionDelivery = InsertarTablasDelivery();
                    if (historialAtencionDelivery != null)
                    {
                        // Commands for this order carry factura 0, and the comanda number comes
                        // from the delivery history.
                        _FacturaPantalla = 0;
                        NumComanda = Convert.ToInt32(historialAtencionDelivery.Comanda);
                        // Only immediate orders send screen commands and print now; scheduled ones
                        // only mark PedidoInmediato false.
                        if (rbtInmediata.Checked)
                        {
                            PedidoInmediato = true;
                            // Adds column 4 of every payment row whose type starts with "VALE".
                            var montoVales = 0d;
                            for (var i = 1; i <= grdPagos.Rows - 1; i++)
                            {
                                if (grdPagos.Cell(i, 1).Text.Substring(0, 4) == "VALE")
                                    montoVales += grdPagos.Cell(i, 4).SingleValue;
                            }
                            // This local hides the field of the same name used in
                            // VerificarVentaConcluida.
                            var dtDatosCajero = _FacturacionManager.ObtenerDatosDeCajero(Principal.idUsuarioPrincipal, _CodSuc);
                            // Verifica si el usuario tiene Punto de Venta, si no se asigna el punto de venta de PEDIDOS DELIVERY
                            var codigoPuntoVentaAImprimir = "";
                            // The personnel name is the fallback; when the cashier has data, its
                            // point of sale and name replace it.
                            var nombreUsuarioAImprimir = _PersonalManager.ObtenerPersonalCodigo(Principal.idUsuarioPrincipal).NombreCompleto;
                            if (dtDatosCajero.Rows.Count > 0)
                            {
                                codigoPuntoVentaAImprimir = dtDatosCajero.Rows[0]["PuntoVenta"].ToString();
                                nombreUsuarioAImprimir = dtDatosCajero.Rows[0]["NombreCompleto"].ToString();
                            }
                            else
                            {
                                // Without cashier data, the point of sale whose description is
                                // "PEDIDOS" (any case) is used, trimmed at the end; the last match
                                // wins.
                                var lstPuntosDeVentaFiltrados = _PuntoVentaManager.FiltroPuntoVenta(string.Empty, true);
                                foreach (var pv in lstPuntosDeVentaFiltrados)
                                {
                                    if (pv.Descripcion.ToUpper() == "PEDIDOS")
                                        codigoPuntoVentaAImprimir = pv.Descripcion.TrimEnd();
                                }
                            }

                            if (NroMesa == 0)
                            {
                                var fechaServer = _ConfiguracionManager.FechaServidor();
                                // Unlike VerificarVentaConcluida, text always joins columns 10, 8,
                                // 12 and 9 regardless of printer type, Delivery is always true,
                                // and no empty-text check is made.
                                for (var i = 1; i <= Grilla.Rows - 1; i++)
                                {
                                    var codProducto = Grilla.Cell(i, 1).Text.Trim();
                                    //El producto debe tener relacion con las pantallas
                                    var matchSeheEncuentra = _PantallasPorProductoDtos.Where(p => p.CodTexto == codProducto && p.CodPuntoDeVenta == _CodPuntoVenta).ToList();
                                    // Created per grid row, so each insert sends only that row's
                                    // commands.
                                    var comandasEnPantallaDtos = new List<ComandasEnPantallaDto>();

                                    if (matchSeheEncuentra.Count > 0)
                                    {
                                        foreach (var fila in matchSeheEncuentra)
                                        {
                                            var stringVacio = char.ConvertFromUtf32(13) + char.ConvertFromUtf32(10);
                                            var texto = CortaTexto(Grilla.Cell(i, 10).Text.Trim());
                                            if (CortaTexto(Grilla.Cell(i, 8).Text.Trim()) != "")
                                                texto = texto + stringVacio + CortaTexto(Grilla.Cell(i, 8).Text.Trim());
                                            if (CortaTexto(Grilla.Cell(i, 12).Text.Trim()) != "")
                                                texto = texto + stringVacio + CortaTexto(Grilla.Cell(i, 12).Text.Trim());
                                            if (CortaTexto(Grilla.Cell(i, 9).Text.Trim()) != "")
                                                texto = texto + stringVacio + CortaTexto(Grilla.Cell(i, 9).Text.Trim());
                                            var comanda = new ComandasEnPantallaDto()
                                            {
                                                Comanda = int.Parse(NumComanda.ToString()),
                                                Cantidad = int.Parse(Grilla.Cell(i, 2).Text),
                                                CodProducto = Grilla.Cell(i, 1).Text,
                                                Texto = texto.Trim(),
                                                Entregado = false,
                                                Pantalla = fila.Pantalla.ToString(),
                                                Factura = _FacturaPantalla,
                                                FechaHora = fechaServer,
                                                ComandasEnPantallaId = 0,
                                                CodPuntoDeVenta = codigoPuntoVentaAImprimir,
                                                Delivery = true,
                                                FacturaAnulada = false,
                                            };
                                            comandasEnPantallaDtos.Add(comanda);
                                        }

                                        // Sent once per product row that has at least one screen
                                        // match.
                                        _FacturacionManager.InsertaComandasEnPantalla(comandasEnPantallaDtos);
                                    }
                                }
                            }

                            ////Imprime en caso de que no sea para mesas
                            if (NroMesa == 0)
                                ModuloImpresion(Grilla, historialAtencionDelivery.Comanda.ToString(), nombreUsuarioAImprimir, false, "", false, "", true, Facturacion.ClientesDeliveryDto.NombreCompleto, Facturacion.HistorialAtencionDeliveryDto.Observaciones);
                        }
                        else
                        {
                            PedidoInmediato = false;
                        }
                        // Marks the delivery as handled and clears the pending delivery flag
                        // before the forms close.
                        Facturacion.frmFacturacion.HabilitaBotones();
                        Facturacion.BanderitaDelivery = true;
                        Facturacion.varDelivery = false;
                        // Closes the main billing form, then reopens the delivery customers form
                        // when the order came from it. It is enabled first: Mono does not close a disabled form.
                        Facturacion.frmFacturacion.Enabled = true;
                        Facturacion.frmFacturacion.Close();

                        // Reopens the delivery customers form only when the order started there,
                        // then clears that origin flag.
                        if (Facturacion.DesdeFormularioDelivery)
                        {
                            var frmClienteDelivery = new ClientesDelivery();
                            UtilFunciones.EjecutarForm(this.MdiParent, frmClienteDelivery);
                            Facturacion.DesdeFormularioDelivery = false;
                        }
                        this.Close();


                    }
                }
                else
                {
                    // When data is missing, the cash button is disabled if QR payments are active,
                    // otherwise it keeps its state.
                    btonEfectivo.Enabled = !PagosQR && btonEfectivo.Enabled;
                    MessageBox.Show("Introduzca Toda la Informacion Necesaria");
                }
                btonRegistrar.Enabled = true;
            }
            catch (Exception ex)
            {
                btonRegistrar.Enabled = true;
                MessageBox.Show(ex.Message, "Mensaje al Usuario (Registrar)", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Appends the pressed button's caption to the box in senderaux, up to 15 characters. A box
        /// holding "0" is replaced instead, e.g. "0" then "5" gives "5", while "12" then "3" gives
        /// "123". Only the append path calls indicefinal and refocuses.
        /// </summary>
        private void BtnCalculadora_Click(object sender, EventArgs e)
        {
            if (senderaux != null)
            {
                var caja = (TextBox)senderaux;
                if (caja.TextLength < 15)
                {
                    if (caja.Text == "0")
                    {
                        caja.Text = ((Button)sender).Text;
                    }
                    else
                    {
                        caja.Text = caja.Text + ((Button)sender).Text;
                        indicefinal();
                        caja.Focus();
                    }
                }
            }
        }
        
        private void btonCancelar_Click(object sender, EventArgs e)
        {
            try
            {
                FindLimpiarLED();
                // The payments grid is unlocked for editing and locked again below.
                grdPagos.Locked = false;
                // The row count is taken once, and EliminaTipoPago is always called with 1, so it
                // runs once per original payment row.
                var filas = grdPagos.Rows - 1;
                for (var i = 1; i <= filas; i++)
                {
                    EliminaTipoPago(1);
                }
                // The discount is removed after the payments, so totals are read without it.
                EliminarDescuento();
                for (var i = 1; i <= grdPagos.Rows - 1; i++)
                {
                    // If a card or QR row still remains, it is reset to pay exactly the net total
                    // with zero change; only the first such row is changed.
                    if (grdPagos.Cell(i, 1).Text.Trim() == "TARJETA" || grdPagos.Cell(i, 1).Text.Trim() == _TextoPagoQR)
                    {
                        txtEntregado.Text = txtTotal_Neto.Text;
                        grdPagos.Cell(i, 3).Text = txtTotal_Neto.Text;
                        grdPagos.Cell(i, 4).Text = txtTotal_Neto.Text;
                        txtCambio_Descuento.Text = "0.00";
                        break;
                    }
                }

                // Hidden rather than closed, so the same instance can be shown again for this
                // sale.
                Hide();
                // The sale is left not concluded unless the invoice number label is disabled.
                VentaConcluida = false;
                if (NroMesa == 0)
                {
                    Facturacion.frmFacturacion.Enabled = true;
                }

                if (!lblNumeroFactura.Enabled)
                {
                    VentaConcluida = true;//Si no es habilitado el numero de factura es porque el contador fue desactivado.
                }
                grdPagos.Locked = true;
                // For table orders, the payment and product grids are emptied to the header row
                // and the table link is cleared on both forms before the table form closes.
                if (NroMesa != 0)
                {
                    grdPagos.Rows = 1;
                    NroMesa = 0;
                    DtMesa = null;
                    Facturacion.frmFacturacion.NroMesa = 0;
                    Facturacion.frmFacturacion.DtMesa = null;
                    Facturacion.frmFacturacion.gridProductosElegidos.Rows = 1;
                    AtencionMesas.AteMesa.Close();
                }
                //Cuando es delivery que vende el cajero, el pedido se puede volver a usar
                if (Facturacion.CajeroVendeDelivery)
                    _ClientesDeliveryManager.UpdateUsoDelivery(Facturacion.NumeroPedidoDelivery, false);
                // Reset so a new attempt can be made.
                btonAceptar.Enabled = true;
                EsFacturaContingencia = false;
                // Client boxes are unlocked again when billing a delivery company or when
                // _FormaPagoId is 1.
                if (_FacturarEmpresaDelivery || _FormaPagoId == 1)
                {
                    HabilitaCajasClienteDelivery();
                }
                _FacturarEmpresaDelivery = false;
                // The delivery payment form is closed, disposed and nulled, so the next use
                // creates a new instance.
                if (_FormasPagoClientesDelivery != null)
                {
                    _FormasPagoClientesDelivery.Close();
                    _FormasPagoClientesDelivery.Dispose();
                    _FormasPagoClientesDelivery = null;
                }
                // Reset last so the checks above still see the selected payment type.
                _FormaPagoId = 0;
            }
            catch (Exception ex)
            {
                // On failure only the accept button and contingency flag are restored; the
                // remaining state is left as it was when the error occurred.
                btonAceptar.Enabled = true;
                EsFacturaContingencia = false;
                MessageBox.Show(ex.Message, "Mensaje al Usuario (Cancelar)", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtonOtraFormaPago_Click(object sender, EventArgs e)
        {
            // A non-null _FrmOtroPagos means the other-payments form is already open, so further
            // clicks do nothing.
            if (_FrmOtroPagos == null)
            {
                bool hayPagoQRSeleccionado = false;
                // A QR payment already in the grid blocks choosing another payment type; the
                // null-conditional accesses guard against missing cells.
                for (int i = 1; i <= grdPagos.Rows; i++)
                {
                    var lleno = grdPagos.Cell(i, 1)?.Text?.Trim();
                    if (!String.IsNullOrEmpty(lleno) && lleno == _TextoPagoQR)
                    {
                        hayPagoQRSeleccionado = true;
                        break;
                    }
                }
                if(hayPagoQRSeleccionado)
                {
                    MessageBox.Show("Ya tiene un pago QR seleccionado, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                _FrmOtroPagos = new Soltenix.App.Formularios.Ventas.FrmOtroPagos();
                UtilFunciones.EjecutarForm(MdiParent, _FrmOtroPagos);
                // Accept and Cancel on the child route back to this form's handlers.
                _FrmOtroPagos.btonAceptar.Click += new EventHandler(FrmOtroPagosBtonAceptar);
                _FrmOtroPagos.btonCancelar.Click += new EventHandler(FrmOtroPagosBtonCancelar);
                // This form is disabled while the child form is open.
                Enabled = false;
            }
        }      

    }
}
