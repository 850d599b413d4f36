/*
 * Shows a supervisor password prompt on top of the CambioPuntoVentaTurnoCajero form and hands the
 * result back to it when closing. Usuario is set by the caller, and Load copies it into the
 * read-only box. Aceptar, or Enter in the password box, encrypts the typed text and asks
 * LoginManager to verify it. Only a match sets Confirmado and closes the prompt. Every close path
 * runs FormClosing, which reaches the change form through its static CptCajero, sets its Cancelar
 * flag from Confirmado and shows it again.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Confirmacion del jefe de turno para CambioPuntoVentaTurnoCajero: pide la contraseña del
    /// usuario que se le asigna en Usuario (el que ingreso al sistema). Con la contraseña correcta
    /// vuelve a mostrar el cambio ya confirmado, listo para Grabar; al cancelar, deja el cambio como
    /// estaba antes de Confirmar (CptCajero.Cancelar en verdadero).
    /// </summary>
    public class PasswordJefeTurno : Form
    {
        #region Attributes

        /// <summary>
        /// Codigo del usuario cuya contraseña se pide.
        /// </summary>
        public string Usuario { get; set; }

        /// <summary>
        /// Verdadero cuando la contraseña fue correcta.
        /// </summary>
        public bool Confirmado { get; private set; }

        /// <summary>
        /// One caption shared by the error and warning message boxes.
        /// </summary>
        private const string _TituloMensaje = "Mensaje al Usuario";

        private readonly LoginManager _LoginManager;

        #endregion

        private IContainer components = null;
        private Label lblUsuario;
        private TextBox txtUsuario;
        private Label lblPassword;
        private TextBox txtPassword;
        private Button btnAceptar;
        private Button btnCancelar;
        private Button botnClose;

        public PasswordJefeTurno()
        {
            InitializeComponent();
            _LoginManager = new LoginManager();
        }

        private void PasswordJefeTurno_Load(object sender, EventArgs e)
        {
            // Usuario must be set before the form is first shown, because Load copies it only
            // once.
            txtUsuario.Text = Usuario;
            txtPassword.Focus();
        }

        /// <summary>
        /// Valida la contraseña del jefe de turno contra su ingreso (SOLTENIX.Login), cifrada con
        /// Seguridad.Encrypt como la guarda el sistema.
        /// </summary>
        private void btnAceptar_Click(object sender, EventArgs e)
        {
            bool correcto;
            try
            {
                // A null Usuario is sent as an empty string. The manager receives the password
                // already encrypted, not the typed text.
                correcto = _LoginManager.VerificaJefeDeTurno(Usuario ?? string.Empty, Seguridad.Encrypt(txtPassword.Text));
            }
            catch (Exception ex)
            {
                // Confirmado stays false and the prompt stays open, so the user can retry or
                // cancel.
                MessageBox.Show("No se pudo validar la contraseña.\n" + ex.Message, _TituloMensaje, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (!correcto)
            {
                MessageBox.Show("Password incorrecto, por favor revise.", _TituloMensaje, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Clears the box and refocuses it for a new attempt without closing.
                txtPassword.Text = string.Empty;
                txtPassword.Focus();
                return;
            }

            // This must come before Close, because FormClosing reads Confirmado to decide the
            // outcome.
            Confirmado = true;
            Close();
        }

        private void txtPassword_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                // Handled keeps the Enter key out of the text box, then runs the same path as the
                // Aceptar button.
                e.Handled = true;
                btnAceptar.PerformClick();
            }
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            // Confirmado is still false here, so FormClosing treats this close as a cancel.
            Close();
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Vuelve a mostrar el cambio de punto de venta o turno; si no se confirmo, le devuelve la
        /// seleccion para que se pueda volver a confirmar.
        /// </summary>
        private void PasswordJefeTurno_FormClosing(object sender, FormClosingEventArgs e)
        {
            CambioPuntoVentaTurnoCajero cambio = CambioPuntoVentaTurnoCajero.CptCajero;
            // If the change form is gone, there is nothing to restore.
            if (cambio == null || cambio.IsDisposed)
                return;

            cambio.Cancelar = !Confirmado;
            if (!Confirmado)
            {
                // Unlocks the selection and Confirmar again and locks Grabar, so the change has to
                // be confirmed once more.
                cambio.btnConfirmar.Enabled = true;
                cambio.btnGrabar.Enabled = false;
                cambio.grbCambiar.Enabled = true;
                cambio.grbModificar.Enabled = true;
                cambio.cmbCajeros.Enabled = true;
            }
            // The change form is shown again in both outcomes.
            cambio.Visible = true;
        }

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
            this.lblUsuario = new Label();
            this.txtUsuario = new TextBox();
            this.lblPassword = new Label();
            this.txtPassword = new TextBox();
            this.btnAceptar = new Button();
            this.btnCancelar = new Button();
            this.botnClose = new Button();
            this.SuspendLayout();
            // 
            // lblUsuario
            // 
            this.lblUsuario.AutoSize = true;
            this.lblUsuario.BackColor = Color.Transparent;
            this.lblUsuario.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblUsuario.Location = new Point(24, 58);
            this.lblUsuario.Name = "lblUsuario";
            this.lblUsuario.Size = new Size(110, 16);
            this.lblUsuario.TabIndex = 0;
            this.lblUsuario.Text = "Jefe de turno";
            // 
            // txtUsuario
            // 
            this.txtUsuario.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtUsuario.Location = new Point(140, 55);
            this.txtUsuario.Name = "txtUsuario";
            this.txtUsuario.ReadOnly = true;
            this.txtUsuario.Size = new Size(150, 22);
            this.txtUsuario.TabIndex = 1;
            this.txtUsuario.TabStop = false;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.BackColor = Color.Transparent;
            this.lblPassword.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblPassword.Location = new Point(24, 96);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new Size(86, 16);
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "Contraseña";
            // 
            // txtPassword
            // 
            this.txtPassword.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtPassword.Location = new Point(140, 93);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(150, 22);
            this.txtPassword.TabIndex = 3;
            this.txtPassword.KeyPress += new KeyPressEventHandler(this.txtPassword_KeyPress);
            // 
            // btnAceptar
            // 
            this.btnAceptar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnAceptar.Location = new Point(60, 140);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new Size(100, 34);
            this.btnAceptar.TabIndex = 4;
            this.btnAceptar.Text = "Aceptar";
            this.btnAceptar.UseVisualStyleBackColor = true;
            this.btnAceptar.Click += new EventHandler(this.btnAceptar_Click);
            // 
            // btnCancelar
            // 
            this.btnCancelar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnCancelar.Location = new Point(180, 140);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new Size(100, 34);
            this.btnCancelar.TabIndex = 5;
            this.btnCancelar.Text = "Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = true;
            this.btnCancelar.Click += new EventHandler(this.btnCancelar_Click);
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.FromArgb(255, 190, 70);
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.botnClose.ForeColor = Color.WhiteSmoke;
            this.botnClose.Location = new Point(0, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(340, 29);
            this.botnClose.TabIndex = 6;
            this.botnClose.Text = "Contraseña del Jefe de Turno        X";
            this.botnClose.TextAlign = ContentAlignment.MiddleRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // PasswordJefeTurno
            // 
            this.AcceptButton = this.btnAceptar;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(340, 200);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblUsuario);
            this.Controls.Add(this.txtUsuario);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnAceptar);
            this.Controls.Add(this.btnCancelar);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PasswordJefeTurno";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.PasswordJefeTurno_FormClosing);
            this.Load += new EventHandler(this.PasswordJefeTurno_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
