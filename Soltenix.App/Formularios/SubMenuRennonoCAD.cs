/*
 * Hub for the almacenes area. Each of its four buttons creates a fresh submenu, passes it to
 * UtilFunciones.EjecutarForm with this form's MDI parent and then hides this form; no access check
 * happens at this level. Load disables the main menu bar. Closing shows the main menu, calls
 * Principal.BloqueaDesbloqueaMenu(true) and re-enables the bar.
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
    /// Menu de almacenes: ingresos de mercaderia, pedidos a central, salidas de almacen e
    /// inventarios. Cada opcion se abre como hija MDI y este menu se oculta.
    /// </summary>
    public class SubMenuRennonoCAD : Form
    {
        #region Attributes

        /// <summary>
        /// La ultima instancia creada; sus formas hijas la vuelven a mostrar al cerrarse.
        /// </summary>
        public static SubMenuRennonoCAD SMRennonoCAD;

        #endregion

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Button btnSalidas;
        private Button btnInventarios;
        private Button btnIngresos;
        private Button btnPedidos;

        public SubMenuRennonoCAD()
        {
            InitializeComponent();
            // SubMenuPlantilla and SubMenuSalidasAlmacen reach this instance through the static
            // when they close; a later instance overwrites it.
            SMRennonoCAD = this;
        }

        private void SubMenuRennonoCAD_Load(object sender, EventArgs e)
        {
            // La barra de menus queda deshabilitada mientras un menu de botones esta abierto.
            Principal.menuPrin.Enabled = false;
        }

        private void btnSalidas_Click(object sender, EventArgs e)
        {
            SubMenuSalidasAlmacen subMenuSalidasAlmacen = new SubMenuSalidasAlmacen();
            UtilFunciones.EjecutarForm(MdiParent, subMenuSalidasAlmacen);
            Visible = false;
        }

        private void btnInventarios_Click(object sender, EventArgs e)
        {
            // A new submenu is built on every click; a previous one is not reused.
            SubMenuPlantilla subMenuPlantilla = new SubMenuPlantilla();
            UtilFunciones.EjecutarForm(MdiParent, subMenuPlantilla);
            // Hidden rather than closed, so the FormClosing handler does not run and the main menu
            // stays hidden while a submenu is open.
            Visible = false;
        }

        private void btnIngresos_Click(object sender, EventArgs e)
        {
            SubMenuIngresos subMenuIngresos = new SubMenuIngresos();
            UtilFunciones.EjecutarForm(MdiParent, subMenuIngresos);
            Visible = false;
        }

        private void btnPedidos_Click(object sender, EventArgs e)
        {
            SubMenuPedidosAlmacen subMenuPedidosAlmacen = new SubMenuPedidosAlmacen();
            UtilFunciones.EjecutarForm(MdiParent, subMenuPedidosAlmacen);
            Visible = false;
        }

        /// <summary>
        /// Vuelve al menu principal y desbloquea la barra de menus, como SubMenuRennonoTI.
        /// </summary>
        private void SubMenuRennonoCAD_FormClosing(object sender, FormClosingEventArgs e)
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
        /// The title label (700 wide) and the close button (x=700, 108 wide) together span the
        /// 808-pixel client width. The option buttons form a grid at x 52, 304 and 556 (200 wide,
        /// with 52-pixel gaps) and y 110 and 260. ControlBox is false, so the X button is the close
        /// control the user sees. AutoScaleMode.None keeps these pixel positions fixed.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.btnSalidas = new Button();
            this.btnInventarios = new Button();
            this.btnIngresos = new Button();
            this.btnPedidos = new Button();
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
            this.lblTitulo.Text = "ALMACENES";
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
            // btnInventarios
            // 
            this.btnInventarios.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnInventarios.Location = new Point(304, 110);
            this.btnInventarios.Name = "btnInventarios";
            this.btnInventarios.Size = new Size(200, 110);
            this.btnInventarios.TabIndex = 1;
            this.btnInventarios.Text = "INVENTARIOS";
            this.btnInventarios.UseVisualStyleBackColor = true;
            this.btnInventarios.Click += new EventHandler(this.btnInventarios_Click);
            // 
            // btnIngresos
            // 
            this.btnIngresos.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnIngresos.Location = new Point(556, 110);
            this.btnIngresos.Name = "btnIngresos";
            this.btnIngresos.Size = new Size(200, 110);
            this.btnIngresos.TabIndex = 2;
            this.btnIngresos.Text = "INGRESOS\r\nDE MERCADERIA";
            this.btnIngresos.UseVisualStyleBackColor = true;
            this.btnIngresos.Click += new EventHandler(this.btnIngresos_Click);
            // 
            // btnPedidos
            // 
            this.btnPedidos.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnPedidos.Location = new Point(52, 260);
            this.btnPedidos.Name = "btnPedidos";
            this.btnPedidos.Size = new Size(200, 110);
            this.btnPedidos.TabIndex = 3;
            this.btnPedidos.Text = "PEDIDOS\r\nA CENTRAL";
            this.btnPedidos.UseVisualStyleBackColor = true;
            this.btnPedidos.Click += new EventHandler(this.btnPedidos_Click);
            // 
            // SubMenuRennonoCAD
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(808, 544);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.btnInventarios);
            this.Controls.Add(this.btnIngresos);
            this.Controls.Add(this.btnPedidos);
            this.Controls.Add(this.btnSalidas);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubMenuRennonoCAD";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.SubMenuRennonoCAD_FormClosing);
            this.Load += new EventHandler(this.SubMenuRennonoCAD_Load);
            this.ResumeLayout(false);
        }
    }
}
