/*
 * Offers two staff options that both open ArbolBase and differ only in the mode string they pass.
 * Each click opens an EVNETECEntities context with the connection string captured at construction.
 * It then checks the logged-in user's "ArbolPersonal" access through LoginManager and, if allowed,
 * opens the tree in the caller's MDI parent and hides this menu. SMPer keeps the latest instance
 * reachable so the tree form can show it again.
 */
using Soltenix.App.Formularios.Arboles;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Staff submenu opening two trees: staff records and staff groups. Both are ArbolBase,
    /// selected by a mode string. Closing shows SubMemuAltasBajasCambios again.
    /// </summary>
    public class SubMenuPersonal : Form
    {
        #region Variables
        private LoginManager _LoginManager;
        public static SubMenuPersonal SMPer;
        /// <summary>
        /// Passed to each EVNETECEntities context that the option handlers create.
        /// </summary>
        private string _CadenaConexion;
        #endregion
        #region Disenio
        private IContainer components;
        private Button btnGrupoPersonal;
        private Button btnFicha;
        private Button botnClose;
        #endregion

        #region Nueva Version
        public SubMenuPersonal()
        {
            // The controls are built first, so SMPer only ever points at a fully initialized form.
            InitializeComponent();
            SMPer = this;
            _LoginManager = new LoginManager();
            // Read once at construction; later changes to the connection settings are not seen by
            // this instance.
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }
        #endregion

        #region Eventos SubMenu
        /// <summary>
        /// Wired to Load but empty, so Principal.menuPrin is left untouched here.
        /// </summary>
        private void SubMenuPersonal_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Both options check the same "ArbolPersonal" access name, so one permission grants both
        /// trees.
        /// </summary>
        private void btnFicha_Click(object sender, EventArgs e)
        {
            // The using block disposes the context when the block ends, both after a denial
            // message and if EjecutarForm throws.
            using (var ctx = new EVNETECEntities(_CadenaConexion))
            {
                if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "ArbolPersonal"))
                {
                    // "Personal" selects the staff-record tree; the group option passes
                    // "GrupoPersonal" to the same form.
                    var Personal = new ArbolBase("Personal");
                    // The tree form opens under this menu's MdiParent.
                    UtilFunciones.EjecutarForm(MdiParent, Personal);
                    // Hidden so SMPer can bring this menu back.
                    Visible = false;
                }
                else
                {
                    var msj = "Usted No tienen Acceso a esta opcion, por favor revise";
                    // The DialogResult is not read, and the menu stays visible after a denial.
                    DialogResult result = MessageBox.Show(msj, "Mensaje al Usuario");
                }
            }
        }

        /// <summary>
        /// Follows the same context, check and hide sequence as btnFicha_Click and differs only in
        /// the mode string.
        /// </summary>
        private void btnGrupoPersonal_Click(object sender, EventArgs e)
        {
            using (var ctx = new EVNETECEntities(_CadenaConexion))
            {
                if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "ArbolPersonal"))
                {
                    var Grupo = new ArbolBase("GrupoPersonal");
                    UtilFunciones.EjecutarForm(MdiParent, Grupo);
                    // Hidden, not closed, so SMPer still refers to a live form.
                    Visible = false;
                }
                else
                {
                    var msj = "Usted No tienen Acceso a esta opcion, por favor revise";
                    DialogResult result = MessageBox.Show(msj, "Mensaje al Usuario");
                }
            }
        }
        #endregion

        #region Evento Cerrar Sub Form
        private void SubMenuPersonal_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The parent field name is used exactly as declared in its own class.
            SubMemuAltasBajasCambios.SMSltasBajasCambios.Visible = true;
        }
        #endregion

        #region Botones
        private void botnClose_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which makes the altas/bajas/cambios menu visible again.
            Close();
        }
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
        /// No component in InitializeComponent is added to components, so it stays null unless set
        /// elsewhere.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// The close bar here is 30 pixels tall, against 35 in the other submenus, and still spans
        /// the full 810-pixel client width.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SubMenuPersonal));
            btnGrupoPersonal = new System.Windows.Forms.Button();
            btnFicha = new System.Windows.Forms.Button();
            botnClose = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // btnGrupoPersonal
            // 
            btnGrupoPersonal.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnGrupoPersonal.BackgroundImage")));
            btnGrupoPersonal.Text = "Grupos del\r\nPersonal";
            btnGrupoPersonal.BackgroundImageLayout = ImageLayout.Stretch;
            btnGrupoPersonal.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnGrupoPersonal.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnGrupoPersonal.Location = new System.Drawing.Point(450, 271);
            btnGrupoPersonal.Name = "btnGrupoPersonal";
            btnGrupoPersonal.Size = new System.Drawing.Size(200, 110);
            btnGrupoPersonal.TabIndex = 5;
            btnGrupoPersonal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnGrupoPersonal.UseVisualStyleBackColor = true;
            btnGrupoPersonal.Click += btnGrupoPersonal_Click;
            // 
            // btnFicha
            // 
            btnFicha.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnFicha.BackgroundImage")));
            btnFicha.Text = "Ficha del\r\nPersonal";
            btnFicha.BackgroundImageLayout = ImageLayout.Stretch;
            btnFicha.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnFicha.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnFicha.Location = new System.Drawing.Point(145, 271);
            btnFicha.Name = "btnFicha";
            btnFicha.Size = new System.Drawing.Size(200, 110);
            btnFicha.TabIndex = 4;
            btnFicha.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnFicha.UseVisualStyleBackColor = true;
            btnFicha.Click += btnFicha_Click;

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
            botnClose.Size = new System.Drawing.Size(810, 30);
            botnClose.TabIndex = 39;
            botnClose.Text = "X";
            botnClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            botnClose.UseVisualStyleBackColor = false;
            botnClose.Click += botnClose_Click;
            botnClose.MouseEnter += botnClose_MouseEnter;
            botnClose.MouseLeave += botnClose_MouseLeave;
            // 
            // SubMenuPersonal
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new System.Drawing.Size(810, 546);
            ControlBox = false;
            Controls.Add(botnClose);
            Controls.Add(btnGrupoPersonal);
            Controls.Add(btnFicha);
            DoubleBuffered = true;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SubMenuPersonal";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            FormClosing += SubMenuPersonal_FormClosing;
            Load += SubMenuPersonal_Load;
            ResumeLayout(false);
        }
        #endregion
    }
}
