/*
 * Handles the payment side of the Facturar form: picking cash, card or QR, entering and removing
 * payment rows in grdPagos, switching currency, applying discounts and confirming the sale. Each
 * payment-method routine marks the chosen button, selects the matching grid row, sets
 * _ButtonVariable and pre-fills txtMontoBs with the balance still owed, txtTotal minus
 * txtEntregado. When contadorEmpresas is above one, a sale cannot be split between cash and
 * card/QR. The discount routines rewrite the net total and copy it into the first card/QR row.
 * Accepting either starts the QR flow when _FormaPagoId is 1 or runs GrabarFactura, which checks
 * the cashier, saves the sale and then clears shared tables and static flags.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Soltenix.App.Formularios
{
    public partial class Facturar : Form
    {
        /// <summary>
        /// Checks the address only when the box holds text, so an empty email is allowed. A badly
        /// formed address is cleared after the warning so it cannot be saved.
        /// </summary>
        private void txtEmail_Leave(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtEmail.Text) && !Soltenix.Comun.Utils.UtilFunciones.ValidaEmail(this.txtEmail.Text.Trim()))
            {
                MessageBox.Show("El formato de correo no es valido, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.txtEmail.Text = "";
            }
        }

        /// <summary>
        /// Backspace key of the on-screen keypad, which works on whatever TextBox was stored in
        /// senderaux. It does nothing when no box is stored or while billing a delivery company's
        /// sale.
        /// </summary>
        private void btonRetroceso_Click(object sender, EventArgs e)
        {
            if (this.senderaux == null || this._FacturarEmpresaDelivery)
                return;
            string texto = ((TextBox)this.senderaux).Text;
            // Removes one trailing character, e.g. "123" becomes "12". An empty box is left as it
            // is, so Substring never gets a negative length.
            if (texto.Length > 0)
                ((TextBox)this.senderaux).Text = texto.Substring(0, texto.Length - 1);
            // Called after every keypad edit so that the state indicefinal keeps follows the new
            // text before focus goes back to the box.
            this.indicefinal();
            ((TextBox)this.senderaux).Focus();
        }

        /// <summary>
        /// Clear key of the keypad. It has the same guards as the backspace key and empties the
        /// stored box completely.
        /// </summary>
        private void btonC_Click(object sender, EventArgs e)
        {
            if (this._FacturarEmpresaDelivery || this.senderaux == null)
                return;
            ((TextBox)this.senderaux).Text = "";
            this.indicefinal();
            ((TextBox)this.senderaux).Focus();
        }

        /// <summary>
        /// Sets TipoMetodoPago to 2 for card and unlocks the card-number group before running the
        /// shared card logic.
        /// </summary>
        public void BtonTarjeta_Click(object sender, EventArgs e)
        {
            this.TipoMetodoPago = 2;
            this.gbxNroTarjeta.Enabled = true;
            this.PagoTarjeta();
        }

        /// <summary>
        /// Card/QR selection used for delivery-company sales. It matches PagoTarjeta except that it
        /// leaves the amount boxes' contents and enabled state as they are, and only overwrites
        /// txtMontoBs when a balance is still owed.
        /// </summary>
        private void PagoTarjetaEmpresaDelivery()
        {
            // Balance is computed before EliminarDescuento and SumaValesGrid run, so it reflects
            // the totals as they were when the button was pressed.
            double saldo = Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(this.txtTotal.Text) - Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(this.txtEntregado.Text);
            // With products from more than one company, cash may not be combined with card. Grid
            // rows start at 1, column 1 holds the payment type and column 4 its amount.
            if (this.contadorEmpresas > 1)
            {
                double totalEfectivo = 0.0;
                for (int index = 1; index <= this.grdPagos.Rows - 1; ++index)
                {
                    if (this.grdPagos.Cell(index, 1).Text.Trim() == "EFECTIVO")
                        totalEfectivo += this.grdPagos.Cell(index, 4).SingleValue;
                }
                // Blocks only a partial cash payment. Example: TotalVenta 100 with an existing
                // cash row of 40 gives 0 < 40 < 100, which is refused. Cash of 0 or of the full
                // 100 lets the switch go ahead.
                if (totalEfectivo < this.TotalVenta && totalEfectivo > 0.0)
                {
                    MessageBox.Show("no puede Realizar el cobro combinado por haber Productos de Otras Empresas", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            this.EliminarDescuento();
            this.btonEfectivo.BackColor = Color.WhiteSmoke;
            this.btonTarjeta.BackColor = Color.DodgerBlue;
            // Selects the first card or QR row so later edits land on it. If there is no such row,
            // the selection is left unchanged.
            for (int index = 1; index <= this.grdPagos.Rows - 1; ++index)
            {
                if (this.grdPagos.Cell(index, 1).Text.Trim() == "TARJETA" || this.grdPagos.Cell(index, 1).Text.Trim() == this._TextoPagoQR)
                {
                    this.grdPagos.Range(index, 1, index, 2).SelectCells();
                    break;
                }
            }
            // Value 2 marks card mode, and the currency button is disabled because card payments
            // are entered in Bs only.
            this._ButtonVariable = 2;
            this.btonCambiarMoneda.Enabled = false;
            this.Moneda = false;
            this.SumaValesGrid();
            // Example: total 100 and delivered 60 puts 40.00 in txtMontoBs. When nothing is owed,
            // the field keeps whatever it held.
            if (!(saldo > 0.0))
                return;
            this.txtMontoBs.Text = saldo.ToString("##,##0.00");
            this.txtCambio.Text = "";
        }

        /// <summary>
        /// Variant of the card selection that looks only for the QR payment row. It does not look
        /// for a row typed TARJETA, while the combined-payment check still counts cash rows.
        /// </summary>
        private void PagoTarjetaPagosQr()
        {
            double saldo = Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(this.txtTotal.Text) - Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(this.txtEntregado.Text);
            if (this.contadorEmpresas > 1)
            {
                double totalEfectivo = 0.0;
                for (int index = 1; index <= this.grdPagos.Rows - 1; ++index)
                {
                    if (this.grdPagos.Cell(index, 1).Text.Trim() == "EFECTIVO")
                        totalEfectivo += this.grdPagos.Cell(index, 4).SingleValue;
                }
                if (totalEfectivo < this.TotalVenta && totalEfectivo > 0.0)
                {
                    MessageBox.Show("no puede Realizar el cobro combinado por haber Productos de Otras Empresas", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            this.EliminarDescuento();
            this.btonEfectivo.BackColor = Color.WhiteSmoke;
            this.btonTarjeta.BackColor = Color.DodgerBlue;
            for (int index = 1; index <= this.grdPagos.Rows - 1; ++index)
            {
                if (this.grdPagos.Cell(index, 1).Text.Trim() == this._TextoPagoQR)
                {
                    this.grdPagos.Range(index, 1, index, 2).SelectCells();
                    break;
                }
            }
            this._ButtonVariable = 2;
            this.btonCambiarMoneda.Enabled = false;
            this.Moneda = false;
            this.SumaValesGrid();
            if (!(saldo > 0.0))
                return;
            this.txtMontoBs.Text = saldo.ToString("##,##0.00");
            this.txtCambio.Text = "";
        }

        /// <summary>
        /// Main card/QR selection. It applies the same multi-company guard, drops any discount, and
        /// switches the amount entry to Bs only, with the USD box disabled.
        /// </summary>
        private void PagoTarjeta()
        {
            double saldo = Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(this.txtTotal.Text) - Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(this.txtEntregado.Text);
            if (this.contadorEmpresas > 1)
            {
                double totalEfectivo = 0.0;
                for (int index = 1; index <= this.grdPagos.Rows - 1; ++index)
                {
                    if (this.grdPagos.Cell(index, 1).Text.Trim() == "EFECTIVO")
                        totalEfectivo += this.grdPagos.Cell(index, 4).SingleValue;
                }
                if (totalEfectivo < this.TotalVenta && totalEfectivo > 0.0)
                {
                    MessageBox.Show("no puede Realizar el cobro combinado por haber Productos de Otras Empresas", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            this.EliminarDescuento();
            this.btonEfectivo.BackColor = Color.WhiteSmoke;
            this.btonTarjeta.BackColor = Color.DodgerBlue;
            for (int index = 1; index <= this.grdPagos.Rows - 1; ++index)
            {
                if (this.grdPagos.Cell(index, 1).Text.Trim() == "TARJETA" || this.grdPagos.Cell(index, 1).Text.Trim() == this._TextoPagoQR)
                {
                    this.grdPagos.Range(index, 1, index, 2).SelectCells();
                    break;
                }
            }
            this._ButtonVariable = 2;
            this.btonCambiarMoneda.Enabled = false;
            // Both amount boxes are emptied and Bs entry is forced, with Moneda false, so a
            // previous USD entry cannot carry over into a card payment.
            this.txtMontoBs.Text = "";
            this.txtMontoUs.Text = "";
            this.txtMontoBs.Enabled = true;
            this.txtMontoUs.Enabled = false;
            this.Moneda = false;
            this.txtMontoBs.Focus();
            this.SumaValesGrid();
            // Pre-fills the remaining balance, e.g. total 250 and delivered 200 gives 50.00.
            // SelectAll then lets the cashier type over it directly.
            if (saldo > 0.0)
            {
                this.txtMontoBs.Text = saldo.ToString("##,##0.00");
                this.txtCambio.Text = "";
            }
            this.txtMontoBs.SelectAll();
        }

        /// <summary>
        /// Cash selection without touching gbxNroTarjeta, unlike the button handler below.
        /// </summary>
        private void ButtonContado_Click2()
        {
            this.TipoMetodoPago = 1;
            this.PagoEfectivo();
        }

        private void BtonEfectivo_Click(object sender, EventArgs e)
        {
            this.TipoMetodoPago = 1;
            this.gbxNroTarjeta.Enabled = false;
            this.PagoEfectivo();
        }

        /// <summary>
        /// Returns false and warns when the payment rows mix methods in a way that is not allowed.
        /// Callers are expected to stop saving on false.
        /// </summary>
        private bool ValidarPagoMixto()
        {
            // Outside a vale redemption, any grid with more than its first row is refused.
            if (this.grdPagos.Rows > 1 && !Facturacion.EsVale)
            {
                MessageBox.Show("No se acepta pagos mixtos, por favor revise", "Mensaje al Usuario");
                return false;
            }
            // In a vale redemption with two or more payment rows, the counter starts at 1 and goes
            // up for each row whose type lacks "VALE". Example: rows VALE and EFECTIVO give 2,
            // which is refused. Rows VALE and VALE stay at 1, which is accepted.
            if (Facturacion.EsVale && this.grdPagos.Rows > 2)
            {
                int contadorPagos = 1;
                for (int index = 1; index <= this.grdPagos.Rows - 1; ++index)
                {
                    if (!this.grdPagos.Cell(index, 1).Text.Trim().Contains("VALE"))
                        ++contadorPagos;
                }
                if (contadorPagos > 1)
                {
                    MessageBox.Show("No se acepta pagos mixtos en canje de Vale, por favor revise", "Mensaje al Usuario");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Cash selection. It mirrors the card guard: with several companies, a partial card/QR
        /// payment already in the grid blocks switching to cash.
        /// </summary>
        public void PagoEfectivo()
        {
            if (this.contadorEmpresas > 1)
            {
                double totalTarjetaQr = 0.0;
                for (int index = 1; index <= this.grdPagos.Rows - 1; ++index)
                {
                    if (this.grdPagos.Cell(index, 1).Text.Trim() == "TARJETA" || this.grdPagos.Cell(index, 1).Text.Trim() == this._TextoPagoQR)
                        totalTarjetaQr += this.grdPagos.Cell(index, 4).SingleValue;
                }
                // Example: TotalVenta 80 with a card row of 30 is refused. A card row of 80 or
                // none at all is allowed.
                if (totalTarjetaQr < this.TotalVenta && totalTarjetaQr > 0.0)
                {
                    MessageBox.Show("no puede Realizar el cobro combinado por haber Productos de Otras Empresas", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            this.EliminarDescuento();
            this.btonEfectivo.BackColor = Color.DodgerBlue;
            this.btonTarjeta.BackColor = Color.WhiteSmoke;
            for (int index = 1; index <= this.grdPagos.Rows - 1; ++index)
            {
                if (this.grdPagos.Cell(index, 1).Text.Trim() == "EFECTIVO")
                {
                    this.grdPagos.Range(index, 1, index, 2).SelectCells();
                    break;
                }
            }
            // Value 1 marks cash mode. Card number fields are cleared because they belong only to
            // card payments, and currency switching is re-enabled for cash.
            this._ButtonVariable = 1;
            this.txtMontoUs.Enabled = false;
            this.txtMontoBs.Text = "";
            this.txtMontoUs.Text = "";
            this.txtNroTarjetaInicial.Text = "";
            this.txtNroTarjetaFinal.Text = "";
            this.btonCambiarMoneda.Enabled = true;
            this.txtMontoBs.Focus();
            this.Moneda = false;
            this.SumaValesGrid();
            // Unlike the card routines, the balance is taken after SumaValesGrid has run, so any
            // vale totals it updates are already included.
            double saldo = Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(this.txtTotal.Text) - Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(this.txtEntregado.Text);
            if (saldo > 0.0)
                this.txtMontoBs.Text = saldo.ToString("##,##0.00");
            this.txtMontoBs.SelectAll();
        }

        /// <summary>
        /// Cash selection for delivery-company sales. Its guard counts only TARJETA rows, not QR
        /// rows, and it leaves the amount boxes' enabled state and currency button as they are.
        /// </summary>
        public void PagoEfectivoEmpresaDelivery()
        {
            if (this.contadorEmpresas > 1)
            {
                double totalTarjeta = 0.0;
                for (int index = 1; index <= this.grdPagos.Rows - 1; ++index)
                {
                    if (this.grdPagos.Cell(index, 1).Text.Trim() == "TARJETA")
                        totalTarjeta += this.grdPagos.Cell(index, 4).SingleValue;
                }
                if (totalTarjeta < this.TotalVenta && totalTarjeta > 0.0)
                {
                    MessageBox.Show("no puede Realizar el cobro combinado por haber Productos de Otras Empresas", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            this.EliminarDescuento();
            this.btonEfectivo.BackColor = Color.DodgerBlue;
            this.btonTarjeta.BackColor = Color.WhiteSmoke;
            for (int index = 1; index <= this.grdPagos.Rows - 1; ++index)
            {
                if (this.grdPagos.Cell(index, 1).Text.Trim() == "EFECTIVO")
                {
                    this.grdPagos.Range(index, 1, index, 2).SelectCells();
                    break;
                }
            }
            this._ButtonVariable = 1;
            this.txtNroTarjetaInicial.Text = "";
            this.txtNroTarjetaFinal.Text = "";
            this.Moneda = false;
            this.SumaValesGrid();
            double saldo = Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(this.txtTotal.Text) - Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(this.txtEntregado.Text);
            if (!(saldo > 0.0))
                return;
            this.txtMontoBs.Text = saldo.ToString("##,##0.00");
        }

        public void btonBuscar_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Toggles between Bs entry (Moneda false) and USD entry (Moneda true). Both boxes are
        /// cleared on each switch so an amount typed in one currency is never read as the other.
        /// </summary>
        private void btonCambiarMoneda_Click(object sender, EventArgs e)
        {
            if (this.Moneda)
            {
                this.txtMontoBs.Text = "";
                this.txtMontoUs.Text = "";
                this.txtMontoBs.Enabled = true;
                this.txtMontoUs.Enabled = false;
                this.Moneda = false;
                this.txtMontoBs.Focus();
            }
            else
            {
                this.txtMontoBs.Text = "";
                this.txtMontoUs.Text = "";
                this.txtMontoBs.Enabled = false;
                this.txtMontoUs.Enabled = true;
                this.Moneda = true;
                this.txtMontoUs.Focus();
            }
        }

        /// <summary>
        /// Adds the typed amount as a payment row. A pending unknown client (_NoEncontrado 1) is
        /// looked up first so the client data is present before any payment is recorded.
        /// </summary>
        public void btonAgregar_Click(object sender, EventArgs e)
        {
            if (this._NoEncontrado == 1)
                this.ConsultaClientesEventual();
            // The non-short-circuit | evaluates both checks, so a row is added when either the Bs
            // or the USD box has text.
            if (this.txtMontoBs.Text != "" | this.txtMontoUs.Text != "")
            {
                // For a contingency invoice the Bs amount is forced to the full total, so the
                // payment always covers the invoice exactly.
                if (Facturar.EsFacturaContingencia)
                    this.txtMontoBs.Text = this.txtTotal.Text;
                this.AgregaValor();
                this.txtMontoBs.SelectAll();
            }
            this.btonAceptar.Enabled = true;
            // Discount controls are refreshed only when this is not a delivery post-payment. Any
            // discount is then dropped, so it has to be applied again after payments change.
            if (!Facturacion.PostPagoaDelivery)
                this.HabilitaDeshabilitaDescuentos();
            this.EliminarDescuento();
        }

        /// <summary>
        /// Removes the payment row under the active cell. The grid is unlocked only for the removal
        /// and locked again so users cannot edit cells directly.
        /// </summary>
        private void btonBorrarRegSuc_Click(object sender, EventArgs e)
        {
            if (!this._FacturarEmpresaDelivery)
            {
                this.grdPagos.Locked = false;
                int Fila = (int)this.grdPagos.ActiveCell.Row;
                this.EliminaTipoPago(Fila);
                this.grdPagos.Locked = true;
                // A positive _FormaPagoId means the payment came from a delivery client's payment
                // method. Removing it re-enables the client boxes, and the id is reset so the next
                // row starts clean.
                if (this._FormaPagoId > 0)
                    this.HabilitaCajasClienteDelivery();
                this._FormaPagoId = 0;
            }
            else
            {
                MessageBox.Show("No se puede eliminar el registro por ser venta de Empresa Delivery.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Discounts are refused while the reservation button is visible, because they are allowed
        /// only at billing time.
        /// </summary>
        private void btonDescontar_Click(object sender, EventArgs e)
        {
            if (this.btonRegistrar.Visible)
            {
                MessageBox.Show("No se puede aplicar el descuento en la reserva de un pedido\nSolo se permite al momento de Facturar, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                // The billing form is disabled while the discount dialog is open. It is re-enabled
                // in AsignarDescuento when the dialog's Aceptar is handled.
                Facturar.frmFacturar.Enabled = false;
                this._FrmDescuentos = new Descuentos();
                this._FrmDescuentos.Aceptar.Click += new EventHandler(this.btnAceptarDescuento_Click);
                Soltenix.Comun.Utils.UtilFunciones.EjecutarForm(this.MdiParent, _FrmDescuentos);
            }
        }

        private void btnAceptarDescuento_Click(object sender, EventArgs e)
        {
            this.AsignarDescuento();
            this.btonAceptar.Focus();
        }

        /// <summary>
        /// Applies the discount chosen in Descuentos, or the delivery payment's discount code, and
        /// recomputes the net total and change. Nothing happens unless txtTotal is above zero.
        /// </summary>
        private void AsignarDescuento()
        {
            if (Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(this.txtTotal.Text) > 0.0)
            {
                double totalNeto = 0.0;
                double cambio = 0.0;
                // Descuentos.Tipo true means a fixed amount. Example: total 120 and discount 20
                // give net 100.00, stored in both txtTotal_Neto and Total_Netooo. Delivered 150
                // then shows change of 50.00.
                if (Descuentos.Tipo)
                {
                    this.lblPorcentaje.Text = "Descuento";
                    this.txtPorcentaje.Text = Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(Descuentos.Valor).ToString("##,##0.00");
                    totalNeto = Math.Round(Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(this.txtTotal.Text) - Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(Descuentos.Valor), 2);
                    this.txtTotal_Neto.Text = totalNeto.ToString("##,##0.00");
                    Facturar.Total_Netooo = totalNeto;
                    cambio = Math.Round(Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(this.txtEntregado.Text) - Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(this.txtTotal_Neto.Text), 2);
                    // A negative change, where delivered is less than net, leaves the change field
                    // as it was instead of showing a negative amount.
                    if (cambio >= 0.0)
                        this.txtCambio_Descuento.Text = cambio.ToString("##,##0.00");
                }
                else
                {
                    this.lblPorcentaje.Text = "Porcentaje (%)";
                    // Percentage path. A delivery payment method uses the percentage of the first
                    // discount found for its code and ignores Descuentos.Valor. Without a delivery
                    // method, the dialog's value is used. Descontar(true) does the actual
                    // calculation in both cases.
                    if (this.FormaPagoDeliveryDto != null)
                    {
                        if (!string.IsNullOrWhiteSpace(this.FormaPagoDeliveryDto.CodDescuento))
                        {
                            DescuentoDto descuentoDto = this._DescuentosManager.FiltrarDescuento(this.FormaPagoDeliveryDto.CodDescuento, false).First();
                            this.txtPorcentaje.Text = descuentoDto.Porcentaje.ToString();
                            this.Descontar(true);
                        }
                    }
                    else
                    {
                        this.txtPorcentaje.Text = Descuentos.Valor;
                        this.Descontar(true);
                    }
                }
                // Card and QR payments must equal the amount charged, so the first such row and
                // txtEntregado are overwritten with the new net total and the change is zeroed.
                for (int index = 1; index <= this.grdPagos.Rows - 1; ++index)
                {
                    if (this.grdPagos.Cell(index, 1).Text.Trim() == "TARJETA" || this.grdPagos.Cell(index, 1).Text.Trim() == this._TextoPagoQR)
                    {
                        this.txtEntregado.Text = this.txtTotal_Neto.Text;
                        this.grdPagos.Cell(index, 3).Text = this.txtTotal_Neto.Text;
                        this.grdPagos.Cell(index, 4).Text = this.txtTotal_Neto.Text;
                        this.txtCambio_Descuento.Text = "0.00";
                        break;
                    }
                }
                // The discount dialog is closed only on the non-delivery path.
                if (this.FormaPagoDeliveryDto == null)
                    this._FrmDescuentos.Close();
                Facturar.frmFacturar.Enabled = true;
            }
            else
            {
                MessageBox.Show("El monto a cancelar debe superar los Bs. 15 para que el descuento tenga efecto", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Removes the discount and then re-syncs the first card/QR row and txtEntregado with the
        /// restored net total, as AsignarDescuento does after applying one.
        /// </summary>
        private void btonEliminarDescuento_Click(object sender, EventArgs e)
        {
            this.EliminarDescuento();
            for (int index = 1; index <= this.grdPagos.Rows - 1; ++index)
            {
                if (this.grdPagos.Cell(index, 1).Text.Trim() == "TARJETA" || this.grdPagos.Cell(index, 1).Text.Trim() == this._TextoPagoQR)
                {
                    this.txtEntregado.Text = this.txtTotal_Neto.Text;
                    this.grdPagos.Cell(index, 3).Text = this.txtTotal_Neto.Text;
                    this.grdPagos.Cell(index, 4).Text = this.txtTotal_Neto.Text;
                    this.txtCambio_Descuento.Text = "0.00";
                    break;
                }
            }
        }

        /// <summary>
        /// Entry point for confirming the sale. Payment method 1 goes to the asynchronous QR
        /// payment form with VentaConcluida reset first. Every other method saves at once through
        /// GrabarFactura.
        /// </summary>
        public async void btonAceptar_Click(object sender,EventArgs e)
        {
            _ConfirmaPagoQR = false;
            if(_FormaPagoId == 1)
            {
                VentaConcluida = false;
                await AbrirFrmPagosDatosQR();
            }
            else
            {
                GrabarFactura(sender, e);
            }
        }

        /// <summary>
        /// Saves the sale once the checks pass. _mensajeSectorError is set before each stage so
        /// that the catch block can report which stage failed.
        /// </summary>
        private void GrabarFactura(object sender, EventArgs e)
        {
            try
            {
                this._mensajeSectorError = "Verfica Cajero: ";
                // Re-checks the cashier's enablement with the number in the first row of
                // dtDatosCajero. An empty result means the cash register was closed from another
                // terminal, and the sale is not saved.
                if (this.dtDatosCajero.Rows.Count > 0 && this._FacturacionManager.VerificaCajeroHabiltado(Convert.ToInt32(this.dtDatosCajero.Rows[0]["NroHabilitacionCajero"]), this._CodSuc).Count == 0)
                {
                    if (this.dtDatosCajero.Rows.Count > 0)
                    {
                        MessageBox.Show("El cajero " + this.dtDatosCajero.Rows[0]["NombreCompleto"].ToString() + " ya cerro caja en otra terminal, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        Facturacion.frmFacturacion.Enabled = true;
                    }
                    else
                    {
                        MessageBox.Show("El cajero ya cerro caja en otra terminal, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        Facturacion.frmFacturacion.Enabled = true;
                    }
                }
                else
                {
                    // Delivery-company sales always enable cash. Otherwise an enabled QR payment
                    // also enables it. This enabled state then decides which save branch runs
                    // below.
                    if (this._FacturarEmpresaDelivery)
                    {
                        this.btonEfectivo.Enabled = true;
                    }
                    else
                    {
                        this.btonEfectivo.Enabled = this.PagosQR || this.btonEfectivo.Enabled;
                    }
                    if (this.ValidarCamposParaFacturar())
                    {
                        this.btonAceptar.Enabled = false;
                        this._mensajeSectorError = "Actualiza Clientes: ";
                        this.Sp_ClientesEventualInsertUpdate();
                        // fac.Enabled or QR payment takes the normal save path. Otherwise the sale
                        // is saved as a contingency invoice.
                        if (this.fac.Enabled || this._FormaPagoId == 1)
                        {
                            if (Facturacion.varDelivery)
                            {
                                // Before a delivery order is saved, the reservation is checked
                                // again. No rows means it was already served on another terminal,
                                // so the sale is cancelled and not saved twice.
                                if (Facturacion.NumeroPedidoDelivery > 0)
                                {
                                    this._mensajeSectorError = "Obtiene reserva Delivery: ";
                                    if (this._ClientesDeliveryManager.ObtieneReservasDelivery(false, Facturacion.NumeroPedidoDelivery).Rows.Count == 0)
                                    {
                                        MessageBox.Show("EL pedido ya fue atendido en otra terminal, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        Facturar.VentaConcluida = false;
                                        this.btonCancelar_Click(sender, e);
                                        return;
                                    }
                                }
                                // Requires at least one payment row and a delivered amount
                                // covering the net total. Example: net 85.50 with 80 delivered
                                // shows the warning and leaves VentaConcluida false.
                                if (this.grdPagos.Rows > 1 & Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(this.txtEntregado.Text) >= Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(this.txtTotal_Neto.Text))
                                {
                                    this.FindMostrarMensajeCompra();
                                    this.GrabarFacturaVale();
                                }
                                else
                                {
                                    MessageBox.Show("Introduzca Toda la Información Necesaria", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    Facturar.VentaConcluida = false;
                                }
                            }
                            else if (this.btonEfectivo.Enabled)
                            {
                                if (this.grdPagos.Rows > 1 & Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(this.txtEntregado.Text) >= Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(this.txtTotal_Neto.Text))
                                {
                                    this.FindMostrarMensajeCompra();
                                    // A value vale whose QR value equals the net total exactly,
                                    // with Principal.ActivaSfe off, is recorded as a vale without
                                    // an invoice. All other cases produce an invoice.
                                    if (Facturacion.EsValeValor && Facturacion.ValorValeQR == Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(this.txtTotal_Neto.Text) && !Principal.ActivaSfe)
                                    {
                                        VALE = true;
                                        GrabarValeSinFactura();
                                    }
                                    else
                                    {
                                        this.GrabarFacturaVale();
                                    }

                                    // Restores the main billing form's total labels to black and
                                    // hides the vale balance now that the vale has been used, and
                                    // zeroes the static QR vale value.
                                    Facturacion.frmFacturacion.LblMontoTotalBs.ForeColor = Color.Black;
                                    Facturacion.frmFacturacion.LblMontoLiteral.ForeColor = Color.Black;
                                    Facturacion.frmFacturacion.LblTotal.ForeColor = Color.Black;
                                    Facturacion.frmFacturacion.lblLiteral.ForeColor = Color.Black;
                                    ValesQR.ValorValeQR = new decimal();
                                    Facturacion.frmFacturacion.lblSaldoVale.Visible = false;
                                    Facturacion.frmFacturacion.LblSaldo.Visible = false;
                                }
                                else
                                {
                                    MessageBox.Show("Introduzca Toda la Información Necesaria");
                                    Facturar.VentaConcluida = false;
                                }
                            }
                            else if(Facturacion.EsValeExterno)
                            {
                                // The external vale is redeemed first, on a thread-pool task whose
                                // result is waited for. The invoice is saved only if redemption
                                // succeeds.
                                if (Task.Run(() => RedimirValeFarmaCop()).Result)
                                {
                                    GrabarFacturaVale();
                                }
                                else
                                {
                                    // When redemption fails, the main form is unlocked and the
                                    // delivery, contingency and QR state is reset, so the next
                                    // sale starts with no leftover order or vale data.
                                    Facturar.VentaConcluida = false;
                                    Facturacion.frmFacturacion.gbxPrincipal.Enabled = true;
                                    Facturacion.frmFacturacion.trackBarMenu.Enabled = true;
                                    this._FormaPagoId = 0;
                                    PrioridadDelivery();
                                    Facturar.EsFacturaContingencia = false;
                                    Facturar.CodigoCAFC = "";
                                    FormaPagoDeliveryDto = null;
                                    Facturacion.frmFacturacion.FormaPagoDeliveryDto = null;
                                    Facturacion.CajeroVendeDelivery = false;
                                    Facturacion.varDelivery = false;
                                    Facturacion.NumComandaDelivery = "0";
                                    Facturacion.NumeroPedidoDelivery = 0;
                                    IdProductoQR = 0;
                                    Facturar.EsFacturaContingencia = false;
                                    Facturacion.frmFacturacion.IdProductoQR = 0;
                                    Facturacion.frmFacturacion.Enabled = true;
                                    EstadoRedimicionValeExterno = false;
                                }
                            }
                            else
                            {
                                this.GrabarFacturaVale();
                            }

                            // Clears the per-sale company/product and QR payment tables, both this
                            // form's and the main form's static copies, after a normal-path save.
                            Facturar.DtEmpresaProductoFactura.Rows.Clear();
                            Facturacion.frmFacturacion.DtEmpresaProductoFactura.Rows.Clear();
                            this.dtPagosQR.Rows.Clear();
                        }
                        else
                        {
                            // Contingency path: marks the invoice as contingency, saves it, marks
                            // the sale concluded and triggers the main form's accept so it can
                            // finish its own side.
                            Facturar.EsFacturaContingencia = true;
                            this.GrabarFacturaVale();
                            Facturar.VentaConcluida = true;
                            Facturacion.frmFacturacion.btonAceptar_Click(sender, e);
                        }
                        // Runs after either path to finish on the concluded flag, resets the
                        // selected QR product on both forms, and checks whether the invoice dosage
                        // has expired.
                        this.VerificarVentaConcluida(Facturar.VentaConcluida);
                        IdProductoQR = 0;
                        Facturacion.frmFacturacion.IdProductoQR = 0;
                        this.VerificaExpiracionDosificacion();
                    }
                    else
                    {
                        // Validation failed: the sale is not concluded, and cash is disabled again
                        // when a QR payment is pending, undoing the enable done above.
                        Facturar.VentaConcluida = false;
                        this.btonEfectivo.Enabled = !this.PagosQR && this.btonEfectivo.Enabled;
                    }

                    // Reached whenever the cashier check passes, saved or not. It clears the
                    // shared tables and delivery flags and disposes the delivery payment-method
                    // window so that no state carries into the next sale.
                    Facturar.DtEmpresaProductoFactura.Rows.Clear();
                    Facturacion.frmFacturacion.DtEmpresaProductoFactura.Rows.Clear();
                    this.dtPagosQR.Rows.Clear();
                    Facturacion.frmFacturacion.DtPagoQrFactura.Rows.Clear();
                    Facturacion.PostPagoaDelivery = false;
                    Facturacion.FacturarDesdeClienteDelivery = false;
                    this._FacturarEmpresaDelivery = false;
                    if (this._FormasPagoClientesDelivery != null)
                    {
                        this._FormasPagoClientesDelivery.Close();
                        this._FormasPagoClientesDelivery.Dispose();
                        this._FormasPagoClientesDelivery = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // On any error the QR confirmation is reset and the failing stage is shown with
                // the message. The delivery window is closed and Aceptar is re-enabled so the
                // cashier can retry.
                this._ConfirmaPagoQR = false;
                MessageBox.Show(this._mensajeSectorError + ex.Message, "Mensaje al usuario", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                if (this._FormasPagoClientesDelivery != null)
                {
                    this._FormasPagoClientesDelivery.Close();
                    this._FormasPagoClientesDelivery.Dispose();
                    this._FormasPagoClientesDelivery = null;
                }
                this.btonAceptar.Enabled = true;
            }
        }
    }
}
