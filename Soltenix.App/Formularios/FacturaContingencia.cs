/*
 * Collects the data of a manual contingency invoice for the pending order and then starts the
 * normal billing flow. Load fills _Eventos and the combo in the same order and loads the branch's
 * CAFC list into _Cafcs; CafcDelEvento links the chosen event to its CAFC by code.
 * btnAceptar_Click checks the number against the CAFC range and the date against the event period,
 * writes the Facturar statics, closes the form and calls Facturacion's billing button handler.
 * FormClosed resets the contingency flag unless the form was accepted, and it re-enables
 * Facturacion in every case.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Factura de contingencia (manual, con CAFC) del pedido en curso: el evento de contingencia
    /// abierto (Sfe_EventoContingenciasManager), el numero de la factura manual, que debe estar en
    /// el rango de su CAFC (ContingenciaManager), y la fecha y hora en que se emitio. Aceptar deja
    /// esos datos en los estaticos de Facturar (EsFacturaContingencia, CodigoCAFC, CodEvento,
    /// CufdContingencia, NumerodeFacturaContingencia, FechaEmisionFacturaContingencia) y abre el
    /// cobro de la venta como lo hace el boton FACTURACION. Facturacion pone en Costo el total y se
    /// deshabilita; la X la vuelve a habilitar sin factura de contingencia.
    /// </summary>
    public class FacturaContingencia : Form
    {
        #region Atributos

        /// <summary>
        /// Total del pedido; Facturacion lo asigna despues de abrir la forma.
        /// </summary>
        public static double Costo;

        private readonly Sfe_EventoContingenciasManager _Sfe_EventoContingenciasManager;
        private readonly ContingenciaManager _ContingenciaManager;
        private readonly ConfiguracionManager _ConfiguracionManager;
        /// <summary>
        /// Index-aligned with cmbEvento.Items; EventoElegido relies on this to map the selected
        /// index back to an event.
        /// </summary>
        private List<ListaEventoContingenciaDto> _Eventos = new List<ListaEventoContingenciaDto>();
        /// <summary>
        /// CAFCs active in the branch; an event whose CAFC is not in this list cannot be accepted.
        /// </summary>
        private List<ContingenciaDto> _Cafcs = new List<ContingenciaDto>();
        /// <summary>
        /// Set only by a valid Aceptar, just before Close, so FormClosed knows whether to keep the
        /// contingency statics.
        /// </summary>
        private bool _Aceptada;

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblTotal;
        private Label lblEvento;
        private ComboBox cmbEvento;
        private Label lblCafc;
        private Label lblNroFactura;
        private TextBox txtNroFactura;
        private Label lblFechaEmision;
        private DateTimePicker dtpFechaEmision;
        private Button btnAceptar;

        #endregion

        #region Constructor

        public FacturaContingencia()
        {
            InitializeComponent();
            _Sfe_EventoContingenciasManager = new Sfe_EventoContingenciasManager();
            _ContingenciaManager = new ContingenciaManager();
            _ConfiguracionManager = new ConfiguracionManager();
        }

        #endregion

        #region Eventos

        private void FacturaContingencia_Load(object sender, EventArgs e)
        {
            // Null results become empty lists, so the later lookups never see null.
            _Eventos = _Sfe_EventoContingenciasManager.ObtenerContingenciaActiva(1, string.Empty, true) ?? new List<ListaEventoContingenciaDto>();
            _Cafcs = _ContingenciaManager.ObtenerContingencias(Principal.WC_SUC, string.Empty, true) ?? new List<ContingenciaDto>();
            cmbEvento.Items.Clear();
            foreach (ListaEventoContingenciaDto evento in _Eventos)
                cmbEvento.Items.Add("Evento " + evento.CodigoEvento + " desde " + evento.FechaInicio.ToString("dd/MM/yyyy HH:mm") + " - CAFC " + (evento.Cafc ?? string.Empty).Trim());
            if (cmbEvento.Items.Count > 0)
            {
                // Selecting index 0 raises SelectedIndexChanged, which fills the CAFC label for
                // the first event.
                cmbEvento.SelectedIndex = 0;
            }
            else
            {
                // Without an open event Aceptar stays disabled, and the form can only be left with
                // the X.
                btnAceptar.Enabled = false;
                lblCafc.Text = "No hay un evento de contingencia abierto.";
            }
            // The emission date starts at the value returned by
            // ConfiguracionManager.FechaServidor.
            dtpFechaEmision.Value = _ConfiguracionManager.FechaServidor();
        }

        /// <summary>
        /// Facturacion asigna Costo despues de abrir la forma, asi que el total se lee cuando termina el clic que la
        /// abrio.
        /// </summary>
        private void FacturaContingencia_Shown(object sender, EventArgs e)
        {
            BeginInvoke(new Action(() => lblTotal.Text = "Total: Bs " + Costo.ToString("##,##0.00")));
            txtNroFactura.Focus();
        }

        private void cmbEvento_SelectedIndexChanged(object sender, EventArgs e)
        {
            ContingenciaDto cafc = CafcDelEvento();
            // A null CAFC means the event's code matched no entry in _Cafcs.
            lblCafc.Text = cafc == null
                ? "El CAFC del evento no está activo en la sucursal."
                : "CAFC " + cafc.CodigoCafc.Trim() + ": facturas " + cafc.Inicio + " a " + cafc.Final;
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            ListaEventoContingenciaDto evento = EventoElegido();
            ContingenciaDto cafc = CafcDelEvento();
            int numero;
            string mensaje = null;
            // Checks run in order and only the first failure is reported. A Final of 0 leaves the
            // range open above: with Inicio 101 and Final 150 the number 151 fails, but with Final
            // 0 the number 5000 passes. A FechaFinal in year 1900 or earlier skips the upper date
            // check.
            if (evento == null || cafc == null)
                mensaje = "Elija un evento de contingencia con CAFC activo.";
            else if (!int.TryParse(txtNroFactura.Text.Trim(), out numero) || numero < cafc.Inicio || (cafc.Final > 0 && numero > cafc.Final))
                mensaje = "El número de factura debe estar entre " + cafc.Inicio + " y " + cafc.Final + ".";
            else if (dtpFechaEmision.Value < evento.FechaInicio || (evento.FechaFinal.Year > 1900 && dtpFechaEmision.Value > evento.FechaFinal))
                mensaje = "La fecha de emisión debe estar dentro del evento de contingencia.";
            if (mensaje != null)
            {
                MessageBox.Show(mensaje, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Facturar.EsFacturaContingencia = true;
            Facturar.CodigoCAFC = cafc.CodigoCafc.Trim();
            Facturar.CodEvento = evento.CodigoEvento.ToString();
            Facturar.CufdContingencia = (evento.CodigoCufd ?? string.Empty).Trim();
            // int.Parse cannot fail here because the same text already passed TryParse above.
            Facturar.NumerodeFacturaContingencia = int.Parse(txtNroFactura.Text.Trim());
            Facturar.FechaEmisionFacturaContingencia = dtpFechaEmision.Value;
            // Set before Close so FormClosed keeps the values just written.
            _Aceptada = true;
            Close();

            // The billing handler is called after Close, with BtnFacturacion as the sender, and
            // only when Facturacion still exists and is not disposed.
            Facturacion facturacion = Facturacion.frmFacturacion;
            if (facturacion != null && !facturacion.IsDisposed)
                facturacion.BtnFacturacion_Click(facturacion.BtnFacturacion, EventArgs.Empty);
        }

        private void txtNroFactura_KeyPress(object sender, KeyPressEventArgs e)
        {
            UtilFunciones.solonumeros(e);
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FacturaContingencia_FormClosed(object sender, FormClosedEventArgs e)
        {
            // On any close without acceptance only the flag and the CAFC code are reset;
            // CodEvento, the CUFD, the number and the date keep whatever they held.
            if (!_Aceptada)
            {
                Facturar.EsFacturaContingencia = false;
                Facturar.CodigoCAFC = string.Empty;
            }
            if (Facturacion.frmFacturacion != null && !Facturacion.frmFacturacion.IsDisposed)
                Facturacion.frmFacturacion.Enabled = true;
        }

        #endregion

        #region Metodos privados

        private ListaEventoContingenciaDto EventoElegido()
        {
            int indice = cmbEvento.SelectedIndex;
            // A SelectedIndex of -1, or an index past the end of _Eventos, gives null instead of
            // throwing.
            return indice >= 0 && indice < _Eventos.Count ? _Eventos[indice] : null;
        }

        private ContingenciaDto CafcDelEvento()
        {
            ListaEventoContingenciaDto evento = EventoElegido();
            if (evento == null)
                return null;
            string codigo = (evento.Cafc ?? string.Empty).Trim();
            // Codes are compared after trimming, with null treated as empty; the first match wins,
            // and null means no active CAFC has that code.
            return _Cafcs.FirstOrDefault(c => (c.CodigoCafc ?? string.Empty).Trim() == codigo);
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
            this.lblTotal = new Label();
            this.lblEvento = new Label();
            this.cmbEvento = new ComboBox();
            this.lblCafc = new Label();
            this.lblNroFactura = new Label();
            this.txtNroFactura = new TextBox();
            this.lblFechaEmision = new Label();
            this.dtpFechaEmision = new DateTimePicker();
            this.btnAceptar = new Button();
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
            this.lblTitulo.Size = new Size(440, 30);
            this.lblTitulo.Text = "FACTURA DE CONTINGENCIA";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = fuenteTitulo;
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(440, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(40, 30);
            this.botnClose.TabIndex = 5;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "X";
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // lblTotal
            // 
            this.lblTotal.BackColor = Color.Transparent;
            this.lblTotal.Font = fuenteTitulo;
            this.lblTotal.Location = new Point(12, 40);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new Size(456, 24);
            // 
            // lblEvento / cmbEvento / lblCafc
            // 
            this.lblEvento.BackColor = Color.Transparent;
            this.lblEvento.Font = fuenteEtiqueta;
            this.lblEvento.Location = new Point(12, 74);
            this.lblEvento.Name = "lblEvento";
            this.lblEvento.Size = new Size(100, 20);
            this.lblEvento.Text = "Evento:";
            this.cmbEvento.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbEvento.Location = new Point(112, 72);
            this.cmbEvento.Name = "cmbEvento";
            this.cmbEvento.Size = new Size(356, 21);
            this.cmbEvento.TabIndex = 1;
            this.cmbEvento.SelectedIndexChanged += new EventHandler(this.cmbEvento_SelectedIndexChanged);
            this.lblCafc.BackColor = Color.Transparent;
            this.lblCafc.Font = fuenteEtiqueta;
            this.lblCafc.Location = new Point(112, 98);
            this.lblCafc.Name = "lblCafc";
            this.lblCafc.Size = new Size(356, 20);
            // 
            // lblNroFactura / txtNroFactura
            // 
            this.lblNroFactura.BackColor = Color.Transparent;
            this.lblNroFactura.Font = fuenteEtiqueta;
            this.lblNroFactura.Location = new Point(12, 128);
            this.lblNroFactura.Name = "lblNroFactura";
            this.lblNroFactura.Size = new Size(100, 20);
            this.lblNroFactura.Text = "Nro. factura:";
            this.txtNroFactura.Location = new Point(112, 126);
            this.txtNroFactura.MaxLength = 9;
            this.txtNroFactura.Name = "txtNroFactura";
            this.txtNroFactura.Size = new Size(120, 20);
            this.txtNroFactura.TabIndex = 2;
            this.txtNroFactura.KeyPress += new KeyPressEventHandler(this.txtNroFactura_KeyPress);
            // 
            // lblFechaEmision / dtpFechaEmision
            // 
            this.lblFechaEmision.BackColor = Color.Transparent;
            this.lblFechaEmision.Font = fuenteEtiqueta;
            this.lblFechaEmision.Location = new Point(12, 156);
            this.lblFechaEmision.Name = "lblFechaEmision";
            this.lblFechaEmision.Size = new Size(100, 20);
            this.lblFechaEmision.Text = "Emitida el:";
            this.dtpFechaEmision.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtpFechaEmision.Format = DateTimePickerFormat.Custom;
            this.dtpFechaEmision.Location = new Point(112, 154);
            this.dtpFechaEmision.Name = "dtpFechaEmision";
            this.dtpFechaEmision.Size = new Size(160, 20);
            this.dtpFechaEmision.TabIndex = 3;
            // 
            // btnAceptar
            // 
            this.btnAceptar.BackColor = Color.FromArgb(40, 140, 60);
            this.btnAceptar.Font = fuenteEtiqueta;
            this.btnAceptar.ForeColor = Color.White;
            this.btnAceptar.Location = new Point(348, 190);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new Size(120, 38);
            this.btnAceptar.TabIndex = 4;
            this.btnAceptar.Text = "ACEPTAR";
            this.btnAceptar.UseVisualStyleBackColor = false;
            this.btnAceptar.Click += new EventHandler(this.btnAceptar_Click);
            // 
            // FacturaContingencia
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(480, 240);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.lblEvento);
            this.Controls.Add(this.cmbEvento);
            this.Controls.Add(this.lblCafc);
            this.Controls.Add(this.lblNroFactura);
            this.Controls.Add(this.txtNroFactura);
            this.Controls.Add(this.lblFechaEmision);
            this.Controls.Add(this.dtpFechaEmision);
            this.Controls.Add(this.btnAceptar);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FacturaContingencia";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.FacturaContingencia_FormClosed);
            this.Load += new EventHandler(this.FacturaContingencia_Load);
            this.Shown += new EventHandler(this.FacturaContingencia_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
