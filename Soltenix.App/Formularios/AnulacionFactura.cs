/*
 * Looks up one invoice by number, shows its lines and customer, and voids it if it belongs to the
 * cashier's open habilitacion. Load fixes the mode from Principal.ActivaSfe and swaps the
 * authorization box for a date picker. A search fills _Lineas and _Factura, which the void button
 * later reads. LimpiaFactura resets that state and disables the button before each search and
 * after a successful void. Voiding needs a search that passed MotivoNoAnulable, a reason of at
 * least five characters and a confirmation. In SFE mode a Kraken pending entry follows, and any
 * error text from it is appended to the success message.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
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
    /// Anula una factura del turno actual del cajero. Sin SFE se busca por autorizacion (la
    /// dosificacion activa de la sucursal por defecto) y numero; con SFE por fecha y numero. La
    /// anulacion (AnulacionFacturaManager) guarda el motivo, devuelve saldo de cuenta por cobrar y
    /// stock de insumos y deja la factura en estado "A"; con SFE ademas queda registrada como
    /// pendiente de anular en Kraken (Sfe_FacturasAnuladasKraken). Facturacion se deshabilita al
    /// abrirla y esta forma la vuelve a habilitar al cerrarse.
    /// </summary>
    public class AnulacionFactura : Form
    {
        #region Atributos

        /// <summary>
        /// The reason's length is counted after trimming, so "  abc  " (3 characters) is rejected
        /// and "caja1" (5) passes.
        /// </summary>
        private const int _LargoMinimoMotivo = 5;

        private readonly AnulacionFacturaManager _AnulacionFacturaManager;
        private readonly FacturacionManager _FacturacionManager;
        private readonly DosificacionManager _DosificacionManager;
        private readonly ConfiguracionManager _ConfiguracionManager;
        /// <summary>
        /// Starts empty, so the void button does nothing until a search has loaded lines.
        /// </summary>
        private List<SfeFacturaParaAnularDto> _Lineas = new List<SfeFacturaParaAnularDto>();
        /// <summary>
        /// Invoice number from the last search; TryParse leaves it at 0 when the text is not a
        /// number.
        /// </summary>
        private int _Factura;
        /// <summary>
        /// Copied from Principal.ActivaSfe on load and used for every search and void while this
        /// form is open.
        /// </summary>
        private bool _Sfe;

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblNumAutorizacion;
        private TextBox txtNumAutorizacion;
        private Label lblFecha;
        private DateTimePicker dtpFecha;
        private Label lblFactura;
        private TextBox txtFactura;
        private Button btnBuscar;
        private FlexCell.Grid grdDetalle;
        private Label lblCliente;
        private Label lblMotivo;
        private TextBox txtMotivo;
        private Button btnAnular;

        #endregion

        #region Constructor

        public AnulacionFactura()
        {
            InitializeComponent();
            _AnulacionFacturaManager = new AnulacionFacturaManager();
            _FacturacionManager = new FacturacionManager();
            _DosificacionManager = new DosificacionManager();
            _ConfiguracionManager = new ConfiguracionManager();
        }

        #endregion

        #region Eventos

        private void AnulacionFactura_Load(object sender, EventArgs e)
        {
            _Sfe = Principal.ActivaSfe;
            lblNumAutorizacion.Visible = txtNumAutorizacion.Visible = !_Sfe;
            lblFecha.Visible = dtpFecha.Visible = _Sfe;
            // The date picker starts at the server's date, without time, rather than the
            // workstation's.
            dtpFecha.Value = _ConfiguracionManager.FechaServidor().Date;
            if (!_Sfe)
            {
                // Without SFE, the authorization box is prefilled from the first active
                // dosificacion row of the branch. It stays empty if none is returned, and the user
                // may still edit it.
                DataTable dosificacion = _DosificacionManager.ObtieneDosificacionesActivos(Principal.WC_SUC, false);
                if (dosificacion != null && dosificacion.Rows.Count > 0)
                    txtNumAutorizacion.Text = dosificacion.Rows[0]["NumAutorizacion"].ToString().Trim();
            }
            ConstruyeGrilla();
        }

        private void btnBuscar_Click(object sender, EventArgs e)
        {
            LimpiaFactura();
            // TryParse also rejects an empty box, and zero is refused as well.
            if (!int.TryParse(txtFactura.Text.Trim(), out _Factura) || _Factura <= 0)
            {
                MessageBox.Show("Introduzca el número de factura.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            List<SfeFacturaParaAnularDto> lineas = _Sfe
                ? _AnulacionFacturaManager.ObtenerDatosFacturaSfe(dtpFecha.Value.Date, _Factura, Principal.WC_SUC)
                : _AnulacionFacturaManager.ObtenerDatosFactura(txtNumAutorizacion.Text.Trim(), _Factura, Principal.WC_SUC);
            // A null list means the query failed, while an empty list means no such invoice
            // exists.
            if (lineas == null)
            {
                MessageBox.Show("No se pudo consultar la factura, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (lineas.Count == 0)
            {
                MessageBox.Show("No existe la factura " + _Factura + ", por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            _Lineas = lineas;
            // Customer, amount, state and habilitacion are read from the first line only.
            SfeFacturaParaAnularDto cabecera = lineas[0];
            // Row 0 is the header, so resetting to 1 drops the old lines. Each line then adds a
            // row and writes to the new last row, so two lines end with Rows at 3 and data in rows
            // 1 and 2.
            grdDetalle.Rows = 1;
            foreach (SfeFacturaParaAnularDto linea in lineas)
            {
                grdDetalle.Rows = grdDetalle.Rows + 1;
                int fila = grdDetalle.Rows - 1;
                grdDetalle.Cell(fila, 1).Text = linea.CodProducto;
                grdDetalle.Cell(fila, 2).Text = linea.Articulo;
                grdDetalle.Cell(fila, 3).Text = linea.Cantidad.ToString("0.##");
            }
            lblCliente.Text = "Cliente: " + (cabecera.Nombre ?? string.Empty).Trim() + "   NIT/CI: " + (cabecera.Nit ?? string.Empty).Trim()
                              + "   Cobrado: Bs " + cabecera.Cobrado.ToString("##,##0.00");

            // The grid stays filled even when the invoice cannot be voided, but the button stays
            // disabled from LimpiaFactura.
            string motivoBloqueo = MotivoNoAnulable(cabecera);
            if (motivoBloqueo != null)
            {
                MessageBox.Show(motivoBloqueo, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            btnAnular.Enabled = true;
            txtMotivo.Focus();
        }

        private void btnAnular_Click(object sender, EventArgs e)
        {
            string motivo = txtMotivo.Text.Trim();
            // Without a successful search there is nothing to void.
            if (_Lineas.Count == 0)
                return;
            if (motivo.Length < _LargoMinimoMotivo)
            {
                MessageBox.Show("Introduzca el motivo de la anulación.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (MessageBox.Show("¿Está seguro de anular la factura " + _Factura + "?", "Mensaje al Usuario", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            // The button is disabled during the call so a second click cannot void twice; it is
            // turned back on only when the manager returns null.
            btnAnular.Enabled = false;
            // The loaded lines are converted to a DataTable for the manager calls.
            DataTable dtFactura = UtilFunciones.ConvertirListaDataTable(_Lineas);
            DataTable resultado = _Sfe
                ? _AnulacionFacturaManager.AnularFacturaSinjornalizarSFE(dtFactura, Principal.idUsuarioPrincipal, motivo, Principal.WC_SUC, false, true)
                : _AnulacionFacturaManager.AnularFacturaSinjornalizar(dtFactura, Principal.idUsuarioPrincipal, motivo, Principal.WC_SUC, false, false);
            // Null signals failure, and _Lineas is kept so the user can retry.
            if (resultado == null)
            {
                Principal.Mensaje = new CuadroMensaje(false, "No se pudo anular la factura " + _Factura + ".", false, "");
                Principal.Mensaje.ShowDialog();
                btnAnular.Enabled = true;
                return;
            }

            string mensaje = "Factura " + _Factura + " anulada.";
            // The Kraken entry uses the IdFactur of the first line. The returned text is either
            // empty or starts with a line break, so the success message grows only when there is a
            // problem.
            if (_Sfe)
                mensaje += RegistraAnulacionKraken(_Lineas[0].IdFactur);
            Principal.Mensaje = new CuadroMensaje(true, mensaje, false, "");
            Principal.Mensaje.ShowDialog();
            txtFactura.Text = string.Empty;
            LimpiaFactura();
        }

        private void txtFactura_KeyPress(object sender, KeyPressEventArgs e)
        {
            UtilFunciones.solonumeros(e);
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Re-enables Facturacion only when that form still exists and has not been disposed.
        /// </summary>
        private void AnulacionFactura_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (Facturacion.frmFacturacion != null && !Facturacion.frmFacturacion.IsDisposed)
                Facturacion.frmFacturacion.Enabled = true;
        }

        #endregion

        #region Metodos privados

        /// <summary>
        /// Solo se anula una factura vigente de la habilitacion abierta del cajero; las de otro
        /// turno van por la anulacion de turno pasado.
        /// </summary>
        private string MotivoNoAnulable(SfeFacturaParaAnularDto pCabecera)
        {
            // The state is trimmed before comparing, so " A" also counts as voided; a null state
            // is read as empty.
            if ((pCabecera.Estado ?? string.Empty).Trim() == "A")
                return "La factura " + _Factura + " ya está anulada.";

            DataTable cajero = _FacturacionManager.ObtenerDatosDeCajero(Principal.idUsuarioPrincipal, Principal.WC_SUC);
            if (cajero == null || cajero.Rows.Count == 0)
                return "Usted no tiene una habilitación de caja abierta.";
            int nroHabilitacion = Convert.ToInt32(cajero.Rows[0]["NroHabilitacionCajero"]);
            // The invoice's habilitacion must equal the first open one returned for the user at
            // this branch.
            if (pCabecera.NroHabilitacionCajero != nroHabilitacion)
                return "La factura " + _Factura + " no pertenece a su turno actual; use la anulación de turno pasado.";
            // Null means the invoice may be voided; any other value is the message to show.
            return null;
        }

        /// <summary>
        /// Deja la factura electronica anulada como pendiente de anular en Kraken.
        /// </summary>
        private string RegistraAnulacionKraken(int pIdFactur)
        {
            try
            {
                // ExternalId is left null for this pending entry, and the invoice number is the
                // one typed in the search.
                var pendiente = new Sfe_FacturasAnuladasKrakenDto
                {
                    CodSucursal = Principal.WC_SUC,
                    IdFactur = pIdFactur,
                    ExternalId = null,
                    InvoiceNumber = _Factura
                };
                ResultadoDto resultado = _AnulacionFacturaManager.Sfe_FacturasAnuladasKrakenInsertUpdate(pendiente, 1);
                // A Success of 0 counts as recorded and adds nothing; otherwise MensajeError is
                // placed on a new line.
                return resultado.Success == 0 ? string.Empty : Environment.NewLine + resultado.MensajeError;
            }
            catch (Exception ex)
            {
                // An exception here does not undo the void; it only adds its message to the
                // success text.
                return Environment.NewLine + "No se registró la anulación para Kraken: " + ex.Message;
            }
        }

        private void ConstruyeGrilla()
        {
            grdDetalle.Cols = 4;
            grdDetalle.Rows = 1;
            // Column 0 is hidden with zero width, headers go in row 0, and data start at column 1.
            grdDetalle.Column(0).Width = 0;
            grdDetalle.Cell(0, 1).Text = "Código";
            grdDetalle.Cell(0, 2).Text = "Artículo";
            grdDetalle.Cell(0, 3).Text = "Cantidad";
            grdDetalle.Column(1).Width = 80;
            grdDetalle.Column(2).Width = 300;
            grdDetalle.Column(3).Width = 70;
            // Locked and row selection are set once here, and rows are added by the search.
            grdDetalle.Locked = true;
            grdDetalle.SelectionMode = FlexCell.SelectionModeEnum.ByRow;
        }

        private void LimpiaFactura()
        {
            _Lineas = new List<SfeFacturaParaAnularDto>();
            grdDetalle.Rows = 1;
            lblCliente.Text = string.Empty;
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

        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblNumAutorizacion = new Label();
            this.txtNumAutorizacion = new TextBox();
            this.lblFecha = new Label();
            this.dtpFecha = new DateTimePicker();
            this.lblFactura = new Label();
            this.txtFactura = new TextBox();
            this.btnBuscar = new Button();
            this.grdDetalle = new FlexCell.Grid();
            this.lblCliente = new Label();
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
            this.lblTitulo.Text = "ANULAR FACTURA";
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
            // lblNumAutorizacion / txtNumAutorizacion (sin SFE)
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
            // lblFecha / dtpFecha (con SFE, en el mismo lugar)
            // 
            this.lblFecha.BackColor = Color.Transparent;
            this.lblFecha.Font = fuenteEtiqueta;
            this.lblFecha.Location = new Point(12, 44);
            this.lblFecha.Name = "lblFecha";
            this.lblFecha.Size = new Size(100, 20);
            this.lblFecha.Text = "Fecha:";
            this.dtpFecha.Format = DateTimePickerFormat.Short;
            this.dtpFecha.Location = new Point(112, 42);
            this.dtpFecha.Name = "dtpFecha";
            this.dtpFecha.Size = new Size(150, 20);
            this.dtpFecha.TabIndex = 1;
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
            // lblMotivo / txtMotivo / btnAnular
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
            this.btnAnular.BackColor = Color.FromArgb(180, 5, 5);
            this.btnAnular.Enabled = false;
            this.btnAnular.Font = fuenteEtiqueta;
            this.btnAnular.ForeColor = Color.White;
            this.btnAnular.Location = new Point(392, 284);
            this.btnAnular.Name = "btnAnular";
            this.btnAnular.Size = new Size(116, 34);
            this.btnAnular.TabIndex = 6;
            this.btnAnular.Text = "ANULAR";
            this.btnAnular.UseVisualStyleBackColor = false;
            this.btnAnular.Click += new EventHandler(this.btnAnular_Click);
            // 
            // AnulacionFactura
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
            this.Controls.Add(this.lblFecha);
            this.Controls.Add(this.dtpFecha);
            this.Controls.Add(this.lblFactura);
            this.Controls.Add(this.txtFactura);
            this.Controls.Add(this.btnBuscar);
            this.Controls.Add(this.grdDetalle);
            this.Controls.Add(this.lblCliente);
            this.Controls.Add(this.lblMotivo);
            this.Controls.Add(this.txtMotivo);
            this.Controls.Add(this.btnAnular);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AnulacionFactura";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.AnulacionFactura_FormClosed);
            this.Load += new EventHandler(this.AnulacionFactura_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
