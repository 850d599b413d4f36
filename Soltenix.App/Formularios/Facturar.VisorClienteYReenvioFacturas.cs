/*
 * Drives the point-of-sale customer display, prints delivery and manual cupon vouchers, and checks
 * or resends the current invoice to the Kraken service. The customer display is the static
 * Facturar.display; every method that touches it catches and ignores any exception, so display
 * trouble never stops a sale. Verification and resending share the _pendienteReenvioNormal and
 * _pendienteReenvioFranquicia flags and the set of *ParaReenvio fields. The order is fixed: the
 * status is queried first, a resend is offered only while a flag is still set, and the form is
 * reset and the next invoice started only when both flags are false.
 */
using Soltenix.App;
using Soltenix.App.Controles;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Interfaces.Services;
using Soltenix.Gestor.Managers;
using Soltenix.Poco;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Sfe;
using DataAccessLayer;
using Microsoft.PointOfService;
using System;
using System.Data;
using System.Windows.Forms;

namespace Soltenix.App.Formularios
{
    public partial class Facturar : Form
    {
        /// <summary>
        /// Builds a manual voucher that tells the customer how many cupones they can claim at the
        /// branch. The lines are sent through a TicketImpresionComanda, and a separate CreaTicket
        /// is used only to cut the paper afterwards. The cut comes after PrintTicket so that it
        /// falls below the printed text.
        /// </summary>
        private void ImprimirVoucherManualNuevo(int numeroCupones, string nombreSucursal, DateTime fecha, string num_autoriz, int factura)
        {
            UtilFunciones.CreaTicket objcreaticket = new UtilFunciones.CreaTicket(true, "");
            UtilFunciones.TicketImpresionComanda ticket  = new UtilFunciones.TicketImpresionComanda();
            ticket.AddHeaderLine("____________________________________________________", false);
            ticket.AddSubHeaderLine("RESTAURANTE:  " + nombreSucursal, false);
            ticket.AddSubHeaderLine("FECHA:        " + fecha.ToShortDateString(), false);
            // num_autoriz is trimmed so that padded authorization numbers do not push the label
            // column out of line.
            ticket.AddSubHeaderLine("NUM. AUTORIZ: " + num_autoriz.Trim(), false);
            ticket.AddSubHeaderLine("FACTURA:      " + factura, false);
            ticket.AddSubHeaderLine("\n", false);
            ticket.AddSubHeaderLine("____________________________________________________", false);
            // centrarTexto pads each closing line so it is centred on the ticket; for example, 3
            // cupones reads "CANJEE ESTE VOUCHER POR 3 CUPONES".
            ticket.AddSubHeaderLine(ticket.centrarTexto(string.Format("CANJEE ESTE VOUCHER POR {0} CUPONES", numeroCupones)), false);
            ticket.AddSubHeaderLine(ticket.centrarTexto("CON EL ADMINISTRADOR DEL RESTAURANTE"), false);
            ticket.AddSubHeaderLine(ticket.centrarTexto(nombreSucursal), false);
            ticket.AddSubHeaderLine("____________________________________________________", false);
            ticket.PrintTicket("", true);

            objcreaticket.CortaTicket();
        }


