/*
 * Edits one supplier record. On load, a new record gets its code from the manager, while an edit
 * looks the supplier up by Codigo and fills the controls. Saving checks that a name was entered,
 * builds a ProveedoresDto from the trimmed fields and sends it to InsertUpdateProveedor. The form
 * closes only when the reply is "OK". Codigo and Modifica must be set before the form is shown,
 * because Load reads them.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Soltenix.App.Controles;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos.Arboles;

#endregion

namespace Soltenix.App.Formularios.Arboles
{
    /// <summary>
    /// Crea o modifica un proveedor (arbol "Proveedores") con ProveedoresManager.
    /// ArbolBase asigna Codigo y Modifica antes de mostrarlo, y vuelve a verse (recargado) cuando
    /// este se cierra.
    /// </summary>
    public class CreaProveedores : Form
    {
        #region Atributos

        /// <summary>
        /// Created once in the constructor and used both for reading on load and for saving.
        /// </summary>
        private readonly ProveedoresManager _ProveedoresManager;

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
        private Label lblCodSap;
        private TextBox txtCodSap;
        private Label lblObservaciones;
        private TextBox txtObservaciones;
        private CheckBox chkProduccion;
        private CheckBox chkActivo;
        private Button btnGuardar;
        private Button btnSalir;

        #endregion

        public CreaProveedores()
        {
            InitializeComponent();
            _ProveedoresManager = new ProveedoresManager();
        }

        /// <summary>
        /// Read only by Load. Codigo is used only when Modifica is true; for a new record the code
        /// comes from the manager instead.
        /// </summary>
        public string Codigo { get; set; }
        public bool Modifica { get; set; }

        #region Eventos

        private void CreaProveedores_Load(object sender, EventArgs e)
        {
            try
            {
                // New record: the code box is disabled, so the code placed here is the one that
                // will be saved. The return skips the lookup.
                if (!Modifica)
                {
                    txtCodigo.Text = _ProveedoresManager.ObtieneCodigoProveedor();
                    return;
                }

                txtCodigo.Text = Codigo;
                // El filtro por codigo busca con LIKE: se toma el que coincide exactamente.
                ProveedoresDto proveedor = (_ProveedoresManager.FiltrarProveedores(Codigo, false) ?? new List<ProveedoresDto>())
                    .FirstOrDefault(p => p.CodProveedor.Trim() == Codigo.Trim());
                // With no exact match the controls keep their designer defaults: empty text,
                // Produccion unchecked and Activo checked.
                if (proveedor == null)
                    return;

                txtDescripcion.Text = proveedor.NombreProveedor;
                txtDireccion.Text = proveedor.Direccion;
                txtTelefono.Text = proveedor.Telefono;
                txtCodSap.Text = proveedor.CodSap;
                txtObservaciones.Text = proveedor.Observaciones;
                // A null flag in the record shows as unchecked, so saving without touching it
                // stores false.
                chkProduccion.Checked = proveedor.Produccion ?? false;
                chkActivo.Checked = proveedor.Activo ?? false;
            }
            catch (Exception ex)
            {
                // Any failure while reading leaves the form open with whatever was filled before
                // the exception.
                MuestraMensaje(false, "No se pudieron leer los datos.\n" + ex.Message);
            }
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            // Only the name is required. Trim makes a name of only spaces count as empty.
            if (txtDescripcion.Text.Trim() == string.Empty)
            {
                MuestraMensaje(false, "Ingrese el nombre del proveedor, por favor.");
                txtDescripcion.Focus();
                return;
            }

            // The code is taken from the disabled box filled on load, not from Codigo. The text
            // boxes force upper case, so the saved text is already upper-case.
            string respuesta = _ProveedoresManager.InsertUpdateProveedor(new ProveedoresDto
            {
                CodProveedor = txtCodigo.Text.Trim(),
                NombreProveedor = txtDescripcion.Text.Trim(),
                Direccion = txtDireccion.Text.Trim(),
                Telefono = txtTelefono.Text.Trim(),
                CodSap = txtCodSap.Text.Trim(),
                Observaciones = txtObservaciones.Text.Trim(),
                Produccion = chkProduccion.Checked,
                Activo = chkActivo.Checked
            });
            // Any reply other than exactly "OK" is shown as the reason, and the form stays open so
            // the user can retry.
            if (respuesta != "OK")
            {
                MuestraMensaje(false, "Hubo problemas en la grabacion.\nMotivo: " + respuesta);
                return;
            }

            // The success dialog blocks until it is dismissed, and only then does the form close.
            MuestraMensaje(true, null);
            Close();
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CreaProveedores_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Se cierre como se cierre, el arbol vuelve a verse y se recarga.
            if (ArbolBase.ArbBase != null)
                ArbolBase.ArbBase.Visible = true;
        }

        #endregion

        /// <summary>
        /// The dialog is stored in the shared Principal.Mensaje field, then shown modally, so the
        /// caller waits until it is closed.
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
        /// ControlBox is false, so the flat title strip botnClose is the visible way to close the
        /// form. Enter triggers Guardar and Escape triggers Salir.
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
            this.lblCodSap = new Label();
            this.txtCodSap = new TextBox();
            this.lblObservaciones = new Label();
            this.txtObservaciones = new TextBox();
            this.chkProduccion = new CheckBox();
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
            this.botnClose.Size = new Size(401, 25);
            this.botnClose.TabIndex = 11;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "Crea/Modifica Proveedor       X ";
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
            this.groupBox1.Controls.Add(this.lblCodSap);
            this.groupBox1.Controls.Add(this.txtCodSap);
            this.groupBox1.Controls.Add(this.lblObservaciones);
            this.groupBox1.Controls.Add(this.txtObservaciones);
            this.groupBox1.Controls.Add(this.chkProduccion);
            this.groupBox1.Controls.Add(this.chkActivo);
            this.groupBox1.Controls.Add(this.btnGuardar);
            this.groupBox1.Controls.Add(this.btnSalir);
            this.groupBox1.Location = new Point(12, 34);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(376, 276);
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
            this.txtDescripcion.Size = new Size(240, 20);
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
            this.txtDireccion.Size = new Size(240, 20);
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
            // lblCodSap
            // 
            this.lblCodSap.BackColor = Color.Transparent;
            this.lblCodSap.Location = new Point(6, 128);
            this.lblCodSap.Name = "lblCodSap";
            this.lblCodSap.Size = new Size(112, 20);
            this.lblCodSap.Text = "Código SAP";
            this.lblCodSap.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtCodSap
            // 
            this.txtCodSap.CharacterCasing = CharacterCasing.Upper;
            this.txtCodSap.Location = new Point(124, 128);
            this.txtCodSap.MaxLength = 20;
            this.txtCodSap.Name = "txtCodSap";
            this.txtCodSap.Size = new Size(140, 20);
            this.txtCodSap.TabIndex = 4;
            // 
            // lblObservaciones
            // 
            this.lblObservaciones.BackColor = Color.Transparent;
            this.lblObservaciones.Location = new Point(6, 155);
            this.lblObservaciones.Name = "lblObservaciones";
            this.lblObservaciones.Size = new Size(112, 20);
            this.lblObservaciones.Text = "Observaciones";
            this.lblObservaciones.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtObservaciones
            // 
            this.txtObservaciones.CharacterCasing = CharacterCasing.Upper;
            this.txtObservaciones.Location = new Point(124, 155);
            this.txtObservaciones.MaxLength = 500;
            this.txtObservaciones.Name = "txtObservaciones";
            this.txtObservaciones.Size = new Size(240, 20);
            this.txtObservaciones.TabIndex = 5;
            // 
            // chkProduccion
            // 
            this.chkProduccion.AutoSize = true;
            this.chkProduccion.BackColor = Color.Transparent;
            this.chkProduccion.Location = new Point(124, 184);
            this.chkProduccion.Name = "chkProduccion";
            this.chkProduccion.TabIndex = 6;
            this.chkProduccion.Text = "Producción";
            this.chkProduccion.UseVisualStyleBackColor = false;
            // 
            // chkActivo
            // 
            this.chkActivo.AutoSize = true;
            this.chkActivo.BackColor = Color.Transparent;
            this.chkActivo.Checked = true;
            this.chkActivo.CheckState = CheckState.Checked;
            this.chkActivo.Location = new Point(124, 208);
            this.chkActivo.Name = "chkActivo";
            this.chkActivo.TabIndex = 7;
            this.chkActivo.Text = "Activo";
            this.chkActivo.UseVisualStyleBackColor = false;
            // 
            // btnGuardar
            // 
            this.btnGuardar.Location = new Point(93, 236);
            this.btnGuardar.Name = "btnGuardar";
            this.btnGuardar.Size = new Size(85, 26);
            this.btnGuardar.TabIndex = 8;
            this.btnGuardar.Text = "&Guardar";
            this.btnGuardar.UseVisualStyleBackColor = true;
            this.btnGuardar.Click += new EventHandler(this.btnGuardar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Location = new Point(198, 236);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(85, 26);
            this.btnSalir.TabIndex = 9;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // CreaProveedores
            // 
            this.AcceptButton = this.btnGuardar;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.CancelButton = this.btnSalir;
            this.ClientSize = new Size(400, 332);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.groupBox1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreaProveedores";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.CreaProveedores_FormClosing);
            this.Load += new EventHandler(this.CreaProveedores_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
