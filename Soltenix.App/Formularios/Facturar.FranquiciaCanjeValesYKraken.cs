/*
 * Saves a franchise invoice, redeems its vouchers, sends and logs electronic invoices through the
 * Kraken services, prints the results, and splits grid rows by company.
 * GrabarYProcesarFacturaFranquicia saves the sale and gets back a table whose row 0 holds the
 * saved invoice. ImprimirPostGrabacionFranquicia and CrearDatosComplementoImpresion read that row
 * to print, and ProcesarCanjeVales reads it to stamp redeemed vouchers before sending them to the
 * national API and the regional database. A failed send is stored through RegistrarErrorFisico.
 * The Envia methods store Kraken results in fields, and the matching Logs methods then read those
 * fields. Before each external step, _mensajeSectorError is set to a label that names that step.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces.Services;
using Soltenix.Gestor.Managers;
using Soltenix.Gestor.Services;
using Soltenix.Poco;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Sfe;
using Soltenix.Poco.Modelos.Ventas;
using FlexCell;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using static Soltenix.Comun.Utils.EnumsCls;



namespace Soltenix.App.Formularios
{
    public partial class Facturar : Form
    {
        /// <summary>
        /// Builds the list of redeemed vouchers from Facturacion.ValesCanjeadosQR, stamps each with
        /// the saved invoice id and numcaje, updates product balances, sends the vouchers to the
        /// national API and then to the regional database, and finally prints them. A failure in
        /// one target does not stop the other. Row 0 of dtDatosGrabadosDeFactura is read, so the
        /// table needs at least one row.
        /// </summary>
        private void ProcesarCanjeVales(DataTable dtDatosGrabadosDeFactura, int numcaje)
        {
            // The date is read once, here, and becomes the date printed on the vouchers.
            // FechaCanjeado is fetched again for each voucher further down, so the two values can
            // differ slightly.
            DateTime fecha_Actual = _ConfiguracionManager.FechaServidor();

            List<ValeLiberadoDto> _valesLiberados = new List<ValeLiberadoDto>();
            // Row 0 is the grid header, so the scan starts at row 1. If no payment row starts with
            // VALE, _valesLiberados stays empty and both replication calls below still run with an
            // empty list.
            for (int fila = 1; fila <= grdPagos.Rows - 1; fila++)
            {
                if (grdPagos.Cell(fila, 1).Text.Substring(0, 4) == "VALE")
                {
                    // Every voucher in ValesCanjeadosQR is added once, at the first payment row
                    // that starts with VALE.
                    foreach (ValeLiberadoDto item in Facturacion.ValesCanjeadosQR)
                    {
                        var vale = new ValeLiberadoDto
                        {
                            Anulado = item.Anulado,
                            Autorizado = item.Autorizado,
                            Canjeado = true,
                            CodCliente = item.CodCliente,
                            CodReferencia = item.CodReferencia,
                            CodSucursal = _CodSuc,
                            CodTipoVale = item.CodTipoVale,
                            CodUsuario = Principal.idUsuarioPrincipal,
                            CodVale = item.CodVale,
                            CodValeQr = item.CodValeQr,
                            FacturaRespaldo = item.FacturaRespaldo,
                            FechaExpiracion = item.FechaExpiracion,
                            FechaInicio = item.FechaInicio,
                            IdFactur = Convert.ToInt32(dtDatosGrabadosDeFactura.Rows[0]["IdFactur"].ToString()),
                            NumCanje = numcaje,
                            NumLiberado = item.NumLiberado,
                            Observacion = item.Observacion,
                            Valor = item.Valor,
                            IdRegion = _SucursalDto.IdRegion.Value,
                            FechaCreacionVale = item.FechaCreacionVale
                        };
                        _valesLiberados.Add(vale);
                    }
                    break;
                }
            }

            // Makes one balance update per saved detail row, keyed on IdProductoQR plus that row's
            // CodProducto and Cantidad. It runs before replication, so a replication failure later
            // does not undo it.
            for (int i = 0; i < dtDatosGrabadosDeFactura.Rows.Count; i++)
            {
                _mensajeSectorError = "UpdateSaldoEmpresaProducto: ";
                _FacturacionManager.UpdateSaldoEmpresaProducto(IdProductoQR, dtDatosGrabadosDeFactura.Rows[i]["CodProducto"].ToString(), Convert.ToDecimal(dtDatosGrabadosDeFactura.Rows[i]["Cantidad"]));
            }
            int idFactur = Convert.ToInt32(dtDatosGrabadosDeFactura.Rows[0]["IdFactur"].ToString());
            int _NumCanje = Convert.ToInt32(dtDatosGrabadosDeFactura.Rows[0]["NumCanje"].ToString());

            // Sets the redemption fields again on every voucher. NumCanje comes from the numcaje
            // parameter, and FechaCanjeado is fetched from the server once per voucher.
            foreach (var item in _valesLiberados)
            {
                item.Canjeado = true;
                item.CodSucursal = _CodSuc;
                item.IdFactur = idFactur;
                item.NumCanje = numcaje;
                item.FechaCanjeado = _ConfiguracionManager.FechaServidor();
            }

            // The flag and the text build up across both targets, so a single prompt can report a
            // failure in the national API, in the regional database, or in both.
            bool pErrorReplicacion = false;
            string pDetalleErrorReplicacion = "";

            try
            {
                // The exception is caught here so the regional step still runs. The failure is
                // stored with the voucher list serialized as JSON.
                CanjeValesRequestDto modelo = new CanjeValesRequestDto()
                {
                    ValesLiberados = _valesLiberados
                };
                _ValesWebApiServices.CanjeaValeInsertUpdate(Principal.WTOKEN_API_VALE, modelo, 2, true);
            }
            catch (Exception exAPi)
            {
                pErrorReplicacion = true;
                pDetalleErrorReplicacion += "Error API Nacional: " + exAPi.Message + "\n";
                RegistrarErrorFisico(idFactur, numcaje, "API_NACIONAL", exAPi.Message, _valesLiberados);
            }

            // The regional model carries only the vouchers. The product and discount lists are
            // null and IdRegion is 0.
            ValesLiberadosNuevoDto modeloNuevo = new ValesLiberadosNuevoDto()
            {
                ValeLiberadoDtos = _valesLiberados,
                ValeProductoDtos = null,
                ValesLiberadosDescuentoDtos = null,
                IdRegion = 0
            };

            try
            {
                // The log call comes before the insert. If the log call throws, the insert is
                // skipped and the whole model is stored as the failed payload.
                _ValesVigentesManager.LogValesCanjeadosenRegional(modeloNuevo);
                _ValesVigentesManager.InsertarValesCanjeadoenRegional(modeloNuevo);
            }
            catch (Exception exCentral)
            {
                pErrorReplicacion = true;
                pDetalleErrorReplicacion += "Error Regional (Central): " + exCentral.Message + "\n";
                RegistrarErrorFisico(idFactur, numcaje, "DB_REGIONAL_CENTRAL", exCentral.Message, modeloNuevo);
            }

            if (pErrorReplicacion)
            {
                // Answering No returns before ValesCanjeadosQR is cleared and before anything is
                // printed, so the vouchers stay in that list.
                if (MessageBox.Show("Hubo una falla en la replicación de datos hacia central o nacional.\n\nDetalle técnico:\n" + pDetalleErrorReplicacion + "\nLa venta fue registrada localmente.\n\n¿Desea continuar con la impresión de los vales?", "Error de Replicación", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return;
                }
            }

            // The list is cleared only after replication succeeded or the user chose to go on.
            // From here, printing works from the payment grid rather than from this list.
            Facturacion.ValesCanjeadosQR = null;
            var grdPaqueteVales = CrearDetalleVale(this.grdPagos);
            string _Titulo = _ConfiguracionManager.ObtieneValorConfig("WC_TITULO2");
            _ValesVigentesManager.Impresionvales(grdPaqueteVales, dtDatosCajero.Rows[0]["NombreCompleto"].ToString(), fecha_Actual, false, this.txtNombre.Text, _Titulo);
            PaqueteVales = false;
        }

        /// <summary>
        /// Stores one log entry holding the invoice id, the redemption number, a tag for the target
        /// that failed, the error message and the sent object serialized with Json.NET. Any
        /// exception from serializing or saving is swallowed, so the caller always continues.
        /// </summary>
        private void RegistrarErrorFisico(int idFactur, int numCanje, string tipo, string mensaje, object objetoEnviado)
        {
            try
            {
                LogErrorReplicacionWrapperDto logWrapper = new LogErrorReplicacionWrapperDto
                {
                    LogErrorReplicacionValeDtos = new List<LogErrorReplicacionValeDto>
                    {
                        new LogErrorReplicacionValeDto
                        {
                            IdFactur = idFactur,
                            NumCanje = numCanje,
                            TipoError = tipo,
                            MensajeError = mensaje,
                            JsonEnviado = JsonConvert.SerializeObject(objetoEnviado)
                        }
                    }
                };
                _ValesVigentesManager.RegistrarLogErrorReplicacion(logWrapper);
            }
            catch
            {
                // Silenciado para no bloquear la operación del cajero
            }
        }
        /// <summary>
        /// Builds the print data from row 0 of the saved invoice and the Kraken response.
        /// FechaEmision uses the override when one is given and otherwise parses emissionDate.
        /// TipoEmision is 2 only when emissionType is exactly "OFFLINE"; "ONLINE" or any other text
        /// gives 1.
        /// </summary>
        private DatosComplementoImpresionDto CrearDatosComplementoImpresion(DataTable dtDatosGrabadosDeFactura, FacturaKrakenResponseDto facturaKrakenResponseDto, string ciudad, DateTime? fechaEmisionOverride = null)
        {
            DatosComplementoImpresionDto pDatosComplementoImpresionDto = new DatosComplementoImpresionDto
            {
                Anulado = true,
                Cambio = Convert.ToDecimal(dtDatosGrabadosDeFactura.Rows[0]["Cambio"]),
                CiudadSucursal = ciudad,
                Comanda = NumComanda,
                Copia = false,
                CuentasPorCobrar = Convert.ToDecimal(dtDatosGrabadosDeFactura.Rows[0]["CuentasXCobrar"]),
                Cuf = facturaKrakenResponseDto.cuf,
                DescuentoAdicional = decimal.Zero,
                DireccionSucursal = _SucursalDto.Direccion,
                FechaEmision = fechaEmisionOverride != null ? fechaEmisionOverride.GetValueOrDefault() : Convert.ToDateTime(facturaKrakenResponseDto.emissionDate),
                Glosamultiple = false,
                ImprimeHora = true,
                Leyenda = facturaKrakenResponseDto.legend,
                NitEmpresa = _Nit,
                NombreEmpresa = Principal.WC_TITULO1,
                PuntoVenta = _PuntoVentaDescripcion,
                ReimprimirFactura = false,
                Tarjeta = Convert.ToDecimal(dtDatosGrabadosDeFactura.Rows[0]["Tarjeta"]),
                TelefonoSucursal = _SucursalDto.Telefono,
                TipoEmision = facturaKrakenResponseDto.emissionType == "OFFLINE" ? 2 : 1,
                UrlParaQr = facturaKrakenResponseDto.qrcodeString,
                Vales = Convert.ToDecimal(dtDatosGrabadosDeFactura.Rows[0]["Vales"]),
                Anotado = Convert.ToDecimal(dtDatosGrabadosDeFactura.Rows[0]["Anotado"]),
                Cobrado = Convert.ToDecimal(dtDatosGrabadosDeFactura.Rows[0]["Monto"]),
                Descuento = Convert.ToDecimal(dtDatosGrabadosDeFactura.Rows[0]["Descuento"]),
                Efectivo = Convert.ToDecimal(dtDatosGrabadosDeFactura.Rows[0]["Efectivo"]),
                UrlCodigoQr = Principal.WC_URL_QR,
                Estado = dtDatosGrabadosDeFactura.Rows[0]["Estado"].ToString(),
                ImpLeyendaPromo = _WIMP_MSG_PROMO,
                Complemento = this.txtComplemento.Text,
                PagoQrBcp = _ConfirmaPagoQR,
                NombreSucursal = _SucursalDto.NombreSucursal
            };
            return pDatosComplementoImpresionDto;
        }

        /// <summary>
        /// Saves the franchise sale and, if the save succeeds, records the Kraken control row,
        /// updates the on-screen numbers and prints. numcaje and dtDatosGrabadosDeFactura are
        /// written back through ref so the caller gets the values assigned by the save.
        /// </summary>
        private void GrabarYProcesarFacturaFranquicia(FacturTempDto facturDto, FacturaKrakenResponseDto facturaKrakenResponseDto, List<AsignacionAtencionMesa> facturacionAtencionMesasList, string num_autoriz, double descuento, double VALES, bool VALE, ref int numcaje, ref DataTable dtDatosGrabadosDeFactura)
        {
            // When _GrabacionJson is false, nothing is saved here, and the table passed in by the
            // caller decides whether the success path below runs.
            if (_GrabacionJson)
            {
                if (Principal.ActivaSfe)
                {
                    facturDto.Factura = facturaKrakenResponseDto.invoiceNumber;
                }
                else
                {
                    // When SFE is off, the Kraken response is dropped, so the new header gets
                    // invoice number 0.
                    facturaKrakenResponseDto = null;
                }
                // Builds a new header instead of reusing facturDto. The voucher amount goes into
                // Anotado, Cobrado and CuentasXCobrar, while cash, card, discount, change and
                // Vales are set to zero. The client code is fixed to "0001", the selling user is
                // Principal.WCCLI_FRQ_VALE, and NIT and name come from _ClienteDto.
                var pFacturTempDto = new FacturTempDto
                {
                    Anotado = facturDto.Vales,
                    Cambio = decimal.Zero,
                    Cobrado = facturDto.Vales,
                    CobradoUsd = facturDto.CobradoUsd,
                    CodCliente = "0001",
                    CodControl = facturDto.CodControl,
                    CodDelivery = "",
                    CodDescuento = null,
                    CodPuntoDeVenta = facturDto.CodPuntoDeVenta,
                    CodReferencia = "",
                    CodSucursal = facturDto.CodSucursal,
                    CodUsuario = facturDto.CodUsuario,
                    CodUsuarioVenta = Principal.WCCLI_FRQ_VALE,
                    CodVale = "",
                    Comanda = facturDto.Comanda,
                    CuentasXCobrar = facturDto.Vales,
                    Descuento = decimal.Zero,
                    Efectivo = decimal.Zero,
                    Estado = "",
                    Factura = facturaKrakenResponseDto is null ? 0 : facturaKrakenResponseDto.invoiceNumber,
                    Fecha = facturDto.Fecha,
                    FechaHoraJornalizacion = facturDto.FechaHoraJornalizacion,
                    FechaHoraRegistro = facturDto.FechaHoraRegistro,
                    IdFactur = facturDto.IdFactur,
                    Jornalizacion = facturDto.Jornalizacion,
                    Jornalizado = facturDto.Jornalizado,
                    Moneda = facturDto.Moneda,
                    NDireccion = facturDto.NDireccion,
                    Nit = _ClienteDto.Nit,
                    Nombre = _ClienteDto.RazonSocial,
                    NroHabilitacionCajero = facturDto.NroHabilitacionCajero,
                    NumAutorizacion = num_autoriz,
                    NumCanje = 0,
                    Tarjeta = decimal.Zero,
                    TipoConsumo = facturDto.TipoConsumo,
                    Vale = false,
                    Vales = decimal.Zero

                };
                FacturTempDto _FacturDto = pFacturTempDto;
                // Null inputs are replaced with empty ones so VentaDto never gets a null list or
                // response. With SFE off, this empty response is also what gets passed to printing
                // later.
                if (facturacionAtencionMesasList is null)
                {
                    facturacionAtencionMesasList = new List<AsignacionAtencionMesa>();
                }
                if (facturaKrakenResponseDto is null)
                {
                    facturaKrakenResponseDto = new FacturaKrakenResponseDto();
                }
                VentaDto ventaModelo = new VentaDto
                {
                    AsignacionAtencionMesaDtos = facturacionAtencionMesasList,
                    EstadisticaPresasSaboresDtos = new List<EstadisticaPresasSaboresDto>(),
                    FacturaKrakenResponseDto = facturaKrakenResponseDto,
                    FacturDetalleTempDtos = _FacturDetalleFranquicia,
                    FacturTempDto = _FacturDto,
                    MaterialUsoProduccionTemporalDtos = new List<MaterialUsoProduccionTemporalDto>(),
                    VentaEmpresaDeliveryDto = _VentaEmpresaDeliveryDto,
                    VentaFormaPagoOnlineDto = _VentaFormaPagoOnlineDto
                };
                _mensajeSectorError = "GrabaVentaJson: ";
                // The sale is saved with the delivery origin type and the delivery order and
                // comanda numbers.
                dtDatosGrabadosDeFactura = _FacturacionManager.GrabaVentaJson(ventaModelo, Facturacion.NumeroPedidoDelivery, Convert.ToInt32(Facturacion.NumComandaDelivery), (int)TipoOrigenVentaEnum.DELIVERY, Principal.ActivaSfe);
                // Row 0 is read straight away in this branch, so the returned table must have a
                // row even before the check below.
                int pIdFactur = Convert.ToInt32(dtDatosGrabadosDeFactura.Rows[0]["IdFactur"].ToString());
                int _Factura = Convert.ToInt32(dtDatosGrabadosDeFactura.Rows[0]["Factura"].ToString());
                _mensajeSectorError = "ActualizaPagosQRporId: ";
                ActualizaPagosQRporId(pIdFactur, _Factura);
            }

            // The save counts as successful only when the table has at least one row and IdFactur
            // is positive.
            if (dtDatosGrabadosDeFactura.Rows.Count > 0 && Convert.ToInt32(dtDatosGrabadosDeFactura.Rows[0]["IdFactur"]) > 0)
            {
                _mensajeSectorError = "Sfe_ControlFacturasKrakenInsertUpdate: ";
                _FacturacionManager.Sfe_ControlFacturasKrakenInsertUpdate(_Sfe_ControlFacturasKrakenDto, 2, 0);
                // The label shows the next invoice number; for example, a saved Factura of 1520
                // displays "1521".
                lblNumeroFactura.Text = (int.Parse(dtDatosGrabadosDeFactura.Rows[0]["Factura"].ToString()) + 1).ToString();
                // Runs only when the company product table has rows and the central server check
                // passes. Unlike ProcesarCanjeVales, it updates only the row 0 product.
                if (DtEmpresaProductoFactura.Rows.Count > 0 && VerificaServidorCentral())
                {
                    _mensajeSectorError = "UpdateSaldoEmpresaProducto: ";
                    _FacturacionManager.UpdateSaldoEmpresaProducto(IdProductoQR, dtDatosGrabadosDeFactura.Rows[0]["CodProducto"].ToString(), Convert.ToDecimal(dtDatosGrabadosDeFactura.Rows[0]["Cantidad"]));
                }
                numcaje = int.Parse(dtDatosGrabadosDeFactura.Rows[0]["NumCanje"].ToString());
                _FacturaPantalla = int.Parse(dtDatosGrabadosDeFactura.Rows[0]["Factura"].ToString());
                NumComanda = int.Parse(dtDatosGrabadosDeFactura.Rows[0]["Comanda"].ToString());
                // Because & binds tighter than ||, this reads as (Anotado >= VALES and VALE) or
                // not VALE. For example, with VALE true, VALES 50 and Anotado 40 nothing is
                // printed, while with VALE false it always prints.
                if (Convert.ToDouble(dtDatosGrabadosDeFactura.Rows[0]["Anotado"]) >= VALES & VALE == true || VALE == false)
                {
                    ImprimirPostGrabacionFranquicia(dtDatosGrabadosDeFactura, facturaKrakenResponseDto, num_autoriz, descuento);
                }
                VentaConcluida = true;
            }
            else
            {
                // On failure, both company product tables are cleared: this form's table and the
                // one on Facturacion.frmFacturacion.
                MessageBox.Show("No se pudo grabar la factura de Franquizia en los servidores de la empresa, por favor revise");
                VentaConcluida = false;
                DtEmpresaProductoFactura.Rows.Clear();
                Facturacion.frmFacturacion.DtEmpresaProductoFactura.Rows.Clear();
            }
        }

        /// <summary>
        /// Prints the saved invoice: the SFE layout when Principal.ActivaSfe is set, otherwise the
        /// older dosage-based layout. It then builds the digital copy and, when there is a
        /// receivable amount, prints a receivable voucher.
        /// </summary>
        private void ImprimirPostGrabacionFranquicia(DataTable dtDatosGrabadosDeFactura, FacturaKrakenResponseDto facturaKrakenResponseDto, string num_autoriz, double descuento)
        {
            string _WC_DIR_EMPRESA = _ConfiguracionManager.ObtieneValorConfig("WC_DIR_EMPRESA"); ;
            string _WC_TEL_EMPRESA = _ConfiguracionManager.ObtieneValorConfig("WC_TEL_EMPRESA"); ;
            DataTable ?dta = new DataTable();
            DataTable pDtGlosaMultiple = new DataTable();
            string _WC_CIUDAD_CEN = _ConfiguracionManager.ObtieneValorConfig("WC_CIUDAD_CEN"); ;
            string _NombreCompleto = dtDatosCajero.Rows[0]["NombreCompleto"].ToString();

            CambioCajeroDescuento();

            // The contingency branch differs in three ways. It takes the invoice number from
            // NumerodeFacturaContingencia, forces the emission date to
            // FechaEmisionFacturaContingencia, and its non-SFE path leaves the step label
            // unchanged.
            if (EsFacturaContingencia is false)
            {
                if (Principal.ActivaSfe)
                {
                    DatosComplementoImpresionDto pDatosComplementoImpresionDto = CrearDatosComplementoImpresion(dtDatosGrabadosDeFactura, facturaKrakenResponseDto, _WC_CIUDAD);

                    // The request object is updated in place with the saved invoice number before
                    // printing.
                    _FacturaRequestKrakenFranquiciaDto.invoiceNumber = Convert.ToInt32(dtDatosGrabadosDeFactura.Rows[0]["Factura"]);
                    _mensajeSectorError = "ImprimirFacturaSfe: ";
                    // The short format prints the trimmed version and then builds the digital copy
                    // table in a separate call. The full format uses the table returned by the
                    // print call itself.
                    if (chkFacturaCorta.Checked)
                    {
                        _FacturacionManager.ImprimirFacturaSfeRecortado(_FacturaRequestKrakenFranquiciaDto, pDatosComplementoImpresionDto, _ConfigImpresionFacturaDtos, _WIMP_TEXTPIEFAC);
                        dta = _FacturacionManager.GeneraCopiaDigital(_FacturaRequestKrakenFranquiciaDto, pDatosComplementoImpresionDto, _ConfigImpresionFacturaDtos, _WIMP_TEXTPIEFAC);
                    }
                    else
                    {
                        dta = _FacturacionManager.ImprimirFacturaSfe(_FacturaRequestKrakenFranquiciaDto, pDatosComplementoImpresionDto, _ConfigImpresionFacturaDtos, _WIMP_TEXTPIEFAC);
                    }
                    // _ConfirmaPagoQR has already been copied into PagoQrBcp at this point, so
                    // resetting it limits the QR payment mark to this one print.
                    _ConfirmaPagoQR = false;
                }
                else
                {
                    // The legend is taken from row 0 of DtDosificacion, so that table needs a row
                    // when SFE is off.
                    string pLeyendaSectorFin = DtDosificacion.Rows[0]["Leyenda"].ToString();
                    _mensajeSectorError = "ImprimirFacturaSfe: ";
                    dta = _FacturacionManager.ImprimirFactura(dtDatosGrabadosDeFactura, _SucursalDto, _WC_CIUDAD, _WC_CIUDAD_CEN, _Nit, _ActvidadEconomica, _NombreCompleto, _PuntoVentaDescripcion, pLeyendaSectorFin, Principal.WC_TITULO1, false);
                }
                _mensajeSectorError = "generaCopiaDigital: ";
                // The digital copy is built from whichever table the chosen print path returned.
                generaCopiaDigital(dtDatosGrabadosDeFactura, num_autoriz, dta, Principal.ActivaSfe);
            }
            else
            {

                if (Principal.ActivaSfe)
                {
                    DatosComplementoImpresionDto pDatosComplementoImpresionDto = CrearDatosComplementoImpresion(dtDatosGrabadosDeFactura, facturaKrakenResponseDto, _WC_CIUDAD, fechaEmisionOverride: FechaEmisionFacturaContingencia);

                    _FacturaRequestKrakenFranquiciaDto.invoiceNumber = NumerodeFacturaContingencia;
                    _mensajeSectorError = "ImprimirFacturaSfe: ";
                    if (chkFacturaCorta.Checked)
                    {
                        _FacturacionManager.ImprimirFacturaSfeRecortado(_FacturaRequestKrakenFranquiciaDto, pDatosComplementoImpresionDto, _ConfigImpresionFacturaDtos, _WIMP_TEXTPIEFAC);
                        dta = _FacturacionManager.GeneraCopiaDigital(_FacturaRequestKrakenFranquiciaDto, pDatosComplementoImpresionDto, _ConfigImpresionFacturaDtos, _WIMP_TEXTPIEFAC);
                    }
                    else
                    {
                        dta = _FacturacionManager.ImprimirFacturaSfe(_FacturaRequestKrakenFranquiciaDto, pDatosComplementoImpresionDto, _ConfigImpresionFacturaDtos, _WIMP_TEXTPIEFAC);
                    }
                    _ConfirmaPagoQR = false;
                }
                else
                {
                    string pLeyendaSectorFin = DtDosificacion.Rows[0]["Leyenda"].ToString();
                    dta = _FacturacionManager.ImprimirFactura(dtDatosGrabadosDeFactura, _SucursalDto, _WC_CIUDAD, _WC_CIUDAD_CEN, _Nit, _ActvidadEconomica, _NombreCompleto, _PuntoVentaDescripcion, pLeyendaSectorFin, Principal.WC_TITULO1, false);
                }
                _mensajeSectorError = "generaCopiaDigital: ";
                generaCopiaDigital(dtDatosGrabadosDeFactura, num_autoriz, dta, Principal.ActivaSfe);
            }

            var _FechaHoraRegistro = Convert.ToDateTime(dtDatosGrabadosDeFactura.Rows[0]["FechaHoraRegistro"].ToString());
            string _NombreSucursal = _SucursalDto.NombreSucursal;

            // In the JSON save path, CuentasXCobrar equals facturDto.Vales, so a voucher sale with
            // any positive voucher amount also prints this receivable voucher.
            if (Convert.ToDecimal(dtDatosGrabadosDeFactura.Rows[0]["CuentasXCobrar"]) > decimal.Zero)
            {
                _mensajeSectorError = "ImpresionCuentasPorCobrar: ";
                _FacturacionManager.ImpresionCuentasPorCobrar(dtDatosGrabadosDeFactura, _ClienteDto.RazonSocial, this.NumComanda, _PuntoVentaDescripcion, _NombreCompleto, _FechaHoraRegistro, _FacturaPantalla, _ClienteDto.RazonSocial, _NombreSucursal, descuento);
            }
        }

        /// <summary>
        /// Does something only when _FormaPagoId is 1. In that case it links the QR payment _IdQR
        /// to the saved invoice id and number in the central database, using the QR_CON_FORMA_PAGO
        /// type.
        /// </summary>
        private void ActualizaPagosQRporId(int pIdFactur, int pFactura)
        {
            if (_FormaPagoId == 1)
            {
                QrResponseDto _DatosQr = new()
                {
                    Id = _IdQR,
                    CodSucursal = _CodSuc,
                    Cajero = Principal.idUsuarioPrincipal,
                    IdFactur = pIdFactur,
                    Factura = pFactura
                };
                _PagosQRManager.InsertarDatosResponseQrCentral(_DatosQr, (int)TipoQrEnum.QR_CON_FORMA_PAGO);
            }
        }

        /// <summary>
        /// A true argument inserts a new log row with no response and no reception time. A false
        /// argument updates that row with _KrakenResultadoDto and the current server time. Both
        /// timestamps are sent as text in yyyy-MM-ddTHH:mm:ss.fff form.
        /// </summary>
        private void LogsKraken(bool pInsertar)
        {
            _mensajeSectorError = "Logs Kraken";
            string pJsonRequet = JsonConvert.SerializeObject(_FacturaRequestKrakenDto);
            LogKrakenDto _logParaGuardar = new LogKrakenDto
            {
                CodSucursal = _Sfe_ControlFacturasKrakenDto.CodSucursal,
                FechaHoraRecepcion = pInsertar is true ? null : _ConfiguracionManager.FechaServidor().ToString("yyyy-MM-ddTHH:mm:ss.fff"),
                FechaHoraRegistro = _Sfe_ControlFacturasKrakenDto.FechaHoraRegistro.ToString("yyyy-MM-ddTHH:mm:ss.fff"),
                FacturaId = _Sfe_ControlFacturasKrakenDto.FacturaId,
                Recepcionado = (string.IsNullOrEmpty(_KrakenResultadoDto) ? 0 : 1) is 1,
                Response = pInsertar is true ? null : _KrakenResultadoDto,
                Request = pJsonRequet,
                Url = Principal.WC_URLAPIKRAKEN + "/msinvoice/api/integrations/create-invoice/buy-and-sell"
            };
            ResultadoDto Resultado = new ResultadoDto();
            if (pInsertar)
            {
                _FacturacionManager.InsertaLogKraken(_logParaGuardar);
            }
            else
            {
                _FacturacionManager.ActualizaLogKraken(_logParaGuardar);
            }
        }
        /// <summary>
        /// Same as LogsKraken but logs the franchise request and response.
        /// </summary>
        private void LogsKrakenFranquicia(bool pInsertar)
        {
            // Uses the franchise request and result fields, but takes branch, invoice id and
            // registration time from the same _Sfe_ControlFacturasKrakenDto as LogsKraken.
            _mensajeSectorError = "Logs Kraken";
            string pJsonRequet = JsonConvert.SerializeObject(_FacturaRequestKrakenFranquiciaDto);
            LogKrakenDto _logParaGuardar = new LogKrakenDto
            {
                CodSucursal = _Sfe_ControlFacturasKrakenDto.CodSucursal,
                FechaHoraRecepcion = pInsertar is true ? null : _ConfiguracionManager.FechaServidor().ToString("yyyy-MM-ddTHH:mm:ss.fff"),
                FechaHoraRegistro = _Sfe_ControlFacturasKrakenDto.FechaHoraRegistro.ToString("yyyy-MM-ddTHH:mm:ss.fff"),
                FacturaId = _Sfe_ControlFacturasKrakenDto.FacturaId,
                Recepcionado = (string.IsNullOrEmpty(_krakenResultadoFranquiciaDto) ? 0 : 1) is 1,
                Response = pInsertar is true ? null : _krakenResultadoFranquiciaDto,
                Request = pJsonRequet,
                Url = Principal.WC_URLAPIKRAKEN + "/msinvoice/api/integrations/create-invoice/buy-and-sell"
            };
            ResultadoDto Resultado = new ResultadoDto();
            if (pInsertar)
            {
                _FacturacionManager.InsertaLogKraken(_logParaGuardar);
            }
            else
            {
                _FacturacionManager.ActualizaLogKraken(_logParaGuardar);
            }
        }
        /// <summary>
        /// When the static EsFacturaContingencia flag is set, the contingency request is sent to
        /// Principal.WEBAPI_FAC_CONT; otherwise the normal request goes to the main Kraken URL.
        /// Either result overwrites _KrakenResultadoDto, which LogsKraken reads.
        /// </summary>
        private void EnviaFacturaKraken()
        {
            if (Facturar.EsFacturaContingencia)
            {
                this._KrakenResultadoDto = this._FacturarKrakenServices.EnvioFacturaContingenciaKraken(Principal.WEBAPI_FAC_CONT, Principal.TokenKraken, _FacturaContingenciaRequestKrakenDto);
            }
            else
            {
                this._KrakenResultadoDto = this._FacturarKrakenServices.EnvioFacturaKraken(Principal.WC_URLAPIKRAKEN, Principal.TokenKraken, _FacturaRequestKrakenDto);
            }
        }
        /// <summary>
        /// The franchise request always goes to the main Kraken URL with no contingency path. Its
        /// result is kept apart in _krakenResultadoFranquiciaDto for LogsKrakenFranquicia.
        /// </summary>
        private void EnviaFacturaKrakenFranquicia()
        {
            _krakenResultadoFranquiciaDto = _FacturarKrakenServices.EnvioFacturaKraken(Principal.WC_URLAPIKRAKEN, Principal.TokenKraken, _FacturaRequestKrakenFranquiciaDto);
        }

        /// <summary>
        /// METODO PARA DETALLAR PRODUCTOS PRODUCIDOS PARA UNA SOLA EMPRESA
        /// </summary>
        /// <param name="nit">NRO. NIT DE EMPRESA</param>
        private void llenarDatosProductosporEmpresa(string nit, double tarjeta, double cxcobrar, double vales)
        {
            // cantidad is the next data row to fill in dgwDatos, starting at 1, just below the
            // header row.
            int cantidad = 1;
            // For a table sale, the given NIT is written into column 13 of every row, so every row
            // passes the filter below.
            if (NroMesa != 0)
            {
                for (int i = 1; i < Grilla.Rows; i++)
                {
                    Grilla.Cell(i, 13).Text = nit;

                }
            }
            for (int i = 1; i < Grilla.Rows; i++)
            {
                if (Grilla.Cell(i, 13).Text == nit)
                {
                    // dgwDatos grows by one row for each matching row. Columns 1 to 13 and 15 are
                    // copied, but column 14 is not.
                    dgwDatos.Rows = dgwDatos.Rows + 1;
                    dgwDatos.Cell(cantidad, 1).Text = Grilla.Cell(i, 1).Text;
                    dgwDatos.Cell(cantidad, 2).Text = Grilla.Cell(i, 2).Text;
                    dgwDatos.Cell(cantidad, 3).Text = Grilla.Cell(i, 3).Text;
                    dgwDatos.Cell(cantidad, 4).Text = Grilla.Cell(i, 4).Text;
                    dgwDatos.Cell(cantidad, 5).Text = Grilla.Cell(i, 5).Text;
                    dgwDatos.Cell(cantidad, 6).Text = Grilla.Cell(i, 6).Text;
                    dgwDatos.Cell(cantidad, 7).Text = Grilla.Cell(i, 7).Text;
                    dgwDatos.Cell(cantidad, 8).Text = Grilla.Cell(i, 8).Text;
                    dgwDatos.Cell(cantidad, 9).Text = Grilla.Cell(i, 9).Text;
                    dgwDatos.Cell(cantidad, 10).Text = Grilla.Cell(i, 10).Text;
                    dgwDatos.Cell(cantidad, 11).Text = Grilla.Cell(i, 11).Text;
                    dgwDatos.Cell(cantidad, 12).Text = Grilla.Cell(i, 12).Text;
                    dgwDatos.Cell(cantidad, 13).Text = Grilla.Cell(i, 13).Text;
                    dgwDatos.Cell(cantidad, 15).Text = Grilla.Cell(i, 15).Text;
                    // Example with column 5 at 20 and a 10 percent rate: pdescuento = 2, so
                    // Anotado grows by 20 and Cobrado by 18. The totals are added to and never
                    // reset here, so amounts from earlier calls carry over.
                    var fDescuento = Grilla.Cell(i, 5).SingleValue;
                    double pdescuento = Math.Round((fDescuento * UtilFunciones.StringToTipoDouble(txtPorcentaje.Text)) / 100, 5);
                    _DescuentoEmpresa = _DescuentoEmpresa + pdescuento;
                    _AnotadoEmpresa = _AnotadoEmpresa + fDescuento;
                    _CobradoEmpresas = _CobradoEmpresas + fDescuento - pdescuento;
                    // Only one payment kind takes the net amount of each row, checked in this
                    // order: receivable, then card, then vouchers.
                    if (cxcobrar > 0)
                    {
                        _CxCobrarEmpresa = _CxCobrarEmpresa + (fDescuento - pdescuento);
                    }
                    else if (tarjeta > 0)
                    {
                        _TarjetaEmpresa = _TarjetaEmpresa + fDescuento - pdescuento;
                        // When the percentage is 0 or less, the running card total is replaced by
                        // the tarjeta argument.
                        _TarjetaEmpresa = UtilFunciones.StringToTipoDouble(txtPorcentaje.Text) > 0 ? _TarjetaEmpresa : tarjeta;
                    }
                    else if (vales > 0)
                    {
                        // Vouchers build up the gross amount, without taking off the discount.
                        _ValesEmpresas = _ValesEmpresas + (fDescuento);
                    }
                    cantidad = cantidad + 1;
                }
            }
            double grillatotal = UtilFunciones.StringToTipoDouble(txtTotal_Neto.Text);
            // Whenever the card total differs from the net total, both branches compute
            // _TarjetaEmpresa - (_TarjetaEmpresa - grillatotal), which gives the net total. For
            // example, 95 against a net total of 100 gives a difference of -5, and 95 - (-5) =
            // 100.
            double difDetotales = _TarjetaEmpresa - grillatotal;
            _TarjetaEmpresa = difDetotales != 0 && _TarjetaEmpresa > grillatotal ? (_TarjetaEmpresa - difDetotales) : difDetotales != 0 && _TarjetaEmpresa < grillatotal ? (_TarjetaEmpresa - difDetotales) : _TarjetaEmpresa;
        }

        /// <summary>
        /// METODO PARA DETALLAR LOS PRODUCTOS DE EMPREESAS EN UNA SOLA VENTA
        /// </summary>
        /// <returns>DEVUELVE UN INT</returns>
        private int facturaNumerodeEmpresas()
        {
            // Returns 1 when every row has the same company in column 13 as row 1. It stops at the
            // first row that differs and returns 2, so the result is never above 2. With only one
            // data row, the loop does not run and 1 is returned.
            int cantidad = 1;
            string validaempresa = Grilla.Cell(1, 13).Text;
            for (int i = 2; i < Grilla.Rows; i++)
            {
                if (validaempresa != Grilla.Cell(i, 13).Text)
                {
                    validaempresa = Grilla.Cell(i, 13).Text;
                    cantidad = cantidad + 1;
                    break;
                }
            }
            return cantidad;
        }
    }
}