        /// <summary>
        /// Prints the delivery dispatch ticket twice, building a fresh CreaTicket each time, so
        /// there are two identical physical copies.
        /// </summary>
        private void ImprimirVoucherDelivery(int pFactura)
        {
            // The server time is read once, before the loop, so both copies show the same date and
            // time.
            DateTime FechaServidor = _ConfiguracionManager.FechaServidor();
            for (int i = 1; i <= 2; i++)
            {
                UtilFunciones.CreaTicket objcreaticket = new UtilFunciones.CreaTicket(true, "");
                objcreaticket.TextoCentro(_Empresa);
                objcreaticket.TextoIzquierda("");
                objcreaticket.TextoCentro("ENVIO");
                objcreaticket.TextoIzquierda("Fecha Hora: " + FechaServidor.ToShortDateString() + " - " + FechaServidor.ToShortTimeString());
                objcreaticket.TextoIzquierda("Nombre: " + Facturacion.ClientesDeliveryDto.NombreCompleto.TrimEnd());
                objcreaticket.TextoIzquierda("Telefono: " + Facturacion.DireccionesDeliveryDto.Telefono);

                // ImpresionInicio is used for zone, address and reference; the fixed fields above
                // use TextoIzquierda.
                objcreaticket.ImpresionInicio("Zona: " + Facturacion.varZona);
                objcreaticket.ImpresionInicio("Direccion: " + Facturacion.DireccionesDeliveryDto.Direccion);
                objcreaticket.ImpresionInicio("Referencia: " + Facturacion.DireccionesDeliveryDto.Referencia);

                objcreaticket.LineasGuion();
                objcreaticket.TextoCentro("Numero de Factura: " + pFactura);
                objcreaticket.LineasGuion();
                objcreaticket.TextoCentro("Numero de Comanda: " + Facturacion.NumComandaDelivery);
                objcreaticket.LineasGuion();
                // The total is parsed from the on-screen net total text and reformatted with two
                // decimals; for example, "1234.5" prints as 1,234.50 where the culture groups
                // digits with commas.
                objcreaticket.TextoExtremos("Total Factura:      ", Comun.Utils.UtilFunciones.StringToTipoDouble(txtTotal_Neto.Text).ToString("##,##0.00"));
                objcreaticket.LineasGuion();
                
                // The complaint line is printed only when the text is non-null and not blank after
                // trimming trailing spaces.
                if (Facturacion.ReclamosDelivery != null && Facturacion.ReclamosDelivery.TrimEnd() != string.Empty)
                {
                    objcreaticket.ImpresionInicio("Reclamo : " + Facturacion.ReclamosDelivery.TrimEnd());
                }

                // This block and the next test the same condition in opposite ways, so each copy
                // prints exactly one of them: the online payment details or the delivery-cost
                // notice.
                if (Facturacion.frmFacturar.FormaPagoDeliveryDto != null)
                {
                    objcreaticket.LineasAsterisco();
                    // The trimmed payment label is split into two printed lines, the first seven
                    // characters and then everything from index 9 onward.
                    objcreaticket.ImpresionInicio(lblPagoOnline.Text.Trim().Substring(0, 7));
                    objcreaticket.ImpresionInicio(lblPagoOnline.Text.Trim().Substring(9));
                    objcreaticket.LineasAsterisco();
                }

                if (Facturacion.frmFacturar.FormaPagoDeliveryDto == null)
                {
                    objcreaticket.LineasGuion();
                    objcreaticket.TextoCentro("EL COSTO DEL SERVICIO DE ENVIO ");
                    objcreaticket.TextoCentro("NO ES DE RESPONSABILIDAD DE");
                    objcreaticket.TextoCentro(Principal.WC_TITULO1);
                    objcreaticket.LineasGuion();
                }

                objcreaticket.ImprimirTodo();
                objcreaticket.CortaTicket();
            }
        }

