/*
 * Handles the work done after a sale on the billing form. It checks that the central server
 * answers a ping and warns when the current dosage is close to expiring. It decides whether
 * kitchen orders (comandas) are printed, shows a summary of the sale, saves occasional clients,
 * and prints the missing-supplies and manual-invoice tickets. On the printing path,
 * PrioridadDelivery calls ModuloImpresion, which walks the printers of the point of sale and, for
 * each one with a physical printer, builds and prints a ticket. The ticket is built from the
 * product grid, first the "L" rows and then the "P" rows. Much of the data comes from static
 * Facturacion state (delivery flags, client and address DTOs), and PrioridadDelivery clears part
 * of it after printing.
 */
using Soltenix.Comun;
using Soltenix.Comun.Enumaradores;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Configuracion;
using Soltenix.Poco.Modelos.Impresoras;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using System.Net.NetworkInformation;

namespace Soltenix.App.Formularios
{
    public partial class Facturar : Form
    {
        #region Metodos para  validacion Internet
        /// <summary>
        /// Returns true only when a ping to the Servidor of the branch with code "00" succeeds
        /// within 100 ms. Any exception ends in false, including the case where no branch is found
        /// and reading Servidor throws.
        /// </summary>
        bool VerificaServidorCentral()
        {
            Ping pingSender = new Ping();
            bool pings = false;
            try
            {
                string DireccionIP = _SucursalesManager.FiltrarDatosSucursal<SucursalDto>("00", false)
                    .FirstOrDefault().Servidor;
                // The second argument is the timeout in milliseconds, so a server that is slow to
                // answer counts the same as one that is down.
                PingReply PingResul = pingSender.Send(DireccionIP, 100);
                if (PingResul.Status == IPStatus.Success)
                {
                    pings = true;
                }
                return pings;
            }
            catch (Exception e)
            {
                string mensaje = e.Message;
                return false;
            }
            finally
            {
                // Runs on success and on failure alike, so the Ping object is disposed whichever
                // return path is taken.
                if (pingSender != null)
                {
                    pingSender.Dispose();
                }
            }
        }
        #endregion

