/*
 * Prepares the data for one sale before it is saved and sent to the invoicing service. It reads
 * the product rows of a FlexCell grid and turns them into per-product detail rows, an invoice
 * header, a service request, a control record and the materials each product consumes.
 * llenaFacturDetalle returns local detail rows and also refills the shared
 * FacturaDetalleKrakenDtos list, which ObtenerRquestKraken later uses as the request details.
 * llenarFactur sets MontoGiftcard and TipoMetodoPago, which ObtenerRquestKraken reads afterwards.
 * EsFacturaContingencia decides which request type is built and whether the contingency fields
 * (invoice number, CAFC, CUFD, event, emission date) are sent.
 */
using Soltenix.Comun.Utils;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Ventas;
using FlexCell;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Soltenix.App.Formularios
{
    public partial class Facturar : Form
    {
        #region metodos privados
        /// <summary>
        /// Reads grid rows 1 to Rows-1, so row 0 is never read. Column 1 is the product code,
        /// column 2 the quantity, column 4 the value multiplied by quantity to get the row
        /// subtotal, column 5 the base for a percentage discount, and column 10 the concept text.
        /// It returns rows grouped by product and leaves the grouped service lines in
        /// FacturaDetalleKrakenDtos.
        /// </summary>
        private List<FacturDetalleTempDto> llenaFacturDetalle(FlexCell.Grid grilla)
        {
            // Emptied first so that calling this again for the same sale replaces the service
            // lines instead of adding to them.
            FacturaDetalleKrakenDtos.Clear();

            List<FacturaDetalleKrakenDto> _DetalleKrakenDtoTemp = new List<FacturaDetalleKrakenDto>();

            var group_detalle = new List<FacturDetalleTempDto>();

            decimal aux_descuento = 0;
            decimal total_descuento = 0;
            #region verificar descuento 
            // The header discount is the gross total minus the net total. Each row discount below
            // is rounded to 2 decimals, so their sum can differ from this figure by a few cents.
            total_descuento = (Convert.ToDecimal(txtTotal.Text) - (Convert.ToDecimal(txtTotal_Neto.Text)));
            #endregion
            for (int fila = 1; fila <= grilla.Rows - 1; fila++)
            {
                decimal descuentos = 0;
                decimal subtotal = (decimal)grilla.Cell(fila, 2).SingleValue * (decimal)grilla.Cell(fila, 4).SingleValue;
                // The label text chooses the mode. With a percentage, txtPorcentaje is applied to
                // column 5. Otherwise txtPorcentaje holds an amount, and each row gets a share of
                // it in proportion to its subtotal.
                if (lblPorcentaje.Text == "Porcentaje (%)")
                {
                    // Example: column 5 is 50 and txtPorcentaje is 10, so 50 * 10 / 100 = 5.00.
                    // The math is done in double and then converted to decimal.
                    descuentos = decimal.Round((decimal)(((double)grilla.Cell(fila, 5).SingleValue * Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(txtPorcentaje.Text)) / 100), 2);
                }
                else
                {
                    // Example: subtotal 30, total 120, amount 10, so 30 / 120 * 10 = 2.50. A total
                    // of 0 makes this decimal division throw.
                    descuentos = decimal.Round(subtotal / Convert.ToDecimal(txtTotal.Text) * Convert.ToDecimal(txtPorcentaje.Text), 2);
                }

                string codigo_producto = grilla.Cell(fila, 1).Text.Trim();
                decimal cantidad = decimal.Round((decimal)grilla.Cell(fila, 2).SingleValue, 2);

                #region carga datos en dto temp
                FacturDetalleTempDto temp = new FacturDetalleTempDto
                {
                    CodProducto = codigo_producto,
                    Cantidad = cantidad,
                    Anotado = subtotal,
                    Descuento = descuentos,
                    Cobrado = subtotal - descuentos,
                    CodSucursal = _CodSuc,
                    IdFactur = 0,
                };


                // sumara todos los descuentos
                aux_descuento = aux_descuento + descuentos;
                // preguntara si el valor auxiliar al dar vuelta todo la lista de descuento del productos es diferente al total de descuento de todos los productos
                if (total_descuento != aux_descuento)
                {

                    // y ultimo registro
                    if (fila == grilla.Rows - 1)
                    {
                        // Only the last row takes the rounding remainder. Example: a total
                        // discount of 10.00 split into rows of 3.33, 3.33 and 3.33 sums to 9.99,
                        // so the last row gets 0.01 more. Its discount becomes 3.34 and its
                        // charged amount is recomputed.
                        aux_descuento = total_descuento - aux_descuento;
                        temp.Descuento = temp.Descuento + aux_descuento;
                        temp.Cobrado = temp.Anotado - temp.Descuento;
                    }
                }


                // Every row is kept here, including rows with a zero subtotal. The service list
                // below only gets rows with a positive subtotal.
                group_detalle.Add(temp);
                #endregion
                if (subtotal > 0)
                {
                    // A positive subtotal means the quantity is nonzero, so the unit price
                    // division is defined. The sequence is the grid row number, and the amounts
                    // include any remainder added above.
                    FacturaDetalleKrakenDto _detalle = new FacturaDetalleKrakenDto
                    {
                        concept = grilla.Cell(fila, 10).Text.ToString(),
                        discountAmount = temp.Descuento,
                        imeiNumber = null,
                        productCode = codigo_producto,
                        quantity = cantidad,
                        sequence = fila,
                        seriesNumber = null,
                        subtotal = temp.Cobrado,
                        unitPrice = decimal.Round(temp.Anotado / temp.Cantidad, 2),
                    };
                    _DetalleKrakenDtoTemp.Add(_detalle);
                }
            }
            // Rows of the same product are merged into one, with amounts, discounts and quantities
            // summed. IdFactur is always 0 here, so the key is really branch and product.
            List<FacturDetalleTempDto> _resul_detalle = Soltenix.Comun.Utils.UtilFunciones.TransformarIQueryableADto<FacturDetalleTempDto>(group_detalle.GroupBy(f => new { f.CodSucursal, f.IdFactur, f.CodProducto })
                                            .Select(g => new
                                            {
                                                CodSucursal = g.Key.CodSucursal,
                                                IdFactur = g.Key.IdFactur,
                                                CodProducto = g.Key.CodProducto,
                                                Anotado = g.Sum(x => x.Anotado),
                                                Cobrado = g.Sum(x => x.Cobrado),
                                                Descuento = g.Sum(x => x.Descuento),
                                                Cantidad = g.Sum(x => x.Cantidad),

                                            })
                                            .AsQueryable()).ToList();


            // IMEI and serial are always null here, so lines merge by concept and product code.
            // Sums are taken for discount, quantity and subtotal. The highest row number becomes
            // the sequence and the lowest unit price is kept. Example: a product at rows 1 and 3
            // with quantities 1 and 2 becomes one line with quantity 3 and sequence 3.
            List<FacturaDetalleKrakenDto> _resul_detalleKraken = Soltenix.Comun.Utils.UtilFunciones.TransformarIQueryableADto<FacturaDetalleKrakenDto>(_DetalleKrakenDtoTemp.GroupBy(f => new { f.concept, f.productCode, f.imeiNumber, f.seriesNumber })
                                           .Select(g => new
                                           {
                                               concept = g.Key.concept,
                                               discountAmount = g.Sum(x => x.discountAmount),
                                               productCode = g.Key.productCode,
                                               quantity = g.Sum(x => x.quantity),
                                               sequence = g.Max(x => x.sequence),
                                               subtotal = g.Sum(x => x.subtotal),
                                               unitPrice = g.Min(x => x.unitPrice),
                                               imeiNumber = g.Key.imeiNumber,
                                               seriesNumber = g.Key.seriesNumber,
                                           })
                                           .AsQueryable()).ToList();

            // These grouped lines are what ObtenerRquestKraken uses as its details.
            FacturaDetalleKrakenDtos.AddRange(_resul_detalleKraken);

            return _resul_detalle;
        }

        /// <summary>
        /// Builds the invoice header from the form fields and from form state. It also sets
        /// MontoGiftcard and, when a QR voucher applies, TipoMetodoPago. Those two fields must be
        /// set before ObtenerRquestKraken runs.
        /// </summary>
        private FacturTempDto llenarFactur(double DESCUENTO, string COD_DESCUENTO, double EFECTIVO, string num_autorizacion)
        {
            // The server date is used for both timestamps, and also for the invoice date outside
            // contingency mode.
            DateTime hoy = _ConfiguracionManager.FechaServidor();

            decimal MONTOG = 0;
            // With a QR voucher, the charged amount is the total minus the discount minus the
            // voucher value. This can go negative when the voucher exceeds what is owed.
            if (VALE && Facturacion.ValorValeQR > 0)
            {
                MONTOG = (decimal)Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(txtTotal.Text) - (decimal)DESCUENTO - (decimal)Facturacion.ValorValeQR;
            }
            else
            {
                MONTOG = (decimal)Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(txtTotal.Text) - (decimal)DESCUENTO;
            }
                          
            decimal MONTO_ANOTADO = (decimal)Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(txtTotal.Text);


            // Example: total 100, discount 0, voucher 120, so MONTOG is -20. The noted amount
            // rises to 120, and MONTOG becomes 120 + (-20) = 100, which is also the gift-card
            // amount.
            if (MONTOG < 0)
            {
                MONTO_ANOTADO = MONTO_ANOTADO + (-1 * MONTOG);
                MONTOG = (decimal)Facturacion.ValorValeQR + MONTOG;

                MontoGiftcard = MONTOG;
            }
            else
            {
                // When nothing is negative, the gift-card amount is the full voucher value, or 0
                // without a QR voucher.
                MontoGiftcard = VALE && Facturacion.ValorValeQR > 0 ? (decimal)Facturacion.ValorValeQR : 0;
            }

            // Only set when a QR voucher applies; otherwise TipoMetodoPago keeps whatever value it
            // already had. It is 27 when the voucher value equals the adjusted charged amount, and
            // 28 otherwise. In the example above, 120 differs from 100, so 28 is used.
            if (VALE && Facturacion.ValorValeQR > 0)
            {
                if (Facturacion.ValorValeQR == (double)MONTOG)
                {
                    TipoMetodoPago = 27;
                }
                else
                {
                    TipoMetodoPago = 28;
                }
            }


            CambioCajero();


            FacturTempDto FactTemp = new FacturTempDto
            {
                IdFactur = 0,
                CodSucursal = _CodSuc
            };
            // Outside contingency mode the invoice number stays 0.
            FactTemp.Factura = EsFacturaContingencia ? NumerodeFacturaContingencia : 0;
            // Comanda is taken from the first row of DtMesa when that table has rows, and is 0
            // otherwise.
            FactTemp.Comanda = DtMesa != null && DtMesa.Rows.Count > 0 ? Convert.ToInt32(DtMesa.Rows[0]["Comanda"].ToString()) : 0;
            FactTemp.CodCliente = COD_CLIENTE;
            FactTemp.CodControl = string.Empty;
            FactTemp.Cambio = (decimal)_Cambio;
            FactTemp.Efectivo = (decimal)EFECTIVO;
            FactTemp.Anotado = MONTO_ANOTADO;
            FactTemp.Cobrado = MONTOG;
            FactTemp.CuentasXCobrar = (decimal)_CxCobrarEmpresa;
            // A QR voucher's value takes the place of the company voucher amount.
            FactTemp.Vales = VALE && Facturacion.ValorValeQR > 0 ? (decimal)Facturacion.ValorValeQR : (decimal)_ValesEmpresas;
            FactTemp.Tarjeta = (decimal)_TarjetaEmpresa;
            FactTemp.Descuento = (decimal)DESCUENTO;
            FactTemp.Nombre = txtNombre.Text;
            // "L" when LocalLLevar is true, "P" otherwise.
            FactTemp.TipoConsumo = Facturacion.LocalLLevar ? "L" : "P";
            FactTemp.Vale = VALE;
            FactTemp.NumCanje = 0;
            FactTemp.CodDescuento = COD_DESCUENTO;
            FactTemp.CodUsuario = Principal.idUsuarioPrincipal;
            FactTemp.Nit = txtNit.Text;
            FactTemp.Jornalizacion = 0;
            FactTemp.FechaHoraJornalizacion = hoy;
            FactTemp.FechaHoraRegistro = hoy;
            FactTemp.Estado = string.Empty;
            FactTemp.Jornalizado = true;
            FactTemp.CodReferencia = COD_REFERENCIA;
            FactTemp.CodVale = VALE && Facturacion.ValorValeQR > 0 ? "1" : string.Empty;
            FactTemp.CodPuntoDeVenta = _CodPuntoVenta;
            // Throws if the cashier enabling number is not an integer string.
            FactTemp.NroHabilitacionCajero = int.Parse(_NroHabilitacionCajero);
            FactTemp.Moneda = Moneda;
            // Example: 100 charged at a rate of 8 gives 12.50. A rate of 0 makes this division
            // throw.
            FactTemp.CobradoUsd = decimal.Round(MONTOG / (decimal)_CotizacionDolar, 2);
            // Empty when there is nothing on account. Otherwise it is the external voucher
            // client's code, or CodCxC.
            FactTemp.CodUsuarioVenta = _CxCobrarEmpresa == 0 ? string.Empty : Facturacion.EsValeExterno == true ? Facturacion.ValeExternoCliente.CodCliente : CodCxC;
            FactTemp.Fecha = EsFacturaContingencia ? FechaEmisionFacturaContingencia : hoy.Date;
            // Outside contingency mode DtDosificacion must have at least one row, or this index
            // throws.
            FactTemp.NumAutorizacion = EsFacturaContingencia ? CodigoCAFC : DtDosificacion.Rows[0]["NumAutorizacion"].ToString();
            FactTemp.NDireccion = Facturacion.NumeroPedidoDelivery;
            // si se selecciono un cliente delivery
            FactTemp.CodDelivery = Facturacion.ClientesDeliveryDto != null && Facturacion.varDelivery ? Facturacion.ClientesDeliveryDto.CodDelivery : string.Empty;
            FactTemp.FormaPagoId = _FormaPagoId;
            // Any nonzero payment form reads _ResponseWebApiBcpDto.Data.Id, so that response must
            // already be filled.
            FactTemp.IdExterno = _FormaPagoId != 0 ? _ResponseWebApiBcpDto.Data.Id : "";

            // Unless the sale is being invoiced to a delivery company, the delivery and
            // online-payment DTOs are reset to new empty instances.
            if (!_FacturarEmpresaDelivery)
            {
                _VentaEmpresaDeliveryDto = new VentaEmpresaDeliveryDto();
                _VentaFormaPagoOnlineDto = new VentaFormaPagoOnlineDto();
            }

            return FactTemp;
        }

        /// <summary>
        /// Both request fields are nulled first, and then exactly one of them is built. This way no
        /// request from an earlier sale is left to be sent.
        /// </summary>
        private void ObtenerRquestKraken()
        {
            // Example: initial digits "4111" and final digits "1234" give "4111000000001234". The
            // card number is only sent when TipoMetodoPago is 2.
            string _NumeroTarjeta = $"{txtNroTarjetaInicial.Text.Trim()}00000000{txtNroTarjetaFinal.Text.Trim()}";
            int? numeroFactura = NumerodeFacturaContingencia;
            _FacturaRequestKrakenDto = null;
            _FacturaContingenciaRequestKrakenDto = null;
            if (EsFacturaContingencia)
            {
                
                // With method 6 the customer code is COD_CLIENTE; otherwise it is the CI text.
                // Currency is 1 with rate 1 when Moneda is false, and 2 with the dollar rate when
                // it is true. A complement is only sent for document type 1. When the CI equals
                // WC_NITSINDATO, the name WC_RAZONSINDATO replaces the typed name. The gift card
                // is only sent for methods 27 and 28.
                _FacturaContingenciaRequestKrakenDto = new FacturaContingenciaRequestKrakenDto
                {
                    id = null,
                    branchNumber = Convert.ToInt32(_SucursalDto.SucII),
                    salePointCode = null,
                    customerCode = TipoMetodoPago == 6 ? COD_CLIENTE : txtCi.Text.Trim(),
                    paymentMethodType = TipoMetodoPago,
                    cardNumber = TipoMetodoPago != 2 ? null : _NumeroTarjeta,
                    additionalDiscount = null,
                    currencyIso = !Moneda ? 1 : 2,
                    exchangeRate = !Moneda ? 1 : (decimal)_CotizacionDolar,
                    userCode = dtDatosCajero.Rows[0]["NombreCompleto"].ToString(),
                    emailNotification = string.IsNullOrEmpty(txtEmail.Text) ? null : txtEmail.Text,
                    documentTypeCode = TipoDocumentoIdentidad,
                    documentNumber = txtCi.Text.Trim(),
                    documentComplement = TipoDocumentoIdentidad == 1 ? (string.IsNullOrEmpty(txtComplemento.Text) ? null : txtComplemento.Text.Trim()) : null,
                    name = txtCi.Text == Principal.WC_NITSINDATO ? Principal.WC_RAZONSINDATO : txtNombre.Text.Trim(),
                    invalidNit = true,
                    extraCustomerAddress = null,
                    giftCard = TipoMetodoPago == 27 || TipoMetodoPago == 28 ? MontoGiftcard : null,
                    invoiceNumber = numeroFactura,
                    cafc = CodigoCAFC,
                    details = FacturaDetalleKrakenDtos,
                    cufdCode = CufdContingencia,
                    significativeEventId = Convert.ToInt32(CodEvento),
                    emissionDate = FechaEmisionFacturaContingencia.ToString("yyyy-MM-ddTHH:mm:ss.fffZ")
                };
            }
            else
            {
                
                // Same fields as the contingency request, but with no invoice number, no CAFC, and
                // no CUFD, event or emission date.
                _FacturaRequestKrakenDto = new FacturaRequestKrakenDto
                {
                    id = null,
                    branchNumber = Convert.ToInt32(_SucursalDto.SucII),
                    salePointCode = null,
                    customerCode = TipoMetodoPago == 6 ? COD_CLIENTE : txtCi.Text.Trim(),
                    paymentMethodType = TipoMetodoPago,
                    cardNumber = TipoMetodoPago != 2 ? null : _NumeroTarjeta,
                    additionalDiscount = null,
                    currencyIso = !Moneda ? 1 : 2,
                    exchangeRate = !Moneda ? 1 : (decimal)_CotizacionDolar,
                    userCode = dtDatosCajero.Rows[0]["NombreCompleto"].ToString(),
                    emailNotification = string.IsNullOrEmpty(txtEmail.Text) ? null : txtEmail.Text,
                    documentTypeCode = TipoDocumentoIdentidad,
                    documentNumber = txtCi.Text.Trim(),
                    documentComplement = TipoDocumentoIdentidad == 1 ? (string.IsNullOrEmpty(txtComplemento.Text) ? null : txtComplemento.Text.Trim()) : null,
                    name = txtCi.Text == Principal.WC_NITSINDATO ? Principal.WC_RAZONSINDATO : txtNombre.Text.Trim(),
                    invalidNit = true,
                    extraCustomerAddress = null,
                    giftCard = TipoMetodoPago == 27 || TipoMetodoPago == 28 ? MontoGiftcard : null,
                    invoiceNumber = null,
                    cafc = null,
                    details = FacturaDetalleKrakenDtos,
                };
            }
        }

        /// <summary>
        /// Builds a separate request with one line, for a franchise voucher of amount pMontoVale.
        /// It uses the fixed customer WCCLI_FRQ_VALE, payment method 6, currency 1 at rate 1, and
        /// no gift card.
        /// </summary>
        private void ObtenerFranquiciaRequestKraken(decimal pMontoVale)
        {
            _FacturaRequestKrakenFranquiciaDto = null;
            _FacturaContingenciaRequestKrakenDto = null;

            // If no customer is found, _ClienteDto keeps the value it already had.
            var cliente = _ClientesCuentasPorCobrarManager.FiltrarClientesCuentasPorCobrar<ClientesCuentasPorCobrarDto>(Principal.WCCLI_FRQ_VALE, false);
            if (cliente.Count > 0)
                _ClienteDto = cliente.First();
            if (EsFacturaContingencia)
            {
                // A customer with no NIT is sent as document type 1 with its CI; otherwise as type
                // 5 with its NIT. The name is RazonSocial, or the paternal, maternal and given
                // names when RazonSocial is empty.
                _FacturaContingenciaRequestKrakenDto = new FacturaContingenciaRequestKrakenDto
                {
                    id = null,
                    branchNumber = Convert.ToInt32(_SucursalDto.SucII),
                    salePointCode = null,
                    customerCode = Principal.WCCLI_FRQ_VALE,
                    paymentMethodType = 6,
                    cardNumber = null,
                    additionalDiscount = null,
                    currencyIso = 1,
                    exchangeRate = 1,
                    userCode = dtDatosCajero.Rows[0]["NombreCompleto"].ToString(),
                    emailNotification = null,
                    documentTypeCode = string.IsNullOrEmpty(_ClienteDto.Nit) ? 1 : 5,
                    documentNumber = string.IsNullOrEmpty(_ClienteDto.Nit) ? _ClienteDto.Ci.Trim() : _ClienteDto.Nit.Trim(),
                    documentComplement = null,
                    name = string.IsNullOrEmpty(_ClienteDto.RazonSocial) ? $"{_ClienteDto.Paterno.Trim() + " " + _ClienteDto.Materno.Trim()} {_ClienteDto.Nombres.Trim()}" : $"{_ClienteDto.RazonSocial.Trim()}",

                    invalidNit = true,
                    extraCustomerAddress = null,
                    giftCard = null,
                    invoiceNumber = NumerodeFacturaContingencia,
                    cafc = CodigoCAFC,
                    details = _FacturaDetalleKrakenDtos,
                    cufdCode = CufdContingencia,
                    significativeEventId = Convert.ToInt32(CodEvento),
                    emissionDate = FechaEmisionFacturaContingencia.ToString("yyyy-MM-ddTHH:mm:ss.fffZ")
                };
            }
            else
            {
                _FacturaRequestKrakenFranquiciaDto = new FacturaRequestKrakenDto
                {
                    id = null,
                    branchNumber = Convert.ToInt32(_SucursalDto.SucII),
                    salePointCode = null,
                    customerCode = Principal.WCCLI_FRQ_VALE,
                    paymentMethodType = 6,
                    cardNumber = null,
                    additionalDiscount = null,
                    currencyIso = 1,
                    exchangeRate = 1,
                    userCode = dtDatosCajero.Rows[0]["NombreCompleto"].ToString(),
                    emailNotification = null,
                    documentTypeCode = string.IsNullOrEmpty(_ClienteDto.Nit) ? 1 : 5,
                    documentNumber = string.IsNullOrEmpty(_ClienteDto.Nit) ? _ClienteDto.Ci.Trim() : _ClienteDto.Nit.Trim(),
                    documentComplement = null,
                    name = string.IsNullOrEmpty(_ClienteDto.RazonSocial) ? $"{_ClienteDto.Paterno.Trim() + " " + _ClienteDto.Materno.Trim()} {_ClienteDto.Nombres.Trim()}" : $"{_ClienteDto.RazonSocial.Trim()}",
                    invalidNit = true,
                    extraCustomerAddress = null,
                    giftCard = null,
                    invoiceNumber = null,
                    cafc = null,
                    details = _FacturaDetalleKrakenDtos,
                };
            }

            // The details list is cleared and refilled only after the requests above were given
            // it.
            _FacturaDetalleKrakenDtos.Clear();
            // First() throws if the product WCPROD_FRQ_VALE is not found in stock.
            string _articulo = _StockManager.FiltrarDatosStock<StockProductoDto>(Principal.WCPROD_FRQ_VALE, false).First().Articulo;
            decimal _price = pMontoVale;
            // Example: pMontoVale 50 gives quantity 1, unit price 50, subtotal 50 and no discount.
            FacturaDetalleKrakenDto _detalles = new FacturaDetalleKrakenDto()
            {
                concept = _articulo,
                discountAmount = 0,
                imeiNumber = null,
                productCode = Principal.WCPROD_FRQ_VALE,
                quantity = 1,
                sequence = 1,
                seriesNumber = null,
                subtotal = _price,
                unitPrice = _price,
            };
            _FacturaDetalleKrakenDtos.Add(_detalles);

            // The local detail list is likewise replaced with a single matching row.
            _FacturDetalleFranquicia.Clear();
            FacturDetalleTempDto temp = new FacturDetalleTempDto
            {
                CodProducto = Principal.WCPROD_FRQ_VALE,
                Cantidad = 1,
                Anotado = _price,
                Descuento = 0,
                Cobrado = _price,
                CodSucursal = _CodSuc,
                IdFactur = 0,
            };
            _FacturDetalleFranquicia.Add(temp);
        }
        /// <summary>
        /// Builds the control record for the invoice, not yet validated: ValidadoSin false and no
        /// validation time. Its date is the contingency emission date or the server date, as
        /// yyyy-MM-dd.
        /// </summary>
        private void ObtenerRequestSfeControlFacturasKrakenrequest()
        {
            DateTime hoy = _ConfiguracionManager.FechaServidor();
            _Sfe_ControlFacturasKrakenDto = new Sfe_ControlFacturasKrakenDto
            {
                CodSucursal = _CodSuc,
                FacturaId = "0",
                Fecha = EsFacturaContingencia ? FechaEmisionFacturaContingencia.ToString("yyyy-MM-dd") : hoy.ToString("yyyy-MM-dd"),
                FechaHoraRegistro = hoy,
                FechaHoraValidacion = null,
                NroHabilitacionCajero = int.Parse(_NroHabilitacionCajero),
                ValidadoSin = false
            };
        }

        /// <summary>
        /// For each grid row, asks _FacturacionManager to break the product into its inputs for
        /// that quantity. It then tags each input with a production type and merges duplicate
        /// inputs.
        /// </summary>
        private List<MaterialUsoProduccionTemporalDto> llenarMaterialUsoProduccion(FlexCell.Grid datagrid)
        {
            var _MaterialUsoProduccionTemporalDtos = new List<MaterialUsoProduccionTemporalDto>();

            #region insumos para el material
            for (int fila = 1; fila <= datagrid.Rows - 1; fila++)
            {
                // Column 2 is parsed as an integer here, while llenaFacturDetalle reads the same
                // cell as a decimal.
                List<DesagragadoProductoDto> _DesagragadoProductoDto = _FacturacionManager.DesagregadoProductosInsumos(int.Parse(datagrid.Cell(fila, 2).Text), datagrid.Cell(fila, 1).Text, _CodSuc, true);
                foreach (var productoInsumo in _DesagragadoProductoDto)
                {
                    // Checked in order: an amount on account gives "P", otherwise a voucher gives
                    // "V", otherwise "F". The result is the same for every row and input.
                    string _TipoPro = string.Empty;
                    if (_CxCobrarEmpresa > 0)
                    {
                        _TipoPro = "P";
                    }
                    else if (VALE)
                    {
                        _TipoPro = "V";
                    }
                    else
                    {
                        _TipoPro = "F";
                    }

                    MaterialUsoProduccionTemporalDto temp = new MaterialUsoProduccionTemporalDto()
                    {
                        NroHabilitacionCajero = int.Parse(dtDatosCajero.Rows[0]["NroHabilitacionCajero"].ToString()),
                        IdFactur = 0,
                        CodProducto = datagrid.Cell(fila, 1).Text,
                        CodInsumo = productoInsumo.CodInsumo,
                        Cantidad = productoInsumo.Cantidad,
                        CodTipoProduccion = _TipoPro,
                        CodSucursal = _CodSuc
                    };
                    _MaterialUsoProduccionTemporalDtos.Add(temp);
                }
            }
            #endregion

            #region Linq de agrupacion de materiales
            // Inputs repeated for the same product, branch, cashier and type are merged into one
            // row, with their quantities summed.
            var result = Soltenix.Comun.Utils.UtilFunciones.TransformarIQueryableADto<MaterialUsoProduccionTemporalDto>(_MaterialUsoProduccionTemporalDtos.GroupBy(m => new { m.NroHabilitacionCajero, m.CodSucursal, m.IdFactur, m.CodProducto, m.CodInsumo, m.CodTipoProduccion })
                                            .Select(g => new
                                            {
                                                NroHabilitacionCajero = g.Key.NroHabilitacionCajero,
                                                CodSucursal = g.Key.CodSucursal,
                                                IdFactur = g.Key.IdFactur,
                                                CodProducto = g.Key.CodProducto,
                                                CodInsumo = g.Key.CodInsumo,
                                                CodTipoProduccion = g.Key.CodTipoProduccion,
                                                Cantidad = (decimal)g.Sum(x => x.Cantidad),
                                            })
                                            .AsQueryable()).ToList();
            #endregion

            // An empty grid or products without inputs give an empty list.
            return result;


        }

        #endregion
    }
}
