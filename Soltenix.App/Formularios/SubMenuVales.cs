/*
 * Top-level menu for vales with four options. Each option is checked with ControlaAccesoUsuario
 * against Principal.idUsuarioPrincipal before its form is created and opened as an MDI child,
 * after which this menu hides. A denial only shows a message and leaves the menu visible. The
 * series option opens the generic ArbolBase form with the argument "ValesSeries". Load disables
 * the main menu bar, and closing restores it, so this form must be an MDI child of Principal.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Soltenix.App.Formularios.Arboles;
using Soltenix.App.Formularios.Vales;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Menu de vales regionales: reimpresion, reporte y anulacion de vales liberados, y las
    /// series de vales. ReimpresionVales, ReporteVales y AnulacionValeSfe (esta con EsValeNacional en
    /// falso) piden la clave de acceso de su mismo nombre.
    /// </summary>
    public class SubMenuVales : Form
    {
        #region Attributes

        /// <summary>
        /// La ultima instancia creada; sus formas hijas la vuelven a mostrar al cerrarse.
        /// </summary>
        public static SubMenuVales SMVales;

        #endregion

        private readonly LoginManager _LoginManager;

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Button btnSeries;
        private Button btnReimpresion;
        private Button btnReporte;
        private Button btnAnulacion;

        public SubMenuVales()
        {
            InitializeComponent();
            // Assigned in the constructor, before Load and before any option can be clicked, so
            // the reference is set whenever a child opened from here exists.
            SMVales = this;
            // Reused by all four option handlers for the lifetime of this menu.
            _LoginManager = new LoginManager();
        }

        private void SubMenuVales_Load(object sender, EventArgs e)
        {
            // La barra de menus queda deshabilitada mientras un menu de botones esta abierto.
            Principal.menuPrin.Enabled = false;
        }

        private void btnSeries_Click(object sender, EventArgs e)
        {
            // Unlike the other options, the access key "ArbolValesSeries" is not the same as the
            // string passed to ArbolBase ("ValesSeries"). The first is checked as a permission;
            // the second is only the argument given to the tree form.
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "ArbolValesSeries"))
            {
                ArbolBase arbol = new ArbolBase("ValesSeries");
                UtilFunciones.EjecutarForm(MdiParent, arbol);
                Visible = false;
            }
            else
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
        }

        private void btnReimpresion_Click(object sender, EventArgs e)
        {
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "ReimpresionVales"))
            {
                ReimpresionVales reimpresionVales = new ReimpresionVales();
                UtilFunciones.EjecutarForm(MdiParent, reimpresionVales);
                Visible = false;
            }
            else
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
        }

        private void btnReporte_Click(object sender, EventArgs e)
        {
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "ReporteVales"))
            {
                ReporteVales reporteVales = new ReporteVales();
                UtilFunciones.EjecutarForm(MdiParent, reporteVales);
                Visible = false;
            }
            else
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
        }

        private void btnAnulacion_Click(object sender, EventArgs e)
        {
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "AnulacionValeSfe"))
            {
                // The static flag is assigned before the form is constructed, so its value is
                // already in place when the new instance is created; this entry point always sets
                // it to false.
                AnulacionValeSfe.EsValeNacional = false;
                AnulacionValeSfe anulacionValeSfe = new AnulacionValeSfe();
                UtilFunciones.EjecutarForm(MdiParent, anulacionValeSfe);
                Visible = false;
            }
            else
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
        }

        /// <summary>
        /// Vuelve al menu principal y desbloquea la barra de menus, como SubMenuRennonoTI.
        /// </summary>
        private void SubMenuVales_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close of this form, including Close() from the X button. It shows the
            // main menu again and re-enables the bar that Load disabled.
            MenuPrincipal.MPrincipal.Visible = true;
            ((Principal)MdiParent).BloqueaDesbloqueaMenu(true);
            Principal.menuPrin.Enabled = true;
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Same hover colours as the other menus: red (180, 5, 5) while the pointer is over the X,
        /// and transparent again on MouseLeave.
        /// </summary>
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
        /// The options form a three-plus-one grid: x 52, 302 and 552 at y 110, then the anulacion
        /// button at x 52, y 260, each 200 by 110. Tab indexes 0 to 3 follow that order; the title
        /// and close button (20 and 21) come after them.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.btnSeries = new Button();
            this.btnReimpresion = new Button();
            this.btnReporte = new Button();
            this.btnAnulacion = new Button();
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
            this.lblTitulo.Text = "VALES";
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
            // btnSeries
            // 
            this.btnSeries.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSeries.Location = new Point(52, 110);
            this.btnSeries.Name = "btnSeries";
            this.btnSeries.Size = new Size(200, 110);
            this.btnSeries.TabIndex = 0;
            this.btnSeries.Text = "SERIES\r\nDE VALES";
            this.btnSeries.UseVisualStyleBackColor = true;
            this.btnSeries.Click += new EventHandler(this.btnSeries_Click);
            // 
            // btnReimpresion
            // 
            this.btnReimpresion.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnReimpresion.Location = new Point(302, 110);
            this.btnReimpresion.Name = "btnReimpresion";
            this.btnReimpresion.Size = new Size(200, 110);
            this.btnReimpresion.TabIndex = 1;
            this.btnReimpresion.Text = "REIMPRESION\r\nDE VALES";
            this.btnReimpresion.UseVisualStyleBackColor = true;
            this.btnReimpresion.Click += new EventHandler(this.btnReimpresion_Click);
            // 
            // btnReporte
            // 
            this.btnReporte.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnReporte.Location = new Point(552, 110);
            this.btnReporte.Name = "btnReporte";
            this.btnReporte.Size = new Size(200, 110);
            this.btnReporte.TabIndex = 2;
            this.btnReporte.Text = "REPORTE\r\nDE VALES";
            this.btnReporte.UseVisualStyleBackColor = true;
            this.btnReporte.Click += new EventHandler(this.btnReporte_Click);
            // 
            // btnAnulacion
            // 
            this.btnAnulacion.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnAnulacion.Location = new Point(52, 260);
            this.btnAnulacion.Name = "btnAnulacion";
            this.btnAnulacion.Size = new Size(200, 110);
            this.btnAnulacion.TabIndex = 3;
            this.btnAnulacion.Text = "ANULACION\r\nDE VALES";
            this.btnAnulacion.UseVisualStyleBackColor = true;
            this.btnAnulacion.Click += new EventHandler(this.btnAnulacion_Click);
            // 
            // SubMenuVales
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(808, 544);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.btnSeries);
            this.Controls.Add(this.btnReimpresion);
            this.Controls.Add(this.btnReporte);
            this.Controls.Add(this.btnAnulacion);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubMenuVales";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.SubMenuVales_FormClosing);
            this.Load += new EventHandler(this.SubMenuVales_Load);
            this.ResumeLayout(false);
        }
    }
}