        #region Metodos Detalle de cupones e Impresión factura
        void generaNroCupon(DataTable dt)
        {
        }
        //Verifica la expiracion de la dosificacion
        void VerificaExpiracionDosificacion()
        {
            try
            {
                // Only automatic invoicing is checked: manual invoices, or a missing dosage table,
                // skip the warning. Only the first dosage row is read.
                if (EsFacturaManual == false && DtDosificacion != null)
                {

                    if (DtDosificacion.Rows.Count > 0)
                    {
                        // Both dates go through the yyyyMMdd text and are rebuilt as dates at
                        // midnight, so the time of day is dropped and the difference counts whole
                        // calendar days.
                        string FechaActual = _ConfiguracionManager.FechaServidor().ToString("yyyyMMdd");
                        string FechaExpiracion = Convert.ToDateTime(DtDosificacion.Rows[0]["FechaExpiracion"]).ToString("yyyyMMdd");
                        DateTime myDate = new DateTime(int.Parse(FechaActual.Substring(0, 4)), int.Parse(FechaActual.Substring(4, 2)), int.Parse(FechaActual.Substring(6, 2)));
                        DateTime myBirthDay = new DateTime(int.Parse(FechaExpiracion.Substring(0, 4)), int.Parse(FechaExpiracion.Substring(4, 2)), int.Parse(FechaExpiracion.Substring(6, 2)));
                        TimeSpan difDate = myBirthDay.Subtract(myDate);
                        // Warns when 0 to 3 days are left. For example, an expiry two days after
                        // the server date gives Days = 2 and shows "expirará en 2 dias". A dosage
                        // that has already expired gives a negative value and no message, and so
                        // does one more than 3 days away.
                        if (difDate.Days <= 3 & difDate.Days >= 0)
                        {
                            MessageBox.Show("La Dosificación Actual expirará en " + difDate.Days + " dias", "Revisar la Dosificación", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrows with the same message and keeps the original exception as the inner
                // exception.
                throw new Exception(ex.Message, ex);
            }
        }

        //Verifica para hacer impresión o no
        void PrioridadDelivery()
        {
            try
            {
                // The manager's answer for the current delivery order number decides whether the
                // order is held for later; while it is true, nothing below runs.
                Facturacion.EsParaDespuesElPedidoDelivery = _FacturacionManager.ObtenerPrioridadParaDelivery(Facturacion.NumeroPedidoDelivery);
                // A checked and visible Facturar radio button overrides the stored priority and
                // forces the order to be handled now.
                if (this.rbtFacturar.Checked && this.rbtFacturar.Visible == true)
                {
                    Facturacion.EsParaDespuesElPedidoDelivery = false;
                }
                if (Facturacion.EsParaDespuesElPedidoDelivery == false)
                {
                    // Manual and contingency invoices neither print comandas nor reset the
                    // Facturacion fields below.
                    if (EsFacturaManual == false && EsFacturaContingencia == false)
                    {
                        // Comandas are printed only when NroMesa is 0; for other values only the
                        // reset below runs.
                        if (NroMesa == 0)
                        {
                            string WC = "";
                            string NombreCliente = "";
                            if (Facturacion.ClientesDeliveryDto != null)
                            {
                                NombreCliente = Facturacion.ClientesDeliveryDto.NombreCompleto.TrimEnd();
                            }
                            if (dtDatosCajero != null)
                            {
                                // Reads the cashier's name from the first row, so dtDatosCajero
                                // must have at least one row when it is not null.
                                WC = dtDatosCajero.Rows[0]["NombreCompleto"].ToString();
                            }
                            // For a delivery, the call marks the ticket as delivery and passes the
                            // client name and the delivery observations, with no CxC. Otherwise,
                            // any text in txtsaldo marks the order as an account receivable and
                            // txtNombre is printed as that client.
                            if (Facturacion.varDelivery == true)
                            {
                                ModuloImpresion(Grilla,
                              NumComanda.ToString(),
                              WC,
                              false,
                              "",
                              false,
                              "",
                              true,
                              NombreCliente,
                              Facturacion.HistorialAtencionDeliveryDto.Observaciones
                              );
                            }
                            else 
                            {
                                ModuloImpresion(Grilla,
                               NumComanda.ToString(),
                               WC,
                               false,
                               "",
                               (txtsaldo.Text != "") ? true : false,   // Si saldo no esta vacio es CxC
                               txtNombre.Text,
                               false,
                               "",
                               ""
                               );
                            }

                        }

                        // Clears the delivery order number and the vale data once the order is
                        // handled, so the next sale does not carry them over.
                        Facturacion.NumComandaDelivery = null;
                        Facturacion.EsVale = false;
                        Facturacion.CodigoClienteVale = null;

                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }
        // Metodo para mostrar el resumen de la venta y cuantos cupones genera
        private void MuestraResumenVenta()
        {
            // Worked example: with txtTotal 100 and txtTotal_Neto 90, the discount is 10 and
            // valorTotalVenta is 100 - 10 = 90, which is the net amount.
            double totalPagarVenta = UtilFunciones.StringToTipoDouble(txtTotal.Text);
            double totalDescuentoVenta = UtilFunciones.StringToTipoDouble(txtTotal.Text) - UtilFunciones.StringToTipoDouble(txtTotal_Neto.Text);
            double valorTotalVenta = totalPagarVenta - totalDescuentoVenta;
            double totalVales = 0;
            // Grid rows are read from 1 to Rows - 1, skipping row 0. Column 1 holds the payment
            // type and column 4 its amount. A row counts as a vale when its first four characters
            // are "VALE".
            for (int i = 1; i <= grdPagos.Rows - 1; i++)//Formapago               
            {
                if (grdPagos.Cell(i, 1).Text.Substring(0, 4) == "VALE")
                {
                    totalVales = totalVales + grdPagos.Cell(i, 4).SingleValue;
                }
            }
            double totalTarjeta = 0;
            for (int i = 1; i <= grdPagos.Rows - 1; i++)//Formapago               
            {
                //Si paga con tarjeta
                if (grdPagos.Cell(i, 1).Text.Trim() == "TARJETA" || grdPagos.Cell(i, 1).Text.Trim() == _TextoPagoQR)
                {
                    // A QR payment is summed with card payments and also sets EsPagoQR, which is
                    // passed to the summary form. Nothing in this method resets it to false.
                    if (grdPagos.Cell(i, 1).Text.Trim() == _TextoPagoQR)
                    {
                        EsPagoQR = true;
                    }
                    totalTarjeta = totalTarjeta + grdPagos.Cell(i, 4).SingleValue;
                }
            }
            double totalEfectivo = 0;
            for (int i = 1; i <= grdPagos.Rows - 1; i++)//Formapago               
            {
                if (grdPagos.Cell(i, 1).Text.Trim() == "EFECTIVO")
                {
                    totalEfectivo = totalEfectivo + grdPagos.Cell(i, 4).SingleValue;
                }
            }
            double totalCxC = 0;
            for (int i = 1; i <= grdPagos.Rows - 1; i++)//Formapago               
            {
                if (grdPagos.Cell(i, 1).Text.Trim() == "CUENTAS POR COBRAR")
                {
                    totalCxC = totalCxC + grdPagos.Cell(i, 4).SingleValue;
                }
            }

            UtilFunciones.StringToTipoDouble(txtCambio_Descuento.Text);
            // Same value as totalDescuentoVenta, recomputed from the same text boxes.
            double totalDescuento = UtilFunciones.StringToTipoDouble(txtTotal.Text) - UtilFunciones.StringToTipoDouble(txtTotal_Neto.Text);
            ReporteVenta VentaForm = new ReporteVenta();
            VentaForm.EsPagoQR = EsPagoQR;
            VentaForm.txtTotalaPagar.Text = totalPagarVenta.ToString("##,##0.00");
            VentaForm.txtDescuento.Text = totalDescuentoVenta.ToString("##,##0.00");
            VentaForm.TxtTotalFactura.Text = valorTotalVenta.ToString("##,##0.00");
            VentaForm.txtEfectivo.Text = totalEfectivo.ToString("##,##0.00");
            VentaForm.txtTarjeta.Text = totalTarjeta.ToString("##,##0.00");
            VentaForm.txtVales.Text = totalVales.ToString("##,##0.00");
            VentaForm.FacturarEmpresaDelivery = _FacturarEmpresaDelivery;
            // The coupon count is shown only when coupons exist and the net total is greater than
            // SumaMontoVales(); otherwise the label is cleared.
            if (_NroCupones > 0 && valorTotalVenta > SumaMontoVales())
            {
                VentaForm.LblCupon.Text = "NÚMERO DE CUPONES:  " + _NroCupones.ToString();
            }
            else
            {
                VentaForm.LblCupon.Text = "";
            }

            // With no discount, CxC is shown as summed. With a discount and a nonzero CxC, the
            // discount is taken off it, for example 100 - 10 = 90. With a discount and zero CxC,
            // txtCxC is not set here.
            if (totalDescuento == 0)
            {
                VentaForm.txtCxC.Text = totalCxC.ToString("##,##0.00");
            }
            else if (totalCxC != 0)
            {
                VentaForm.txtCxC.Text = (totalCxC - totalDescuento).ToString("##,##0.00");

            }

            VentaForm.txtCambio.Text = _Cambio.ToString("##,##0.00");
            // Opens the summary under the MDI parent, then resets _NroCupones to 0 so the next
            // sale starts without coupons.
            UtilFunciones.EjecutarForm(this.MdiParent, VentaForm);
            _NroCupones = 0;
        }

        //Metodo Impresion de Comandas a los centros de impresion requeridos
        void ModuloImpresion(FlexCell.Grid gridflex, string NoPedido, string Cajero, bool EsVale, string NombreClienteVale, bool EsCxC, string NombreClienteCxC, bool EsDelivery, string NombreCliente, string Observacion)
        {
            try
            {
                string CodigoPuntoVenta;
                // Starts as group 2 and is passed by value, so every printer's ticket starts with
                // the same group.
                int GrupoActualaImprimir = 2;
                // Only an empty code falls back to point of sale "02"; any other value is used as
                // given.
                if (_CodPuntoVenta != string.Empty)
                {
                    CodigoPuntoVenta = _CodPuntoVenta;
                }
                else
                {
                    CodigoPuntoVenta = "02";
                }
                //Obtiene por Grupos a todos los centros que se imprimiran
                foreach (var item in _ImpresorasManager.ObtieneImpresorasSegunPuntodeVenta(CodigoPuntoVenta))
                {
                    // Printers without a physical printer name are skipped and get no ticket.
                    if (item.ImpresoraFisica != null && item.ImpresoraFisica != "")
                    {
                        // _ComandaNuevo selects LlenarPorductosParaImpresionComanadaNuevo.
                        // Otherwise the grouped layout further below is used with the same
                        // arguments.
                        if(_ComandaNuevo)
                        {
                            LlenarPorductosParaImpresionComanadaNuevo(gridflex, GrupoActualaImprimir, item, EsCxC,
                                                              EsVale, EsDelivery, NombreClienteVale,
                                                              NombreClienteCxC, NombreCliente, NoPedido,
                                                              Cajero, Observacion);
                        }
                        else
                        {
                            LlenarPorductosParaImpresionComanada(gridflex, GrupoActualaImprimir, item, EsCxC,
                                                              EsVale, EsDelivery, NombreClienteVale,
                                                              NombreClienteCxC, NombreCliente, NoPedido,
                                                              Cajero, Observacion);
                        }
                       
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

        }

        void ImprimirInsumosFaltantes(string pNombreCajero)
        {
            // Nothing is printed for manual invoices, or when Facturacion reports no missing
            // supplies.
            if (EsFacturaManual!=true)
            {
                DateTime Fecha = _ConfiguracionManager.FechaServidor();
                if (Facturacion.ExisteInsumosFaltantes )
                {
                   
                        Soltenix.Comun.Utils.UtilFunciones.CreaTicket objT = new Soltenix.Comun.Utils.UtilFunciones.CreaTicket(true,"");
                        objT.TextoCentro("Insumos Faltantes");
                        objT.TextoIzquierda("Cajero: " + pNombreCajero);
                        objT.TextoIzquierda("Fecha: " + Fecha.ToString());
                        objT.TextoIzquierda("Punto de Venta: " + _PuntoVentaDescripcion);
                        objT.TextoIzquierda("");
                        objT.TextoIzquierda("INSUMOS");
                        // Prints the entries of Facturacion.InsumosFaltantes from index 1 and
                        // stops at the first null, so at most 99 lines are printed and index 0 is
                        // never read.
                        for (int i = 1; i <= 99; i++)
                        {
                            if (Facturacion.InsumosFaltantes[i] == null)
                            {
                                break;
                            }
                            else
                            {
                                objT.TextoIzquierda(Facturacion.InsumosFaltantes[i]);
                            }
                        }
                        objT.ImprimirTodo();
                        objT.CortaTicket();
                       
                }
            }
        }

        //Inserta nuevo Cliente Eventual o Actualiza datos
        void InsertaActualizaClienteEventual()
        {
            // Clears duplicado and shows cmbNIT, then saves. The name box is used both as Nombre
            // and as RazonSocial, and the date comes from the server, not from the local clock.
            duplicado = false;
            cmbNIT.Visible = true;
            DateTime Fecha = _ConfiguracionManager.FechaServidor();
            ClientesEventual entity = new ClientesEventual()
            {
                Ci = txtCi.Text,
                CodCliente = _CodCliente,
                Nombre = txtNombre.Text.Trim(),
                Nit = txtNit.Text.Trim(),
                RazonSocial = txtNombre.Text.Trim(),
                Fecha = Fecha
            };
            _ClientesEventualManager.InsertUpdateClientesEventual(entity);
        }

        /// <summary>
        /// Does the same preparation as InsertaActualizaClienteEventual but builds a DTO with more
        /// fields. An empty e-mail is stored as null, and EsNit is true only when the document type
        /// is NIT. The DTO goes to the stored-procedure call together with the value 1.
        /// </summary>
        void Sp_ClientesEventualInsertUpdate()
        {
            duplicado = false;
            cmbNIT.Visible = true;
            DateTime Fecha = _ConfiguracionManager.FechaServidor();
            ClientesEventualDto entity = new ClientesEventualDto()
            {
                Ci = txtCi.Text,
                CodCliente = _CodCliente,
                Nombre = txtNombre.Text.Trim(),
                Nit = txtNit.Text.Trim(),
                RazonSocial = txtNombre.Text.Trim(),
                Fecha = Fecha,
                Email = string.IsNullOrEmpty(txtEmail.Text) ? null : txtEmail.Text.Trim(),
                NitValido = this.NitValidoSin,
                EsNit = TipoDocumentoIdentidad == (int)Enumeraciones.TipoDocumentoIdentidad.NIT,
            };                
            _ClientesEventualManager.Sp_ClientesEventualInsertUpdate(entity, 1);
        }

        //Verifica si la cantidad de caracteres es mayor a 15 para hacer saltos de linea
        private string CortaTexto(string Texto)
        {
            // Code point 10 is the line feed character placed between chunks.
            string FinDeLinea = Char.ConvertFromUtf32(10);
            string SeparoTextoCxC;
            string TextoEliminado;
            string TextoEnImpresion;

            TextoEliminado = Texto;
            TextoEnImpresion = "";

            // Cuts the text into chunks of 15 characters. For example, 32 characters give 15 + LF
            // + 15 + LF + 2. Text of 15 characters or fewer is returned unchanged.
            while (TextoEliminado.Length > 15)
            {
                SeparoTextoCxC = TextoEliminado.Substring(0, 15);
                TextoEliminado = TextoEliminado.Substring(15);
                TextoEnImpresion = TextoEnImpresion + SeparoTextoCxC + FinDeLinea;
            }
            TextoEnImpresion = TextoEnImpresion + TextoEliminado;
            return TextoEnImpresion;
        }
        //Impresion boucher cuando se emite una factura manual
        void ImpresionBoucherFacturaManual()
        {
            // CrearDetalle is called on Grilla before any ticket line is written.
            CrearDetalle(Grilla, false);
            // The restaurant title comes from the WC_TITULO2 configuration value.
            string Titulo2 = _ConfiguracionManager.ObtieneValorConfig("WC_TITULO2");
            DateTime Fecha = _ConfiguracionManager.FechaServidor();            
            Soltenix.Comun.Utils.UtilFunciones.CreaTicket objTB = new Soltenix.Comun.Utils.UtilFunciones.CreaTicket(true,"");
            objTB.TextoCentro(Principal.WC_TITULO1);            
            objTB.TextoCentro("RESTAURANTE: " + Titulo2);
            objTB.TextoCentro("Facturacion Manual");
            objTB.TextoCentro("Codigo CAFC: " + CodigoCAFC);
            objTB.TextoCentro("Numero de Factura: " + NumerodeFacturaContingencia);
            objTB.LineasGuion();
            // Requires dtDatosCajero to be loaded with at least one row.
            objTB.TextoIzquierda("Cajero: " + dtDatosCajero.Rows[0]["NombreCompleto"].ToString());
            objTB.TextoIzquierda("Fecha: " + Fecha.ToShortDateString() + " - " + Fecha.ToLongTimeString());
            objTB.TextoIzquierda("Nombre: " + txtNombre.Text);
            objTB.TextoIzquierda("NIT: " + txtNit.Text);
            objTB.TextoCentro("-------PRODUCTOS-------");
            // Writes one line per grid row from row 1 onward, joining column 2 and column 10.
            for (int i = 1; i <= Grilla.Rows - 1; i++)
            {
                objTB.TextoIzquierda(Grilla.Cell(i, 2).Text + " " + Grilla.Cell(i, 10).Text);
            }
            // The amount is the net total text with a "Bs." prefix, one value on each side of the
            // line.
            objTB.TextoExtremos("Monto:", "Bs. " + txtTotal_Neto.Text);


            objTB.ImprimirTodo();
            objTB.CortaTicket();

        }
        #endregion

       
        #region Metodo Impresión por grupos de impresión
        //Metodo para impresión por grupos de impresión específica.
        void LlenarPorductosParaImpresionComanada(FlexCell.Grid gridflex,
                    int GrupoActualaImprimir,
                    ImpresoraSegunPuntoDeVentaDto item,
                    bool pEsCxC,
                    bool pEsVale,
                    bool pEsDelivery,
                    string pNombreClienteVale,
                    string pNombreClienteCxC,
                    string pNombreCliente,
                    string NoPedido,
                    string Cajero,
                    string observacion
            )
        {
            // Only delivery orders with a delivery history get a time. When Delivery is nonzero,
            // the time comes from the history record's FechaRegistro; otherwise it comes from
            // _FechaHoraRegistroDelivery. An empty value means no "Hora Delivery" line is printed.
            string OrdenPedido = "";
            if (Facturacion.HistorialAtencionDeliveryDto != null)
            {
                if (Facturacion.varDelivery == true)
                {
                    if (Facturacion.HistorialAtencionDeliveryDto.Delivery != 0)
                    {
                        var FechaRegistro = Facturacion.HistorialAtencionDeliveryDto.FechaRegistro;
                        OrdenPedido = FechaRegistro.ToShortTimeString();                       
                    }
                    else
                    {
                        OrdenPedido = _FechaHoraRegistroDelivery.ToShortTimeString();
                    }
                }
            }
                     
            string Texto;
            string TextoNumero;
            DateTime Fecha;
            Fecha = _ConfiguracionManager.FechaServidor();
            bool EsFactura;
            string aImpresora;
            TextoNumero = "";
            EsFactura = false;
                        
            // Resolves the printer alias to a printer path and creates the ticket for that
            // printer. The other tickets in this class pass true and an empty path instead.
            aImpresora = Soltenix.Comun.Utils.UtilFunciones.RutaImpresoraporAlias(item.ImpresoraFisica);               
            Soltenix.Comun.Utils.UtilFunciones.CreaTicket obj = new Soltenix.Comun.Utils.UtilFunciones.CreaTicket(false, aImpresora);

            obj.TextoCentro(Principal.WC_TITULO1);

            obj.TextoCentro("Nro. Pedido: " + NoPedido);
            obj.TextoIzquierda("Cajero: " + Cajero);
            obj.TextoIzquierda("Fecha: " + Fecha.ToString());
            obj.TextoIzquierda("Punto de Venta: " + _PuntoVentaDescripcion);
            obj.LineasGuion();
            obj.TextoCentro("RAZON SOCIAL");
            // The business name is read from frmFacturar's txtNombre, not from this instance's
            // text box.
            obj.ImpresionInicio(frmFacturar.txtNombre.Text.Trim());
            obj.LineasGuion();
            // Orders that have a delivery payment DTO get the "PEDIDO ONLINE" header; all others
            // get the printer alias.
            if (Facturacion.frmFacturar.FormaPagoDeliveryDto != null)
            {
                obj.TextoCentro("PEDIDO ONLINE");

            }
            else
            {
                obj.TextoCentro(item.Alias);
            }         

            if (_FacturarEmpresaDelivery)
            {
                obj.TextoCentro(NombreEmrpesaDelivery);
            }
            if (pEsVale == true)
            {
                obj.TextoCentro("VALE");

            }
            if (pEsCxC == true)
            {
                obj.TextoCentro("CUENTAS POR COBRAR");
            }
            obj.AgregaSaltoLinea();
            if (OrdenPedido != string.Empty)
            {
                obj.TextoIzquierda("Hora Delivery: " + OrdenPedido);
                obj.AgregaSaltoLinea();
            }
            // Makes sure the section header is printed once, before the first matching row. It is
            // reset before the "P" pass.
            bool Local;
            Local = false;

            // The first pass prints only rows whose column 11 is "L" and the second only "P" rows;
            // rows with any other value are never printed.
            for (int i = 1; i <= gridflex.Rows - 1; i++)
            {
                if ((gridflex.Cell(i, 11).Text.Trim()) == "L")
                {
                    if (Local == false)
                    {
                        obj.TextoCentro("------ - LOCAL------ - ");
                        Local = true;
                    }
                    // The arrays are rebuilt for every row and index 0 is left unused. Slot 1 gets
                    // column 2 in _ArrayNumeros and the product text from column 1 in
                    // _ArrayTextos.
                    _ArrayNumeros = new string[100];
                    _ArrayTextos = new string[100];
                    _ContadorNumero = 1;
                    _ContadorTexto = 1;
                    _ArrayNumeros[_ContadorNumero++] = gridflex.Cell(i, 2).Text;
                    _ArrayTextos[_ContadorTexto++] = gridflex.Cell(i, 1).Text;

                    //Si la presentacion es una Presa
                    if (gridflex.Cell(i, 8).Text != "")
                    {
                        FuncionClave(gridflex.Cell(i, 8).Text);
                        _ContadorNumero++;
                        _ContadorTexto++;
                    }//FIn Si la presentacion es una Presa
                    //Si la presentacion es una soda
                    if (gridflex.Cell(i, 9).Text != "")
                    {
                        FuncionClave(gridflex.Cell(i, 9).Text);
                    }//FIn Si la presentacion es una soda

                    // Each text is trimmed and then replaced by the matching presa code or soda
                    // code. Because the soda check runs last, a name found in both lists ends up
                    // with the soda code. Texts that match neither list stay as names.
                    for (int indice = 1; indice <= CuentaTextos(_ArrayTextos); indice++)
                    {
                        _ArrayTextos[indice] = _ArrayTextos[indice].Trim();

                        var PresasDisponiblesDtoResult = _PresasDisponiblesDtos.Where(p => p.Nombre == _ArrayTextos[indice].Trim()).FirstOrDefault();
                        var SodasDisponiblesDtoResult = _SodasDisponiblesDtos.Where(s => s.Nombre == _ArrayTextos[indice]).FirstOrDefault();
                        if (PresasDisponiblesDtoResult != null)
                        {
                            _ArrayTextos[indice] = PresasDisponiblesDtoResult.CodPresas;
                        }
                        if (SodasDisponiblesDtoResult != null)
                        {
                            _ArrayTextos[indice] = SodasDisponiblesDtoResult.Codigo;
                        }
                    }

                    // Each code is checked against the products valid for this printer; an empty
                    // result means the item is not printed on this printer's ticket. Column 0 of
                    // the result is the printed text and column 3 is its print group.
                    for (int j = 1; j <= CuentaTextos(_ArrayTextos); j++)
                    {
                        DataTable dt;
                        dt = _ImpresorasManager.ObtenerPorductosImpresoraValidos(int.Parse(item.CodImpresora.ToString()), _ArrayTextos[j]);
                        if (dt.Rows.Count > 0)
                        {
                            EsFactura = true;
                            Texto = dt.Rows[0][0].ToString();
                            // Group "1" items are printed on their own line, with the number in
                            // front when one is present.
                            if (dt.Rows[0][3].ToString() == "1")
                            {
                                if (_ArrayNumeros[j] == null)
                                {
                                    obj.ImpresionInicio(Texto);
                                }
                                else
                                {
                                    obj.ImpresionInicio(_ArrayNumeros[j] + " " + Texto);
                                }

                            }
                            else
                            {
                                // Items of other groups are gathered in TextoNumero while their
                                // group equals GrupoActualaImprimir. The buffer is then flushed
                                // and the group set back to 2 after every item, so each item
                                // prints on its own line with two leading spaces; for example,
                                // number 2 and text X give "  2 X  ".
                                if (GrupoActualaImprimir == int.Parse(dt.Rows[0][3].ToString()))
                                {
                                    if (_ArrayNumeros[j] == null)
                                    {
                                        TextoNumero = TextoNumero + Texto + "  ";
                                    }
                                    else
                                    {
                                        TextoNumero = TextoNumero + _ArrayNumeros[j] + " " + Texto + "  ";
                                    }

                                }
                                else
                                {
                                    if (TextoNumero != "")
                                    {
                                        obj.ImpresionInicio("  " + TextoNumero);
                                    }
                                    TextoNumero = "";
                                    if (_ArrayNumeros[j] == null)
                                    {
                                        TextoNumero = TextoNumero + Texto + "  ";
                                    }
                                    else
                                    {
                                        TextoNumero = TextoNumero + _ArrayNumeros[j] + " " + Texto + "  ";
                                    }
                                    GrupoActualaImprimir = int.Parse(dt.Rows[0][3].ToString());
                                }
                                if (TextoNumero != "")
                                {
                                    obj.ImpresionInicio("  " + TextoNumero);
                                }
                                TextoNumero = "";
                                GrupoActualaImprimir = 2;
                            }
                        }

                    }

                    //DETALLE                 
                    if (gridflex.Cell(i, 12).Text != "")
                    {
                        obj.LineasGuion();
                        obj.ImpresionInicio("** " + gridflex.Cell(i, 12).Text);
                        obj.LineasGuion();
                    }


                }
            }
            Local = false;
            for (int i = 1; i <= gridflex.Rows - 1; i++)
            {
                // Same steps as the "L" pass, applied to "P" rows under the LLEVAR header.
                if ((gridflex.Cell(i, 11).Text.Trim()) == "P")
                {
                    if (Local == false)
                    {
                        obj.TextoCentro("-------LLEVAR-------");
                        Local = true;
                    }
                    _ArrayNumeros = new string[100];
                    _ArrayTextos = new string[100];
                    _ContadorNumero = 1;
                    _ContadorTexto = 1;
                    _ArrayNumeros[_ContadorNumero++] = gridflex.Cell(i, 2).Text;
                    _ArrayTextos[_ContadorTexto++] = gridflex.Cell(i, 1).Text;

                    //Si la presentacion es una Presa
                    if (gridflex.Cell(i, 8).Text != "")
                    {
                        FuncionClave(gridflex.Cell(i, 8).Text);
                        _ContadorNumero++;
                        _ContadorTexto++;
                    }//FIn Si la presentacion es una Presa
                    //Si la presentacion es una soda
                    if (gridflex.Cell(i, 9).Text != "")
                    {
                        FuncionClave(gridflex.Cell(i, 9).Text);
                    }//FIn Si la presentacion es una soda
                    for (int indice = 1; indice <= CuentaTextos(_ArrayTextos); indice++)
                    {
                        _ArrayTextos[indice] = _ArrayTextos[indice].Trim();

                        var PresasDisponiblesDtoResult = _PresasDisponiblesDtos.Where(p => p.Nombre == _ArrayTextos[indice].Trim()).FirstOrDefault();
                        var SodasDisponiblesDtoResult = _SodasDisponiblesDtos.Where(s => s.Nombre == _ArrayTextos[indice]).FirstOrDefault();
                        if (PresasDisponiblesDtoResult != null)
                        {
                            _ArrayTextos[indice] = PresasDisponiblesDtoResult.CodPresas;
                        }
                        if (SodasDisponiblesDtoResult != null)
                        {
                            _ArrayTextos[indice] = SodasDisponiblesDtoResult.Codigo;
                        }
                    }

                    // Same per-printer check and grouping as in the "L" pass.
                    for (int j = 1; j <= CuentaTextos(_ArrayTextos); j++)
                    {
                        DataTable dt;
                        dt = _ImpresorasManager.ObtenerPorductosImpresoraValidos(int.Parse(item.CodImpresora.ToString()), _ArrayTextos[j]);
                        if (dt.Rows.Count > 0)
                        {
                            EsFactura = true;
                            Texto = dt.Rows[0][0].ToString();
                            if (dt.Rows[0][3].ToString() == "1")
                            {
                                if (_ArrayNumeros[j] == null)
                                {
                                    obj.ImpresionInicio(Texto);
                                }
                                else
                                {
                                    obj.ImpresionInicio(_ArrayNumeros[j] + " " + Texto);
                                }

                            }
                            else
                            {
                                if (GrupoActualaImprimir == int.Parse(dt.Rows[0][3].ToString()))
                                {
                                    if (_ArrayNumeros[j] == null)
                                    {
                                        TextoNumero = TextoNumero + Texto + "  ";
                                    }
                                    else
                                    {
                                        TextoNumero = TextoNumero + _ArrayNumeros[j] + " " + Texto + "  ";
                                    }

                                }
                                else
                                {
                                    if (TextoNumero != "")
                                    {
                                        obj.ImpresionInicio("  " + TextoNumero);
                                    }
                                    TextoNumero = "";
                                    if (_ArrayNumeros[j] == null)
                                    {
                                        TextoNumero = TextoNumero + Texto + "  ";
                                    }
                                    else
                                    {
                                        TextoNumero = TextoNumero + _ArrayNumeros[j] + " " + Texto + "  ";
                                    }
                                    GrupoActualaImprimir = int.Parse(dt.Rows[0][3].ToString());
                                }
                                if (TextoNumero != "")
                                {
                                    obj.ImpresionInicio("  " + TextoNumero);
                                }
                                TextoNumero = "";
                                GrupoActualaImprimir = 2;
                            }
                        }

                    }


                    // Column 12 text, when present, is framed by dashed lines here as well.
                    if (gridflex.Cell(i, 12).Text != "")
                    {
                        obj.LineasGuion();
                        obj.ImpresionInicio("** " + gridflex.Cell(i, 12).Text);
                        obj.LineasGuion();
                    }
                }
            }

            // The ticket is printed and cut only when at least one item matched this printer. A
            // printer with no matching products gets no ticket, even though its header lines were
            // already built.
            if (EsFactura == true)
            {
                obj.LineasGuion();
                if (pEsVale == true)
                {
                    obj.TextoCentro("DATOS CLIENTE");
                    obj.TextoCentro("Nombre: " + pNombreClienteVale);
                    obj.LineasGuion();
                }
                if (pEsCxC == true)
                {
                    obj.TextoCentro("DATOS CLIENTE");
                    obj.TextoCentro("Nombre: " + pNombreClienteCxC);
                    obj.LineasGuion();
                }
                if (pEsDelivery == true)
                {
                    string C;
                    string Telefono;
                    // When the client or address DTO is null, the C.I. or phone is printed empty
                    // instead.
                    if (Facturacion.ClientesDeliveryDto != null) { C = Facturacion.ClientesDeliveryDto.Ci.ToString(); } else { C = ""; }
                    if (Facturacion.DireccionesDeliveryDto != null) { Telefono = Facturacion.DireccionesDeliveryDto.Telefono.ToString(); } else { Telefono = ""; }                    
                    obj.TextoCentro("DATOS CLIENTE");
                    obj.TextoCentro("Nombre: " + pNombreCliente);
                    obj.TextoCentro("C.I. : " + C);                            
                    obj.TextoCentro("Telefono : " + Telefono);
                    obj.ImpresionInicio("Observ.: " + observacion);                                     
                    obj.LineasGuion();
                }
                obj.ImprimirTodo();
                obj.CortaTicket();
            }
        }
        #endregion
    }
}
