/*
 * Shows a sale summary whose public boxes and flags are set by the caller before it appears. Load
 * applies the two flags to the card label and the title, and Shown moves focus to Aceptar. Any
 * close, whether by X, Aceptar, Enter or Escape, runs FormClosed, which clears
 * Facturacion.FinalizandoVenta and re-enables the Facturacion window if it still exists.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Resumen al terminar la venta: lo pagado por forma de pago, el descuento, el total a pagar,
    /// el total de la factura, el cambio en grande y los cupones. Facturar llena las cajas antes de
    /// mostrarla; con EsPagoQR la tarjeta se muestra como pago QR y con FacturarEmpresaDelivery el
    /// titulo dice que la venta es de empresa delivery. Aceptar, Enter o Escape la cierran.
    /// </summary>
    public class ReporteVenta : Form
    {
        #region Atributos

        /// <summary>
        /// These flags are read only in Load, so they must be set before the form is shown; setting
        /// them later leaves the labels unchanged.
        /// </summary>
        public bool EsPagoQR;
        public bool FacturarEmpresaDelivery;

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblEfectivo;
        /// <summary>
        /// These boxes are public so the caller can write the amounts. Each one starts as 0.00 and
        /// is read-only.
        /// </summary>
        public TextBox txtEfectivo;
        private Label lblTarjeta;
        public TextBox txtTarjeta;
        private Label lblVales;
        public TextBox txtVales;
        private Label lblCxC;
        public TextBox txtCxC;
        private Label lblDescuento;
        public TextBox txtDescuento;
        private Label lblTotalaPagar;
        public TextBox txtTotalaPagar;
        private Label lblTotalFactura;
        public TextBox TxtTotalFactura;
        private Label lblCambio;
        public TextBox txtCambio;
        /// <summary>
        /// The coupon label starts empty, so that line stays blank unless the caller gives it text.
        /// </summary>
        public Label LblCupon;
        private Button btnAceptar;

        #endregion

        #region Constructor

        public ReporteVenta()
        {
            InitializeComponent();
        }

        #endregion

        #region Eventos

        private void ReporteVenta_Load(object sender, EventArgs e)
        {
            // EsPagoQR only changes the label text; the amount is still shown in txtTarjeta.
            if (EsPagoQR)
                lblTarjeta.Text = "PAGO QR:";
            if (FacturarEmpresaDelivery)
                lblTitulo.Text = "RESUMEN DE VENTA - EMPRESA DELIVERY";
        }

        private void ReporteVenta_Shown(object sender, EventArgs e)
        {
            // Focus is set here rather than in Load because a control can take focus only once the
            // form is visible.
            btnAceptar.Focus();
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Cerrado el resumen termina la venta: Facturacion, deshabilitada mientras se finaliza,
        /// vuelve a habilitarse para la siguiente.
        /// </summary>
        private void ReporteVenta_FormClosed(object sender, FormClosedEventArgs e)
        {
            Facturacion.FinalizandoVenta = false;
            // The IsDisposed check lets the summary close safely after the sale window is already
            // gone.
            if (Facturacion.frmFacturacion != null && !Facturacion.frmFacturacion.IsDisposed)
                Facturacion.frmFacturacion.Enabled = true;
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

        /// <summary>
        /// The rows are placed in a loop at y = 42 + i*30, so TOTAL FACTURA (i = 6) lands at y =
        /// 222 and CAMBIO follows at 258. The five arrays must stay in the same order.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblEfectivo = new Label();
            this.txtEfectivo = new TextBox();
            this.lblTarjeta = new Label();
            this.txtTarjeta = new TextBox();
            this.lblVales = new Label();
            this.txtVales = new TextBox();
            this.lblCxC = new Label();
            this.txtCxC = new TextBox();
            this.lblDescuento = new Label();
            this.txtDescuento = new TextBox();
            this.lblTotalaPagar = new Label();
            this.txtTotalaPagar = new TextBox();
            this.lblTotalFactura = new Label();
            this.TxtTotalFactura = new TextBox();
            this.lblCambio = new Label();
            this.txtCambio = new TextBox();
            this.LblCupon = new Label();
            this.btnAceptar = new Button();
            this.SuspendLayout();
            Font fuenteTitulo = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            Font fuenteEtiqueta = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            Font fuenteCambio = new Font("Microsoft Sans Serif", 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = fuenteTitulo;
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(380, 30);
            this.lblTitulo.Text = "RESUMEN DE VENTA";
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
            this.botnClose.TabIndex = 2;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "X";
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.btnAceptar_Click);
            // 
            // Filas: etiqueta a la izquierda, importe a la derecha
            // 
            Label[] etiquetas = { this.lblEfectivo, this.lblTarjeta, this.lblVales, this.lblCxC, this.lblDescuento, this.lblTotalaPagar, this.lblTotalFactura };
            TextBox[] importes = { this.txtEfectivo, this.txtTarjeta, this.txtVales, this.txtCxC, this.txtDescuento, this.txtTotalaPagar, this.TxtTotalFactura };
            string[] textos = { "EFECTIVO:", "TARJETA:", "VALES:", "CUENTAS POR COBRAR:", "DESCUENTO:", "TOTAL A PAGAR:", "TOTAL FACTURA:" };
            string[] nombresEtiquetas = { "lblEfectivo", "lblTarjeta", "lblVales", "lblCxC", "lblDescuento", "lblTotalaPagar", "lblTotalFactura" };
            string[] nombresImportes = { "txtEfectivo", "txtTarjeta", "txtVales", "txtCxC", "txtDescuento", "txtTotalaPagar", "TxtTotalFactura" };
            for (int i = 0; i < etiquetas.Length; i++)
            {
                etiquetas[i].BackColor = Color.Transparent;
                etiquetas[i].Font = fuenteEtiqueta;
                etiquetas[i].Location = new Point(12, 42 + i * 30);
                etiquetas[i].Name = nombresEtiquetas[i];
                etiquetas[i].Size = new Size(220, 24);
                etiquetas[i].Text = textos[i];
                etiquetas[i].TextAlign = ContentAlignment.MiddleRight;
                importes[i].BackColor = Color.White;
                importes[i].Font = fuenteEtiqueta;
                importes[i].Location = new Point(240, 42 + i * 30);
                importes[i].Name = nombresImportes[i];
                importes[i].ReadOnly = true;
                importes[i].Size = new Size(160, 24);
                importes[i].TabStop = false;
                importes[i].Text = "0.00";
                importes[i].TextAlign = HorizontalAlignment.Right;
            }
            // 
            // lblCambio / txtCambio
            // 
            this.lblCambio.BackColor = Color.Transparent;
            this.lblCambio.Font = fuenteCambio;
            this.lblCambio.Location = new Point(12, 258);
            this.lblCambio.Name = "lblCambio";
            this.lblCambio.Size = new Size(220, 40);
            this.lblCambio.Text = "CAMBIO:";
            this.lblCambio.TextAlign = ContentAlignment.MiddleRight;
            this.txtCambio.BackColor = Color.White;
            this.txtCambio.Font = fuenteCambio;
            this.txtCambio.ForeColor = Color.FromArgb(180, 5, 5);
            this.txtCambio.Location = new Point(240, 258);
            this.txtCambio.Name = "txtCambio";
            this.txtCambio.ReadOnly = true;
            this.txtCambio.Size = new Size(160, 38);
            this.txtCambio.TabStop = false;
            this.txtCambio.Text = "0.00";
            this.txtCambio.TextAlign = HorizontalAlignment.Right;
            // 
            // LblCupon
            // 
            this.LblCupon.BackColor = Color.Transparent;
            this.LblCupon.Font = fuenteEtiqueta;
            this.LblCupon.Location = new Point(12, 304);
            this.LblCupon.Name = "LblCupon";
            this.LblCupon.Size = new Size(396, 24);
            this.LblCupon.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnAceptar
            // 
            this.btnAceptar.Font = fuenteEtiqueta;
            this.btnAceptar.Location = new Point(150, 334);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new Size(120, 38);
            this.btnAceptar.TabIndex = 1;
            this.btnAceptar.Text = "ACEPTAR";
            this.btnAceptar.Click += new EventHandler(this.btnAceptar_Click);
            // 
            // ReporteVenta
            // 
            this.AcceptButton = this.btnAceptar;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.None;
            this.CancelButton = this.btnAceptar;
            this.ClientSize = new Size(420, 384);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.botnClose);
            this.Controls.AddRange(etiquetas);
            this.Controls.AddRange(importes);
            this.Controls.Add(this.lblCambio);
            this.Controls.Add(this.txtCambio);
            this.Controls.Add(this.LblCupon);
            this.Controls.Add(this.btnAceptar);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReporteVenta";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.ReporteVenta_Load);
            this.Shown += new EventHandler(this.ReporteVenta_Shown);
            this.FormClosed += new FormClosedEventHandler(this.ReporteVenta_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
