/*
 * Collects the payment details for a delivery company's order and hands them to the caller through
 * public fields. On load, the active companies fill the company list. Picking a company reloads
 * that company's online payment methods. Each radio change calls ActualizaControles, which enables
 * only the inputs that fit the current choice and fills in forced values. Aceptar runs ValidaDatos
 * first and copies the controls into the public fields only when it returns null. The caller
 * writes the invoice total into lblTotalFactura, which TotalFactura parses back for the defaults
 * and the cash check.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Datos de pago de un pedido de empresa delivery: la empresa, la forma (1 efectivo, 2 tarjeta,
    /// 3 cuenta por cobrar de la empresa, 4 pago en linea con su forma de pago de la empresa), el
    /// documento del cliente a facturar (5 NIT, 1 CI, 4 sin datos), el monto entregado y el monto
    /// de promocion. Su propio Aceptar valida y deja DatosValidos y los datos; despues Facturar
    /// atiende ibtnAceptar (y oculta esta forma para volver a usarla) e ibtnCancelar (la cierra).
    /// La X equivale a Cancelar.
    /// </summary>
    public class FormasPagoClientesDelivery : Form
    {
        #region Atributos

        /// <summary>
        /// These public fields are written only by ibtnAceptar_Click after validation passes, so
        /// their values mean something only while DatosValidos is true.
        /// </summary>
        public int OpcionFormaPagoEmpresaDelivery;
        public int TipoDocumentoIdentidad;
        public string Nit;
        public string RazonSocial;
        public string Email;
        public string DocIdComplemento;
        public string NombreEmpresaDelivery;
        public string CodClienteEmrpesaDelivery;
        public int FormaPagoOnlineId;
        public decimal MontoPromocion;
        public bool DatosValidos;

        /// <summary>
        /// Both managers are created once in the constructor and used only when loading the two
        /// combo boxes.
        /// </summary>
        private readonly ClientesEmpresaDeliveryManager _ClientesEmpresaDeliveryManager;
        private readonly FormaPagosOnlineManager _FormaPagosOnlineManager;

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblTotal;
        public Label lblTotalFactura;
        private Label lblEmpresa;
        private ComboBox cmbEmpresa;
        private GroupBox gbxFormaPago;
        private RadioButton rbtEfectivo;
        private RadioButton rbtTarjeta;
        private RadioButton rbtCuentaPorCobrar;
        private RadioButton rbtPagoEnLinea;
        private ComboBox cmbFormaPagoOnline;
        private Label lblEfectivo;
        public TextBox txtEfectivo;
        private Label lblTarjeta;
        public TextBox txtNroTarjetaInicial;
        public TextBox txtNroTarjetaFinal;
        private Label lblPromocion;
        private TextBox txtMontoPromocion;
        private GroupBox gbxDocumento;
        private RadioButton rbtNit;
        private RadioButton rbtCi;
        private RadioButton rbtSinDatos;
        private Label lblNit;
        private TextBox txtNit;
        private Label lblComplemento;
        private TextBox txtComplemento;
        private Label lblRazonSocial;
        private TextBox txtRazonSocial;
        private Label lblEmail;
        private TextBox txtEmail;
        public Button ibtnAceptar;
        public Button ibtnCancelar;

        #endregion

        #region Constructor

        public FormasPagoClientesDelivery()
        {
            InitializeComponent();
            _ClientesEmpresaDeliveryManager = new ClientesEmpresaDeliveryManager();
            _FormaPagosOnlineManager = new FormaPagosOnlineManager();
        }

        #endregion

        #region Eventos

        private void FormasPagoClientesDelivery_Load(object sender, EventArgs e)
        {
            try
            {
                // A null result becomes an empty list so the filter below cannot throw.
                // DisplayMember and ValueMember are set before DataSource so the binding picks
                // them up, and binding raises SelectedIndexChanged, which loads the online methods
                // for the first company.
                List<DatosClienteEmpresaDeliveryDto> empresas = _ClientesEmpresaDeliveryManager.DatosEmpresasDelivery(false) ?? new List<DatosClienteEmpresaDeliveryDto>();
                cmbEmpresa.DisplayMember = "Nombre";
                cmbEmpresa.ValueMember = "CodCliente";
                cmbEmpresa.DataSource = empresas.Where(x => x.Activo).ToList();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // This runs even if loading failed, so the enabled state of the controls always
            // matches the designer defaults (Efectivo and NIT checked).
            ActualizaControles();
        }

        /// <summary>
        /// Cada vez que Facturar vuelve a mostrar la forma el monto entregado parte del total.
        /// </summary>
        private void FormasPagoClientesDelivery_VisibleChanged(object sender, EventArgs e)
        {
            // The total is copied in only when the box is blank, so a non-blank amount from an
            // earlier use stays as it was.
            if (Visible && string.IsNullOrWhiteSpace(txtEfectivo.Text))
                txtEfectivo.Text = TotalFactura().ToString("0.00");
        }

        private void cmbEmpresa_SelectedIndexChanged(object sender, EventArgs e)
        {
            CargaFormasPagoOnline();
        }

        private void rbtOpcion_CheckedChanged(object sender, EventArgs e)
        {
            ActualizaControles();
        }

        private void txtNumero_KeyPress(object sender, KeyPressEventArgs e)
        {
            UtilFunciones.solonumeros(e);
        }

        private void txtMonto_KeyPress(object sender, KeyPressEventArgs e)
        {
            UtilFunciones.NumeroDecimal(e);
        }

        /// <summary>
        /// Corre antes que el Aceptar de Facturar: deja DatosValidos y, si valen, los datos.
        /// </summary>
        private void ibtnAceptar_Click(object sender, EventArgs e)
        {
            // Reset first, so a failed attempt after an earlier success does not leave a stale
            // true.
            DatosValidos = false;
            string mensaje = ValidaDatos();
            if (mensaje != null)
            {
                MessageBox.Show(mensaje, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // ValidaDatos has already made sure one payment option is checked, so falling through
            // to 4 means Pago en linea.
            OpcionFormaPagoEmpresaDelivery = rbtEfectivo.Checked ? 1 : rbtTarjeta.Checked ? 2 : rbtCuentaPorCobrar.Checked ? 3 : 4;
            TipoDocumentoIdentidad = rbtNit.Checked ? 5 : rbtCi.Checked ? 1 : 4;
            Nit = txtNit.Text.Trim();
            RazonSocial = txtRazonSocial.Text.Trim();
            Email = txtEmail.Text.Trim();
            DocIdComplemento = txtComplemento.Text.Trim();
            CodClienteEmrpesaDelivery = Convert.ToString(cmbEmpresa.SelectedValue);
            NombreEmpresaDelivery = cmbEmpresa.Text.Trim();
            // A method id is read only for option 4; other options store 0.
            FormaPagoOnlineId = OpcionFormaPagoEmpresaDelivery == 4 ? Convert.ToInt32(cmbFormaPagoOnline.SelectedValue) : 0;
            MontoPromocion = LeeMonto(txtMontoPromocion.Text);
            // Rewrites the amount given in normalized form with the current culture, e.g. "100"
            // becomes "100.00"; unparsable text would become 0.00.
            txtEfectivo.Text = LeeMonto(txtEfectivo.Text).ToString("0.00");
            DatosValidos = true;
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            // Raising ibtnCancelar's Click means the X goes through whatever handles Cancel.
            ibtnCancelar.PerformClick();
        }

        #endregion

        #region Metodos privados

        private void CargaFormasPagoOnline()
        {
            // Cleared first so a previous company's methods do not stay listed when the new
            // company has none or the load throws.
            cmbFormaPagoOnline.DataSource = null;
            string codCliente = Convert.ToString(cmbEmpresa.SelectedValue);
            if (string.IsNullOrEmpty(codCliente))
                return;
            try
            {
                List<ListaFormaPagoOnilineDto> formas = _FormaPagosOnlineManager.ListaFormasPagoOniline(codCliente, true, false) ?? new List<ListaFormaPagoOnilineDto>();
                cmbFormaPagoOnline.DisplayMember = "Nombre";
                cmbFormaPagoOnline.ValueMember = "Codigo";
                cmbFormaPagoOnline.DataSource = formas;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Each radio fires CheckedChanged both when it is unchecked and when it is checked, so
        /// this can run twice per click. Doing the same work twice is harmless.
        /// </summary>
        private void ActualizaControles()
        {
            cmbFormaPagoOnline.Enabled = rbtPagoEnLinea.Checked;
            txtNroTarjetaInicial.Enabled = rbtTarjeta.Checked;
            txtNroTarjetaFinal.Enabled = rbtTarjeta.Checked;
            txtEfectivo.Enabled = rbtEfectivo.Checked;
            // For any option other than cash, the amount given is forced to the total. This keeps
            // the later parse in ValidaDatos from failing on a disabled box.
            if (!rbtEfectivo.Checked)
                txtEfectivo.Text = TotalFactura().ToString("0.00");
            bool conDocumento = !rbtSinDatos.Checked;
            txtNit.Enabled = conDocumento;
            txtComplemento.Enabled = rbtCi.Checked;
            // "Sin datos" fills the document and name boxes from Principal's constants. Switching
            // back to NIT or CI does not clear them.
            if (!conDocumento)
            {
                txtNit.Text = Principal.WC_NITSINDATO;
                txtRazonSocial.Text = Principal.WC_RAZONSINDATO;
            }
        }

        /// <summary>
        /// Devuelve el mensaje del primer dato que falta o no vale, o null si todo vale.
        /// </summary>
        private string ValidaDatos()
        {
            // SelectedValue is null when no company is active, because the list is then empty.
            if (cmbEmpresa.SelectedValue == null)
                return "Elija la empresa delivery.";
            if (!rbtEfectivo.Checked && !rbtTarjeta.Checked && !rbtCuentaPorCobrar.Checked && !rbtPagoEnLinea.Checked)
                return "Elija la forma de pago.";
            // Null here means the company's list came back empty or failed to load.
            if (rbtPagoEnLinea.Checked && cmbFormaPagoOnline.SelectedValue == null)
                return "La empresa no tiene formas de pago en linea activas.";
            if (rbtTarjeta.Checked && (!EsNumeroDeCuatro(txtNroTarjetaInicial.Text) || !EsNumeroDeCuatro(txtNroTarjetaFinal.Text)))
                return "Digite los 4 primeros y los 4 ultimos numeros de la tarjeta.";
            if (!rbtSinDatos.Checked && string.IsNullOrWhiteSpace(txtNit.Text))
                return "Introduzca el documento de identidad del cliente.";
            if (string.IsNullOrWhiteSpace(txtRazonSocial.Text))
                return "Introduzca el nombre o razón social del cliente.";
            if (!string.IsNullOrWhiteSpace(txtEmail.Text) && !UtilFunciones.ValidaEmail(txtEmail.Text.Trim()))
                return "El correo electrónico no es válido.";
            decimal efectivo;
            decimal promocion;
            // Parsed for every option, not just cash. Non-cash options already hold the total here
            // because of ActualizaControles.
            if (!decimal.TryParse(txtEfectivo.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out efectivo))
                return "Monto entregado no válido.";
            // Example: with a total of 85.50 and 80 entered, cash is rejected, while 85.50 or more
            // passes.
            if (rbtEfectivo.Checked && efectivo < (decimal)TotalFactura())
                return "El monto entregado no cubre el total de la factura.";
            // A blank promotion is allowed and is later read as 0. Negative or unparsable text is
            // rejected.
            if (!string.IsNullOrWhiteSpace(txtMontoPromocion.Text)
                && (!decimal.TryParse(txtMontoPromocion.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out promocion) || promocion < 0))
                return "Monto de promoción no válido.";
            return null;
        }

        /// <summary>
        /// The text is trimmed first, so " 1234 " passes while "123" or "12a4" fail.
        /// </summary>
        private static bool EsNumeroDeCuatro(string pTexto)
        {
            string texto = (pTexto ?? string.Empty).Trim();
            return texto.Length == 4 && texto.All(char.IsDigit);
        }

        /// <summary>
        /// Returns 0 for blank or unparsable text instead of throwing.
        /// </summary>
        private static decimal LeeMonto(string pTexto)
        {
            decimal monto;
            return decimal.TryParse(pTexto, NumberStyles.Number, CultureInfo.CurrentCulture, out monto) ? monto : 0;
        }

        /// <summary>
        /// Facturar escribe el total con TotalVenta.ToString().
        /// </summary>
        private double TotalFactura()
        {
            double total;
            // Falls back to 0 when the label is unparsable; the designer's initial "0" also gives
            // 0.
            return double.TryParse(lblTotalFactura.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out total) ? total : 0;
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
        /// Builds and lays out every control and wires the event handlers. Efectivo and NIT start
        /// checked, and the two Font objects are shared by many controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblTotal = new Label();
            this.lblTotalFactura = new Label();
            this.lblEmpresa = new Label();
            this.cmbEmpresa = new ComboBox();
            this.gbxFormaPago = new GroupBox();
            this.rbtEfectivo = new RadioButton();
            this.rbtTarjeta = new RadioButton();
            this.rbtCuentaPorCobrar = new RadioButton();
            this.rbtPagoEnLinea = new RadioButton();
            this.cmbFormaPagoOnline = new ComboBox();
            this.lblEfectivo = new Label();
            this.txtEfectivo = new TextBox();
            this.lblTarjeta = new Label();
            this.txtNroTarjetaInicial = new TextBox();
            this.txtNroTarjetaFinal = new TextBox();
            this.lblPromocion = new Label();
            this.txtMontoPromocion = new TextBox();
            this.gbxDocumento = new GroupBox();
            this.rbtNit = new RadioButton();
            this.rbtCi = new RadioButton();
            this.rbtSinDatos = new RadioButton();
            this.lblNit = new Label();
            this.txtNit = new TextBox();
            this.lblComplemento = new Label();
            this.txtComplemento = new TextBox();
            this.lblRazonSocial = new Label();
            this.txtRazonSocial = new TextBox();
            this.lblEmail = new Label();
            this.txtEmail = new TextBox();
            this.ibtnAceptar = new Button();
            this.ibtnCancelar = new Button();
            this.gbxFormaPago.SuspendLayout();
            this.gbxDocumento.SuspendLayout();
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
            this.lblTitulo.Text = "FORMA DE PAGO EMPRESA DELIVERY";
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
            this.botnClose.TabIndex = 20;
            this.botnClose.Text = "X";
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // lblTotal / lblTotalFactura
            // 
            this.lblTotal.BackColor = Color.Transparent;
            this.lblTotal.Font = fuenteEtiqueta;
            this.lblTotal.Location = new Point(12, 40);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new Size(120, 20);
            this.lblTotal.Text = "Total factura Bs:";
            this.lblTotalFactura.BackColor = Color.Transparent;
            this.lblTotalFactura.Font = fuenteTitulo;
            this.lblTotalFactura.Location = new Point(136, 38);
            this.lblTotalFactura.Name = "lblTotalFactura";
            this.lblTotalFactura.Size = new Size(150, 22);
            this.lblTotalFactura.Text = "0";
            // 
            // lblEmpresa / cmbEmpresa
            // 
            this.lblEmpresa.BackColor = Color.Transparent;
            this.lblEmpresa.Font = fuenteEtiqueta;
            this.lblEmpresa.Location = new Point(12, 70);
            this.lblEmpresa.Name = "lblEmpresa";
            this.lblEmpresa.Size = new Size(120, 20);
            this.lblEmpresa.Text = "Empresa:";
            this.cmbEmpresa.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbEmpresa.Location = new Point(136, 68);
            this.cmbEmpresa.Name = "cmbEmpresa";
            this.cmbEmpresa.Size = new Size(332, 21);
            this.cmbEmpresa.TabIndex = 1;
            this.cmbEmpresa.SelectedIndexChanged += new EventHandler(this.cmbEmpresa_SelectedIndexChanged);
            // 
            // gbxFormaPago
            // 
            this.gbxFormaPago.BackColor = Color.Transparent;
            this.gbxFormaPago.Controls.Add(this.rbtEfectivo);
            this.gbxFormaPago.Controls.Add(this.rbtTarjeta);
            this.gbxFormaPago.Controls.Add(this.rbtCuentaPorCobrar);
            this.gbxFormaPago.Controls.Add(this.rbtPagoEnLinea);
            this.gbxFormaPago.Controls.Add(this.cmbFormaPagoOnline);
            this.gbxFormaPago.Font = fuenteEtiqueta;
            this.gbxFormaPago.Location = new Point(12, 98);
            this.gbxFormaPago.Name = "gbxFormaPago";
            this.gbxFormaPago.Size = new Size(456, 80);
            this.gbxFormaPago.TabIndex = 2;
            this.gbxFormaPago.TabStop = false;
            this.gbxFormaPago.Text = "Forma de pago";
            this.rbtEfectivo.Checked = true;
            this.rbtEfectivo.Location = new Point(10, 20);
            this.rbtEfectivo.Name = "rbtEfectivo";
            this.rbtEfectivo.Size = new Size(100, 22);
            this.rbtEfectivo.TabStop = true;
            this.rbtEfectivo.Text = "Efectivo";
            this.rbtEfectivo.CheckedChanged += new EventHandler(this.rbtOpcion_CheckedChanged);
            this.rbtTarjeta.Location = new Point(116, 20);
            this.rbtTarjeta.Name = "rbtTarjeta";
            this.rbtTarjeta.Size = new Size(100, 22);
            this.rbtTarjeta.Text = "Tarjeta";
            this.rbtTarjeta.CheckedChanged += new EventHandler(this.rbtOpcion_CheckedChanged);
            this.rbtCuentaPorCobrar.Location = new Point(222, 20);
            this.rbtCuentaPorCobrar.Name = "rbtCuentaPorCobrar";
            this.rbtCuentaPorCobrar.Size = new Size(170, 22);
            this.rbtCuentaPorCobrar.Text = "Cuenta por cobrar";
            this.rbtCuentaPorCobrar.CheckedChanged += new EventHandler(this.rbtOpcion_CheckedChanged);
            this.rbtPagoEnLinea.Location = new Point(10, 48);
            this.rbtPagoEnLinea.Name = "rbtPagoEnLinea";
            this.rbtPagoEnLinea.Size = new Size(120, 22);
            this.rbtPagoEnLinea.Text = "Pago en linea";
            this.rbtPagoEnLinea.CheckedChanged += new EventHandler(this.rbtOpcion_CheckedChanged);
            this.cmbFormaPagoOnline.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFormaPagoOnline.Location = new Point(136, 48);
            this.cmbFormaPagoOnline.Name = "cmbFormaPagoOnline";
            this.cmbFormaPagoOnline.Size = new Size(310, 21);
            // 
            // lblEfectivo / txtEfectivo
            // 
            this.lblEfectivo.BackColor = Color.Transparent;
            this.lblEfectivo.Font = fuenteEtiqueta;
            this.lblEfectivo.Location = new Point(12, 188);
            this.lblEfectivo.Name = "lblEfectivo";
            this.lblEfectivo.Size = new Size(120, 20);
            this.lblEfectivo.Text = "Entregado Bs:";
            this.txtEfectivo.Location = new Point(136, 186);
            this.txtEfectivo.Name = "txtEfectivo";
            this.txtEfectivo.Size = new Size(100, 20);
            this.txtEfectivo.TabIndex = 3;
            this.txtEfectivo.TextAlign = HorizontalAlignment.Right;
            this.txtEfectivo.KeyPress += new KeyPressEventHandler(this.txtMonto_KeyPress);
            // 
            // lblTarjeta / txtNroTarjetaInicial / txtNroTarjetaFinal
            // 
            this.lblTarjeta.BackColor = Color.Transparent;
            this.lblTarjeta.Font = fuenteEtiqueta;
            this.lblTarjeta.Location = new Point(250, 188);
            this.lblTarjeta.Name = "lblTarjeta";
            this.lblTarjeta.Size = new Size(80, 20);
            this.lblTarjeta.Text = "Tarjeta:";
            this.txtNroTarjetaInicial.Location = new Point(330, 186);
            this.txtNroTarjetaInicial.MaxLength = 4;
            this.txtNroTarjetaInicial.Name = "txtNroTarjetaInicial";
            this.txtNroTarjetaInicial.Size = new Size(60, 20);
            this.txtNroTarjetaInicial.TabIndex = 4;
            this.txtNroTarjetaInicial.KeyPress += new KeyPressEventHandler(this.txtNumero_KeyPress);
            this.txtNroTarjetaFinal.Location = new Point(408, 186);
            this.txtNroTarjetaFinal.MaxLength = 4;
            this.txtNroTarjetaFinal.Name = "txtNroTarjetaFinal";
            this.txtNroTarjetaFinal.Size = new Size(60, 20);
            this.txtNroTarjetaFinal.TabIndex = 5;
            this.txtNroTarjetaFinal.KeyPress += new KeyPressEventHandler(this.txtNumero_KeyPress);
            // 
            // lblPromocion / txtMontoPromocion
            // 
            this.lblPromocion.BackColor = Color.Transparent;
            this.lblPromocion.Font = fuenteEtiqueta;
            this.lblPromocion.Location = new Point(12, 216);
            this.lblPromocion.Name = "lblPromocion";
            this.lblPromocion.Size = new Size(120, 20);
            this.lblPromocion.Text = "Promoción Bs:";
            this.txtMontoPromocion.Location = new Point(136, 214);
            this.txtMontoPromocion.Name = "txtMontoPromocion";
            this.txtMontoPromocion.Size = new Size(100, 20);
            this.txtMontoPromocion.TabIndex = 6;
            this.txtMontoPromocion.Text = "0.00";
            this.txtMontoPromocion.TextAlign = HorizontalAlignment.Right;
            this.txtMontoPromocion.KeyPress += new KeyPressEventHandler(this.txtMonto_KeyPress);
            // 
            // gbxDocumento
            // 
            this.gbxDocumento.BackColor = Color.Transparent;
            this.gbxDocumento.Controls.Add(this.rbtNit);
            this.gbxDocumento.Controls.Add(this.rbtCi);
            this.gbxDocumento.Controls.Add(this.rbtSinDatos);
            this.gbxDocumento.Controls.Add(this.lblNit);
            this.gbxDocumento.Controls.Add(this.txtNit);
            this.gbxDocumento.Controls.Add(this.lblComplemento);
            this.gbxDocumento.Controls.Add(this.txtComplemento);
            this.gbxDocumento.Controls.Add(this.lblRazonSocial);
            this.gbxDocumento.Controls.Add(this.txtRazonSocial);
            this.gbxDocumento.Controls.Add(this.lblEmail);
            this.gbxDocumento.Controls.Add(this.txtEmail);
            this.gbxDocumento.Font = fuenteEtiqueta;
            this.gbxDocumento.Location = new Point(12, 244);
            this.gbxDocumento.Name = "gbxDocumento";
            this.gbxDocumento.Size = new Size(456, 130);
            this.gbxDocumento.TabIndex = 7;
            this.gbxDocumento.TabStop = false;
            this.gbxDocumento.Text = "Cliente a facturar";
            this.rbtNit.Checked = true;
            this.rbtNit.Location = new Point(10, 20);
            this.rbtNit.Name = "rbtNit";
            this.rbtNit.Size = new Size(70, 22);
            this.rbtNit.TabStop = true;
            this.rbtNit.Text = "NIT";
            this.rbtNit.CheckedChanged += new EventHandler(this.rbtOpcion_CheckedChanged);
            this.rbtCi.Location = new Point(90, 20);
            this.rbtCi.Name = "rbtCi";
            this.rbtCi.Size = new Size(70, 22);
            this.rbtCi.Text = "C.I.";
            this.rbtCi.CheckedChanged += new EventHandler(this.rbtOpcion_CheckedChanged);
            this.rbtSinDatos.Location = new Point(170, 20);
            this.rbtSinDatos.Name = "rbtSinDatos";
            this.rbtSinDatos.Size = new Size(100, 22);
            this.rbtSinDatos.Text = "Sin datos";
            this.rbtSinDatos.CheckedChanged += new EventHandler(this.rbtOpcion_CheckedChanged);
            this.lblNit.Location = new Point(10, 48);
            this.lblNit.Name = "lblNit";
            this.lblNit.Size = new Size(90, 20);
            this.lblNit.Text = "Nro. doc.:";
            this.txtNit.Location = new Point(104, 46);
            this.txtNit.MaxLength = 20;
            this.txtNit.Name = "txtNit";
            this.txtNit.Size = new Size(140, 21);
            this.txtNit.KeyPress += new KeyPressEventHandler(this.txtNumero_KeyPress);
            this.lblComplemento.Location = new Point(256, 48);
            this.lblComplemento.Name = "lblComplemento";
            this.lblComplemento.Size = new Size(100, 20);
            this.lblComplemento.Text = "Complemento:";
            this.txtComplemento.Location = new Point(360, 46);
            this.txtComplemento.MaxLength = 5;
            this.txtComplemento.Name = "txtComplemento";
            this.txtComplemento.Size = new Size(86, 21);
            this.lblRazonSocial.Location = new Point(10, 74);
            this.lblRazonSocial.Name = "lblRazonSocial";
            this.lblRazonSocial.Size = new Size(90, 20);
            this.lblRazonSocial.Text = "Razón social:";
            this.txtRazonSocial.CharacterCasing = CharacterCasing.Upper;
            this.txtRazonSocial.Location = new Point(104, 72);
            this.txtRazonSocial.MaxLength = 100;
            this.txtRazonSocial.Name = "txtRazonSocial";
            this.txtRazonSocial.Size = new Size(342, 21);
            this.lblEmail.Location = new Point(10, 100);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new Size(90, 20);
            this.lblEmail.Text = "Correo:";
            this.txtEmail.Location = new Point(104, 98);
            this.txtEmail.MaxLength = 100;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new Size(342, 21);
            // 
            // ibtnAceptar / ibtnCancelar
            // 
            this.ibtnAceptar.BackColor = Color.FromArgb(40, 140, 60);
            this.ibtnAceptar.Font = fuenteEtiqueta;
            this.ibtnAceptar.ForeColor = Color.White;
            this.ibtnAceptar.Location = new Point(228, 384);
            this.ibtnAceptar.Name = "ibtnAceptar";
            this.ibtnAceptar.Size = new Size(116, 38);
            this.ibtnAceptar.TabIndex = 8;
            this.ibtnAceptar.Text = "ACEPTAR";
            this.ibtnAceptar.UseVisualStyleBackColor = false;
            this.ibtnAceptar.Click += new EventHandler(this.ibtnAceptar_Click);
            this.ibtnCancelar.Font = fuenteEtiqueta;
            this.ibtnCancelar.Location = new Point(352, 384);
            this.ibtnCancelar.Name = "ibtnCancelar";
            this.ibtnCancelar.Size = new Size(116, 38);
            this.ibtnCancelar.TabIndex = 9;
            this.ibtnCancelar.Text = "CANCELAR";
            // 
            // FormasPagoClientesDelivery
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(480, 434);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.lblTotalFactura);
            this.Controls.Add(this.lblEmpresa);
            this.Controls.Add(this.cmbEmpresa);
            this.Controls.Add(this.gbxFormaPago);
            this.Controls.Add(this.lblEfectivo);
            this.Controls.Add(this.txtEfectivo);
            this.Controls.Add(this.lblTarjeta);
            this.Controls.Add(this.txtNroTarjetaInicial);
            this.Controls.Add(this.txtNroTarjetaFinal);
            this.Controls.Add(this.lblPromocion);
            this.Controls.Add(this.txtMontoPromocion);
            this.Controls.Add(this.gbxDocumento);
            this.Controls.Add(this.ibtnAceptar);
            this.Controls.Add(this.ibtnCancelar);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormasPagoClientesDelivery";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.FormasPagoClientesDelivery_Load);
            this.VisibleChanged += new EventHandler(this.FormasPagoClientesDelivery_VisibleChanged);
            this.gbxFormaPago.ResumeLayout(false);
            this.gbxDocumento.ResumeLayout(false);
            this.gbxDocumento.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
