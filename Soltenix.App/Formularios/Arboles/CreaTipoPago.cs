/*
 * Edits one payment-type record. With Modifica set, Load finds the row whose numeric TipoPagoId,
 * as text, equals the trimmed Codigo, and fills the name, Activo and PagoDiferido. Otherwise it
 * opens an EVNETECEntities context on the ConexionBDCOI connection string only to ask the manager
 * for the next code. Saving needs a non-empty name, sends the code, the name and both flags to
 * TipoPagoManager, and closes only on an exact "OK" reply. Messages go through a modal box kept in
 * Principal.Mensaje, and every close makes ArbolBase.ArbBase visible again when it is set.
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
using Soltenix.Comun.Utils;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Gestor.Managers.Arboles;
using Soltenix.Poco.Modelos.Configuracion;

#endregion

namespace Soltenix.App.Formularios.Arboles
{
    /// <summary>
    /// Crea o modifica un tipo de pago (arbol "TipoPago") con TipoPagoManager.
    /// ArbolBase asigna Codigo y Modifica antes de mostrarlo, y vuelve a verse (recargado) cuando
    /// este se cierra.
    /// </summary>
    public class CreaTipoPago : Form
    {
        #region Atributos

        /// <summary>
        /// Built in the constructor and shared by Load and the save handler.
        /// </summary>
        private readonly TipoPagoManager _TipoPagoManager;

        #endregion

        #region Controles

        private IContainer components = null;
        private Button botnClose;
        private GroupBox groupBox1;
        private Label lblCodigo;
        private TextBox txtCodigo;
        private Label lblDescripcion;
        private TextBox txtDescripcion;
        private CheckBox chkPagoDiferido;
        private CheckBox chkActivo;
        private Button btnGuardar;
        private Button btnSalir;

        #endregion

        public CreaTipoPago()
        {
            InitializeComponent();
            _TipoPagoManager = new TipoPagoManager();
        }

        /// <summary>
        /// Compared as text with TipoPagoId.ToString(), so a padded value such as "07" never
        /// matches id 7 and leaves the fields at their defaults.
        /// </summary>
        public string Codigo { get; set; }
        public bool Modifica { get; set; }

        #region Eventos

        private void CreaTipoPago_Load(object sender, EventArgs e)
        {
            try
            {
                if (Modifica)
                {
                    txtCodigo.Text = Codigo;
                    // El filtro por codigo puede traer mas de una fila: se toma la del codigo.
                    TipoPagoDto dato = (_TipoPagoManager.FiltrarDatosTipoPago<TipoPagoDto>(Codigo, false) ?? new List<TipoPagoDto>()).FirstOrDefault(d => d.TipoPagoId.ToString() == Codigo.Trim());
                    if (dato != null)
                    {
                        txtDescripcion.Text = dato.Nombre;
                        // Null flags from the row show as unchecked.
                        chkActivo.Checked = dato.Activo ?? false;
                        chkPagoDiferido.Checked = dato.PagoDiferido ?? false;
                    }
                }
                else
                {
                    // The context lives only for this call and is disposed as soon as the code is
                    // read. The number is shown as plain digits with no padding.
                    using (EVNETECEntities contexto = new EVNETECEntities(ConexionBDCOI.CadenaConexion()))
                        txtCodigo.Text = _TipoPagoManager.ObtenerCodigo(contexto).ToString();
                }
            }
            catch (Exception ex)
            {
                MuestraMensaje(false, "No se pudieron leer los datos.\n" + ex.Message);
            }
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            // A name of only spaces counts as empty and stops the save.
            if (txtDescripcion.Text.Trim() == string.Empty)
            {
                MuestraMensaje(false, "Ingrese el nombre del tipo de pago, por favor.");
                txtDescripcion.Focus();
                return;
            }

            // Insert and update share one call, with the disabled code box supplying the key. Any
            // reply other than "OK" is shown as the reason.
            string respuesta = _TipoPagoManager.InsertaUpdateTipoPago(txtCodigo.Text.Trim(), txtDescripcion.Text.Trim(), chkActivo.Checked, chkPagoDiferido.Checked);
            if (respuesta != "OK")
            {
                MuestraMensaje(false, "Hubo problemas en la grabacion.\nMotivo: " + respuesta);
                return;
            }

            // Close after the success message raises FormClosing below.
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

        /// <summary>
        /// Reached by every close path, including Escape through CancelButton.
        /// </summary>
        private void CreaTipoPago_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Se cierre como se cierre, el arbol vuelve a verse y se recarga.
            if (ArbolBase.ArbBase != null)
                ArbolBase.ArbBase.Visible = true;
        }

        #endregion

        private static void MuestraMensaje(bool pCorrecto, string pMensaje)
        {
            // ShowDialog blocks until the message box is dismissed.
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
        /// The extra PagoDiferido row pushes Activo and the buttons 24 pixels lower. AcceptButton
        /// maps Enter to Guardar and CancelButton maps Escape to Salir.
        /// </summary>
        private void InitializeComponent()
        {
            this.botnClose = new Button();
            this.groupBox1 = new GroupBox();
            this.lblCodigo = new Label();
            this.txtCodigo = new TextBox();
            this.lblDescripcion = new Label();
            this.txtDescripcion = new TextBox();
            this.chkPagoDiferido = new CheckBox();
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
            this.botnClose.Size = new Size(361, 25);
            this.botnClose.TabIndex = 7;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "Crea/Modifica Tipo de pago       X ";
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
            this.groupBox1.Controls.Add(this.chkPagoDiferido);
            this.groupBox1.Controls.Add(this.chkActivo);
            this.groupBox1.Controls.Add(this.btnGuardar);
            this.groupBox1.Controls.Add(this.btnSalir);
            this.groupBox1.Location = new Point(12, 34);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(336, 168);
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
            this.txtDescripcion.Size = new Size(200, 20);
            this.txtDescripcion.TabIndex = 1;
            // 
            // chkPagoDiferido
            // 
            this.chkPagoDiferido.AutoSize = true;
            this.chkPagoDiferido.BackColor = Color.Transparent;
            this.chkPagoDiferido.Location = new Point(124, 76);
            this.chkPagoDiferido.Name = "chkPagoDiferido";
            this.chkPagoDiferido.TabIndex = 2;
            this.chkPagoDiferido.Text = "Pago diferido";
            this.chkPagoDiferido.UseVisualStyleBackColor = false;
            // 
            // chkActivo
            // 
            this.chkActivo.AutoSize = true;
            this.chkActivo.BackColor = Color.Transparent;
            this.chkActivo.Checked = true;
            this.chkActivo.CheckState = CheckState.Checked;
            this.chkActivo.Location = new Point(124, 100);
            this.chkActivo.Name = "chkActivo";
            this.chkActivo.TabIndex = 3;
            this.chkActivo.Text = "Activo";
            this.chkActivo.UseVisualStyleBackColor = false;
            // 
            // btnGuardar
            // 
            this.btnGuardar.Location = new Point(73, 128);
            this.btnGuardar.Name = "btnGuardar";
            this.btnGuardar.Size = new Size(85, 26);
            this.btnGuardar.TabIndex = 4;
            this.btnGuardar.Text = "&Guardar";
            this.btnGuardar.UseVisualStyleBackColor = true;
            this.btnGuardar.Click += new EventHandler(this.btnGuardar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Location = new Point(178, 128);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(85, 26);
            this.btnSalir.TabIndex = 5;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // CreaTipoPago
            // 
            this.AcceptButton = this.btnGuardar;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.CancelButton = this.btnSalir;
            this.ClientSize = new Size(360, 224);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.groupBox1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreaTipoPago";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.CreaTipoPago_FormClosing);
            this.Load += new EventHandler(this.CreaTipoPago_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
