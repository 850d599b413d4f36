/*
 * Almacenes submenu with two options, each gated by ControlaAccesoUsuario for the user id held in
 * Principal. A granted click opens that form as a child of this menu's MDI parent and hides the
 * menu; a denied one only shows a message. Load disables the main menu bar. Closing shows the
 * almacenes menu again through SubMenuRennonoCAD.SMRennonoCAD but leaves the bar disabled.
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
    /// Menu de salidas de almacen: registro de salidas (SalidaAlmacenes) y reporte de egresos de
    /// central (ReporteEgresoCentral), cada uno con la clave de acceso de su mismo nombre.
    /// </summary>
    public class SubMenuSalidasAlmacen : Form
    {
        #region Attributes

        /// <summary>
        /// La ultima instancia creada; sus formas hijas la vuelven a mostrar al cerrarse.
        /// </summary>
        public static SubMenuSalidasAlmacen SMSalidaAlmacen;

        #endregion

        private readonly LoginManager _LoginManager;

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Button btnSalidas;
        private Button btnReporteEgresos;

        public SubMenuSalidasAlmacen()
        {
            InitializeComponent();
            // Set after InitializeComponent, so the static holds the most recently built instance.
            SMSalidaAlmacen = this;
            // Shared by both option handlers; it is created once per menu instance.
            _LoginManager = new LoginManager();
        }

        private void SubMenuSalidasAlmacen_Load(object sender, EventArgs e)
        {
            // La barra de menus queda deshabilitada mientras un menu de botones esta abierto.
            Principal.menuPrin.Enabled = false;
        }

        private void btnSalidas_Click(object sender, EventArgs e)
        {
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "SalidaAlmacenes"))
            {
                SalidaAlmacenes salidaAlmacenes = new SalidaAlmacenes();
                UtilFunciones.EjecutarForm(MdiParent, salidaAlmacenes);
                // When access is denied this line is never reached, so the menu stays usable; when
                // granted, the menu hides only after the child has been launched.
                Visible = false;
            }
            else
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
        }

        private void btnReporteEgresos_Click(object sender, EventArgs e)
        {
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "ReporteEgresoCentral"))
            {
                ReporteEgresoCentral reporteEgresoCentral = new ReporteEgresoCentral();
                UtilFunciones.EjecutarForm(MdiParent, reporteEgresoCentral);
                Visible = false;
            }
            else
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
        }

        /// <summary>
        /// Vuelve al menu de almacenes.
        /// </summary>
        private void SubMenuSalidasAlmacen_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Depends on SMRennonoCAD already being set; this menu is opened from
            // SubMenuRennonoCAD.btnSalidas_Click, which hides that instance.
            SubMenuRennonoCAD.SMRennonoCAD.Visible = true;
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void botnClose_MouseEnter(object sender, EventArgs e)
        {
            botnClose.ForeColor = Color.FromArgb(255, 255, 255);
            // Hovering turns the close button red (180, 5, 5), and MouseLeave restores a
            // transparent background; ForeColor is set to white in both handlers so the X stays
            // readable.
            botnClose.BackColor = Color.FromArgb(180, 5, 5);
        }

        private void botnClose_MouseLeave(object sender, EventArgs e)
        {
            botnClose.ForeColor = Color.FromArgb(255, 255, 255);
            botnClose.BackColor = Color.Transparent;
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose (disposing true);
            // base.Dispose runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout matches the other menus: the 700-pixel title plus the 108-pixel close button
        /// fill the 808-pixel width. The two options sit side by side at x 52 and 302, y 110, each
        /// 200 by 110.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.btnSalidas = new Button();
            this.btnReporteEgresos = new Button();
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
            this.lblTitulo.Text = "SALIDAS DE ALMACEN";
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
            // btnSalidas
            // 
            this.btnSalidas.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSalidas.Location = new Point(52, 110);
            this.btnSalidas.Name = "btnSalidas";
            this.btnSalidas.Size = new Size(200, 110);
            this.btnSalidas.TabIndex = 0;
            this.btnSalidas.Text = "SALIDAS\r\nDE ALMACEN";
            this.btnSalidas.UseVisualStyleBackColor = true;
            this.btnSalidas.Click += new EventHandler(this.btnSalidas_Click);
            // 
            // btnReporteEgresos
            // 
            this.btnReporteEgresos.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnReporteEgresos.Location = new Point(302, 110);
            this.btnReporteEgresos.Name = "btnReporteEgresos";
            this.btnReporteEgresos.Size = new Size(200, 110);
            this.btnReporteEgresos.TabIndex = 1;
            this.btnReporteEgresos.Text = "REPORTE DE\r\nEGRESOS CENTRAL";
            this.btnReporteEgresos.UseVisualStyleBackColor = true;
            this.btnReporteEgresos.Click += new EventHandler(this.btnReporteEgresos_Click);
            // 
            // SubMenuSalidasAlmacen
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(808, 544);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.btnSalidas);
            this.Controls.Add(this.btnReporteEgresos);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubMenuSalidasAlmacen";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.SubMenuSalidasAlmacen_FormClosing);
            this.Load += new EventHandler(this.SubMenuSalidasAlmacen_Load);
            this.ResumeLayout(false);
        }
    }
}
