/*
 * Shows the main button menu of the MDI application. Each of the five area buttons creates a new
 * submenu form, hands it with this form's MdiParent to UtilFunciones.EjecutarForm, and then hides
 * this form. The form stays hidden until another form sets MPrincipal.Visible again. The
 * constructor keeps the instance in the static MPrincipal, and the close button ends the whole
 * program by closing the MDI parent.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.PointOfService;
using Soltenix.Comun.Utils;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Menu de botones principal. Abre cada menu de area como hija MDI y se oculta; el menu de
    /// area, al cerrarse, lo vuelve a mostrar por MPrincipal.
    /// </summary>
    public class MenuPrincipal : Form
    {
        #region Attributes

        /// <summary>
        /// La ultima instancia creada; los menus y las formas la vuelven a mostrar al cerrarse.
        /// </summary>
        public static MenuPrincipal MPrincipal;

        /// <summary>
        /// El visor de cliente (pole display) del punto de venta; la venta escribe en el.
        /// </summary>
        public static LineDisplay display = new LineDisplay();

        #endregion

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Button btnSistemas;
        private Button btnVentas;
        private Button btnAlmacenes;
        private Button btnVales;
        private Button btnValesNacional;

        public MenuPrincipal()
        {
            InitializeComponent();
            // Every new instance replaces the static reference, so forms that reshow the menu
            // reach the last one created.
            MPrincipal = this;
        }

        private void MenuPrincipal_Load(object sender, EventArgs e)
        {
            // The title is rebuilt at Load with Principal.WC_TITULO1, replacing the designer text.
            lblTitulo.Text = "MENU PRINCIPAL - " + Principal.WC_TITULO1;
        }

        private void btnSistemas_Click(object sender, EventArgs e)
        {
            SubMenuRennonoTI subMenuRennonoTI = new SubMenuRennonoTI();
            UtilFunciones.EjecutarForm(MdiParent, subMenuRennonoTI);
            // Hiding rather than closing keeps this instance alive behind MPrincipal; forms such
            // as IngresoMercaderia make it visible again when they close.
            Visible = false;
        }

        private void btnVentas_Click(object sender, EventArgs e)
        {
            SubMenuVentas subMenuVentas = new SubMenuVentas();
            UtilFunciones.EjecutarForm(MdiParent, subMenuVentas);
            Visible = false;
        }

        private void btnAlmacenes_Click(object sender, EventArgs e)
        {
            SubMenuRennonoCAD subMenuRennonoCAD = new SubMenuRennonoCAD();
            UtilFunciones.EjecutarForm(MdiParent, subMenuRennonoCAD);
            Visible = false;
        }

        private void btnVales_Click(object sender, EventArgs e)
        {
            SubMenuVales subMenuVales = new SubMenuVales();
            UtilFunciones.EjecutarForm(MdiParent, subMenuVales);
            Visible = false;
        }

        private void btnValesNacional_Click(object sender, EventArgs e)
        {
            SubMenuValesNacional subMenuValesNacional = new SubMenuValesNacional();
            UtilFunciones.EjecutarForm(MdiParent, subMenuValesNacional);
            Visible = false;
        }

        /// <summary>
        /// El menu principal no se cierra solo: su X cierra el programa, previa confirmacion.
        /// </summary>
        private void botnClose_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Desea salir del sistema?", "Mensaje al Usuario", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Closing the MDI parent also closes its child forms, this menu included;
                // answering No leaves everything as it was.
                MdiParent.Close();
            }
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
            this.btnSistemas = new Button();
            this.btnVentas = new Button();
            this.btnAlmacenes = new Button();
            this.btnVales = new Button();
            this.btnValesNacional = new Button();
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
            this.lblTitulo.TabIndex = 10;
            this.lblTitulo.Text = "MENU PRINCIPAL";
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
            this.botnClose.TabIndex = 11;
            this.botnClose.Text = "X";
            this.botnClose.TextAlign = ContentAlignment.MiddleRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            this.botnClose.MouseEnter += new EventHandler(this.botnClose_MouseEnter);
            this.botnClose.MouseLeave += new EventHandler(this.botnClose_MouseLeave);
            // 
            // btnSistemas
            // 
            this.btnSistemas.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSistemas.Location = new Point(52, 150);
            this.btnSistemas.Name = "btnSistemas";
            this.btnSistemas.Size = new Size(200, 110);
            this.btnSistemas.TabIndex = 4;
            this.btnSistemas.Text = "SISTEMAS";
            this.btnSistemas.UseVisualStyleBackColor = true;
            this.btnSistemas.Click += new EventHandler(this.btnSistemas_Click);
            // 
            // btnVentas
            // 
            this.btnVentas.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnVentas.Location = new Point(304, 150);
            this.btnVentas.Name = "btnVentas";
            this.btnVentas.Size = new Size(200, 110);
            this.btnVentas.TabIndex = 0;
            this.btnVentas.Text = "VENTAS";
            this.btnVentas.UseVisualStyleBackColor = true;
            this.btnVentas.Click += new EventHandler(this.btnVentas_Click);
            // 
            // btnAlmacenes
            // 
            this.btnAlmacenes.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnAlmacenes.Location = new Point(556, 150);
            this.btnAlmacenes.Name = "btnAlmacenes";
            this.btnAlmacenes.Size = new Size(200, 110);
            this.btnAlmacenes.TabIndex = 1;
            this.btnAlmacenes.Text = "ALMACENES";
            this.btnAlmacenes.UseVisualStyleBackColor = true;
            this.btnAlmacenes.Click += new EventHandler(this.btnAlmacenes_Click);
            // 
            // btnVales
            // 
            this.btnVales.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnVales.Location = new Point(178, 310);
            this.btnVales.Name = "btnVales";
            this.btnVales.Size = new Size(200, 110);
            this.btnVales.TabIndex = 2;
            this.btnVales.Text = "VALES";
            this.btnVales.UseVisualStyleBackColor = true;
            this.btnVales.Click += new EventHandler(this.btnVales_Click);
            // 
            // btnValesNacional
            // 
            this.btnValesNacional.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnValesNacional.Location = new Point(430, 310);
            this.btnValesNacional.Name = "btnValesNacional";
            this.btnValesNacional.Size = new Size(200, 110);
            this.btnValesNacional.TabIndex = 3;
            this.btnValesNacional.Text = "VALES\r\nNACIONAL";
            this.btnValesNacional.UseVisualStyleBackColor = true;
            this.btnValesNacional.Click += new EventHandler(this.btnValesNacional_Click);
            // 
            // MenuPrincipal
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(808, 544);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.btnValesNacional);
            this.Controls.Add(this.btnVales);
            this.Controls.Add(this.btnAlmacenes);
            this.Controls.Add(this.btnVentas);
            this.Controls.Add(this.btnSistemas);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MenuPrincipal";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.MenuPrincipal_Load);
            this.ResumeLayout(false);
        }
    }
}
