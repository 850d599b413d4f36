/*
 * Shows three customer-related options in a fixed tool window: the customer record tree, the
 * customer type tree, and the payment-method setup for delivery companies. Each click opens a
 * fresh entity context on the connection string read at construction and asks the access manager
 * about the current user under that option's key. If allowed, it opens the target form in the MDI
 * parent and hides this menu. Closing through the full-width X bar raises FormClosing, which shows
 * the parent menu again, and the hover handlers tint that bar.
 */
#region

using System;
using System.Windows.Forms;
using Soltenix.App.Formularios.Arboles;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Customer sub-menu. Each option checks the current user's access under its own key, then
    /// opens the target form in the MDI parent and hides this menu.
    /// </summary>
    public class SubMenuClientes : Form
    {
        #region Attributes

        /// <summary>
        /// Set by every constructor call, so it holds the most recently created instance.
        /// </summary>
        public static SubMenuClientes SMClientes;

        #endregion

        /// <summary>
        /// Created once in the constructor and reused on every click. Each call gets that click's
        /// own context rather than one held by the manager.
        /// </summary>
        private readonly IGestorAcceso gestorAcceso;
        private string _CadenaConexion;

        private System.ComponentModel.IContainer components;
        private Button btnTipos;
        private Button btnFicha;
        private Button botnClose;
        private Button btnFormasPagoEmpresasDelivery;

        public SubMenuClientes()
        {
            InitializeComponent();
            SMClientes = this;
            gestorAcceso = new GestorAcceso();
            // Read once per instance. Each click opens its own context from it and disposes it
            // when the click ends.
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        private void SubMenuClientes_Load(object sender, EventArgs e)
        {
        }

        private void btnFicha_Click(object sender, EventArgs e)
        {
            using (var entities = new EVNETECEntities(_CadenaConexion))
            {
                // The key string must match the access entry for this option. On false the menu
                // stays visible and only a message is shown.
                if (gestorAcceso.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "ArbolClientes", entities))
                {
                    var objArbolClientes = new ArbolBase("Clientes");
                    UtilFunciones.EjecutarForm(MdiParent, objArbolClientes);
                    // Hidden rather than closed, so FormClosing does not run and the parent menu
                    // stays hidden.
                    Visible = false;
                }
                else
                {
                    MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
                }    
            }
        }

        private void SubMenuClientes_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Re-shows the parent menu through its static instance, which must already be set or
            // this throws.
            SubMemuAltasBajasCambios.SMSltasBajasCambios.Visible = true;
        }

        private void btnTipos_Click(object sender, EventArgs e)
        {
            using (var entities = new EVNETECEntities(_CadenaConexion))
            {
                // Same flow as the record option, but the access key "Arbol_Tipo_Cliente" differs
                // from the "TipoCliente" string given to ArbolBase.
                if (gestorAcceso.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "Arbol_Tipo_Cliente", entities))
                {
                    var objArbolTiposCliente = new ArbolBase("TipoCliente");
                    UtilFunciones.EjecutarForm(MdiParent, objArbolTiposCliente);
                    Visible = false;
                }
                else
                {
                    MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
                }    
            }
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so this is the only path here that shows the parent menu
            // again. Opening an option just hides this form.
            Close();
        }

        private void botnClose_MouseEnter(object sender, EventArgs e)
        {
            botnClose.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            // While the pointer is over the bar, it turns dark red and the text stays white so the
            // X remains readable.
            botnClose.BackColor = System.Drawing.Color.FromArgb(180, 5, 5);
        }

        private void botnClose_MouseLeave(object sender, EventArgs e)
        {
            botnClose.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            // Transparent is the designer's starting back color, so leaving the bar returns it to
            // the form's background image.
            botnClose.BackColor = System.Drawing.Color.Transparent;
        }

        private void btnFormasPagoEmpresasDelivery_Click(object sender, EventArgs e)
        {
            using (var entities = new EVNETECEntities(_CadenaConexion))
            {
                // Here the access key is the same text as the target form's class name.
                if (gestorAcceso.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "ConfigFormasPagoOnline", entities))
                {
                    var frmDelivery = new ConfigFormasPagoOnline();
                    UtilFunciones.EjecutarForm(MdiParent, frmDelivery);
                    Visible = false;
                }
                else
                {
                    MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
                }               
            }
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so here it stays null. The buttons are
            // released by base.Dispose through the Controls collection.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places three 200x110 option buttons in a row at y=256 (x = 52, 314, 559) with tab order
        /// 0 to 2. An 810-wide X bar spans the top of the 810x546 client area. With ControlBox
        /// false, that bar is the form's only close control.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SubMenuClientes));
            btnTipos = new Button();
            btnFicha = new Button();
            botnClose = new Button();
            btnFormasPagoEmpresasDelivery = new Button();
            SuspendLayout();
            // 
            // btnTipos
            // 
            btnTipos.BackgroundImage = (System.Drawing.Image)resources.GetObject("btnTipos.BackgroundImage");
            btnTipos.Text = "Tipos de\r\nCliente";
            btnTipos.BackgroundImageLayout = ImageLayout.Stretch;
            btnTipos.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            btnTipos.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnTipos.Location = new System.Drawing.Point(314, 256);
            btnTipos.Name = "btnTipos";
            btnTipos.Size = new System.Drawing.Size(200, 110);
            btnTipos.TabIndex = 1;
            btnTipos.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnTipos.UseVisualStyleBackColor = true;
            btnTipos.Click += btnTipos_Click;
            // 
            // btnFicha
            // 
            btnFicha.BackgroundImage = (System.Drawing.Image)resources.GetObject("btnFicha.BackgroundImage");
            btnFicha.Text = "Ficha de\r\nClientes";
            btnFicha.BackgroundImageLayout = ImageLayout.Stretch;
            btnFicha.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            btnFicha.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnFicha.Location = new System.Drawing.Point(52, 256);
            btnFicha.Name = "btnFicha";
            btnFicha.Size = new System.Drawing.Size(200, 110);
            btnFicha.TabIndex = 0;
            btnFicha.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnFicha.UseVisualStyleBackColor = true;
            btnFicha.Click += btnFicha_Click;
            // 
            // botnClose
            // 
            botnClose.BackColor = System.Drawing.Color.Transparent;
            botnClose.BackgroundImageLayout = ImageLayout.None;
            botnClose.Cursor = Cursors.Hand;
            botnClose.FlatAppearance.BorderSize = 0;
            botnClose.FlatStyle = FlatStyle.Flat;
            botnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            botnClose.ForeColor = System.Drawing.Color.White;
            botnClose.Location = new System.Drawing.Point(0, 0);
            botnClose.Name = "botnClose";
            botnClose.Size = new System.Drawing.Size(810, 30);
            botnClose.TabIndex = 39;
            botnClose.Text = "X";
            botnClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            botnClose.UseVisualStyleBackColor = false;
            botnClose.Click += botnClose_Click;
            botnClose.MouseEnter += botnClose_MouseEnter;
            botnClose.MouseLeave += botnClose_MouseLeave;
            // 
            // btnFormasPagoEmpresasDelivery
            // 
            btnFormasPagoEmpresasDelivery.BackgroundImage = (System.Drawing.Image)resources.GetObject("btnFormasPagoEmpresasDelivery.BackgroundImage");
            btnFormasPagoEmpresasDelivery.Text = "Formas de Pago\r\nEmpresas Delivery";
            btnFormasPagoEmpresasDelivery.BackgroundImageLayout = ImageLayout.Stretch;
            btnFormasPagoEmpresasDelivery.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            btnFormasPagoEmpresasDelivery.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnFormasPagoEmpresasDelivery.Location = new System.Drawing.Point(559, 256);
            btnFormasPagoEmpresasDelivery.Name = "btnFormasPagoEmpresasDelivery";
            btnFormasPagoEmpresasDelivery.Size = new System.Drawing.Size(200, 110);
            btnFormasPagoEmpresasDelivery.TabIndex = 2;
            btnFormasPagoEmpresasDelivery.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnFormasPagoEmpresasDelivery.UseVisualStyleBackColor = true;
            btnFormasPagoEmpresasDelivery.Click += btnFormasPagoEmpresasDelivery_Click;
            // 
            // SubMenuClientes
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImage = (System.Drawing.Image)resources.GetObject("$this.BackgroundImage");
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new System.Drawing.Size(810, 546);
            ControlBox = false;
            Controls.Add(btnFormasPagoEmpresasDelivery);
            Controls.Add(botnClose);
            Controls.Add(btnTipos);
            Controls.Add(btnFicha);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SubMenuClientes";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            FormClosing += SubMenuClientes_FormClosing;
            Load += SubMenuClientes_Load;
            ResumeLayout(false);
        }
    }
}
