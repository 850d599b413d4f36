/*
 * Saves a sale from the billing form as an invoice. It first registers the sale with the
 * electronic invoicing service and then stores it on the company servers. GrabarFacturaVale reads
 * totals and payment amounts from the form and builds the invoice, its detail and side lists. It
 * keeps copies in the ...ParaReenvio fields and calls EnviarSfeNormal. Only when that call returns
 * true does GrabarYProcesarFacturaNormal save the sale and pass to
 * ImprimirYProcesarPostGrabacionNormal for printing, receivables, delivery and voucher steps. The
 * send methods read the service result from shared strings that their WaitWindow fills, and
 * _mensajeSectorError is set before each step so an error message names the step that failed.
 */
using Soltenix.Comun;
using Soltenix.Comun.Enumaradores;
using Soltenix.Comun.Json;
using Soltenix.Comun.Utils;
using Soltenix.Poco;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Sfe;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using static Soltenix.Comun.Utils.UtilFunciones;

namespace Soltenix.App.Formularios
{
    public partial class Facturar : Form
    {
        /// <summary>
        /// Runs the whole save for the current sale. Beyond delivery setup and total calculation,
        /// nothing is invoiced unless DtDosificacion has rows or the invoice is a contingency one.
        /// A failed send or save sets a pending-resend flag instead of throwing. Exceptions from
        /// the save block are caught once, at the end, and shown with the last step label.
        /// </summary>
        private void GrabarFacturaVale()
        {
            // Cleared so that an exception raised before any step sets its label does not show a
            // label left over from the previous sale.
            _mensajeSectorError = string.Empty;
            // Delivery tables are inserted only while the order has no number yet. After a first
            // attempt has stored NumeroPedidoDelivery, a retry of the same sale does not insert
            // them again.
            if (Facturacion.varDelivery && Facturacion.NumeroPedidoDelivery == 0)
            {
                _mensajeSectorError = "Inserta Tablas Delivery: ";
                var historialAtencionDeliveryDto = InsertarTablasDelivery();
                // If the insert returns null, NumeroPedidoDelivery stays 0, and that 0 is what the
                // later save passes as the order number.
                if (historialAtencionDeliveryDto != null)
                {
                    _FechaHoraRegistroDelivery = historialAtencionDeliveryDto.FechaRegistro;
                    Facturacion.NumeroPedidoDelivery = historialAtencionDeliveryDto.Delivery;
                    Facturacion.NumComandaDelivery = historialAtencionDeliveryDto.Comanda.ToString();
                }
            }
            // When a discount percentage is set, the net total box is overwritten with
            // Total_Netooo before the discount amount is derived from it below.
            if (StringToTipoDouble(txtPorcentaje.Text) > 0)
            {
                txtTotal_Neto.Text = Total_Netooo.ToString();
            }
            // Discount amount is the gross total minus the net total, rounded to two decimals. For
            // example, 100.00 minus 85.50 gives 14.50. It is later passed to llenarFactur and on
            // to the save and print steps as the discount.
            var anotado = Math.Round(StringToTipoDouble(txtTotal.Text) - StringToTipoDouble(txtTotal_Neto.Text), 2);
            var num_autoriz = "";
            // The discount code goes on the invoice only when a percentage was applied; otherwise
            // it stays empty.
            if (StringToTipoDouble(txtPorcentaje.Text) > 0)
            {
                num_autoriz = CodigoDescuento;
            }

            // _CodCliente takes COD_CLIENTE here, before the receivables branch below can
            // overwrite COD_CLIENTE with a generic code.
            datosVales(_CodUsuarioEventual);
            _CodCliente = COD_CLIENTE;

            // Totals per payment type. Cash goes into the invoice, while vouchers, card and
            // receivables also feed the per-company product fill.
            var VALES = SumaMontoVales();
            var TARJ = sumaMontoTarjeta();
            var EFE = sumaMontoEfectivo();
            var CUENTASXCOBRAR = sumaMontoCuentasxCobrar();

            // Without dosification data and outside contingency mode, the method ends here and
            // nothing is sent or saved.
            if ((DtDosificacion != null && DtDosificacion.Rows.Count > 0) || EsFacturaContingencia)
            {
                // Company accumulators are zeroed so that llenarDatosProductosporEmpresa starts
                // from clean totals for this sale.
                _DescuentoEmpresa = 0;
                _AnotadoEmpresa = 0;
                _CobradoEmpresas = 0;
                _CxCobrarEmpresa = 0;
                _TarjetaEmpresa = 0;
                _ValesEmpresas = 0;
                var NIT = _Nit;
                var NUM_AUTORIZ = string.Empty;
                // A normal invoice takes its authorization from the first dosification row. A
                // contingency invoice uses CodigoCAFC instead, so DtDosificacion is not read in
                // that case.
                if (!EsFacturaContingencia)
                {
                    NUM_AUTORIZ = DtDosificacion.Rows[0]["Numautorizacion"].ToString();
                }
                else
                {
                    NUM_AUTORIZ = CodigoCAFC;
                }
                // Grid reset to a single row and 16 columns. The fill below adds product rows, and
                // the save runs only if it added at least one (Rows > 1).
                dgwDatos.Cols = 16; dgwDatos.Rows = 1;

                llenarDatosProductosporEmpresa(NIT, TARJ, CUENTASXCOBRAR, VALES);
                _TarjetaEmpresa = TARJ;
                _ValesEmpresas = VALES;


                // A sale paid partly on credit is billed to client code "0001" when it is a
                // client/personnel credit, a company delivery or an external voucher. Otherwise it
                // goes to "0002". This is set before llenarFactur builds the invoice.
                if (CUENTASXCOBRAR > 0)
                {
                    if (CuentasporCobrar.ClienteoPersonal || _FacturarEmpresaDelivery || Facturacion.EsValeExterno)
                        COD_CLIENTE = "0001";
                    else COD_CLIENTE = "0002";
                }

                // Invoice header, detail, production material, piece statistics and table
                // assignments are all built from the form and Grilla before the try block, so a
                // failure here is not caught by the handler below.
                var factur = llenarFactur(anotado, num_autoriz, EFE, NUM_AUTORIZ);
                _FacturDetalle = llenaFacturDetalle(Grilla);
                var materialUsoProduccion = llenarMaterialUsoProduccion(Grilla);


                List<EstadisticaPresasSaboresDto> estadisticaPresasSabores = LlenaEstadisticaPresas(Grilla, "", 0);

                List<Soltenix.Poco.Entity_Manager.AsignacionAtencionMesa> facturacionAtencionMesasList = LlenaFacturacionAtencionMesa(Facturacion.frmFacturacion.DtMesa);

                try
                {
                    if (dgwDatos.Rows > 1)
                    {
                        // numcaje and dtDatosGrabadosDeFactura are filled by reference in the
                        // normal save and passed on to the franchise save.
                        var dtDatosGrabadosDeFactura = new DataTable();
                        int numcaje = 0;
                        FacturaKrakenResponseDto facturaKrakenResponseDto = new FacturaKrakenResponseDto();
                        var swEnvioFacturaOk = false;
                        #region emitir factura SFE
                        // Pending flags are cleared, then every input to the send and save is
                        // stored in fields. A later resend can then repeat both steps without
                        // rebuilding them from the form.
                        _pendienteReenvioNormal = false;
                        _pendienteReenvioFranquicia = false;
                        _facturDtoParaReenvio = factur;
                        _estadisticaPresasParaReenvio = estadisticaPresasSabores;
                        _facturacionAtencionMesasParaReenvio = facturacionAtencionMesasList;
                        _materialUsoProduccionParaReenvio = materialUsoProduccion;
                        _numAutorizParaReenvio = NUM_AUTORIZ;
                        _descuentoParaReenvio = anotado;
                        _valesParaReenvio = VALES;
                        _valeParaReenvio = VALE;
                        // The response object is replaced only on a successful send. Otherwise the
                        // empty instance created above is what is stored for resend.
                        swEnvioFacturaOk = EnviarSfeNormal(ref facturaKrakenResponseDto);
                        _facturaKrakenResponseParaReenvio = facturaKrakenResponseDto;
                        // The local save runs only after the service accepted the invoice. A save
                        // that fails afterwards marks the sale as pending rather than discarding
                        // the already issued invoice.
                        if (swEnvioFacturaOk) {
                            if (!GrabarYProcesarFacturaNormal(factur, facturaKrakenResponseDto, swEnvioFacturaOk,
                                    estadisticaPresasSabores, facturacionAtencionMesasList, materialUsoProduccion,
                                    NUM_AUTORIZ, anotado, VALES, VALE, ref numcaje, ref dtDatosGrabadosDeFactura))
                            {
                                swEnvioFacturaOk = false;
                                _pendienteReenvioNormal = true;
                            }
                                }else{
                                    // Send failed. For an external voucher, a record is still
                                    // written with no IdFactur or Factura and with
                                    // FacturaValCraken false, since swEnvioFacturaOk is false in
                                    // this branch.
                                    _pendienteReenvioNormal = true;
                                    if (Facturacion.EsValeExterno)
                                    {
                                        ValesExternosDto valExternoDto = new ValesExternosDto() {
                                            CodSucursal = Principal.WC_SUC,
                                            NroHabilitacionCajero = factur.NroHabilitacionCajero,
                                            IdFactur = null,
                                            Factura = null,
                                            Fecha = factur.Fecha,
                                            FechaHoraEmision = factur.FechaHoraRegistro,
                                            CodVale = Facturacion.CodeValeExterno,
                                            CodCliente = Facturacion.ValeExternoCliente.CodCliente,
                                            CiClienteCanje = CiClienteCajeExternoCXC,
                                            NombreClienteCanje = Facturacion.NombreVoucherValeExterno.Trim(),
                                            EstadoRedimido= EstadoRedimicionValeExterno,
                                            FacturaValCraken= swEnvioFacturaOk
                                        };
                                        _FacturacionManager.GrabaValeExternoFarmaCorp(valExternoDto, 1);
                                    }
                                    // The sale stays open, and the per-company product tables are
                                    // emptied so the next attempt refills them.
                                    VentaConcluida = false;
                                    DtEmpresaProductoFactura.Rows.Clear();
                                    Facturacion.frmFacturacion.DtEmpresaProductoFactura.Rows.Clear();
                                }
                        #endregion emitir factura SFE

                        // Voucher state on the parent billing form is reset whatever the outcome
                        // of the send.
                        Facturacion.frmFacturacion.DtEmpresaProductoFactura.Rows.Clear();
                        Facturacion.ValorValeQR = 0;
                        Facturacion.EsVale = false;
                        Facturacion.EsValeValor = false;

                        // A second, franchise invoice for the voucher amount is issued only when
                        // vouchers were used, franchise invoicing is enabled and the normal
                        // invoice was both sent and saved.
                        if (VALE && Principal.WLFACT_FRQ_VALE && swEnvioFacturaOk)
                        {
                            // The same response variable is passed again, so on success it holds
                            // the franchise response. factur.Vales is the amount invoiced.
                            if(EnviarSfeFranquicia(factur.Vales, ref facturaKrakenResponseDto))
                            {
                                // The franchise save reuses the numcaje and saved table produced
                                // by the normal save.
                                GrabarYProcesarFacturaFranquicia(factur, facturaKrakenResponseDto, facturacionAtencionMesasList,
                                    NUM_AUTORIZ, anotado, VALES, VALE, ref numcaje, ref dtDatosGrabadosDeFactura);
                            }else
                            {
                                // A failed franchise send leaves the normal invoice in place and
                                // only flags the franchise part for resend.
                                _pendienteReenvioFranquicia = true;
                                VentaConcluida = false;
                            }
                        }

                        // The verification button is the only visible sign that some part still
                        // needs resending.
                        btnVerificacion.Visible = (_pendienteReenvioNormal || _pendienteReenvioFranquicia);


                    }
                    // Runs even when the grid had no product rows, so the per-company tables never
                    // carry over to the next sale.
                    DtEmpresaProductoFactura.Rows.Clear();
                    Facturacion.frmFacturacion.DtEmpresaProductoFactura.Rows.Clear();

                    Facturacion.FacturarDesdeClienteDelivery = false;
                }
                catch (Exception ex)
                {
                    // Any exception from the save block shows the last step label. It resets QR
                    // confirmation, voucher state and the manual invoice flag, and leaves the sale
                    // open.
                    _ConfirmaPagoQR = false;
                    MessageBox.Show(_mensajeSectorError + " " + ex.Message);
                    VentaConcluida = false;
                    DtEmpresaProductoFactura.Rows.Clear();
                    Facturacion.frmFacturacion.DtEmpresaProductoFactura.Rows.Clear();

                    Facturacion.frmFacturacion.DtEmpresaProductoFactura.Rows.Clear();
                    Facturacion.ValorValeQR = 0;
                    Facturacion.EsVale = false;
                    Facturacion.EsValeValor = false;
                    EsFacturaManual = false;
                }
            }

        }

