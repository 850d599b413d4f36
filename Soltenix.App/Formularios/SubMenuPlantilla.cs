/*
 * Shows a one-option menu that opens the Inventarios form as an MDI child, but only if the current
 * user passes the "Inventarios" access check. While this menu is open the main menu bar is
 * disabled. Closing it shows the almacenes menu again through SubMenuRennonoCAD.SMRennonoCAD.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Soltenix.App.Formularios.Configuracion;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Menu de inventarios: las plantillas de conteo de cada insumo.
    /// </summary>
    public class SubMenuPlantilla : Form
    {
        #region Attributes

        /// <summary>
        /// La ultima instancia creada; sus formas hijas la vuelven a mostrar al cerrarse.
        /// </summary>
        public static SubMenuPlantilla SMPlantilla;

        #endregion

        private readonly LoginManager _LoginManager;

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Button btnInventarios;

        public SubMenuPlantilla()
        {
            InitializeComponent();
            // Assigned after InitializeComponent, so the static always holds the newest instance
            // and a second instance replaces the reference to the first.
            SMPlantilla = this;
            _LoginManager = new LoginManager();
        }

        private void SubMenuPlantilla_Load(object sender, EventArgs e)
        {
            // La barra de menus queda deshabilitada mientras un menu de botones esta abierto.
            Principal.menuPrin.Enabled = false;
        }

        private void btnInventarios_Click(object sender, EventArgs e)
        {
            // Access is checked on every click, using the logged-in user id kept in Principal;
            // when it is denied, only a message appears and the menu stays visible.
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "Inventarios"))
            {
                Inventarios inventarios = new Inventarios();
                UtilFunciones.EjecutarForm(MdiParent, inventarios);
                // Hidden only after the child has been handed to the MDI parent, so the menu
                // disappears once its replacement is launched.
                Visible = false;
            }
            else
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
        }

        /// <summary>
        /// Vuelve al menu de almacenes.
        /// </summary>
        private void SubMenuPlantilla_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Principal.menuPrin is not re-enabled here, so the bar stays locked when stepping
            // back one level; re-enabling it is left to SubMenuRennonoCAD's closing handler.
            SubMenuRennonoCAD.SMRennonoCAD.Visible = true;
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

        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.btnInventarios = new Button();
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
            this.lblTitulo.Text = "INVENTARIOS";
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
            // btnInventarios
            // 
            this.btnInventarios.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnInventarios.Location = new Point(52, 110);
            this.btnInventarios.Name = "btnInventarios";
            this.btnInventarios.Size = new Size(200, 110);
            this.btnInventarios.TabIndex = 0;
            this.btnInventarios.Text = "INVENTARIOS";
            this.btnInventarios.UseVisualStyleBackColor = true;
            this.btnInventarios.Click += new EventHandler(this.btnInventarios_Click);
            // 
            // SubMenuPlantilla
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(808, 544);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.btnInventarios);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubMenuPlantilla";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.SubMenuPlantilla_FormClosing);
            this.Load += new EventHandler(this.SubMenuPlantilla_Load);
            this.ResumeLayout(false);
        }
    }
}
