/*
 * Offers two options, profile creation and access assignment, each opened in the caller's MDI
 * parent while this menu hides. Each option asks LoginManager about the logged-in user from
 * Principal under its own access name. A denied user gets a message and the menu stays open. The
 * static SMPer field holds the latest instance so that child forms can show it again.
 */
using System;
using Soltenix.Comun.Utils;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Profiles submenu: profile creation and access assignment, each behind its own permission.
    /// Closing shows SubMenuRennonoTI again.
    /// </summary>
    public class SubMenuPerfiles : Form
    {
        #region Variables
        /// <summary>
        /// Built per instance in the constructor and shared by both option handlers.
        /// </summary>
        private LoginManager _LoginManager;
        /// <summary>
        /// Separate from SubMenuPersonal.SMPer despite the shared name. Each constructor call
        /// replaces it.
        /// </summary>
        public static SubMenuPerfiles SMPer;
        #endregion
        #region Disenio
        private IContainer components;
        private Button btnAsignacion;
        private Button btnPerfiles;
        private Button botnClose;
        #endregion
        #region Nueva Version
        /// <summary>
        /// SMPer stays null until the first construction and holds the newest instance after each
        /// one.
        /// </summary>
        public SubMenuPerfiles()
        {
            InitializeComponent();
            SMPer = this;
            _LoginManager = new LoginManager();
        }
        #endregion
        #region Eventos SubMenu
        /// <summary>
        /// Wired to Load but empty, so unlike SubMenuPedidosAlmacen this menu leaves
        /// Principal.menuPrin as it is.
        /// </summary>
        private void SubMenuPerfiles_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Wired to btnPerfiles in InitializeComponent, despite the handler's name. Access is
        /// checked against the "Perfiles" name.
        /// </summary>
        private void btnCreacion_Click(object sender, EventArgs e)
        {
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "Perfiles"))
            {
                Perfiles Perfiles = new Perfiles();
                // The new Perfiles form is passed this menu's MdiParent, so it opens under the
                // same parent window.
                UtilFunciones.EjecutarForm(MdiParent, Perfiles);
                Visible = false;
            }
            else
            {
                var msj = "Usted No tienen Acceso a esta opcion, por favor revise.";
                // The DialogResult is discarded, and nothing changes after the message.
                DialogResult result = MessageBox.Show(msj, "Mensaje al Usuario");
            }
        }
        /// <summary>
        /// Checked against "Accesos", so a user can be allowed profile creation without access
        /// assignment, or the reverse.
        /// </summary>
        private void btnAsignacion_Click(object sender, EventArgs e)
        {
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "Accesos"))
            {
                Accesos Accesos = new Accesos();
                UtilFunciones.EjecutarForm(MdiParent, Accesos);
                // Hidden so SMPer can bring this menu back.
                Visible = false;
            }
            else
            {
                var msj = "Usted No tienen Acceso a esta opcion, por favor revise.";
                DialogResult result = MessageBox.Show(msj, "Mensaje al Usuario");
            }
        }
        #endregion
        #region Evento Cerrar Sub Form
        private void SubMenuPerfiles_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Assumes SubMenuRennonoTI.SMRennonoTI was set and only hidden when this menu opened.
            SubMenuRennonoTI.SMRennonoTI.Visible = true;
        }
        #endregion
        #region Botones
        private void botnClose_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosing, which restores SubMenuRennonoTI before this form is
            // disposed.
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
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// With tab indices 4 and 5, btnPerfiles comes before btnAsignacion in tab order. No Icon
        /// is loaded here, and ShowIcon is off.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(SubMenuPerfiles));
            btnAsignacion = new Button();
            btnPerfiles = new Button();
            botnClose = new Button();
            SuspendLayout();
            // 
            // btnAsignacion
            // 
            btnAsignacion.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAsignacion.BackgroundImage")));
            btnAsignacion.Text = "Asignacion\r\nde Accesos";
            btnAsignacion.BackgroundImageLayout = ImageLayout.Stretch;
            btnAsignacion.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnAsignacion.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnAsignacion.Location = new System.Drawing.Point(461, 262);
            btnAsignacion.Name = "btnAsignacion";
            btnAsignacion.Size = new System.Drawing.Size(200, 110);
            btnAsignacion.TabIndex = 5;
            btnAsignacion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnAsignacion.UseVisualStyleBackColor = true;
            btnAsignacion.Click += new System.EventHandler(btnAsignacion_Click);
            // 
            // btnPerfiles
            // 
            btnPerfiles.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPerfiles.BackgroundImage")));
            btnPerfiles.Text = "Creacion de\r\nPerfiles";
            btnPerfiles.BackgroundImageLayout = ImageLayout.Stretch;
            btnPerfiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnPerfiles.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnPerfiles.Location = new System.Drawing.Point(165, 262);
            btnPerfiles.Name = "btnPerfiles";
            btnPerfiles.Size = new System.Drawing.Size(200, 110);
            btnPerfiles.TabIndex = 4;
            btnPerfiles.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnPerfiles.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            btnPerfiles.UseVisualStyleBackColor = true;
            btnPerfiles.Click += new System.EventHandler(btnCreacion_Click);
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
            botnClose.TabIndex = 38;
            botnClose.Text = "X";
            botnClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            botnClose.UseVisualStyleBackColor = false;
            botnClose.Click += new System.EventHandler(botnClose_Click);
            botnClose.MouseEnter += botnClose_MouseEnter;
            botnClose.MouseLeave += botnClose_MouseLeave;
            // 
            // SubMenuPerfiles
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new System.Drawing.Size(810, 546);
            ControlBox = false;
            Controls.Add(botnClose);
            Controls.Add(btnAsignacion);
            Controls.Add(btnPerfiles);
            DoubleBuffered = true;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SubMenuPerfiles";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(SubMenuPerfiles_FormClosing);
            Load += SubMenuPerfiles_Load;
            ResumeLayout(false);
        }
        #endregion
    }
}
