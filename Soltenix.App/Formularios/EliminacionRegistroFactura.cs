/*
 * Finds an invoice in the current branch by authorization number and invoice number, shows its
 * lines, and deletes its record only when it is annulled and a reason is given. Load prefills the
 * authorization from the active dosification and sets up the grid. btnBuscar_Click loads the lines
 * into _Lineas and enables Eliminar only for state "A". btnEliminar_Click sends those lines, the
 * user and the reason to AnulacionFacturaManager. LimpiaFactura resets this state before every
 * search and after a successful deletion, and FormClosed re-enables Facturacion however the form
 * is closed.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Soltenix.App.Controles;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Elimina el registro de una factura anulada (estado "A"), buscada por autorizacion y numero:
    /// AnulacionFacturaManager.EliminarRegistroFacturaManual guarda quien y por que, y borra la
    /// factura, su detalle y su material de produccion. Facturacion se deshabilita al abrirla y
    /// esta forma la vuelve a habilitar al cerrarse.
    /// </summary>
    public class EliminacionRegistroFactura : Form
    {
        #region Atributos

        /// <summary>
        /// The reason is checked after trimming, so "  abcd " (4 characters) is rejected and
        /// "abcde" passes.
        /// </summary>
        private const int _LargoMinimoMotivo = 5;

        private readonly AnulacionFacturaManager _AnulacionFacturaManager;
        private readonly DosificacionManager _DosificacionManager;
        /// <summary>
        /// Lines from the last successful lookup; an empty list means nothing is loaded, and
        /// btnEliminar_Click then returns at once.
        /// </summary>
        private List<SfeFacturaParaAnularDto> _Lineas = new List<SfeFacturaParaAnularDto>();
        /// <summary>
        /// Invoice number parsed by btnBuscar_Click and reused in the deletion messages; TryParse
        /// leaves it at 0 when the text is not a number.
        /// </summary>
        private int _Factura;

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblNumAutorizacion;
        private TextBox txtNumAutorizacion;
        private Label lblFactura;
        private TextBox txtFactura;
        private Button btnBuscar;
        private FlexCell.Grid grdDetalle;
        private Label lblCliente;
        private Label lblMotivo;
        private TextBox txtMotivo;
        private Button btnEliminar;

        #endregion

        #region Constructor

        public EliminacionRegistroFactura()
        {
            InitializeComponent();
            _AnulacionFacturaManager = new AnulacionFacturaManager();
            _DosificacionManager = new DosificacionManager();
        }

        #endregion

        #region Eventos

        private void EliminacionRegistroFactura_Load(object sender, EventArgs e)
        {
            // La dosificacion manual activa, o la computarizada si no hay manual.
            DataTable dosificacion = _DosificacionManager.ObtieneDosificacionesActivos(Principal.WC_SUC, true);
            if (dosificacion == null || dosificacion.Rows.Count == 0)
                dosificacion = _DosificacionManager.ObtieneDosificacionesActivos(Principal.WC_SUC, false);
            // Only the first row of the returned table is used; when neither query returns rows
            // the authorization box stays empty for the user to type.
            if (dosificacion != null && dosificacion.Rows.Count > 0)
                txtNumAutorizacion.Text = dosificacion.Rows[0]["NumAutorizacion"].ToString().Trim();
            grdDetalle.Cols = 4;
            grdDetalle.Rows = 1;
            // Column 0 is hidden with zero width and row 0 holds the headers, so data rows start
            // at 1.
            grdDetalle.Column(0).Width = 0;
            grdDetalle.Cell(0, 1).Text = "Código";
            grdDetalle.Cell(0, 2).Text = "Artículo";
            grdDetalle.Cell(0, 3).Text = "Cantidad";
            grdDetalle.Column(1).Width = 80;
            grdDetalle.Column(2).Width = 300;
            grdDetalle.Column(3).Width = 70;
            grdDetalle.Locked = true;
            grdDetalle.SelectionMode = FlexCell.SelectionModeEnum.ByRow;
        }

        private void btnBuscar_Click(object sender, EventArgs e)
        {
            // Clearing first means a rejected or failed search leaves no earlier invoice ready to
            // delete.
            LimpiaFactura();
            // Rejects a blank authorization, a non-numeric number, and zero or negative values;
            // the 9-character limit on the box keeps any typed number below int.MaxValue
            // (999,999,999 < 2,147,483,647).
            if (string.IsNullOrWhiteSpace(txtNumAutorizacion.Text) || !int.TryParse(txtFactura.Text.Trim(), out _Factura) || _Factura <= 0)
            {
                MessageBox.Show("Introduzca la autorización y el número de factura.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            List<SfeFacturaParaAnularDto> lineas = _AnulacionFacturaManager.ObtenerDatosFactura(txtNumAutorizacion.Text.Trim(), _Factura, Principal.WC_SUC);
            if (lineas == null || lineas.Count == 0)
            {
                MessageBox.Show("No existe la factura " + _Factura + ", por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // _Lineas is kept even when the state check below fails; in that case only the
            // disabled Eliminar button stops a deletion.
            _Lineas = lineas;
            foreach (SfeFacturaParaAnularDto linea in lineas)
            {
                grdDetalle.Rows = grdDetalle.Rows + 1;
                int fila = grdDetalle.Rows - 1;
                grdDetalle.Cell(fila, 1).Text = linea.CodProducto;
                grdDetalle.Cell(fila, 2).Text = linea.Articulo;
                grdDetalle.Cell(fila, 3).Text = linea.Cantidad.ToString("0.##");
            }
            // Customer, NIT/CI and state are read from the first line only, and each null is shown
            // as empty.
            lblCliente.Text = "Cliente: " + (lineas[0].Nombre ?? string.Empty).Trim() + "   NIT/CI: " + (lineas[0].Nit ?? string.Empty).Trim()
                              + "   Estado: " + (lineas[0].Estado ?? string.Empty).Trim();

            // Any state other than a trimmed "A", including null, stops here with Eliminar still
            // disabled.
            if ((lineas[0].Estado ?? string.Empty).Trim() != "A")
            {
                MessageBox.Show("Solo se elimina el registro de una factura anulada; la factura " + _Factura + " no lo está.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            btnEliminar.Enabled = true;
            txtMotivo.Focus();
        }

        private void btnEliminar_Click(object sender, EventArgs e)
        {
            string motivo = txtMotivo.Text.Trim();
            if (_Lineas.Count == 0)
                return;
            if (motivo.Length < _LargoMinimoMotivo)
            {
                MessageBox.Show("Introduzca el motivo de la eliminación.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (MessageBox.Show("¿Está seguro de eliminar el registro de la factura " + _Factura + "?", "Mensaje al Usuario", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            // Eliminar is disabled while the manager call runs and is turned back on only when the
            // deletion fails, so after a success a new search is needed.
            btnEliminar.Enabled = false;
            // The manager receives the loaded lines as a DataTable, together with the current
            // user, the reason and the branch.
            bool eliminado = _AnulacionFacturaManager.EliminarRegistroFacturaManual(UtilFunciones.ConvertirListaDataTable(_Lineas), Principal.idUsuarioPrincipal, motivo, Principal.WC_SUC);
            Principal.Mensaje = eliminado
                ? new CuadroMensaje(true, "Registro de la factura " + _Factura + " eliminado.", false, "")
                : new CuadroMensaje(false, "No se pudo eliminar el registro de la factura " + _Factura + ".", false, "");
            Principal.Mensaje.ShowDialog();
            if (eliminado)
            {
                // After a success both the number box and the loaded invoice are cleared; the
                // authorization stays for the next search.
                txtFactura.Text = string.Empty;
                LimpiaFactura();
            }
            else
            {
                btnEliminar.Enabled = true;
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

        private void EliminacionRegistroFactura_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every close path, including the X button, and skips a Facturacion that is
            // null or already disposed.
            if (Facturacion.frmFacturacion != null && !Facturacion.frmFacturacion.IsDisposed)
                Facturacion.frmFacturacion.Enabled = true;
        }

        #endregion

        #region Metodos privados

        /// <summary>
        /// Setting Rows to 1 keeps only the header row that Load set up; the authorization and
        /// number boxes are left untouched.
        /// </summary>
        private void LimpiaFactura()
        {
            _Lineas = new List<SfeFacturaParaAnularDto>();
            grdDetalle.Rows = 1;
            lblCliente.Text = string.Empty;
            txtMotivo.Text = string.Empty;
            btnEliminar.Enabled = false;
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
            this.lblNumAutorizacion = new Label();
            this.txtNumAutorizacion = new TextBox();
            this.lblFactura = new Label();
            this.txtFactura = new TextBox();
            this.btnBuscar = new Button();
            this.grdDetalle = new FlexCell.Grid();
            this.lblCliente = new Label();
            this.lblMotivo = new Label();
            this.txtMotivo = new TextBox();
            this.btnEliminar = new Button();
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
            this.lblTitulo.Size = new Size(480, 30);
            this.lblTitulo.Text = "ELIMINAR REGISTRO DE FACTURA ANULADA";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = fuenteTitulo;
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(480, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(40, 30);
            this.botnClose.TabIndex = 7;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "X";
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // lblNumAutorizacion / txtNumAutorizacion
            // 
            this.lblNumAutorizacion.BackColor = Color.Transparent;
            this.lblNumAutorizacion.Font = fuenteEtiqueta;
            this.lblNumAutorizacion.Location = new Point(12, 44);
            this.lblNumAutorizacion.Name = "lblNumAutorizacion";
            this.lblNumAutorizacion.Size = new Size(100, 20);
            this.lblNumAutorizacion.Text = "Autorización:";
            this.txtNumAutorizacion.Location = new Point(112, 42);
            this.txtNumAutorizacion.MaxLength = 50;
            this.txtNumAutorizacion.Name = "txtNumAutorizacion";
            this.txtNumAutorizacion.Size = new Size(150, 20);
            this.txtNumAutorizacion.TabIndex = 1;
            // 
            // lblFactura / txtFactura / btnBuscar
            // 
            this.lblFactura.BackColor = Color.Transparent;
            this.lblFactura.Font = fuenteEtiqueta;
            this.lblFactura.Location = new Point(272, 44);
            this.lblFactura.Name = "lblFactura";
            this.lblFactura.Size = new Size(70, 20);
            this.lblFactura.Text = "Factura:";
            this.txtFactura.Location = new Point(342, 42);
            this.txtFactura.MaxLength = 9;
            this.txtFactura.Name = "txtFactura";
            this.txtFactura.Size = new Size(80, 20);
            this.txtFactura.TabIndex = 2;
            this.txtFactura.KeyPress += new KeyPressEventHandler(this.txtFactura_KeyPress);
            this.btnBuscar.Font = fuenteEtiqueta;
            this.btnBuscar.Location = new Point(428, 38);
            this.btnBuscar.Name = "btnBuscar";
            this.btnBuscar.Size = new Size(80, 28);
            this.btnBuscar.TabIndex = 3;
            this.btnBuscar.Text = "BUSCAR";
            this.btnBuscar.Click += new EventHandler(this.btnBuscar_Click);
            // 
            // grdDetalle
            // 
            this.grdDetalle.Location = new Point(12, 76);
            this.grdDetalle.Name = "grdDetalle";
            this.grdDetalle.Size = new Size(496, 180);
            this.grdDetalle.TabIndex = 4;
            // 
            // lblCliente
            // 
            this.lblCliente.BackColor = Color.Transparent;
            this.lblCliente.Font = fuenteEtiqueta;
            this.lblCliente.Location = new Point(12, 262);
            this.lblCliente.Name = "lblCliente";
            this.lblCliente.Size = new Size(496, 20);
            // 
            // lblMotivo / txtMotivo / btnEliminar
            // 
            this.lblMotivo.BackColor = Color.Transparent;
            this.lblMotivo.Font = fuenteEtiqueta;
            this.lblMotivo.Location = new Point(12, 292);
            this.lblMotivo.Name = "lblMotivo";
            this.lblMotivo.Size = new Size(70, 20);
            this.lblMotivo.Text = "Motivo:";
            this.txtMotivo.Location = new Point(82, 290);
            this.txtMotivo.MaxLength = 500;
            this.txtMotivo.Name = "txtMotivo";
            this.txtMotivo.Size = new Size(300, 20);
            this.txtMotivo.TabIndex = 5;
            this.btnEliminar.BackColor = Color.FromArgb(180, 5, 5);
            this.btnEliminar.Enabled = false;
            this.btnEliminar.Font = fuenteEtiqueta;
            this.btnEliminar.ForeColor = Color.White;
            this.btnEliminar.Location = new Point(392, 284);
            this.btnEliminar.Name = "btnEliminar";
            this.btnEliminar.Size = new Size(116, 34);
            this.btnEliminar.TabIndex = 6;
            this.btnEliminar.Text = "ELIMINAR";
            this.btnEliminar.UseVisualStyleBackColor = false;
            this.btnEliminar.Click += new EventHandler(this.btnEliminar_Click);
            // 
            // EliminacionRegistroFactura
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(520, 330);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblNumAutorizacion);
            this.Controls.Add(this.txtNumAutorizacion);
            this.Controls.Add(this.lblFactura);
            this.Controls.Add(this.txtFactura);
            this.Controls.Add(this.btnBuscar);
            this.Controls.Add(this.grdDetalle);
            this.Controls.Add(this.lblCliente);
            this.Controls.Add(this.lblMotivo);
            this.Controls.Add(this.txtMotivo);
            this.Controls.Add(this.btnEliminar);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EliminacionRegistroFactura";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.EliminacionRegistroFactura_FormClosed);
            this.Load += new EventHandler(this.EliminacionRegistroFactura_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
