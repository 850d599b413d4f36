/*
 * A Windows Forms dialog that edits one staff record together with its branch assignments and
 * optional system login. Load fills the combos and, when Modifica is set, reads the person and the
 * first of their logins into _Personal and _Login. It then fills the fields and the branch grid
 * for the code shown. Guardar validates the input and builds a Personal from the fields, the
 * checked grid rows and the login list from LoginDelPersonal, then sends all three to
 * InsertUpdatePersonal in one call. Codigo and Modifica must therefore be set before the form
 * loads, since only Load reads them.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Soltenix.App.Controles;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Arboles;

#endregion

namespace Soltenix.App.Formularios.Arboles
{
    /// <summary>
    /// Crea o modifica una persona del personal (arbol "Personal") con PersonalManager: sus datos,
    /// las sucursales donde trabaja y, si ingresa al sistema, su login (LoginDelPersonal). Sin
    /// login, el Manager quita el que tenia (o lo desactiva si es cajero).
    /// ArbolBase asigna Codigo y Modifica antes de mostrarlo, y vuelve a verse (recargado) cuando
    /// este se cierra.
    /// </summary>
    public class CreaPersonal : Form
    {
        #region Atributos

        /// <summary>
        /// Both managers are created in the constructor and used for every read and write of this
        /// form.
        /// </summary>
        private readonly PersonalManager _PersonalManager;
        private readonly ConfiguracionManager _ConfiguracionManager;
        /// <summary>
        /// Null when creating, or when the code was not found; Guardar then uses the server date as
        /// FechaCrea and starts Saldo at the credit.
        /// </summary>
        private PersonalDto _Personal;
        /// <summary>
        /// Null means the person has no login yet, so Guardar asks for a password if "Ingresa al
        /// sistema" is checked.
        /// </summary>
        private LoginDto _Login;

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
        private Label lblCiExp;
        private TextBox txtCiExp;
        private Label lblSexo;
        private ComboBox cmbSexo;
        private Label lblDireccion;
        private TextBox txtDireccion;
        private Label lblTelefono;
        private TextBox txtTelefono;
        private Label lblGrupoPersonal;
        private ComboBox cmbGrupoPersonal;
        private Label lblCodSap;
        private TextBox txtCodSap;
        private Label lblCredito;
        private TextBox txtCredito;
        private CheckBox chkActivo;
        private CheckBox chkUsuarioSistema;
        private Label lblPassword;
        private TextBox txtPassword;
        private FlexCell.Grid gridSucursales;
        private Button btnGuardar;
        private Button btnSalir;

        #endregion

        public CreaPersonal()
        {
            InitializeComponent();
            _PersonalManager = new PersonalManager();
            _ConfiguracionManager = new ConfiguracionManager();
        }

        /// <summary>
        /// Read only in Load, and only when Modifica is true; otherwise the code comes from
        /// ObtieneCodigoPersonal.
        /// </summary>
        public string Codigo { get; set; }
        public bool Modifica { get; set; }

        /// <summary>
        /// El login que el Manager graba para quien ingresa al sistema (vacio si no ingresa): la
        /// contraseña va cifrada con Seguridad, como la compara LoginManager.ValidaUsuario; sin
        /// contraseña nueva se conserva la del login actual.
        /// </summary>
        public static List<Login> LoginDelPersonal(string pCodUsuario, bool pIngresa, string pPassword, LoginDto pActual, bool pActivo, DateTime pHoy)
        {
            // An empty list is what tells the Manager the person has no login.
            if (!pIngresa)
                return new List<Login>();

            // If the password is empty, the current one is kept, which is null when there is no
            // current login. Opciones defaults to "0", and a new login expires one year after
            // pHoy. FechaMod is always pHoy, and Bloqueado is false unless an existing login
            // carries its value over.
            return new List<Login>
            {
                new Login
                {
                    CodUsuario = pCodUsuario,
                    Pass = string.IsNullOrEmpty(pPassword) ? pActual?.Pass : Seguridad.Encrypt(pPassword),
                    Opciones = pActual?.Opciones ?? "0",
                    FechaExp = pActual?.FechaExp ?? pHoy.AddYears(1),
                    FechaMod = pHoy,
                    Activo = pActivo,
                    Bloqueado = pActual?.Bloqueado ?? false,
                    PassJefeTurno = pActual?.PassJefeTurno
                }
            };
        }

        #region Eventos

        private void CreaPersonal_Load(object sender, EventArgs e)
        {
            try
            {
                // Load runs once per form instance, so the two items are added only once.
                cmbSexo.Items.AddRange(new object[] { "M", "F" });
                cmbGrupoPersonal.DataSource = new GrupoPersonalManger().FiltrarDatosGrupoPersonal<GrupoPersonalDto>(string.Empty, true);
                cmbGrupoPersonal.DisplayMember = "Descripcion";
                cmbGrupoPersonal.ValueMember = "CodGrupoPersonal";

                _Personal = Modifica ? _PersonalManager.ObtenerPersonalCodigo(Codigo) : null;
                // A null list from the Manager is treated as empty, so a person without a login
                // leaves _Login null.
                _Login = Modifica ? (_PersonalManager.ObtenerLoginDeUsuario(Codigo) ?? new List<LoginDto>()).FirstOrDefault() : null;
                // There are three sources for the code: the stored code trimmed, the given Codigo
                // when modifying a person that was not found, or a new code when creating.
                txtCodigo.Text = _Personal != null ? _Personal.CodUsuario.Trim() : (Modifica ? Codigo : _PersonalManager.ObtieneCodigoPersonal());
                if (_Personal != null)
                {
                    txtDescripcion.Text = _Personal.Nombre;
                    txtPaterno.Text = _Personal.Paterno;
                    txtMaterno.Text = _Personal.Materno;
                    txtCi.Text = _Personal.Ci;
                    txtCiExp.Text = _Personal.CiExp;
                    // Trimmed so a padded stored value matches the "M" and "F" items.
                    cmbSexo.SelectedItem = (_Personal.Sexo ?? string.Empty).Trim();
                    txtDireccion.Text = _Personal.Direccion;
                    txtTelefono.Text = _Personal.Telefono;
                    cmbGrupoPersonal.SelectedValue = _Personal.CodGrupoPersonal ?? string.Empty;
                    txtCodSap.Text = _Personal.CodSap;
                    // Written in invariant culture with two decimals, so Guardar can parse it back
                    // the same way; for example, 500 is shown as "500.00".
                    txtCredito.Text = _Personal.Credito.ToString("0.00", CultureInfo.InvariantCulture);
                    chkActivo.Checked = _Personal.Activo;
                }
                // The box shows whether a login exists, not whether that login is active.
                chkUsuarioSistema.Checked = _Login != null;
                // Uses the code on screen, so a new person also gets the full branch list.
                CargaSucursales(txtCodigo.Text.Trim());
            }
            catch (Exception ex)
            {
                // The form stays open with whatever fields were filled before the failure.
                MuestraMensaje(false, "No se pudieron leer los datos.\n" + ex.Message);
            }
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            decimal credito;
            // The checks run in order and stop at the first failure: name, paternal surname and
            // group, then credit, then password.
            if (txtDescripcion.Text.Trim() == string.Empty || txtPaterno.Text.Trim() == string.Empty || cmbGrupoPersonal.SelectedValue == null)
            {
                MuestraMensaje(false, "Ingrese el nombre y el apellido paterno y elija el grupo, por favor.");
                return;
            }
            // An empty box counts as 0. With NumberStyles.Number and the invariant culture, "." is
            // the decimal point and "," a thousands separator, so "1,500.00" parses to 1500.
            if (!decimal.TryParse(txtCredito.Text.Trim() == string.Empty ? "0" : txtCredito.Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out credito))
            {
                MuestraMensaje(false, "El credito debe ser un numero (por ejemplo 500.00).");
                txtCredito.Focus();
                return;
            }
            // A person who already has a login can leave the password empty and keep the current
            // one.
            if (chkUsuarioSistema.Checked && _Login == null && txtPassword.Text == string.Empty)
            {
                MuestraMensaje(false, "Ingrese la contraseña con la que la persona ingresara al sistema.");
                txtPassword.Focus();
                return;
            }

            // The server date is used for FechaCrea, FechaModif and the login dates.
            DateTime hoy = _ConfiguracionManager.FechaServidor();
            string codigo = txtCodigo.Text.Trim();
            // For example, a person with Credito 500 and Saldo 300 who is given credit 800 ends
            // with Saldo 600; a new person starts with Saldo equal to the credit.
            Personal personal = new Personal
            {
                CodUsuario = codigo,
                Nombre = txtDescripcion.Text.Trim(),
                Paterno = txtPaterno.Text.Trim(),
                Materno = txtMaterno.Text.Trim(),
                Ci = txtCi.Text.Trim(),
                CiExp = txtCiExp.Text.Trim(),
                Sexo = cmbSexo.SelectedItem?.ToString(),
                Direccion = txtDireccion.Text.Trim(),
                Telefono = txtTelefono.Text.Trim(),
                CodGrupoPersonal = cmbGrupoPersonal.SelectedValue.ToString(),
                CodSap = txtCodSap.Text.Trim(),
                Activo = chkActivo.Checked,
                FechaCrea = _Personal != null ? _Personal.FechaCrea : hoy,
                FechaModif = hoy,
                // El saldo es el credito que le queda: sigue al credito en la misma diferencia.
                Saldo = (_Personal != null ? _Personal.Saldo - _Personal.Credito : 0) + credito,
                Credito = credito
            };

            List<PersonalSucursal> sucursales = new List<PersonalSucursal>();
            // Row 0 is the header. Only rows whose column 2 reads "True" are sent, so unchecked
            // branches are left out of the list.
            for (int fila = 1; fila < gridSucursales.Rows; fila++)
            {
                if (gridSucursales.Cell(fila, 2).Text.Equals("True", StringComparison.OrdinalIgnoreCase))
                    sucursales.Add(new PersonalSucursal { CodUsuario = codigo, CodSucursal = gridSucursales.Cell(fila, 1).Text, Activo = true });
            }

            // Any answer other than "OK" is shown as the reason and keeps the form open for
            // correction.
            string respuesta = _PersonalManager.InsertUpdatePersonal(personal,
                LoginDelPersonal(codigo, chkUsuarioSistema.Checked, txtPassword.Text, _Login, chkActivo.Checked, hoy), sucursales, true);
            if (respuesta != "OK")
            {
                MuestraMensaje(false, "Hubo problemas en la grabacion.\nMotivo: " + respuesta);
                return;
            }

            // Closing raises FormClosing, which shows the tree again.
            MuestraMensaje(true, null);
            Close();
        }

        private void txtDecimal_KeyPress(object sender, KeyPressEventArgs e)
        {
            // UtilFunciones.NumeroDecimal filters the keys typed into the credit box.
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

        /// <summary>
        /// Runs for Salir, the header button and Escape, since btnSalir is the CancelButton.
        /// </summary>
        private void CreaPersonal_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Se cierre como se cierre, el arbol vuelve a verse y se recarga.
            if (ArbolBase.ArbBase != null)
                ArbolBase.ArbBase.Visible = true;
        }

        #endregion

        /// <summary>
        /// Todas las sucursales, marcadas las de la persona: columna 1 el codigo (oculta), 2 la
        /// marca, 3 el nombre.
        /// </summary>
        private void CargaSucursales(string pCodUsuario)
        {
            // A null table becomes empty, leaving only the header row.
            DataTable sucursales = _PersonalManager.UsuarioHabilitadoEnSucursales(pCodUsuario) ?? new DataTable();
            // One row per branch plus the header row 0.
            gridSucursales.Rows = sucursales.Rows.Count + 1;
            // Width 0 hides the grid's row-header column.
            gridSucursales.Column(0).Width = 0;
            gridSucursales.Column(1).Visible = false;
            gridSucursales.Column(2).CellType = FlexCell.CellTypeEnum.CheckBox;
            gridSucursales.Column(2).Width = 30;
            gridSucursales.Column(3).Width = 250;
            gridSucursales.Column(3).Locked = true;
            gridSucursales.Cell(0, 3).Text = "Sucursales donde trabaja";
            for (int i = 0; i < sucursales.Rows.Count; i++)
            {
                gridSucursales.Cell(i + 1, 1).Text = sucursales.Rows[i]["CodSucursal"].ToString();
                // The text of Activo feeds the checkbox cell that Guardar later compares with
                // "True".
                gridSucursales.Cell(i + 1, 2).Text = sucursales.Rows[i]["Activo"].ToString();
                gridSucursales.Cell(i + 1, 3).Text = sucursales.Rows[i]["NombreSucursal"].ToString();
            }
        }

        /// <summary>
        /// The dialog is stored in Principal.Mensaje and shown modally, so the caller waits until
        /// it is closed.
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
        /// Builds the layout and wires the events: Load, FormClosing, the three button clicks and
        /// the KeyPress of the credit box. With ControlBox off, the coloured botnClose acts as the
        /// title bar and its "X" closes the form.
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
            this.lblCiExp = new Label();
            this.txtCiExp = new TextBox();
            this.lblSexo = new Label();
            this.cmbSexo = new ComboBox();
            this.lblDireccion = new Label();
            this.txtDireccion = new TextBox();
            this.lblTelefono = new Label();
            this.txtTelefono = new TextBox();
            this.lblGrupoPersonal = new Label();
            this.cmbGrupoPersonal = new ComboBox();
            this.lblCodSap = new Label();
            this.txtCodSap = new TextBox();
            this.lblCredito = new Label();
            this.txtCredito = new TextBox();
            this.chkActivo = new CheckBox();
            this.chkUsuarioSistema = new CheckBox();
            this.lblPassword = new Label();
            this.txtPassword = new TextBox();
            this.gridSucursales = new FlexCell.Grid();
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
            this.botnClose.Size = new Size(441, 25);
            this.botnClose.TabIndex = 19;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "Crea/Modifica Personal       X ";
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
            this.groupBox1.Controls.Add(this.lblCiExp);
            this.groupBox1.Controls.Add(this.txtCiExp);
            this.groupBox1.Controls.Add(this.lblSexo);
            this.groupBox1.Controls.Add(this.cmbSexo);
            this.groupBox1.Controls.Add(this.lblDireccion);
            this.groupBox1.Controls.Add(this.txtDireccion);
            this.groupBox1.Controls.Add(this.lblTelefono);
            this.groupBox1.Controls.Add(this.txtTelefono);
            this.groupBox1.Controls.Add(this.lblGrupoPersonal);
            this.groupBox1.Controls.Add(this.cmbGrupoPersonal);
            this.groupBox1.Controls.Add(this.lblCodSap);
            this.groupBox1.Controls.Add(this.txtCodSap);
            this.groupBox1.Controls.Add(this.lblCredito);
            this.groupBox1.Controls.Add(this.txtCredito);
            this.groupBox1.Controls.Add(this.chkActivo);
            this.groupBox1.Controls.Add(this.chkUsuarioSistema);
            this.groupBox1.Controls.Add(this.lblPassword);
            this.groupBox1.Controls.Add(this.txtPassword);
            this.groupBox1.Controls.Add(this.gridSucursales);
            this.groupBox1.Controls.Add(this.btnGuardar);
            this.groupBox1.Controls.Add(this.btnSalir);
            this.groupBox1.Location = new Point(12, 34);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(416, 583);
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
            this.lblDescripcion.Text = "Nombre";
            this.lblDescripcion.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtDescripcion
            // 
            this.txtDescripcion.CharacterCasing = CharacterCasing.Upper;
            this.txtDescripcion.Location = new Point(124, 47);
            this.txtDescripcion.MaxLength = 100;
            this.txtDescripcion.Name = "txtDescripcion";
            this.txtDescripcion.Size = new Size(280, 20);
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
            this.txtPaterno.Size = new Size(280, 20);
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
            this.txtMaterno.Size = new Size(280, 20);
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
            // lblCiExp
            // 
            this.lblCiExp.BackColor = Color.Transparent;
            this.lblCiExp.Location = new Point(6, 155);
            this.lblCiExp.Name = "lblCiExp";
            this.lblCiExp.Size = new Size(112, 20);
            this.lblCiExp.Text = "Expedido en";
            this.lblCiExp.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtCiExp
            // 
            this.txtCiExp.CharacterCasing = CharacterCasing.Upper;
            this.txtCiExp.Location = new Point(124, 155);
            this.txtCiExp.MaxLength = 10;
            this.txtCiExp.Name = "txtCiExp";
            this.txtCiExp.Size = new Size(60, 20);
            this.txtCiExp.TabIndex = 5;
            // 
            // lblSexo
            // 
            this.lblSexo.BackColor = Color.Transparent;
            this.lblSexo.Location = new Point(6, 182);
            this.lblSexo.Name = "lblSexo";
            this.lblSexo.Size = new Size(112, 20);
            this.lblSexo.Text = "Sexo";
            this.lblSexo.TextAlign = ContentAlignment.MiddleRight;
            // 
            // cmbSexo
            // 
            this.cmbSexo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSexo.FormattingEnabled = true;
            this.cmbSexo.Location = new Point(124, 182);
            this.cmbSexo.Name = "cmbSexo";
            this.cmbSexo.Size = new Size(120, 21);
            this.cmbSexo.TabIndex = 6;
            // 
            // lblDireccion
            // 
            this.lblDireccion.BackColor = Color.Transparent;
            this.lblDireccion.Location = new Point(6, 209);
            this.lblDireccion.Name = "lblDireccion";
            this.lblDireccion.Size = new Size(112, 20);
            this.lblDireccion.Text = "Dirección";
            this.lblDireccion.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtDireccion
            // 
            this.txtDireccion.CharacterCasing = CharacterCasing.Upper;
            this.txtDireccion.Location = new Point(124, 209);
            this.txtDireccion.MaxLength = 500;
            this.txtDireccion.Name = "txtDireccion";
            this.txtDireccion.Size = new Size(280, 20);
            this.txtDireccion.TabIndex = 7;
            // 
            // lblTelefono
            // 
            this.lblTelefono.BackColor = Color.Transparent;
            this.lblTelefono.Location = new Point(6, 236);
            this.lblTelefono.Name = "lblTelefono";
            this.lblTelefono.Size = new Size(112, 20);
            this.lblTelefono.Text = "Teléfono";
            this.lblTelefono.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtTelefono
            // 
            this.txtTelefono.CharacterCasing = CharacterCasing.Upper;
            this.txtTelefono.Location = new Point(124, 236);
            this.txtTelefono.MaxLength = 50;
            this.txtTelefono.Name = "txtTelefono";
            this.txtTelefono.Size = new Size(120, 20);
            this.txtTelefono.TabIndex = 8;
            // 
            // lblGrupoPersonal
            // 
            this.lblGrupoPersonal.BackColor = Color.Transparent;
            this.lblGrupoPersonal.Location = new Point(6, 263);
            this.lblGrupoPersonal.Name = "lblGrupoPersonal";
            this.lblGrupoPersonal.Size = new Size(112, 20);
            this.lblGrupoPersonal.Text = "Grupo";
            this.lblGrupoPersonal.TextAlign = ContentAlignment.MiddleRight;
            // 
            // cmbGrupoPersonal
            // 
            this.cmbGrupoPersonal.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbGrupoPersonal.FormattingEnabled = true;
            this.cmbGrupoPersonal.Location = new Point(124, 263);
            this.cmbGrupoPersonal.Name = "cmbGrupoPersonal";
            this.cmbGrupoPersonal.Size = new Size(200, 21);
            this.cmbGrupoPersonal.TabIndex = 9;
            // 
            // lblCodSap
            // 
            this.lblCodSap.BackColor = Color.Transparent;
            this.lblCodSap.Location = new Point(6, 290);
            this.lblCodSap.Name = "lblCodSap";
            this.lblCodSap.Size = new Size(112, 20);
            this.lblCodSap.Text = "Código SAP";
            this.lblCodSap.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtCodSap
            // 
            this.txtCodSap.CharacterCasing = CharacterCasing.Upper;
            this.txtCodSap.Location = new Point(124, 290);
            this.txtCodSap.MaxLength = 20;
            this.txtCodSap.Name = "txtCodSap";
            this.txtCodSap.Size = new Size(120, 20);
            this.txtCodSap.TabIndex = 10;
            // 
            // lblCredito
            // 
            this.lblCredito.BackColor = Color.Transparent;
            this.lblCredito.Location = new Point(6, 317);
            this.lblCredito.Name = "lblCredito";
            this.lblCredito.Size = new Size(112, 20);
            this.lblCredito.Text = "Crédito";
            this.lblCredito.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtCredito
            // 
            this.txtCredito.CharacterCasing = CharacterCasing.Upper;
            this.txtCredito.Location = new Point(124, 317);
            this.txtCredito.MaxLength = 14;
            this.txtCredito.Name = "txtCredito";
            this.txtCredito.Size = new Size(100, 20);
            this.txtCredito.TabIndex = 11;
            this.txtCredito.TextAlign = HorizontalAlignment.Right;
            this.txtCredito.KeyPress += new KeyPressEventHandler(this.txtDecimal_KeyPress);
            // 
            // chkActivo
            // 
            this.chkActivo.AutoSize = true;
            this.chkActivo.BackColor = Color.Transparent;
            this.chkActivo.Checked = true;
            this.chkActivo.CheckState = CheckState.Checked;
            this.chkActivo.Location = new Point(124, 346);
            this.chkActivo.Name = "chkActivo";
            this.chkActivo.TabIndex = 12;
            this.chkActivo.Text = "Activo";
            this.chkActivo.UseVisualStyleBackColor = false;
            // 
            // chkUsuarioSistema
            // 
            this.chkUsuarioSistema.AutoSize = true;
            this.chkUsuarioSistema.BackColor = Color.Transparent;
            this.chkUsuarioSistema.Location = new Point(124, 370);
            this.chkUsuarioSistema.Name = "chkUsuarioSistema";
            this.chkUsuarioSistema.TabIndex = 13;
            this.chkUsuarioSistema.Text = "Ingresa al sistema";
            this.chkUsuarioSistema.UseVisualStyleBackColor = false;
            // 
            // lblPassword
            // 
            this.lblPassword.BackColor = Color.Transparent;
            this.lblPassword.Location = new Point(6, 392);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new Size(112, 20);
            this.lblPassword.Text = "Contraseña";
            this.lblPassword.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new Point(124, 392);
            this.txtPassword.MaxLength = 50;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(160, 20);
            this.txtPassword.TabIndex = 14;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // gridSucursales
            // 
            this.gridSucursales.BackColorBkg = Color.White;
            this.gridSucursales.Cols = 4;
            this.gridSucursales.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.gridSucursales.GridColor = Color.FromArgb(192, 192, 192);
            ((Control)this.gridSucursales).Location = new Point(10, 419);
            ((Control)this.gridSucursales).Name = "gridSucursales";
            this.gridSucursales.Rows = 1;
            ((Control)this.gridSucursales).Size = new Size(396, 110);
            ((Control)this.gridSucursales).TabIndex = 15;
            // 
            // btnGuardar
            // 
            this.btnGuardar.Location = new Point(113, 543);
            this.btnGuardar.Name = "btnGuardar";
            this.btnGuardar.Size = new Size(85, 26);
            this.btnGuardar.TabIndex = 16;
            this.btnGuardar.Text = "&Guardar";
            this.btnGuardar.UseVisualStyleBackColor = true;
            this.btnGuardar.Click += new EventHandler(this.btnGuardar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Location = new Point(218, 543);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(85, 26);
            this.btnSalir.TabIndex = 17;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // CreaPersonal
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.CancelButton = this.btnSalir;
            this.ClientSize = new Size(440, 639);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.groupBox1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreaPersonal";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.CreaPersonal_FormClosing);
            this.Load += new EventHandler(this.CreaPersonal_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
