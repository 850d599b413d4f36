/*
 * Builds a submenu window with three gated options and a top close strip. Each option button
 * passes Principal.idUsuarioPrincipal and a fixed option key to
 * LoginManager.ControlaAccesoUsuario. If access is granted, the target form opens through
 * UtilFunciones.EjecutarForm under this form's MdiParent and this submenu is hidden. Otherwise a
 * message is shown and nothing opens. Loading disables Principal.menuPrin, and closing shows
 * SubMemuAltasBajasCambios.SMSltasBajasCambios again.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Objetivo: Formulario que contendra la opciones de Registro y sus Procesos en la Administracion de Servidores
    /// </summary>
    public class SubMenuServidores : Form
    {
        #region Atributos
        /// <summary>
        /// The access checks in all three option handlers share this one instance.
        /// </summary>
        private LoginManager _LoginManager;
        /// <summary>
        /// Overwritten by each new instance in the constructor, so it points at the last one built.
        /// </summary>
        public static SubMenuServidores SMServidores;
        #endregion

        #region Controles
        private IContainer components;
        private Button btnUsserServidor;
        private Button btnConfiguracion;
        private Button botnClose;
        private Button btnReporteVersiones;
        #endregion

        #region Constructores
        public SubMenuServidores()
        {
            InitializeComponent();

            SMServidores = this;

            //Sistema
            _LoginManager = new LoginManager();
        }
        #endregion

        #region Eventos
        private void SubMenuServidores_Load(object sender, System.EventArgs e)
        {
            Principal.menuPrin.Enabled = false;
        }

        /// <summary>
        /// The key "UsuariosServidores" is passed as a literal, so it must match the key the
        /// permission check expects exactly.
        /// </summary>
        private void btnUsserServidor_Click(object sender, EventArgs e)
        {
            //Principales
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "UsuariosServidores"))
            {

                UsuariosServidores _Inicio = new UsuariosServidores();
                UtilFunciones.EjecutarForm(this.MdiParent, _Inicio);
                // Hiding instead of closing keeps FormClosing from firing, so the parent submenu
                // stays hidden and this instance stays alive while the child form is open.
                this.Visible = false;
                return;
            }
            else
            {
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise.", "Mensaje al Usuario");
            }
        }

        private void btnConfiguracion_Click(object sender, EventArgs e)
        {
            //Principales
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "ArbolServidores"))
            {

                // The tree form receives "Servidores" as its constructor argument, while access is
                // checked under the separate key "ArbolServidores".
                Arboles.ArbolBase _Inicio = new Arboles.ArbolBase("Servidores");
                UtilFunciones.EjecutarForm(this.MdiParent, _Inicio);
                this.Visible = false;
                return;
            }
            else
            {
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise.", "Mensaje al Usuario");
            }
        }

        private void btnReporteVersiones_Click(object sender, EventArgs e)
        {

            //Principales
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "ReporteVersionesRennonoPos"))
            {

                // Opened only when the user passes the check under the key
                // "ReporteVersionesRennonoPos"; it follows the same show-then-hide sequence as the
                // other options.
                ReporteVersionesRennonoPos _Inicio = new ReporteVersionesRennonoPos();
                UtilFunciones.EjecutarForm(this.MdiParent, _Inicio);
                this.Visible = false;
                return;
            }
            else
            {
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise.", "Mensaje al Usuario");
            }
        }

        private void SubMenuServidores_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs only on a real close, not when an option hides this form, and then restores the
            // parent submenu.
            SubMemuAltasBajasCambios.SMSltasBajasCambios.Visible = true;
        }

        /// <summary>
        /// Evento click del botón cerrar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void botnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Evento entrada del mouse al botón cerrar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void botnClose_MouseEnter(object sender, System.EventArgs e)
        {
            botnClose.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            // Hovering turns the strip dark red, RGB 180,5,5; MouseLeave restores transparency.
            botnClose.BackColor = System.Drawing.Color.FromArgb(180, 5, 5);
        }

        /// <summary>
        /// Evento salida del mouse del botón cerrar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void botnClose_MouseLeave(object sender, System.EventArgs e)
        {
            botnClose.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            botnClose.BackColor = System.Drawing.Color.Transparent;
        }


        #endregion

        #region Diseño
        protected override void Dispose(bool disposing)
        {
            // Disposes the component container only on explicit disposal; finalizer calls skip it
            // and go straight to the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the three 200x110 buttons in one row at y 263, with x positions 12, 310 and
        /// 598. The embedded \r\n in their Text values splits each caption onto two lines.
        /// SuspendLayout and ResumeLayout batch all layout work until the controls are added.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SubMenuServidores));
            this.btnUsserServidor = new Button();
            this.btnConfiguracion = new Button();
            this.botnClose = new Button();
            this.btnReporteVersiones = new Button();
            this.SuspendLayout();
            // 
            // btnUsserServidor
            // 
            this.btnUsserServidor.BackgroundImage = ((Image)(resources.GetObject("btnUsserServidor.BackgroundImage")));
            this.btnUsserServidor.Text = "Usuarios\r\nServidores";
            this.btnUsserServidor.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnUsserServidor.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnUsserServidor.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnUsserServidor.Location = new Point(12, 263);
            this.btnUsserServidor.Name = "btnUsserServidor";
            this.btnUsserServidor.Size = new Size(200, 110);
            this.btnUsserServidor.TabIndex = 29;
            this.btnUsserServidor.TextAlign = ContentAlignment.MiddleRight;
            this.btnUsserServidor.UseVisualStyleBackColor = true;
            this.btnUsserServidor.Click += new EventHandler(this.btnUsserServidor_Click);
            // 
            // btnConfiguracion
            // 
            this.btnConfiguracion.BackgroundImage = ((Image)(resources.GetObject("btnConfiguracion.BackgroundImage")));
            this.btnConfiguracion.Text = "Servidores";
            this.btnConfiguracion.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnConfiguracion.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnConfiguracion.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnConfiguracion.Location = new Point(598, 263);
            this.btnConfiguracion.Name = "btnConfiguracion";
            this.btnConfiguracion.Size = new Size(200, 110);
            this.btnConfiguracion.TabIndex = 30;
            this.btnConfiguracion.TextAlign = ContentAlignment.MiddleRight;
            this.btnConfiguracion.UseVisualStyleBackColor = true;
            this.btnConfiguracion.Click += new EventHandler(this.btnConfiguracion_Click);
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
            this.botnClose.Size = new Size(810, 35);
            this.botnClose.TabIndex = 39;
            this.botnClose.Text = "X";
            this.botnClose.TextAlign = ContentAlignment.MiddleRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            this.botnClose.MouseEnter += new EventHandler(this.botnClose_MouseEnter);
            this.botnClose.MouseLeave += new EventHandler(this.botnClose_MouseLeave);
            // 
            // btnReporteVersiones
            // 
            this.btnReporteVersiones.BackgroundImage = ((Image)(resources.GetObject("btnReporteVersiones.BackgroundImage")));
            this.btnReporteVersiones.Text = "Reporte de\r\nVersiones";
            this.btnReporteVersiones.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnReporteVersiones.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnReporteVersiones.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReporteVersiones.Location = new Point(310, 263);
            this.btnReporteVersiones.Name = "btnReporteVersiones";
            this.btnReporteVersiones.Size = new Size(200, 110);
            this.btnReporteVersiones.TabIndex = 40;
            this.btnReporteVersiones.TextAlign = ContentAlignment.MiddleRight;
            this.btnReporteVersiones.UseVisualStyleBackColor = true;
            this.btnReporteVersiones.Click += new EventHandler(this.btnReporteVersiones_Click);
            // 
            // SubMenuServidores
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(810, 546);
            this.ControlBox = false;
            this.Controls.Add(this.btnReporteVersiones);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.btnConfiguracion);
            this.Controls.Add(this.btnUsserServidor);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubMenuServidores";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.SubMenuServidores_FormClosing);
            this.Load += new EventHandler(this.SubMenuServidores_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