        /// <summary>
        /// Shows the NIT, and then either the company name or the selected NIT, on the customer
        /// display. The method is called on every NIT text change.
        /// </summary>
        private void FindMostrarDatos()
        {
            try
            {
                // When the device supports custom glyphs, it defines glyph 77 before writing any
                // text. The buffer size is the number of bytes per row, width divided by 8 and
                // rounded up, times the height. For example, width 5 and height 8 give 0, rounded
                // up to 1, times 8, which is 8 bytes; width 16 and height 7 give 2 times 7, which
                // is 14 bytes.
                bool capabilityCustomDisplay = Facturar.display.CapCustomGlyph;
                if (Facturar.display.CapCustomGlyph)
                {
                    int glyphSize = Facturar.display.GlyphWidth / 8;
                    if (Facturar.display.GlyphWidth % 8 > 0)
                    {
                        glyphSize++;
                    }
                    glyphSize *= Facturar.display.GlyphHeight;
                    byte[] glyph = new byte[glyphSize];
                    for (int i = 0; i < glyphSize; i++)
                    {
                        // Every third byte gets one value and the rest get the other, starting at
                        // index 0.
                        glyph[i] = (byte)(i % 3 == 0 ? 42 : 32);
                    }
                    Facturar.display.DefineGlyph(77, glyph);
                }
                DisplayTextMode displayTextMode = DisplayTextMode.Normal;
                // Token words are turned into control characters. "CRLF" is replaced before "CR";
                // if the order were reversed, the "CR" inside "CRLF" would be replaced first and
                // the LF part would be left as literal text.
                string textoVisor = this.txtNit.Text.Replace("ESC", Convert.ToChar(27).ToString()).Replace("CRLF", Convert.ToChar(10).ToString()).Replace("CR", Convert.ToChar(13).ToString());
                textoVisor += "\n\r";
                // When the bound combo shows the row type name instead of a value, no second line
                // is added and the display shows only the NIT.
                if (this.txtRazonSocial.Text != "System.Data.DataRowView")
                {
                    string razonSocial = this.txtRazonSocial.Text;
                    string cmbNit = this.cmbNIT.Text;
                    // If either the company name or the combo NIT is empty, the combo NIT
                    // (possibly empty) is used; the company name is shown only when both are
                    // present.
                    if (razonSocial == "" || cmbNit == "")
                    {
                        textoVisor += cmbNit.Replace("ESC", Convert.ToChar(27).ToString()).Replace("CRLF", Convert.ToChar(10).ToString()).Replace("CR", Convert.ToChar(13).ToString());
                    }
                    else
                    {
                        textoVisor += razonSocial.Replace("ESC", Convert.ToChar(27).ToString()).Replace("CRLF", Convert.ToChar(10).ToString()).Replace("CR", Convert.ToChar(13).ToString());
                    }
                }
                Facturar.display.ClearText();
                Facturar.display.DisplayText(textoVisor, displayTextMode);
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Writes a fixed thank-you message to the customer display, first preparing glyph 77 the
        /// same way FindMostrarDatos does. Unlike that method, it checks that display is not null
        /// first.
        /// </summary>
        private void FindMostrarMensajeCompra()
        {
            try
            {
                if(Facturar.display != null)
                {
                    if (Facturar.display.CapCustomGlyph)
                    {
                        int glyphSize = Facturar.display.GlyphWidth / 8;
                        if (Facturar.display.GlyphWidth % 8 > 0)
                        {
                            glyphSize++;
                        }
                        glyphSize *= Facturar.display.GlyphHeight;
                        byte[] glyph = new byte[glyphSize];
                        for (int i = 0; i < glyphSize; i++)
                        {
                            glyph[i] = (byte)(i % 3 == 0 ? 42 : 32);
                        }
                        Facturar.display.DefineGlyph(77, glyph);
                    }
                    DisplayTextMode displayTextMode = DisplayTextMode.Normal;
                    // The message holds none of the ESC, CRLF or CR tokens, so the Replace chain
                    // leaves it unchanged.
                    string mensaje = "GRACIAS POR SU \n\rPREFERENCIA!!!";
                    string textoVisor = mensaje.Replace("ESC", Convert.ToChar(27).ToString()).Replace("CRLF", Convert.ToChar(10).ToString()).Replace("CR", Convert.ToChar(13).ToString());
                    Facturar.display.ClearText();
                    Facturar.display.DisplayText(textoVisor, displayTextMode);
                }
            }
            catch (Exception)
            {
            }
        }
        private void FindLimpiarLED() //Al finalizar una venta hacemos clean de LED para limpiar display 
        {
            try
            {
                // There is no null check here; if display is null the call throws, and the empty
                // catch swallows the exception.
                Facturar.display.ClearText();
            }
            catch (Exception)
            {
            }
        }
        private void txtNIt_TextChanged(object sender, EventArgs e)
        {
            FindMostrarDatos();
        }


        /// <summary>
        /// Scans the grid from row 1 and compares column 1 with the product code "V21001". It stops
        /// at the first match and returns true, and returns false if no row matches or the grid has
        /// no rows past row 0.
        /// </summary>
        private bool VerificaPedidosYa(FlexCell.Grid cGrid)
        {
            bool TienePedidosYa = false;
            for (int i = 1; i < cGrid.Rows; i++)
            {
                if (cGrid.Cell(i, 1).Text == "V21001")
                {
                    TienePedidosYa = true;
                    break;
                }
            }
            return TienePedidosYa;
        }

        /// <summary>
        /// First queries Kraken for any invoice still marked pending. A confirmed invoice is saved
        /// locally and its flag is cleared. If anything is still pending, the user is asked whether
        /// to resend. Once both flags are clear, the form is reset and the next sale starts. The
        /// button is disabled for the whole run and re-enabled in finally, even after an exception,
        /// so it cannot be clicked twice at once.
        /// </summary>
        private void btnVerificacion_Click(object sender, EventArgs e)
        {
            btnVerificacion.Enabled = false;
            try
            {
                if (_pendienteReenvioNormal || _pendienteReenvioFranquicia)
                {
                    if (_pendienteReenvioNormal)
                    {
                        FacturaKrakenResponseDto nuevaRes; // Sera llenado al reenviar
                        // The normal invoice is saved only when Kraken returns a status. The
                        // pending flag becomes the negation of GrabarYProcesarFacturaNormal's
                        // result, so a failed save keeps it pending.
                        if (VerificacionEstadoUltimaFactura(_FacturaRequestKrakenDto.id, out nuevaRes))
                        {
                            nuevaRes.tipometodopago = TipoMetodoPago; // Agregar el tipo de método de pago
                            _facturaKrakenResponseParaReenvio = nuevaRes;

                            DataTable dtFacturaPedidosYa = new DataTable();
                            int numCaj = 0;

                            _pendienteReenvioNormal = !GrabarYProcesarFacturaNormal(
                                _facturDtoParaReenvio,
                                nuevaRes,
                                true,
                                _estadisticaPresasParaReenvio,
                                _facturacionAtencionMesasParaReenvio,
                                _materialUsoProduccionParaReenvio,
                                _numAutorizParaReenvio,
                                _descuentoParaReenvio,
                                _valesParaReenvio,
                                _valeParaReenvio,
                                ref numCaj,
                                ref dtFacturaPedidosYa
                            );
                            // The cash-drawer number written by the save through ref is kept for
                            // later use.
                            _numcajeParaReenvio = numCaj;
                        }
                    }

                    // The franchise invoice is handled only when the sale has a vale, the
                    // WLFACT_FRQ_VALE setting is on, and that invoice is still pending.
                    if (_valeParaReenvio && Principal.WLFACT_FRQ_VALE && _pendienteReenvioFranquicia)
                    {
                        FacturaKrakenResponseDto nuevaResFranq; // Sera llenado al reenviar
                        if (VerificacionEstadoUltimaFactura(_FacturaRequestKrakenFranquiciaDto.id, out nuevaResFranq))
                        {
                            // The franchise response gets the fixed method-of-payment code 6
                            // instead of the sale's TipoMetodoPago.
                            nuevaResFranq.tipometodopago = 6;
                            int numCaj = 0;
                            DataTable dtFacturaPedidosYa = new DataTable();

                            GrabarYProcesarFacturaFranquicia(
                                _facturDtoParaReenvio,
                                nuevaResFranq,
                                _facturacionAtencionMesasParaReenvio,
                                _numAutorizParaReenvio,
                                _descuentoParaReenvio,
                                _valesParaReenvio,
                                _valeParaReenvio,
                                ref numCaj,
                                ref dtFacturaPedidosYa
                            );
                            // The franchise flag is cleared once Kraken confirms it;
                            // GrabarYProcesarFacturaFranquicia returns no value that is checked
                            // here.
                            _pendienteReenvioFranquicia = false;
                        }
                    }
                    // This reset runs whenever a flag was set on entry, whether or not either
                    // verification succeeded.
                    LimpiarEstadoPostReenvio();
                }

                // Si aún hay pendientes, se preguntará si quiere reenviar

                if ((_pendienteReenvioNormal || _pendienteReenvioFranquicia))
                {
                    var result = MessageBox.Show(
                        "La factura no está en los Servidores de Kraken.\n" +
                        "¿Desea reenviar la factura para su validación?",
                        "Mensaje al Usuario",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);

                    if (result == DialogResult.Yes)
                    {
                        ReenvioFacturasKraken();
                    }
                }

                // Actualizar el botón de verificación en pantalla
                this.btnVerificacion.Visible = (_pendienteReenvioNormal || _pendienteReenvioFranquicia);

                // Si ya los dos son falsos, significa que AMBAS FACTURAS ya están OK
                if (!_pendienteReenvioNormal && !_pendienteReenvioFranquicia)
                {
                    //Limpiar las variables para ir a la otra factura
                    DtEmpresaProductoFactura.Rows.Clear();
                    // Both the local and the Facturacion form product tables are emptied, so no
                    // line items carry over into the next invoice.
                    Facturacion.frmFacturacion.DtEmpresaProductoFactura.Rows.Clear();
                    Facturacion.FacturarDesdeClienteDelivery = false;

                    VerificarVentaConcluida(VentaConcluida);

                    // The Facturacion form's accept handler is invoked directly with this click's
                    // sender and arguments, which starts the next invoice.
                    Facturacion.frmFacturacion.btonAceptar_Click(sender, e);
                }
            }
            catch (Exception ex)
            {
                // _mensajeSectorError is put in front of the exception text in the error message.
                MessageBox.Show(
                    "Error en verificación/reenvío: " + _mensajeSectorError + " " + ex.Message,
                    "Mensaje al Usuario",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
            finally
            {
                btnVerificacion.Enabled = true;
            }
        }

        /// <summary>
        /// Returns true and fills the out value only when the response is non-empty, contains
        /// "invoiceState", and deserializes without throwing. Any exception, including a failed
        /// request or bad JSON, returns false and leaves the out value null.
        /// </summary>
        private bool VerificacionEstadoUltimaFactura(string externalId, out FacturaKrakenResponseDto facturaKrakenResponseDto)
        {
            facturaKrakenResponseDto = null; // Valor por defecto

            try
            {
                StatusFacturaDto statusDto = new StatusFacturaDto { externalId = externalId};
                // Llamada a Kraken para saber el estado
                string response = _FacturarKrakenServices.VerificaEstadoFacturaKraken(Principal.WC_URLAPIKRAKEN,statusDto, Principal.TokenKraken);
                //Trata de extraer el json respuesta si tiene un esquema valido de FacturaKrakenResponseDto y si todo esta bien proceda a parsear y devolverlo
                if (!string.IsNullOrEmpty(response) && response.Contains("invoiceState"))
                {
                    // Checking for "invoiceState" first keeps error or empty bodies from being
                    // parsed as an invoice response.
                    facturaKrakenResponseDto = Comun.Json.SerializarJson.DesSerializar<FacturaKrakenResponseDto>(response);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception )
            {
                // Por si ocurre un error de deserialización, etc.
                return false;
            }
        }

        /// <summary>
        /// Sends each pending invoice to Kraken again and saves it locally on success. It is called
        /// only after the user agrees in btnVerificacion_Click, which then sets the button's
        /// visibility from the flags this method updates.
        /// </summary>
        private void ReenvioFacturasKraken()
        {
            try
            {
                if (_pendienteReenvioNormal)
                {
                    // The stored response is passed by ref, so EnviarSfeNormal can replace it. It
                    // is written back to the field only when the send succeeds.
                    FacturaKrakenResponseDto nueva = _facturaKrakenResponseParaReenvio;
                    if (EnviarSfeNormal(ref nueva, true))
                    {
                        _facturaKrakenResponseParaReenvio = nueva;
                        DataTable dtFacturaPedidosYa = new DataTable();
                        int numCaj = 0;

                        // As in verification, the flag stays set if the local save fails, even
                        // though Kraken accepted the resend.
                        _pendienteReenvioNormal = !GrabarYProcesarFacturaNormal(
                            _facturDtoParaReenvio,
                            nueva,
                            true,
                            _estadisticaPresasParaReenvio,
                            _facturacionAtencionMesasParaReenvio,
                            _materialUsoProduccionParaReenvio,
                            _numAutorizParaReenvio,
                            _descuentoParaReenvio,
                            _valesParaReenvio,
                            _valeParaReenvio,
                            ref numCaj,
                            ref dtFacturaPedidosYa
                        );
                        _numcajeParaReenvio = numCaj;

                        LimpiarEstadoPostReenvio();
                    }
                    else
                    {
                        // On failure the flag stays set, so the verify button remains visible for
                        // another try.
                        Principal.Mensaje = new CuadroMensaje(false, "El reenvío de la factura normal falló.\n" +
                                                                         "Por favor intente nuevamente.",
                                                                         true, "Mensaje al Usuario");
                        Principal.Mensaje.ShowDialog();
                    }
                }
                if (_valeParaReenvio && Principal.WLFACT_FRQ_VALE && _pendienteReenvioFranquicia)
                {
                    // The franchise resend starts from a fresh response object, which
                    // EnviarSfeFranquicia fills by ref from the sale's vales.
                    FacturaKrakenResponseDto facturaKrakenResponseFranq = new FacturaKrakenResponseDto();
                    if (EnviarSfeFranquicia(_facturDtoParaReenvio.Vales, ref facturaKrakenResponseFranq, true))
                    {
                        int numCaj = 0;
                        DataTable dtFacturaPedidosYa = new DataTable();
                        GrabarYProcesarFacturaFranquicia(
                            _facturDtoParaReenvio,
                            facturaKrakenResponseFranq,
                            _facturacionAtencionMesasParaReenvio,
                            _numAutorizParaReenvio,
                            _descuentoParaReenvio,
                            _valesParaReenvio,
                            _valeParaReenvio,
                            ref numCaj,
                            ref dtFacturaPedidosYa
                        );
                        // The franchise flag is cleared only when the send succeeds; the save
                        // step's outcome is not checked.
                        _pendienteReenvioFranquicia = false;
                    }
                    else
                    {
                        // After a failed franchise send, the flag stays set.
                        MessageBox.Show(
                            "El reenvío de la factura de franquicia falló.\n" +
                            "Por favor intente nuevamente.",
                            "Mensaje al Usuario",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning
                        );
                    }
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    "Error en reenvío: " + _mensajeSectorError + " " + ex.Message,
                    "Mensaje al Usuario",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
        }

        /// <summary>
        /// Limpia variables que manejan el estado de la factura tras el reenvío o confirmación exitosa
        /// </summary>
        private void LimpiarEstadoPostReenvio()
        {
            //Limpiar las variables para ir a la otra factura
            Facturacion.frmFacturacion.DtEmpresaProductoFactura.Rows.Clear();
            // Setting the QR vale amount to zero and clearing both vale flags means the next sale
            // starts without any vale state from this one.
            Facturacion.ValorValeQR = 0 ;
            Facturacion.EsVale = false;
            Facturacion.EsValeValor = false;
        }

        /// <summary>
        /// Disposes the designer components container only during explicit disposal, not from a
        /// finalizer, and then lets Form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
