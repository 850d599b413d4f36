/*
 * Edits one accounts-receivable client through a single DTO, _Cliente, that lives for the whole
 * form. Load fills the client-type combo, then either fetches the client when Modifica is set or
 * builds a new DTO with a manager code and the server date, and copies every field into the
 * controls. Save validates the input and writes the controls back into that same DTO. It then
 * recomputes the balance with SaldoConCredito from the credit the DTO held before, and sends the
 * whole object to InsertUpdateClienteCuentasPorCobrar. Because the DTO is reused, fields with no
 * control, such as FechaCreacion, reach the manager with the values loaded or set at load.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Soltenix.App.Controles;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos.Arboles;
using Soltenix.Poco.Modelos.Ventas;

#endregion

namespace Soltenix.App.Formularios.Arboles
{
    /// <summary>
    /// Crea o modifica un cliente de cuentas por cobrar (arbol "Clientes") con
    /// ClientesCuentasPorCobrarManager. El Manager graba todos los campos: la fecha de creacion se
    /// conserva y el saldo sigue al credito (SaldoConCredito).
    /// ArbolBase asigna Codigo y Modifica antes de mostrarlo, y vuelve a verse (recargado) cuando
    /// este se cierra.
    /// </summary>
    public class CreaClientes : Form
    {
        #region Atributos

        private readonly ClientesCuentasPorCobrarManager _ClientesCuentasPorCobrarManager;
        private readonly ConfiguracionManager _ConfiguracionManager;
        /// <summary>
        /// Null until load succeeds. Save refuses to run while it is null, so a failed load cannot
        /// send an empty client.
        /// </summary>
        private ClientesCuentasPorCobrarDto _Cliente;

        #endregion

        #region Controles

        private IContainer components = null;
        private Button botnClose;
        private GroupBox groupBox1;
        private Label lblCodigo;
        private TextBox txtCodigo;
        private Label lblDescripcion;
        private TextBox txtDescripcion;
        private Label lblPaterno;
        private TextBox txtPaterno;
        private Label lblMaterno;
        private TextBox txtMaterno;
        private Label lblCi;
        private TextBox txtCi;
        private Label lblNit;
        private TextBox txtNit;
        private Label lblRazonSocial;
        private TextBox txtRazonSocial;
        private Label lblTipoCliente;
        private ComboBox cmbTipoCliente;
        private Label lblDireccion;
        private TextBox txtDireccion;
        private Label lblTelefono;
        private TextBox txtTelefono;
        private Label lblCelular;
        private TextBox txtCelular;
        private Label lblEmail;
        private TextBox txtEmail;
        private Label lblCredito;
        private TextBox txtCredito;
        private Label lblSaldo;
        private TextBox txtSaldo;
        private Label lblTarjeta;
        private TextBox txtTarjeta;
        private Label lblFechaInicio;
        private DateTimePicker dtpFechaInicio;
        private Label lblCodSap;
        private TextBox txtCodSap;
        private CheckBox chkActivo;
        private Button btnGuardar;
        private Button btnSalir;

        #endregion

        public CreaClientes()
        {
            InitializeComponent();
            _ClientesCuentasPorCobrarManager = new ClientesCuentasPorCobrarManager();
            _ConfiguracionManager = new ConfiguracionManager();
        }

        public string Codigo { get; set; }
        public bool Modifica { get; set; }

        /// <summary>
        /// El saldo es el credito que le queda al cliente: uno nuevo (saldo y credito anterior 0)
        /// empieza con todo su credito, y al cambiar el credito el saldo cambia en la misma
        /// diferencia.
        /// </summary>
        public static decimal SaldoConCredito(decimal pSaldo, decimal pCreditoAnterior, decimal pCreditoNuevo)
        {
            // Example: a balance of 200 with credit 1000 raised to 1500 gives 200 + 1500 - 1000 =
            // 700, while lowering the credit to 800 gives 0. A new client with credit 1500 gets 0
            // + 1500 - 0 = 1500. The result goes negative when the new credit is below what has
            // been used, e.g. 500 here gives -300.
            return pSaldo + pCreditoNuevo - pCreditoAnterior;
        }

        #region Eventos

        private void CreaClientes_Load(object sender, EventArgs e)
        {
            try
            {
                // The combo must be bound before the client's type is selected below, since
                // SelectedValue is matched against the CodTipoCliente values of this list.
                cmbTipoCliente.DataSource = new TipoClienteManager().FiltrarTipoCliente<TipoClienteDto>(string.Empty, true);
                cmbTipoCliente.DisplayMember = "Descripcion";
                cmbTipoCliente.ValueMember = "CodTipoCliente";

                // FirstOrDefault takes the first row the filter returns for Codigo, without
                // comparing codes.
                if (Modifica)
                    _Cliente = (_ClientesCuentasPorCobrarManager.FiltrarClientesCuentasPorCobrar<ClientesCuentasPorCobrarDto>(Codigo, false)
                                ?? new List<ClientesCuentasPorCobrarDto>()).FirstOrDefault();
                // Reached for a new client, and also with Modifica when no row came back. In that
                // case the given Codigo is kept and a fresh record gets today's server date for
                // both creation and start.
                if (_Cliente == null)
                {
                    DateTime hoy = _ConfiguracionManager.FechaServidor();
                    _Cliente = new ClientesCuentasPorCobrarDto
                    {
                        CodCliente = Modifica ? Codigo : _ClientesCuentasPorCobrarManager.ObtieneCodigoClientesCuentasPorCobrar(),
                        Estado = true,
                        FechaCreacion = hoy,
                        FechaInicio = hoy
                    };
                }

                txtCodigo.Text = _Cliente.CodCliente.Trim();
                txtDescripcion.Text = _Cliente.Nombres;
                txtPaterno.Text = _Cliente.Paterno;
                txtMaterno.Text = _Cliente.Materno;
                txtCi.Text = _Cliente.Ci;
                txtNit.Text = _Cliente.Nit;
                txtRazonSocial.Text = _Cliente.RazonSocial;
                // A new client has no type, so the combo keeps the selection it got from binding.
                if (_Cliente.CodTipoCliente != null)
                    cmbTipoCliente.SelectedValue = _Cliente.CodTipoCliente;
                txtDireccion.Text = _Cliente.Direccion;
                txtTelefono.Text = _Cliente.Telefono;
                txtCelular.Text = _Cliente.Celular;
                txtEmail.Text = _Cliente.Email;
                // Credit and balance are written with a dot and two decimals, the same invariant
                // format that save parses back; a missing value shows as 0.00.
                txtCredito.Text = (_Cliente.Credito ?? 0).ToString("0.00", CultureInfo.InvariantCulture);
                txtSaldo.Text = (_Cliente.Saldo ?? 0).ToString("0.00", CultureInfo.InvariantCulture);
                txtTarjeta.Text = _Cliente.Tarjeta;
                dtpFechaInicio.Value = _Cliente.FechaInicio;
                txtCodSap.Text = _Cliente.CodSap;
                chkActivo.Checked = _Cliente.Estado;
            }
            catch (Exception ex)
            {
                MuestraMensaje(false, "No se pudieron leer los datos.\n" + ex.Message);
            }
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            decimal credito;
            // A null _Cliente means load failed; the combo's value can be null when the type list
            // is empty.
            if (_Cliente == null || txtDescripcion.Text.Trim() == string.Empty || cmbTipoCliente.SelectedValue == null)
            {
                MuestraMensaje(false, "Ingrese los nombres y elija el tipo de cliente, por favor.");
                return;
            }
            // An empty credit box counts as 0. The text is read with the invariant culture, so the
            // decimal separator is a dot.
            if (!decimal.TryParse(txtCredito.Text.Trim() == string.Empty ? "0" : txtCredito.Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out credito))
            {
                MuestraMensaje(false, "El credito debe ser un numero (por ejemplo 1500.00).");
                txtCredito.Focus();
                return;
            }
            // The email is optional and is checked with UtilFunciones.ValidaEmail only when
            // something was typed.
            if (txtEmail.Text.Trim() != string.Empty && !UtilFunciones.ValidaEmail(txtEmail.Text.Trim()))
            {
                MuestraMensaje(false, "El correo no es valido.");
                txtEmail.Focus();
                return;
            }

            // This must run before Credito is overwritten, because the old credit is the second
            // argument. Swapping the two lines would pass the new credit twice and leave the
            // balance unchanged.
            _Cliente.Saldo = SaldoConCredito(_Cliente.Saldo ?? 0, _Cliente.Credito ?? 0, credito);
            _Cliente.Credito = credito;
            _Cliente.Nombres = txtDescripcion.Text.Trim();
            _Cliente.Paterno = txtPaterno.Text.Trim();
            _Cliente.Materno = txtMaterno.Text.Trim();
            _Cliente.Ci = txtCi.Text.Trim();
            _Cliente.Nit = txtNit.Text.Trim();
            _Cliente.RazonSocial = txtRazonSocial.Text.Trim();
            _Cliente.CodTipoCliente = cmbTipoCliente.SelectedValue.ToString();
            _Cliente.Direccion = txtDireccion.Text.Trim();
            _Cliente.Telefono = txtTelefono.Text.Trim();
            _Cliente.Celular = txtCelular.Text.Trim();
            _Cliente.Email = txtEmail.Text.Trim();
            _Cliente.Tarjeta = txtTarjeta.Text.Trim();
            // Only the date part is kept, dropping any time of day from the picker.
            _Cliente.FechaInicio = dtpFechaInicio.Value.Date;
            _Cliente.CodSap = txtCodSap.Text.Trim();
            _Cliente.Estado = chkActivo.Checked;

            // The same call handles insert and update. A reply other than "OK" is shown and the
            // form stays open with the edited DTO. A retry then recomputes the balance from the
            // credit already assigned, so an unchanged credit does not shift it again.
            string respuesta = _ClientesCuentasPorCobrarManager.InsertUpdateClienteCuentasPorCobrar(_Cliente);
            if (respuesta != "OK")
            {
                MuestraMensaje(false, "Hubo problemas en la grabacion.\nMotivo: " + respuesta);
                return;
            }

            MuestraMensaje(true, null);
            Close();
        }

        /// <summary>
        /// Wired to the credit box's KeyPress; UtilFunciones.NumeroDecimal decides which keys pass.
        /// </summary>
        private void txtDecimal_KeyPress(object sender, KeyPressEventArgs e)
        {
            UtilFunciones.NumeroDecimal(e);
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CreaClientes_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Se cierre como se cierre, el arbol vuelve a verse y se recarga.
            if (ArbolBase.ArbBase != null)
                ArbolBase.ArbBase.Visible = true;
        }

        #endregion

        /// <summary>
        /// Keeps the dialog in Principal.Mensaje and shows it modally, so callers continue only
        /// after it is closed.
        /// </summary>
        private static void MuestraMensaje(bool pCorrecto, string pMensaje)
        {
            Principal.Mensaje = new CuadroMensaje(pCorrecto, pMensaje, false, null);
            Principal.Mensaje.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The balance box is disabled because the balance is only derived from credit changes.
        /// Enter and Escape map to Guardar and Salir.
        /// </summary>
        private void InitializeComponent()
        {
            this.botnClose = new Button();
            this.groupBox1 = new GroupBox();
            this.lblCodigo = new Label();
            this.txtCodigo = new TextBox();
            this.lblDescripcion = new Label();
            this.txtDescripcion = new TextBox();
            this.lblPaterno = new Label();
            this.txtPaterno = new TextBox();
            this.lblMaterno = new Label();
            this.txtMaterno = new TextBox();
            this.lblCi = new Label();
            this.txtCi = new TextBox();
            this.lblNit = new Label();
            this.txtNit = new TextBox();
            this.lblRazonSocial = new Label();
            this.txtRazonSocial = new TextBox();
            this.lblTipoCliente = new Label();
            this.cmbTipoCliente = new ComboBox();
            this.lblDireccion = new Label();
            this.txtDireccion = new TextBox();
            this.lblTelefono = new Label();
            this.txtTelefono = new TextBox();
            this.lblCelular = new Label();
            this.txtCelular = new TextBox();
            this.lblEmail = new Label();
            this.txtEmail = new TextBox();
            this.lblCredito = new Label();
            this.txtCredito = new TextBox();
            this.lblSaldo = new Label();
            this.txtSaldo = new TextBox();
            this.lblTarjeta = new Label();
            this.txtTarjeta = new TextBox();
            this.lblFechaInicio = new Label();
            this.dtpFechaInicio = new DateTimePicker();
            this.lblCodSap = new Label();
            this.txtCodSap = new TextBox();
            this.chkActivo = new CheckBox();
            this.btnGuardar = new Button();
            this.btnSalir = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.FromArgb(255, 190, 70);
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.botnClose.ForeColor = Color.WhiteSmoke;
            this.botnClose.Location = new Point(-1, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(421, 25);
            this.botnClose.TabIndex = 21;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "Crea/Modifica Cliente       X ";
            this.botnClose.TextAlign = ContentAlignment.TopRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = Color.Transparent;
            this.groupBox1.Controls.Add(this.lblCodigo);
            this.groupBox1.Controls.Add(this.txtCodigo);
            this.groupBox1.Controls.Add(this.lblDescripcion);
            this.groupBox1.Controls.Add(this.txtDescripcion);
            this.groupBox1.Controls.Add(this.lblPaterno);
            this.groupBox1.Controls.Add(this.txtPaterno);
            this.groupBox1.Controls.Add(this.lblMaterno);
            this.groupBox1.Controls.Add(this.txtMaterno);
            this.groupBox1.Controls.Add(this.lblCi);
            this.groupBox1.Controls.Add(this.txtCi);
            this.groupBox1.Controls.Add(this.lblNit);
            this.groupBox1.Controls.Add(this.txtNit);
            this.groupBox1.Controls.Add(this.lblRazonSocial);
            this.groupBox1.Controls.Add(this.txtRazonSocial);
            this.groupBox1.Controls.Add(this.lblTipoCliente);
            this.groupBox1.Controls.Add(this.cmbTipoCliente);
            this.groupBox1.Controls.Add(this.lblDireccion);
            this.groupBox1.Controls.Add(this.txtDireccion);
            this.groupBox1.Controls.Add(this.lblTelefono);
            this.groupBox1.Controls.Add(this.txtTelefono);
            this.groupBox1.Controls.Add(this.lblCelular);
            this.groupBox1.Controls.Add(this.txtCelular);
            this.groupBox1.Controls.Add(this.lblEmail);
            this.groupBox1.Controls.Add(this.txtEmail);
            this.groupBox1.Controls.Add(this.lblCredito);
            this.groupBox1.Controls.Add(this.txtCredito);
            this.groupBox1.Controls.Add(this.lblSaldo);
            this.groupBox1.Controls.Add(this.txtSaldo);
            this.groupBox1.Controls.Add(this.lblTarjeta);
            this.groupBox1.Controls.Add(this.txtTarjeta);
            this.groupBox1.Controls.Add(this.lblFechaInicio);
            this.groupBox1.Controls.Add(this.dtpFechaInicio);
            this.groupBox1.Controls.Add(this.lblCodSap);
            this.groupBox1.Controls.Add(this.txtCodSap);
            this.groupBox1.Controls.Add(this.chkActivo);
            this.groupBox1.Controls.Add(this.btnGuardar);
            this.groupBox1.Controls.Add(this.btnSalir);
            this.groupBox1.Location = new Point(12, 34);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(396, 549);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // lblCodigo
            // 
            this.lblCodigo.BackColor = Color.Transparent;
            this.lblCodigo.Location = new Point(6, 20);
            this.lblCodigo.Name = "lblCodigo";
            this.lblCodigo.Size = new Size(112, 20);
            this.lblCodigo.Text = "Código";
            this.lblCodigo.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtCodigo
            // 
            this.txtCodigo.CharacterCasing = CharacterCasing.Upper;
            this.txtCodigo.Enabled = false;
            this.txtCodigo.Location = new Point(124, 20);
            this.txtCodigo.MaxLength = 20;
            this.txtCodigo.Name = "txtCodigo";
            this.txtCodigo.Size = new Size(60, 20);
            this.txtCodigo.TabIndex = 0;
            // 
            // lblDescripcion
            // 
            this.lblDescripcion.BackColor = Color.Transparent;
            this.lblDescripcion.Location = new Point(6, 47);
            this.lblDescripcion.Name = "lblDescripcion";
            this.lblDescripcion.Size = new Size(112, 20);
            this.lblDescripcion.Text = "Nombres";
            this.lblDescripcion.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtDescripcion
            // 
            this.txtDescripcion.CharacterCasing = CharacterCasing.Upper;
            this.txtDescripcion.Location = new Point(124, 47);
            this.txtDescripcion.MaxLength = 100;
            this.txtDescripcion.Name = "txtDescripcion";
            this.txtDescripcion.Size = new Size(260, 20);
            this.txtDescripcion.TabIndex = 1;
            // 
            // lblPaterno
            // 
            this.lblPaterno.BackColor = Color.Transparent;
            this.lblPaterno.Location = new Point(6, 74);
            this.lblPaterno.Name = "lblPaterno";
            this.lblPaterno.Size = new Size(112, 20);
            this.lblPaterno.Text = "Ap. paterno";
            this.lblPaterno.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtPaterno
            // 
            this.txtPaterno.CharacterCasing = CharacterCasing.Upper;
            this.txtPaterno.Location = new Point(124, 74);
            this.txtPaterno.MaxLength = 100;
            this.txtPaterno.Name = "txtPaterno";
            this.txtPaterno.Size = new Size(260, 20);
            this.txtPaterno.TabIndex = 2;
            // 
            // lblMaterno
            // 
            this.lblMaterno.BackColor = Color.Transparent;
            this.lblMaterno.Location = new Point(6, 101);
            this.lblMaterno.Name = "lblMaterno";
            this.lblMaterno.Size = new Size(112, 20);
            this.lblMaterno.Text = "Ap. materno";
            this.lblMaterno.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtMaterno
            // 
            this.txtMaterno.CharacterCasing = CharacterCasing.Upper;
            this.txtMaterno.Location = new Point(124, 101);
            this.txtMaterno.MaxLength = 100;
            this.txtMaterno.Name = "txtMaterno";
            this.txtMaterno.Size = new Size(260, 20);
            this.txtMaterno.TabIndex = 3;
            // 
            // lblCi
            // 
            this.lblCi.BackColor = Color.Transparent;
            this.lblCi.Location = new Point(6, 128);
            this.lblCi.Name = "lblCi";
            this.lblCi.Size = new Size(112, 20);
            this.lblCi.Text = "C.I.";
            this.lblCi.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtCi
            // 
            this.txtCi.CharacterCasing = CharacterCasing.Upper;
            this.txtCi.Location = new Point(124, 128);
            this.txtCi.MaxLength = 20;
            this.txtCi.Name = "txtCi";
            this.txtCi.Size = new Size(120, 20);
            this.txtCi.TabIndex = 4;
            // 
            // lblNit
            // 
            this.lblNit.BackColor = Color.Transparent;
            this.lblNit.Location = new Point(6, 155);
            this.lblNit.Name = "lblNit";
            this.lblNit.Size = new Size(112, 20);
            this.lblNit.Text = "NIT";
            this.lblNit.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtNit
            // 
            this.txtNit.CharacterCasing = CharacterCasing.Upper;
            this.txtNit.Location = new Point(124, 155);
            this.txtNit.MaxLength = 20;
            this.txtNit.Name = "txtNit";
            this.txtNit.Size = new Size(120, 20);
            this.txtNit.TabIndex = 5;
            // 
            // lblRazonSocial
            // 
            this.lblRazonSocial.BackColor = Color.Transparent;
            this.lblRazonSocial.Location = new Point(6, 182);
            this.lblRazonSocial.Name = "lblRazonSocial";
            this.lblRazonSocial.Size = new Size(112, 20);
            this.lblRazonSocial.Text = "Razón social";
            this.lblRazonSocial.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtRazonSocial
            // 
            this.txtRazonSocial.CharacterCasing = CharacterCasing.Upper;
            this.txtRazonSocial.Location = new Point(124, 182);
            this.txtRazonSocial.MaxLength = 100;
            this.txtRazonSocial.Name = "txtRazonSocial";
            this.txtRazonSocial.Size = new Size(260, 20);
            this.txtRazonSocial.TabIndex = 6;
            // 
            // lblTipoCliente
            // 
            this.lblTipoCliente.BackColor = Color.Transparent;
            this.lblTipoCliente.Location = new Point(6, 209);
            this.lblTipoCliente.Name = "lblTipoCliente";
            this.lblTipoCliente.Size = new Size(112, 20);
            this.lblTipoCliente.Text = "Tipo de cliente";
            this.lblTipoCliente.TextAlign = ContentAlignment.MiddleRight;
            // 
            // cmbTipoCliente
            // 
            this.cmbTipoCliente.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTipoCliente.FormattingEnabled = true;
            this.cmbTipoCliente.Location = new Point(124, 209);
            this.cmbTipoCliente.Name = "cmbTipoCliente";
            this.cmbTipoCliente.Size = new Size(200, 21);
            this.cmbTipoCliente.TabIndex = 7;
            // 
            // lblDireccion
            // 
            this.lblDireccion.BackColor = Color.Transparent;
            this.lblDireccion.Location = new Point(6, 236);
            this.lblDireccion.Name = "lblDireccion";
            this.lblDireccion.Size = new Size(112, 20);
            this.lblDireccion.Text = "Dirección";
            this.lblDireccion.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtDireccion
            // 
            this.txtDireccion.CharacterCasing = CharacterCasing.Upper;
            this.txtDireccion.Location = new Point(124, 236);
            this.txtDireccion.MaxLength = 500;
            this.txtDireccion.Name = "txtDireccion";
            this.txtDireccion.Size = new Size(260, 20);
            this.txtDireccion.TabIndex = 8;
            // 
            // lblTelefono
            // 
            this.lblTelefono.BackColor = Color.Transparent;
            this.lblTelefono.Location = new Point(6, 263);
            this.lblTelefono.Name = "lblTelefono";
            this.lblTelefono.Size = new Size(112, 20);
            this.lblTelefono.Text = "Teléfono";
            this.lblTelefono.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtTelefono
            // 
            this.txtTelefono.CharacterCasing = CharacterCasing.Upper;
            this.txtTelefono.Location = new Point(124, 263);
            this.txtTelefono.MaxLength = 50;
            this.txtTelefono.Name = "txtTelefono";
            this.txtTelefono.Size = new Size(120, 20);
            this.txtTelefono.TabIndex = 9;
            // 
            // lblCelular
            // 
            this.lblCelular.BackColor = Color.Transparent;
            this.lblCelular.Location = new Point(6, 290);
            this.lblCelular.Name = "lblCelular";
            this.lblCelular.Size = new Size(112, 20);
            this.lblCelular.Text = "Celular";
            this.lblCelular.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtCelular
            // 
            this.txtCelular.CharacterCasing = CharacterCasing.Upper;
            this.txtCelular.Location = new Point(124, 290);
            this.txtCelular.MaxLength = 50;
            this.txtCelular.Name = "txtCelular";
            this.txtCelular.Size = new Size(120, 20);
            this.txtCelular.TabIndex = 10;
            // 
            // lblEmail
            // 
            this.lblEmail.BackColor = Color.Transparent;
            this.lblEmail.Location = new Point(6, 317);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new Size(112, 20);
            this.lblEmail.Text = "Correo";
            this.lblEmail.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new Point(124, 317);
            this.txtEmail.MaxLength = 100;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new Size(260, 20);
            this.txtEmail.TabIndex = 11;
            // 
            // lblCredito
            // 
            this.lblCredito.BackColor = Color.Transparent;
            this.lblCredito.Location = new Point(6, 344);
            this.lblCredito.Name = "lblCredito";
            this.lblCredito.Size = new Size(112, 20);
            this.lblCredito.Text = "Crédito";
            this.lblCredito.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtCredito
            // 
            this.txtCredito.CharacterCasing = CharacterCasing.Upper;
            this.txtCredito.Location = new Point(124, 344);
            this.txtCredito.MaxLength = 14;
            this.txtCredito.Name = "txtCredito";
            this.txtCredito.Size = new Size(100, 20);
            this.txtCredito.TabIndex = 12;
            this.txtCredito.TextAlign = HorizontalAlignment.Right;
            this.txtCredito.KeyPress += new KeyPressEventHandler(this.txtDecimal_KeyPress);
            // 
            // lblSaldo
            // 
            this.lblSaldo.BackColor = Color.Transparent;
            this.lblSaldo.Location = new Point(6, 371);
            this.lblSaldo.Name = "lblSaldo";
            this.lblSaldo.Size = new Size(112, 20);
            this.lblSaldo.Text = "Saldo";
            this.lblSaldo.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtSaldo
            // 
            this.txtSaldo.CharacterCasing = CharacterCasing.Upper;
            this.txtSaldo.Enabled = false;
            this.txtSaldo.Location = new Point(124, 371);
            this.txtSaldo.MaxLength = 14;
            this.txtSaldo.Name = "txtSaldo";
            this.txtSaldo.Size = new Size(100, 20);
            this.txtSaldo.TabIndex = 13;
            // 
            // lblTarjeta
            // 
            this.lblTarjeta.BackColor = Color.Transparent;
            this.lblTarjeta.Location = new Point(6, 398);
            this.lblTarjeta.Name = "lblTarjeta";
            this.lblTarjeta.Size = new Size(112, 20);
            this.lblTarjeta.Text = "Tarjeta";
            this.lblTarjeta.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtTarjeta
            // 
            this.txtTarjeta.CharacterCasing = CharacterCasing.Upper;
            this.txtTarjeta.Location = new Point(124, 398);
            this.txtTarjeta.MaxLength = 30;
            this.txtTarjeta.Name = "txtTarjeta";
            this.txtTarjeta.Size = new Size(160, 20);
            this.txtTarjeta.TabIndex = 14;
            // 
            // lblFechaInicio
            // 
            this.lblFechaInicio.BackColor = Color.Transparent;
            this.lblFechaInicio.Location = new Point(6, 425);
            this.lblFechaInicio.Name = "lblFechaInicio";
            this.lblFechaInicio.Size = new Size(112, 20);
            this.lblFechaInicio.Text = "Fecha de inicio";
            this.lblFechaInicio.TextAlign = ContentAlignment.MiddleRight;
            // 
            // dtpFechaInicio
            // 
            this.dtpFechaInicio.Format = DateTimePickerFormat.Short;
            this.dtpFechaInicio.Location = new Point(124, 425);
            this.dtpFechaInicio.Name = "dtpFechaInicio";
            this.dtpFechaInicio.Size = new Size(110, 20);
            this.dtpFechaInicio.TabIndex = 15;
            // 
            // lblCodSap
            // 
            this.lblCodSap.BackColor = Color.Transparent;
            this.lblCodSap.Location = new Point(6, 452);
            this.lblCodSap.Name = "lblCodSap";
            this.lblCodSap.Size = new Size(112, 20);
            this.lblCodSap.Text = "Código SAP";
            this.lblCodSap.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtCodSap
            // 
            this.txtCodSap.CharacterCasing = CharacterCasing.Upper;
            this.txtCodSap.Location = new Point(124, 452);
            this.txtCodSap.MaxLength = 20;
            this.txtCodSap.Name = "txtCodSap";
            this.txtCodSap.Size = new Size(120, 20);
            this.txtCodSap.TabIndex = 16;
            // 
            // chkActivo
            // 
            this.chkActivo.AutoSize = true;
            this.chkActivo.BackColor = Color.Transparent;
            this.chkActivo.Checked = true;
            this.chkActivo.CheckState = CheckState.Checked;
            this.chkActivo.Location = new Point(124, 481);
            this.chkActivo.Name = "chkActivo";
            this.chkActivo.TabIndex = 17;
            this.chkActivo.Text = "Activo";
            this.chkActivo.UseVisualStyleBackColor = false;
            // 
            // btnGuardar
            // 
            this.btnGuardar.Location = new Point(103, 509);
            this.btnGuardar.Name = "btnGuardar";
            this.btnGuardar.Size = new Size(85, 26);
            this.btnGuardar.TabIndex = 18;
            this.btnGuardar.Text = "&Guardar";
            this.btnGuardar.UseVisualStyleBackColor = true;
            this.btnGuardar.Click += new EventHandler(this.btnGuardar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Location = new Point(208, 509);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(85, 26);
            this.btnSalir.TabIndex = 19;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // CreaClientes
            // 
            this.AcceptButton = this.btnGuardar;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.CancelButton = this.btnSalir;
            this.ClientSize = new Size(420, 605);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.groupBox1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreaClientes";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.CreaClientes_FormClosing);
            this.Load += new EventHandler(this.CreaClientes_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