        /// <summary>
        /// Sends the normal or contingency invoice to the electronic invoicing service. When SFE is
        /// disabled it returns true at once so the caller goes straight to saving. On a first send
        /// it registers a control record to get FacturaId, writes that id into the request and
        /// sends through a WaitWindow. With esReenvio it skips the registration and reuses the
        /// request and control data built earlier. It returns true only for a response containing
        /// "externalId"; every other path shows a message and returns false.
        /// </summary>
        private bool EnviarSfeNormal(ref FacturaKrakenResponseDto facturaKrakenResponseDto, bool esReenvio = false)
        {
            if (!Principal.ActivaSfe)
            {
                return true;
            }
            bool swEnvioFacturaOk = true;
            try
            {
                if (esReenvio == false)
                {
                    // The request and control DTOs must be built before the insert below, which
                    // stores the control DTO.
                    ObtenerRquestKraken();
                    ObtenerRequestSfeControlFacturasKrakenrequest();

                    _KrakenResultadoDto = ""; //Para que tome el WaitWindowDto el request
                    _mensajeSectorError = "Sfe_ControlFacturasKrakenInsertUpdate: ";
                    // Operation 1 inserts the control record, while operation 2 is used after the
                    // local save. Success == 0 means accepted, and Data then holds a JSON list
                    // whose first element carries FacturaId and FechaHoraValidacion.
                    var controlFacturasKrakenDtoResul = _FacturacionManager.Sfe_ControlFacturasKrakenInsertUpdate(_Sfe_ControlFacturasKrakenDto, 1, 0);
                    if (controlFacturasKrakenDtoResul.Success == 0)
                    {
                        var listSfe_ControlFacturasKrakenDto = SerializarJson.DesSerializar<List<Sfe_ControlFacturasKrakenDto>>(controlFacturasKrakenDtoResul.Data);
                        // The assigned id goes into whichever request will be sent: the
                        // contingency one or the normal one.
                        if (EsFacturaContingencia)
                        {
                            _FacturaContingenciaRequestKrakenDto.id = listSfe_ControlFacturasKrakenDto.First().FacturaId;
                        }
                        else
                        {
                            _FacturaRequestKrakenDto.id = listSfe_ControlFacturasKrakenDto.First().FacturaId;
                        }
                        _Sfe_ControlFacturasKrakenDto.FacturaId = listSfe_ControlFacturasKrakenDto.First().FacturaId;
                        _Sfe_ControlFacturasKrakenDto.FechaHoraValidacion = listSfe_ControlFacturasKrakenDto.First().FechaHoraValidacion;
                        LogsKraken(true);
                    }
                    else
                    {
                        // A rejected registration skips the send entirely and falls through to
                        // return false.
                        swEnvioFacturaOk = false;
                        MessageBox.Show(_mensajeSectorError + controlFacturasKrakenDtoResul.MensajeError + "\n",
                                "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                else
                {
                    _KrakenResultadoDto = ""; //Para que tome el WaitWindowDto el request
                }
                if (swEnvioFacturaOk)
                {
                    _mensajeSectorError = "EnviaFacturaKraken: ";
                    // EnviaFacturaKraken runs while a modal wait window is shown, limited to
                    // WN_TIMEOUTHILO seconds. Its result is read afterwards from
                    // _KrakenResultadoDto, not from a return value.
                    using (var waitWindow = new WaitWindow(EnviaFacturaKraken))
                    {
                        waitWindow.MaxSegundos = Principal.WN_TIMEOUTHILO;
                        waitWindow.ShowDialog(this);
                    }

                    // The response is classified by substrings, in order. A body with both "type"
                    // and "title", or one containing "error" or "WebException", is a failure, even
                    // if it also contains "externalId". Only a remaining non-empty body with
                    // "externalId" is parsed as success.
                    if (_KrakenResultadoDto.Contains("type") && _KrakenResultadoDto.Contains("title"))
                    {
                        LogsKraken(false);

                        MessageBox.Show(_mensajeSectorError + _KrakenResultadoDto,
                                "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else if (_KrakenResultadoDto.Contains("error") || _KrakenResultadoDto.Contains("WebException"))
                    {
                        LogsKraken(false);

                        MessageBox.Show(_mensajeSectorError + _KrakenResultadoDto,
                                "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(_KrakenResultadoDto) && _KrakenResultadoDto.Contains("externalId"))
                        {
                            facturaKrakenResponseDto = SerializarJson.DesSerializar<FacturaKrakenResponseDto>(_KrakenResultadoDto);
                            // The payment method is stamped on the response because it is not part
                            // of what the service returns.
                            facturaKrakenResponseDto.tipometodopago = TipoMetodoPago;
                            LogsKraken(false);
                            return true;
                        }
                        else
                        {
                            // An empty result string means the wait window ended without a
                            // response, for example when it reached its time limit.
                            if (string.IsNullOrEmpty(_KrakenResultadoDto))
                            {
                                LogsKraken(false);
                                MessageBox.Show(_mensajeSectorError + $" No hubo respuesta de Impuestos Internos.\nPor favor vuelva a intentar.",
                                "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                            }
                            else
                            {
                                LogsKraken(false);

                                MessageBox.Show(_mensajeSectorError + _KrakenResultadoDto,
                                "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                // The response is logged on an exception unless the registration had already been
                // rejected.
                if (swEnvioFacturaOk)
                {
                    LogsKraken(false);
                }
                MessageBox.Show($"{_mensajeSectorError} {ex.Message}",
                                "mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            }
            // Every non-success path, including caught exceptions, ends here.
            return false;
        }
        /// <summary>
        /// Sends the franchise invoice covering montoVales, following the same steps as
        /// EnviarSfeNormal. It uses the franchise request and _krakenResultadoFranquiciaDto as the
        /// result string. A rejected registration returns false at once. On success the response's
        /// payment method is set to a fixed EnumTipoMetodoPago value instead of TipoMetodoPago.
        /// </summary>
        private bool EnviarSfeFranquicia(decimal montoVales, ref FacturaKrakenResponseDto facturaKrakenResponseDto, bool esReenvio = false)
        {
            if (!Principal.ActivaSfe)
            {
                return true;
            }
            bool swEnvioFacturaOk = true;
            try
            {
                if (esReenvio == false) {
                    _mensajeSectorError = "Obtiene Franquicia Request: ";
                    // The franchise request is built from the voucher amount alone, and the
                    // control record is built afterwards for the insert below.
                    ObtenerFranquiciaRequestKraken(montoVales);
                    ObtenerRequestSfeControlFacturasKrakenrequest();
                    _krakenResultadoFranquiciaDto = "";//Para que tome el WaitWindowDto el request
                    _mensajeSectorError = "ContorlFacturasKrakenInsert: ";
                    var resultadoDto = _FacturacionManager.Sfe_ControlFacturasKrakenInsertUpdate(_Sfe_ControlFacturasKrakenDto, 1, 0);
                    if (resultadoDto.Success == 0)
                    {
                        var listSfe_ControlFacturasKrakenDto = SerializarJson.DesSerializar<List<Sfe_ControlFacturasKrakenDto>>(resultadoDto.Data);
                        // Only the franchise request receives the new id. The normal request keeps
                        // the id it already had.
                        _FacturaRequestKrakenFranquiciaDto.id = listSfe_ControlFacturasKrakenDto.First().FacturaId;


                        _Sfe_ControlFacturasKrakenDto.FacturaId = listSfe_ControlFacturasKrakenDto.First().FacturaId;
                        _Sfe_ControlFacturasKrakenDto.FechaHoraValidacion = listSfe_ControlFacturasKrakenDto.First().FechaHoraValidacion;
                        LogsKrakenFranquicia(true);
                    }
                    else
                    {
                        swEnvioFacturaOk = false;
                        MessageBox.Show(_mensajeSectorError + resultadoDto.MensajeError + "\n",
                                "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return false;
                    }
                }
                else
                {
                    _krakenResultadoFranquiciaDto = "";//Para que tome el WaitWindowDto el request
                }

                if (swEnvioFacturaOk) //Envio Kraken
                {
                    _mensajeSectorError = "Enviar Factura Kraken:";

                    // EnviaFacturaKrakenFranquicia runs in its own wait window with the same time
                    // limit as the normal send.
                    using (var waitWindow = new WaitWindow(EnviaFacturaKrakenFranquicia))
                    {
                        waitWindow.MaxSegundos = Principal.WN_TIMEOUTHILO;
                        waitWindow.ShowDialog(this);

                        LogsKrakenFranquicia(false);

                    }

                    // Same substring classification as the normal send: error markers are checked
                    // before "externalId".
                    if (_krakenResultadoFranquiciaDto.Contains("type") && _krakenResultadoFranquiciaDto.Contains("title"))
                    {
                        LogsKrakenFranquicia(false);
                        MessageBox.Show("Error\n" + _krakenResultadoFranquiciaDto,
                                "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else if (_krakenResultadoFranquiciaDto.Contains("error") || _krakenResultadoFranquiciaDto.Contains("WebException"))
                    {
                        LogsKrakenFranquicia(false);
                        MessageBox.Show("Error\n" + _krakenResultadoFranquiciaDto,
                                "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(_krakenResultadoFranquiciaDto) && _krakenResultadoFranquiciaDto.Contains("externalId"))
                        {
                            facturaKrakenResponseDto = SerializarJson.DesSerializar<FacturaKrakenResponseDto>(_krakenResultadoFranquiciaDto);
                            facturaKrakenResponseDto.tipometodopago = (int)EnumTipoMetodoPago.ValeCarranza;
                            LogsKrakenFranquicia(false);
                            return true;
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(_krakenResultadoFranquiciaDto))
                            {
                                LogsKrakenFranquicia(false);
                                MessageBox.Show($"No hubo respuesta de Impuestos Internos.\nPor favor vuelva a intentar.",
                                "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                                // After an empty response the accept button is enabled again,
                                // matching the message that asks the user to retry.
                                btonAceptar.Enabled = true;                               
                            }
                            else
                            {
                                LogsKrakenFranquicia(false);

                                MessageBox.Show("Error\n" + _krakenResultadoFranquiciaDto,
                                "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }

                        }
                    }
                }

            }
            catch (Exception ex)
            {
                if (swEnvioFacturaOk)
                {
                    LogsKrakenFranquicia(false);
                }
                MessageBox.Show(_mensajeSectorError + " " + ex.Message,
                                "mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // Exceptions return false here, so the caller only flags the franchise part as
                // pending.
                return false;
            }
            return false;
        }

        /// <summary>
        /// Saves the sent invoice. When _GrabacionJson is set, the sale goes out as one VentaDto
        /// through GrabaVentaJson; otherwise it goes through GrabaFactura with separate lists. The
        /// saved invoice counts as stored when the first returned row has IdFactur &gt; 0. In that
        /// case the control record is updated with operation 2, invoice number and canje data are
        /// read, printing and post-save steps may run, VentaConcluida is set and the method returns
        /// true. Exceptions are not caught here and reach GrabarFacturaVale's handler.
        /// </summary>
        private bool GrabarYProcesarFacturaNormal(FacturTempDto facturDto, FacturaKrakenResponseDto facturaKrakenResponseDto, bool swEnvioFacturaOk, 
                List<EstadisticaPresasSaboresDto> estadisticaPresasSabores, List<Soltenix.Poco.Entity_Manager.AsignacionAtencionMesa> facturacionAtencionMesasList, 
                List<MaterialUsoProduccionTemporalDto> materialUsoProduccion, string num_autoriz, double descuento, double VALES, bool VALE, 
                ref int numcaje, ref DataTable dtDatosGrabadosDeFactura)
        {
                if (_GrabacionJson)
                {
                    if (Principal.ActivaSfe)
                    {
                        // With SFE the number assigned by the service replaces the invoice number
                        // built locally. Without SFE the response is dropped and replaced by an
                        // empty instance below.
                        facturDto.Factura = facturaKrakenResponseDto.invoiceNumber;
                    }
                    else
                    {
                        facturaKrakenResponseDto = null;
                    }
                    // The null checks ensure VentaDto never carries null lists or a null response.
                    if (estadisticaPresasSabores == null)
                    {
                        estadisticaPresasSabores = new List<EstadisticaPresasSaboresDto>();
                    }
                    if (facturacionAtencionMesasList == null)
                    {
                        facturacionAtencionMesasList = new List<Soltenix.Poco.Entity_Manager.AsignacionAtencionMesa>();
                    }
                    if (facturaKrakenResponseDto == null)
                    {
                        facturaKrakenResponseDto = new FacturaKrakenResponseDto();
                    }
                    VentaDto ventaDto = new VentaDto() {
                        AsignacionAtencionMesaDtos= facturacionAtencionMesasList,
                        EstadisticaPresasSaboresDtos=estadisticaPresasSabores,
                        FacturaKrakenResponseDto=facturaKrakenResponseDto,
                        FacturDetalleTempDtos=_FacturDetalle,
                        FacturTempDto=facturDto,
                        MaterialUsoProduccionTemporalDtos=materialUsoProduccion,
                        VentaEmpresaDeliveryDto= _VentaEmpresaDeliveryDto,
                        VentaFormaPagoOnlineDto=_VentaFormaPagoOnlineDto
                    };
                    _mensajeSectorError = "GrabaVentaJson: ";
                    // NumComandaDelivery goes through Convert.ToInt32, which gives 0 for null and
                    // throws for non-numeric text.
                    dtDatosGrabadosDeFactura = _FacturacionManager.GrabaVentaJson(ventaDto,
                                                    Facturacion.NumeroPedidoDelivery,
                                                    Convert.ToInt32(Facturacion.NumComandaDelivery),
                                                    (int)EnumEstadoDelivery.Facturado,
                                                    Principal.ActivaSfe);

                    // This path reads the first row right away, so it relies on GrabaVentaJson
                    // returning at least one row.
                    int idFactur = Convert.ToInt32(dtDatosGrabadosDeFactura.Rows[0]["IdFactur"].ToString());
                    int factura = Convert.ToInt32(dtDatosGrabadosDeFactura.Rows[0]["Factura"].ToString());
                    // The external voucher is recorded with the real invoice ids and the send
                    // result. The redemption state is then cleared for the next sale.
                    if (Facturacion.EsValeExterno)
                    {
                        ValesExternosDto valExternoDto = new ValesExternosDto() {
                            CodSucursal = Principal.WC_SUC,
                            NroHabilitacionCajero = facturDto.NroHabilitacionCajero,
                            IdFactur = idFactur,
                            Factura = factura,
                            Fecha = facturDto.Fecha,
                            FechaHoraEmision = facturDto.FechaHoraRegistro,
                            CodVale = Facturacion.CodeValeExterno,
                            CodCliente = Facturacion.ValeExternoCliente.CodCliente,
                            CiClienteCanje = CiClienteCajeExternoCXC,
                            NombreClienteCanje = Facturacion.NombreVoucherValeExterno.Trim(),
                            EstadoRedimido= EstadoRedimicionValeExterno,
                            FacturaValCraken= swEnvioFacturaOk
                        };
                        _FacturacionManager.GrabaValeExternoFarmaCorp(valExternoDto, 1);
                        EstadoRedimicionValeExterno = false;
                    }

                    _mensajeSectorError = "ActualizaPagosQRporId: ";
                    // Pending QR payments are linked to the saved invoice ids.
                    ActualizaPagosQRporId(idFactur, factura);
                }
                else
                {
                    _mensajeSectorError = "GrabaFactura: ";
                    // The GrabaFactura path records neither the external voucher nor the QR
                    // payment link.
                    dtDatosGrabadosDeFactura = _FacturacionManager.GrabaFactura(facturDto, _FacturDetalle,
                                                materialUsoProduccion, estadisticaPresasSabores,
                                                Facturacion.NumeroPedidoDelivery,
                                                Convert.ToInt32(Facturacion.NumComandaDelivery),
                                                facturacionAtencionMesasList, 9);
                }

                _mensajeSectorError = "UpdateRazonSocialCLientesDelivery: ";
                // The client's business name is updated before the result is checked, so it also
                // runs when the save returned no invoice.
                _ClientesDeliveryManager.UpdateRazonSocialCLientesDelivery(txtNombre.Text.Trim(), txtNit.Text.Trim());

                if (dtDatosGrabadosDeFactura.Rows.Count > 0 && Convert.ToInt32(dtDatosGrabadosDeFactura.Rows[0]["IdFactur"]) > 0)
                {
                    _mensajeSectorError = "Sfe_ControlFacturasKrakenInsertUpdate: ";
                    // The control record for this invoice is updated only after the local save
                    // succeeded.
                    _FacturacionManager.Sfe_ControlFacturasKrakenInsertUpdate(_Sfe_ControlFacturasKrakenDto, 2, 0);

                    // The label shows the next invoice number: a saved invoice 1500 displays 1501.
                    lblNumeroFactura.Text = (int.Parse(dtDatosGrabadosDeFactura.Rows[0]["Factura"].ToString()) + 1).ToString();
                    // The product balance is updated only when per-company products exist and the
                    // central server is reachable.
                    if (DtEmpresaProductoFactura.Rows.Count > 0 && VerificaServidorCentral())
                    {
                        _mensajeSectorError = "UpdateSaldoEmpresaProducto: ";
                        _FacturacionManager.UpdateSaldoEmpresaProducto(IdProductoQR,
                            dtDatosGrabadosDeFactura.Rows[0]["CodProducto"].ToString(),
                            Convert.ToDecimal(dtDatosGrabadosDeFactura.Rows[0]["Cantidad"]));
                    }
                    numcaje = int.Parse(dtDatosGrabadosDeFactura.Rows[0]["NumCanje"].ToString());
                    // NUMERO DE FACTURA PANTALLA
                    _FacturaPantalla = int.Parse(dtDatosGrabadosDeFactura.Rows[0]["Factura"].ToString());
                    NumComanda = int.Parse(dtDatosGrabadosDeFactura.Rows[0]["Comanda"].ToString());
                    // Printing and post-save steps run when no vouchers are used, or when Anotado
                    // covers the voucher total. For example, VALE true, VALES 30 and Anotado 20
                    // skip them, yet the sale is still marked concluded.
                    if ((Convert.ToDouble(dtDatosGrabadosDeFactura.Rows[0]["Anotado"]) >= VALES && VALE == true) || VALE == false)
                    {
                        ImprimirYProcesarPostGrabacionNormal(dtDatosGrabadosDeFactura, facturaKrakenResponseDto,
                            num_autoriz, descuento, VALES, VALE, numcaje);
                    }

                    VentaConcluida = true;
                    Facturacion.EsValeExterno = false;

                    // Only this form's table is cleared here; the caller clears the parent form's
                    // copy.
                    DtEmpresaProductoFactura.Rows.Clear();
                    return true;

                }
                else
                {
                    MessageBox.Show(@"No se pudo grabar la factura en los servidores de la empresa, por favor revise");

                    VentaConcluida = false;
                    DtEmpresaProductoFactura.Rows.Clear();
                    Facturacion.frmFacturacion.DtEmpresaProductoFactura.Rows.Clear();
                    return false;
                }
        }

        /// <summary>
        /// Runs after a successful save, reading the first row of the saved table throughout.
        /// Unless the invoice is manual or contingency, it prints it and creates its digital copy.
        /// It then decrements or prints receivables, prints delivery vouchers and notifies online
        /// orders. Last come the manual/contingency voucher and voucher redemption.
        /// </summary>
        private void ImprimirYProcesarPostGrabacionNormal(DataTable dtDatosGrabadosDeFactura, FacturaKrakenResponseDto facturaKrakenResponseDto,
            string num_autoriz, double descuento, double VALES, bool VALE, int numcaje)
        {
            _ConfiguracionManager.ObtieneValorConfig("WC_DIR_EMPRESA");
            _ConfiguracionManager.ObtieneValorConfig("WC_TEL_EMPRESA");
            var ds_retorno = new DataTable();
            var ciudad = _ConfiguracionManager.ObtieneValorConfig("WC_CIUDAD");
            var ciudadCen = _ConfiguracionManager.ObtieneValorConfig("WC_CIUDAD_CEN");
            // The cashier's name comes from the first row of dtDatosCajero and is used on the
            // printed documents.
            var NombreCajero = dtDatosCajero.Rows[0]["NombreCompleto"].ToString();

            if (!EsFacturaManual && !EsFacturaContingencia)
            {
                if (Principal.ActivaSfe)
                {
                    // The SFE print takes its data from the request plus a complement built from
                    // the saved row and the service response. The saved invoice number is written
                    // into the request first so the print shows it.
                    var datosComplementoImpresionDto = CrearDatosComplementoImpresion(dtDatosGrabadosDeFactura, facturaKrakenResponseDto, ciudad);
                    _FacturaRequestKrakenDto.invoiceNumber = Convert.ToInt32(dtDatosGrabadosDeFactura.Rows[0]["Factura"]);
                    _mensajeSectorError = "ImprimirFacturaSfe: ";
                    // The short format prints and then generates the digital copy in a separate
                    // call; the full print returns the copy table itself.
                    if (chkFacturaCorta.Checked == true)
                    {
                        _FacturacionManager.ImprimirFacturaSfeRecortado(_FacturaRequestKrakenDto, datosComplementoImpresionDto, _ConfigImpresionFacturaDtos, _WIMP_TEXTPIEFAC);
                        ds_retorno = _FacturacionManager.GeneraCopiaDigital(_FacturaRequestKrakenDto, datosComplementoImpresionDto, _ConfigImpresionFacturaDtos, _WIMP_TEXTPIEFAC);
                    }
                    else
                    {
                        ds_retorno = _FacturacionManager.ImprimirFacturaSfe(_FacturaRequestKrakenDto, datosComplementoImpresionDto, _ConfigImpresionFacturaDtos, _WIMP_TEXTPIEFAC);
                    }                    
                    _ConfirmaPagoQR = false;
                    if (_WIMP_BOUCHER)
                    {
                        _mensajeSectorError = "ImprimirBoucherAdicional: ";
                        _FacturacionManager.ImprimirBoucherAdicional(_FacturaRequestKrakenDto, datosComplementoImpresionDto);
                    }
                }
                else
                {
                    // A dosified invoice without SFE prints with the legend from the dosification
                    // row.
                    var LEYENDA = DtDosificacion.Rows[0]["Leyenda"].ToString();
                    _mensajeSectorError = "ImprimirFactura: ";
                    ds_retorno = _FacturacionManager.ImprimirFactura(dtDatosGrabadosDeFactura, _SucursalDto,
                       ciudad, ciudadCen, _Nit, _ActvidadEconomica, NombreCajero, _PuntoVentaDescripcion, LEYENDA, Principal.WC_TITULO1, false);
                }              
                _mensajeSectorError = "generaCopiaDigital: ";
                // The digital copy is generated from whichever table the print step returned.
                generaCopiaDigital(dtDatosGrabadosDeFactura, num_autoriz, ds_retorno, Principal.ActivaSfe);
            }

            #region APARTIR DE CUENTAS POR COBRAR
            DateTime fechaVenta = Convert.ToDateTime(dtDatosGrabadosDeFactura.Rows[0]["FechaHoraRegistro"].ToString());
            var nombreSucursal = _SucursalDto.NombreSucursal;
            #region CUENTAS POR COBRAR
            // Credit sales: a normal credit decrements the client or personnel balance before
            // printing its receipt. An external voucher credit only prints its own receipt.
            if (Convert.ToDecimal(dtDatosGrabadosDeFactura.Rows[0]["CuentasXCobrar"]) > 0)
            {
                if (!Facturacion.EsValeExterno)//Cxcobrar normal
                {
                    _mensajeSectorError = "Decrementasaldo: ";
                    _ClientesCuentasPorCobrarManager.Decrementasaldo(CuentasporCobrar.ClienteoPersonal, CuentasporCobrar.Cod_Usuario_Venta, Convert.ToDecimal(dtDatosGrabadosDeFactura.Rows[0]["CuentasXCobrar"]));

                    _mensajeSectorError = "ImpresionCuentasPorCobrar: ";
                    _FacturacionManager.ImpresionCuentasPorCobrar(dtDatosGrabadosDeFactura, txtNombre.Text, NumComanda, _PuntoVentaDescripcion,
                            NombreCajero, fechaVenta, _FacturaPantalla, Facturacion.NombreClienteCxC, nombreSucursal, descuento);
                }
                else//Cxcobrar vale externo
                {
                    _mensajeSectorError = "ImpresionValeExternoCXC: ";
                    _FacturacionManager.ImpresionValesExternosCXC(dtDatosGrabadosDeFactura, CiClienteCajeExternoCXC,
                        txtNombre.Text, NumComanda, _PuntoVentaDescripcion, NombreCajero, fechaVenta, _FacturaPantalla,
                            Facturacion.NombreVoucherValeExterno, nombreSucursal, descuento);
                }
            }
            #endregion
            #endregion

            #region DELIVERY
            // Delivery steps follow the invoice and receivables printing.
            if (Facturacion.varDelivery)
            {
                //Si **NO** es "En restaurante", imprime el voucher para el repartidor
                if (Facturacion.frmFacturar.FormaPagoDeliveryDto == null || (Facturacion.frmFacturar.FormaPagoDeliveryDto != null && Facturacion.frmFacturar.FormaPagoDeliveryDto.Transporte != "En restaurante") )
                {                  
                    // The driver voucher is printed when there is no delivery payment info, or
                    // when transport is anything other than "En restaurante".
                    ImprimirVoucherDelivery(Convert.ToInt32(dtDatosGrabadosDeFactura.Rows[0]["Factura"]));
                }

                try
                {
                    // Only orders whose telephonist code is "0001" post a "Facturado" status with
                    // the portal id of their first online payment and print the entry receipt. Any
                    // exception in this block is ignored, so these steps never undo a saved
                    // invoice.
                    if (Facturacion.HistorialAtencionDeliveryDto.CodTelefonista == "0001")
                    {
                        var codDelivery = Facturacion.ClientesDeliveryDto.CodDelivery;
                        var pedido = Facturacion.NumeroPedidoDelivery;
                        _mensajeSectorError = "ObtenerDatosTiPoPagoOnline: ";
                        var listTipoPagosOnline = _FacturacionManager.ObtenerDatosTiPoPagoOnline(codDelivery, pedido, 1);

                        var listPago = listTipoPagosOnline.FirstOrDefault();
                        _mensajeSectorError = "InsertEnvioWebPost: ";
                        _FacturacionManager.InsertEnvioWebPost(Facturacion.NumeroPedidoDelivery, listPago.PortalId,
                                        Convert.ToInt32(dtDatosGrabadosDeFactura.Rows[0]["Factura"]), "Facturado");

                        ImrimirEntradaMulticine(dtDatosGrabadosDeFactura);
                    }
                }
                catch (Exception)
                {
                }
            }
            #endregion
 
            // Manual and contingency invoices skip the regular print above and get this voucher
            // instead.
            if (Facturacion.EsFacturaManual || EsFacturaContingencia == true)
            {
                ImpresionBoucherFacturaManual();
            }
            // Voucher redemption runs last, using the canje number read from the saved row.
            if (VALE)
            {
                ProcesarCanjeVales(dtDatosGrabadosDeFactura, numcaje);
            }
        }

    }
}
