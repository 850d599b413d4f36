/*
 * Builds a fixed-size tool window with a top close strip and a grid of image buttons. The
 * constructor publishes the new instance in the static SMSIN field and creates a LoginManager.
 * When the window loads, it disables the main menu held in Principal.menuPrin. Any close makes the
 * SubMemuAltasBajasCambios form, reached through its own static field, visible again.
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
    /// Objetivo: Formulario que contendra la opciones de Registro y sus Procesos en SIN
    /// </summary>
    public class SubMenuSIN : Form
    {
        #region Atributos
        private LoginManager _LoginManager;
        /// <summary>
        /// Holds the most recently constructed instance, since each constructor call overwrites it;
        /// the reference remains after the form closes.
        /// </summary>
        public static SubMenuSIN SMSIN;
        #endregion

        #region Controles
        private IContainer components;
        private Button btnRegSistema;
        private Button btnCuis;
        private Button botnClose;
        private Button btnToken;
        private Button btnSincronizacion;
        private Button btnHomologa;
        private Button btnPuntoVenta;
        private Button btnOffline;
        private Button btnCufd;
        private Button btnMail;
        private Button btnContingencia;
        #endregion

        #region Constructores
        public SubMenuSIN()
        {
            // Creates the controls and wires every event, including Load and FormClosing, so none
            // of the handlers below can fire before this call.
            InitializeComponent();

            SMSIN = this;

            //Sistema
            _LoginManager = new LoginManager();
        }
        #endregion

        #region Eventos
        private void SubMenuServidores_Load(object sender, System.EventArgs e)
        {
            // Disables the main menu while this submenu is loading and shown, so the user cannot
            // start another main-menu entry in parallel.
            Principal.menuPrin.Enabled = false;
        }

        private void btnRegSistema_Click(object sender, EventArgs e)
        {
        }

        private void btnToken_Click(object sender, EventArgs e)
        {
        }

        private void btnCuis_Click(object sender, EventArgs e)
        {
        }

        private void btnCufd_Click(object sender, EventArgs e)
        {
        }

        private void btnPuntoVenta_Click(object sender, EventArgs e)
        {
        }

        private void btnSincronizacion_Click(object sender, EventArgs e)
        {
        }

        private void btnHomologa_Click(object sender, EventArgs e)
        {
        }

        private void btnOffline_Click(object sender, EventArgs e)
        {
        }

        private void btnMail_Click(object sender, EventArgs e)
        {
        }

        private void btnContingencia_Click(object sender, EventArgs e)
        {
        }

        private void SubMenuServidores_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close path, including the X strip, and shows the parent submenu again;
            // if that static field was never set, this throws a NullReferenceException.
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
            // Hovering turns the strip dark red, RGB 180,5,5, and keeps the white X readable.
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
            // Transparent lets the form's background image show through the strip again.
            botnClose.BackColor = System.Drawing.Color.Transparent;
        }
        #endregion

        #region Diseño
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the 167x90 buttons in columns at x 37, 231, 413 and 596, with rows at y 144, 258
        /// and 374. The 810x35 close strip spans the full client width and replaces the title-bar
        /// buttons, because ControlBox is false.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SubMenuSIN));
            this.btnRegSistema = new Button();
            this.btnCuis = new Button();
            this.botnClose = new Button();
            this.btnToken = new Button();
            this.btnSincronizacion = new Button();
            this.btnHomologa = new Button();
            this.btnPuntoVenta = new Button();
            this.btnOffline = new Button();
            this.btnCufd = new Button();
            this.btnMail = new Button();
            this.btnContingencia = new Button();
            this.SuspendLayout();
            // 
            // btnRegSistema
            // 
            this.btnRegSistema.BackgroundImage = ((Image)(resources.GetObject("btnRegSistema.BackgroundImage")));
            this.btnRegSistema.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnRegSistema.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnRegSistema.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnRegSistema.Location = new Point(37, 144);
            this.btnRegSistema.Name = "btnRegSistema";
            this.btnRegSistema.Size = new Size(167, 90);
            this.btnRegSistema.TabIndex = 29;
            this.btnRegSistema.TextAlign = ContentAlignment.MiddleRight;
            this.btnRegSistema.UseVisualStyleBackColor = true;
            this.btnRegSistema.Click += new EventHandler(this.btnRegSistema_Click);
            // 
            // btnCuis
            // 
            this.btnCuis.BackgroundImage = ((Image)(resources.GetObject("btnCuis.BackgroundImage")));
            this.btnCuis.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnCuis.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnCuis.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCuis.Location = new Point(413, 144);
            this.btnCuis.Name = "btnCuis";
            this.btnCuis.Size = new Size(167, 90);
            this.btnCuis.TabIndex = 30;
            this.btnCuis.TextAlign = ContentAlignment.MiddleRight;
            this.btnCuis.UseVisualStyleBackColor = true;
            this.btnCuis.Click += new EventHandler(this.btnCuis_Click);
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
            // btnToken
            // 
            this.btnToken.BackgroundImage = ((Image)(resources.GetObject("btnToken.BackgroundImage")));
            this.btnToken.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnToken.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnToken.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnToken.Location = new Point(231, 144);
            this.btnToken.Name = "btnToken";
            this.btnToken.Size = new Size(167, 90);
            this.btnToken.TabIndex = 40;
            this.btnToken.TextAlign = ContentAlignment.MiddleRight;
            this.btnToken.UseVisualStyleBackColor = true;
            this.btnToken.Click += new EventHandler(this.btnToken_Click);
            // 
            // btnSincronizacion
            // 
            this.btnSincronizacion.BackgroundImage = ((Image)(resources.GetObject("btnSincronizacion.BackgroundImage")));
            this.btnSincronizacion.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnSincronizacion.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSincronizacion.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnSincronizacion.Location = new Point(231, 258);
            this.btnSincronizacion.Name = "btnSincronizacion";
            this.btnSincronizacion.Size = new Size(167, 90);
            this.btnSincronizacion.TabIndex = 43;
            this.btnSincronizacion.TextAlign = ContentAlignment.MiddleRight;
            this.btnSincronizacion.UseVisualStyleBackColor = true;
            this.btnSincronizacion.Click += new EventHandler(this.btnSincronizacion_Click);
            // 
            // btnHomologa
            // 
            this.btnHomologa.BackgroundImage = ((Image)(resources.GetObject("btnHomologa.BackgroundImage")));
            this.btnHomologa.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnHomologa.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnHomologa.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnHomologa.Location = new Point(413, 258);
            this.btnHomologa.Name = "btnHomologa";
            this.btnHomologa.Size = new Size(167, 90);
            this.btnHomologa.TabIndex = 42;
            this.btnHomologa.TextAlign = ContentAlignment.MiddleRight;
            this.btnHomologa.UseVisualStyleBackColor = true;
            this.btnHomologa.Click += new EventHandler(this.btnHomologa_Click);
            // 
            // btnPuntoVenta
            // 
            this.btnPuntoVenta.BackgroundImage = ((Image)(resources.GetObject("btnPuntoVenta.BackgroundImage")));
            this.btnPuntoVenta.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnPuntoVenta.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnPuntoVenta.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnPuntoVenta.Location = new Point(37, 258);
            this.btnPuntoVenta.Name = "btnPuntoVenta";
            this.btnPuntoVenta.Size = new Size(167, 90);
            this.btnPuntoVenta.TabIndex = 41;
            this.btnPuntoVenta.TextAlign = ContentAlignment.MiddleRight;
            this.btnPuntoVenta.UseVisualStyleBackColor = true;
            this.btnPuntoVenta.Click += new EventHandler(this.btnPuntoVenta_Click);
            // 
            // btnOffline
            // 
            this.btnOffline.BackgroundImage = ((Image)(resources.GetObject("btnOffline.BackgroundImage")));
            this.btnOffline.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnOffline.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnOffline.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnOffline.Location = new Point(596, 258);
            this.btnOffline.Name = "btnOffline";
            this.btnOffline.Size = new Size(167, 90);
            this.btnOffline.TabIndex = 46;
            this.btnOffline.TextAlign = ContentAlignment.MiddleRight;
            this.btnOffline.UseVisualStyleBackColor = true;
            this.btnOffline.Click += new EventHandler(this.btnOffline_Click);
            // 
            // btnCufd
            // 
            this.btnCufd.BackgroundImage = ((Image)(resources.GetObject("btnCufd.BackgroundImage")));
            this.btnCufd.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnCufd.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnCufd.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCufd.Location = new Point(596, 144);
            this.btnCufd.Name = "btnCufd";
            this.btnCufd.Size = new Size(167, 90);
            this.btnCufd.TabIndex = 45;
            this.btnCufd.TextAlign = ContentAlignment.MiddleRight;
            this.btnCufd.UseVisualStyleBackColor = true;
            this.btnCufd.Click += new EventHandler(this.btnCufd_Click);
            // 
            // btnMail
            // 
            this.btnMail.BackgroundImage = ((Image)(resources.GetObject("btnMail.BackgroundImage")));
            this.btnMail.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnMail.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnMail.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnMail.Location = new Point(231, 374);
            this.btnMail.Name = "btnMail";
            this.btnMail.Size = new Size(167, 90);
            this.btnMail.TabIndex = 44;
            this.btnMail.TextAlign = ContentAlignment.MiddleRight;
            this.btnMail.UseVisualStyleBackColor = true;
            this.btnMail.Click += new EventHandler(this.btnMail_Click);
            // 
            // btnContingencia
            // 
            this.btnContingencia.BackgroundImage = ((Image)(resources.GetObject("btnContingencia.BackgroundImage")));
            this.btnContingencia.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnContingencia.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnContingencia.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnContingencia.Location = new Point(413, 374);
            this.btnContingencia.Name = "btnContingencia";
            this.btnContingencia.Size = new Size(167, 90);
            this.btnContingencia.TabIndex = 47;
            this.btnContingencia.TextAlign = ContentAlignment.MiddleRight;
            this.btnContingencia.UseVisualStyleBackColor = true;
            this.btnContingencia.Click += new EventHandler(this.btnContingencia_Click);
            // 
            // SubMenuSIN
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(810, 546);
            this.ControlBox = false;
            this.Controls.Add(this.btnContingencia);
            this.Controls.Add(this.btnOffline);
            this.Controls.Add(this.btnCufd);
            this.Controls.Add(this.btnMail);
            this.Controls.Add(this.btnSincronizacion);
            this.Controls.Add(this.btnHomologa);
            this.Controls.Add(this.btnPuntoVenta);
            this.Controls.Add(this.btnToken);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.btnCuis);
            this.Controls.Add(this.btnRegSistema);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubMenuSIN";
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
