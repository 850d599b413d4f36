/*
 * Lets the user create or edit one branch together with its two e-mail addresses. Load binds the
 * restaurant-type and region combos to their catalog managers. It then either takes a new code
 * from SucursalesManager or fills the controls from the branch named by Codigo, plus its e-mails
 * from a separate call. btnGuardar_Click validates the name and any typed e-mail and builds a
 * SucursalDto. It passes that DTO and both e-mails, with blanks turned into null, in one
 * insert-or-update call. Codigo and Modifica come from the caller before Load. Every exit goes
 * through Close, so FormClosing makes ArbolBase.ArbBase visible again.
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
using Soltenix.Poco.Modelos.Arboles;
using Soltenix.Poco.Modelos.Configuracion;

#endregion

namespace Soltenix.App.Formularios.Arboles
{
    /// <summary>
    /// Crea o modifica una sucursal y sus dos correos (arbol "Sucursales") con SucursalesManager;
    /// el tipo de restaurante y la region se eligen de sus catalogos.
    /// ArbolBase asigna Codigo y Modifica antes de mostrarlo, y vuelve a verse (recargado) cuando
    /// este se cierra.
    /// </summary>
    public class CreaSucursal : Form
    {
        #region Atributos

        private readonly SucursalesManager _SucursalesManager;

        #endregion

        #region Controles

        private IContainer components = null;
        private Button botnClose;
        private GroupBox groupBox1;
        private Label lblCodigo;
        private TextBox txtCodigo;
        private Label lblDescripcion;
        private TextBox txtDescripcion;
        private Label lblDireccion;
        private TextBox txtDireccion;
        private Label lblTelefono;
        private TextBox txtTelefono;
        private Label lblServidor;
        private TextBox txtServidor;
        private Label lblSucII;
        private TextBox txtSucII;
        private Label lblTipoRestaurante;
        private ComboBox cmbTipoRestaurante;
        private Label lblRegion;
        private ComboBox cmbRegion;
        private Label lblNroSillas;
        private TextBox txtNroSillas;
        private Label lblCorreo1;
        private TextBox txtCorreo1;
        private Label lblCorreo2;
        private TextBox txtCorreo2;
        private CheckBox chkActivo;
        private Button btnGuardar;
        private Button btnSalir;

        #endregion

        public CreaSucursal()
        {
            InitializeComponent();
            _SucursalesManager = new SucursalesManager();
        }

        public string Codigo { get; set; }
        public bool Modifica { get; set; }

        #region Eventos

        private void CreaSucursal_Load(object sender, EventArgs e)
        {
            try
            {
                // Both catalogs are bound before branching, so the SelectedValue assignments below
                // have items to match. The managers are created here because the form only needs
                // them during Load.
                cmbTipoRestaurante.DataSource = new TipoRestauranteManager().FiltroDatos<TipoRestauranteDto>(string.Empty, true);
                cmbTipoRestaurante.DisplayMember = "Nombre";
                cmbTipoRestaurante.ValueMember = "CodTipoRest";
                cmbRegion.DataSource = new RegionesManager().FiltrarRegiones<RegionesDto>(string.Empty, true);
                cmbRegion.DisplayMember = "NombreRegion";
                cmbRegion.ValueMember = "IdRegion";

                if (!Modifica)
                {
                    // Unlike the other trees, this code already arrives as a string, so no
                    // ToString is needed.
                    txtCodigo.Text = _SucursalesManager.ObtieneCodigoSucursal();
                    return;
                }

                txtCodigo.Text = Codigo;
                // El filtro por codigo busca con LIKE: se toma el que coincide exactamente.
                SucursalDto sucursal = (_SucursalesManager.FiltrarDatosSucursal<SucursalDto>(Codigo, false) ?? new List<SucursalDto>())
                    .FirstOrDefault(s => s.CodSucursal.Trim() == Codigo.Trim());
                if (sucursal == null)
                    return;

                txtDescripcion.Text = sucursal.NombreSucursal;
                txtDireccion.Text = sucursal.Direccion;
                txtTelefono.Text = sucursal.Telefono;
                txtServidor.Text = sucursal.Servidor;
                txtSucII.Text = sucursal.SucII;
                // Null keys become the empty string, which matches no item and leaves the combo
                // with no selection.
                cmbTipoRestaurante.SelectedValue = sucursal.CodTipoRest ?? string.Empty;
                cmbRegion.SelectedValue = sucursal.IdRegion.HasValue ? sucursal.IdRegion.Value.ToString() : string.Empty;
                txtNroSillas.Text = sucursal.NroSillas.HasValue ? sucursal.NroSillas.Value.ToString() : string.Empty;
                // Activo is nullable here; a null flag shows as unchecked rather than keeping the
                // checked default.
                chkActivo.Checked = sucursal.Activo ?? false;

                // Null cuando la sucursal no tiene fila de correos.
                DatosSucursalDto correos = _SucursalesManager.ObtieneAdicionalesDatosSucursal(Codigo.Trim());
                if (correos != null)
                {
                    txtCorreo1.Text = correos.Correo1;
                    txtCorreo2.Text = correos.Correo2;
                }
            }
            catch (Exception ex)
            {
                MuestraMensaje(false, "No se pudieron leer los datos.\n" + ex.Message);
            }
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            if (txtDescripcion.Text.Trim() == string.Empty)
            {
                MuestraMensaje(false, "Ingrese el nombre de la sucursal, por favor.");
                txtDescripcion.Focus();
                return;
            }
            // Both e-mails are optional. Only non-blank text is validated, and focus goes to the
            // first invalid one, so "a@b" in Correo 1 stops the check before Correo 2 is looked
            // at.
            foreach (TextBox correo in new[] { txtCorreo1, txtCorreo2 })
            {
                if (correo.Text.Trim() != string.Empty && !UtilFunciones.ValidaEmail(correo.Text.Trim()))
                {
                    MuestraMensaje(false, "El correo \"" + correo.Text.Trim() + "\" no es valido.");
                    correo.Focus();
                    return;
                }
            }

            // Receives the parsed chair count. Blank text fails TryParse and yields null, while
            // "120" yields 120.
            int sillas;
            SucursalDto sucursal = new SucursalDto
            {
                CodSucursal = txtCodigo.Text.Trim(),
                NombreSucursal = txtDescripcion.Text.Trim(),
                Direccion = txtDireccion.Text.Trim(),
                Telefono = txtTelefono.Text.Trim(),
                Servidor = txtServidor.Text.Trim(),
                SucII = txtSucII.Text.Trim(),
                CodTipoRest = cmbTipoRestaurante.SelectedValue?.ToString(),
                IdRegion = cmbRegion.SelectedValue == null ? (byte?)null : byte.Parse(cmbRegion.SelectedValue.ToString()),
                NroSillas = int.TryParse(txtNroSillas.Text.Trim(), out sillas) ? sillas : (int?)null,
                Activo = chkActivo.Checked
            };
            // The e-mails travel apart from the DTO. NuloSiVacio sends a blank box as null instead
            // of an empty string.
            string respuesta = _SucursalesManager.InsertUpdateSucursal(sucursal, NuloSiVacio(txtCorreo1.Text), NuloSiVacio(txtCorreo2.Text));
            // "OK" is the only success answer. Any other text is shown as the reason, and the form
            // stays open.
            if (respuesta != "OK")
            {
                MuestraMensaje(false, "Hubo problemas en la grabacion.\nMotivo: " + respuesta);
                return;
            }

            MuestraMensaje(true, null);
            Close();
        }

        /// <summary>
        /// Wired only to txtNroSillas. Its result still goes through TryParse on save, so text that
        /// does not parse is stored as null.
        /// </summary>
        private void txtEntero_KeyPress(object sender, KeyPressEventArgs e)
        {
            UtilFunciones.solonumeros(e);
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CreaSucursal_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Se cierre como se cierre, el arbol vuelve a verse y se recarga.
            if (ArbolBase.ArbBase != null)
                ArbolBase.ArbBase.Visible = true;
        }

        #endregion

        private static string NuloSiVacio(string pTexto)
        {
            return pTexto.Trim() == string.Empty ? null : pTexto.Trim();
        }

        private static void MuestraMensaje(bool pCorrecto, string pMensaje)
        {
            Principal.Mensaje = new CuadroMensaje(pCorrecto, pMensaje, false, null);
            // Stores the box in the shared Principal.Mensaje slot and blocks in ShowDialog until
            // the user dismisses it.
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
        /// Enter triggers Guardar through AcceptButton and Esc triggers Salir through CancelButton.
        /// txtNroSillas has MaxLength 6, so at most "999999" can be typed, which always fits in an
        /// int.
        /// </summary>
        private void InitializeComponent()
        {
            this.botnClose = new Button();
            this.groupBox1 = new GroupBox();
            this.lblCodigo = new Label();
            this.txtCodigo = new TextBox();
            this.lblDescripcion = new Label();
            this.txtDescripcion = new TextBox();
            this.lblDireccion = new Label();
            this.txtDireccion = new TextBox();
            this.lblTelefono = new Label();
            this.txtTelefono = new TextBox();
            this.lblServidor = new Label();
            this.txtServidor = new TextBox();
            this.lblSucII = new Label();
            this.txtSucII = new TextBox();
            this.lblTipoRestaurante = new Label();
            this.cmbTipoRestaurante = new ComboBox();
            this.lblRegion = new Label();
            this.cmbRegion = new ComboBox();
            this.lblNroSillas = new Label();
            this.txtNroSillas = new TextBox();
            this.lblCorreo1 = new Label();
            this.txtCorreo1 = new TextBox();
            this.lblCorreo2 = new Label();
            this.txtCorreo2 = new TextBox();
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
            this.botnClose.TabIndex = 15;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "Crea/Modifica Sucursal       X ";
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
            this.groupBox1.Controls.Add(this.lblDireccion);
            this.groupBox1.Controls.Add(this.txtDireccion);
            this.groupBox1.Controls.Add(this.lblTelefono);
            this.groupBox1.Controls.Add(this.txtTelefono);
            this.groupBox1.Controls.Add(this.lblServidor);
            this.groupBox1.Controls.Add(this.txtServidor);
            this.groupBox1.Controls.Add(this.lblSucII);
            this.groupBox1.Controls.Add(this.txtSucII);
            this.groupBox1.Controls.Add(this.lblTipoRestaurante);
            this.groupBox1.Controls.Add(this.cmbTipoRestaurante);
            this.groupBox1.Controls.Add(this.lblRegion);
            this.groupBox1.Controls.Add(this.cmbRegion);
            this.groupBox1.Controls.Add(this.lblNroSillas);
            this.groupBox1.Controls.Add(this.txtNroSillas);
            this.groupBox1.Controls.Add(this.lblCorreo1);
            this.groupBox1.Controls.Add(this.txtCorreo1);
            this.groupBox1.Controls.Add(this.lblCorreo2);
            this.groupBox1.Controls.Add(this.txtCorreo2);
            this.groupBox1.Controls.Add(this.chkActivo);
            this.groupBox1.Controls.Add(this.btnGuardar);
            this.groupBox1.Controls.Add(this.btnSalir);
            this.groupBox1.Location = new Point(12, 34);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(396, 387);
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
            this.txtCodigo.MaxLength = 2;
            this.txtCodigo.Name = "txtCodigo";
            this.txtCodigo.Size = new Size(40, 20);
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
            this.txtDescripcion.Size = new Size(260, 20);
            this.txtDescripcion.TabIndex = 1;
            // 
            // lblDireccion
            // 
            this.lblDireccion.BackColor = Color.Transparent;
            this.lblDireccion.Location = new Point(6, 74);
            this.lblDireccion.Name = "lblDireccion";
            this.lblDireccion.Size = new Size(112, 20);
            this.lblDireccion.Text = "Dirección";
            this.lblDireccion.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtDireccion
            // 
            this.txtDireccion.CharacterCasing = CharacterCasing.Upper;
            this.txtDireccion.Location = new Point(124, 74);
            this.txtDireccion.MaxLength = 500;
            this.txtDireccion.Name = "txtDireccion";
            this.txtDireccion.Size = new Size(260, 20);
            this.txtDireccion.TabIndex = 2;
            // 
            // lblTelefono
            // 
            this.lblTelefono.BackColor = Color.Transparent;
            this.lblTelefono.Location = new Point(6, 101);
            this.lblTelefono.Name = "lblTelefono";
            this.lblTelefono.Size = new Size(112, 20);
            this.lblTelefono.Text = "Teléfono";
            this.lblTelefono.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtTelefono
            // 
            this.txtTelefono.CharacterCasing = CharacterCasing.Upper;
            this.txtTelefono.Location = new Point(124, 101);
            this.txtTelefono.MaxLength = 50;
            this.txtTelefono.Name = "txtTelefono";
            this.txtTelefono.Size = new Size(140, 20);
            this.txtTelefono.TabIndex = 3;
            // 
            // lblServidor
            // 
            this.lblServidor.BackColor = Color.Transparent;
            this.lblServidor.Location = new Point(6, 128);
            this.lblServidor.Name = "lblServidor";
            this.lblServidor.Size = new Size(112, 20);
            this.lblServidor.Text = "Servidor";
            this.lblServidor.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtServidor
            // 
            this.txtServidor.CharacterCasing = CharacterCasing.Upper;
            this.txtServidor.Location = new Point(124, 128);
            this.txtServidor.MaxLength = 100;
            this.txtServidor.Name = "txtServidor";
            this.txtServidor.Size = new Size(140, 20);
            this.txtServidor.TabIndex = 4;
            // 
            // lblSucII
            // 
            this.lblSucII.BackColor = Color.Transparent;
            this.lblSucII.Location = new Point(6, 155);
            this.lblSucII.Name = "lblSucII";
            this.lblSucII.Size = new Size(112, 20);
            this.lblSucII.Text = "Nro. sucursal SFE";
            this.lblSucII.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtSucII
            // 
            this.txtSucII.CharacterCasing = CharacterCasing.Upper;
            this.txtSucII.Location = new Point(124, 155);
            this.txtSucII.MaxLength = 20;
            this.txtSucII.Name = "txtSucII";
            this.txtSucII.Size = new Size(60, 20);
            this.txtSucII.TabIndex = 5;
            // 
            // lblTipoRestaurante
            // 
            this.lblTipoRestaurante.BackColor = Color.Transparent;
            this.lblTipoRestaurante.Location = new Point(6, 182);
            this.lblTipoRestaurante.Name = "lblTipoRestaurante";
            this.lblTipoRestaurante.Size = new Size(112, 20);
            this.lblTipoRestaurante.Text = "Tipo restaurante";
            this.lblTipoRestaurante.TextAlign = ContentAlignment.MiddleRight;
            // 
            // cmbTipoRestaurante
            // 
            this.cmbTipoRestaurante.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTipoRestaurante.FormattingEnabled = true;
            this.cmbTipoRestaurante.Location = new Point(124, 182);
            this.cmbTipoRestaurante.Name = "cmbTipoRestaurante";
            this.cmbTipoRestaurante.Size = new Size(200, 21);
            this.cmbTipoRestaurante.TabIndex = 6;
            // 
            // lblRegion
            // 
            this.lblRegion.BackColor = Color.Transparent;
            this.lblRegion.Location = new Point(6, 209);
            this.lblRegion.Name = "lblRegion";
            this.lblRegion.Size = new Size(112, 20);
            this.lblRegion.Text = "Región";
            this.lblRegion.TextAlign = ContentAlignment.MiddleRight;
            // 
            // cmbRegion
            // 
            this.cmbRegion.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbRegion.FormattingEnabled = true;
            this.cmbRegion.Location = new Point(124, 209);
            this.cmbRegion.Name = "cmbRegion";
            this.cmbRegion.Size = new Size(200, 21);
            this.cmbRegion.TabIndex = 7;
            // 
            // lblNroSillas
            // 
            this.lblNroSillas.BackColor = Color.Transparent;
            this.lblNroSillas.Location = new Point(6, 236);
            this.lblNroSillas.Name = "lblNroSillas";
            this.lblNroSillas.Size = new Size(112, 20);
            this.lblNroSillas.Text = "Nro. de sillas";
            this.lblNroSillas.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtNroSillas
            // 
            this.txtNroSillas.CharacterCasing = CharacterCasing.Upper;
            this.txtNroSillas.Location = new Point(124, 236);
            this.txtNroSillas.MaxLength = 6;
            this.txtNroSillas.Name = "txtNroSillas";
            this.txtNroSillas.Size = new Size(60, 20);
            this.txtNroSillas.TabIndex = 8;
            this.txtNroSillas.TextAlign = HorizontalAlignment.Right;
            this.txtNroSillas.KeyPress += new KeyPressEventHandler(this.txtEntero_KeyPress);
            // 
            // lblCorreo1
            // 
            this.lblCorreo1.BackColor = Color.Transparent;
            this.lblCorreo1.Location = new Point(6, 263);
            this.lblCorreo1.Name = "lblCorreo1";
            this.lblCorreo1.Size = new Size(112, 20);
            this.lblCorreo1.Text = "Correo 1";
            this.lblCorreo1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtCorreo1
            // 
            this.txtCorreo1.Location = new Point(124, 263);
            this.txtCorreo1.MaxLength = 100;
            this.txtCorreo1.Name = "txtCorreo1";
            this.txtCorreo1.Size = new Size(260, 20);
            this.txtCorreo1.TabIndex = 9;
            // 
            // lblCorreo2
            // 
            this.lblCorreo2.BackColor = Color.Transparent;
            this.lblCorreo2.Location = new Point(6, 290);
            this.lblCorreo2.Name = "lblCorreo2";
            this.lblCorreo2.Size = new Size(112, 20);
            this.lblCorreo2.Text = "Correo 2";
            this.lblCorreo2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtCorreo2
            // 
            this.txtCorreo2.Location = new Point(124, 290);
            this.txtCorreo2.MaxLength = 100;
            this.txtCorreo2.Name = "txtCorreo2";
            this.txtCorreo2.Size = new Size(260, 20);
            this.txtCorreo2.TabIndex = 10;
            // 
            // chkActivo
            // 
            this.chkActivo.AutoSize = true;
            this.chkActivo.BackColor = Color.Transparent;
            this.chkActivo.Checked = true;
            this.chkActivo.CheckState = CheckState.Checked;
            this.chkActivo.Location = new Point(124, 319);
            this.chkActivo.Name = "chkActivo";
            this.chkActivo.TabIndex = 11;
            this.chkActivo.Text = "Activo";
            this.chkActivo.UseVisualStyleBackColor = false;
            // 
            // btnGuardar
            // 
            this.btnGuardar.Location = new Point(103, 347);
            this.btnGuardar.Name = "btnGuardar";
            this.btnGuardar.Size = new Size(85, 26);
            this.btnGuardar.TabIndex = 12;
            this.btnGuardar.Text = "&Guardar";
            this.btnGuardar.UseVisualStyleBackColor = true;
            this.btnGuardar.Click += new EventHandler(this.btnGuardar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Location = new Point(208, 347);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(85, 26);
            this.btnSalir.TabIndex = 13;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // CreaSucursal
            // 
            this.AcceptButton = this.btnGuardar;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.CancelButton = this.btnSalir;
            this.ClientSize = new Size(420, 443);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.groupBox1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreaSucursal";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.CreaSucursal_FormClosing);
            this.Load += new EventHandler(this.CreaSucursal_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
