/*
 * Fills a fixed-size dialog from three fields that the caller sets before showing it. The bank
 * response supplies the Id, expiry, amount and base64 image, the request supplies a fallback
 * amount, and the company record adds an account line. All of the filling happens in the Shown
 * handler, so these fields must be assigned before ShowDialog. The decoded image is copied to
 * FrmPublicidad, which is found by name among the open forms, and FormClosed sends that form back
 * to its advertising. The two action buttons are public so the caller can attach their Click
 * handlers.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Soltenix.Poco.Modelos;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Muestra al cajero, y al cliente en FrmPublicidad cuando esta abierta, el QR de cobro del
    /// banco que Facturar genero o verifico: la imagen, su Id, el vencimiento y el monto. Facturar
    /// la abre con ShowDialog(this) y atiende btonConfirmarPago (consulta si el QR fue pagado y
    /// registra la venta) y btonCancelar (cierra esta forma); la X equivale a Cancelar. Al cerrarse
    /// FrmPublicidad vuelve a la publicidad.
    /// </summary>
    public class FrmPagoDatosQR : Form
    {
        #region Atributos

        public EmpresaServiciosWebApiDto EmpresaServiciosWebApiDto;
        public ResponseWebApiBcpDto ResponseWebApiBcpDto;
        public RequestObtenerQrDto RequestObtenerQrDto;
        /// <summary>
        /// Verdadero cuando el QR no se genero ahora sino que se verifico uno ya existente.
        /// </summary>
        public bool QrVerificado;

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private PictureBox picQr;
        private Label lblIdQr;
        private Label lblVencimiento;
        private Label lblMonto;
        private Label lblEstado;
        public Button btonConfirmarPago;
        public Button btonCancelar;

        #endregion

        #region Constructor

        public FrmPagoDatosQR()
        {
            InitializeComponent();
        }

        #endregion

        #region Eventos

        private void FrmPagoDatosQR_Shown(object sender, EventArgs e)
        {
            // When there is no response or no Data, the dialog shows only a message, confirming is
            // disabled and FrmPublicidad is left untouched.
            QrResponseDto datos = ResponseWebApiBcpDto?.Data;
            if (datos == null)
            {
                lblEstado.Text = "No hay datos del QR.";
                btonConfirmarPago.Enabled = false;
                return;
            }

            string idTexto = "Id QR: " + datos.Id;
            string vencimientoTexto = "Vence: " + datos.ExpirationDate;
            // A zero bank amount falls back to the requested amount, or to 0 when there is no
            // request. For example, Monto 0 and Amount 1234.5 give "Monto: Bs 1,234.50", with
            // separators taken from the current culture.
            decimal monto = datos.Monto != 0 ? datos.Monto : (RequestObtenerQrDto != null ? RequestObtenerQrDto.Amount : 0);
            string montoTexto = "Monto: Bs " + monto.ToString("##,##0.00");

            lblIdQr.Text = idTexto;
            lblVencimiento.Text = vencimientoTexto;
            lblMonto.Text = montoTexto;
            lblEstado.Text = QrVerificado
                ? "QR verificado. Confirme el pago."
                : "Pida al cliente que pague el QR y confirme el pago.";
            // The account line is added only when the company record exists and its account is not
            // blank.
            if (EmpresaServiciosWebApiDto != null && !string.IsNullOrWhiteSpace(EmpresaServiciosWebApiDto.CuentaEmpresa))
                lblEstado.Text += Environment.NewLine + "Cuenta: " + EmpresaServiciosWebApiDto.CuentaEmpresa.Trim();

            picQr.Image = ImagenQr(datos.QrImage);

            FrmPublicidad publicidad = Application.OpenForms["FrmPublicidad"] as FrmPublicidad;
            // The advertising form gets its own Bitmap copy because picQr.Image is disposed with
            // this form in Dispose. If decoding failed, picQr has no image and the mirror is
            // skipped.
            if (publicidad != null && picQr.Image != null)
                publicidad.MostrarQR(new Bitmap(picQr.Image), idTexto, vencimientoTexto, montoTexto);
        }

        private void FrmPagoDatosQR_FormClosed(object sender, FormClosedEventArgs e)
        {
            FrmPublicidad publicidad = Application.OpenForms["FrmPublicidad"] as FrmPublicidad;
            if (publicidad != null)
                publicidad.VolverAPublicidad();
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            btonCancelar.PerformClick();
        }

        #endregion

        #region Metodos privados

        /// <summary>
        /// La imagen del QR llega del banco como PNG en base64; sin imagen (un QR verificado la
        /// trae vacia) no se muestra nada.
        /// </summary>
        private static Image ImagenQr(string pBase64)
        {
            // Blank input and any decode failure, such as invalid base64 or bytes that are not an
            // image, both yield null.
            if (string.IsNullOrWhiteSpace(pBase64))
                return null;
            try
            {
                using (var flujo = new MemoryStream(Convert.FromBase64String(pBase64)))
                using (var imagen = Image.FromStream(flujo))
                {
                    // Image.FromStream needs its stream to stay open for the image's lifetime, so
                    // the image is copied into an independent Bitmap before both are disposed.
                    return new Bitmap(imagen);
                }
            }
            catch (Exception ex)
            {
                var mensaje = ex.Message;
                return null;
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Frees the Bitmap that ImagenQr created; the copy handed to FrmPublicidad is a
                // separate object.
                picQr.Image?.Dispose();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.picQr = new PictureBox();
            this.lblIdQr = new Label();
            this.lblVencimiento = new Label();
            this.lblMonto = new Label();
            this.lblEstado = new Label();
            this.btonConfirmarPago = new Button();
            this.btonCancelar = new Button();
            ((ISupportInitialize)(this.picQr)).BeginInit();
            this.SuspendLayout();
            Font fuenteTitulo = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            Font fuenteEtiqueta = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = fuenteTitulo;
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(400, 30);
            this.lblTitulo.Text = "PAGO CON QR";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = fuenteTitulo;
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(400, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(40, 30);
            this.botnClose.TabIndex = 3;
            this.botnClose.Text = "X";
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // picQr
            // 
            this.picQr.BackColor = Color.White;
            this.picQr.Location = new Point(100, 40);
            this.picQr.Name = "picQr";
            this.picQr.Size = new Size(240, 240);
            this.picQr.SizeMode = PictureBoxSizeMode.Zoom;
            this.picQr.TabStop = false;
            // 
            // lblIdQr / lblVencimiento / lblMonto / lblEstado
            // 
            this.lblIdQr.BackColor = Color.Transparent;
            this.lblIdQr.Font = fuenteEtiqueta;
            this.lblIdQr.Location = new Point(12, 288);
            this.lblIdQr.Name = "lblIdQr";
            this.lblIdQr.Size = new Size(416, 22);
            this.lblIdQr.TextAlign = ContentAlignment.MiddleCenter;
            this.lblVencimiento.BackColor = Color.Transparent;
            this.lblVencimiento.Font = fuenteEtiqueta;
            this.lblVencimiento.Location = new Point(12, 312);
            this.lblVencimiento.Name = "lblVencimiento";
            this.lblVencimiento.Size = new Size(416, 22);
            this.lblVencimiento.TextAlign = ContentAlignment.MiddleCenter;
            this.lblMonto.BackColor = Color.Transparent;
            this.lblMonto.Font = fuenteEtiqueta;
            this.lblMonto.Location = new Point(12, 336);
            this.lblMonto.Name = "lblMonto";
            this.lblMonto.Size = new Size(416, 22);
            this.lblMonto.TextAlign = ContentAlignment.MiddleCenter;
            this.lblEstado.BackColor = Color.Transparent;
            this.lblEstado.Location = new Point(12, 362);
            this.lblEstado.Name = "lblEstado";
            this.lblEstado.Size = new Size(416, 34);
            this.lblEstado.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btonConfirmarPago / btonCancelar
            // 
            this.btonConfirmarPago.BackColor = Color.FromArgb(40, 140, 60);
            this.btonConfirmarPago.Font = fuenteEtiqueta;
            this.btonConfirmarPago.ForeColor = Color.White;
            this.btonConfirmarPago.Location = new Point(60, 402);
            this.btonConfirmarPago.Name = "btonConfirmarPago";
            this.btonConfirmarPago.Size = new Size(180, 44);
            this.btonConfirmarPago.TabIndex = 1;
            this.btonConfirmarPago.Text = "CONFIRMAR PAGO";
            this.btonConfirmarPago.UseVisualStyleBackColor = false;
            this.btonCancelar.Font = fuenteEtiqueta;
            this.btonCancelar.Location = new Point(250, 402);
            this.btonCancelar.Name = "btonCancelar";
            this.btonCancelar.Size = new Size(130, 44);
            this.btonCancelar.TabIndex = 2;
            this.btonCancelar.Text = "CANCELAR";
            // 
            // FrmPagoDatosQR
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(440, 458);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.picQr);
            this.Controls.Add(this.lblIdQr);
            this.Controls.Add(this.lblVencimiento);
            this.Controls.Add(this.lblMonto);
            this.Controls.Add(this.lblEstado);
            this.Controls.Add(this.btonConfirmarPago);
            this.Controls.Add(this.btonCancelar);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPagoDatosQR";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.FrmPagoDatosQR_FormClosed);
            this.Shown += new EventHandler(this.FrmPagoDatosQR_Shown);
            ((ISupportInitialize)(this.picQr)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
