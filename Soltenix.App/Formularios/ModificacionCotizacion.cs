/*
 * Records the dollar buy rate for a date chosen in a picker. Load sets the picker to the server's
 * date and shows the current rate. Typed input is filtered by UtilFunciones.NumeroDecimal, and
 * Grabar parses the text, rejects values of zero or below, and calls the static GrabaCotizacion.
 * GrabaCotizacion wraps one CotizacionDolar in a list and passes it, with a new context, to
 * UpdateCotizacionCompra. On success the input is cleared and the rate label is refreshed; closing
 * shows the main menu or the submenu again, depending on Principal.MenuBarras.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Soltenix.App.Controles;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Cotizacion del dolar (compra) de un dia. La venta (Facturar) lee la cotizacion de la fecha
    /// mas reciente (CotizacionManager.ObtieneUltimaCotizacionCompra), asi que la del dia de hoy es
    /// la que cobra.
    /// </summary>
    public class ModificacionCotizacion : Form
    {
        #region Attributes

        private readonly CotizacionManager _CotizacionManager;
        private readonly ConfiguracionManager _ConfiguracionManager;

        #endregion

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblFecha;
        private DateTimePicker dtpFecha;
        private Label lblCompra;
        private TextBox txtCompra;
        private Label lblUltima;
        private Button btnGrabar;
        private Button btnSalir;

        public ModificacionCotizacion()
        {
            InitializeComponent();
            _CotizacionManager = new CotizacionManager();
            _ConfiguracionManager = new ConfiguracionManager();
        }

        #region Eventos

        private void ModificacionCotizacion_Load(object sender, EventArgs e)
        {
            // Uses the server's date rather than the local clock; .Date drops the time part.
            dtpFecha.Value = _ConfiguracionManager.FechaServidor().Date;
            MuestraUltimaCotizacion();
        }

        private void txtCompra_KeyPress(object sender, KeyPressEventArgs e)
        {
            UtilFunciones.NumeroDecimal(e);
        }

        private void btnGrabar_Click(object sender, EventArgs e)
        {
            decimal compra;
            try
            {
                compra = UtilFunciones.StringToTipoDecimal(txtCompra.Text);
            }
            catch (FormatException)
            {
                compra = 0;
            }
            if (compra <= 0)
            {
                MessageBox.Show("Debe colocar una cotizacion mayor a cero, por favor revise", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The picker value is passed with its time part, which GrabaCotizacion strips. The
            // current user's id is stored with the rate.
            if (GrabaCotizacion(dtpFecha.Value, compra, Principal.idUsuarioPrincipal))
            {
                Principal.Mensaje = new CuadroMensaje(true);
                Principal.Mensaje.ShowDialog();
                txtCompra.Text = string.Empty;
                // The label shows whatever ObtieneUltimaCotizacionCompra returns, not the value
                // just saved for the chosen date.
                MuestraUltimaCotizacion();
            }
            else
                MessageBox.Show("Hubo problemas en la grabacion de la cotizacion, por favor informe del error al departamento de sistemas.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ModificacionCotizacion_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Principal.MenuBarras)
            {
                Principal.menuPrin.Enabled = true;
                MenuPrincipal.MPrincipal.Visible = true;
                Principal.MenuBarras = false;
            }
            else
                SubMenuRennonoTI.SMRennonoTI.Visible = true;
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Graba (o corrige) la cotizacion de compra del dia de pFecha, sin hora, en una
        /// transaccion. Devuelve falso si no se pudo grabar.
        /// </summary>
        public static bool GrabaCotizacion(DateTime pFecha, decimal pCompra, string pCodUsuario)
        {
            // A single-item list is built because UpdateCotizacionCompra takes a list; the rate is
            // saved as not closed (Cerrado false).
            List<CotizacionDolar> cotizaciones = new List<CotizacionDolar>
            {
                new CotizacionDolar { FechaCotizacion = pFecha.Date, Compra = pCompra, Cerrado = false, CodUsuario = pCodUsuario }
            };
            // The using block disposes the context after the update returns, whether it succeeds
            // or fails.
            using (EVNETECEntities contexto = new EVNETECEntities(ConexionBDCOI.CadenaConexion()))
            {
                return new CotizacionManager().UpdateCotizacionCompra(cotizaciones, contexto);
            }
        }

        private void MuestraUltimaCotizacion()
        {
            // With the format "##,##0.00", 1234.5 shows as "1,234.50" and 6.96 as "6.96", using
            // the current culture's separators.
            lblUltima.Text = "Cotizacion vigente: " + _CotizacionManager.ObtieneUltimaCotizacionCompra().ToString("##,##0.00");
        }

        #endregion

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
        /// The rate text box accepts at most 10 characters and is right-aligned; Load and
        /// FormClosing are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblFecha = new Label();
            this.dtpFecha = new DateTimePicker();
            this.lblCompra = new Label();
            this.txtCompra = new TextBox();
            this.lblUltima = new Label();
            this.btnGrabar = new Button();
            this.btnSalir = new Button();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(372, 30);
            this.lblTitulo.TabIndex = 10;
            this.lblTitulo.Text = "COTIZACION DEL DOLAR";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.Cursor = Cursors.Hand;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(372, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(48, 30);
            this.botnClose.TabIndex = 11;
            this.botnClose.Text = "X";
            this.botnClose.TextAlign = ContentAlignment.MiddleRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            this.botnClose.MouseEnter += new EventHandler(this.botnClose_MouseEnter);
            this.botnClose.MouseLeave += new EventHandler(this.botnClose_MouseLeave);
            // 
            // lblFecha
            // 
            this.lblFecha.BackColor = Color.Transparent;
            this.lblFecha.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblFecha.Location = new Point(30, 60);
            this.lblFecha.Name = "lblFecha";
            this.lblFecha.Size = new Size(150, 22);
            this.lblFecha.TabIndex = 0;
            this.lblFecha.Text = "Fecha";
            // 
            // dtpFecha
            // 
            this.dtpFecha.Format = DateTimePickerFormat.Short;
            this.dtpFecha.Location = new Point(190, 58);
            this.dtpFecha.Name = "dtpFecha";
            this.dtpFecha.Size = new Size(190, 20);
            this.dtpFecha.TabIndex = 1;
            // 
            // lblCompra
            // 
            this.lblCompra.BackColor = Color.Transparent;
            this.lblCompra.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblCompra.Location = new Point(30, 100);
            this.lblCompra.Name = "lblCompra";
            this.lblCompra.Size = new Size(150, 22);
            this.lblCompra.TabIndex = 2;
            this.lblCompra.Text = "Compra (Bs. x $us)";
            // 
            // txtCompra
            // 
            this.txtCompra.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtCompra.Location = new Point(190, 97);
            this.txtCompra.MaxLength = 10;
            this.txtCompra.Name = "txtCompra";
            this.txtCompra.Size = new Size(190, 24);
            this.txtCompra.TabIndex = 3;
            this.txtCompra.TextAlign = HorizontalAlignment.Right;
            this.txtCompra.KeyPress += new KeyPressEventHandler(this.txtCompra_KeyPress);
            // 
            // lblUltima
            // 
            this.lblUltima.BackColor = Color.Transparent;
            this.lblUltima.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblUltima.Location = new Point(30, 140);
            this.lblUltima.Name = "lblUltima";
            this.lblUltima.Size = new Size(350, 22);
            this.lblUltima.TabIndex = 4;
            // 
            // btnGrabar
            // 
            this.btnGrabar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnGrabar.Location = new Point(90, 185);
            this.btnGrabar.Name = "btnGrabar";
            this.btnGrabar.Size = new Size(110, 40);
            this.btnGrabar.TabIndex = 5;
            this.btnGrabar.Text = "&Grabar";
            this.btnGrabar.UseVisualStyleBackColor = true;
            this.btnGrabar.Click += new EventHandler(this.btnGrabar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSalir.Location = new Point(220, 185);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(110, 40);
            this.btnSalir.TabIndex = 6;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // ModificacionCotizacion
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Tile;
            this.ClientSize = new Size(420, 270);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblFecha);
            this.Controls.Add(this.dtpFecha);
            this.Controls.Add(this.lblCompra);
            this.Controls.Add(this.txtCompra);
            this.Controls.Add(this.lblUltima);
            this.Controls.Add(this.btnGrabar);
            this.Controls.Add(this.btnSalir);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModificacionCotizacion";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.ModificacionCotizacion_FormClosing);
            this.Load += new EventHandler(this.ModificacionCotizacion_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
