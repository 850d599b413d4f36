/*
 * Manages the payment grid grdPagos of the billing form. Its rows start at index 1 (row 0 is the
 * header) and hold the payment type in column 1, currency in 2, the amount in that currency in 3,
 * the amount in bolivianos in 4, and voucher reference, voucher number and client code in 5 to 7.
 * AgregaValor, AsignaVale, AsignaValeCxC and EliminaTipoPago change rows. After each change they
 * refill txtEntregado from the column 4 total, then call CambioCajero and one of the two Descontar
 * overloads to refresh change and net total. GrabarValeSinFactura turns the voucher rows and the
 * product grid Grilla into a saved sale, marks the vouchers as redeemed and prints them.
 */
using Soltenix.Comun.Enumaradores;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Soltenix.App.Formularios
{
    public partial class Facturar : Form
    {
        /// <summary>
        /// Attaches BtnCalculadora_Click to the 11 buttons _Arraybtn[0] through _Arraybtn[10]. The
        /// array needs at least 11 elements. Each call adds another subscription, so two calls make
        /// every click run the handler twice.
        /// </summary>
        private void AsignarEventosBtnCalculadora()
        {
            int i;
            for (i = 0; i <= 10; i++)
            {
                _Arraybtn[i].Click += new EventHandler(BtnCalculadora_Click);
            }
        }
        /// <summary>
        /// Moves the caret to the end of the text in the control held by senderaux. The cast
        /// requires that control to be a TextBox. A null senderaux does nothing.
        /// </summary>
        private void indicefinal()
        {
            if (senderaux != null)
            {
                string texto = ((TextBox)senderaux).Text;
                ((TextBox)senderaux).SelectionStart = texto.Length;
            }
        }
        /// <summary>
        /// Adds the column 4 values of every row whose type text starts with "VALE", which gives
        /// the part of the payment already covered by vouchers. Substring(0, 4) requires every type
        /// text to be at least four characters long.
        /// </summary>
        private double SumaValesGrid()
        {
            double suma = 0;
            // Row 0 is the grid header, so data rows run from 1 to Rows - 1.
            for (int i = 1; i <= grdPagos.Rows - 1; i++)
            {
                if (grdPagos.Cell(i, 1).Text.Substring(0, 4) == "VALE")
                {
                    suma = suma + grdPagos.Cell(i, 4).SingleValue;
                }
            }
            return suma;
        }

        /// <summary>
        /// Rows includes the header, so Rows &gt; 2 means two or more payment rows. The discount
        /// buttons stay enabled only while at most one payment row exists.
        /// </summary>
        public void HabilitaDeshabilitaDescuentos()
        {
            if (grdPagos.Rows > 2)
            {
                btonDescontar.Enabled = false;
                btonEliminarDescuento.Enabled = false;
            }
            else
            {
                btonDescontar.Enabled = true;
                btonEliminarDescuento.Enabled = true;
            }
        }

        /// <summary>
        /// Selects columns 1 to 2 of the first cash, card, QR or receivables row and stops there.
        /// Voucher rows are never selected this way. If no such row exists, the current selection
        /// is left as it is.
        /// </summary>
        private void SeleccionaFila()
        {

            for (int i = 1; i <= grdPagos.Rows - 1; i++)
            {
                if (grdPagos.Cell(i, 1).Text.Trim() == "EFECTIVO")
                {
                    grdPagos.Range(i, 1, i, 2).SelectCells();
                    break;
                }
                else if (grdPagos.Cell(i, 1).Text.Trim() == "TARJETA" || grdPagos.Cell(i, 1).Text.Trim() == _TextoPagoQR)
                {
                    grdPagos.Range(i, 1, i, 2).SelectCells();
                    break;
                }
                else if (grdPagos.Cell(i, 1).Text.Trim() == "CUENTAS POR COBRAR")
                {
                    grdPagos.Range(i, 1, i, 2).SelectCells();
                    break;
                }
            }

        }

        /// <summary>
        /// Appends one voucher row and selects it. Column 1 holds "VALE " plus the full CodVale.
        /// Column 5 keeps only the first four characters of CodRef, and column 6 keeps CodVale from
        /// index 7 onward. CodRef must therefore have at least 4 characters and CodVale at least 7.
        /// For example, a 12-character CodVale leaves its last 5 characters in column 6, and
        /// GrabarValeSinFactura later converts that text to an integer.
        /// </summary>
        public void AsignaVale(double bolivianos, string CodRef, string CodVale, string CodCliente)
        {
            grdPagos.Rows = grdPagos.Rows + 1;
            grdPagos.Cell(grdPagos.Rows - 1, 1).Text = "VALE " + CodVale;
            grdPagos.Cell(grdPagos.Rows - 1, 2).Text = "BOLIVIANOS";
            // Under a culture that groups with commas, the "##,##0.00" format turns 1234.5 into
            // "1,234.50" and 0.5 into "0.50".
            grdPagos.Cell(grdPagos.Rows - 1, 3).Text = bolivianos.ToString("##,##0.00");
            grdPagos.Cell(grdPagos.Rows - 1, 4).Text = bolivianos.ToString("##,##0.00");
            grdPagos.Cell(grdPagos.Rows - 1, 5).Text = CodRef.Substring(0, 4);
            grdPagos.Cell(grdPagos.Rows - 1, 6).Text = CodVale.Substring(7, CodVale.Length - 7);
            grdPagos.Cell(grdPagos.Rows - 1, 7).Text = CodCliente;
            grdPagos.Range(grdPagos.Rows - 1, 1, grdPagos.Rows - 1, 2).SelectCells();
            // _DescuentoVale is overwritten with this voucher's amount, not added to, so it only
            // reflects the last voucher assigned.
            _DescuentoVale = bolivianos;
            // The delivered total is recomputed from every row's column 4, so it includes all
            // earlier payments as well as the new voucher.
            txtEntregado.Text = SumaTabla(grdPagos, 4).ToString("##,##0.00");
        }

        /// <summary>
        /// Appends a receivables row carrying the full amount in both amount columns. Columns 5 to
        /// 7 stay empty, so this row has no voucher reference or client code.
        /// </summary>
        public void AsignaValeCxC(double bolivianos)
        {
            grdPagos.Rows = grdPagos.Rows + 1;
            grdPagos.Cell(grdPagos.Rows - 1, 1).Text = "CUENTAS POR COBRAR";
            grdPagos.Cell(grdPagos.Rows - 1, 2).Text = "BOLIVIANOS";
            grdPagos.Cell(grdPagos.Rows - 1, 3).Text = bolivianos.ToString("##,##0.00");
            grdPagos.Cell(grdPagos.Rows - 1, 4).Text = bolivianos.ToString("##,##0.00");
            grdPagos.Range(grdPagos.Rows - 1, 1, grdPagos.Rows - 1, 2).SelectCells();
            _DescuentoVale = bolivianos;
            txtEntregado.Text = SumaTabla(grdPagos, 4).ToString("##,##0.00");
        }

        /// <summary>
        /// Adds or updates a payment row according to Moneda and _ButtonVariable. With Moneda true,
        /// only value 1 (dollar cash) is handled and other values do nothing. With Moneda false, 1
        /// is boliviano cash and 2 is card or QR. For each kind, an existing row with the same type
        /// and currency is overwritten rather than duplicated. A new row is appended only when
        /// ValidarPagoMixto returns true.
        /// </summary>
        public void AgregaValor()
        {
            int nrofila;
            double valorcambiado;
            // The card/QR ceiling excludes amounts already paid by vouchers. For example, with a
            // net total of 100 and a 30 voucher, the ceiling is 70, so entering 80 falls to the
            // warning branch.
            double totalNeto = UtilFunciones.StringToTipoDouble(txtTotal_Neto.Text) - SumaValesGrid();


            if (Moneda == true)
            {
                switch (_ButtonVariable)
                {
                    case 1:
                        // ExisteDuplicado compares without trimming, so an existing row is found
                        // only if btonEfectivo.Text is exactly "EFECTIVO".
                        nrofila = ExisteDuplicado(grdPagos, 1, 2, "EFECTIVO", "DOLARES");
                        if (nrofila != 0)
                        {
                            grdPagos.Cell(nrofila, 1).Text = btonEfectivo.Text;
                            grdPagos.Cell(nrofila, 2).Text = "DOLARES";
                            valorcambiado = UtilFunciones.StringToTipoDouble(txtMontoUs.Text);
                            grdPagos.Cell(nrofila, 3).Text = valorcambiado.ToString("##,##0.00");
                            // Column 3 keeps the dollar amount and column 4 its boliviano value.
                            // For example, 10 dollars at a _CotizacionDolar of 7 gives 70.00.
                            double bobo = UtilFunciones.StringToTipoDouble(txtMontoUs.Text) * _CotizacionDolar;
                            grdPagos.Cell(nrofila, 4).Text = bobo.ToString("##,##0.00");
                            grdPagos.Range(nrofila, 1, nrofila, 2).SelectCells();
                        }
                        else if (ValidarPagoMixto())
                        {
                            grdPagos.Rows = grdPagos.Rows + 1;
                            grdPagos.Cell(grdPagos.Rows - 1, 1).Text = btonEfectivo.Text;
                            grdPagos.Cell(grdPagos.Rows - 1, 2).Text = "DOLARES";
                            valorcambiado = UtilFunciones.StringToTipoDouble(txtMontoUs.Text);
                            grdPagos.Cell(grdPagos.Rows - 1, 3).Text = valorcambiado.ToString("##,##0.00");
                            double bobo = UtilFunciones.StringToTipoDouble(txtMontoUs.Text) * _CotizacionDolar;
                            grdPagos.Cell(grdPagos.Rows - 1, 4).Text = bobo.ToString("##,##0.00");
                            grdPagos.Range(grdPagos.Rows - 1, 1, grdPagos.Rows - 1, 2).SelectCells();
                        }
                        break;
                    default:
                        break;
                }
            }
            else if (_ButtonVariable == 1)
            {
                nrofila = ExisteDuplicado(grdPagos, 1, 2, "EFECTIVO", "BOLIVIANOS");
                if (nrofila != 0)
                {
                    grdPagos.Cell(nrofila, 1).Text = btonEfectivo.Text;
                    grdPagos.Cell(nrofila, 2).Text = "BOLIVIANOS";
                    valorcambiado = UtilFunciones.StringToTipoDouble(txtMontoBs.Text);
                    grdPagos.Cell(nrofila, 3).Text = valorcambiado.ToString("##,##0.00");
                    grdPagos.Cell(nrofila, 4).Text = valorcambiado.ToString("##,##0.00");
                    grdPagos.Range(nrofila, 1, nrofila, 2).SelectCells();
                }
                else if (ValidarPagoMixto())
                {
                    grdPagos.Rows = grdPagos.Rows + 1;
                    grdPagos.Cell(grdPagos.Rows - 1, 1).Text = btonEfectivo.Text;
                    grdPagos.Cell(grdPagos.Rows - 1, 2).Text = "BOLIVIANOS";
                    valorcambiado = UtilFunciones.StringToTipoDouble(txtMontoBs.Text);
                    grdPagos.Cell(grdPagos.Rows - 1, 3).Text = valorcambiado.ToString("##,##0.00");
                    grdPagos.Cell(grdPagos.Rows - 1, 4).Text = valorcambiado.ToString("##,##0.00");
                    grdPagos.Range(grdPagos.Rows - 1, 1, grdPagos.Rows - 1, 2).SelectCells();
                }
            }
            else if (_ButtonVariable == 2 & UtilFunciones.StringToTipoDouble(txtMontoBs.Text) <= totalNeto)
            {
                // TotalTarjeta is replaced by the entered amount, not added to.
                TotalTarjeta = UtilFunciones.StringToTipoDouble(txtMontoBs.Text);
                // A nonzero _FormaPagoId means QR. Card and QR share this branch, and each can
                // have only one boliviano row.
                nrofila = _FormaPagoId != 0 ? ExisteDuplicado(grdPagos, 1, 2, _TextoPagoQR, "BOLIVIANOS") : ExisteDuplicado(grdPagos, 1, 2, "TARJETA", "BOLIVIANOS");
                if (nrofila != 0)
                {
                    grdPagos.Cell(nrofila, 1).Text = _FormaPagoId != 0 ? _TextoPagoQR : btonTarjeta.Text;
                    grdPagos.Cell(nrofila, 2).Text = "BOLIVIANOS";
                    valorcambiado = UtilFunciones.StringToTipoDouble(txtMontoBs.Text);
                    grdPagos.Cell(nrofila, 3).Text = valorcambiado.ToString("##,##0.00");
                    grdPagos.Cell(nrofila, 4).Text = valorcambiado.ToString("##,##0.00");
                    grdPagos.Range(nrofila, 1, nrofila, 2).SelectCells();
                }
                else if (ValidarPagoMixto())
                {
                    grdPagos.Rows = grdPagos.Rows + 1;
                    grdPagos.Cell(grdPagos.Rows - 1, 1).Text = _FormaPagoId != 0 ? _TextoPagoQR : btonTarjeta.Text;
                    grdPagos.Cell(grdPagos.Rows - 1, 2).Text = "BOLIVIANOS";
                    valorcambiado = UtilFunciones.StringToTipoDouble(txtMontoBs.Text);
                    grdPagos.Cell(grdPagos.Rows - 1, 3).Text = valorcambiado.ToString("##,##0.00");
                    grdPagos.Cell(grdPagos.Rows - 1, 4).Text = valorcambiado.ToString("##,##0.00");
                    grdPagos.Range(grdPagos.Rows - 1, 1, grdPagos.Rows - 1, 2).SelectCells();
                }
            }
            else
            {
                MessageBox.Show("El valor introducido excede al valor del producto \n o el cliente no tiene Saldo Suficiente, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // This runs after every branch, including the warning, so the totals always match the
            // grid.
            txtEntregado.Text = SumaTabla(grdPagos, 4).ToString("##,##0.00");
            CambioCajero();

            // A delivery discount code of "01" selects the overload that shows the discount amount
            // instead of the change.
            if (FormaPagoDeliveryDto != null && FormaPagoDeliveryDto.CodDescuento != null && FormaPagoDeliveryDto.CodDescuento.Trim() == "01")
                Descontar(true);
            else Descontar();

            // Clears the entry box that supplied the amount, so the next entry starts empty.
            if (senderaux != null)
            {
                ((TextBox)senderaux).Text = "";
            }
            // Rows > 1 means at least one payment row exists. Receivables can be chosen only while
            // the grid has no payments.
            if (grdPagos.Rows > 1)
            {
                btonCuentasPorCobrar.Enabled = false;
            }
            else
            {
                btonCuentasPorCobrar.Enabled = true;
            }
        }

        /// <summary>
        /// Copies every character except ',' one at a time. For example, "1,234.50" becomes
        /// "1234.50" and an empty string stays empty.
        /// </summary>
        private string QuitarComas(string num)
        {
            string resultado = "";
            for (int i = 1; i <= num.Length; i++)
            {
                if (num.Substring(i - 1, 1) != ",")
                {
                    resultado = resultado + num.Substring(i - 1, 1);
                }
            }
            return resultado;
        }

        /// <summary>
        /// _Cambio is delivered minus net total. For example, 100 delivered against 85.50 gives
        /// 14.50. A negative result blanks txtCambio instead of showing a shortfall. An empty net
        /// total counts as 0.
        /// </summary>
        public void CambioCajero()
        {

            string pTotalNeto = string.IsNullOrEmpty(txtTotal_Neto.Text) ? "0" : txtTotal_Neto.Text;

            _Cambio = UtilFunciones.StringToTipoDouble(txtEntregado.Text) - Convert.ToDouble(pTotalNeto);

            if (_Cambio >= 0)
            {
                txtCambio.Text = _Cambio.ToString("##,##0.00");
            }
            else
            {
                txtCambio.Text = "";
            }
        }

        /// <summary>
        /// Performs the same calculation as CambioCajero and writes to the same txtCambio box and
        /// _Cambio field.
        /// </summary>
        public void CambioCajeroDescuento()
        {

            string pTotalNeto = string.IsNullOrEmpty(txtTotal_Neto.Text) ? "0" : txtTotal_Neto.Text;

            _Cambio = UtilFunciones.StringToTipoDouble(txtEntregado.Text) - Convert.ToDouble(pTotalNeto);

            if (_Cambio >= 0)
            {
                txtCambio.Text = _Cambio.ToString("##,##0.00");
            }
            else
            {
                txtCambio.Text = "";
            }
        }
        /// <summary>
        /// Sums the given column over the data rows, skipping header row 0. A grid with no data
        /// rows returns 0. Formatted text such as "1,234.50" is read back through
        /// StringToTipoDouble.
        /// </summary>
        public double SumaTabla(FlexCell.Grid grilla, int columna)
        {
            double suma = 0;

            for (int i = 1; i <= grilla.Rows - 1; i++)
            {
                suma = suma + UtilFunciones.StringToTipoDouble(grilla.Cell(i, columna).Text);
            }
            return suma;
        }
        /// <summary>
        /// Returns the index of the first data row where both columns match their strings exactly:
        /// case-sensitive and untrimmed. It returns 0 when there is no match, which cannot be
        /// confused with a real row because row 0 is the header.
        /// </summary>
        private int ExisteDuplicado(FlexCell.Grid grilla, int columna1, int columna2, string cadena1, string cadena2)
        {
            int fila = 0;
            for (int i = 1; i <= grilla.Rows - 1; i++)
            {
                if ((grilla.Cell(i, columna1).Text == cadena1) & (grilla.Cell(i, columna2).Text == cadena2))
                {
                    fila = i;
                    break;
                }
            }
            return fila;
        }

        /// <summary>
        /// Removes the selected payment row and undoes its effect. A card/QR row reduces
        /// TotalTarjeta by its column 3 amount, and a voucher row reduces ValesQR.ValorValeQR. The
        /// argument i only chooses the row checked here. It is then reused as the loop counter and
        /// for the new selection. The deletion itself acts on the grid's current selection.
        /// </summary>
        private void EliminaTipoPago(int i)
        {
            if (grdPagos.Cell(i, 1).Text.Trim() == "TARJETA" || grdPagos.Cell(i, 1).Text.Trim() == _TextoPagoQR)
            {
                TotalTarjeta = TotalTarjeta - UtilFunciones.StringToTipoDouble(grdPagos.Cell(i, 3).Text);
            }

            // Substring(0, 4) requires the type text to have at least four characters.
            if (grdPagos.Cell(i, 1).Text.Substring(0, 4).Trim() == "VALE")
            {
                ValesQR.ValorValeQR -= (decimal)grdPagos.Cell(i, 3).SingleValue;
            }
            // This check runs for every deletion, not only voucher rows. The voucher balance
            // labels hide whenever the balance is exactly zero.
            if (ValesQR.ValorValeQR ==  0)
            {
                Facturacion.frmFacturacion.lblSaldoVale.Visible = false;
                Facturacion.frmFacturacion.LblSaldo.Visible = false;
            }

            // If any receivables row is present, the customer fields are re-enabled and cmbNIT is
            // shown again.
            for (i = 1; i <= grdPagos.Rows - 1; i++)
            {
                if (grdPagos.Cell(i, 1).Text.Trim() == "CUENTAS POR COBRAR")
                {
                    HabilitaCajas();
                    cmbNIT.Visible = true;
                    break;
                }
            }
            // This deletes the rows in the current selection. The checks above are only accurate
            // if row i is the selected row.
            grdPagos.Selection.DeleteByRow();

            // Reselects columns 1 to 2 of whichever row is active after the deletion.
            i = int.Parse(grdPagos.ActiveCell.Row.ToString());
            grdPagos.Range(i, 1, i, 2).SelectCells();
            txtEntregado.Text = SumaTabla(grdPagos, 4).ToString("##,##0.00");
            CambioCajero();

            if (FormaPagoDeliveryDto != null && FormaPagoDeliveryDto.CodDescuento != null && FormaPagoDeliveryDto.CodDescuento.Trim() == "01")
                Descontar(true);
            else Descontar();
            // The receivables button is re-enabled only when the grid is empty and
            // PostPagoaDelivery is false. In post-payment delivery mode, neither that button nor
            // the discount buttons are changed.
            if (grdPagos.Rows > 1)
            {
                btonCuentasPorCobrar.Enabled = false;
            }
            else if (!Facturacion.PostPagoaDelivery)
                btonCuentasPorCobrar.Enabled = true;
            if (!Facturacion.PostPagoaDelivery)
                HabilitaDeshabilitaDescuentos();
        }
        /// <summary>
        /// Clears the discount name, resets the percentage to 0.00 and sets Descuentos.Tipo to
        /// false. The following Descontar call then rebuilds the net total from TotalVenta with no
        /// discount.
        /// </summary>
        public void EliminarDescuento()
        {
            NombreDescuento = "";
            lblPorcentaje.Text = "Porcentaje (%)";
            txtPorcentaje.Text = "0.00";
            Descuentos.Tipo = false;
            
            if (FormaPagoDeliveryDto != null && FormaPagoDeliveryDto.CodDescuento != null && FormaPagoDeliveryDto.CodDescuento.Trim() == "01")
                Descontar(true);
            else
                Descontar();
        }
        /// <summary>
        /// When Descuentos.Tipo is true, the net total is left untouched and only the change is
        /// written to txtCambio_Descuento. Otherwise the net total is rebuilt from TotalVenta and
        /// the percentage, and stored in both txtTotal_Neto and Total_Netooo. In this overload,
        /// txtCambio_Descuento holds change, not a discount amount.
        /// </summary>
        public void Descontar()
        {
            if (Descuentos.Tipo == true)
            {
                _Cambio = UtilFunciones.StringToTipoDouble(txtEntregado.Text) - UtilFunciones.StringToTipoDouble(txtTotal_Neto.Text);
                if (_Cambio >= 0)
                {
                    txtCambio_Descuento.Text = _Cambio.ToString("##,##0.00");
                }
                else
                {
                    txtCambio_Descuento.Text = "";
                }
            }
            else
            {
                // The discount is rounded to cents before it is subtracted. For example,
                // TotalVenta 200 at 15% gives 30.00 off and a net total of 170.00.
                double Total_Neto = TotalVenta - Math.Round(TotalVenta * UtilFunciones.StringToTipoDouble(txtPorcentaje.Text) / 100, 2);
                // Rounds the result to two decimals a second time through decimal.
                Total_Neto = double.Parse(decimal.Round(decimal.Parse(Total_Neto.ToString()), 2).ToString());
                txtTotal_Neto.Text = Total_Neto.ToString("##,##0.00");
                Total_Netooo = Total_Neto;
                double cambio = UtilFunciones.StringToTipoDouble(txtEntregado.Text) - UtilFunciones.StringToTipoDouble(txtTotal_Neto.Text);
                if (cambio >= 0)
                {
                    txtCambio_Descuento.Text = cambio.ToString("##,##0.00");
                }
                else
                {
                    txtCambio_Descuento.Text = "";
                }
            }
        }

        /// <summary>
        /// Computes the discount amount, shows it in txtCambio_Descuento, and sets the net total to
        /// TotalVenta minus that amount. pEsAtc is not read. The percentage is rounded as a
        /// fraction before use, so 15.4% becomes 0.15.
        /// </summary>
        public void Descontar(bool pEsAtc)
        {
            double Total_Neto = TotalVenta * Math.Round((UtilFunciones.StringToTipoDouble(txtPorcentaje.Text) / 100), 2);
            // When the printed value has three or more decimals and the third decimal is below 6,
            // the value is cut to two decimals. Otherwise decimal.Round decides below. For
            // example, a discount printed as 12.345 becomes 12.34, and 12.347 becomes 12.35. This
            // step only applies when ToString uses '.' as the decimal separator.
            string[] valores = Total_Neto.ToString().Split('.');
            if (valores.Length > 1
                && valores[1].Length > 2)
            {
                string menor = valores[1].Substring(0,3);

                if(menor.Length == 3
                    && Convert.ToInt32(menor.Substring(menor.Length - 1)) < 6)
                {
                    Total_Neto = Convert.ToDouble(valores[0].ToString() + "." + valores[1].Substring(0, 2).ToString());
                }
            }

            Total_Neto = double.Parse(decimal.Round(decimal.Parse(Total_Neto.ToString()), 2).ToString());

            if (Total_Neto >= 0)
            {
                txtCambio_Descuento.Text = Total_Neto.ToString("##,##0.00");
            }
            else
            {
                txtCambio_Descuento.Text = "";
            }

            // The net total is derived from the discount already rounded to cents, so discount
            // plus net always equals TotalVenta.
            Total_Neto = this.TotalVenta - Total_Neto;

            txtTotal_Neto.Text = Total_Neto.ToString("##,##0.00");
            Total_Netooo = Total_Neto;
        }

        /// <summary>
        /// Builds a table of text columns with one row per voucher payment in grdPagos. Each row
        /// holds the voucher number from column 6, the fixed description "VALE" and the formatted
        /// boliviano amount from column 4. The result is empty when there are no voucher rows. It
        /// is passed to Impresionvales for printing.
        /// </summary>
        private DataTable CrearDetalleVale(FlexCell.Grid flex)
        {
            DataTable DT_DETALLE = new DataTable();
            DT_DETALLE.Columns.Add("NUMERO");
            DT_DETALLE.Columns.Add("DESCRIPCION");
            DT_DETALLE.Columns.Add("MONTO");
            for (int i = 1; i <= grdPagos.Rows - 1; i++)
            {
                if (grdPagos.Cell(i, 1).Text.Substring(0, 4) == "VALE")
                {
                    DataRow dr = DT_DETALLE.NewRow();
                    dr["NUMERO"] = grdPagos.Cell(i, 6).Text;
                    dr["DESCRIPCION"] = "VALE";
                    dr["MONTO"] = grdPagos.Cell(i, 4).Text;
                    DT_DETALLE.Rows.Add(dr);
                }
            }
            return DT_DETALLE;
        }

        /// <summary>
        /// Saves a sale paid entirely with vouchers, with no invoice number. The steps run in a
        /// fixed order: build the header and detail lists, call GrabaFactura, mark every voucher
        /// row as redeemed against the returned IdFactur and NumCanje, print the vouchers, then set
        /// VentaConcluida.
        /// </summary>
        private void GrabarValeSinFactura()
        { 
            bool Q = false;
            DataTable DT_DETALLE = CrearDetalleVale(grdPagos);
            PaqueteVales = Q;

            string pCodPuntoVenta = "";
            string NroCajero = "0";
            // The cashier lookup must return at least one row, because the purchase exchange rate
            // is read from row 0 outside the count check.
            DataTable dtCajero = _FacturacionManager.ObtenerDatosDeCajero(Principal.idUsuarioPrincipal, _CodSuc);
            if (dtCajero.Rows.Count > 0)
            {
                pCodPuntoVenta = dtCajero.Rows[0]["CodPuntoDeVenta"].ToString();
                NroCajero = dtCajero.Rows[0]["NroHabilitacionCajero"].ToString();
            }

            double CotizacionCompra = UtilFunciones.StringToTipoDouble(dtCajero.Rows[0]["CotizCompra"].ToString());
            DateTime fechaActual = _ConfiguracionManager.FechaServidor();

            // The client and reference come from payment row 1, so that row is expected to be a
            // voucher row filled by AsignaVale.
            _CodCliente = grdPagos.Cell(1, 7).Text;
            // Both Anotado and Vales take the full txtTotal amount, while Cobrado, Efectivo,
            // Tarjeta and Cambio are 0. CodVale is "1" when VALE is set and
            // Facturacion.ValorValeQR is positive, "2" when only VALE is set, and empty otherwise.
            // CobradoUsd divides ValesQR.ValorValeQR by the purchase rate, so a zero rate throws
            // DivideByZeroException.
            FacturTempDto Cfact = new FacturTempDto
            {
                NumAutorizacion = "",
                Factura = 0,
                Comanda = 0,
                Fecha = fechaActual.Date,
                CodSucursal = _CodSuc,
                CodCliente = grdPagos.Cell(1, 7).Text,
                CodControl = string.Empty,
                Anotado = (decimal)UtilFunciones.StringToTipoDouble(txtTotal.Text),
                Descuento = 0,
                Cobrado = 0,
                Nombre = txtNombre.Text,
                TipoConsumo = Facturacion.LocalLLevar ? "L" : "P",
                Vale = true,
                NumCanje = 0,
                CodDescuento = string.Empty,
                CodUsuario = Principal.idUsuarioPrincipal,
                Nit = string.Empty,
                Jornalizacion = 0,
                FechaHoraJornalizacion = null,
                FechaHoraRegistro = fechaActual,
                Estado = string.Empty,
                Jornalizado = false,
                CodReferencia = grdPagos.Cell(1, 5).Text,
                CodVale = VALE && Facturacion.ValorValeQR > 0 ? "1" : VALE ? "2" : string.Empty,
                CodPuntoDeVenta = pCodPuntoVenta,
                NroHabilitacionCajero = int.Parse(NroCajero),
                Moneda = false,
                CuentasXCobrar = 0,
                Vales = (decimal)UtilFunciones.StringToTipoDouble(txtTotal.Text),
                Tarjeta = 0,
                CobradoUsd = (ValesQR.ValorValeQR) / (decimal)CotizacionCompra,
                CodUsuarioVenta = grdPagos.Cell(1, 7).Text,
                Cambio = 0,
                Efectivo = 0,
                CodDelivery = string.Empty,
                NDireccion = 0,
                IdFactur = 0
            };

            List<FacturDetalleTempDto> DetalleFacturas = new List<FacturDetalleTempDto>();

            // Creates one detail line per product grid row: product code from column 1, quantity
            // from column 2 and amount from column 5, with no discount.
            for (int i=1; i<= Grilla.Rows - 1;i++)
            {
                FacturDetalleTempDto item = new FacturDetalleTempDto
                {
                    CodProducto = Grilla.Cell(i, 1).Text,
                    Cantidad = (decimal)UtilFunciones.StringToTipoDouble(Grilla.Cell(i, 2).Text),
                    Anotado = (decimal)UtilFunciones.StringToTipoDouble(Grilla.Cell(i, 5).Text),
                    Descuento = 0,
                    Cobrado = 0,
                    CodSucursal = _CodSuc,
                    IdFactur = 0
                };
                DetalleFacturas.Add(item);
            }

            List<MaterialUsoProduccionTemporalDto> MaterialUso = new List<MaterialUsoProduccionTemporalDto>();

            // The statistics list is sent to GrabaFactura empty.
            List<EstadisticaPresasSaboresDto> ListEstadistica = new List<EstadisticaPresasSaboresDto>();

            #region ASIGNACIÓN ALL

            List<AsignacionAtencionMesa> _asignacionCustomDtos = null;
            
                // The table assignment records are built from the main billing form's DtMesa.
                _asignacionCustomDtos = LlenaFacturacionAtencionMesa(Facturacion.frmFacturacion.DtMesa);
           
            #endregion

            // Expands each product into its ingredients for stock use. Here the quantity goes
            // through int.Parse, so column 2 must hold whole-number text; "1.5" would throw
            // FormatException. The cashier number comes from dtDatosCajero, not from dtCajero
            // above.
            for (int i=1; i<=Grilla.Rows - 1;i++)
            {
                var CalculaMaterial = _FacturacionManager.DesagregadoProductosInsumos(int.Parse(Grilla.Cell(i, 2).Text), Grilla.Cell(i, 1).Text, _CodSuc, true);
                foreach (DesagragadoProductoDto item in CalculaMaterial)
                {
                    MaterialUsoProduccionTemporalDto material = new MaterialUsoProduccionTemporalDto
                    {
                        NroHabilitacionCajero = (int.Parse(dtDatosCajero.Rows[0]["NroHabilitacionCajero"].ToString())),
                        IdFactur = 0,
                        CodProducto = item.CodProducto,
                        CodInsumo = item.CodInsumo,
                        Cantidad = item.Cantidad,
                        CodTipoProduccion = "V",
                        CodSucursal = _CodSuc
                    };
                    MaterialUso.Add(material);
                }
            }

            // Saves header, details, material usage, statistics and table assignments in one call.
            // The delivery order and comanda numbers come from Facturacion, and the form type is
            // PosAtc.
            DataTable dtFactura = _FacturacionManager.GrabaFactura(Cfact, DetalleFacturas, MaterialUso, ListEstadistica, Facturacion.NumeroPedidoDelivery, Convert.ToInt32(Facturacion.NumComandaDelivery), _asignacionCustomDtos, (int)TipoFormulario.PosAtc);


            // Comanda and Factura are read from row 0 before the row count check, so the save must
            // return at least one row.
            NumComanda = int.Parse(dtFactura.Rows[0]["Comanda"].ToString());
            _FacturaPantalla = int.Parse(dtFactura.Rows[0]["Factura"].ToString());
            if (dtFactura.Rows.Count > 0)
            {
                List<ValeLiberadoDto> LValeLiberado = new List<ValeLiberadoDto>();
                // Collects one redeemed-voucher record per voucher row. Column 6 must convert to
                // an integer. Each record is tied to the new IdFactur and NumCanje.
                for (int i = 1; i <= grdPagos.Rows - 1; i++)
                {
                    if (grdPagos.Cell(i, 1).Text.Substring(0, 4) == "VALE")
                    {
                        ValeLiberadoDto auxLi = new ValeLiberadoDto
                        {
                            Anulado = false,
                            Autorizado = true,
                            Canjeado = true,
                            CodCliente = grdPagos.Cell(i, 7).Text,
                            CodReferencia = grdPagos.Cell(i, 5).Text,
                            CodSucursal = _CodSuc,
                            CodTipoVale = "01",
                            CodUsuario = Principal.idUsuarioPrincipal,
                            CodVale = Convert.ToInt32(grdPagos.Cell(i, 6).Text),
                            CodValeQr = 0,
                            FacturaRespaldo = 0,
                            FechaExpiracion = fechaActual.Date,
                            FechaInicio = fechaActual.Date,
                            IdFactur = Convert.ToInt32(dtFactura.Rows[0]["IdFactur"].ToString()),
                            NumCanje = Convert.ToInt32(dtFactura.Rows[0]["NumCanje"]),
                            NumLiberado = 0,
                            Observacion = string.Empty,
                            Valor = 0
                        };

                        LValeLiberado.Add(auxLi);

                    }
                }
                int IdFactura = Convert.ToInt32(dtFactura.Rows[0]["IdFactur"].ToString());
                int NumLibrado = Convert.ToInt32(dtFactura.Rows[0]["NumCanje"].ToString());
                
                // Every voucher is updated with the same invoice id and redemption number.
                _ValesVigentesManager.ModificaValesConFactura(LValeLiberado, _CodSuc, IdFactura, NumLibrado);// MODIFICA LA TABLA VALES VIGENTES

                string pWelcomeZA = _ConfiguracionManager.ObtieneValorConfig("WC_TITULO2");
                DateTime FechaVale = _ConfiguracionManager.FechaServidor();
                // The voucher printout uses the WC_TITULO2 setting as its heading, together with
                // the cashier's full name, a fresh server time and the customer name.
                _ValesVigentesManager.Impresionvales(DT_DETALLE, dtDatosCajero.Rows[0]["NombreCompleto"].ToString(), FechaVale, false, txtNombre.Text, pWelcomeZA);
                VentaConcluida = true;
                MessageBox.Show("Transacción realizada exitosamente");
            }
          
        }
    }
}
