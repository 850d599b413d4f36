/*
 * Reached from SubMenuPedidosAlmacen, which hides itself when it opens this form. The confirmation
 * option asks LoginManager about the logged-in user from Principal under a fixed access name. If
 * allowed, it opens its form in the same MDI parent and hides this menu. SMAutomaticos keeps the
 * newest instance reachable for that child. Closing makes the store-orders menu visible again
 * through its static field, returning the user one level up.
 */
using Soltenix.Gestor.Managers;
using Soltenix.Comun.Utils;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Soltenix.Poco.Entity_Manager;

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Automatic-orders submenu. Only the confirmation option is visible; closing returns to
    /// SubMenuPedidosAlmacen.
    /// </summary>
    public class SubmenuPedidosAutomaticos : Form
    {
        /// <summary>
        /// Created per instance in the constructor and read only by the confirmation handler.
        /// </summary>
        private LoginManager _LoginManager;
        private IContainer components;
        private Button btnSolicitud;
        private Button btnConfirmacion;
        private Button btnReconstruir;
        private Button botnClose;
        /// <summary>
        /// Null until the first instance is constructed, then always the latest one.
        /// </summary>
        public static SubmenuPedidosAutomaticos SMAutomaticos;
        #region Nueva Version
        public SubmenuPedidosAutomaticos()
        {
            // The controls exist before SMAutomaticos is replaced, so no caller sees a half-built
            // form.
            InitializeComponent();
            SMAutomaticos = this;

            _LoginManager = new LoginManager();

        }
        #endregion

        #region Eventos SubMenu

        /// <summary>
        /// Wired to Load but empty, so this menu leaves Principal.menuPrin untouched.
        /// </summary>
        private void SubmenuPedidosAutomaticos_Load(object sender, EventArgs e)
        {
        }
        #endregion
        #region Metodos de Navegacion
        private void btnSolicitud_Click(object sender, EventArgs e)
        {
        }
        private void btnConfirmacion_Click(object sender, EventArgs e)
        {

            // This access name must match the one LoginManager checks. A denied user gets a
            // message and stays on this menu.
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "PedidosCentralCentralGabo"))
            {
                var PedidosCentralCentralGabo = new PedidosCentralCentralGabo();
                // The child is passed this menu's MdiParent, so it opens in the same parent
                // window.
                UtilFunciones.EjecutarForm(MdiParent, PedidosCentralCentralGabo);
                // Hidden rather than closed, so SMAutomaticos still refers to a live form that can
                // be shown again.
                Visible = false;
            }
            else
            {
                var msj = "Usted No tienen Acceso a esta opcion, por favor revise";
                // The DialogResult is discarded, so the message has no effect on the flow.
                DialogResult result = MessageBox.Show(msj, "Mensaje al Usuario");
            }
        }
        private void btnReconstruir_Click(object sender, EventArgs e)
        {
        }
        #endregion
        #region Eventos SubMenu

        private void SubmenuPedidosAutomaticos_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Relies on the parent having been hidden, not closed, when this submenu opened.
            // Showing a disposed form would throw.
            SubMenuPedidosAlmacen.SMPedidosAlmacen.Visible = true;
        }
        #endregion
        #region Botones

        private void botnClose_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which restores SubMenuPedidosAlmacen before this form is
            // disposed.
            Close();
        }

        /// <summary>
        /// Same hover colouring as the other submenus' close bars.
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
        /// components stays null here because InitializeComponent adds nothing to it, and the check
        /// skips the call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// btnSolicitud and btnReconstruir get no background image, are 150 by 90 instead of 200 by
        /// 110, and start with Visible false, so btnConfirmacion is the only option drawn on the
        /// form.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SubmenuPedidosAutomaticos));
            btnSolicitud = new System.Windows.Forms.Button();
            btnConfirmacion = new System.Windows.Forms.Button();
            btnReconstruir = new System.Windows.Forms.Button();
            botnClose = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // btnSolicitud
            // 
            btnSolicitud.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnSolicitud.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnSolicitud.Location = new System.Drawing.Point(340, 393);
            btnSolicitud.Name = "btnSolicitud";
            btnSolicitud.Size = new System.Drawing.Size(150, 90);
            btnSolicitud.TabIndex = 32;
            btnSolicitud.Text = "Solicitud\r\nPedido\r\nAutomático";
            btnSolicitud.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnSolicitud.UseVisualStyleBackColor = true;
            btnSolicitud.Visible = false;
            btnSolicitud.Click += btnSolicitud_Click;
            // 
            // btnConfirmacion
            // 
            btnConfirmacion.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnConfirmacion.BackgroundImage")));
            btnConfirmacion.Text = "Confirmacion\r\nde Pedidos";
            btnConfirmacion.BackgroundImageLayout = ImageLayout.Stretch;
            btnConfirmacion.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnConfirmacion.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnConfirmacion.Location = new System.Drawing.Point(305, 231);
            btnConfirmacion.Name = "btnConfirmacion";
            btnConfirmacion.Size = new System.Drawing.Size(200, 110);
            btnConfirmacion.TabIndex = 33;
            btnConfirmacion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnConfirmacion.UseVisualStyleBackColor = true;
            btnConfirmacion.Click += btnConfirmacion_Click;
            // 
            // btnReconstruir
            // 
            btnReconstruir.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnReconstruir.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnReconstruir.Location = new System.Drawing.Point(538, 393);
            btnReconstruir.Name = "btnReconstruir";
            btnReconstruir.Size = new System.Drawing.Size(150, 90);
            btnReconstruir.TabIndex = 34;
            btnReconstruir.Text = "Recons-\r\ntrucción\r\nde\r\nPedidos";
            btnReconstruir.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnReconstruir.UseVisualStyleBackColor = true;
            btnReconstruir.Visible = false;
            btnReconstruir.Click += btnReconstruir_Click;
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
            botnClose.TabIndex = 36;
            botnClose.Text = "X";
            botnClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            botnClose.UseVisualStyleBackColor = false;
            botnClose.Click += botnClose_Click;
            botnClose.MouseEnter += botnClose_MouseEnter;
            botnClose.MouseLeave += botnClose_MouseLeave;
            // 
            // SubmenuPedidosAutomaticos
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            ClientSize = new System.Drawing.Size(810, 546);
            ControlBox = false;
            Controls.Add(botnClose);
            Controls.Add(btnReconstruir);
            Controls.Add(btnSolicitud);
            Controls.Add(btnConfirmacion);
            DoubleBuffered = true;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SubmenuPedidosAutomaticos";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            FormClosing += SubmenuPedidosAutomaticos_FormClosing;
            Load += SubmenuPedidosAutomaticos_Load;
            ResumeLayout(false);
        }
        #endregion
    }
}
