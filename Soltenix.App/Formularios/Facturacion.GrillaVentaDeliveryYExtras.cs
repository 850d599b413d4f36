/*
 * Keeps the order grid gridProductosElegidos in step with what the cashier picks. A product or
 * extra either gets a new row or raises the quantity of an existing row. Recipe stock is checked
 * through _FacturacionManager. The total, its wording and a red or black warning against the QR
 * voucher value are then recomputed. Rows are keyed by product code in column 1 plus an "L" or "P"
 * flag in column 11 taken from LocalLLevar, so one product can occupy two rows. Short supplies are
 * recorded in InsumosFaltantes from slot 1 with ContadorInsumosFaltantes. LocalLLevar, CodigoQR,
 * cantidadQR and _Nit are read at the moment of each add, so they must hold the intended values
 * before the call.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Soltenix.App.Formularios
{
    public partial class Facturacion : Form
    {
        /// <summary>
        /// Adds a product row to gridProductosElegidos or increments an existing one. An indice of
        /// 0 means no matching row, so a new one is appended; any other value is used as the grid
        /// row to update. The column layout used in this class is: 1 code, 2 quantity, 3
        /// description, 4 unit price, 5 line total, 10 description copy, 11 L/P flag, 13 the nit
        /// value, 15 the QR flag. The total labels are not touched here, so they stay as they were
        /// until ActualizarTotales runs.
        /// </summary>
        private void AgregarActualizarFila(int indice, string codigo, string descripcion, string precio, string nit)
        {
            // In a QR voucher sale the quantity comes from cantidadQR; otherwise each call adds
            // one unit.
            int cantidad = CodigoQR ? cantidadQR : 1;
            if (indice == 0)
            {
                // Rows++ yields the old row count, which is the index of the newly appended last
                // row, because data rows run from 1 to Rows-1 and every loop here skips row 0.
                // Example: with two items Rows is 3, so newRow becomes 3 and Rows becomes 4.
                int newRow = gridProductosElegidos.Rows++;
                gridProductosElegidos.Cell(newRow, 10).Text = descripcion;
                gridProductosElegidos.Cell(newRow, 2).Text = cantidad.ToString();
                gridProductosElegidos.Cell(newRow, 3).Text = descripcion;
                gridProductosElegidos.Cell(newRow, 4).Text = precio;
                // The line total is unit price times quantity, e.g. price 12.50 with cantidadQR 4
                // gives 50.00. Convert.ToDecimal parses with the current culture, so precio must
                // use that culture's decimal separator.
                gridProductosElegidos.Cell(newRow, 5).Text = (Convert.ToDecimal(precio) * cantidad).ToString();
                gridProductosElegidos.Cell(newRow, 13).Text = nit;
                // Stores the QR flag as bool text ("True" or "False"), which ValidarProductoQR
                // later compares case-insensitively with "true".
                gridProductosElegidos.Cell(newRow, 15).Text = CodigoQR.ToString();
                gridProductosElegidos.Cell(newRow, 1).Text = codigo;
                // Selects the code and quantity cells of the row just written so it shows as the
                // current row.
                gridProductosElegidos.Range(newRow, 1, newRow, 2).SelectCells();
                gridProductosElegidos.Row(newRow).AutoFit();

                AplicarColorFila(newRow);
            }
            else
            {
                // Adds the new units to the quantity already in column 2; int.Parse throws if that
                // cell is not an integer string. Example: an existing 2 plus a cantidad of 1 gives
                // 3.
                int cantidadActual = int.Parse(gridProductosElegidos.Cell(indice, 2).Text) + cantidad;
                gridProductosElegidos.Cell(indice, 2).Text = cantidadActual.ToString();
                // The total is recomputed from the unit price and the full new quantity, not
                // accumulated, so price 15 with quantity 3 writes 45.
                gridProductosElegidos.Cell(indice, 5).Text = (Convert.ToDecimal(precio) * cantidadActual).ToString();
                gridProductosElegidos.Cell(indice, 3).Text = descripcion;
                gridProductosElegidos.Range(indice, 1, indice, 2).SelectCells();
                gridProductosElegidos.Row(indice).AutoFit();

                AplicarColorFila(indice);
            }

            // Runs after either branch so the extras button reflects the changed grid.
            ActualizaBotonExtras();
        }

        /// <summary>
        /// Colours the first five columns blue for L and red for P, and writes the matching flag
        /// into column 11, which BuscaRepetidos uses as part of the row key.
        /// </summary>
        private void AplicarColorFila(int fila)
        {
            Color color = LocalLLevar ? Color.DodgerBlue : Color.Red;
            for (int i = 1; i <= 5; i++)
                gridProductosElegidos.Cell(fila, i).ForeColor = color;
            gridProductosElegidos.Cell(fila, 11).Text = LocalLLevar ? "L" : "P";
        }

        /// <summary>
        /// Handles a product whose recipe cannot be covered by stock. It asks _FacturacionManager
        /// for the short supplies of cantidad units at branch _CodSuc, reports them, and on
        /// confirmation adds the row anyway through AgregarActualizarFila. Returns true only when
        /// the row was added.
        /// </summary>
        private bool ProcesarInsumosFaltantes(string codigo, int cantidad, string descripcion,
            string precio, string nit, int indice)
        {
            var stockFaltante = _FacturacionManager.ObtenerInsumosFaltantesDeProducto(cantidad, codigo, _CodSuc);
            // An empty result is read as the product having no recipe at all, so the sale is
            // refused.
            if (!stockFaltante.Any())
            {
                MessageBox.Show("La receta para el producto no existe", "Atención",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // The Select lambda has side effects: it fills InsumosFaltantes from index 1 and
            // leaves ContadorInsumosFaltantes at the count. These run only because string.Join
            // enumerates the lazy sequence. Example: two short items land in slots 1 and 2, and
            // the counter ends at 2.
            string listaInsumos = string.Join("\n", stockFaltante.Select((f, i) =>
            {
                InsumosFaltantes[i + 1] = f.Articulo;
                ContadorInsumosFaltantes = i + 1;
                return $"- {f.Articulo}";
            }));

            MessageBox.Show($"Los siguientes insumos son insuficientes para completar el pedido:\n{listaInsumos}");

            // When CajeroVendeDelivery is set the question is skipped and the sale proceeds as if
            // Yes had been chosen.
            DialogResult respuesta = CajeroVendeDelivery ? DialogResult.Yes
                : MessageBox.Show("¿Desea continuar con la venta?", "Insumos insuficientes",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

            if (respuesta == DialogResult.Yes)
            {
                // Marks the order as sold with short supplies before the row is written.
                ExisteInsumosFaltantes = true;
                AgregarActualizarFila(indice, codigo, descripcion, precio, nit);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Recomputes the total label from column 5, its wording through NumeroLiteral.ToCardinal,
        /// and the warning colour. These are the same steps as the inline blocks at the end of
        /// ArmaGrillaVentaDelivery and ArmaGrillaVentaExtra.
        /// </summary>
        private void ActualizarTotales()
        {
            // "##,##0.00" adds group separators and two decimals, so a sum of 1234.5 shows as
            // 1,234.50 under a culture with comma grouping and point decimals.
            LblMontoTotalBs.Text = SumaColumna(gridProductosElegidos, 5).ToString("##,##0.00");
            // The formatted label text, passed through Sincomas, is what gets spelled out, not the
            // raw double sum.
            _Literalbs = NumeroLiteral.ToCardinal(
                Soltenix.Comun.Utils.UtilFunciones.Sincomas(LblMontoTotalBs.Text));
            LblMontoLiteral.Text = _Literalbs.ToUpper();

            // A voucher value of 0 disables the check, so the labels turn red only when a voucher
            // exists and the total exceeds it. A total of 120.00 against a voucher of 100 shows
            // red; against 0 it shows black.
            bool excedeVale = Soltenix.Comun.Utils.UtilFunciones.StringToTipoDecimal(LblMontoTotalBs.Text) > ValesQR.ValorValeQR
                && ValesQR.ValorValeQR != 0;

            Color color = excedeVale ? Color.Red : Color.Black;
            LblMontoTotalBs.ForeColor = color;
            LblMontoLiteral.ForeColor = color;
            LblTotal.ForeColor = color;
            lblLiteral.ForeColor = color;
        }

        /// <summary>
        /// Adds one unit of a delivery product. DesagregadoProductosInsumos is asked for the
        /// breakdown of one unit, and an empty list sends the flow into the missing-supplies
        /// report. In that case the confirmation is asked whatever CajeroVendeDelivery holds. If
        /// the sale goes ahead, the row is added or increased, totals are refreshed and
        /// HabilitacionFacturacion runs.
        /// </summary>
        public void ArmaGrillaVentaDelivery(string pCodigoProducto)
        {
            List<DesagragadoProductoDto> lstProductoDto = _FacturacionManager.DesagregadoProductosInsumos(1, pCodigoProducto, _CodSuc, false);
            // Defaults to Yes, so a product with a usable breakdown goes straight to the grid with
            // no question.
            DialogResult dlgResult = DialogResult.Yes;

            if (lstProductoDto.Count == 0)
            {
                DataTable dtInsumosFaltantes = Soltenix.Comun.Utils.UtilFunciones.ConvertirListaDataTable(_FacturacionManager.ObtenerInsumosFaltantesDeProducto(1, pCodigoProducto, _CodSuc));
                string lsInsumosFaltantes = "";
                // Builds the message text and fills InsumosFaltantes from slot 1, taking column 0
                // of each row as the supply name; ContadorInsumosFaltantes ends at the row count.
                for (int i = 1; i <= dtInsumosFaltantes.Rows.Count; i++)
                {
                    lsInsumosFaltantes = lsInsumosFaltantes + "- " + dtInsumosFaltantes.Rows[i - 1][0].ToString() + '\n';
                    InsumosFaltantes[i] = dtInsumosFaltantes.Rows[i - 1][0].ToString();
                    ContadorInsumosFaltantes = i;
                }
                // No breakdown and no short supplies is read as a missing recipe, and the method
                // returns without touching the grid or calling HabilitacionFacturacion.
                if (dtInsumosFaltantes.Rows.Count > 0)
                {
                    MessageBox.Show("Los siguientes insumos son insuficientes para completar el pedido:\n" + lsInsumosFaltantes);
                }
                else
                {
                    MessageBox.Show("La receta para el Producto no existe", "Atencion!!");
                    return;
                }

                dlgResult = MessageBox.Show("Desea Continuar con la Venta", "Insumos Insuficientes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            }

            if (dlgResult == DialogResult.Yes)
            {
                // Only an active stock entry with this code is used. If none is found nothing is
                // added, but HabilitacionFacturacion still runs.
                var stockProducto = _StockProductoDtos.Where(s => s.CodProducto == pCodigoProducto && s.Activo).FirstOrDefault();
                if (stockProducto != null)
                {
                    string lsMovil = _Nit;
                    string lsProducto, lsProductoSalida;
                    lsProducto = stockProducto.Articulo;
                    lsProductoSalida = lsProducto;
                    // The unit price comes from a fresh stock query rather than the cached
                    // stockProducto, and First throws if that query returns nothing.
                    string lsPrecio = _StockManager.FiltrarDatosStock<StockProductoDto>(stockProducto.CodProducto, false).First().Precio.ToString();

                    // The shipping-cost product is priced from CostoDeEnvioDelivery instead of the
                    // stock price.
                    if (stockProducto.CodProducto == _WC_PROD_COSTO)
                    {
                        lsPrecio = CostoDeEnvioDelivery.ToString();
                    }

                    // Together with the product code, this L or P value is the key BuscaRepetidos
                    // matches, so the same product sold in both modes gets two separate rows.
                    string lsLlevar = "";

                    if (LocalLLevar)
                    {
                        lsLlevar = "L";
                    }
                    else
                    {
                        lsLlevar = "P";
                    }

                    // A result of 0 means no row has this code and flag.
                    int Fila = BuscaRepetidos(pCodigoProducto, lsLlevar);
                    if (Fila == 0)
                    {
                        // After the increment, Rows-1 is the index of the appended row, and every
                        // cell write below uses it.
                        gridProductosElegidos.Rows = gridProductosElegidos.Rows + 1;
                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 10).Text = lsProductoSalida;
                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 3).WrapText = true;
                        // A new delivery row starts at quantity 1, so unit price and line total
                        // hold the same text.
                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 2).Text = "1";
                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 3).Text = lsProducto;
                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 4).Text = lsPrecio;
                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 5).Text = lsPrecio;
                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 13).Text = _Nit;
                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 1).Text = pCodigoProducto;
                        gridProductosElegidos.Range(gridProductosElegidos.Rows - 1, 1, gridProductosElegidos.Rows - 1, 2).SelectCells();
                        gridProductosElegidos.Row(gridProductosElegidos.Rows - 1).AutoFit();
                        ActualizaBotonExtras();
                        if (LocalLLevar)
                        {
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 1).ForeColor = Color.DodgerBlue;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 2).ForeColor = Color.DodgerBlue;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 3).ForeColor = Color.DodgerBlue;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 4).ForeColor = Color.DodgerBlue;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 5).ForeColor = Color.DodgerBlue;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 11).Text = "L";
                        }
                        else
                        {
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 1).ForeColor = Color.Red;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 2).ForeColor = Color.Red;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 3).ForeColor = Color.Red;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 4).ForeColor = Color.Red;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 5).ForeColor = Color.Red;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 11).Text = "P";
                        }
                    }
                    else
                    {
                        // The quantity goes up by one and the total is recomputed as unit price
                        // times the new quantity with two decimals. For example, price 25 and
                        // quantity going from 2 to 3 gives 75.00.
                        double CantidadGrilla = int.Parse(gridProductosElegidos.Cell(Fila, 2).Text) + 1;
                        gridProductosElegidos.Cell(Fila, 2).Text = CantidadGrilla.ToString();
                        double prTotal = (Convert.ToDouble(Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(lsPrecio) * CantidadGrilla));
                        gridProductosElegidos.Cell(Fila, 5).Text = prTotal.ToString("##,##0.00");
                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 13).Text = lsMovil;
                        gridProductosElegidos.Cell(Fila, 3).Text = lsProducto;
                        gridProductosElegidos.Range(Fila, 1, Fila, 2).SelectCells();
                        ActualizaBotonExtras();
                        gridProductosElegidos.Cell(Fila, 3).WrapText = true;
                        gridProductosElegidos.Row(Fila).AutoFit();
                        if (LocalLLevar)
                        {
                            gridProductosElegidos.Cell(Fila, 1).ForeColor = Color.DodgerBlue;
                            gridProductosElegidos.Cell(Fila, 2).ForeColor = Color.DodgerBlue;
                            gridProductosElegidos.Cell(Fila, 3).ForeColor = Color.DodgerBlue;
                            gridProductosElegidos.Cell(Fila, 4).ForeColor = Color.DodgerBlue;
                            gridProductosElegidos.Cell(Fila, 5).ForeColor = Color.DodgerBlue;
                            gridProductosElegidos.Cell(Fila, 11).Text = "L";
                        }
                        else
                        {
                            gridProductosElegidos.Cell(Fila, 1).ForeColor = Color.Red;
                            gridProductosElegidos.Cell(Fila, 2).ForeColor = Color.Red;
                            gridProductosElegidos.Cell(Fila, 3).ForeColor = Color.Red;
                            gridProductosElegidos.Cell(Fila, 4).ForeColor = Color.Red;
                            gridProductosElegidos.Cell(Fila, 5).ForeColor = Color.Red;
                            gridProductosElegidos.Cell(Fila, 11).Text = "P";
                        }
                    }

                    // Totals and colours are refreshed only when a stock product was found.
                    LblMontoTotalBs.Text = SumaColumna(gridProductosElegidos, 5).ToString("##,##0.00");
                    _Literalbs = NumeroLiteral.ToCardinal(Soltenix.Comun.Utils.UtilFunciones.Sincomas(LblMontoTotalBs.Text));
                    LblMontoLiteral.Text = _Literalbs.ToUpper();

                    if (Soltenix.Comun.Utils.UtilFunciones.StringToTipoDecimal(LblMontoTotalBs.Text) > ValesQR.ValorValeQR && ValesQR.ValorValeQR != 0)
                    {
                        LblMontoTotalBs.ForeColor = Color.Red;
                        LblMontoLiteral.ForeColor = Color.Red;
                        LblTotal.ForeColor = Color.Red;
                        lblLiteral.ForeColor = Color.Red;
                    }
                    else
                    {
                        LblMontoTotalBs.ForeColor = Color.Black;
                        LblMontoLiteral.ForeColor = Color.Black;
                        LblTotal.ForeColor = Color.Black;
                        lblLiteral.ForeColor = Color.Black;
                    }
                }
                // Runs for every sale that goes ahead, even when no stock product matched.
                HabilitacionFacturacion();
            }
        }

        /// <summary>
        /// Clears the grid through LimpiaGrilla, resets the total labels to black, shows the
        /// remaining voucher balance and empties the shared data on frmFacturacion.
        /// </summary>
        public void DevuelveyLimpiaItemsdeGrillaDelivery()
        {
            LimpiaGrilla();
            LblMontoTotalBs.ForeColor = Color.Black;
            LblMontoLiteral.ForeColor = Color.Black;
            LblTotal.ForeColor = Color.Black;
            lblLiteral.ForeColor = Color.Black;
            // The balance uses LblMontoTotalBs as it stands after LimpiaGrilla; for example, a
            // voucher of 100 with a label of 0.00 shows 100.00.
            decimal ValorVale = ValesQR.ValorValeQR - Soltenix.Comun.Utils.UtilFunciones.StringToTipoDecimal(LblMontoTotalBs.Text);
            lblSaldoVale.Text = ValorVale.ToString("##,##0.00");
            // Empties both product tables on frmFacturacion and sets IdProductoQR back to 0.
            frmFacturacion.DtEmpresaProductoFactura.Rows.Clear();
            frmFacturacion.IdProductoQR = 0;
            frmFacturacion.DtEmpresaproducto.Rows.Clear();
        }

        /// <summary>
        /// Adds one unit of an extra tied to the main product codProdPrincipal, which is stored in
        /// column 14 on new rows. The matching row is looked up before the stock check. On short
        /// stock the question is skipped when CajeroVendeDelivery is set. HabilitacionFacturacion
        /// and ActualizaBotonExtras run at the end unless the recipe is missing.
        /// </summary>
        public void ArmaGrillaVentaExtra(string CodigoProducto, string codProdPrincipal)
        {
            // Takes the first entry with this code and then checks its Activo flag, so an inactive
            // first match stops the add.
            var stockProducto = _StockProductoDtos.Where(s => s.CodProducto == CodigoProducto).FirstOrDefault();
            if (stockProducto != null && stockProducto.Activo)
            {
                string lsMovil = _Nit;

                string lsProducto, lsProductoSalida;
                lsProducto = stockProducto.Articulo;
                lsProductoSalida = lsProducto;
                string lsPrecio;
                // The price comes from the cached stock entry, except for the shipping-cost
                // product, which uses CostoDeEnvioDelivery.
                if (stockProducto.CodProducto != _WC_PROD_COSTO)
                {
                    lsPrecio = stockProducto.Precio.ToString();
                }
                else
                {
                    lsPrecio = CostoDeEnvioDelivery.ToString();
                }

                string lsLlevar = "";

                if (LocalLLevar)
                {
                    lsLlevar = "L";
                }
                else
                {
                    lsLlevar = "P";
                }

                // codProdPrincipal is passed as the third argument; the match itself compares the
                // code and the L/P flag.
                int Fila = BuscaRepetidos(CodigoProducto, lsLlevar, codProdPrincipal);
                // A non-empty breakdown for one unit means the extra can be made from stock, so it
                // is added with no question.
                if (Soltenix.Comun.Utils.UtilFunciones.ConvertirListaDataTable(_FacturacionManager.DesagregadoProductosInsumos(1, CodigoProducto, _CodSuc, false)).Rows.Count > 0)
                {
                    if (Fila == 0)
                    {
                        gridProductosElegidos.Rows = gridProductosElegidos.Rows + 1;
                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 10).Text = lsProductoSalida;
                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 3).WrapText = true;
                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 2).Text = "1";
                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 3).Text = lsProducto;
                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 4).Text = lsPrecio;
                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 5).Text = lsPrecio;
                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 13).Text = lsMovil;
                        // Records which main product this extra row belongs to.
                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 14).Text = codProdPrincipal;
                        gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 1).Text = CodigoProducto;
                        gridProductosElegidos.Range(gridProductosElegidos.Rows - 1, 1, gridProductosElegidos.Rows - 1, 2).SelectCells();
                        gridProductosElegidos.Row(gridProductosElegidos.Rows - 1).AutoFit();
                        ActualizaBotonExtras();
                        if (LocalLLevar)
                        {
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 1).ForeColor = Color.DodgerBlue;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 2).ForeColor = Color.DodgerBlue;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 3).ForeColor = Color.DodgerBlue;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 4).ForeColor = Color.DodgerBlue;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 5).ForeColor = Color.DodgerBlue;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 11).Text = "L";
                        }
                        else
                        {
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 1).ForeColor = Color.Red;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 2).ForeColor = Color.Red;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 3).ForeColor = Color.Red;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 4).ForeColor = Color.Red;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 5).ForeColor = Color.Red;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 11).Text = "P";
                        }
                    }
                    else
                    {
                        // Same increment rule as for delivery: quantity plus one, and the total
                        // recomputed from the unit price with two decimals.
                        double CantidadGrilla = int.Parse(gridProductosElegidos.Cell(Fila, 2).Text) + 1;
                        gridProductosElegidos.Cell(Fila, 2).Text = CantidadGrilla.ToString();
                        double prTotal = (Convert.ToDouble(Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(lsPrecio) * CantidadGrilla));
                        gridProductosElegidos.Cell(Fila, 5).Text = prTotal.ToString("##,##0.00");
                        gridProductosElegidos.Cell(Fila, 3).Text = lsProducto;
                        gridProductosElegidos.Range(Fila, 1, Fila, 2).SelectCells();
                        ActualizaBotonExtras();
                        gridProductosElegidos.Cell(Fila, 3).WrapText = true;
                        gridProductosElegidos.Row(Fila).AutoFit();
                        if (LocalLLevar)
                        {
                            gridProductosElegidos.Cell(Fila, 1).ForeColor = Color.DodgerBlue;
                            gridProductosElegidos.Cell(Fila, 2).ForeColor = Color.DodgerBlue;
                            gridProductosElegidos.Cell(Fila, 3).ForeColor = Color.DodgerBlue;
                            gridProductosElegidos.Cell(Fila, 4).ForeColor = Color.DodgerBlue;
                            gridProductosElegidos.Cell(Fila, 5).ForeColor = Color.DodgerBlue;
                            gridProductosElegidos.Cell(Fila, 11).Text = "L";
                        }
                        else
                        {
                            gridProductosElegidos.Cell(Fila, 1).ForeColor = Color.Red;
                            gridProductosElegidos.Cell(Fila, 2).ForeColor = Color.Red;
                            gridProductosElegidos.Cell(Fila, 3).ForeColor = Color.Red;
                            gridProductosElegidos.Cell(Fila, 4).ForeColor = Color.Red;
                            gridProductosElegidos.Cell(Fila, 5).ForeColor = Color.Red;
                            gridProductosElegidos.Cell(Fila, 11).Text = "P";
                        }
                    }
                }
                else
                {
                    // On the short-stock path the names are listed and stored in InsumosFaltantes
                    // from slot 1, and ContadorInsumosFaltantes ends at their count.
                    DataTable dtInsumosFaltantes = Soltenix.Comun.Utils.UtilFunciones.ConvertirListaDataTable(_FacturacionManager.ObtenerInsumosFaltantesDeProducto(1, CodigoProducto, _CodSuc));
                    string lsInsumosFaltantes = "";
                    for (int i = 1; i <= dtInsumosFaltantes.Rows.Count; i++)
                    {
                        lsInsumosFaltantes = lsInsumosFaltantes + "- " + dtInsumosFaltantes.Rows[i - 1][0].ToString() + '\n';
                        InsumosFaltantes[i] = dtInsumosFaltantes.Rows[i - 1][0].ToString();
                        ContadorInsumosFaltantes = i;
                    }
                    if (dtInsumosFaltantes.Rows.Count > 0)
                    {
                        MessageBox.Show("Los siguientes insumos son insuficientes para completar el pedido:\n" + lsInsumosFaltantes, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // No short supplies together with no breakdown means a missing recipe, and
                        // the method returns before the totals and button updates.
                        MessageBox.Show("La receta para el Producto no existe", "Atencion!!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    DialogResult dlgResult = DialogResult.Yes;
                    // When CajeroVendeDelivery is set the question is skipped; otherwise the
                    // cashier must answer Yes.
                    if (!CajeroVendeDelivery)
                    {
                        dlgResult = MessageBox.Show("Desea Continuar con la Venta", "Insumos Insuficientes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    }

                    if (dlgResult == DialogResult.Yes)
                    {
                        // Flags the order as having missing supplies before the row is written.
                        ExisteInsumosFaltantes = true;
                        if (Fila == 0)
                        {
                            gridProductosElegidos.Rows = gridProductosElegidos.Rows + 1;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 10).Text = lsProductoSalida;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 3).WrapText = true;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 2).Text = "1";
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 3).Text = lsProducto;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 4).Text = lsPrecio;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 5).Text = lsPrecio;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 13).Text = lsMovil;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 14).Text = codProdPrincipal;
                            gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 1).Text = CodigoProducto;
                            gridProductosElegidos.Range(gridProductosElegidos.Rows - 1, 1, gridProductosElegidos.Rows - 1, 2).SelectCells();
                            gridProductosElegidos.Row(gridProductosElegidos.Rows - 1).AutoFit();
                            ActualizaBotonExtras();
                            if (LocalLLevar)
                            {
                                gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 1).ForeColor = Color.DodgerBlue;
                                gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 2).ForeColor = Color.DodgerBlue;
                                gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 3).ForeColor = Color.DodgerBlue;
                                gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 4).ForeColor = Color.DodgerBlue;
                                gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 5).ForeColor = Color.DodgerBlue;
                                gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 11).Text = "L";
                            }
                            else
                            {
                                gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 1).ForeColor = Color.Red;
                                gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 2).ForeColor = Color.Red;
                                gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 3).ForeColor = Color.Red;
                                gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 4).ForeColor = Color.Red;
                                gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 5).ForeColor = Color.Red;
                                gridProductosElegidos.Cell(gridProductosElegidos.Rows - 1, 11).Text = "P";
                            }
                        }
                        else
                        {
                            double CantidadGrilla = int.Parse(gridProductosElegidos.Cell(Fila, 2).Text) + 1;
                            gridProductosElegidos.Cell(Fila, 2).Text = CantidadGrilla.ToString();
                            double prTotal = (Convert.ToDouble(Soltenix.Comun.Utils.UtilFunciones.StringToTipoDouble(lsPrecio) * CantidadGrilla));
                            gridProductosElegidos.Cell(Fila, 5).Text = prTotal.ToString("##,##0.00");
                            gridProductosElegidos.Cell(Fila, 3).Text = lsProducto;
                            gridProductosElegidos.Range(Fila, 1, Fila, 2).SelectCells();
                            ActualizaBotonExtras();
                            gridProductosElegidos.Cell(Fila, 3).WrapText = true;
                            gridProductosElegidos.Row(Fila).AutoFit();
                            if (LocalLLevar)
                            {
                                gridProductosElegidos.Cell(Fila, 1).ForeColor = Color.DodgerBlue;
                                gridProductosElegidos.Cell(Fila, 2).ForeColor = Color.DodgerBlue;
                                gridProductosElegidos.Cell(Fila, 3).ForeColor = Color.DodgerBlue;
                                gridProductosElegidos.Cell(Fila, 4).ForeColor = Color.DodgerBlue;
                                gridProductosElegidos.Cell(Fila, 5).ForeColor = Color.DodgerBlue;
                                gridProductosElegidos.Cell(Fila, 11).Text = "L";
                            }
                            else
                            {
                                gridProductosElegidos.Cell(Fila, 1).ForeColor = Color.Red;
                                gridProductosElegidos.Cell(Fila, 2).ForeColor = Color.Red;
                                gridProductosElegidos.Cell(Fila, 3).ForeColor = Color.Red;
                                gridProductosElegidos.Cell(Fila, 4).ForeColor = Color.Red;
                                gridProductosElegidos.Cell(Fila, 5).ForeColor = Color.Red;
                                gridProductosElegidos.Cell(Fila, 11).Text = "P";
                            }
                        }
                    }
                }

                // Runs for every active product found, including when the cashier declined, so the
                // labels match the grid as it now stands.
                LblMontoTotalBs.Text = SumaColumna(gridProductosElegidos, 5).ToString("##,##0.00");
                _Literalbs = NumeroLiteral.ToCardinal(Soltenix.Comun.Utils.UtilFunciones.Sincomas(LblMontoTotalBs.Text));
                LblMontoLiteral.Text = _Literalbs.ToUpper();

                if (Soltenix.Comun.Utils.UtilFunciones.StringToTipoDecimal(LblMontoTotalBs.Text) > ValesQR.ValorValeQR && ValesQR.ValorValeQR != 0)
                {
                    LblMontoTotalBs.ForeColor = Color.Red;
                    LblMontoLiteral.ForeColor = Color.Red;
                    LblTotal.ForeColor = Color.Red;
                    lblLiteral.ForeColor = Color.Red;
                }
                else
                {
                    LblMontoTotalBs.ForeColor = Color.Black;
                    LblMontoLiteral.ForeColor = Color.Black;
                    LblTotal.ForeColor = Color.Black;
                    lblLiteral.ForeColor = Color.Black;
                }
            }
            // Runs even when the product was not found or was inactive.
            HabilitacionFacturacion();
            ActualizaBotonExtras();
        }

        /// <summary>
        /// Returns the grid row whose code (column 1) and L/P flag (column 11) both match, or 0
        /// when none does. The loop does not stop at a match, so when several rows match the last
        /// one wins. Row 0 is never checked, which keeps 0 free to mean "not found".
        /// </summary>
        private int BuscaRepetidos(string Producto, string llevar, string extra = "")
        {
            int Fila = 0;
            for (int i = 1; i <= gridProductosElegidos.Rows - 1; i++)
            {
                if (gridProductosElegidos.Cell(i, 1).Text == Producto && gridProductosElegidos.Cell(i, 11).Text == llevar)
                {
                    Fila = i;
                }
            }
            return Fila;
        }

        /// <summary>
        /// Devuelve la Suma de Una Columna del Grid
        /// </summary>
        /// <param name="grid">Grid de Flexcell</param>
        /// <param name="columna">Columna que quiere Totalizar</param>
        /// <returns>Double Redondeado</returns>
        public double SumaColumna(FlexCell.Grid grid, int columna)
        {
            double total = 0;

            // Sums DoubleValue over rows 1 to Rows-1, skipping row 0, so a grid holding no items
            // yields 0.
            for (int i = 1; i <= grid.Rows - 1; i++)
            {
                total += grid.Cell(i, columna).DoubleValue;
            }

            // Rounds only the final sum, e.g. 12.50 + 7.25 + 0.333 = 20.083, which returns 20.08.
            return System.Math.Round(total, 2);
        }

        /// <summary>
        /// valida que no se vendan productos adicionales en venta de vales
        /// </summary>
        private bool ValidarProductoQR()
        {
            // Returns false as soon as any row has "true" in column 15, and true otherwise,
            // including for a grid with no items. ToLower lets it match the "True" text that
            // bool.ToString writes in AgregarActualizarFila.
            bool respuesta = true;
            for (int fila = 1; fila < this.gridProductosElegidos.Rows; fila++)
            {
                if (this.gridProductosElegidos.Cell(fila, 15).Text.ToLower() == "true")
                {
                    respuesta = false;
                    break;
                }
            }
            return respuesta;
        }
    }
}
