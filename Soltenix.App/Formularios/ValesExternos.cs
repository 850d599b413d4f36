/*
 * Collects the data for one external voucher redemption. On open it loads a client list from the
 * central server and a list of active, priced products. The user then gives a voucher code and a
 * presenter's name and builds a three-column grid of product code, name and quantity with the add
 * and remove buttons. Canjear checks those inputs in order and only then publishes them through
 * Facturacion's static fields, setting EsValeExterno last. The grid and btnCanjear are public so
 * that Facturacion can read the rows and attach its own handler.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Canje de un vale externo (FarmaCorp) en la venta: el cliente de convenio que paga el vale
    /// (clientes del servidor central), el codigo leido del vale, el nombre de quien lo presenta y
    /// los productos que entrega. Su propio Canjear deja en Facturacion EsValeExterno, el cliente,
    /// el codigo y el nombre; despues Facturacion atiende btnCanjear, carga los productos de
    /// grdDatos (columna 0 producto, 2 cantidad) y cierra esta forma. El vale se redime en el
    /// servicio externo al registrar la factura. Facturacion se deshabilita al abrirla y esta forma
    /// la vuelve a habilitar al cerrarse.
    /// </summary>
    public class ValesExternos : Form
    {
        #region Atributos

        private readonly ClientesCuentasPorCobrarManager _ClientesCuentasPorCobrarManager;
        private readonly StockManager _StockManager;
        /// <summary>
        /// Both lists start empty, so they are never null even if loading in ValesExternos_Load
        /// fails.
        /// </summary>
        private List<BusquedaEntidadClienteDto> _Clientes = new List<BusquedaEntidadClienteDto>();
        private List<StockProductoDto> _Productos = new List<StockProductoDto>();

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblCliente;
        private ComboBox cmbCliente;
        private Label lblCodigo;
        private TextBox txtCodigoVale;
        private Label lblNombre;
        private TextBox txtNombre;
        private Label lblProducto;
        private ComboBox cmbProducto;
        private NumericUpDown nudCantidad;
        private Button btnAgregar;
        private Button btnQuitar;
        public FlexCell.Grid grdDatos;
        public Button btnCanjear;

        #endregion

        #region Constructor

        public ValesExternos()
        {
            InitializeComponent();
            _ClientesCuentasPorCobrarManager = new ClientesCuentasPorCobrarManager();
            _StockManager = new StockManager();
        }

        #endregion

        #region Eventos

        private void ValesExternos_Load(object sender, EventArgs e)
        {
            // Row 0 is the header and product rows start at 1, which the add, remove and Canjear
            // checks rely on.
            grdDatos.Cols = 3;
            grdDatos.Rows = 1;
            grdDatos.Cell(0, 0).Text = "Código";
            grdDatos.Cell(0, 1).Text = "Producto";
            grdDatos.Cell(0, 2).Text = "Cantidad";
            grdDatos.Column(0).Width = 80;
            grdDatos.Column(1).Width = 300;
            grdDatos.Column(2).Width = 70;
            // Locked prevents cell editing, so quantities change only through btnAgregar, and its
            // int.Parse always reads text that this form wrote.
            grdDatos.Locked = true;
            grdDatos.SelectionMode = FlexCell.SelectionModeEnum.ByRow;

            try
            {
                // A null result from the central server is treated as an empty list, so sorting
                // cannot fail and the warning below covers both cases.
                _Clientes = (_ClientesCuentasPorCobrarManager.ObtenerBusquedaEntidadClienteCentral(true) ?? new List<BusquedaEntidadClienteDto>())
                    .OrderBy(c => c.Nombre).ToList();
                if (_Clientes.Count == 0)
                    MessageBox.Show("No existe conexión con el Servidor Central o no hay clientes de convenio.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cmbCliente.DisplayMember = "Nombre";
                cmbCliente.ValueMember = "Codigo";
                cmbCliente.DataSource = _Clientes;

                // Only active products that have a price are offered, sorted by name.
                _Productos = (_StockManager.FiltrarDatosStock<StockProductoDto>(string.Empty, true) ?? new List<StockProductoDto>())
                    .Where(p => p.Activo && p.Precio.HasValue)
                    .OrderBy(p => p.Articulo).ToList();
                cmbProducto.DisplayMember = "Articulo";
                cmbProducto.ValueMember = "CodProducto";
                cmbProducto.DataSource = _Productos;
            }
            catch (Exception ex)
            {
                // A load error is only shown. The form stays open with whatever lists were bound
                // before the failure.
                MessageBox.Show(ex.Message, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ValesExternos_Shown(object sender, EventArgs e)
        {
            // Focus goes to the code box once the form is visible, so the voucher code can be read
            // right away.
            txtCodigoVale.Focus();
        }

        private void btnAgregar_Click(object sender, EventArgs e)
        {
            // SelectedItem is null when the product list is empty, and then nothing is added.
            StockProductoDto producto = cmbProducto.SelectedItem as StockProductoDto;
            if (producto == null)
                return;
            int cantidad = (int)nudCantidad.Value;
            // Product rows are scanned for the same trimmed code, and a match gets its quantity
            // increased instead of a second row. nudCantidad's range of 1 to 99 limits each
            // addition, not the row total: adding 60 and then 50 gives 110.
            for (int fila = 1; fila < grdDatos.Rows; fila++)
            {
                if (grdDatos.Cell(fila, 0).Text == producto.CodProducto.Trim())
                {
                    grdDatos.Cell(fila, 2).Text = (int.Parse(grdDatos.Cell(fila, 2).Text) + cantidad).ToString();
                    return;
                }
            }
            // Otherwise a row is appended at the bottom and filled with the code, the trimmed name
            // and the quantity.
            grdDatos.Rows = grdDatos.Rows + 1;
            int nueva = grdDatos.Rows - 1;
            grdDatos.Cell(nueva, 0).Text = producto.CodProducto.Trim();
            grdDatos.Cell(nueva, 1).Text = (producto.Articulo ?? string.Empty).Trim();
            grdDatos.Cell(nueva, 2).Text = cantidad.ToString();
        }

        private void btnQuitar_Click(object sender, EventArgs e)
        {
            // Only product rows can be deleted, so the header row 0 is never removed.
            int fila = grdDatos.ActiveCell.Row;
            if (fila >= 1 && fila < grdDatos.Rows)
                grdDatos.Row(fila).Delete();
        }

        /// <summary>
        /// Corre antes que el Canjear de Facturacion: con los datos completos deja el canje en
        /// Facturacion; si falta algo, EsValeExterno queda falso y Facturacion no hace nada.
        /// </summary>
        private void btnCanjear_Click(object sender, EventArgs e)
        {
            // The flag is cleared first so that every early return below leaves Facturacion seeing
            // no redemption.
            Facturacion.EsValeExterno = false;
            BusquedaEntidadClienteDto cliente = cmbCliente.SelectedItem as BusquedaEntidadClienteDto;
            string mensaje = null;
            // The checks run in this order, and only the first missing item is reported.
            if (cliente == null)
                mensaje = "Elija el cliente de convenio del vale.";
            else if (string.IsNullOrWhiteSpace(txtCodigoVale.Text))
                mensaje = "Lea o digite el código del vale.";
            else if (string.IsNullOrWhiteSpace(txtNombre.Text))
                mensaje = "Introduzca el nombre de quien presenta el vale.";
            else if (grdDatos.Rows <= 1)
                mensaje = "Agregue los productos que entrega el vale.";
            if (mensaje != null)
            {
                MessageBox.Show(mensaje, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Nombres takes the trimmed RazonSocial and falls back to Nombre when RazonSocial is
            // blank.
            Facturacion.ValeExternoCliente = new BusquedaEntidadClienteConvenioDto
            {
                CodCliente = (cliente.Codigo ?? string.Empty).Trim(),
                Nit = (cliente.Nit ?? string.Empty).Trim(),
                Nombres = string.IsNullOrWhiteSpace(cliente.RazonSocial) ? (cliente.Nombre ?? string.Empty).Trim() : cliente.RazonSocial.Trim(),
                Activo = true
            };
            Facturacion.CodeValeExterno = txtCodigoVale.Text.Trim();
            Facturacion.NombreVoucherValeExterno = txtNombre.Text.Trim();
            // The flag is set last, after the other values, so it is only true once the client,
            // code and name are in place.
            Facturacion.EsValeExterno = true;
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ValesExternos_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The form is checked for null and disposal so that closing never touches a destroyed
            // Facturacion form.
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
        /// The two fonts are shared by several controls. The title label and the X button form the
        /// header, since ControlBox is false.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblCliente = new Label();
            this.cmbCliente = new ComboBox();
            this.lblCodigo = new Label();
            this.txtCodigoVale = new TextBox();
            this.lblNombre = new Label();
            this.txtNombre = new TextBox();
            this.lblProducto = new Label();
            this.cmbProducto = new ComboBox();
            this.nudCantidad = new NumericUpDown();
            this.btnAgregar = new Button();
            this.btnQuitar = new Button();
            this.grdDatos = new FlexCell.Grid();
            this.btnCanjear = new Button();
            ((ISupportInitialize)(this.nudCantidad)).BeginInit();
            this.SuspendLayout();
            Font fuenteTitulo = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            Font fuenteEtiqueta = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = fuenteTitulo;
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(480, 30);
            this.lblTitulo.Text = "VALES EXTERNOS";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = fuenteTitulo;
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(480, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(40, 30);
            this.botnClose.TabIndex = 10;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "X";
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // lblCliente / cmbCliente
            // 
            this.lblCliente.BackColor = Color.Transparent;
            this.lblCliente.Font = fuenteEtiqueta;
            this.lblCliente.Location = new Point(12, 44);
            this.lblCliente.Name = "lblCliente";
            this.lblCliente.Size = new Size(110, 20);
            this.lblCliente.Text = "Convenio:";
            this.cmbCliente.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbCliente.Location = new Point(124, 42);
            this.cmbCliente.Name = "cmbCliente";
            this.cmbCliente.Size = new Size(384, 21);
            this.cmbCliente.TabIndex = 1;
            // 
            // lblCodigo / txtCodigoVale
            // 
            this.lblCodigo.BackColor = Color.Transparent;
            this.lblCodigo.Font = fuenteEtiqueta;
            this.lblCodigo.Location = new Point(12, 72);
            this.lblCodigo.Name = "lblCodigo";
            this.lblCodigo.Size = new Size(110, 20);
            this.lblCodigo.Text = "Código vale:";
            this.txtCodigoVale.Location = new Point(124, 70);
            this.txtCodigoVale.MaxLength = 100;
            this.txtCodigoVale.Name = "txtCodigoVale";
            this.txtCodigoVale.Size = new Size(384, 20);
            this.txtCodigoVale.TabIndex = 2;
            // 
            // lblNombre / txtNombre
            // 
            this.lblNombre.BackColor = Color.Transparent;
            this.lblNombre.Font = fuenteEtiqueta;
            this.lblNombre.Location = new Point(12, 100);
            this.lblNombre.Name = "lblNombre";
            this.lblNombre.Size = new Size(110, 20);
            this.lblNombre.Text = "Presentado por:";
            this.txtNombre.CharacterCasing = CharacterCasing.Upper;
            this.txtNombre.Location = new Point(124, 98);
            this.txtNombre.MaxLength = 100;
            this.txtNombre.Name = "txtNombre";
            this.txtNombre.Size = new Size(384, 20);
            this.txtNombre.TabIndex = 3;
            // 
            // lblProducto / cmbProducto / nudCantidad / btnAgregar / btnQuitar
            // 
            this.lblProducto.BackColor = Color.Transparent;
            this.lblProducto.Font = fuenteEtiqueta;
            this.lblProducto.Location = new Point(12, 130);
            this.lblProducto.Name = "lblProducto";
            this.lblProducto.Size = new Size(110, 20);
            this.lblProducto.Text = "Producto:";
            this.cmbProducto.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbProducto.Location = new Point(124, 128);
            this.cmbProducto.Name = "cmbProducto";
            this.cmbProducto.Size = new Size(210, 21);
            this.cmbProducto.TabIndex = 4;
            this.nudCantidad.Location = new Point(340, 128);
            this.nudCantidad.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.nudCantidad.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudCantidad.Name = "nudCantidad";
            this.nudCantidad.Size = new Size(44, 20);
            this.nudCantidad.TabIndex = 5;
            this.nudCantidad.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.btnAgregar.Font = fuenteEtiqueta;
            this.btnAgregar.Location = new Point(390, 124);
            this.btnAgregar.Name = "btnAgregar";
            this.btnAgregar.Size = new Size(58, 28);
            this.btnAgregar.TabIndex = 6;
            this.btnAgregar.Text = "+";
            this.btnAgregar.Click += new EventHandler(this.btnAgregar_Click);
            this.btnQuitar.Font = fuenteEtiqueta;
            this.btnQuitar.Location = new Point(450, 124);
            this.btnQuitar.Name = "btnQuitar";
            this.btnQuitar.Size = new Size(58, 28);
            this.btnQuitar.TabIndex = 7;
            this.btnQuitar.Text = "-";
            this.btnQuitar.Click += new EventHandler(this.btnQuitar_Click);
            // 
            // grdDatos
            // 
            this.grdDatos.Location = new Point(12, 160);
            this.grdDatos.Name = "grdDatos";
            this.grdDatos.Size = new Size(496, 150);
            this.grdDatos.TabIndex = 8;
            // 
            // btnCanjear
            // 
            this.btnCanjear.BackColor = Color.FromArgb(40, 140, 60);
            this.btnCanjear.Font = fuenteEtiqueta;
            this.btnCanjear.ForeColor = Color.White;
            this.btnCanjear.Location = new Point(388, 318);
            this.btnCanjear.Name = "btnCanjear";
            this.btnCanjear.Size = new Size(120, 38);
            this.btnCanjear.TabIndex = 9;
            this.btnCanjear.Text = "CANJEAR";
            this.btnCanjear.UseVisualStyleBackColor = false;
            this.btnCanjear.Click += new EventHandler(this.btnCanjear_Click);
            // 
            // ValesExternos
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(520, 368);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblCliente);
            this.Controls.Add(this.cmbCliente);
            this.Controls.Add(this.lblCodigo);
            this.Controls.Add(this.txtCodigoVale);
            this.Controls.Add(this.lblNombre);
            this.Controls.Add(this.txtNombre);
            this.Controls.Add(this.lblProducto);
            this.Controls.Add(this.cmbProducto);
            this.Controls.Add(this.nudCantidad);
            this.Controls.Add(this.btnAgregar);
            this.Controls.Add(this.btnQuitar);
            this.Controls.Add(this.grdDatos);
            this.Controls.Add(this.btnCanjear);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ValesExternos";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.ValesExternos_FormClosed);
            this.Load += new EventHandler(this.ValesExternos_Load);
            this.Shown += new EventHandler(this.ValesExternos_Shown);
            ((ISupportInitialize)(this.nudCantidad)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
