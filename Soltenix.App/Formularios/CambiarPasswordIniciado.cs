/*
 * Changes the password of the logged-in user, Principal.idUsuarioPrincipal. btnGrabar passes the
 * three boxes to the static CambiaPassword, which first checks the input locally. It then verifies
 * the current password through LoginManager.ValidaUsuario and writes the new encrypted value with
 * one of two InsertaActualizaHistorialLogin overloads. A null result means success, and any other
 * string is the message to show. On close, a non-modal instance restores whichever menu the
 * Principal.MenuBarras flag selects.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Soltenix.App.Controles;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Cambio de la contraseña del usuario que ingreso: pide la actual y dos veces la nueva. La
    /// nueva se guarda cifrada (Seguridad.Encrypt) en SOLTENIX.Login, como la compara el ingreso.
    /// El ingreso (Principal) tambien la abre, como dialogo, a quien debe elegir una contraseña
    /// nueva (Principal.PasswordPendiente) antes de ingresar.
    /// </summary>
    public class CambiarPasswordIniciado : Form
    {
        #region Attributes

        /// <summary>
        /// Largo minimo de la contraseña nueva.
        /// </summary>
        public const int LargoMinimo = 6;

        #endregion

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblUsuario;
        private Label lblActual;
        private TextBox txtActual;
        private Label lblNueva;
        private TextBox txtNueva;
        private Label lblConfirma;
        private TextBox txtConfirma;
        private Button btnGrabar;
        private Button btnSalir;

        public CambiarPasswordIniciado()
        {
            InitializeComponent();
        }

        #region Eventos

        private void CambiarPasswordIniciado_Load(object sender, EventArgs e)
        {
            // The label shows the user id as stored in Principal.
            lblUsuario.Text = "Usuario: " + Principal.idUsuarioPrincipal;
        }

        private void btnGrabar_Click(object sender, EventArgs e)
        {
            // error ends as null on success or as the text to show. Exceptions from the data layer
            // become a message instead of propagating.
            string error;
            try
            {
                error = CambiaPassword(Principal.idUsuarioPrincipal, txtActual.Text, txtNueva.Text, txtConfirma.Text);
            }
            catch (Exception ex)
            {
                error = "No se pudo validar el usuario en la base de datos.\n" + ex.Message;
            }

            if (error == null)
            {
                Principal.Mensaje = new CuadroMensaje(true, "La contraseña fue cambiada.", true, "Mensaje al Usuario");
                Principal.Mensaje.ShowDialog();
                // DialogResult OK tells a modal caller that the change was made; Close also covers
                // the non-modal case.
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                MessageBox.Show(error, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // The boxes keep their contents so the user can correct them, starting again from
                // the current password.
                txtActual.Focus();
            }
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CambiarPasswordIniciado_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Modal is true only when the form was opened with ShowDialog.
            if (Modal)
                return;   // abierta desde el ingreso: no hay menu que volver a mostrar
            // With MenuBarras set, menuPrin is re-enabled, MPrincipal shown and the flag cleared;
            // otherwise SMRennonoTI is shown again.
            if (Principal.MenuBarras)
            {
                Principal.menuPrin.Enabled = true;
                MenuPrincipal.MPrincipal.Visible = true;
                Principal.MenuBarras = false;
            }
            else
                SubMenuRennonoTI.SMRennonoTI.Visible = true;
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Cambia la contraseña de pUsuario si pActual es la suya y la nueva es valida. Devuelve
        /// null si la cambio, o el motivo por el que no. En su primer ingreso (sin historial)
        /// graba tambien el historial con el nombre del equipo; si no, deja sin reinicio pendiente.
        /// </summary>
        public static string CambiaPassword(string pUsuario, string pActual, string pNueva, string pConfirmacion)
        {
            // Local checks come first, so the database is reached only with valid input. For
            // example, "abc12" confirmed as "abc12" stops at the length check, because 5 < 6.
            if (string.IsNullOrEmpty(pActual) || string.IsNullOrEmpty(pNueva))
                return "Debe llenar la contraseña actual y la nueva, por favor revise.";
            if (pNueva != pConfirmacion)
                return "La contraseña nueva y su confirmacion no coinciden, por favor revise.";
            if (pNueva.Length < LargoMinimo)
                return "La contraseña nueva debe tener al menos " + LargoMinimo + " caracteres.";
            if (pNueva == pActual)
                return "La contraseña nueva debe ser distinta de la actual.";

            LoginManager loginManager = new LoginManager();
            string reinicio = string.Empty;
            // reinicio starts empty and is filled by ValidaUsuario through ref; the overload
            // choice below reads it.
            int acceso = loginManager.ValidaUsuario(pUsuario.Trim(), Seguridad.Encrypt(pActual), ref reinicio);
            // Both a normal login and a pending-password login may change the password. -2 gets
            // the wrong-password text, and other codes get Principal.MensajeIngreso's text.
            if (acceso != Principal.IngresoCorrecto && acceso != Principal.PasswordPendiente)
                return acceso == -2 ? "La contraseña actual no es correcta, por favor revise." : Principal.MensajeIngreso(acceso);

            // Pendiente sin reinicio en el historial: es su primer ingreso, no tiene historial.
            bool grabo = acceso == Principal.PasswordPendiente && reinicio == "N"
                ? loginManager.InsertaActualizaHistorialLogin(pUsuario.Trim(), Environment.MachineName, Seguridad.Encrypt(pNueva))
                : loginManager.InsertaActualizaHistorialLogin(pUsuario.Trim(), Seguridad.Encrypt(pNueva));
            // A false result from either overload becomes the failure message. Exceptions are left
            // to the caller, which turns them into text.
            if (!grabo)
                return "Hubo problemas en la grabacion, por favor informe del error al departamento de sistemas.";
            // null is the success signal btnGrabar tests for.
            return null;
        }

        #endregion

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Hovering turns the X red; MouseLeave makes it transparent again.
        /// </summary>
        private void botnClose_MouseEnter(object sender, EventArgs e)
        {
            botnClose.ForeColor = Color.FromArgb(255, 255, 255);
            botnClose.BackColor = Color.FromArgb(180, 5, 5);
        }

        private void botnClose_MouseLeave(object sender, EventArgs e)
        {
            botnClose.ForeColor = Color.FromArgb(255, 255, 255);
            botnClose.BackColor = Color.Transparent;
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
        /// The three password boxes mask input with '*', and AcceptButton makes Enter run Grabar.
        /// With ControlBox off, the title bar has no system buttons, so the X and Salir buttons
        /// close the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblUsuario = new Label();
            this.lblActual = new Label();
            this.txtActual = new TextBox();
            this.lblNueva = new Label();
            this.txtNueva = new TextBox();
            this.lblConfirma = new Label();
            this.txtConfirma = new TextBox();
            this.btnGrabar = new Button();
            this.btnSalir = new Button();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(372, 30);
            this.lblTitulo.TabIndex = 20;
            this.lblTitulo.Text = "CAMBIO DE CONTRASEÑA";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.Cursor = Cursors.Hand;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(372, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(48, 30);
            this.botnClose.TabIndex = 21;
            this.botnClose.Text = "X";
            this.botnClose.TextAlign = ContentAlignment.MiddleRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            this.botnClose.MouseEnter += new EventHandler(this.botnClose_MouseEnter);
            this.botnClose.MouseLeave += new EventHandler(this.botnClose_MouseLeave);
            // 
            // lblUsuario
            // 
            this.lblUsuario.BackColor = Color.Transparent;
            this.lblUsuario.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblUsuario.Location = new Point(30, 50);
            this.lblUsuario.Name = "lblUsuario";
            this.lblUsuario.Size = new Size(350, 22);
            this.lblUsuario.TabIndex = 0;
            // 
            // lblActual
            // 
            this.lblActual.BackColor = Color.Transparent;
            this.lblActual.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblActual.Location = new Point(30, 90);
            this.lblActual.Name = "lblActual";
            this.lblActual.Size = new Size(160, 22);
            this.lblActual.TabIndex = 1;
            this.lblActual.Text = "Contraseña actual";
            // 
            // txtActual
            // 
            this.txtActual.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtActual.Location = new Point(200, 87);
            this.txtActual.Name = "txtActual";
            this.txtActual.PasswordChar = '*';
            this.txtActual.Size = new Size(180, 24);
            this.txtActual.TabIndex = 2;
            // 
            // lblNueva
            // 
            this.lblNueva.BackColor = Color.Transparent;
            this.lblNueva.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblNueva.Location = new Point(30, 130);
            this.lblNueva.Name = "lblNueva";
            this.lblNueva.Size = new Size(160, 22);
            this.lblNueva.TabIndex = 3;
            this.lblNueva.Text = "Contraseña nueva";
            // 
            // txtNueva
            // 
            this.txtNueva.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtNueva.Location = new Point(200, 127);
            this.txtNueva.Name = "txtNueva";
            this.txtNueva.PasswordChar = '*';
            this.txtNueva.Size = new Size(180, 24);
            this.txtNueva.TabIndex = 4;
            // 
            // lblConfirma
            // 
            this.lblConfirma.BackColor = Color.Transparent;
            this.lblConfirma.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblConfirma.Location = new Point(30, 170);
            this.lblConfirma.Name = "lblConfirma";
            this.lblConfirma.Size = new Size(160, 22);
            this.lblConfirma.TabIndex = 5;
            this.lblConfirma.Text = "Repita la nueva";
            // 
            // txtConfirma
            // 
            this.txtConfirma.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtConfirma.Location = new Point(200, 167);
            this.txtConfirma.Name = "txtConfirma";
            this.txtConfirma.PasswordChar = '*';
            this.txtConfirma.Size = new Size(180, 24);
            this.txtConfirma.TabIndex = 6;
            // 
            // btnGrabar
            // 
            this.btnGrabar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnGrabar.Location = new Point(90, 215);
            this.btnGrabar.Name = "btnGrabar";
            this.btnGrabar.Size = new Size(110, 40);
            this.btnGrabar.TabIndex = 7;
            this.btnGrabar.Text = "&Grabar";
            this.btnGrabar.UseVisualStyleBackColor = true;
            this.btnGrabar.Click += new EventHandler(this.btnGrabar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSalir.Location = new Point(220, 215);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(110, 40);
            this.btnSalir.TabIndex = 8;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // CambiarPasswordIniciado
            // 
            this.AcceptButton = this.btnGrabar;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Tile;
            this.ClientSize = new Size(420, 300);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblUsuario);
            this.Controls.Add(this.lblActual);
            this.Controls.Add(this.txtActual);
            this.Controls.Add(this.lblNueva);
            this.Controls.Add(this.txtNueva);
            this.Controls.Add(this.lblConfirma);
            this.Controls.Add(this.txtConfirma);
            this.Controls.Add(this.btnGrabar);
            this.Controls.Add(this.btnSalir);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CambiarPasswordIniciado";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.CambiarPasswordIniciado_FormClosing);
            this.Load += new EventHandler(this.CambiarPasswordIniciado_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
