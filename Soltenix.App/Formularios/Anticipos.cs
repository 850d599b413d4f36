/*
 * Shows the user's open cash habilitacion at the branch and records a cash advance against it.
 * Load calls CargaDatosCajero, which stores the habilitacion number, the purchase rate and the
 * available amount in fields. The save handler checks the typed amounts against those fields
 * before calling the advances manager. After a successful save it reloads them, so the next check
 * uses the reduced available amount.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Anticipos de caja del cajero habilitado (boton ANTICIPOS DE CAJA de la venta): muestra lo
    /// disponible en caja (lo vendido en la habilitacion menos los anticipos ya entregados) y esos
    /// anticipos, y registra un anticipo nuevo en bolivianos y/o dolares que no supere lo
    /// disponible (CajeroAnticiposManager).
    /// </summary>
    public class Anticipos : Form
    {
        #region Atributos

        private readonly CajeroAnticiposManager _CajeroAnticiposManager;
        private readonly FacturacionManager _FacturacionManager;
        private readonly ConfiguracionManager _ConfiguracionManager;
        /// <summary>
        /// Zero means no open habilitacion was found, and the save handler refuses to record in
        /// that case.
        /// </summary>
        private int _NroHabilitacionCajero;
        /// <summary>
        /// Rate that converts the dollar part of an advance to bolivianos; it is the CotizCompra of
        /// the habilitacion row, or 0 when that column is null.
        /// </summary>
        private decimal _Cotizacion;
        /// <summary>
        /// Amount in bolivianos that an advance may not exceed, as returned by MontoVendidoCajero.
        /// </summary>
        private decimal _Disponible;

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblCajero;
        private Label lblVendido;
        private Label lblAnticipos;
        private Label lblMontoBs;
        private TextBox txtMontoBs;
        private Label lblMontoUs;
        private TextBox txtMontoUs;
        private Button btnGrabar;

        #endregion

        #region Constructor

        public Anticipos()
        {
            InitializeComponent();
            _CajeroAnticiposManager = new CajeroAnticiposManager();
            _FacturacionManager = new FacturacionManager();
            _ConfiguracionManager = new ConfiguracionManager();
        }

        #endregion

        #region Eventos

        private void Anticipos_Load(object sender, EventArgs e)
        {
            CargaDatosCajero();
        }

        private void btnGrabar_Click(object sender, EventArgs e)
        {
            // This guard works alongside the disabled button, because CargaDatosCajero sets the
            // number to zero when the user has no open habilitacion.
            if (_NroHabilitacionCajero == 0)
            {
                MessageBox.Show("El usuario no tiene una habilitación de caja abierta.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            decimal montoBs;
            decimal montoUs;
            // A FormatException from either box stops the save, with one message covering both
            // fields.
            try
            {
                montoBs = UtilFunciones.StringToTipoDecimal(txtMontoBs.Text);
                montoUs = UtilFunciones.StringToTipoDecimal(txtMontoUs.Text);
            }
            catch (FormatException)
            {
                MessageBox.Show("Monto no válido, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // One of the two amounts must be above zero; the other may be zero.
            if (montoBs <= 0 && montoUs <= 0)
            {
                MessageBox.Show("Introduzca el monto del anticipo.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Both parts are compared in bolivianos: with Bs 100, $us 20 and a rate of 6.96 the
            // total is 100 + 139.20 = 239.20, so an available amount of 200.00 rejects the
            // advance.
            if (montoBs + montoUs * _Cotizacion > _Disponible)
            {
                MessageBox.Show("El anticipo supera lo disponible en caja (Bs " + _Disponible.ToString("##,##0.00") + ").", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The manager returns the text "OK" on success; any other text is shown to the user as
            // the error.
            string resultado = _CajeroAnticiposManager.InsertUodateCajerosAnticipos(_NroHabilitacionCajero, montoBs, montoUs, Principal.WC_SUC, _ConfiguracionManager.FechaServidor());
            if (resultado == "OK")
            {
                MessageBox.Show("Anticipo registrado.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtMontoBs.Text = string.Empty;
                txtMontoUs.Text = string.Empty;
                // Reloading refreshes the available amount and the advance totals, so both the
                // labels and the next limit check include this advance.
                CargaDatosCajero();
            }
            else
            {
                MessageBox.Show(resultado, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void txtMonto_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Both amount boxes share this handler, and UtilFunciones.NumeroDecimal filters the
            // key press.
            UtilFunciones.NumeroDecimal(e);
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region Metodos privados

        /// <summary>
        /// La habilitacion abierta del usuario en la sucursal, lo disponible en ella (ventas menos
        /// anticipos, los dolares a la cotizacion de la habilitacion) y los anticipos entregados.
        /// </summary>
        private void CargaDatosCajero()
        {
            // Only the first row of the result is used as the user's open habilitacion at this
            // branch.
            DataTable cajero = _FacturacionManager.ObtenerDatosDeCajero(Principal.idUsuarioPrincipal, Principal.WC_SUC);
            if (cajero == null || cajero.Rows.Count == 0)
            {
                _NroHabilitacionCajero = 0;
                lblCajero.Text = "Sin habilitación de caja abierta";
                btnGrabar.Enabled = false;
                return;
            }

            DataRow fila = cajero.Rows[0];
            _NroHabilitacionCajero = Convert.ToInt32(fila["NroHabilitacionCajero"]);
            _Cotizacion = fila["CotizCompra"] == DBNull.Value ? 0 : Convert.ToDecimal(fila["CotizCompra"]);
            // If the available amount or the advances cannot be read, the button is disabled so no
            // advance is saved without a limit, while the habilitacion number stays set.
            try
            {
                _Disponible = _CajeroAnticiposManager.MontoVendidoCajero(_NroHabilitacionCajero, _Cotizacion);
                lblCajero.Text = "Cajero: " + fila["NombreCompleto"] + "   Habilitación: " + _NroHabilitacionCajero;
                lblVendido.Text = "Disponible en caja: Bs " + _Disponible.ToString("##,##0.00");
                // The boolean chooses the currency total shown: true for the Bs figure and false
                // for the $us figure.
                lblAnticipos.Text = "Anticipos: Bs " + _CajeroAnticiposManager.ObtenerMontoAnticiposDeCajero(_NroHabilitacionCajero, Principal.WC_SUC, true).ToString("##,##0.00")
                                    + "   $us " + _CajeroAnticiposManager.ObtenerMontoAnticiposDeCajero(_NroHabilitacionCajero, Principal.WC_SUC, false).ToString("##,##0.00");
                btnGrabar.Enabled = true;
            }
            catch (Exception ex)
            {
                btnGrabar.Enabled = false;
                MessageBox.Show("No se pudo consultar lo disponible en caja: " + ex.Message, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblCajero = new Label();
            this.lblVendido = new Label();
            this.lblAnticipos = new Label();
            this.lblMontoBs = new Label();
            this.txtMontoBs = new TextBox();
            this.lblMontoUs = new Label();
            this.txtMontoUs = new TextBox();
            this.btnGrabar = new Button();
            this.SuspendLayout();
            Font fuenteTitulo = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            Font fuenteEtiqueta = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = fuenteTitulo;
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(380, 30);
            this.lblTitulo.Text = "ANTICIPOS DE CAJA";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = fuenteTitulo;
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(380, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(40, 30);
            this.botnClose.TabIndex = 5;
            this.botnClose.Text = "X";
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // lblCajero / lblVendido / lblAnticipos
            // 
            this.lblCajero.BackColor = Color.Transparent;
            this.lblCajero.Font = fuenteEtiqueta;
            this.lblCajero.Location = new Point(12, 40);
            this.lblCajero.Name = "lblCajero";
            this.lblCajero.Size = new Size(396, 20);
            this.lblVendido.BackColor = Color.Transparent;
            this.lblVendido.Font = fuenteEtiqueta;
            this.lblVendido.Location = new Point(12, 64);
            this.lblVendido.Name = "lblVendido";
            this.lblVendido.Size = new Size(396, 20);
            this.lblAnticipos.BackColor = Color.Transparent;
            this.lblAnticipos.Font = fuenteEtiqueta;
            this.lblAnticipos.Location = new Point(12, 88);
            this.lblAnticipos.Name = "lblAnticipos";
            this.lblAnticipos.Size = new Size(396, 20);
            // 
            // lblMontoBs / txtMontoBs
            // 
            this.lblMontoBs.BackColor = Color.Transparent;
            this.lblMontoBs.Font = fuenteEtiqueta;
            this.lblMontoBs.Location = new Point(12, 124);
            this.lblMontoBs.Name = "lblMontoBs";
            this.lblMontoBs.Size = new Size(140, 20);
            this.lblMontoBs.Text = "Anticipo Bs:";
            this.txtMontoBs.Location = new Point(160, 122);
            this.txtMontoBs.Name = "txtMontoBs";
            this.txtMontoBs.Size = new Size(120, 20);
            this.txtMontoBs.TabIndex = 1;
            this.txtMontoBs.TextAlign = HorizontalAlignment.Right;
            this.txtMontoBs.KeyPress += new KeyPressEventHandler(this.txtMonto_KeyPress);
            // 
            // lblMontoUs / txtMontoUs
            // 
            this.lblMontoUs.BackColor = Color.Transparent;
            this.lblMontoUs.Font = fuenteEtiqueta;
            this.lblMontoUs.Location = new Point(12, 152);
            this.lblMontoUs.Name = "lblMontoUs";
            this.lblMontoUs.Size = new Size(140, 20);
            this.lblMontoUs.Text = "Anticipo $us:";
            this.txtMontoUs.Location = new Point(160, 150);
            this.txtMontoUs.Name = "txtMontoUs";
            this.txtMontoUs.Size = new Size(120, 20);
            this.txtMontoUs.TabIndex = 2;
            this.txtMontoUs.TextAlign = HorizontalAlignment.Right;
            this.txtMontoUs.KeyPress += new KeyPressEventHandler(this.txtMonto_KeyPress);
            // 
            // btnGrabar
            // 
            this.btnGrabar.Font = fuenteEtiqueta;
            this.btnGrabar.Location = new Point(296, 130);
            this.btnGrabar.Name = "btnGrabar";
            this.btnGrabar.Size = new Size(112, 40);
            this.btnGrabar.TabIndex = 3;
            this.btnGrabar.Text = "GRABAR";
            this.btnGrabar.Click += new EventHandler(this.btnGrabar_Click);
            // 
            // Anticipos
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(420, 188);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblCajero);
            this.Controls.Add(this.lblVendido);
            this.Controls.Add(this.lblAnticipos);
            this.Controls.Add(this.lblMontoBs);
            this.Controls.Add(this.txtMontoBs);
            this.Controls.Add(this.lblMontoUs);
            this.Controls.Add(this.txtMontoUs);
            this.Controls.Add(this.btnGrabar);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Anticipos";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.Anticipos_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
