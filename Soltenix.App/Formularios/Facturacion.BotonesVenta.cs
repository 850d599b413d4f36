/*
 * Drives the sale buttons of the billing form. Most handlers read the active row of
 * gridProductosElegidos, open a child form with UtilFunciones.EjecutarForm inside the MDI parent,
 * and connect that child's accept button to a handler in this class. Several buttons choose
 * between two flows by their current caption text. A quantity change goes from
 * BtnCambiarCantidad_Click to the calculator and then to BtnACeptarCalculadora_Click, which
 * rewrites the row, the grand total and its words, and calls FuncionRecalculo.
 * EjecutarBtnFacturacion checks the amount and the cashier, then fills a Facturar form with the
 * grid, QR data, vouchers and payment mode. Shared fields such as frmFacturacion, frmFacturar,
 * varDelivery and the delivery flags are set and cleared across these handlers.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Soltenix.Comun.Utils;

namespace Soltenix.App.Formularios
{
    public partial class Facturacion : Form
    {
        /// <summary>
        /// Opens the add-ons form for the active product row. For presas, sodas and extras it
        /// passes how many may still be chosen: the per-unit allowance times the row quantity in
        /// column 2, minus SumaNumerosdeCadena of the choices already stored in columns 8, 9 and
        /// 14. When no menu is found for the product code, the form is created and wired but never
        /// shown.
        /// </summary>
        private void BtnPresasSabores_Click(object sender, EventArgs e)
        {
            // A new Agregados is built on every click, and its Aceptar button is wired to
            // btnAceptarAgregados_Click before the form is shown.
            frmAgregados = new Agregados();
            frmAgregados.Aceptar.Click += btnAceptarAgregados_Click;

            // The active row number is taken from ActiveCell.Row through ToString and int.Parse,
            // and it indexes every later Cell call.
            int ProductoElegido = int.Parse(this.gridProductosElegidos.ActiveCell.Row.ToString());
            frmAgregados.CodigoProducto = this.gridProductosElegidos.Cell(ProductoElegido, 1).Text;

            int nroSodas = 0;
            // The menu is looked up by the product code in column 1. It supplies CantExtra, which
            // is kept in the nExtrasProducto field.
            var objMenu = _MenusVentaManager.ObtenerDatosMenusVentaPorCodigoProducto(this.gridProductosElegidos.Cell(ProductoElegido, 1).Text);
            if (objMenu != null)
            {
                nExtrasProducto = objMenu.CantExtra;
                var bandera = false;
                // Takes NroSodas from the first _DtProdSodas row whose Codproducto matches. Once
                // bandera is set, later matches are ignored, although the loop still runs to the
                // end.
                foreach (DataRow dt in _DtProdSodas.Rows)
                {
                    if (this.gridProductosElegidos.Cell(ProductoElegido, 1).Text == dt["Codproducto"].ToString() && !bandera)
                    {
                        nroSodas = Convert.ToInt16(dt["NroSodas"]);
                        bandera = true;
                    }
                }

                // A product with no row in _DtProdSodas is treated as one soda per unit.
                if (!bandera)
                {
                    nroSodas = 1;
                }

                // Worked example: with quantity 2, nroSodas 1, and column 9 text whose numbers sum
                // to 1, the sodas left are 1*2-1 = 1. Presas use a fixed 1000 per unit, so
                // quantity 2 with nothing chosen gives 2000.
                frmAgregados.CantidadProductoPresa = 1000 * (int.Parse(this.gridProductosElegidos.Cell(ProductoElegido, 2).Text)) - SumaNumerosdeCadena(this.gridProductosElegidos.Cell(ProductoElegido, 8).Text);
                frmAgregados.CantidadProductoSoda = nroSodas * (int.Parse(this.gridProductosElegidos.Cell(ProductoElegido, 2).Text)) - SumaNumerosdeCadena(this.gridProductosElegidos.Cell(ProductoElegido, 9).Text);
                frmAgregados.CantidadProductoExtra = nExtrasProducto * (int.Parse(this.gridProductosElegidos.Cell(ProductoElegido, 2).Text)) - SumaNumerosdeCadena(this.gridProductosElegidos.Cell(ProductoElegido, 14).Text);

                // The aux values are the full allowances for the row quantity, with nothing
                // already chosen subtracted.
                frmAgregados.auxCantidadProductoPresa = 1000 * int.Parse(this.gridProductosElegidos.Cell(ProductoElegido, 2).Text);
                frmAgregados.auxCantidadProductoSoda = nroSodas * int.Parse(this.gridProductosElegidos.Cell(ProductoElegido, 2).Text);
                frmAgregados.auxCantidadProductoExtra = nExtrasProducto * int.Parse(this.gridProductosElegidos.Cell(ProductoElegido, 2).Text);

                // The eight extras buttons follow BtnSalir.Enabled, so they are locked whenever
                // the exit button is disabled.
                if (BtnSalir.Enabled == false)
                {
                    frmAgregados.btnextras_1.Enabled = false;
                    frmAgregados.btnextras_2.Enabled = false;
                    frmAgregados.btnextras_3.Enabled = false;
                    frmAgregados.btnextras_4.Enabled = false;
                    frmAgregados.btnextras_5.Enabled = false;
                    frmAgregados.btnextras_6.Enabled = false;
                    frmAgregados.btnextras_7.Enabled = false;
                    frmAgregados.btnextras_8.Enabled = false;
                }
                else
                {
                    frmAgregados.btnextras_1.Enabled = true;
                    frmAgregados.btnextras_2.Enabled = true;
                    frmAgregados.btnextras_3.Enabled = true;
                    frmAgregados.btnextras_4.Enabled = true;
                    frmAgregados.btnextras_5.Enabled = true;
                    frmAgregados.btnextras_6.Enabled = true;
                    frmAgregados.btnextras_7.Enabled = true;
                    frmAgregados.btnextras_8.Enabled = true;
                }

                // The form is shown first, and its text fields are filled after the EjecutarForm
                // call. The globals receive column 8 and 9 text through ConvierteEspacios2.
                UtilFunciones.EjecutarForm(this.MdiParent, frmAgregados);
                frmAgregados.txt1global = ConvierteEspacios2(this.gridProductosElegidos.Cell(ProductoElegido, 8).Text);
                frmAgregados.txt2global = ConvierteEspacios2(this.gridProductosElegidos.Cell(ProductoElegido, 9).Text);
                // A product with no extras always gets an empty extras text, even if column 14
                // holds something.
                if (nExtrasProducto == 0)
                {
                    frmAgregados.txtExtrasGlobal = "";
                }
                else
                {
                    frmAgregados.txtExtrasGlobal = this.gridProductosElegidos.Cell(ProductoElegido, 14).Text;
                }

                // The visible boxes get the raw column text, while extras pass through
                // ConvierteGuiones for display.
                frmAgregados.txt1.Text = this.gridProductosElegidos.Cell(ProductoElegido, 8).Text;
                frmAgregados.txt2.Text = this.gridProductosElegidos.Cell(ProductoElegido, 9).Text;
                if (nExtrasProducto == 0)
                {
                    frmAgregados.txtExtras.Text = "";
                }
                else
                {
                    frmAgregados.txtExtras.Text = ConvierteGuiones(this.gridProductosElegidos.Cell(ProductoElegido, 14).Text);
                }


                // n2 and nExtra show the same remaining counts that were passed as
                // CantidadProductoSoda and CantidadProductoExtra.
                frmAgregados.n2.Text = (nroSodas * int.Parse(this.gridProductosElegidos.Cell(ProductoElegido, 2).Text) - SumaNumerosdeCadena(this.gridProductosElegidos.Cell(ProductoElegido, 9).Text)).ToString();
                frmAgregados.nExtra.Text = Convert.ToString(nExtrasProducto * int.Parse(this.gridProductosElegidos.Cell(ProductoElegido, 2).Text) - SumaNumerosdeCadena(this.gridProductosElegidos.Cell(ProductoElegido, 14).Text));

                frmAgregados.algomas.Text = this.gridProductosElegidos.Cell(ProductoElegido, 12).Text;
            }
        }

        /// <summary>
        /// The caption decides the action. "CAMBIAR CANTIDAD" opens the calculator for the active
        /// row, and any other caption opens Anticipos.
        /// </summary>
        private void BtnCambiarCantidad_Click(object sender, EventArgs e)
        {
            if (BtnCambiarCantidad.Text == "CAMBIAR CANTIDAD")
            {
                var productoElegido = int.Parse(gridProductosElegidos.ActiveCell.Row.ToString());
                // Rows whose column 14 makes VerificarSiEliminaModificaCantidad return true belong
                // to a product grouping, and their quantity is locked.
                if (VerificarSiEliminaModificaCantidad(gridProductosElegidos.Cell(productoElegido, 14).Text))
                {
                    MessageBox.Show("No puede cambiar la cantidad pertenece a una agrupacion de producto", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Column 15 holding "true" in any letter case marks a QR product, and its quantity
                // is locked as well.
                if (gridProductosElegidos.Cell(productoElegido, 15).Text.ToLower() == "true")
                {
                    MessageBox.Show("No puede cambiar la cantidad, pertenece al Codigo QR.", "Mensaje al Usuario");
                    return;
                }
                frmCalculadora = new Calculadora();
                // The calculator's button2 is wired to BtnACeptarCalculadora_Click, which applies
                // the new quantity and re-enables the billing form.
                frmCalculadora.button2.Click += BtnACeptarCalculadora_Click;
                // The billing form is disabled and the calculator is shown only when the active
                // row is greater than 0.
                if (int.Parse(gridProductosElegidos.ActiveCell.Row.ToString()) > 0)
                {
                    frmFacturacion.Enabled = false;
                    UtilFunciones.EjecutarForm(this.MdiParent, frmCalculadora);
                }
            }
            else
            {
                Anticipos frm = new Anticipos();
                UtilFunciones.EjecutarForm(this.MdiParent, frm);
            }
        }

        /// <summary>
        /// Applies the number typed in the calculator as the active row's new quantity. Both
        /// branches reject empty input and values above 9999 and leave the calculator open so the
        /// value can be retyped. The delivery branch (varDelivery) skips the stock check. The other
        /// branch asks DesagregadoProductosInsumos whether the quantity can be broken down into
        /// stocked supplies.
        /// </summary>
        private void BtnACeptarCalculadora_Click(object sender, EventArgs e)
        {
            if (varDelivery)
            {
                if (frmCalculadora.txtnumeros.Text != "")
                {
                    if (UtilFunciones.StringToTipoDouble(frmCalculadora.txtnumeros.Text) <= 9999)
                    {
                        int productoElegido = int.Parse(gridProductosElegidos.ActiveCell.Row.ToString());

                        //--Validamos si el producto tiene extras
                        if (Convert.ToInt32(frmCalculadora.txtnumeros.Text) < Convert.ToInt32(gridProductosElegidos.Cell(productoElegido, 2).Text))
                        {
                            // Lowering the quantity drops the row's extras:
                            // limpiarCodigosExtraDeProducto receives the product code, and column
                            // 14 is emptied. Going from 3 to 2 clears them, while 3 to 4 keeps
                            // them.
                            String strCodigoExtraAEliminar = gridProductosElegidos.Cell(productoElegido, 1).Text;
                            limpiarCodigosExtraDeProducto(strCodigoExtraAEliminar);
                            gridProductosElegidos.Cell(productoElegido, 14).Text = "";
                        }

                        // The line total is the unit price in column 4 times the new quantity,
                        // rounded to 2 decimals. For example, 12.50 * 3 = 37.50 is written to
                        // column 5.
                        gridProductosElegidos.Cell(productoElegido, 2).Text = frmCalculadora.txtnumeros.Text;
                        var antigua = gridProductosElegidos.Cell(productoElegido, 4).Text;
                        var nueva = int.Parse(frmCalculadora.txtnumeros.Text);

                        var total = Math.Round(UtilFunciones.StringToTipoDouble(antigua) * nueva, 2);
                        gridProductosElegidos.Cell(productoElegido, 5).Text = total.ToString("##,##0.00");
                        // The grand total is recomputed as the sum of column 5. Its words come
                        // from NumeroLiteral.ToCardinal on the total with commas removed, in upper
                        // case, and FuncionRecalculo then runs.
                        LblMontoTotalBs.Text = SumaColumna(gridProductosElegidos, 5).ToString("##,##0.00");
                        _Literalbs = NumeroLiteral.ToCardinal(UtilFunciones.Sincomas(LblMontoTotalBs.Text));
                        LblMontoLiteral.Text = _Literalbs.ToUpper();
                        FuncionRecalculo();

                        // In the delivery branch the billing form is re-enabled only on success.
                        // After a validation message it stays disabled behind the open calculator.
                        frmFacturacion.Enabled = true;
                        frmCalculadora.Close();
                    }
                    else
                    {
                        MessageBox.Show("Cantidad no Valida para el Sistema, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    MessageBox.Show("la Cantidad no puede ser Nula, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                if (frmCalculadora.txtnumeros.Text != "")
                {
                    if (UtilFunciones.StringToTipoDouble(frmCalculadora.txtnumeros.Text) <= 9999)
                    {
                        int productoElegido = int.Parse(gridProductosElegidos.ActiveCell.Row.ToString());
                        // An empty breakdown for the requested quantity means the stock does not
                        // cover it.
                        var dtDesagregado = UtilFunciones.ConvertirListaDataTable(_FacturacionManager.DesagregadoProductosInsumos(Int32.Parse(frmCalculadora.txtnumeros.Text), gridProductosElegidos.Cell(productoElegido, 1).Text, _CodSuc, false));
                        if (dtDesagregado.Rows.Count > 0)
                        {
                            //--Validamos si el producto tiene extras
                            if (Convert.ToInt32(frmCalculadora.txtnumeros.Text) < Convert.ToInt32(gridProductosElegidos.Cell(productoElegido, 2).Text))
                            {
                                String strCodigoExtraAEliminar = gridProductosElegidos.Cell(productoElegido, 1).Text;
                                limpiarCodigosExtraDeProducto(strCodigoExtraAEliminar);
                                gridProductosElegidos.Cell(productoElegido, 14).Text = "";
                            }
                            gridProductosElegidos.Cell(productoElegido, 2).Text = frmCalculadora.txtnumeros.Text;
                            // Unlike the delivery branch, quitarEventos is called on the
                            // calculator before it closes.
                            frmCalculadora.quitarEventos();
                            var antigua = gridProductosElegidos.Cell(productoElegido, 4).Text;
                            var nueva = int.Parse(frmCalculadora.txtnumeros.Text);

                            // The product is not rounded here, but ToString("##,##0.00") still
                            // shows two decimals in column 5.
                            var total = UtilFunciones.StringToTipoDouble(antigua) * nueva;
                            gridProductosElegidos.Cell(productoElegido, 5).Text = total.ToString("##,##0.00");
                            LblMontoTotalBs.Text = SumaColumna(gridProductosElegidos, 5).ToString("##,##0.00");
                            _Literalbs = NumeroLiteral.ToCardinal(UtilFunciones.Sincomas(LblMontoTotalBs.Text));
                            LblMontoLiteral.Text = _Literalbs.ToUpper();
                            FuncionRecalculo();

                            frmCalculadora.Close();
                        }
                        else
                        {
                            // Finds the largest stocked quantity by asking for 1, 2, … up to the
                            // typed value and stopping at the first empty breakdown. For example,
                            // typing 5 when only 1 to 3 succeed yields 3, and 0 if even 1 fails.
                            var cantidadMaximaEnStock = 0;
                            for (int i = 1; i <= int.Parse(frmCalculadora.txtnumeros.Text); i++)
                            {
                                var dtDesagregado1 = UtilFunciones.ConvertirListaDataTable(_FacturacionManager.DesagregadoProductosInsumos(i, gridProductosElegidos.Cell(productoElegido, 1).Text, _CodSuc, false));
                                if (dtDesagregado1.Rows.Count <= 0)
                                {
                                    break;
                                }
                                else
                                {
                                    cantidadMaximaEnStock = i;
                                }
                            }
                            // Answering Yes applies the quantity despite the stock. Answering No
                            // leaves the grid unchanged and the calculator open.
                            if (MessageBox.Show("La cantidad maxima disponible en stock es de " + cantidadMaximaEnStock + "\n¿Desea Continuar con la venta de todas formas?", "Mensaje al Usuario", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                            {
                                gridProductosElegidos.Cell(productoElegido, 2).Text = frmCalculadora.txtnumeros.Text;
                                frmCalculadora.quitarEventos();
                                var antigua = gridProductosElegidos.Cell(productoElegido, 4).Text;
                                var nueva = int.Parse(frmCalculadora.txtnumeros.Text);

                                var total = UtilFunciones.StringToTipoDouble(antigua) * nueva;
                                gridProductosElegidos.Cell(productoElegido, 5).Text = total.ToString("##,##0.00");
                                LblMontoTotalBs.Text = SumaColumna(gridProductosElegidos, 5).ToString("##,##0.00");
                                _Literalbs = NumeroLiteral.ToCardinal(UtilFunciones.Sincomas(LblMontoTotalBs.Text));
                                LblMontoLiteral.Text = _Literalbs.ToUpper();
                                FuncionRecalculo();

                                frmCalculadora.Close();
                            }
                        }

                        // This re-enabling runs after both outcomes of the stock check, including
                        // a No answer. When the combo panel is visible, the invoice buttons are
                        // disabled again.
                        frmFacturacion.Enabled = true;

                        if (frmFacturacion.gbxCombo.Visible)
                        {
                            DeshabilitaBotonesFactura();
                        }
                    }
                    else
                    {
                        MessageBox.Show("Cantidad no Valida para el Sistema, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    MessageBox.Show("la Cantidad no puede ser Nula, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void BtnLimpiarTodo_Click(object sender, EventArgs e)
        {
            if (BtnLimpiarTodo.Text == "LIMPIAR TODO")
            {
                frmFacturacion.Enabled = false;
                frmSiNo = new SiNo();
                frmSiNo.btnsi.Click += BtnSiNo_Click;
                UtilFunciones.EjecutarForm(this.MdiParent, frmSiNo);
            }
            else
            {

                // QR data is requested only when ValidarProductoQR is true and the grid has
                // exactly one row, which BtnFacturaManual_Click treats as having no chosen
                // product.
                if (ValidarProductoQR() && gridProductosElegidos.Rows == 1)
                {
                    frmFacturacion.Enabled = false;
                    FrmDatosQR frm = new FrmDatosQR();
                    // The cashier's enabling number is read from the first row of _dtDatosCajero,
                    // so that table must hold at least one row.
                    frm.nroHabiliatcionCajero = (Convert.ToInt32(_dtDatosCajero.Rows[0]["NroHabilitacionCajero"]));
                    UtilFunciones.EjecutarForm(MdiParent, frm);
                }
                else
                {
                    MessageBox.Show("Solo puede elegir un producto con Transaccion QR, por favor elimine los productos de la misma para poder continuar.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void BtnMasOpciones_Click(object sender, EventArgs e)
        {
            CambiarEstadoDeBotones();
        }

        /// <summary>
        /// With the "ANULAR FACTURA" caption, a modal choice dialog runs first. The
        /// CancelaEliminacion, EliminaRegistro and AnularDoscasos flags are read only after it
        /// returns.
        /// </summary>
        private void BtnAnularFactura_Click(object sender, EventArgs e)
        {
            if (BtnAnularFactura.Text == "ANULAR FACTURA")
            {
                var eligeOpcionAnulacion = new EligeOpcionAnulacion();
                eligeOpcionAnulacion.ShowDialog();
                if (CancelaEliminacion == false)
                {
                    if (EliminaRegistro == false) //--Opción normal de anular factura
                    {
                        // AnularDoscasos false opens the normal void form. True opens the
                        // past-shift void form and resets the flag, so the next void defaults to
                        // the normal case.
                        if (AnularDoscasos == false)
                        {
                            AnulacionFactura frm = new AnulacionFactura();
                            UtilFunciones.EjecutarForm(this.MdiParent, frm);
                            this.Enabled = false;
                        }
                        else //-- Opción anular factura turno pasado
                        {
                            AnulacionFacturaTurnoPasado frm = new AnulacionFacturaTurnoPasado();
                            UtilFunciones.EjecutarForm(this.MdiParent, frm);
                            this.Enabled = false;
                            AnularDoscasos = false;
                        }
                    }
                    else //--Eliminar registro en factura anulada
                    {
                        // The remove-record path disables this form before opening
                        // EliminacionRegistroFactura, while the void paths disable it after.
                        this.Enabled = false;
                        EliminacionRegistroFactura frm = new EliminacionRegistroFactura();
                        UtilFunciones.EjecutarForm(this.MdiParent, frm);
                    }
                }
            }
            else
            {
                // Any other caption starts external-voucher redemption. It empties the QR and
                // company-product tables, resets IdProductoQR, clears the grid, restores black
                // totals, and opens ValesExternos with btnCanjear wired to
                // btnCanjearValesExternos_Click.
                frmFacturacion.DtEmpresaProductoFactura.Rows.Clear();
                frmFacturacion.IdProductoQR = 0;
                frmFacturacion.DtEmpresaproducto.Rows.Clear();
                LimpiaGrilla();
                LblMontoTotalBs.ForeColor = System.Drawing.Color.Black;
                LblMontoLiteral.ForeColor = System.Drawing.Color.Black;
                LblTotal.ForeColor = System.Drawing.Color.Black;
                lblLiteral.ForeColor = System.Drawing.Color.Black;
                frmExternosQR = new ValesExternos();
                frmExternosQR.btnCanjear.Click += btnCanjearValesExternos_Click;
                frmFacturacion.Enabled = false;
                UtilFunciones.EjecutarForm(MdiParent, frmExternosQR);
                BtnFacturacionQR.Enabled = true;
            }

        }

        private void BtnFacturaManual_Click(object sender, EventArgs e)
        {
            // A manual invoice needs at least one product line, meaning more than the single row
            // the grid keeps.
            if (gridProductosElegidos.Rows > 1)
            {
                FacturaContingencia frm = new FacturaContingencia();
                UtilFunciones.EjecutarForm(this.MdiParent, frm);
                // The static Costo is set from the displayed total after the form is opened, and
                // Facturar.Grilla is pointed at this form's grid.
                FacturaContingencia.Costo = UtilFunciones.StringToTipoDouble(LblMontoTotalBs.Text);
                Facturar.Grilla = gridProductosElegidos;
                Facturar.Grilla.Rows = gridProductosElegidos.Rows;
                Facturar.Grilla.Cols = gridProductosElegidos.Cols;
                this.Enabled = false;
            }
            else
            {
                MessageBox.Show("Primero debe selecionar al menos un producto", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        private void BtnPostPago_Click(object sender, EventArgs e)
        {
            // The "POST PAGO" caption opens ReservasyDelivery. It then marks the sale concluded
            // and runs btonAceptar_Click with a fresh Facturar.
            if (BtnPostPago.Text == "POST PAGO")
            {
                this.Enabled = false;
                ReservasyDelivery frm = new ReservasyDelivery();
                UtilFunciones.EjecutarForm(this.MdiParent, frm);
                Facturar.VentaConcluida = true;
                frmFacturar = new Facturar();
                btonAceptar_Click(sender, e);
            }
            else
            {
                // Any other caption marks the delivery order as not in use and cuts the grid to
                // one row before btonAceptar_Click runs. It then clears the delivery flags and
                // restores the sale buttons.
                _ClientesDeliveryManager.UpdateUsoDelivery(NumeroPedidoDelivery, false);
                Facturar.VentaConcluida = true;
                frmFacturar = new Facturar();
                gridProductosElegidos.Rows = 1;
                btonAceptar_Click(sender, e);
                CajeroVendeDelivery = false;
                varDelivery = false;
                frmFacturacion.BtnFacturacionQR.Visible = true;
                BanderitaDelivery = false;
                BtnFacturacionQR.Visible = false;

                HabilitaBotones();
                frmFacturacion.BtnFacturacion.Enabled = false;
                frmFacturacion.BtnCambiarCantidad.Enabled = true;
                frmFacturacion.BtnAnularFactura.Enabled = true;
                frmFacturacion.BtnAnularItem.Enabled = true;
                frmFacturacion.BtnLimpiarTodo.Enabled = true;
                frmFacturacion.BtnMasOpciones.Enabled = true;
                frmFacturacion.BtnPostPago.Enabled = true;

            }
        }

        /// <summary>
        /// Returns to the delivery client screen and hides the billing form. With a client
        /// assigned, the data form is opened; otherwise the edit form is opened, which also gets
        /// the zone text and the address table.
        /// </summary>
        private void BtnRetornaDelivery_Click(object sender, EventArgs e)
        {
            if (CLienteAsignado)
            {
                ClientesDeliveryDatos frm = new ClientesDeliveryDatos();
                frm.ControlBox = false;
                frm.CodDelivery = ClientesDeliveryDto.CodDelivery;
                frm.Telefono = DireccionesDeliveryDto.Telefono;
                frm.CodZona = CodZona;
                frm.DireccionDeliveryId = DireccionesDeliveryDto.DireccionDeliveryId;
                var resultado = _ClientesDeliveryManager.ObtieneDatosClienteDelivery(ClientesDeliveryDto.CodDelivery, _CodSuc);
                frm.DtClienteDelivery = UtilFunciones.ConvertirListaDataTable(resultado);
                UtilFunciones.EjecutarForm(this.MdiParent, frm);
                // BanderitaDelivery ends up true after both assignments.
                BanderitaDelivery = false;
                BanderitaDelivery = true;
                this.Hide();
            }
            else
            {
                ClientesDeliveryModif frmCliDelModif = new ClientesDeliveryModif();
                frmCliDelModif.ControlBox = false;
                frmCliDelModif.CodDelivery = ClientesDeliveryDto.CodDelivery;
                frmCliDelModif.Telefono = DireccionesDeliveryDto.Telefono;
                frmCliDelModif.CodZona = CodZona;
                frmCliDelModif.TextoZona = varZona;
                frmCliDelModif.DireccionDeliveryId = DireccionesDeliveryDto.DireccionDeliveryId;
                var resultado = _ClientesDeliveryManager.ObtieneDatosClienteDelivery(ClientesDeliveryDto.CodDelivery, _CodSuc);
                frmCliDelModif.DtClienteDelivery = UtilFunciones.ConvertirListaDataTable(resultado);
                frmCliDelModif.DtDireccionesDelivery = _ClientesDeliveryManager.ObtieneDatosDireccionesDelivery(ClientesDeliveryDto.CodDelivery, _CodSuc);
                UtilFunciones.EjecutarForm(this.MdiParent, frmCliDelModif);
                BanderitaDelivery = false;
                BanderitaDelivery = true;
                this.Hide();
            }
            // Both paths clear the client assignment and the invoice-from-delivery flag once the
            // client form is opened.
            CLienteAsignado = false;
            FacturarDesdeClienteDelivery = false;
        }

        private void botnClose_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Computes the discounted net total for the "01" discount code. The discount is TotalVenta
        /// times txtPorcentaje / 100, rounded to 2. If the text form of that value shows more than
        /// two decimals and the third is below 6, the value is cut to two decimals; otherwise
        /// decimal.Round, which by default rounds halves to even, applies.
        /// </summary>
        public void Descontar()
        {
            var PorcentajeDescto = Math.Round(frmFacturar.TotalVenta * UtilFunciones.StringToTipoDouble(frmFacturar.txtPorcentaje.Text) / 100, 2);
            // The split uses '.', while ToString follows the current culture. With a comma
            // separator only one part results and the cutting step is skipped.
            string[] numero = PorcentajeDescto.ToString().Split('.');
            if (numero.Length > 1 && numero[1].Length > 2)
            {
                // Example: "12.345" gives "345", and since 5 < 6 the value becomes 12.34. "12.347"
                // is left for decimal.Round and becomes 12.35.
                string valor = numero[1].Substring(0, 3);
                if (valor.Length == 3)
                {
                    if (Convert.ToInt32(valor.Substring(valor.Length - 1)) < 6)
                    {
                        PorcentajeDescto = Convert.ToDouble(numero[0].ToString() + "." + numero[1].Substring(0, 2).ToString());
                    }
                }
            }
            PorcentajeDescto = Double.Parse(decimal.Round(decimal.Parse(PorcentajeDescto.ToString()), 2).ToString());
            // The net total is written to txtTotal_Neto. For example, a total of 100 with 15
            // percent gives 85.00.
            var TotalConDescuento = frmFacturar.TotalVenta - PorcentajeDescto;

            frmFacturar.txtTotal_Neto.Text = TotalConDescuento.ToString("##,##0.00");
        }

        /// <summary>
        /// With the "FACTURA  CION" caption, it checks the sale and opens Facturar. With any other
        /// caption it resets the QR tables and opens the product-voucher form, whose print button
        /// runs btnimprimir_Click.
        /// </summary>
        private void EjecutarBtnFacturacion(object sender, EventArgs e)
        {

            if (BtnFacturacion.Text == "FACTURA  CION")
            {
                //--Verificamos que el monto a facturar no sea NULO ni CERO
                if (String.IsNullOrWhiteSpace(LblMontoTotalBs.Text) == true || Convert.ToDouble(LblMontoTotalBs.Text) == 0)
                {
                    MessageBox.Show("No puede Facturar Monto Cero (0), por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                //--Verificar si el cajero sigue habilitado
                if (_dtDatosCajero.Rows.Count > 0)
                {
                    // An empty result from VerificaCajeroHabiltado means the cashier closed the
                    // register on another terminal. The handler then shows the cashier's name,
                    // exits through BtnSalir and stops.
                    if (!(_FacturacionManager.VerificaCajeroHabiltado(Convert.ToInt32(_dtDatosCajero.Rows[0]["NroHabilitacionCajero"]), _CodSuc).Count > 0))
                    {
                        if (_dtDatosCajero.Rows.Count > 0)
                        {
                            if (_dtDatosCajero.Rows.Count > 0)
                            {
                                MessageBox.Show("El cajero " + _dtDatosCajero.Rows[0]["NombreCompleto"].ToString() + " ya cerro caja en otra terminal, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else
                            {
                                MessageBox.Show("El cajero ya cerro caja en otra terminal, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        else
                        {
                            MessageBox.Show("El cajero ya cerro caja en otra terminal, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        BtnSalir.PerformClick();
                        return;
                    }
                }

                // If the soft-drink product check fails, nothing more happens here.
                if (ValidaProductosConRefresco() == false)
                {
                    return;
                }
                // Without any product line the button does nothing and shows no message.
                if (gridProductosElegidos.Rows > 1)
                {
                    this.Enabled = false;
                    // A new Facturar is built only after a concluded sale, using the first
                    // dosification row and its "Actual" number. Otherwise the existing frmFacturar
                    // is reused with its state.
                    if (Facturar.VentaConcluida)
                    {
                        frmFacturar = new Facturar();
                        frmFacturar.DtDosificacion = DtDosificaciones;

                        DtDosificaciones.Rows[0]["NumAutorizacion"].ToString();
                        frmFacturar.fac.Text = DtDosificaciones.Rows[0]["Actual"].ToString();
                        if (FormaPagoDeliveryDto != null)
                        {
                            frmFacturar.FormaPagoDeliveryDto = FormaPagoDeliveryDto;
                        }
                    }

                    if (TipoDocumentoIdentidad > 0)
                    {
                        Facturar.TipoDocumentoIdentidad = TipoDocumentoIdentidad;
                    }

                    //--Si se quiere pasar el monto por parámetro
                    frmFacturar.TotalVenta = UtilFunciones.StringToTipoDouble(LblMontoTotalBs.Text);

                    // AtencionDelivery runs before the accept, cancel and closing handlers are
                    // attached.
                    frmFacturar.AtencionDelivery();
                    frmFacturar.btonAceptar.Click += btonAceptar_Click;
                    frmFacturar.btonCancelar.Click += btonCancelar_Click;

                    frmFacturar.FormClosing += Facturar_FormClosing;

                    // A nonzero table number copies the table's client name into name, business
                    // name and NIT combo, and its NIT into both ID boxes.
                    if (frmFacturacion.NroMesa != 0)
                    {
                        frmFacturar.NroMesa = frmFacturacion.NroMesa;
                        frmFacturar.txtNombre.Text = frmFacturacion.nombreCliente;
                        frmFacturar.txtRazonSocial.Text = frmFacturacion.nombreCliente;
                        frmFacturar.cmbNIT.Text = frmFacturacion.nombreCliente;
                        frmFacturar.txtCi.Text = frmFacturacion.nitCliente;
                        frmFacturar.txtNit.Text = frmFacturacion.nitCliente;
                        frmFacturar.DtMesa = frmFacturacion.DtMesa;
                    }

                    //--Logica para el caso de cajero con zona por delivery
                    string terminal = System.Environment.MachineName;
                    // The cashier row is read by the logged-in user id.
                    string codigoCajero = Principal.idUsuarioPrincipal;
                    DataTable cajero = _FacturacionManager.ObtenerDatosDeCajero(codigoCajero, _CodSuc);

                    if (cajero.Rows.Count > 0)
                    {
                        // An empty terminal is claimed for this machine, both in storage and in
                        // the local row, so the comparison below passes.
                        if (cajero.Rows[0]["Terminal"].ToString() == "")
                        {
                            _FacturacionManager.ActualizaTerminalCajero(codigoCajero, _CodSuc, terminal);
                            cajero.Rows[0]["Terminal"] = terminal;
                        }

                        // On the cashier's own terminal the form starts in invoicing mode.
                        // Delivery sales from a point of sale other than "02" that are not
                        // post-paid are switched to reservation with the mode group locked.
                        if (cajero.Rows[0]["Terminal"].ToString().TrimEnd() == terminal)
                        {
                            frmFacturar.rbtFacturar.Checked = true;
                            frmFacturar.btonRegistrar.Visible = false;
                            frmFacturar.btonAceptar.Visible = true;
                            frmFacturar.gbxPrioridadDelivery.Visible = false;

                            if (cajero.Rows[0]["CodPuntoDeVenta"].ToString().TrimEnd() != "02" && (varDelivery == true) && (PostPagoaDelivery == false))
                            {
                                frmFacturar.gbxModo.Enabled = false;
                                frmFacturar.rbtFacturar.Checked = false;
                                frmFacturar.rbtReservaPedido.Checked = true;
                                frmFacturar.rbtFacturar_CheckedChanged(sender, e);
                            }
                        }
                        else
                        {
                            // On another terminal, or with no cashier row, the mode group is
                            // hidden.
                            MessageBox.Show("Este Cajero ya Inicio Sesión en la Terminal " + cajero.Rows[0]["Terminal"].ToString().TrimEnd());
                            frmFacturar.gbxModo.Visible = false;
                        }
                    }
                    else
                    {
                        frmFacturar.gbxModo.Visible = false;
                    }

                    if (_EsPedidoEmpresaDelivery)
                    {
                        frmFacturar.EsPedidoEmpresaDelivery = true;
                    }

                    UtilFunciones.EjecutarForm(this.MdiParent, frmFacturar);

                    // The total is set again after the form is shown, and the displayed total is
                    // taken from the label.
                    frmFacturar.TotalVenta = UtilFunciones.StringToTipoDouble(LblMontoTotalBs.Text);
                    frmFacturar.txtTotal.Text = UtilFunciones.StringToTipoDouble(LblMontoTotalBs.Text).ToString();

                    // Only discount code "01" on the delivery payment uses Descontar. Every other
                    // case rounds the discount to 2 and subtracts it.
                    if (frmFacturar.FormaPagoDeliveryDto != null && (frmFacturar.FormaPagoDeliveryDto.CodDescuento != null && frmFacturar.FormaPagoDeliveryDto.CodDescuento.Trim() == "01"))
                    {
                        Descontar();
                    }
                    else
                    {
                        var dblElPorcentajeDescuento = Math.Round(frmFacturar.TotalVenta * UtilFunciones.StringToTipoDouble(frmFacturar.txtPorcentaje.Text) / 100, 2);
                        var dblTotalConDescuento = frmFacturar.TotalVenta - dblElPorcentajeDescuento;

                        frmFacturar.txtTotal_Neto.Text = dblTotalConDescuento.ToString("##,##0.00");
                    }

                    var apagarconvales = 0.0;

                    frmFacturar.PosicionInicial();
                    // Each row of GrillaValesQR from 1 to Rows-1 is passed to AsignaVale as a
                    // voucher, with the amount from column 4, the code from column 1 twice, and
                    // column 8.
                    if (ValorValeQR != 0)
                    {
                        for (int i = 1; i <= GrillaValesQR.Rows - 1; i++)
                        {
                            frmFacturar.AsignaVale(GrillaValesQR.Cell(i, 4).SingleValue, GrillaValesQR.Cell(i, 1).Text, GrillaValesQR.Cell(i, 1).Text, GrillaValesQR.Cell(i, 8).Text);
                            apagarconvales = apagarconvales + GrillaValesQR.Cell(i, 4).SingleValue;
                        }
                    }

                    // RadioButonCheckedChanged runs only for a reused Facturar.
                    if (Facturar.VentaConcluida == false)
                    {
                        frmFacturar.RadioButonCheckedChanged();
                    }

                    // The Facturar statics receive this form's product grid, the QR grids, the
                    // company-product table and the QR product id.
                    Facturar.Grilla = gridProductosElegidos;
                    Facturar.Grilla.Rows = gridProductosElegidos.Rows;
                    Facturar.Grilla.Cols = gridProductosElegidos.Cols;
                    Facturar.gridQR = gridQR;
                    Facturar.gridPagoQR = gridPagoQR;
                    Facturar.DtEmpresaProducto = frmFacturacion.DtEmpresaproducto;
                    Facturar.IdProductoQR = frmFacturacion.IdProductoQR;

                    // For a QR payment, the whole total is entered as a card payment through
                    // BtonTarjeta_Click and btonAgregar_Click, and the payment inputs are then
                    // locked.
                    if (PagoQR)
                    {
                        Facturar.frmFacturar.PagosQR = frmFacturacion.PagoQR;
                        Facturar.frmFacturar.dtPagosQR = this.DtPagoQrFactura;

                        Facturar.frmFacturar.btonTarjeta.Enabled = false;
                        Facturar.frmFacturar.btonEfectivo.Enabled = false;
                        Facturar.frmFacturar.btonCuentasPorCobrar.Enabled = false;
                        Facturar.frmFacturar.btonCambiarMoneda.Enabled = false;
                        Facturar.frmFacturar.BtonTarjeta_Click(sender, e);
                        Facturar.frmFacturar.txtMontoBs.Text = LblMontoTotalBs.Text;
                        Facturar.frmFacturar.btonAgregar_Click(sender, e);
                        Facturar.frmFacturar.txtMontoBs.Enabled = false;
                        Facturar.frmFacturar.btonAgregar.Enabled = false;
                        Facturar.frmFacturar.groupBox4.Enabled = false;
                    }

                    // PagoQR is reset on every pass, so the next sale starts without QR payment.
                    PagoQR = false;

                    // Company delivery orders hide Facturar and go straight to its delivery-client
                    // handler.
                    if (_EsPedidoEmpresaDelivery)
                    {
                        frmFacturar.Visible = false;
                        frmFacturar.EsPedidoEmpresaDelivery = true;
                        frmFacturar.btonClientesDelivery_Click(sender, e);
                    }

                    if (EsValeExterno)
                    {
                        Facturar.frmFacturar.CargaDAtosClienteValeExterno(sender, e);
                    }
                }
            }
            else
            {
                frmFacturacion.DtEmpresaProductoFactura.Rows.Clear();
                frmFacturacion.IdProductoQR = 0;
                frmFacturacion.DtEmpresaproducto.Rows.Clear();
                frmDatosValeProd = new DatosValeProducto();
                frmDatosValeProd.btnimprimir.Click += btnimprimir_Click;
                UtilFunciones.EjecutarForm(MdiParent, frmDatosValeProd);
            }
        }
    }
}
