/*
 * Dialog that loads, checks and saves one online-order cancellation reason through
 * MotivoAnulacionOnlineManager. The caller sets Codigo and Modifica before showing it. Load reads
 * the record when Modifica is true. btnGuardar_Click builds a MotivoAnulacionOnlineDto from the
 * controls and passes it, together with Modifica, to InsertUpdateMotivoAnulacionOnline. A
 * successful save closes the form, and every way of closing runs FormClosing, which shows
 * ArbolBase.ArbBase again.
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
using Soltenix.Poco.Modelos;

#endregion

namespace Soltenix.App.Formularios.Arboles
{
    /// <summary>
    /// Crea o modifica un motivo de anulacion de pedidos en linea (arbol "ArbolMotivoAnulacionPedidoOnline") con MotivoAnulacionOnlineManager.
    /// ArbolBase asigna Codigo y Modifica antes de mostrarlo, y vuelve a verse (recargado) cuando
    /// este se cierra.
    /// </summary>
    public class CreaMotivoAnulacionPedidoOnline : Form
    {
        #region Atributos

        /// <summary>
        /// Created once in the constructor and used by both Load and the save handler.
        /// </summary>
        private readonly MotivoAnulacionOnlineManager _MotivoAnulacionOnlineManager;

        #endregion

        #region Controles

        private IContainer components = null;
        private Button botnClose;
        private GroupBox groupBox1;
        private Label lblCodigo;
        private TextBox txtCodigo;
        private Label lblDescripcion;
        private TextBox txtDescripcion;
        private CheckBox chkReasignacionPedido;
        private CheckBox chkActivo;
        private Button btnGuardar;
        private Button btnSalir;

        #endregion

        public CreaMotivoAnulacionPedidoOnline()
        {
            InitializeComponent();
            _MotivoAnulacionOnlineManager = new MotivoAnulacionOnlineManager();
        }

        /// <summary>
        /// Key of the record being edited. It is read only when Modifica is true and is shown in
        /// the disabled txtCodigo.
        /// </summary>
        public string Codigo { get; set; }
        /// <summary>
        /// Must be set before the form is shown, because Load branches on it: true edits an
        /// existing record, false creates a new one.
        /// </summary>
        public bool Modifica { get; set; }

        #region Eventos

        private void CreaMotivoAnulacionPedidoOnline_Load(object sender, EventArgs e)
        {
            try
            {
                if (Modifica)
                {
                    txtCodigo.Text = Codigo;
                    MotivoAnulacionOnlineDto dato = _MotivoAnulacionOnlineManager.ObtenerDatosMotivoAnulacionOnline<MotivoAnulacionOnlineDto>(Codigo);
                    // A null result leaves the designer defaults: an empty description, Activo
                    // checked and reasignacion unchecked.
                    if (dato != null)
                    {
                        txtDescripcion.Text = dato.Descripcion;
                        chkActivo.Checked = dato.Activo;
                        chkReasignacionPedido.Checked = dato.ReasignacionPedido;
                    }
                }
                else
                {
                    // El procedimiento da el codigo al grabar.
                    txtCodigo.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                // A load error is only reported, so the form stays open and can still save
                // whatever the controls hold.
                MuestraMensaje(false, "No se pudieron leer los datos.\n" + ex.Message);
            }
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            // Only blank or whitespace text is rejected; the textbox's MaxLength of 200 caps the
            // length.
            if (txtDescripcion.Text.Trim() == string.Empty)
            {
                MuestraMensaje(false, "Ingrese la descripcion del motivo, por favor.");
                txtDescripcion.Focus();
                return;
            }

            string respuesta;
            // In edit mode, byte.Parse throws for a code that is not a number from 0 to 255. The
            // catch turns that into respuesta, so the form stays open.
            try
            {
                // Un motivo nuevo va con codigo 0: spInsertUpdateMotivoAnulacionOnline le da el siguiente.
                ResultadoDto resultado = _MotivoAnulacionOnlineManager.InsertUpdateMotivoAnulacionOnline(new MotivoAnulacionOnlineDto
                {
                    MotivoAnulacionId = Modifica ? byte.Parse(txtCodigo.Text.Trim()) : (byte)0,
                    Descripcion = txtDescripcion.Text.Trim(),
                    ReasignacionPedido = chkReasignacionPedido.Checked,
                    Activo = chkActivo.Checked
                }, Modifica);
                // Turns the result into one string: Success 0 gives "OK", a null result gives "sin
                // respuesta", and anything else gives MensajeError. For example, Success 1 with
                // MensajeError "Duplicado" gives respuesta "Duplicado".
                respuesta = resultado != null && resultado.Success == 0 ? "OK" : (resultado == null ? "sin respuesta" : resultado.MensajeError);
            }
            catch (Exception ex)
            {
                respuesta = ex.Message;
            }
            if (respuesta != "OK")
            {
                MuestraMensaje(false, "Hubo problemas en la grabacion.\nMotivo: " + respuesta);
                return;
            }

            // The success box is modal, so the form closes only after the user dismisses it.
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
        /// Runs after Salir, the title-bar button, Escape through CancelButton, and a successful
        /// save.
        /// </summary>
        private void CreaMotivoAnulacionPedidoOnline_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Se cierre como se cierre, el arbol vuelve a verse y se recarga.
            if (ArbolBase.ArbBase != null)
                ArbolBase.ArbBase.Visible = true;
        }

        #endregion

        /// <summary>
        /// Stores the box in Principal.Mensaje and then shows it modally, blocking until it is
        /// dismissed.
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
        /// txtCodigo is disabled, so the code cannot be typed. chkActivo starts checked.
        /// AcceptButton and CancelButton make Enter save and Escape close.
        /// </summary>
        private void InitializeComponent()
        {
            this.botnClose = new Button();
            this.groupBox1 = new GroupBox();
            this.lblCodigo = new Label();
            this.txtCodigo = new TextBox();
            this.lblDescripcion = new Label();
            this.txtDescripcion = new TextBox();
            this.chkReasignacionPedido = new CheckBox();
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
            this.botnClose.Text = "Crea/Modifica Motivo de Anulacion       X ";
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
            this.groupBox1.Controls.Add(this.chkReasignacionPedido);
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
            this.lblDescripcion.Text = "Descripción";
            this.lblDescripcion.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtDescripcion
            // 
            this.txtDescripcion.CharacterCasing = CharacterCasing.Upper;
            this.txtDescripcion.Location = new Point(124, 47);
            this.txtDescripcion.MaxLength = 200;
            this.txtDescripcion.Name = "txtDescripcion";
            this.txtDescripcion.Size = new Size(200, 20);
            this.txtDescripcion.TabIndex = 1;
            // 
            // chkReasignacionPedido
            // 
            this.chkReasignacionPedido.AutoSize = true;
            this.chkReasignacionPedido.BackColor = Color.Transparent;
            this.chkReasignacionPedido.Location = new Point(124, 76);
            this.chkReasignacionPedido.Name = "chkReasignacionPedido";
            this.chkReasignacionPedido.TabIndex = 2;
            this.chkReasignacionPedido.Text = "Reasigna el pedido";
            this.chkReasignacionPedido.UseVisualStyleBackColor = false;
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
            // CreaMotivoAnulacionPedidoOnline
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
            this.Name = "CreaMotivoAnulacionPedidoOnline";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.CreaMotivoAnulacionPedidoOnline_FormClosing);
            this.Load += new EventHandler(this.CreaMotivoAnulacionPedidoOnline_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
