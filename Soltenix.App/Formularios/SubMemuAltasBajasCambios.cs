/*
 * Shows a grid of catalog options and opens each one as an MDI child of this form's own MdiParent,
 * then hides itself. The constructor stores the instance in a static field so the child forms can
 * show it again. Load disables the main menu bar. Two options first ask LoginManager whether the
 * logged-in user holds a named permission. Closing this form makes the static administration menu
 * visible again, so that menu must already exist.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Soltenix.App.Formularios.Arboles;
using Soltenix.App.Formularios.Configuracion;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Menu de catalogos (altas, bajas y cambios): clientes, personal, servidores, zonas, SIN,
    /// unidad de negocio y descuentos. Cada opcion se abre como hija MDI y este menu se oculta.
    /// </summary>
    public class SubMemuAltasBajasCambios : Form
    {
        #region Attributes

        /// <summary>
        /// La ultima instancia creada; sus formas hijas la vuelven a mostrar al cerrarse.
        /// </summary>
        public static SubMemuAltasBajasCambios SMSltasBajasCambios;

        #endregion

        /// <summary>
        /// Used only for the permission checks on the unit-of-business and discounts options.
        /// </summary>
        private readonly LoginManager _LoginManager;

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Button btnClientes;
        private Button btnPersonal;
        private Button btnServidores;
        private Button btnZonas;
        private Button btnSIN;
        private Button btnUnidadNegocio;
        private Button btnDescuentos;

        public SubMemuAltasBajasCambios()
        {
            InitializeComponent();
            // Each new instance overwrites this reference, so child forms always bring back the
            // most recent one.
            SMSltasBajasCambios = this;
            _LoginManager = new LoginManager();
        }

        private void SubMemuAltasBajasCambios_Load(object sender, EventArgs e)
        {
            // La barra de menus queda deshabilitada mientras un menu de botones esta abierto.
            Principal.menuPrin.Enabled = false;
        }

        private void btnClientes_Click(object sender, EventArgs e)
        {
            SubMenuClientes subMenuClientes = new SubMenuClientes();
            UtilFunciones.EjecutarForm(MdiParent, subMenuClientes);
            // Hiding rather than closing keeps this instance alive and skips FormClosing, which
            // would bring the administration menu back while the child is open.
            Visible = false;
        }

        private void btnPersonal_Click(object sender, EventArgs e)
        {
            SubMenuPersonal subMenuPersonal = new SubMenuPersonal();
            UtilFunciones.EjecutarForm(MdiParent, subMenuPersonal);
            Visible = false;
        }

        private void btnServidores_Click(object sender, EventArgs e)
        {
            SubMenuServidores subMenuServidores = new SubMenuServidores();
            UtilFunciones.EjecutarForm(MdiParent, subMenuServidores);
            Visible = false;
        }

        private void btnZonas_Click(object sender, EventArgs e)
        {
            SubMenuZonas subMenuZonas = new SubMenuZonas();
            UtilFunciones.EjecutarForm(MdiParent, subMenuZonas);
            Visible = false;
        }

        private void btnSIN_Click(object sender, EventArgs e)
        {
            SubMenuSIN subMenuSIN = new SubMenuSIN();
            UtilFunciones.EjecutarForm(MdiParent, subMenuSIN);
            Visible = false;
        }

        private void btnUnidadNegocio_Click(object sender, EventArgs e)
        {
            // Passes the user id kept in Principal and the permission key
            // "ConfiguracionUnidadNegocio". When the check fails, only a message is shown and this
            // menu stays visible.
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "ConfiguracionUnidadNegocio"))
            {
                ConfiguracionUnidadNegocio configuracionUnidadNegocio = new ConfiguracionUnidadNegocio();
                UtilFunciones.EjecutarForm(MdiParent, configuracionUnidadNegocio);
                Visible = false;
            }
            else
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
        }

        private void btnDescuentos_Click(object sender, EventArgs e)
        {
            // Uses the same check with the key "ArbolDescuentos". The shared tree form is told
            // which catalog to load through its "Descuentos" argument.
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "ArbolDescuentos"))
            {
                ArbolBase arbol = new ArbolBase("Descuentos");
                UtilFunciones.EjecutarForm(MdiParent, arbol);
                Visible = false;
            }
            else
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
        }

        /// <summary>
        /// Vuelve al menu de administracion.
        /// </summary>
        private void SubMemuAltasBajasCambios_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close path, including botnClose. It dereferences
            // SubMenuRennonoTI.SMRennonoTI directly, so that field must be set before this menu
            // closes.
            SubMenuRennonoTI.SMRennonoTI.Visible = true;
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which is where the return to the administration menu
            // happens.
            Close();
        }

        private void botnClose_MouseEnter(object sender, EventArgs e)
        {
            botnClose.ForeColor = Color.FromArgb(255, 255, 255);
            // Hover shows a red background behind the white X. MouseLeave restores transparency so
            // the background image shows through.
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
        /// The option buttons are 200 by 110 and sit in columns at x 52, 304 and 556 and rows at y
        /// 110, 260 and 410. Descuentos alone occupies the third row. The Load and FormClosing
        /// handlers are attached at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.btnClientes = new Button();
            this.btnPersonal = new Button();
            this.btnServidores = new Button();
            this.btnZonas = new Button();
            this.btnSIN = new Button();
            this.btnUnidadNegocio = new Button();
            this.btnDescuentos = new Button();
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
            this.lblTitulo.Text = "ALTAS, BAJAS Y CAMBIOS";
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
            // btnClientes
            // 
            this.btnClientes.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnClientes.Location = new Point(52, 110);
            this.btnClientes.Name = "btnClientes";
            this.btnClientes.Size = new Size(200, 110);
            this.btnClientes.TabIndex = 0;
            this.btnClientes.Text = "CLIENTES";
            this.btnClientes.UseVisualStyleBackColor = true;
            this.btnClientes.Click += new EventHandler(this.btnClientes_Click);
            // 
            // btnPersonal
            // 
            this.btnPersonal.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnPersonal.Location = new Point(304, 110);
            this.btnPersonal.Name = "btnPersonal";
            this.btnPersonal.Size = new Size(200, 110);
            this.btnPersonal.TabIndex = 1;
            this.btnPersonal.Text = "PERSONAL";
            this.btnPersonal.UseVisualStyleBackColor = true;
            this.btnPersonal.Click += new EventHandler(this.btnPersonal_Click);
            // 
            // btnServidores
            // 
            this.btnServidores.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnServidores.Location = new Point(556, 110);
            this.btnServidores.Name = "btnServidores";
            this.btnServidores.Size = new Size(200, 110);
            this.btnServidores.TabIndex = 2;
            this.btnServidores.Text = "SERVIDORES";
            this.btnServidores.UseVisualStyleBackColor = true;
            this.btnServidores.Click += new EventHandler(this.btnServidores_Click);
            // 
            // btnZonas
            // 
            this.btnZonas.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnZonas.Location = new Point(52, 260);
            this.btnZonas.Name = "btnZonas";
            this.btnZonas.Size = new Size(200, 110);
            this.btnZonas.TabIndex = 3;
            this.btnZonas.Text = "ZONAS";
            this.btnZonas.UseVisualStyleBackColor = true;
            this.btnZonas.Click += new EventHandler(this.btnZonas_Click);
            // 
            // btnSIN
            // 
            this.btnSIN.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSIN.Location = new Point(304, 260);
            this.btnSIN.Name = "btnSIN";
            this.btnSIN.Size = new Size(200, 110);
            this.btnSIN.TabIndex = 4;
            this.btnSIN.Text = "SIN";
            this.btnSIN.UseVisualStyleBackColor = true;
            this.btnSIN.Click += new EventHandler(this.btnSIN_Click);
            // 
            // btnUnidadNegocio
            // 
            this.btnUnidadNegocio.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnUnidadNegocio.Location = new Point(556, 260);
            this.btnUnidadNegocio.Name = "btnUnidadNegocio";
            this.btnUnidadNegocio.Size = new Size(200, 110);
            this.btnUnidadNegocio.TabIndex = 5;
            this.btnUnidadNegocio.Text = "UNIDAD\r\nDE NEGOCIO";
            this.btnUnidadNegocio.UseVisualStyleBackColor = true;
            this.btnUnidadNegocio.Click += new EventHandler(this.btnUnidadNegocio_Click);
            // 
            // btnDescuentos
            // 
            this.btnDescuentos.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnDescuentos.Location = new Point(52, 410);
            this.btnDescuentos.Name = "btnDescuentos";
            this.btnDescuentos.Size = new Size(200, 110);
            this.btnDescuentos.TabIndex = 6;
            this.btnDescuentos.Text = "DESCUENTOS";
            this.btnDescuentos.UseVisualStyleBackColor = true;
            this.btnDescuentos.Click += new EventHandler(this.btnDescuentos_Click);
            // 
            // SubMemuAltasBajasCambios
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(808, 544);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.btnDescuentos);
            this.Controls.Add(this.btnUnidadNegocio);
            this.Controls.Add(this.btnSIN);
            this.Controls.Add(this.btnZonas);
            this.Controls.Add(this.btnServidores);
            this.Controls.Add(this.btnPersonal);
            this.Controls.Add(this.btnClientes);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubMemuAltasBajasCambios";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.SubMemuAltasBajasCambios_FormClosing);
            this.Load += new EventHandler(this.SubMemuAltasBajasCambios_Load);
            this.ResumeLayout(false);
        }
    }
}
