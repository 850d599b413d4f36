/*
 * Goods-receipt submenu form with three visible options. Each asks
 * LoginManager.ControlaAccesoUsuario about Principal.idUsuarioPrincipal and a form key. On
 * approval it opens that form under this form's MdiParent and hides this menu; on refusal it shows
 * a message. Unlike the cashier and printer submenus, Load leaves Principal.menuPrin as it was.
 * Closing through the top close bar makes SubMenuRennonoCAD.SMRennonoCAD visible again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Soltenix.Gestor.Managers;
using Soltenix.Comun.Utils;


namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Goods-receipt submenu. Each option is gated by LoginManager.ControlaAccesoUsuario, using the
    /// current user's id and a key string named after the form it opens.
    /// </summary>
    public class SubMenuIngresos : Form
    {
        /// <summary>
        /// One instance per form, reused by all three access checks.
        /// </summary>
        private LoginManager _LoginManager;
        /// <summary>
        /// Last constructed instance, overwritten by each new one; other forms use it to show this
        /// menu again.
        /// </summary>
        public static SubMenuIngresos SMIngresos;

        private IContainer components;
        private Button btnRegistro;
        private Button btnAnulacion;
        private Button btnRepIngCentral;
        private Button btnRepIngSuc;
        private Button botnClose;

        public SubMenuIngresos()
        {
            InitializeComponent();
            // The instance is registered after InitializeComponent, so the static reference always
            // points at a form whose controls are already built.
            SMIngresos = this;
            _LoginManager = new LoginManager();
        }


        /// <summary>
        /// The handler is empty, so the main menu's Enabled state stays as the caller left it.
        /// </summary>
        private void SubMenuIngresos_Load(object sender, EventArgs e)
        {
           
        }

        private void btnRegistro_Click(object sender, EventArgs e)
        {
            // The key must match the option name the access check knows; a mismatch denies the
            // option to every user.
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "IngresoMercaderia"))
            {

                IngresoMercaderia ingMerc = new IngresoMercaderia();
                UtilFunciones.EjecutarForm(this.MdiParent, ingMerc);
                // Hidden, not closed, so FormClosing does not re-show SubMenuRennonoCAD while the
                // goods-receipt form is open.
                this.Visible = false;
            }
            else
            {
                // On denial this menu stays visible and nothing is opened.
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
            }
        }

        private void btnAnulacion_Click(object sender, EventArgs e)
        {

        }

        private void SubMenuIngresos_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Requires SubMenuRennonoCAD.SMRennonoCAD to be set, otherwise closing throws a
            // NullReferenceException.
            SubMenuRennonoCAD.SMRennonoCAD.Visible = true;
        }

        private void btnRepIngSuc_Click(object sender, EventArgs e)
        {
            // The check runs again on every click, so a denied user can retry without reopening
            // this menu.
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "ReporteIngresoSucursal"))
            {

                ReporteIngresoSucursal repIngSuc = new ReporteIngresoSucursal();
                UtilFunciones.EjecutarForm(this.MdiParent, repIngSuc);
                this.Visible = false;
            }
            else
            {
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
            }
        }

        private void btnRepIngCentral_Click(object sender, EventArgs e)
        {
            // Bound to the button labelled "Reporte Ingresos Central", the middle one of the three
            // visible options.
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "ReporteIngresoCentral"))
            {

                ReporteIngresoCentral repCentral = new ReporteIngresoCentral();
                UtilFunciones.EjecutarForm(this.MdiParent, repCentral);
                this.Visible = false;
            }
            else
            {
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
            }
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            // Closing, unlike the option buttons, fires FormClosing and so returns to
            // SubMenuRennonoCAD.
            this.Close();
        }

        private void botnClose_MouseEnter(object sender, EventArgs e)
        {
            this.botnClose.ForeColor = Color.FromArgb(255, 255, 255);
            this.botnClose.BackColor = Color.FromArgb(180, 5, 5);
        }

        private void botnClose_MouseLeave(object sender, EventArgs e)
        {
            this.botnClose.ForeColor = Color.FromArgb(255, 255, 255);
            this.botnClose.BackColor = Color.Transparent;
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
        /// Layout: the visible options share one row at y 270 (x 63, 310 and 554, each 200x110).
        /// btnAnulacion is a smaller 150x90 button at the bottom right with no background image,
        /// and it starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SubMenuIngresos));
            this.btnRegistro = new Button();
            this.btnAnulacion = new Button();
            this.btnRepIngCentral = new Button();
            this.btnRepIngSuc = new Button();
            this.botnClose = new Button();
            this.SuspendLayout();
            // 
            // btnRegistro
            // 
            this.btnRegistro.BackgroundImage = ((Image)(resources.GetObject("btnRegistro.BackgroundImage")));
            this.btnRegistro.Text = "Ingreso de\r\nMercaderia";
            this.btnRegistro.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnRegistro.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnRegistro.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnRegistro.Location = new Point(63, 270);
            this.btnRegistro.Name = "btnRegistro";
            this.btnRegistro.Size = new Size(200, 110);
            this.btnRegistro.TabIndex = 36;
            this.btnRegistro.TextAlign = ContentAlignment.MiddleRight;
            this.btnRegistro.UseVisualStyleBackColor = true;
            this.btnRegistro.Click += new EventHandler(this.btnRegistro_Click);
            // 
            // btnAnulacion
            // 
            this.btnAnulacion.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnAnulacion.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnAnulacion.Location = new Point(651, 418);
            this.btnAnulacion.Name = "btnAnulacion";
            this.btnAnulacion.Size = new Size(150, 90);
            this.btnAnulacion.TabIndex = 37;
            this.btnAnulacion.Text = "Anulación\r\nde\r\nIngresos";
            this.btnAnulacion.TextAlign = ContentAlignment.MiddleRight;
            this.btnAnulacion.UseVisualStyleBackColor = true;
            this.btnAnulacion.Visible = false;
            this.btnAnulacion.Click += new EventHandler(this.btnAnulacion_Click);
            // 
            // btnRepIngCentral
            // 
            this.btnRepIngCentral.BackgroundImage = ((Image)(resources.GetObject("btnRepIngCentral.BackgroundImage")));
            this.btnRepIngCentral.Text = "Reporte Ingresos\r\nCentral";
            this.btnRepIngCentral.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnRepIngCentral.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnRepIngCentral.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnRepIngCentral.Location = new Point(310, 270);
            this.btnRepIngCentral.Name = "btnRepIngCentral";
            this.btnRepIngCentral.Size = new Size(200, 110);
            this.btnRepIngCentral.TabIndex = 38;
            this.btnRepIngCentral.TextAlign = ContentAlignment.MiddleRight;
            this.btnRepIngCentral.UseVisualStyleBackColor = true;
            this.btnRepIngCentral.Click += new EventHandler(this.btnRepIngCentral_Click);
            // 
            // btnRepIngSuc
            // 
            this.btnRepIngSuc.BackgroundImage = ((Image)(resources.GetObject("btnRepIngSuc.BackgroundImage")));
            this.btnRepIngSuc.Text = "Reporte Ingresos\r\nSucursal";
            this.btnRepIngSuc.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnRepIngSuc.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnRepIngSuc.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnRepIngSuc.Location = new Point(554, 270);
            this.btnRepIngSuc.Name = "btnRepIngSuc";
            this.btnRepIngSuc.Size = new Size(200, 110);
            this.btnRepIngSuc.TabIndex = 39;
            this.btnRepIngSuc.TextAlign = ContentAlignment.MiddleRight;
            this.btnRepIngSuc.UseVisualStyleBackColor = true;
            this.btnRepIngSuc.Click += new EventHandler(this.btnRepIngSuc_Click);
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
            this.botnClose.Location = new Point(0, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(810, 30);
            this.botnClose.TabIndex = 40;
            this.botnClose.Text = "X";
            this.botnClose.TextAlign = ContentAlignment.MiddleRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            this.botnClose.MouseEnter += new EventHandler(this.botnClose_MouseEnter);
            this.botnClose.MouseLeave += new EventHandler(this.botnClose_MouseLeave);
            // 
            // SubMenuIngresos
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(810, 546);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.btnRepIngCentral);
            this.Controls.Add(this.btnRepIngSuc);
            this.Controls.Add(this.btnRegistro);
            this.Controls.Add(this.btnAnulacion);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubMenuIngresos";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.SubMenuIngresos_FormClosing);
            this.Load += new EventHandler(this.SubMenuIngresos_Load);
            this.ResumeLayout(false);
        }
    }
}
