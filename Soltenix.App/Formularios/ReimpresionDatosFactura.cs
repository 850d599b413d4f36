/*
 * Lets the user find invoices of this branch and print one of them again as a non-fiscal ticket. A
 * search by NIT/CI, name and/or number fills _Facturas, newest first, and writes one grid row per
 * entry in the same order, so grid row n stands for _Facturas[n - 1]. Printing reads the chosen
 * invoice's header and detail through the manager and prints the ticket. It then records the
 * reprint in the history with the current user and branch. Closing the form re-enables the sales
 * form if it still exists.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Soltenix.App.Controles;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Imprime los datos de una factura vigente de la sucursal (boton IMPRIMIR DATOS FACTURA de la
    /// venta): se busca por NIT/CI, nombre y/o numero (ReimpresionDatosFacturaManager.BuscaFactura),
    /// y la elegida sale como ticket no fiscal con su cabecera, detalle y pagos; la reimpresion
    /// queda registrada. Facturacion se deshabilita al abrirla y esta forma la vuelve a habilitar
    /// al cerrarse.
    /// </summary>
    public class ReimpresionDatosFactura : Form
    {
        #region Atributos

        private readonly ReimpresionDatosFacturaManager _ReimpresionDatosFacturaManager;
        /// <summary>
        /// Search results in grid order. Grid row 0 is the header, so grid row n maps to index n -
        /// 1. The list starts empty, so printing before any search finds no valid row.
        /// </summary>
        private List<BuscaFacturaDto> _Facturas = new List<BuscaFacturaDto>();

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblNit;
        private TextBox txtNit;
        private Label lblNombre;
        private TextBox txtNombre;
        private Label lblFactura;
        private TextBox txtFactura;
        private Button btnBuscar;
        private FlexCell.Grid grdFacturas;
        private Button btnImprimir;

        #endregion

        #region Constructor

        public ReimpresionDatosFactura()
        {
            InitializeComponent();
            _ReimpresionDatosFacturaManager = new ReimpresionDatosFacturaManager();
        }

        #endregion

        #region Eventos

        private void ReimpresionDatosFactura_Load(object sender, EventArgs e)
        {
            // Column 0 gets zero width so only the five data columns show. Locked keeps the cells
            // from being edited, and ByRow makes a click select the whole invoice row.
            grdFacturas.Cols = 6;
            grdFacturas.Rows = 1;
            grdFacturas.Column(0).Width = 0;
            grdFacturas.Cell(0, 1).Text = "Fecha";
            grdFacturas.Cell(0, 2).Text = "Factura";
            grdFacturas.Cell(0, 3).Text = "Autorización";
            grdFacturas.Cell(0, 4).Text = "NIT/CI";
            grdFacturas.Cell(0, 5).Text = "Nombre";
            grdFacturas.Column(1).Width = 80;
            grdFacturas.Column(2).Width = 60;
            grdFacturas.Column(3).Width = 130;
            grdFacturas.Column(4).Width = 90;
            grdFacturas.Column(5).Width = 200;
            grdFacturas.Locked = true;
            grdFacturas.SelectionMode = FlexCell.SelectionModeEnum.ByRow;
        }

        private void btnBuscar_Click(object sender, EventArgs e)
        {
            // Clears the old results and disables printing before anything else, so a rejected or
            // empty search never leaves a previous invoice printable.
            grdFacturas.Rows = 1;
            btnImprimir.Enabled = false;
            if (txtNit.Text.Trim() == string.Empty && txtNombre.Text.Trim() == string.Empty && txtFactura.Text.Trim() == string.Empty)
            {
                MessageBox.Show("Introduzca el NIT/CI, el nombre o el número de factura.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // WC_SUC limits the search to this branch. A null result is treated as no invoices.
            _Facturas = _ReimpresionDatosFacturaManager.BuscaFactura(txtNit.Text.Trim(), string.Empty, txtFactura.Text.Trim(), txtNombre.Text.Trim(), Principal.WC_SUC)
                        ?? new List<BuscaFacturaDto>();
            // Sorted before the grid is filled so the row order and the list order match. Sorting
            // after filling would make IMPRIMIR print a different invoice than the selected row.
            _Facturas = _Facturas.OrderByDescending(f => f.Fecha).ThenByDescending(f => f.Factura).ToList();
            if (_Facturas.Count == 0)
            {
                MessageBox.Show("No se encontraron facturas, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            foreach (BuscaFacturaDto factura in _Facturas)
            {
                grdFacturas.Rows = grdFacturas.Rows + 1;
                int fila = grdFacturas.Rows - 1;
                grdFacturas.Cell(fila, 1).Text = factura.Fecha.ToString("dd/MM/yyyy");
                grdFacturas.Cell(fila, 2).Text = factura.Factura.ToString();
                grdFacturas.Cell(fila, 3).Text = (factura.NumAutorizacion ?? string.Empty).Trim();
                grdFacturas.Cell(fila, 4).Text = (factura.Nit ?? string.Empty).Trim();
                grdFacturas.Cell(fila, 5).Text = (factura.Nombre ?? string.Empty).Trim();
            }
            // Preselects the first (newest) row so IMPRIMIR works at once, without a click.
            grdFacturas.Range(1, 1, 1, 5).SelectCells();
            btnImprimir.Enabled = true;
        }

        private void btnImprimir_Click(object sender, EventArgs e)
        {
            // The range check rejects the header row (0) and any row beyond the current list.
            int fila = grdFacturas.ActiveCell.Row;
            if (fila < 1 || fila > _Facturas.Count)
            {
                MessageBox.Show("Elija una factura.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            BuscaFacturaDto elegida = _Facturas[fila - 1];
            try
            {
                // Only the first header row returned is used. If none comes back, nothing is
                // printed and no history is written.
                FacturReimpresionDatosFacturaDto cabecera = (_ReimpresionDatosFacturaManager.ObtieneDatosFactura(elegida.NumAutorizacion, elegida.Factura)
                                                              ?? new List<FacturReimpresionDatosFacturaDto>()).FirstOrDefault();
                List<FacturDetalleReimpresionDatosFacturaDto> detalle = _ReimpresionDatosFacturaManager.ObtieneDatosFacturaDetalle(elegida.NumAutorizacion, elegida.Factura)
                                                                       ?? new List<FacturDetalleReimpresionDatosFacturaDto>();
                if (cabecera == null)
                {
                    MessageBox.Show("No se encontraron los datos de la factura.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The ticket is printed before the history insert. If the insert then fails, the
                // ticket is already out and the manager's message (Item2) is shown instead of the
                // success text.
                ImprimeDatos(cabecera, detalle);
                Tuple<bool, string> historial = _ReimpresionDatosFacturaManager.InsertaHistorialReimpresionFactura(elegida.IdFactur, Principal.idUsuarioPrincipal, Principal.WC_SUC, false);
                Principal.Mensaje = historial.Item1
                    ? new CuadroMensaje(true, "Datos de la factura " + cabecera.Factura + " impresos.", false, "")
                    : new CuadroMensaje(false, historial.Item2, false, "");
                Principal.Mensaje.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void txtFactura_KeyPress(object sender, KeyPressEventArgs e)
        {
            UtilFunciones.solonumeros(e);
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ReimpresionDatosFactura_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The IsDisposed check keeps a sales form that was closed while this one was open from
            // being touched.
            if (Facturacion.frmFacturacion != null && !Facturacion.frmFacturacion.IsDisposed)
                Facturacion.frmFacturacion.Enabled = true;
        }

        #endregion

        #region Metodos privados

        /// <summary>
        /// Ticket no fiscal en la impresora predeterminada.
        /// </summary>
        private static void ImprimeDatos(FacturReimpresionDatosFacturaDto pCabecera, List<FacturDetalleReimpresionDatosFacturaDto> pDetalle)
        {
            var ticket = new UtilFunciones.CreaTicket(true);
            ticket.TextoCentro(Principal.WC_TITULO1);
            ticket.TextoCentro("DATOS DE FACTURA");
            ticket.TextoCentro("(NO VALIDO COMO FACTURA)");
            ticket.LineasGuion();
            ticket.TextoExtremos("Factura: " + pCabecera.Factura, "Comanda: " + pCabecera.Comanda);
            ticket.TextoIzquierda("Autorizacion: " + (pCabecera.NumAutorizacion ?? string.Empty).Trim());
            ticket.TextoIzquierda("Fecha: " + pCabecera.FechaHoraRegistro.ToString("dd/MM/yyyy HH:mm"));
            ticket.TextoIzquierda("NIT/CI: " + (pCabecera.Nit ?? string.Empty).Trim());
            ticket.TextoIzquierda("Nombre: " + (pCabecera.Nombre ?? string.Empty).Trim());
            ticket.LineasGuion();
            ticket.EncabezadoVenta(true);
            foreach (FacturDetalleReimpresionDatosFacturaDto linea in pDetalle)
                ticket.AgregaArticulo((linea.Descripcion ?? string.Empty).Trim(), (int)linea.Cantidad, (double)linea.Unit, (double)linea.Importe);
            ticket.LineasGuion();
            // TOTAL is the sum of the detail amounts, not a stored header value; for example,
            // lines of 10.50 and 4.50 give TOTAL Bs 15.00.
            ticket.AgregaTotales("TOTAL Bs", (double)pDetalle.Sum(l => l.Importe));
            // Descuento may be null. Like card, vouchers and receivables, it prints only when
            // non-zero, while COBRADO, EFECTIVO and CAMBIO always print, even at 0.
            if ((pCabecera.Descuento ?? 0) != 0)
                ticket.AgregaTotales("DESCUENTO Bs", (double)pCabecera.Descuento.Value);
            ticket.AgregaTotales("COBRADO Bs", (double)pCabecera.Cobrado);
            ticket.AgregaTotales("EFECTIVO Bs", (double)pCabecera.Efectivo);
            if (pCabecera.Tarjeta != 0)
                ticket.AgregaTotales("TARJETA Bs", (double)pCabecera.Tarjeta);
            if (pCabecera.Vales != 0)
                ticket.AgregaTotales("VALES Bs", (double)pCabecera.Vales);
            if (pCabecera.CuentasXCobrar != 0)
                ticket.AgregaTotales("CUENTAS POR COBRAR Bs", (double)pCabecera.CuentasXCobrar);
            ticket.AgregaTotales("CAMBIO Bs", (double)pCabecera.Cambio);
            ticket.LineasGuion();
            // The footer carries the current user and the time of this printing, so the copy can
            // be told apart from the sale date printed in the header.
            ticket.TextoIzquierda("Impreso por: " + Principal.idUsuarioPrincipal + " " + DateTime.Now.ToString("dd/MM/yyyy HH:mm"));
            ticket.ImprimirTodo();
            ticket.CortaTicket();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblNit = new Label();
            this.txtNit = new TextBox();
            this.lblNombre = new Label();
            this.txtNombre = new TextBox();
            this.lblFactura = new Label();
            this.txtFactura = new TextBox();
            this.btnBuscar = new Button();
            this.grdFacturas = new FlexCell.Grid();
            this.btnImprimir = new Button();
            this.SuspendLayout();
            Font fuenteTitulo = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            Font fuenteEtiqueta = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = fuenteTitulo;
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(560, 30);
            this.lblTitulo.Text = "IMPRIMIR DATOS FACTURA";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = fuenteTitulo;
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(560, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(40, 30);
            this.botnClose.TabIndex = 7;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "X";
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // lblNit / txtNit / lblNombre / txtNombre / lblFactura / txtFactura / btnBuscar
            // 
            this.lblNit.BackColor = Color.Transparent;
            this.lblNit.Font = fuenteEtiqueta;
            this.lblNit.Location = new Point(12, 44);
            this.lblNit.Name = "lblNit";
            this.lblNit.Size = new Size(56, 20);
            this.lblNit.Text = "NIT/CI:";
            this.txtNit.Location = new Point(68, 42);
            this.txtNit.MaxLength = 20;
            this.txtNit.Name = "txtNit";
            this.txtNit.Size = new Size(100, 20);
            this.txtNit.TabIndex = 1;
            this.lblNombre.BackColor = Color.Transparent;
            this.lblNombre.Font = fuenteEtiqueta;
            this.lblNombre.Location = new Point(176, 44);
            this.lblNombre.Name = "lblNombre";
            this.lblNombre.Size = new Size(60, 20);
            this.lblNombre.Text = "Nombre:";
            this.txtNombre.CharacterCasing = CharacterCasing.Upper;
            this.txtNombre.Location = new Point(236, 42);
            this.txtNombre.MaxLength = 100;
            this.txtNombre.Name = "txtNombre";
            this.txtNombre.Size = new Size(150, 20);
            this.txtNombre.TabIndex = 2;
            this.lblFactura.BackColor = Color.Transparent;
            this.lblFactura.Font = fuenteEtiqueta;
            this.lblFactura.Location = new Point(394, 44);
            this.lblFactura.Name = "lblFactura";
            this.lblFactura.Size = new Size(60, 20);
            this.lblFactura.Text = "Factura:";
            this.txtFactura.Location = new Point(454, 42);
            this.txtFactura.MaxLength = 9;
            this.txtFactura.Name = "txtFactura";
            this.txtFactura.Size = new Size(60, 20);
            this.txtFactura.TabIndex = 3;
            this.txtFactura.KeyPress += new KeyPressEventHandler(this.txtFactura_KeyPress);
            this.btnBuscar.Font = fuenteEtiqueta;
            this.btnBuscar.Location = new Point(520, 38);
            this.btnBuscar.Name = "btnBuscar";
            this.btnBuscar.Size = new Size(70, 28);
            this.btnBuscar.TabIndex = 4;
            this.btnBuscar.Text = "BUSCAR";
            this.btnBuscar.Click += new EventHandler(this.btnBuscar_Click);
            // 
            // grdFacturas
            // 
            this.grdFacturas.Location = new Point(12, 76);
            this.grdFacturas.Name = "grdFacturas";
            this.grdFacturas.Size = new Size(578, 220);
            this.grdFacturas.TabIndex = 5;
            // 
            // btnImprimir
            // 
            this.btnImprimir.Enabled = false;
            this.btnImprimir.Font = fuenteEtiqueta;
            this.btnImprimir.Location = new Point(450, 306);
            this.btnImprimir.Name = "btnImprimir";
            this.btnImprimir.Size = new Size(140, 36);
            this.btnImprimir.TabIndex = 6;
            this.btnImprimir.Text = "IMPRIMIR";
            this.btnImprimir.Click += new EventHandler(this.btnImprimir_Click);
            // 
            // ReimpresionDatosFactura
            // 
            this.AcceptButton = this.btnBuscar;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(600, 354);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblNit);
            this.Controls.Add(this.txtNit);
            this.Controls.Add(this.lblNombre);
            this.Controls.Add(this.txtNombre);
            this.Controls.Add(this.lblFactura);
            this.Controls.Add(this.txtFactura);
            this.Controls.Add(this.btnBuscar);
            this.Controls.Add(this.grdFacturas);
            this.Controls.Add(this.btnImprimir);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReimpresionDatosFactura";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.ReimpresionDatosFactura_FormClosed);
            this.Load += new EventHandler(this.ReimpresionDatosFactura_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
