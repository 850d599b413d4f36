/*
 * Reads QR voucher codes one at a time and asks the central server about each one. It rejects
 * repeated codes and mixes of voucher kinds. Each accepted code fills the grid and adds one
 * ValeLiberadoDto to a list. The first accepted code fixes in _SonDeValor whether the session
 * holds value vouchers or product vouchers. Aceptar turns the list into the static results and the
 * Facturacion fields; the constructor resets the static results, so each new form starts with no
 * earlier outcome. Pressing Enter in the code box triggers Agregar.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Canje de vales QR (boton VALES QR de la venta): cada codigo QR leido se busca entre los
    /// vales vigentes del servidor central (ValesVigentesManager.ObtenerCodigoValeQr) y se agrega a
    /// grdDatos, una fila por producto de un vale por producto o una fila por vale de valor. Todos
    /// los vales de un canje son del mismo tipo. Su propio Aceptar deja flag2, TipoValeValor,
    /// ValorValeQR y en Facturacion el estado del canje (EsVale, EsValeQR, EsValeValor,
    /// ValorValeQR, ValesCanjeadosQR, CodigoClienteVale); despues Facturacion atiende btnAceptar,
    /// copia grdDatos y cierra esta forma. Facturacion se deshabilita al abrirla y esta forma la
    /// vuelve a habilitar al cerrarse.
    /// Columnas de grdDatos que lee Facturacion: 1 numero del vale (serie de 4, "-tipo-" y numero),
    /// 4 valor del vale de valor o descripcion del producto del vale por producto, 8 cliente,
    /// 11 cantidad y 12 producto; el detalle del vale (CrearDetalleQR) imprime las columnas 1, 4 y 11.
    /// </summary>
    public class ValesQR : Form
    {
        #region Atributos

        /// <summary>
        /// Suma de los vales de valor del canje aceptado.
        /// </summary>
        public static decimal ValorValeQR;
        /// <summary>
        /// Verdadero cuando el canje se acepto con al menos un vale.
        /// </summary>
        public static bool flag2;
        /// <summary>
        /// Verdadero: vales de valor (pagan); falso: vales por producto (agregan productos).
        /// </summary>
        public static bool TipoValeValor;

        /// <summary>
        /// Load reads this for the title, so it must be set before the form is shown.
        /// </summary>
        public int NroHabiliatcionCajero;

        /// <summary>
        /// These are grid column indexes, and column 0 is kept hidden with zero width. Renumbering
        /// them moves the data that Facturacion reads at columns 1, 4, 8, 11 and 12.
        /// </summary>
        private const int _ColNumero = 1;
        private const int _ColReferencia = 2;
        private const int _ColTipoVale = 3;
        private const int _ColValor = 4;
        private const int _ColFechaInicio = 5;
        private const int _ColFechaExpiracion = 6;
        private const int _ColNumLiberado = 7;
        private const int _ColCliente = 8;
        private const int _ColNombre = 9;
        private const int _ColCodigoQr = 10;
        private const int _ColCantidad = 11;
        private const int _ColProducto = 12;

        private readonly ValesVigentesManager _ValesVigentesManager;
        private readonly ConfiguracionManager _ConfiguracionManager;
        /// <summary>
        /// Holds one entry per accepted QR code and is used for the duplicate check, the total and
        /// the list handed to Facturacion.
        /// </summary>
        private readonly List<ValeLiberadoDto> _Vales = new List<ValeLiberadoDto>();
        /// <summary>
        /// Null until the first voucher is added. After that it is true for value vouchers and
        /// false for product vouchers, and every later code must match it.
        /// </summary>
        private bool? _SonDeValor;

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblCodigo;
        private TextBox txtCodigoQr;
        private Button btnAgregar;
        public FlexCell.Grid grdDatos;
        private Label lblTotal;
        public Button btnAceptar;

        #endregion

        #region Constructor

        public ValesQR()
        {
            InitializeComponent();
            _ValesVigentesManager = new ValesVigentesManager();
            _ConfiguracionManager = new ConfiguracionManager();
            // The static results are reset for each instance so that an earlier acceptance is not
            // read as this one.
            flag2 = false;
            TipoValeValor = false;
            ValorValeQR = 0;
        }

        #endregion

        #region Eventos

        private void ValesQR_Load(object sender, EventArgs e)
        {
            grdDatos.Cols = 13;
            grdDatos.Rows = 1;
            grdDatos.Column(0).Width = 0;
            // Index 0 of titulos is unused because column 0 is hidden, so the loop starts at 1.
            string[] titulos = { "", "Vale", "Serie", "Tipo", "Valor / Producto", "Desde", "Hasta", "Liberado", "Cliente", "Descripción", "Código QR", "Cant.", "Producto" };
            for (int c = 1; c < titulos.Length; c++)
                grdDatos.Cell(0, c).Text = titulos[c];
            grdDatos.Column(_ColNumero).Width = 110;
            grdDatos.Column(_ColNombre).Width = 180;
            grdDatos.Column(_ColValor).Width = 100;
            grdDatos.Column(_ColCantidad).Width = 40;
            grdDatos.Column(_ColProducto).Width = 70;
            // These columns hold data but are hidden from the cashier.
            foreach (int c in new[] { _ColReferencia, _ColTipoVale, _ColFechaInicio, _ColFechaExpiracion, _ColNumLiberado, _ColCliente, _ColCodigoQr })
                grdDatos.Column(c).Visible = false;
            grdDatos.Locked = true;
            grdDatos.SelectionMode = FlexCell.SelectionModeEnum.ByRow;
            lblTitulo.Text = "VALES QR - Habilitación " + NroHabiliatcionCajero;
        }

        private void ValesQR_Shown(object sender, EventArgs e)
        {
            txtCodigoQr.Focus();
        }

        private void btnAgregar_Click(object sender, EventArgs e)
        {
            long codigoQr;
            // The code must parse as a positive long. The key filter and the MaxLength of 18 keep
            // input to digits, and 18 digits always fit in a long.
            if (!long.TryParse(txtCodigoQr.Text.Trim(), out codigoQr) || codigoQr <= 0)
            {
                MessageBox.Show("Lea o digite el código QR del vale.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The duplicate check runs before the server call, so a repeated scan makes no
            // request.
            if (_Vales.Any(v => v.CodValeQr == codigoQr))
            {
                MessageBox.Show("El vale ya está en la lista.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            List<ObtenerCodigoValeQrDto> filas = _ValesVigentesManager.ObtenerCodigoValeQr(_ConfiguracionManager.FechaServidor(), 0, string.Empty, string.Empty, 0, string.Empty, codigoQr);
            // A null list means the central server could not be reached, while an empty list means
            // no valid voucher matched. Each case gets its own message.
            if (filas == null)
            {
                MessageBox.Show("No existe conexión con el Servidor Central, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (filas.Count == 0)
            {
                MessageBox.Show("El vale no existe, ya fue canjeado, fue anulado o no está vigente.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The voucher counts as a value voucher only when no row has a product Codigo. One row
            // with a code makes the whole voucher a product voucher.
            bool deValor = filas.All(f => string.IsNullOrWhiteSpace(f.Codigo));
            if (_SonDeValor.HasValue && _SonDeValor.Value != deValor)
            {
                MessageBox.Show("No se pueden canjear juntos vales de valor y vales por producto.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The first accepted code fixes the kind for the rest of the session. Rejected codes
            // never change it because the checks return before this line.
            _SonDeValor = deValor;

            // Reference, number, client, dates and value come from the first row, but every row
            // still gets its own grid line.
            ObtenerCodigoValeQrDto vale = filas[0];
            // The value is read once and written into every row of this voucher.
            decimal valor = LeeValor(vale.ValorVale);
            foreach (ObtenerCodigoValeQrDto fila in filas)
                AgregaFila(fila, codigoQr, valor);

            // Autorizado, Anulado and Canjeado are fixed here, and the branch and user come from
            // Principal's static fields.
            _Vales.Add(new ValeLiberadoDto
            {
                CodReferencia = vale.CodReferencia,
                CodVale = vale.CodVale,
                CodTipoVale = vale.CodTipoVale,
                CodCliente = vale.CodCliente,
                NumLiberado = vale.NumLiberado,
                Valor = (int)valor,
                FechaInicio = vale.FechaInicio,
                FechaExpiracion = vale.FechaExpiracion,
                Autorizado = true,
                Anulado = false,
                Canjeado = false,
                CodSucursal = Principal.WC_SUC,
                CodUsuario = Principal.idUsuarioPrincipal,
                CodValeQr = codigoQr
            });

            // The label total is recomputed from the whole list each time, while product sessions
            // show only the count.
            lblTotal.Text = deValor
                ? "Vales de valor: " + _Vales.Count + "   Total Bs " + _Vales.Sum(v => (decimal)v.Valor).ToString("##,##0.00")
                : "Vales por producto: " + _Vales.Count;
            txtCodigoQr.Text = string.Empty;
            txtCodigoQr.Focus();
        }

        /// <summary>
        /// Corre antes que el Aceptar de Facturacion: sin vales el canje no se acepta (flag2
        /// falso y Facturacion no hace nada).
        /// </summary>
        private void btnAceptar_Click(object sender, EventArgs e)
        {
            // The flag is cleared first so that the empty-list return leaves Facturacion seeing no
            // accepted redemption.
            flag2 = false;
            if (_Vales.Count == 0)
            {
                MessageBox.Show("Agregue al menos un vale.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // _SonDeValor is set once any voucher is in the list, so this copies the session's
            // kind.
            TipoValeValor = _SonDeValor == true;
            // Product sessions pass a value of 0.
            ValorValeQR = TipoValeValor ? _Vales.Sum(v => (decimal)v.Valor) : 0;
            Facturacion.ValorValeQR = (double)ValorValeQR;
            Facturacion.EsVale = true;
            Facturacion.EsValeQR = !TipoValeValor;
            Facturacion.EsValeValor = TipoValeValor;
            // A new list is handed over, so later additions here do not reach Facturacion's list,
            // although the items themselves are shared.
            Facturacion.ValesCanjeadosQR = new List<ValeLiberadoDto>(_Vales);
            // The client code comes from the first voucher in the list.
            Facturacion.CodigoClienteVale = _Vales[0].CodCliente;
            // The flag is set last, after every Facturacion field is filled.
            flag2 = true;
        }

        private void txtCodigoQr_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter adds the code through PerformClick and is marked handled so that it is not
            // typed into the box. Every other key goes to solonumeros.
            if (e.KeyChar == (char)Keys.Enter)
            {
                e.Handled = true;
                btnAgregar.PerformClick();
                return;
            }
            UtilFunciones.solonumeros(e);
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ValesQR_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (Facturacion.frmFacturacion != null && !Facturacion.frmFacturacion.IsDisposed)
                Facturacion.frmFacturacion.Enabled = true;
        }

        #endregion

        #region Metodos privados

        /// <summary>
        /// Appends one grid row per server row. Whether Codigo is blank is decided per row: if so,
        /// column 4 holds the value as invariant "0.00" text, so 150.5 becomes "150.50"; otherwise
        /// it holds the product name.
        /// </summary>
        private void AgregaFila(ObtenerCodigoValeQrDto pFila, long pCodigoQr, decimal pValor)
        {
            grdDatos.Rows = grdDatos.Rows + 1;
            int fila = grdDatos.Rows - 1;
            grdDatos.Cell(fila, _ColNumero).Text = NumeroVale(pFila);
            grdDatos.Cell(fila, _ColReferencia).Text = (pFila.CodReferencia ?? string.Empty).Trim();
            grdDatos.Cell(fila, _ColTipoVale).Text = (pFila.CodTipoVale ?? string.Empty).Trim();
            grdDatos.Cell(fila, _ColValor).Text = string.IsNullOrWhiteSpace(pFila.Codigo) ? pValor.ToString("0.00", CultureInfo.InvariantCulture) : (pFila.Nombre ?? string.Empty).Trim();
            grdDatos.Cell(fila, _ColFechaInicio).Text = pFila.FechaInicio.ToString("dd/MM/yyyy");
            grdDatos.Cell(fila, _ColFechaExpiracion).Text = pFila.FechaExpiracion.ToString("dd/MM/yyyy");
            grdDatos.Cell(fila, _ColNumLiberado).Text = pFila.NumLiberado.ToString();
            grdDatos.Cell(fila, _ColCliente).Text = (pFila.CodCliente ?? string.Empty).Trim();
            grdDatos.Cell(fila, _ColNombre).Text = (pFila.Nombre ?? string.Empty).Trim();
            grdDatos.Cell(fila, _ColCodigoQr).Text = pCodigoQr.ToString();
            grdDatos.Cell(fila, _ColCantidad).Text = pFila.Cantidad.ToString();
            grdDatos.Cell(fila, _ColProducto).Text = (pFila.Codigo ?? string.Empty).Trim();
        }

        /// <summary>
        /// Facturar toma de este numero la serie (sus 4 primeros caracteres) y el numero del vale
        /// (desde el caracter 8): "ABCD-P-125" es la serie ABCD, vale 125.
        /// </summary>
        private static string NumeroVale(ObtenerCodigoValeQrDto pFila)
        {
            // CodReferencia is trimmed, padded with spaces to 4 characters and cut to 4, so "AB"
            // gives "AB  " and "ABCDEF" gives "ABCD", keeping the serie at a fixed width.
            string serie = (pFila.CodReferencia ?? string.Empty).Trim().PadRight(4).Substring(0, 4);
            // Only the first character of the type is used. Appending "0" makes a blank type give
            // "0" instead of making Substring fail.
            string tipo = ((pFila.CodTipoVale ?? string.Empty).Trim() + "0").Substring(0, 1);
            return serie + "-" + tipo + "-" + pFila.CodVale;
        }

        /// <summary>
        /// Uses invariant culture, so "150.50" reads as 150.50, and text that cannot be parsed
        /// counts as 0.
        /// </summary>
        private static decimal LeeValor(string pValor)
        {
            decimal valor;
            return decimal.TryParse(pValor, NumberStyles.Number, CultureInfo.InvariantCulture, out valor) ? valor : 0;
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
        /// The title label and the X button form the header, since ControlBox is false.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblCodigo = new Label();
            this.txtCodigoQr = new TextBox();
            this.btnAgregar = new Button();
            this.grdDatos = new FlexCell.Grid();
            this.lblTotal = new Label();
            this.btnAceptar = new Button();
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
            this.lblTitulo.Size = new Size(500, 30);
            this.lblTitulo.Text = "VALES QR";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = fuenteTitulo;
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(500, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(40, 30);
            this.botnClose.TabIndex = 5;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "X";
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // lblCodigo / txtCodigoQr / btnAgregar
            // 
            this.lblCodigo.BackColor = Color.Transparent;
            this.lblCodigo.Font = fuenteEtiqueta;
            this.lblCodigo.Location = new Point(12, 44);
            this.lblCodigo.Name = "lblCodigo";
            this.lblCodigo.Size = new Size(100, 20);
            this.lblCodigo.Text = "Código QR:";
            this.txtCodigoQr.Font = fuenteEtiqueta;
            this.txtCodigoQr.Location = new Point(112, 41);
            this.txtCodigoQr.MaxLength = 18;
            this.txtCodigoQr.Name = "txtCodigoQr";
            this.txtCodigoQr.Size = new Size(280, 22);
            this.txtCodigoQr.TabIndex = 1;
            this.txtCodigoQr.KeyPress += new KeyPressEventHandler(this.txtCodigoQr_KeyPress);
            this.btnAgregar.Font = fuenteEtiqueta;
            this.btnAgregar.Location = new Point(400, 38);
            this.btnAgregar.Name = "btnAgregar";
            this.btnAgregar.Size = new Size(128, 28);
            this.btnAgregar.TabIndex = 2;
            this.btnAgregar.Text = "AGREGAR";
            this.btnAgregar.Click += new EventHandler(this.btnAgregar_Click);
            // 
            // grdDatos
            // 
            this.grdDatos.Location = new Point(12, 74);
            this.grdDatos.Name = "grdDatos";
            this.grdDatos.Size = new Size(516, 200);
            this.grdDatos.TabIndex = 3;
            // 
            // lblTotal
            // 
            this.lblTotal.BackColor = Color.Transparent;
            this.lblTotal.Font = fuenteEtiqueta;
            this.lblTotal.Location = new Point(12, 286);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new Size(370, 24);
            // 
            // btnAceptar
            // 
            this.btnAceptar.BackColor = Color.FromArgb(40, 140, 60);
            this.btnAceptar.Font = fuenteEtiqueta;
            this.btnAceptar.ForeColor = Color.White;
            this.btnAceptar.Location = new Point(400, 280);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new Size(128, 38);
            this.btnAceptar.TabIndex = 4;
            this.btnAceptar.Text = "ACEPTAR";
            this.btnAceptar.UseVisualStyleBackColor = false;
            this.btnAceptar.Click += new EventHandler(this.btnAceptar_Click);
            // 
            // ValesQR
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(540, 330);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblCodigo);
            this.Controls.Add(this.txtCodigoQr);
            this.Controls.Add(this.btnAgregar);
            this.Controls.Add(this.grdDatos);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.btnAceptar);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ValesQR";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.ValesQR_FormClosed);
            this.Load += new EventHandler(this.ValesQR_Load);
            this.Shown += new EventHandler(this.ValesQR_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
