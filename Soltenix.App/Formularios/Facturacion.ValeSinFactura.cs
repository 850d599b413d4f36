/*
 * Records a sale paid with QR-scanned vouchers. It builds a voucher-transaction header and one
 * detail per row of the product grid. When WLFACT_FRQ_VALE is on, it also collapses the rows into
 * a single voucher-product line, registers it in the invoice control table and sends it to the
 * external invoicing service from a wait window. On a valid response it saves and prints a second,
 * regular invoice. Only while band stays true does it save the voucher transaction, mark the
 * vouchers as redeemed, print, queue kitchen-screen orders and reset the form's buttons.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using Soltenix.Comun.Json;
using Soltenix.Comun.Utils;
using Soltenix.Gestor;
using Soltenix.Poco;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Sfe;
using Soltenix.Poco.Modelos.Ventas;
using CrystalDecisions.CrystalReports.Engine;
using DataAccessLayer;
using Newtonsoft.Json;
using ZXing;

namespace Soltenix.App.Formularios
{
    public partial class Facturacion : Form
    {
        /// <summary>
        /// Every step runs inside one outer try, so a failure not caught by an inner block ends the
        /// method with only a message box. Steps that already finished, such as the control-table
        /// insert or the electronic invoice save, are left as they are.
        /// </summary>
        private void GrabarValeSinFactura()
        {
            try
            {
                // The first row of this voucher table supplies the reference code, and the whole
                // table is printed once the voucher transaction is saved.
                DataTable dtVales = CrearDetalleQR(GridValesQR);
                // These defaults are kept when no cashier row is found; "0" lets the later
                // int.Parse for NroHabilitacionCajero still succeed.
                string strCodPuntoVenta = "";
                string strCodDespachador = "0";
                // The cashier lookup is keyed by the logged-in user and branch. Its first row
                // supplies the point of sale, the cashier enabling number, the exchange rate and
                // the cashier name used in messages.
                DataTable dtCajeroExt = _FacturacionManager.ObtenerDatosDeCajero(Principal.idUsuarioPrincipal, _CodSuc);
                if (dtCajeroExt.Rows.Count > 0)
                {
                    strCodPuntoVenta = dtCajeroExt.Rows[0]["CodPuntoDeVenta"].ToString();
                    strCodDespachador = dtCajeroExt.Rows[0]["NroHabilitacionCajero"].ToString();
                }

                // CotizCompra is the divisor that converts the voucher value to dollars. For
                // example, ValesQR.ValorValeQR 100 with a rate of 6.86 gives CobradoUsd of about
                // 14.58. A rate of 0 makes the decimal division throw, which the outer catch
                // reports.
                double cambio = UtilFunciones.StringToTipoDouble(dtCajeroExt.Rows[0]["CotizCompra"].ToString());
                // Server time is used instead of the local clock. Fecha keeps only the date part,
                // while FechaHoraRegistro keeps the full timestamp.
                DateTime fecha = _ConfiguracionManager.FechaServidor();
                string codVendedor = CodigoClienteVale;
                // The reference is the first four characters of the first voucher's first column.
                // An empty table or a shorter value throws, and the outer catch reports it.
                string strReferencia = dtVales.Rows[0][0].ToString().Substring(0, 4);
                // The voucher code is "1" when ValorValeQR is positive and "2" for zero or a
                // negative value.
                string strCodVale = ValorValeQR > 0 ? "1" : "2";

                // This header describes the voucher transaction itself: Vale and Jornalizado are
                // true, Factura is 0, and both Anotado and Vales come from the total label parsed
                // with the current culture.
                FacturTempDto facturaTempDto = new FacturTempDto
                {
                    NumAutorizacion = "",
                    Factura = 0,
                    Comanda = 0,
                    Fecha = fecha.Date,
                    CodSucursal = _CodSuc,
                    CodCliente = codVendedor,
                    CodControl = string.Empty,
                    Anotado = Convert.ToDecimal(LblMontoTotalBs.Text),
                    Descuento = 0,
                    Cobrado = 0,
                    Nombre = frmDatosValeProd.txtnombre.Text,
                    TipoConsumo = LocalLLevar ? "L" : "P",
                    Vale = true,
                    NumCanje = 0,
                    CodDescuento = string.Empty,
                    CodUsuario = Principal.idUsuarioPrincipal,
                    Nit = string.Empty,
                    Jornalizacion = 0,
                    FechaHoraJornalizacion = null,
                    FechaHoraRegistro = fecha,
                    Estado = string.Empty,
                    Jornalizado = true,
                    CodReferencia = strReferencia,
                    CodVale = strCodVale,
                    CodPuntoDeVenta = strCodPuntoVenta,
                    NroHabilitacionCajero = int.Parse(strCodDespachador),
                    Moneda = false,
                    CuentasXCobrar = 0,
                    Vales = Convert.ToDecimal(LblMontoTotalBs.Text),
                    Tarjeta = 0,
                    CobradoUsd = ValesQR.ValorValeQR / (decimal)cambio,
                    CodUsuarioVenta = codVendedor,
                    Cambio = 0,
                    Efectivo = 0,
                    CodDelivery = string.Empty,
                    NDireccion = 0,
                    IdFactur = 0
                };

                // These per-row details are saved with the voucher transaction. The consolidated
                // line built below is used only for the electronic invoice.
                List<FacturDetalleTempDto> detallesFactura = new List<FacturDetalleTempDto>();
                // The loop starts at row 1, so row 0 is never read and a grid with Rows = 1 yields
                // no details. Column 1 gives the product code, column 2 the quantity and column 5
                // the amount.
                for (int i = 1; i <= gridProductosElegidos.Rows - 1; i++)
                {
                    FacturDetalleTempDto detalleFactura = new FacturDetalleTempDto
                    {
                        CodProducto = gridProductosElegidos.Cell(i, 1).Text,
                        Cantidad = (decimal)UtilFunciones.StringToTipoDouble(gridProductosElegidos.Cell(i, 2).Text),
                        Anotado = (decimal)UtilFunciones.StringToTipoDouble(gridProductosElegidos.Cell(i, 5).Text),
                        Descuento = 0,
                        Cobrado = 0,
                        CodSucursal = _CodSuc,
                        IdFactur = 0
                    };
                    detallesFactura.Add(detalleFactura);
                }

                // detallesString stays empty unless voucher invoicing is enabled. In that case it
                // holds exactly one consolidated line.
                List<FacturDetalleTempDto> detallesString = new List<FacturDetalleTempDto>();
                FacturDetalleTempDto detallesresult = new FacturDetalleTempDto();
                if (Principal.WLFACT_FRQ_VALE)
                {
                    //Hacemos un solo Registro con la conceptualizacion "Vales"
                    detallesString.Clear();
                    // The shared invoice-line list is created on first use and cleared every time,
                    // so lines from an earlier sale are not sent again.
                    if (_FacturaDetalleKrakenDtos == null)
                    {
                        _FacturaDetalleKrakenDtos = new List<FacturaDetalleKrakenDto>();
                    }
                    _FacturaDetalleKrakenDtos.Clear();
                    // The concept text is taken from the stock entry of the configured voucher
                    // product. First throws if that product is not in _StockProductoDtos.
                    var descripcionVale = _StockProductoDtos.Where(x => x.CodProducto == Principal.WCPROD_FRQ_VALE).First().Articulo;
                    // The total is the sum of the row amounts. For example, rows of 25 and 15 give
                    // 40, which becomes both unitPrice and subtotal with quantity 1.
                    var totalPrecio = detallesFactura.Sum(x => x.Anotado);

                    #region RegistroSolo
                    // This is the only line sent to the invoicing service, with sequence 1 and no
                    // discount, IMEI or series number.
                    FacturaDetalleKrakenDto detalleVale = new FacturaDetalleKrakenDto
                    {
                        concept = descripcionVale,
                        discountAmount = 0,
                        imeiNumber = null,
                        productCode = Principal.WCPROD_FRQ_VALE,
                        quantity = 1,
                        sequence = 1,
                        seriesNumber = null,
                        subtotal = totalPrecio,
                        unitPrice = totalPrecio
                    };
                    _FacturaDetalleKrakenDtos.Add(detalleVale);
                    #endregion

                    // The local detail mirrors that single line and is marked as fully collected,
                    // Cobrado = 40 in the example above.
                    detallesresult = new FacturDetalleTempDto
                    {
                        CodProducto = Principal.WCPROD_FRQ_VALE,
                        Cantidad = 1,
                        Anotado = totalPrecio,
                        Descuento = 0,
                        Cobrado = totalPrecio,
                        CodSucursal = _CodSuc,
                        IdFactur = 0
                    };
                    detallesString.Add(detallesresult);

                }
                // The flavor list is never filled here and is passed empty to the voucher save.
                List<MaterialUsoProduccionTemporalDto> detallesmaterail = new List<MaterialUsoProduccionTemporalDto>();
                List<EstadisticaPresasSaboresDto> lstSabores = new List<EstadisticaPresasSaboresDto>();

                // SECTOR DETALLE DE INSUMOS.
                for (int i = 1; i <= gridProductosElegidos.Rows - 1; i++)
                {
                    //Desagregamos los productos e insumos.
                    var desagregados = _FacturacionManager.DesagregadoProductosInsumos(int.Parse(gridProductosElegidos.Cell(i, 2).Text), gridProductosElegidos.Cell(i, 1).Text, _CodSuc, true);

                    // Each grid row is broken down into its inputs using the quantity parsed with
                    // int.Parse. A fractional quantity such as "1.5" therefore throws here, even
                    // though the detail loop accepted it.
                    foreach (DesagragadoProductoDto insumospt in desagregados)
                    {
                        // Each input becomes a production-use record of type "V". Its cashier
                        // number comes from _dtDatosCajero, not from the lookup made at the start
                        // of this method.
                        MaterialUsoProduccionTemporalDto ane = new MaterialUsoProduccionTemporalDto
                        {
                            NroHabilitacionCajero = int.Parse(_dtDatosCajero.Rows[0]["NroHabilitacionCajero"].ToString()),
                            IdFactur = 0,
                            CodProducto = insumospt.CodProducto,
                            CodInsumo = insumospt.CodInsumo,
                            Cantidad = insumospt.Cantidad,
                            CodTipoProduccion = "V",
                            CodSucursal = _CodSuc
                        };
                        detallesmaterail.Add(ane);
                    }
                }

                // The table assignments built from DtMesa are passed to both the
                // electronic-invoice save and the voucher save.
                List<AsignacionAtencionMesa> lstcomandasEnPantallaDtos = LlenaFacturacionAtencionMesa(DtMesa);
                // band gates every later save. Any failure in the electronic-invoice branch sets
                // it to false, so the voucher transaction is not recorded.
                bool band = true;

                //SI TENEMOS ACTIVADO EL SISTEMA DE KRAKEN FAC
                if (Principal.WLFACT_FRQ_VALE)
                {
                    try
                    {
                        // The economic activity read here is later passed to the traditional
                        // invoice printout.
                        _ActvidadEconomica = _ConfiguracionManager.ObtieneValorConfig("WC_ACT_ECO");

                        FacturaKrakenResponseDto facturaResponseDto = new FacturaKrakenResponseDto();

                        DataTable facturaResult = new DataTable();
                        // The check runs only when a cashier row exists. An empty result from
                        // VerificaCajeroHabiltado means the cashier already closed elsewhere, so
                        // the form is re-enabled and the method returns before anything is saved.
                        if (dtCajeroExt.Rows.Count > 0 && _FacturacionManager.VerificaCajeroHabiltado(Convert.ToInt32(dtCajeroExt.Rows[0]["NroHabilitacionCajero"]), _CodSuc).Count == 0) /* Bloque que evalúa si el cajero se encuentra habilitado.*/
                        {
                            if (dtCajeroExt.Rows.Count > 0)
                            {
                                MessageBox.Show("El cajero " + dtCajeroExt.Rows[0]["NombreCompleto"] + " ya cerro caja en otra terminal, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                frmFacturacion.Enabled = true;
                            }
                            else
                            {
                                MessageBox.Show("El cajero ya cerro caja en otra terminal, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                frmFacturacion.Enabled = true;
                            }
                            return;
                        }

                        // These two calls come before the control-table insert, which passes
                        // _Sfe_ControlFacturasKrakenDto, and before an id is written into
                        // _FacturaRequestKrakenDto.
                        ObtenerRquestKraken();

                        ObtenerRequestSfeControlFacturasKrakenrequest();

                        // Option 1 inserts the control row. Success == 0 means it worked, and Data
                        // is a JSON list whose first element gives FacturaId and
                        // FechaHoraValidacion.
                        ResultadoDto resultadoDto = _FacturacionManager.Sfe_ControlFacturasKrakenInsertUpdate(_Sfe_ControlFacturasKrakenDto, pOpciones: 1);

                        bool exito = true;

                        if (resultadoDto.Success == 0) 
                        {
                            var sfecontrolfacturas = SerializarJson.DesSerializar<List<Sfe_ControlFacturasKrakenDto>>(resultadoDto.Data);
                            // The same invoice id is copied into the outgoing request and the
                            // control record so that both refer to one invoice.
                            _FacturaRequestKrakenDto.id = sfecontrolfacturas.First().FacturaId;
                            _Sfe_ControlFacturasKrakenDto.FacturaId = sfecontrolfacturas.First().FacturaId;
                            _Sfe_ControlFacturasKrakenDto.FechaHoraValidacion = sfecontrolfacturas.First().FechaHoraValidacion;
                            exito = true;
                        }
                        else
                            exito = false;
                        // The response text is cleared before sending. If the send never runs, or
                        // leaves it unchanged, it stays empty and falls into the "no response"
                        // case below.
                        _KrakenResultadoDto = "";
                        if (exito) 
                        {
                            // EnviaFacturaKraken runs modally inside the wait window, with its
                            // duration limited by MaxSegundos taken from WN_TIMEOUTHILO.
                            using (WaitWindow ventanaFacturasKraken = new WaitWindow(this.EnviaFacturaKraken))
                            {
                                ventanaFacturasKraken.MaxSegundos = Principal.WN_TIMEOUTHILO;
                                ventanaFacturasKraken.ShowDialog(this);
                            }
                        }
                        else
                        {
                            // A failed control insert shows the service's error text and skips
                            // sending entirely.
                            MessageBox.Show(resultadoDto.MensajeError + "\n", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            band = false;
                        }

                        // The response is classified by substrings, and the error checks come
                        // first. A body with both "type" and "title", or with "errorKey", counts
                        // as an error even if it also contains "externalId".
                        if (_KrakenResultadoDto.Contains("type") && _KrakenResultadoDto.Contains("title"))
                        {
                            band = false;
                            MessageBox.Show("Error\n" + _KrakenResultadoDto, "Mensaje al usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (_KrakenResultadoDto.Contains("errorKey"))
                        {
                            band = false;
                            MessageBox.Show("Error\n" + _KrakenResultadoDto, "Mensaje al usuario ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (_KrakenResultadoDto != "" && _KrakenResultadoDto.Contains("externalId"))
                        {
                            // Only a body containing "externalId" is parsed as an invoice
                            // response. The payment method comes from the request because it is
                            // copied, not read from the response.
                            facturaResponseDto = SerializarJson.DesSerializar<FacturaKrakenResponseDto>(_KrakenResultadoDto);
                            facturaResponseDto.tipometodopago = _FacturaRequestKrakenDto.paymentMethodType;
                        }
                        else
                        {
                            // An empty text means nothing came back within the wait window, and a
                            // different message asks the user to retry. Any other unrecognised
                            // text is shown as an error, and both cases stop the save.
                            if (_KrakenResultadoDto == "")
                            {
                                MessageBox.Show("No hubo respuesta de Impuestos Internos.\nPor favor vuelva a intentar.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                band = false;
                            }
                            else
                            {
                                MessageBox.Show("Error\n" + _KrakenResultadoDto, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                            band = false;
                        }
                        // SI ES TRUE LO DE ARRIBA GUARDAMOS EN BASE DE DATOS.
                        if (band)
                        {
                            try
                            {
                                // The authorization number is read from the first dosification
                                // row; an empty DtDosificaciones throws into the catch below.
                                string numautorizacion = DtDosificaciones.Rows[0]["NumAutorizacion"].ToString();
                                // A null Anotado becomes 0. For an Anotado of 40, Cobrado,
                                // Efectivo and CuentasXCobrar are all 40.
                                decimal decCobro = Convert.ToDecimal(facturaTempDto.Anotado ?? 0);
                                // The second header is a regular invoice rather than a voucher
                                // (Vale false, Vales 0). It uses client "0001", the configured
                                // voucher seller, the service's invoice number, and the NIT and
                                // name of _ClienteDto.
                                FacturTempDto facturaTempDto2 = new FacturTempDto
                                {
                                    Anotado = facturaTempDto.Anotado,
                                    Cambio = 0,
                                    Cobrado = decCobro,
                                    CobradoUsd = facturaTempDto.CobradoUsd,
                                    CodCliente = "0001",
                                    CodControl = facturaTempDto.CodControl,
                                    CodDelivery = "",
                                    CodDescuento = null,
                                    CodPuntoDeVenta = facturaTempDto.CodPuntoDeVenta,
                                    CodReferencia = "",
                                    CodSucursal = facturaTempDto.CodSucursal,
                                    CodUsuario = facturaTempDto.CodUsuario,
                                    CodUsuarioVenta = Principal.WCCLI_FRQ_VALE,
                                    CodVale = "",
                                    Comanda = facturaTempDto.Comanda,
                                    CuentasXCobrar = decCobro,
                                    Descuento = 0,
                                    Efectivo = decCobro,
                                    Estado = "",
                                    Factura = facturaResponseDto.invoiceNumber,
                                    Fecha = facturaTempDto.Fecha,
                                    FechaHoraJornalizacion = facturaTempDto.FechaHoraJornalizacion,
                                    FechaHoraRegistro = facturaTempDto.FechaHoraRegistro,
                                    IdFactur = facturaTempDto.IdFactur,
                                    Jornalizacion = facturaTempDto.Jornalizacion,
                                    Jornalizado = facturaTempDto.Jornalizado,
                                    Moneda = facturaTempDto.Moneda,
                                    NDireccion = facturaTempDto.NDireccion,
                                    Nit = _ClienteDto.Nit,
                                    Nombre = _ClienteDto.RazonSocial,
                                    NroHabilitacionCajero = facturaTempDto.NroHabilitacionCajero,
                                    NumAutorizacion = numautorizacion,
                                    NumCanje = 0,
                                    Tarjeta = 0,
                                    TipoConsumo = facturaTempDto.TipoConsumo,
                                    Vale = false,
                                    Vales = 0
                                };
                                // Empty input and flavor lists mean materials are recorded only
                                // once, by the voucher save further down.
                                List<MaterialUsoProduccionTemporalDto> detallesmaterail2 = new List<MaterialUsoProduccionTemporalDto>();
                                List<EstadisticaPresasSaboresDto> lstSabores2 = new List<EstadisticaPresasSaboresDto>();
                                // Option 5 saves the regular invoice with the single consolidated
                                // line and the service response. The first row of the returned
                                // table feeds the printouts.
                                facturaResult =
                                _FacturacionManager.GrabaFacturaJson(facturaTempDto2, detallesString, detallesmaterail2, lstSabores2, NumeroPedidoDelivery,
                                                                     Convert.ToInt32(NumComandaDelivery), lstcomandasEnPantallaDtos, 5, Principal.ActivaSfe, facturaResponseDto);

                                // Option 2 updates the control row after the local invoice has
                                // been stored.
                                resultadoDto = _FacturacionManager.Sfe_ControlFacturasKrakenInsertUpdate(_Sfe_ControlFacturasKrakenDto, pOpciones: 2);

                                int strNumCanje = int.Parse(facturaResult.Rows[0]["NumCanje"].ToString());
                                // The order number is taken from the saved invoice row and printed
                                // on the QR invoice.
                                int intcomanda = int.Parse(facturaResult.Rows[0]["Comanda"].ToString());
                                double vale = 0;
                                // Printing, the PDF copy and the receivable receipt happen only
                                // when the saved Anotado is above zero.
                                if (Convert.ToDouble(facturaResult.Rows[0]["Anotado"]) > vale)
                                {
                                    _ConfiguracionManager.ObtieneValorConfig("WC_DIR_EMPRESA");
                                    _ConfiguracionManager.ObtieneValorConfig("WC_TEL_EMPRESA");
                                    DataTable dtImprimir = new DataTable();
                                    string dcn = _ConfiguracionManager.ObtieneValorConfig("WC_CIUDAD");
                                    string cin = _ConfiguracionManager.ObtieneValorConfig("WC_CIUDAD_CEN");
                                    string nce = _dtDatosCajero.Rows[0]["NombreCompleto"].ToString();
                                    // Manual invoices skip both the printout and the PDF copy.
                                    if (!EsFacturaManual)
                                    {
                                        if (Principal.ActivaSfe) //PARA FACTURA CON CODIGO QR
                                        {
                                            // The print data for a QR invoice comes from the saved
                                            // row and the service response. TipoEmision is 2 when
                                            // emissionType is "OFFLINE" and 1 otherwise.
                                            DatosComplementoImpresionDto datosComplementoImpresionDto = new DatosComplementoImpresionDto()
                                            {
                                                Anulado = true,
                                                Cambio = Convert.ToDecimal(facturaResult.Rows[0]["Cambio"]),
                                                CiudadSucursal = dcn,
                                                Comanda = intcomanda,
                                                Copia = false,
                                                CuentasPorCobrar = Convert.ToDecimal(facturaResult.Rows[0]["CuentasXCobrar"]),
                                                Cuf = facturaResponseDto.cuf,
                                                DescuentoAdicional = 0,
                                                DireccionSucursal = _SucursalDto.Direccion,
                                                FechaEmision = Convert.ToDateTime(facturaResponseDto.emissionDate),
                                                Vales = 0,
                                                Glosamultiple = false,
                                                ImprimeHora = true,
                                                Leyenda = facturaResponseDto.legend,
                                                NitEmpresa = _Nit,
                                                NombreEmpresa = Principal.WC_TITULO1,
                                                PuntoVenta = _PuntoVentaDescripcion,
                                                ReimprimirFactura = false,
                                                Tarjeta = Convert.ToDecimal(facturaResult.Rows[0]["Tarjeta"]),
                                                TelefonoSucursal = _SucursalDto.Telefono,
                                                TipoEmision = facturaResponseDto.emissionType == "OFFLINE" ? 2 : 1,
                                                UrlParaQr = facturaResponseDto.qrcodeString,
                                                Anotado = Convert.ToDecimal(facturaResult.Rows[0]["Anotado"]),
                                                Cobrado = Convert.ToDecimal(facturaResult.Rows[0]["Monto"]),
                                                Descuento = Convert.ToDecimal(facturaResult.Rows[0]["Descuento"]),
                                                Efectivo = Convert.ToDecimal(facturaResult.Rows[0]["Efectivo"]),
                                                UrlCodigoQr = Principal.WC_URL_QR,
                                                Estado = facturaResult.Rows[0]["Estado"].ToString(),
                                                ImpLeyendaPromo = false
                                            };
                                            // The invoice number of the saved row is written into
                                            // the request before it is handed to the QR printout.
                                            _FacturaRequestKrakenDto.invoiceNumber = Convert.ToInt32(facturaResult.Rows[0]["Factura"]);
                                            dtImprimir = _FacturacionManager.ImprimirFacturaSfe(_FacturaRequestKrakenDto, datosComplementoImpresionDto, _ConfigImpresionFacturaDtos, _WIMP_TEXTPIEFAC);
                                        }
                                        else //PARA FACTURA TRADICIONAL
                                        {
                                            // The traditional printout takes its legend from the
                                            // first dosification row, together with the city, NIT,
                                            // activity and cashier name gathered above.
                                            string nfa = DtDosificaciones.Rows[0]["Leyenda"].ToString();
                                            dtImprimir = _FacturacionManager.ImprimirFactura(facturaResult, _SucursalDto, dcn, cin, _Nit, _ActvidadEconomica, nce,
                                            _PuntoVentaDescripcion, nfa, Principal.WC_TITULO1);
                                        }
                                        //Se procede a guardar la factura en un archivo Pdf.
                                        GeneraCopiaDigital(facturaResult, numautorizacion, dtImprimir, Principal.ActivaSfe);
                                    }
                                    // The registration time and branch name are used only for the
                                    // receivable receipt.
                                    DateTime gloa = Convert.ToDateTime(facturaResult.Rows[0]["FechaHoraRegistro"].ToString());
                                    string npc = _SucursalDto.NombreSucursal;
                                    // Because CuentasXCobrar was set to the full amount, any
                                    // positive total lowers the receivable balance and prints a
                                    // receipt. That receipt names the client as given names plus
                                    // both surnames, each trimmed.
                                    if (Convert.ToDecimal(facturaResult.Rows[0]["CuentasXCobrar"]) > 0)
                                    {
                                        _ClientesCuentasPorCobrarManager.Decrementasaldo(CuentasporCobrar.ClienteoPersonal, CuentasporCobrar.Cod_Usuario_Venta, Convert.ToDecimal(facturaResult.Rows[0]["CuentasXCobrar"]));
                                        string nomApePat = _ClienteDto.Nombres.Trim() + " " + _ClienteDto.Paterno.Trim() + " " + _ClienteDto.Materno.Trim();
                                        _FacturacionManager.ImpresionCuentasPorCobrar(facturaResult, nomApePat, intcomanda, _PuntoVentaDescripcion, nce, gloa, facturaResponseDto.invoiceNumber, nomApePat, npc, 0);
                                    }
                                    // The date is refreshed from the server, and the voucher save
                                    // below uses the later value for its screen entries.
                                    fecha = _ConfiguracionManager.FechaServidor();
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure while saving or printing the invoice clears band, so
                                // the voucher transaction is not saved. The external invoice and
                                // the control update already done are kept.
                                band = false;
                                MessageBox.Show(ex.Message, "mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // This catch covers failures from the cashier check through the response
                        // parsing, and it also blocks the voucher save.
                        band = false;
                        MessageBox.Show(ex.Message, "mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                // This is reached with band true either when voucher invoicing is off or after the
                // electronic invoice path succeeded.
                if (band)
                {
                    // Option 9 saves the voucher transaction with the original header, the per-row
                    // details and the inputs. Its first row gives the order, invoice, record id
                    // and redemption number.
                    DataTable comanda = _FacturacionManager.GrabaFactura(facturaTempDto, detallesFactura, detallesmaterail, lstSabores, NumeroPedidoDelivery, Convert.ToInt32(NumComandaDelivery), lstcomandasEnPantallaDtos, 9);
                    int intcomanda = int.Parse(comanda.Rows[0]["Comanda"].ToString());
                    int intfactura = int.Parse(comanda.Rows[0]["Factura"].ToString());
                    if (comanda.Rows.Count > 0)
                    {
                        List<ValeLiberadoDto> lstActializarVale = new List<ValeLiberadoDto>();
                        // The assignment refers to ValesCanjeadosQR itself, so the flags set in
                        // the loops below change those same voucher objects.
                        lstActializarVale = ValesCanjeadosQR;

                        int intIdFactur = Convert.ToInt32(comanda.Rows[0]["IdFactur"].ToString());
                        int strNumCanje = Convert.ToInt32(comanda.Rows[0]["NumCanje"].ToString());
                        // Without the web API, each voucher gets a server-time redemption date and
                        // is logged and then updated regionally with IdRegion 1. With the web API,
                        // the same marks, without a date, are sent in one request.
                        if (!Principal.WL_SIS_WEBAPI)
                        {
                            foreach (ValeLiberadoDto lav in lstActializarVale)
                            {
                                lav.Canjeado = true;
                                lav.CodSucursal = _CodSuc;
                                lav.IdFactur = intIdFactur;
                                lav.NumCanje = strNumCanje;
                                lav.FechaCanjeado = _ConfiguracionManager.FechaServidor();
                            }
                            ValesLiberadosNuevoDto valesLiberadosNuevoDto = new ValesLiberadosNuevoDto
                            {
                                ValeLiberadoDtos = lstActializarVale,
                                IdRegion = 1,
                                ValeProductoDtos = null,
                                ValesLiberadosDescuentoDtos = null
                            };
                            _ValesVigentesManager.LogValesCanjeadosenRegional(valesLiberadosNuevoDto);
                            _ValesVigentesManager.ModificaValesCanjeadosenRegional(valesLiberadosNuevoDto);
                        }
                        else
                        {
                            foreach (ValeLiberadoDto lav in lstActializarVale)
                            {
                                lav.Canjeado = true;
                                lav.CodSucursal = _CodSuc;
                                lav.IdFactur = intIdFactur;
                                lav.NumCanje = strNumCanje;
                            }
                            CanjeValesRequestDto canjeValesRequestDto = new CanjeValesRequestDto();
                            canjeValesRequestDto.ValesLiberados = lstActializarVale;
                            _ValesVigentesManager.ModificaValesConFacturaWebApi(Principal.WURL_WEBAPI_SOLTENIX, Principal.WTOKEN_API_SOLTENIX, canjeValesRequestDto);
                        }
                        // The voucher printout uses the WC_TITULO2 group description, the cashier
                        // name, the server time and the name typed on the voucher form.
                        string DesGrupo = _ConfiguracionManager.ObtieneValorConfig("WC_TITULO2");
                        DateTime fechaserv = _ConfiguracionManager.FechaServidor();
                        _ValesVigentesManager.Impresionvales(dtVales, _dtDatosCajero.Rows[0]["NombreCompleto"].ToString(), fechaserv, false,
                                                             frmDatosValeProd.txtnombre.Text, DesGrupo);

                        MessageBox.Show("Transacción realizada exitosamente", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // The order ticket is printed after the success message, using the
                        // redemption number as its identifier.
                        ModuloImpresionComVale(gridProductosElegidos, Convert.ToString(strNumCanje), _dtDatosCajero.Rows[0]["NombreCompleto"].ToString(), true, frmDatosValeProd.txtnombre.Text);
                        fecha = _ConfiguracionManager.FechaServidor();
                        // TablaCOmandasEnPantalla runs before the screen entries for this order
                        // are built.
                        TablaCOmandasEnPantalla();
                        List<ComandasEnPantallaDto> lstcomandasEnPantallaDtos2 = new List<ComandasEnPantallaDto>();
                        bool esDelivery = false;
                        for (int i = 1; i <= gridProductosElegidos.Rows - 1; i++)
                        {
                            // A product goes to the screens configured for its trimmed code at the
                            // current point of sale; a product with no match produces no entry.
                            List<PantallasPorProductoDto> lstPantallasPorProductoDtos = _PantallasPorProductoDtos.Where(p => p.CodTexto == gridProductosElegidos.Cell(i, 1).Text.Trim() && p.CodPuntoDeVenta == _CodPuntoVenta).ToList();
                            if (lstPantallasPorProductoDtos.Count > 0)
                            {
                                foreach (PantallasPorProductoDto fila in lstPantallasPorProductoDtos)
                                {
                                    // The line break is CR followed by LF, joined into one string.
                                    string varSaltoLinea = Convert.ToChar(13) + Convert.ToChar(10).ToString();
                                    string textocomanda = CortaTexto(gridProductosElegidos.Cell(i, 10).Text.Trim());
                                    // The printer code decides the text. Code 2 replaces column 10
                                    // with column 9 when 9 is not empty. Code 3 keeps column 10
                                    // only for hamburger products and adds column 12 on an
                                    // indented new line. Any other code appends columns 8, 12 and
                                    // 9 after column 10, each on its own line when not empty.
                                    if (fila.CodImpresora == 2)
                                    {
                                        if (CortaTexto(gridProductosElegidos.Cell(i, 9).Text.Trim()) != "")
                                        {
                                            textocomanda = "";
                                            textocomanda += CortaTexto(gridProductosElegidos.Cell(i, 9).Text.Trim());
                                        }
                                    }
                                    else if (fila.CodImpresora == 3)
                                    {
                                        if (_ProductosHamburguesa.Count(x => x.CodProducto == fila.CodTexto) > 0)
                                        {
                                            textocomanda = gridProductosElegidos.Cell(i, 10).Text.Trim();
                                        }
                                        else
                                        {
                                            textocomanda = string.Empty;
                                        }

                                        if (!string.IsNullOrEmpty(textocomanda))
                                        {
                                            if (CortaTexto(gridProductosElegidos.Cell(i, 12).Text.Trim()) != "")
                                            {
                                                textocomanda += varSaltoLinea + "  " + CortaTexto(gridProductosElegidos.Cell(i, 12).Text.Trim());
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (CortaTexto(gridProductosElegidos.Cell(i, 8).Text.Trim()) != "")
                                        {
                                            textocomanda += varSaltoLinea + CortaTexto(gridProductosElegidos.Cell(i, 8).Text.Trim());
                                        }
                                        if (CortaTexto(gridProductosElegidos.Cell(i, 12).Text.Trim()) != "")
                                        {
                                            textocomanda += varSaltoLinea + CortaTexto(gridProductosElegidos.Cell(i, 12).Text.Trim());
                                        }
                                        if (CortaTexto(gridProductosElegidos.Cell(i, 9).Text.Trim()) != "")
                                        {
                                            textocomanda += varSaltoLinea + CortaTexto(gridProductosElegidos.Cell(i, 9).Text.Trim());
                                        }
                                    }
                                    // On the REFRESCOS screen, a row whose column 11 is "P" gets "
                                    // P LLEVAR" appended.
                                    if (!string.IsNullOrEmpty(fila.Pantalla) && fila.Pantalla == "REFRESCOS" && gridProductosElegidos.Cell(i, 11) != null && gridProductosElegidos.Cell(i, 11).Text.Trim() == "P")
                                    {
                                        textocomanda = textocomanda + " P LLEVAR";
                                    }
                                    // Blank texts are skipped, so a non-hamburger product on
                                    // printer 3 creates no screen entry.
                                    if (!string.IsNullOrEmpty(textocomanda.Trim()))
                                    {
                                        // Each entry starts undelivered, not delivery and not
                                        // cancelled. It is stamped with the refreshed server time
                                        // and the _FacturaPantalla number.
                                        ComandasEnPantallaDto ingresaenpantalla = new ComandasEnPantallaDto
                                        {
                                            Comanda = int.Parse(intcomanda.ToString()), Cantidad = int.Parse(gridProductosElegidos.Cell(i, 2).Text),
                                            CodProducto = gridProductosElegidos.Cell(i, 1).Text, Texto = textocomanda.Trim(), Entregado = false,
                                            Pantalla = fila.Pantalla.ToString(), Factura = _FacturaPantalla,
                                            FechaHora = fecha, CodPuntoDeVenta = _CodPuntoVenta, Delivery = esDelivery,
                                            FacturaAnulada = false, FechaHoraCierre = null
                                        };
                                        lstcomandasEnPantallaDtos2.Add(ingresaenpantalla);
                                    }
                                }
                            }
                        }
                        // The screen insert runs only when at least one entry was built.
                        if (lstcomandasEnPantallaDtos2.Count > 0)
                        {
                            _FacturacionManager.InsertaComandasEnPantalla(lstcomandasEnPantallaDtos2);
                        }
                        // Setting Rows to 1 keeps only row 0, the row the loops never read, and
                        // the button captions and states are restored for a new sale.
                        gridProductosElegidos.Rows = 1;
                        BtnFacturacion.Text = "FACTURA  CION";
                        BtnReimprimir.Text = "REIMPRIMIR";
                        BtnCambiarCantidad.Text = "CAMBIAR CANTIDAD";
                        BtnAnularItem.Text = "ANULAR ITEM";
                        BtnLimpiarTodo.Text = "LIMPIAR TODO";
                        BtnPostPago.Text = "POST PAGO";
                        BtnPostPago.Visible = true;
                        BtnMasOpciones.Text = "MAS OPCIONES";
                        BtnFacturacionQR.Text = "FACTURA DELIVERY";
                        BtnFacturacionQR.Enabled = true;
                        BtnCambiarCantidad.Visible = true;
                        BtnAnularFactura.Visible = true;
                        BtnAnularItem.Visible = true;
                        BtnLimpiarTodo.Visible = true;
                        BtnPostPago.Enabled = false;
                        BtnCambiarCantidad.Enabled = true;
                        BtnAnularFactura.Enabled = true;
                        BtnAnularItem.Enabled = true;
                        BtnLimpiarTodo.Enabled = true;
                        BtnPostPago.Visible = true;
                        BtnMasOpciones.Enabled = true;
                        BtnMasOpciones.Visible = true;
                        BtnAtencionMesa.Enabled = true;
                        _MasOpciones = true;
                        HabilitaBotones();
                        // Closing the voucher data form and clearing the voucher flags returns the
                        // form to normal sales.
                        frmDatosValeProd.Close();
                        EsVale = false;
                        ValorValeQR = 0;
                        EsValeQR = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error not handled earlier, such as a parse, lookup or save failure, is shown
                // here, and the form is left as it was.
                MessageBox.Show(ex.Message, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
