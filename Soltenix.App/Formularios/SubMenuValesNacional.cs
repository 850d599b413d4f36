/*
 * Shows a one-option button menu for national vouchers. While it is open, the main menu bar is
 * disabled. Its single button checks access for the signed-in user under the key
 * "AnulacionValeSfe". If allowed, it raises the static AnulacionValeSfe.EsValeNacional flag, opens
 * that form as an MDI child and hides itself. Closing the menu shows MenuPrincipal.MPrincipal
 * again and re-enables the menu bar.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Soltenix.App.Formularios.Vales;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Menu de vales nacionales (los que se manejan en el servicio web de vales): anulacion
    /// (AnulacionValeSfe con EsValeNacional en verdadero, clave AnulacionValeSfe).
    /// </summary>
    public class SubMenuValesNacional : Form
    {
        #region Attributes

        /// <summary>
        /// La ultima instancia creada; sus formas hijas la vuelven a mostrar al cerrarse.
        /// </summary>
        public static SubMenuValesNacional SMVales;

        #endregion

        /// <summary>
        /// Created in the constructor and used only for the access check on the annulment button.
        /// </summary>
        private readonly LoginManager _LoginManager;

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Button btnAnulacion;

        public SubMenuValesNacional()
        {
            InitializeComponent();
            // Each new instance overwrites this static reference, so child forms always reach the
            // most recent menu.
            SMVales = this;
            _LoginManager = new LoginManager();
        }

        private void SubMenuValesNacional_Load(object sender, EventArgs e)
        {
            // La barra de menus queda deshabilitada mientras un menu de botones esta abierto.
            Principal.menuPrin.Enabled = false;
        }

        private void btnAnulacion_Click(object sender, EventArgs e)
        {
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "AnulacionValeSfe"))
            {
                // Set before the form is created. The flag is static, so the whole class sees it
                // rather than one instance.
                AnulacionValeSfe.EsValeNacional = true;
                AnulacionValeSfe anulacionValeSfe = new AnulacionValeSfe();
                UtilFunciones.EjecutarForm(MdiParent, anulacionValeSfe);
                // Hiding instead of closing keeps this instance alive for the child to show again.
                // Closing would run FormClosing and restore the main menu.
                Visible = false;
            }
            else
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
        }

        /// <summary>
        /// Vuelve al menu principal y desbloquea la barra de menus, como SubMenuRennonoTI.
        /// </summary>
        private void SubMenuValesNacional_FormClosing(object sender, FormClosingEventArgs e)
        {
            MenuPrincipal.MPrincipal.Visible = true;
            ((Principal)MdiParent).BloqueaDesbloqueaMenu(true);
            Principal.menuPrin.Enabled = true;
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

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
        /// Lays out an 808-pixel-wide form: the 700-pixel title and the 108-pixel close button
        /// starting at x=700 fill the top 28-pixel strip.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.btnAnulacion = new Button();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(700, 28);
            this.lblTitulo.TabIndex = 20;
            this.lblTitulo.Text = "VALES NACIONAL";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.BackgroundImageLayout = ImageLayout.None;
            this.botnClose.Cursor = Cursors.Hand;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(700, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(108, 28);
            this.botnClose.TabIndex = 21;
            this.botnClose.Text = "X";
            this.botnClose.TextAlign = ContentAlignment.MiddleRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            this.botnClose.MouseEnter += new EventHandler(this.botnClose_MouseEnter);
            this.botnClose.MouseLeave += new EventHandler(this.botnClose_MouseLeave);
            // 
            // btnAnulacion
            // 
            this.btnAnulacion.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnAnulacion.Location = new Point(52, 110);
            this.btnAnulacion.Name = "btnAnulacion";
            this.btnAnulacion.Size = new Size(200, 110);
            this.btnAnulacion.TabIndex = 0;
            this.btnAnulacion.Text = "ANULACION\r\nDE VALES";
            this.btnAnulacion.UseVisualStyleBackColor = true;
            this.btnAnulacion.Click += new EventHandler(this.btnAnulacion_Click);
            // 
            // SubMenuValesNacional
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(808, 544);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.btnAnulacion);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubMenuValesNacional";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.SubMenuValesNacional_FormClosing);
            this.Load += new EventHandler(this.SubMenuValesNacional_Load);
            this.ResumeLayout(false);
        }
    }
}
