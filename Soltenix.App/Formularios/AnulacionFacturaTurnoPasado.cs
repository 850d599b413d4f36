/*
 * Looks up a past-shift invoice by authorization and number, lists its lines, and voids it while
 * issuing a replacement for the name and NIT in the boxes. Load keeps the branch's active dosage
 * authorization in _NumAutorizacionActiva and prefills the search box with it. Buscar fills
 * _Lineas, _Factura, the grid and the new-invoice fields, and enables Anular only when the first
 * line is not already voided. Anular sends _Lineas[0].IdFactur to the manager and, on success,
 * clears everything through LimpiaFactura. Only _Lineas and _Factura carry state from the search
 * to the void.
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
    /// Anula una factura de un turno pasado y emite en su lugar una factura nueva, con el nombre
    /// y NIT que se escriban, bajo la dosificacion activa de la sucursal
    /// (AnulacionFacturaManager.GrabaAnulacionFacturaTurnoAnterior). La factura se busca por
    /// autorizacion y numero. Facturacion se deshabilita al abrirla y esta forma la vuelve a
    /// habilitar al cerrarse.
    /// </summary>
    public class AnulacionFacturaTurnoPasado : Form
    {
        #region Atributos

        /// <summary>
        /// Compared against the trimmed reason: "roto" (4 characters) is rejected and "error" (5)
        /// is accepted.
        /// </summary>
        private const int _LargoMinimoMotivo = 5;

        private readonly AnulacionFacturaManager _AnulacionFacturaManager;
        private readonly DosificacionManager _DosificacionManager;
        /// <summary>
        /// Lines of the last invoice found. An empty list means nothing can be voided, and
        /// btnAnular_Click then returns without a message. It is replaced only by a successful
        /// search or by LimpiaFactura.
        /// </summary>
        private List<DatosFacturaTurnoAnteriorDto> _Lineas = new List<DatosFacturaTurnoAnteriorDto>();
        /// <summary>
        /// Written by the TryParse in the search and then reused in every message that Anular
        /// shows.
        /// </summary>
        private int _Factura;
        /// <summary>
        /// Stays empty when Load finds no active dosage row, and Anular then uses the authorization
        /// typed in the box.
        /// </summary>
        private string _NumAutorizacionActiva = string.Empty;

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblNumAutorizacion;
        private TextBox txtNumAutorizacion;
        private Label lblFactura;
        private TextBox txtFactura;
        private Button btnBuscar;
        private FlexCell.Grid grdDetalle;
        private Label lblNit;
        private TextBox txtNit;
        private Label lblRazonSocial;
        private TextBox txtRazonSocial;
        private Label lblMotivo;
        private TextBox txtMotivo;
        private Button btnAnular;

        #endregion

        #region Constructor

        public AnulacionFacturaTurnoPasado()
        {
            InitializeComponent();
            _AnulacionFacturaManager = new AnulacionFacturaManager();
            _DosificacionManager = new DosificacionManager();
        }

        #endregion

        #region Eventos

        private void AnulacionFacturaTurnoPasado_Load(object sender, EventArgs e)
        {
            // Only row 0 is used, so with several active dosage rows the first one supplies the
            // authorization.
            DataTable dosificacion = _DosificacionManager.ObtieneDosificacionesActivos(Principal.WC_SUC, false, Principal.ActivaSfe);
            if (dosificacion != null && dosificacion.Rows.Count > 0)
            {
                _NumAutorizacionActiva = dosificacion.Rows[0]["NumAutorizacion"].ToString().Trim();
                txtNumAutorizacion.Text = _NumAutorizacionActiva;
            }
            // Column 0 has width 0 and row 0 holds the headers, so data goes in columns 1 to 3
            // starting at row 1.
            grdDetalle.Cols = 4;
            grdDetalle.Rows = 1;
            grdDetalle.Column(0).Width = 0;
            grdDetalle.Cell(0, 1).Text = "Código";
            grdDetalle.Cell(0, 2).Text = "Artículo";
            grdDetalle.Cell(0, 3).Text = "Estado";
            grdDetalle.Column(1).Width = 80;
            grdDetalle.Column(2).Width = 320;
            grdDetalle.Column(3).Width = 60;
            // Read-only grid with whole-row selection; it only shows the lines.
            grdDetalle.Locked = true;
            grdDetalle.SelectionMode = FlexCell.SelectionModeEnum.ByRow;
        }

        private void btnBuscar_Click(object sender, EventArgs e)
        {
            // The form is cleared before validating, so a failed or rejected search leaves no
            // earlier invoice that Anular could still void.
            LimpiaFactura();
            // Zero and negative numbers are rejected as well as text that does not parse.
            if (string.IsNullOrWhiteSpace(txtNumAutorizacion.Text) || !int.TryParse(txtFactura.Text.Trim(), out _Factura) || _Factura <= 0)
            {
                MessageBox.Show("Introduzca la autorización y el número de factura.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            List<DatosFacturaTurnoAnteriorDto> lineas = _AnulacionFacturaManager.ObtenerDatosTurnoAnterior(txtNumAutorizacion.Text.Trim(), _Factura, Principal.WC_SUC);
            if (lineas == null || lineas.Count == 0)
            {
                MessageBox.Show("No existe la factura " + _Factura + ", por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            _Lineas = lineas;
            // The grid grows one row per line, and fila is the new last row: with only the header
            // (Rows = 1), the first line lands in row 1.
            foreach (DatosFacturaTurnoAnteriorDto linea in lineas)
            {
                grdDetalle.Rows = grdDetalle.Rows + 1;
                int fila = grdDetalle.Rows - 1;
                grdDetalle.Cell(fila, 1).Text = linea.CodProducto;
                grdDetalle.Cell(fila, 2).Text = linea.Articulo;
                grdDetalle.Cell(fila, 3).Text = linea.Estado;
            }
            // The replacement invoice starts with the customer of the first line, and the user may
            // edit both fields before voiding.
            txtNit.Text = (lineas[0].Nit ?? string.Empty).Trim();
            txtRazonSocial.Text = (lineas[0].Nombre ?? string.Empty).Trim();

            // Only the first line's state is checked. For "A" the lines stay visible but Anular
            // stays disabled, because LimpiaFactura disabled it at the start of the search.
            if ((lineas[0].Estado ?? string.Empty).Trim() == "A")
            {
                MessageBox.Show("La factura " + _Factura + " ya está anulada.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            btnAnular.Enabled = true;
            txtMotivo.Focus();
        }

        private void btnAnular_Click(object sender, EventArgs e)
        {
            string motivo = txtMotivo.Text.Trim();
            // Covers a press after a failed search or after a success, when LimpiaFactura has
            // already emptied the list.
            if (_Lineas.Count == 0)
                return;
            if (string.IsNullOrWhiteSpace(txtNit.Text) || string.IsNullOrWhiteSpace(txtRazonSocial.Text))
            {
                MessageBox.Show("Introduzca el NIT y la razón social de la factura nueva.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (motivo.Length < _LargoMinimoMotivo)
            {
                MessageBox.Show("Introduzca el motivo de la anulación.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (MessageBox.Show("¿Está seguro de anular la factura " + _Factura + " y emitir otra en su lugar?", "Mensaje al Usuario", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            // Disabled while the manager runs so the same invoice cannot be sent twice; it is
            // enabled again only on failure.
            btnAnular.Enabled = false;
            // La factura nueva sale con la dosificacion activa; sin ella, la del procedimiento es
            // la de la factura anulada.
            string numAutorizacion = _NumAutorizacionActiva.Length > 0 ? _NumAutorizacionActiva : txtNumAutorizacion.Text.Trim();
            // The result table carries the new invoice number in the "Factura" column of row 0,
            // which the success message reads.
            DataTable nueva = _AnulacionFacturaManager.GrabaAnulacionFacturaTurnoAnterior(numAutorizacion, _Lineas[0].IdFactur, Principal.WC_SUC,
                motivo, Principal.idUsuarioPrincipal, txtRazonSocial.Text.Trim(), txtNit.Text.Trim());
            // A null or empty table counts as a failure; _Lineas is kept so the user can retry
            // without searching again.
            if (nueva == null || nueva.Rows.Count == 0)
            {
                Principal.Mensaje = new CuadroMensaje(false, "No se pudo anular la factura " + _Factura + ".", false, "");
                Principal.Mensaje.ShowDialog();
                btnAnular.Enabled = true;
                return;
            }

            Principal.Mensaje = new CuadroMensaje(true, "Factura " + _Factura + " anulada. Factura nueva: " + nueva.Rows[0]["Factura"] + ".", false, "");
            Principal.Mensaje.ShowDialog();
            // On success the number and the found lines are cleared, so a second press finds
            // _Lineas empty and does nothing.
            txtFactura.Text = string.Empty;
            LimpiaFactura();
        }

        /// <summary>
        /// Shared by txtFactura and txtNit, so both accept only what UtilFunciones.solonumeros lets
        /// through.
        /// </summary>
        private void txtNumero_KeyPress(object sender, KeyPressEventArgs e)
        {
            UtilFunciones.solonumeros(e);
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs however the form closes and re-enables the billing form only if it still exists and
        /// has not been disposed.
        /// </summary>
        private void AnulacionFacturaTurnoPasado_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (Facturacion.frmFacturacion != null && !Facturacion.frmFacturacion.IsDisposed)
                Facturacion.frmFacturacion.Enabled = true;
        }

        #endregion

        #region Metodos privados

        /// <summary>
        /// Returns the form to its state before a search; Rows = 1 keeps the header row of the
        /// grid.
        /// </summary>
        private void LimpiaFactura()
        {
            _Lineas = new List<DatosFacturaTurnoAnteriorDto>();
            grdDetalle.Rows = 1;
            txtNit.Text = string.Empty;
            txtRazonSocial.Text = string.Empty;
            txtMotivo.Text = string.Empty;
            btnAnular.Enabled = false;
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

        /// <summary>
        /// Builds the layout and wires the handlers; btnAnular starts disabled, so only a
        /// successful search can enable it.
        /// </summary>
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
            this.lblNit = new Label();
            this.txtNit = new TextBox();
            this.lblRazonSocial = new Label();
            this.txtRazonSocial = new TextBox();
            this.lblMotivo = new Label();
            this.txtMotivo = new TextBox();
            this.btnAnular = new Button();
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
            this.lblTitulo.Text = "ANULAR FACTURA TURNO PASADO";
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
            this.botnClose.TabIndex = 9;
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
            this.txtFactura.KeyPress += new KeyPressEventHandler(this.txtNumero_KeyPress);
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
            this.grdDetalle.Size = new Size(496, 160);
            this.grdDetalle.TabIndex = 4;
            // 
            // lblNit / txtNit / lblRazonSocial / txtRazonSocial (de la factura nueva)
            // 
            this.lblNit.BackColor = Color.Transparent;
            this.lblNit.Font = fuenteEtiqueta;
            this.lblNit.Location = new Point(12, 246);
            this.lblNit.Name = "lblNit";
            this.lblNit.Size = new Size(70, 20);
            this.lblNit.Text = "NIT/CI:";
            this.txtNit.Location = new Point(82, 244);
            this.txtNit.MaxLength = 20;
            this.txtNit.Name = "txtNit";
            this.txtNit.Size = new Size(120, 20);
            this.txtNit.TabIndex = 5;
            this.txtNit.KeyPress += new KeyPressEventHandler(this.txtNumero_KeyPress);
            this.lblRazonSocial.BackColor = Color.Transparent;
            this.lblRazonSocial.Font = fuenteEtiqueta;
            this.lblRazonSocial.Location = new Point(210, 246);
            this.lblRazonSocial.Name = "lblRazonSocial";
            this.lblRazonSocial.Size = new Size(60, 20);
            this.lblRazonSocial.Text = "Nombre:";
            this.txtRazonSocial.CharacterCasing = CharacterCasing.Upper;
            this.txtRazonSocial.Location = new Point(272, 244);
            this.txtRazonSocial.MaxLength = 100;
            this.txtRazonSocial.Name = "txtRazonSocial";
            this.txtRazonSocial.Size = new Size(236, 20);
            this.txtRazonSocial.TabIndex = 6;
            // 
            // lblMotivo / txtMotivo / btnAnular
            // 
            this.lblMotivo.BackColor = Color.Transparent;
            this.lblMotivo.Font = fuenteEtiqueta;
            this.lblMotivo.Location = new Point(12, 280);
            this.lblMotivo.Name = "lblMotivo";
            this.lblMotivo.Size = new Size(70, 20);
            this.lblMotivo.Text = "Motivo:";
            this.txtMotivo.Location = new Point(82, 278);
            this.txtMotivo.MaxLength = 500;
            this.txtMotivo.Name = "txtMotivo";
            this.txtMotivo.Size = new Size(260, 20);
            this.txtMotivo.TabIndex = 7;
            this.btnAnular.BackColor = Color.FromArgb(180, 5, 5);
            this.btnAnular.Enabled = false;
            this.btnAnular.Font = fuenteEtiqueta;
            this.btnAnular.ForeColor = Color.White;
            this.btnAnular.Location = new Point(352, 272);
            this.btnAnular.Name = "btnAnular";
            this.btnAnular.Size = new Size(156, 34);
            this.btnAnular.TabIndex = 8;
            this.btnAnular.Text = "ANULAR Y REEMPLAZAR";
            this.btnAnular.UseVisualStyleBackColor = false;
            this.btnAnular.Click += new EventHandler(this.btnAnular_Click);
            // 
            // AnulacionFacturaTurnoPasado
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(520, 318);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblNumAutorizacion);
            this.Controls.Add(this.txtNumAutorizacion);
            this.Controls.Add(this.lblFactura);
            this.Controls.Add(this.txtFactura);
            this.Controls.Add(this.btnBuscar);
            this.Controls.Add(this.grdDetalle);
            this.Controls.Add(this.lblNit);
            this.Controls.Add(this.txtNit);
            this.Controls.Add(this.lblRazonSocial);
            this.Controls.Add(this.txtRazonSocial);
            this.Controls.Add(this.lblMotivo);
            this.Controls.Add(this.txtMotivo);
            this.Controls.Add(this.btnAnular);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AnulacionFacturaTurnoPasado";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.AnulacionFacturaTurnoPasado_FormClosed);
            this.Load += new EventHandler(this.AnulacionFacturaTurnoPasado_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
