/*
 * Event handlers on the billing form for table service and for redeeming QR and external vouchers.
 * The table-service button opens or reuses the table-service form and disables this form while
 * that form is in use. The QR handlers read rows from the open voucher dialogs and either add the
 * voucher's products to gridProductosElegidos or compute the balance left on a value voucher. They
 * then refresh the total and its amount in words and close the dialog. BtnFacturacion's caption
 * doubles as a mode flag shared between these handlers.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;

using Soltenix.Comun;
using Soltenix.Comun.Utils;
using Soltenix.Gestor;
using CrystalDecisions.CrystalReports.Engine;
using Soltenix.Poco;


namespace Soltenix.App.Formularios
{
    public partial class Facturacion : Form
    {
        #region EVENTOS DEL FORMULARIO FACTURACION

        private void BtnAtencionMesa_Click(object sender, EventArgs e)
        {
            // A cashier with no rows in _dtDatosCajero gets only a warning and cannot open table
            // service.
            if (_dtDatosCajero.Rows.Count > 0)
            {
                // The caption with two spaces marks the idle state; the QR handler changes it to
                // "IMPRIMIR VALE", and from then on this button shows the warning instead.
                if (BtnFacturacion.Text == "FACTURA  CION")
                {
                    // When this check returns false, the click ends here.
                    if (!ValidaProductosConRefresco())
                    {
                        return;
                    }
                    // AteMesa is a shared static instance; while it is null, a new table-service
                    // form is opened in the MDI parent and this form is disabled.
                    if (AtencionMesas.AteMesa == null)
                    {
                        AtencionMesas Frm = new AtencionMesas();
                        UtilFunciones.EjecutarForm(this.MdiParent, Frm);
                        this.Enabled = false;
                    }
                    else
                    {
                        // With modificar set, the existing form is refilled and shown again, and
                        // the flag is cleared so the next click takes the other branch.
                        if (AtencionMesas.AteMesa.modificar)
                        {
                            AtencionMesas.AteMesa.Enabled = true;
                            AtencionMesas.AteMesa.llenaGridProdutos();
                            AtencionMesas.AteMesa.asignaProductosMesa();
                            this.Enabled = false;
                            AtencionMesas.AteMesa.Visible = true;
                            AtencionMesas.AteMesa.modificar = false;
                        }
                        else
                        {
                            AtencionMesas.AteMesa.Enabled = true;
                            this.Enabled = false;
                            AtencionMesas Frm = new AtencionMesas();
                            UtilFunciones.EjecutarForm(this.MdiParent, Frm);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Esta realizando un proceso extra por favor cierre el mismo y vuelva intentar",
                    "mensaje al usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                MessageBox.Show("Usted no esta haibiltado para esta opción.", "mensaje al usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnAceptarQR_Click(object sender, EventArgs e)
        {
            try
            {
                // While flag2 is false the click does nothing and the dialog stays open.
                if (ValesQR.flag2)
                {

                    // With TipoValeValor false, the voucher's products are added to the sale; with
                    // it true, only the remaining balance is computed.
                    if (!ValesQR.TipoValeValor)
                    {
                        // Row 0 is skipped. Column 11 holds a count and column 12 the code passed
                        // on, so a row with count 3 calls ArmaGrillaVenta three times.
                        for (int f = 1; f <= frmValesQR.grdDatos.Rows - 1; f++)
                        {
                            for (int i = 1; i <= frmValesQR.grdDatos.Cell(f, 11).SingleValue; i++)
                            {
                                ArmaGrillaVenta(frmValesQR.grdDatos.Cell(f, 12).Text);
                            }
                            // The total is the sum of column 5 and is recomputed after each
                            // voucher row. The words version is built from the total with commas
                            // removed.
                            LblMontoTotalBs.Text = SumaColumna(gridProductosElegidos, 5).ToString("##,##0.00");
                            _Literalbs = NumeroLiteral.ToCardinal(UtilFunciones.Sincomas(LblMontoTotalBs.Text));
                            LblMontoLiteral.Text = _Literalbs.ToUpper();
                            DeshabilitaBotonesFactura();
                            BtnFacturacion.Enabled = true;
                            BtnFacturacion.Text = "IMPRIMIR VALE";
                        }
                        // The column 3 text is wrapped and each row is fitted to its height.
                        for (int j = 1; j <= gridProductosElegidos.Rows - 1; j++)
                        {
                            gridProductosElegidos.Cell(j, 3).WrapText = true;
                            gridProductosElegidos.Row(j).AutoFit();
                        }
                    }
                    else
                    {
                        // The dialog grid is copied into a new grid of the same size, row 1 and
                        // column 1 onward, so the data stays available after the dialog closes.
                        GrillaValesQR = new FlexCell.Grid();
                        GrillaValesQR.Rows = frmValesQR.grdDatos.Rows;
                        GrillaValesQR.Cols = frmValesQR.grdDatos.Cols;
                        for (int i = 1; i <= frmValesQR.grdDatos.Rows - 1; i++)
                        {
                            for (int j = 1; j <= frmValesQR.grdDatos.Cols - 1; j++)
                            {
                                GrillaValesQR.Cell(i, j).Text = frmValesQR.grdDatos.Cell(i, j).Text;
                            }
                        }
                        // The balance is the voucher value minus the current total. For example,
                        // 100.00 − 75.50 gives 24.50; it is negative when the sale exceeds the
                        // voucher.
                        decimal montoRestante = ValesQR.ValorValeQR - UtilFunciones.StringToTipoDecimal(LblMontoTotalBs.Text);
                        lblSaldoVale.Text = montoRestante.ToString("##,##0.00");
                        lblSaldoVale.Visible = true;
                        LblSaldo.Visible = true;
                        DeshabilitaBotonesFactura();
                        Facturar.NombreDescuento = "VALE";
                    }
                    // Both branches copy the dialog grid into GridValesQR before Close, because
                    // the grid is read from the dialog.
                    GridValesQR.Rows = frmValesQR.grdDatos.Rows;
                    GridValesQR.Cols = frmValesQR.grdDatos.Cols;
                    for (int i = 1; i <= frmValesQR.grdDatos.Rows - 1; i++)
                    {
                        for (int j = 1; j <= frmValesQR.grdDatos.Cols - 1; j++)
                        {
                            GridValesQR.Cell(i, j).Text = frmValesQR.grdDatos.Cell(i, j).Text;
                        }
                    }
                    frmValesQR.Close();

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Mensaje al usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCanjearValesExternos_Click(object sender, EventArgs e)
        {
            try
            {
                if (EsValeExterno)
                {
                    for (int f = 1; f <= frmExternosQR.grdDatos.Rows - 1; f++)
                    {
                        // Column 2 holds the count and column 0 the code. A failed add clears
                        // EsValeExterno, but the remaining rows are still processed.
                        for (int i = 1; i <= frmExternosQR.grdDatos.Cell(f, 2).SingleValue; i++)
                        {
                            if (!ArmaGrillaVentaValesExternos(frmExternosQR.grdDatos.Cell(f, 0).Text))
                            {
                                EsValeExterno = false;
                            }
                        }
                        LblMontoTotalBs.Text = SumaColumna(gridProductosElegidos, 5).ToString("##,##0.00");
                        _Literalbs = NumeroLiteral.ToCardinal(UtilFunciones.Sincomas(LblMontoTotalBs.Text));
                        LblMontoLiteral.Text = _Literalbs.ToUpper();
                        // After any failure the billing buttons are not disabled, although
                        // BtnFacturacion is still enabled. The cleared flag persists after this
                        // handler.
                        if (EsValeExterno == true)
                        {
                            DeshabilitaBotonesFactura();
                        }
                        BtnFacturacion.Enabled = true;
                    }
                    for (int j = 1; j <= gridProductosElegidos.Rows - 1; j++)
                    {
                        gridProductosElegidos.Cell(j, 3).WrapText = true;
                        gridProductosElegidos.Row(j).AutoFit();
                    }
                    frmExternosQR.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Mensaje al usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnimprimir_Click(object sender, EventArgs e)
        {
            // The print button only calls GrabarValeSinFactura.
            GrabarValeSinFactura();
        }

        #endregion

    }
}
