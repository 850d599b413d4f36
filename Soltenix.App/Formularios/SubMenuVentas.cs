/*
 * Shows the sales button menu. Its Load handler disables the main menu bar. The cash-opening
 * button opens SubMenuInicioCaja with no access check. The invoicing button first checks access
 * under the key "Facturacion". It then creates the Facturacion form, stores it in
 * Principal.FormFacturacion and fills Facturacion.DtDosificaciones from DosificacionManager. In
 * both cases the chosen form opens through UtilFunciones.EjecutarForm as an MDI child and this
 * menu is hidden. Closing shows MenuPrincipal.MPrincipal again and unlocks the menu bar.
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
    /// Menu de ventas: el inicio de caja (habilitacion y cambio de cajeros) y la pantalla de
    /// ventas. Cada opcion se abre como hija MDI y este menu se oculta.
    /// </summary>
    public class SubMenuVentas : Form
    {
        #region Attributes

        /// <summary>
        /// La ultima instancia creada; sus formas hijas la vuelven a mostrar al cerrarse.
        /// </summary>
        public static SubMenuVentas SMVentas;

        #endregion

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Button btnInicioCaja;
        private Button btnFacturacion;
        /// <summary>
        /// Initialized where it is declared, so it exists before InitializeComponent wires any
        /// handler.
        /// </summary>
        private readonly LoginManager _LoginManager = new LoginManager();

        public SubMenuVentas()
        {
            InitializeComponent();
            // Each new instance overwrites the static reference that child forms use to reappear.
            SMVentas = this;
        }

        private void SubMenuVentas_Load(object sender, EventArgs e)
        {
            // La barra de menus queda deshabilitada mientras un menu de botones esta abierto.
            Principal.menuPrin.Enabled = false;
        }

        private void btnInicioCaja_Click(object sender, EventArgs e)
        {
            // Unlike btnFacturacion, this option does not call ControlaAccesoUsuario.
            SubMenuInicioCaja subMenuInicioCaja = new SubMenuInicioCaja();
            UtilFunciones.EjecutarForm(MdiParent, subMenuInicioCaja);
            // The menu is hidden, not closed, so FormClosing does not run and the menu bar stays
            // disabled while the child is open.
            Visible = false;
        }

        /// <summary>
        /// La pantalla de ventas, con las dosificaciones activas de la sucursal que Facturar usa
        /// (como las carga ClientesDeliveryHistorial).
        /// </summary>
        private void btnFacturacion_Click(object sender, EventArgs e)
        {
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "Facturacion"))
            {
                // Stored in a static field of Principal so other code can reach the open sales
                // screen.
                Principal.FormFacturacion = new Facturacion();
                // The static table is assigned after construction but before EjecutarForm receives
                // the form. It is filtered by Principal.WC_SUC and Principal.ActivaSfe.
                Facturacion.DtDosificaciones = new DosificacionManager().ObtieneDosificacionesActivos(Principal.WC_SUC, false, Principal.ActivaSfe);
                UtilFunciones.EjecutarForm(MdiParent, Principal.FormFacturacion);
                Visible = false;
            }
            else
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
        }

        /// <summary>
        /// Vuelve al menu principal y desbloquea la barra de menus, como SubMenuRennonoTI.
        /// </summary>
        private void SubMenuVentas_FormClosing(object sender, FormClosingEventArgs e)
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
        /// The two 200-pixel buttons sit at x=52 and x=282, leaving a 30-pixel gap between them.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.btnInicioCaja = new Button();
            this.btnFacturacion = new Button();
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
            this.lblTitulo.Text = "VENTAS";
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
            // btnFacturacion
            // 
            this.btnFacturacion.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnFacturacion.Location = new Point(282, 110);
            this.btnFacturacion.Name = "btnFacturacion";
            this.btnFacturacion.Size = new Size(200, 110);
            this.btnFacturacion.TabIndex = 1;
            this.btnFacturacion.Text = "FACTURACION";
            this.btnFacturacion.UseVisualStyleBackColor = true;
            this.btnFacturacion.Click += new EventHandler(this.btnFacturacion_Click);
            // 
            // btnInicioCaja
            // 
            this.btnInicioCaja.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnInicioCaja.Location = new Point(52, 110);
            this.btnInicioCaja.Name = "btnInicioCaja";
            this.btnInicioCaja.Size = new Size(200, 110);
            this.btnInicioCaja.TabIndex = 0;
            this.btnInicioCaja.Text = "INICIO\r\nDE CAJA";
            this.btnInicioCaja.UseVisualStyleBackColor = true;
            this.btnInicioCaja.Click += new EventHandler(this.btnInicioCaja_Click);
            // 
            // SubMenuVentas
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(808, 544);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.btnInicioCaja);
            this.Controls.Add(this.btnFacturacion);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubMenuVentas";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.SubMenuVentas_FormClosing);
            this.Load += new EventHandler(this.SubMenuVentas_Load);
            this.ResumeLayout(false);
        }
    }
}
