/*
 * Cashier submenu form that disables Principal.menuPrin when it loads. Each of its two option
 * buttons asks LoginManager.ControlaAccesoUsuario about Principal.idUsuarioPrincipal before
 * opening HabilitacionCajero or CambioPuntoVentaTurnoCajero under this form's MdiParent. An
 * approved option hides this menu rather than closing it; a refused one shows a message. The top
 * close bar closes the form, and its FormClosing makes SubMenuVentas.SMVentas visible.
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
    /// Cashier submenu for enabling a cashier or changing point of sale and shift. Both options are
    /// checked per user, and closing shows SubMenuVentas again.
    /// </summary>
    public class SubMenuInicioCaja : Form
    {
        /// <summary>
        /// One instance per form, shared by both option handlers.
        /// </summary>
        private LoginManager _LoginManager;
        /// <summary>
        /// Last constructed instance; other forms use it to make this menu visible again.
        /// </summary>
        public static SubMenuInicioCaja SMInicioCaja;

        private IContainer components;
        private Button btnCamCajero;
        private Button btnHabCajero;
        private Button botnClose;

        public SubMenuInicioCaja()
        {
            InitializeComponent();
            // Set after InitializeComponent, so code that reads SMInicioCaja gets a form whose
            // buttons already exist.
            SMInicioCaja = this;
            _LoginManager = new LoginManager();
        }

        private void SubMenuInicioCaja_Load(object sender, EventArgs e)
        {
            // Disables the main menu while this submenu is shown.
            Principal.menuPrin.Enabled = false;
        }

        private void btnHabCajero_Click(object sender, EventArgs e)
        {
            // A denied check shows a message and leaves this menu open.
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "HabilitacionCajero"))
            {

                HabilitacionCajero habCajero = new HabilitacionCajero();
                UtilFunciones.EjecutarForm(this.MdiParent, habCajero);
                // Hiding instead of closing avoids FormClosing, which would re-show SubMenuVentas
                // under the cashier form.
                this.Visible = false;
            }
            else
            {
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
            }
        }

        private void btnCamCajero_Click(object sender, EventArgs e)
        {
            // Checked under its own key, separate from the HabilitacionCajero key used by the
            // other button.
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "CambioPuntoVentaTurnoCajero"))
            {

                CambioPuntoVentaTurnoCajero camCajero = new CambioPuntoVentaTurnoCajero();
                UtilFunciones.EjecutarForm(this.MdiParent, camCajero);
                this.Visible = false;
            }
            else
            {
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
            }
        }

        private void SubMenuInicioCaja_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Assumes SubMenuVentas.SMVentas is set; it is null if that menu was never
            // constructed.
            SubMenuVentas.SMVentas.Visible = true;

        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            // Close fires FormClosing, which re-shows SubMenuVentas; the option buttons only hide
            // this form.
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
        /// Layout: the two options sit side by side at y 264 (x 146 and 465, each 200x110) below
        /// the 810-pixel close bar. TabIndex puts enabling (38) before changing (39).
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SubMenuInicioCaja));
            this.btnCamCajero = new Button();
            this.btnHabCajero = new Button();
            this.botnClose = new Button();
            this.SuspendLayout();
            // 
            // btnCamCajero
            // 
            this.btnCamCajero.BackgroundImage = ((Image)(resources.GetObject("btnCamCajero.BackgroundImage")));
            this.btnCamCajero.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnCamCajero.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnCamCajero.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCamCajero.Location = new Point(465, 264);
            this.btnCamCajero.Name = "btnCamCajero";
            this.btnCamCajero.Size = new Size(200, 110);
            this.btnCamCajero.TabIndex = 39;
            this.btnCamCajero.Text = "CAMBIO DE PUNTO\r\nDE VENTA O TURNO";
            this.btnCamCajero.TextAlign = ContentAlignment.MiddleRight;
            this.btnCamCajero.UseVisualStyleBackColor = true;
            this.btnCamCajero.Click += new EventHandler(this.btnCamCajero_Click);
            // 
            // btnHabCajero
            // 
            this.btnHabCajero.BackgroundImage = ((Image)(resources.GetObject("btnHabCajero.BackgroundImage")));
            this.btnHabCajero.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnHabCajero.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnHabCajero.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnHabCajero.Location = new Point(146, 264);
            this.btnHabCajero.Name = "btnHabCajero";
            this.btnHabCajero.Size = new Size(200, 110);
            this.btnHabCajero.TabIndex = 38;
            this.btnHabCajero.Text = "HABILITACION\r\nDE CAJEROS";
            this.btnHabCajero.TextAlign = ContentAlignment.MiddleRight;
            this.btnHabCajero.UseVisualStyleBackColor = true;
            this.btnHabCajero.Click += new EventHandler(this.btnHabCajero_Click);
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
            // SubMenuInicioCaja
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(810, 546);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.btnCamCajero);
            this.Controls.Add(this.btnHabCajero);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubMenuInicioCaja";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.SubMenuInicioCaja_FormClosing);
            this.Load += new EventHandler(this.SubMenuInicioCaja_Load);
            this.ResumeLayout(false);
        }
    }
}
