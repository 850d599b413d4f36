/*
 * Printer submenu form: each visible option button builds a new form, opens it through
 * UtilFunciones.EjecutarForm under this form's MdiParent, then hides this menu. The options open
 * an Impresoras form, a ConfigurarProductosParaImpresora form, or an ArbolBase tree keyed
 * "AliasImpresora" or "Hamburguesa". Loading disables Principal.menuPrin, and closing through the
 * top close bar makes SubMenuRennonoTI.SMRennonoTI visible again. The static SMImpresoras lets
 * other code reach this instance while it is hidden.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Soltenix.Gestor.Managers;
using Soltenix.Comun.Utils;
using Soltenix.App.Formularios.Configuracion;
using Soltenix.App.Formularios.Arboles;

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Printer submenu. Its options open without a per-user access check, unlike the other
    /// submenus. The parent menu is hidden while it is open and is shown again on close.
    /// </summary>
    public class SubMenuImpresoras : Form
    {
        private LoginManager _LoginManager;
        /// <summary>
        /// Holds the most recently constructed instance; each new one overwrites it. Other forms
        /// reach this menu through it, the way FormClosing reaches its parent through
        /// SubMenuRennonoTI.SMRennonoTI.
        /// </summary>
        public static SubMenuImpresoras SMImpresoras;

        private IContainer components;
        /// <summary>
        /// InitializeComponent wires this button to btnCierres_Click, which opens the Impresoras
        /// form.
        /// </summary>
        private Button btnptoventa;
        /// <summary>
        /// Wired to button1_Click, which opens the alias tree.
        /// </summary>
        private Button btnAlias;
        /// <summary>
        /// Wired to button2_Click, which opens the products-per-printer form.
        /// </summary>
        private Button btnprodimp;
        private Button btnAliasPantallas;
        private Button btnConfPantallaVenta;
        /// <summary>
        /// Flat strip 810 pixels wide and 30 high across the top of the form. It acts as the close
        /// control because ControlBox is false.
        /// </summary>
        private Button botnClose;
        private Button btnHamburguesa;

        public SubMenuImpresoras()
        {
            InitializeComponent();
            // The instance is registered only after InitializeComponent has run, so the static
            // field never points at a form whose buttons do not exist yet.
            SMImpresoras = this;
            _LoginManager = new LoginManager();
        }


        private void SubMenuCierres_Load(object sender, EventArgs e)
        {
            // Keeps the main menu disabled while this submenu is open, so it cannot start a second
            // path.
            Principal.menuPrin.Enabled = false;
        }
     
        private void SubMenuImpresoras_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Throws if SubMenuRennonoTI.SMRennonoTI was never set, so this menu must be opened from
            // that parent.
            SubMenuRennonoTI.SMRennonoTI.Visible = true;
        }

        private void btnCierres_Click(object sender, EventArgs e)
        {
                // A new form is created on every click, so repeated visits open separate instances
                // rather than reusing one.
                Impresoras cierres = new Impresoras();
                UtilFunciones.EjecutarForm(this.MdiParent, cierres);
                // Hiding rather than closing keeps this instance alive and skips FormClosing, so
                // the parent menu stays hidden while the opened form is in use.
                this.Visible = false;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The string argument picks which tree ArbolBase manages; the hamburger button reuses
            // the same form with a different key.
            ArbolBase ArbolBase = new ArbolBase("AliasImpresora");
            UtilFunciones.EjecutarForm(this.MdiParent, ArbolBase);
            this.Visible = false;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            ConfigurarProductosParaImpresora form = new ConfigurarProductosParaImpresora();
            UtilFunciones.EjecutarForm(this.MdiParent, form);
            this.Visible = false;
        }

        private void btnAliasPantallas_Click(object sender, EventArgs e)
        {
            
        }

        private void btnConfPantallaVenta_Click(object sender, EventArgs e)
        {
            
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which shows the parent menu again; the option buttons only
            // hide this form, so they never do that.
            this.Close();
        }

        private void botnClose_MouseEnter(object sender, EventArgs e)
        {
            this.botnClose.ForeColor = Color.FromArgb(255, 255, 255);
            // Red hover background; MouseLeave restores transparency so the bar blends with the
            // form image.
            this.botnClose.BackColor = Color.FromArgb(180, 5, 5);
        }

        private void botnClose_MouseLeave(object sender, EventArgs e)
        {
            this.botnClose.ForeColor = Color.FromArgb(255, 255, 255);
            this.botnClose.BackColor = Color.Transparent;
        }

        private void btnHamburguesa_Click(object sender, EventArgs e)
        {
            ArbolBase Hamburguesas = new ArbolBase("Hamburguesa");
            UtilFunciones.EjecutarForm(this.MdiParent, Hamburguesas);
            this.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only base.Dispose
            // does any work here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout: the top row at y 194 holds alias (x 57), point of sale (x 309) and products (x
        /// 558). The lower row at y 352 holds the hamburger button at x 309; the buttons at x 57
        /// and 558 in that row start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SubMenuImpresoras));
            this.btnptoventa = new Button();
            this.btnAlias = new Button();
            this.btnprodimp = new Button();
            this.btnAliasPantallas = new Button();
            this.btnConfPantallaVenta = new Button();
            this.botnClose = new Button();
            this.btnHamburguesa = new Button();
            this.SuspendLayout();
            // 
            // btnptoventa
            // 
            this.btnptoventa.BackgroundImage = ((Image)(resources.GetObject("btnptoventa.BackgroundImage")));
            this.btnptoventa.Text = "Impresoras por\r\nPunto de Venta";
            this.btnptoventa.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnptoventa.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnptoventa.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnptoventa.Location = new Point(309, 194);
            this.btnptoventa.Name = "btnptoventa";
            this.btnptoventa.Size = new Size(200, 110);
            this.btnptoventa.TabIndex = 0;
            this.btnptoventa.TextAlign = ContentAlignment.MiddleRight;
            this.btnptoventa.UseVisualStyleBackColor = true;
            this.btnptoventa.Click += new EventHandler(this.btnCierres_Click);
            // 
            // btnAlias
            // 
            this.btnAlias.BackgroundImage = ((Image)(resources.GetObject("btnAlias.BackgroundImage")));
            this.btnAlias.Text = "Alias de\r\nImpresoras";
            this.btnAlias.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnAlias.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnAlias.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnAlias.Location = new Point(57, 194);
            this.btnAlias.Name = "btnAlias";
            this.btnAlias.Size = new Size(200, 110);
            this.btnAlias.TabIndex = 21;
            this.btnAlias.TextAlign = ContentAlignment.MiddleRight;
            this.btnAlias.UseVisualStyleBackColor = true;
            this.btnAlias.Click += new EventHandler(this.button1_Click);
            // 
            // btnprodimp
            // 
            this.btnprodimp.BackgroundImage = ((Image)(resources.GetObject("btnprodimp.BackgroundImage")));
            this.btnprodimp.Text = "Productos por\r\nImpresora";
            this.btnprodimp.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnprodimp.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnprodimp.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnprodimp.Location = new Point(558, 194);
            this.btnprodimp.Name = "btnprodimp";
            this.btnprodimp.Size = new Size(200, 110);
            this.btnprodimp.TabIndex = 22;
            this.btnprodimp.TextAlign = ContentAlignment.MiddleRight;
            this.btnprodimp.UseVisualStyleBackColor = true;
            this.btnprodimp.Click += new EventHandler(this.button2_Click);
            // 
            // btnAliasPantallas
            // 
            this.btnAliasPantallas.BackgroundImage = ((Image)(resources.GetObject("btnAliasPantallas.BackgroundImage")));
            this.btnAliasPantallas.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnAliasPantallas.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnAliasPantallas.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnAliasPantallas.Location = new Point(558, 352);
            this.btnAliasPantallas.Name = "btnAliasPantallas";
            this.btnAliasPantallas.Size = new Size(200, 110);
            this.btnAliasPantallas.TabIndex = 23;
            this.btnAliasPantallas.TextAlign = ContentAlignment.MiddleRight;
            this.btnAliasPantallas.UseVisualStyleBackColor = true;
            this.btnAliasPantallas.Visible = false;
            this.btnAliasPantallas.Click += new EventHandler(this.btnAliasPantallas_Click);
            // 
            // btnConfPantallaVenta
            // 
            this.btnConfPantallaVenta.BackgroundImage = ((Image)(resources.GetObject("btnConfPantallaVenta.BackgroundImage")));
            this.btnConfPantallaVenta.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnConfPantallaVenta.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnConfPantallaVenta.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnConfPantallaVenta.Location = new Point(57, 352);
            this.btnConfPantallaVenta.Name = "btnConfPantallaVenta";
            this.btnConfPantallaVenta.Size = new Size(200, 110);
            this.btnConfPantallaVenta.TabIndex = 24;
            this.btnConfPantallaVenta.TextAlign = ContentAlignment.MiddleRight;
            this.btnConfPantallaVenta.UseVisualStyleBackColor = true;
            this.btnConfPantallaVenta.Visible = false;
            this.btnConfPantallaVenta.Click += new EventHandler(this.btnConfPantallaVenta_Click);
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
            this.botnClose.TabIndex = 38;
            this.botnClose.Text = "X";
            this.botnClose.TextAlign = ContentAlignment.MiddleRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            this.botnClose.MouseEnter += new EventHandler(this.botnClose_MouseEnter);
            this.botnClose.MouseLeave += new EventHandler(this.botnClose_MouseLeave);
            // 
            // btnHamburguesa
            // 
            this.btnHamburguesa.BackgroundImage = ((Image)(resources.GetObject("btnHamburguesa.BackgroundImage")));
            this.btnHamburguesa.Text = "Hamburguesas";
            this.btnHamburguesa.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnHamburguesa.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnHamburguesa.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnHamburguesa.Location = new Point(309, 352);
            this.btnHamburguesa.Name = "btnHamburguesa";
            this.btnHamburguesa.Size = new Size(200, 110);
            this.btnHamburguesa.TabIndex = 39;
            this.btnHamburguesa.TextAlign = ContentAlignment.MiddleRight;
            this.btnHamburguesa.UseVisualStyleBackColor = true;
            this.btnHamburguesa.Click += new EventHandler(this.btnHamburguesa_Click);
            // 
            // SubMenuImpresoras
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(810, 546);
            this.ControlBox = false;
            this.Controls.Add(this.btnHamburguesa);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.btnConfPantallaVenta);
            this.Controls.Add(this.btnAliasPantallas);
            this.Controls.Add(this.btnprodimp);
            this.Controls.Add(this.btnAlias);
            this.Controls.Add(this.btnptoventa);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubMenuImpresoras";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.SubMenuImpresoras_FormClosing);
            this.Load += new EventHandler(this.SubMenuCierres_Load);
            this.ResumeLayout(false);
        }
    }
}
