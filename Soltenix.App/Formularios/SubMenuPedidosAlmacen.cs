/*
 * Offers the manual and automatic order options inside the caller's MDI parent and keeps the chain
 * of menus in step by showing and hiding forms. Load disables Principal.menuPrin. Each successful
 * navigation hides this form instead of closing it, so the child can show it again later through
 * the static SMPedidosAlmacen field. Only the manual option is gated by a LoginManager access
 * check; the automatic option opens without one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Soltenix.Gestor.Managers;
using Soltenix.Comun.Utils;
using Soltenix.Poco.Entity_Manager;

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Store-orders submenu offering manual orders and the automatic-orders submenu. Closing it
    /// shows SubMenuRennonoCAD again.
    /// </summary>
    public class SubMenuPedidosAlmacen : Form
    {
        /// <summary>
        /// Child forms reach this menu through this field to show it again when they close. The
        /// constructor overwrites it, so it always points to the most recently built instance.
        /// </summary>
        public static SubMenuPedidosAlmacen SMPedidosAlmacen = new SubMenuPedidosAlmacen();
        /// <summary>
        /// Created once per instance in the constructor and used only for the manual-orders access
        /// check.
        /// </summary>
        private LoginManager _LoginManager;
        private IContainer components;
        private Button btnManuales;
        private Button btnAutomaticos;
        private Button botnClose;

        #region Nueva Version
        /// <summary>
        /// Type initialization also runs this constructor through the static field's initializer,
        /// so SMPedidosAlmacen is never null once the class is touched.
        /// </summary>
        public SubMenuPedidosAlmacen()
        {
            InitializeComponent();
            SMPedidosAlmacen = this;

            _LoginManager = new LoginManager();

        }
        #endregion

        #region Eventos SubMenu

        private void SubMenuPedidosAlmacen_Load(object sender, EventArgs e)
        {
            // Disables the main menu while this submenu is in use.
            Principal.menuPrin.Enabled = false;
        }
        private void SubMenuPedidosAlmacen_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Assumes SubMenuRennonoCAD.SMRennonoCAD was set and only hidden when this menu opened.
            SubMenuRennonoCAD.SMRennonoCAD.Visible = true;
        }
        #endregion
        #region Metodos de Navegacion
        private void btnManuales_Click(object sender, EventArgs e)
        {
            // The user id comes from Principal and the access name is fixed. When the check
            // returns false, the user sees a message and this menu stays visible.
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "PedidosCentral"))
            {
                var PedidosCentral = new PedidosCentral();
                // The new form is handed this menu's MdiParent, so it opens under the same parent
                // window.
                UtilFunciones.EjecutarForm(MdiParent, PedidosCentral);
                // Hidden, not closed, so this instance stays alive for SMPedidosAlmacen to show
                // again.
                Visible = false;
            }
            else
            {
                var msj = "Usted No tienen Acceso a esta opcion, por favor revise";
                // The DialogResult is not read, so the box only informs the user.
                DialogResult result = MessageBox.Show(msj, "Mensaje al Usuario");
            }
        }
        private void btnAutomaticos_Click(object sender, EventArgs e)
        {
            // No permission check here; the option inside the automatic submenu makes its own
            // check.
            var PedidosCentralCentral = new SubmenuPedidosAutomaticos();
            UtilFunciones.EjecutarForm(MdiParent, PedidosCentralCentral);
            // SubmenuPedidosAutomaticos makes this instance visible again through SMPedidosAlmacen
            // when it closes.
            Visible = false;
        }
        #endregion
        #region Botones

        private void botnClose_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which shows the parent menu before this form goes away.
            Close();
        }

        /// <summary>
        /// Red background while hovered. Leaving restores the transparent value set in the
        /// designer.
        /// </summary>
        private void botnClose_MouseEnter(object sender, EventArgs e)
        {
            ((Button)sender).ForeColor = Color.FromArgb(255, 255, 255);
            ((Button)sender).BackColor = Color.FromArgb(180, 5, 5);
        }
        private void botnClose_MouseLeave(object sender, EventArgs e)
        {
            ((Button)sender).ForeColor = Color.FromArgb(255, 255, 255);
            ((Button)sender).BackColor = Color.Transparent;
        }

        #endregion
        #region Disenio
        /// <summary>
        /// components is not assigned in InitializeComponent, so the null check is what keeps this
        /// call from throwing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// The close button spans the full 810-pixel client width at the top and serves as a title
        /// bar, since ControlBox is off.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SubMenuPedidosAlmacen));
            btnManuales = new System.Windows.Forms.Button();
            btnAutomaticos = new System.Windows.Forms.Button();
            botnClose = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // btnManuales
            // 
            btnManuales.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnManuales.BackgroundImage")));
            btnManuales.Text = "Pedidos\r\nManuales";
            btnManuales.BackgroundImageLayout = ImageLayout.Stretch;
            btnManuales.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnManuales.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnManuales.Location = new System.Drawing.Point(502, 290);
            btnManuales.Name = "btnManuales";
            btnManuales.Size = new Size(200, 110);
            btnManuales.TabIndex = 1;
            btnManuales.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnManuales.UseVisualStyleBackColor = true;
            btnManuales.Click += btnManuales_Click;
            // 
            // btnAutomaticos
            // 
            btnAutomaticos.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAutomaticos.BackgroundImage")));
            btnAutomaticos.Text = "Pedidos\r\nAutomaticos";
            btnAutomaticos.BackgroundImageLayout = ImageLayout.Stretch;
            btnAutomaticos.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnAutomaticos.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnAutomaticos.Location = new System.Drawing.Point(116, 290);
            btnAutomaticos.Name = "btnAutomaticos";
            btnAutomaticos.Size = new Size(200, 110);
            btnAutomaticos.TabIndex = 0;
            btnAutomaticos.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnAutomaticos.UseVisualStyleBackColor = true;
            btnAutomaticos.Click += btnAutomaticos_Click;
            // 
            // botnClose
            // 
            botnClose.BackColor = System.Drawing.Color.Transparent;
            botnClose.BackgroundImageLayout = ImageLayout.None;
            botnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            botnClose.FlatAppearance.BorderSize = 0;
            botnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            botnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            botnClose.ForeColor = System.Drawing.Color.White;
            botnClose.Location = new System.Drawing.Point(0, 0);
            botnClose.Name = "botnClose";
            botnClose.Size = new System.Drawing.Size(810, 35);
            botnClose.TabIndex = 35;
            botnClose.Text = "X";
            botnClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            botnClose.UseVisualStyleBackColor = false;
            botnClose.Click += botnClose_Click;
            botnClose.MouseEnter += botnClose_MouseEnter;
            botnClose.MouseLeave += botnClose_MouseLeave;
            // 
            // SubMenuPedidosAlmacen
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            ClientSize = new System.Drawing.Size(810, 546);
            ControlBox = false;
            Controls.Add(botnClose);
            Controls.Add(btnManuales);
            Controls.Add(btnAutomaticos);
            DoubleBuffered = true;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SubMenuPedidosAlmacen";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            FormClosing += SubMenuPedidosAlmacen_FormClosing;
            Load += SubMenuPedidosAlmacen_Load;
            ResumeLayout(false);
        }
        #endregion
    }
}
