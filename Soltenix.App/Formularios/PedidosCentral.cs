/*
 * Builds a branch order to central or to a supplier, and lists the orders saved on a chosen day.
 * Load reads the branch code, caches the active supplies, fills the supplier combo with a leading
 * "(CENTRAL)" entry and then calls NuevoPedido and CargaNumeros. The left list filters the cached
 * supplies by supplier and by name. Double-clicking a supply adds a row to _DtPedido, which is
 * bound to dgvPedido and where only the quantity can be edited. Grabar collects the remaining rows
 * and passes them to the static GrabaPedido, which validates them and inserts the header and lines
 * through PedidosCentralManager. Handlers are unhooked while the code sets combo sources or the
 * date, so no reload runs before the state is ready.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Soltenix.App.Controles;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Arboles;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Pedido manual de la sucursal a central (o a un proveedor): los insumos y la cantidad que se
    /// pide, con su saldo y su stock minimo y maximo a la vista. Graba el pedido con el numero
    /// PEDIDOS CENTRAL; los saldos cambian recien cuando se confirma la recepcion
    /// (PedidosCentralCentralGabo). Tambien muestra los pedidos de un dia.
    /// </summary>
    public class PedidosCentral : Form
    {
        #region Attributes

        private readonly PedidosCentralManager _PedidosCentralManager;
        private readonly StockInsumoManager _StockInsumoManager;
        private readonly ConfiguracionManager _ConfiguracionManager;
        /// <summary>
        /// Loaded once at Load; MuestraInsumos filters this list in memory instead of querying
        /// again on each keystroke.
        /// </summary>
        private List<StockInsumoDto> _Insumos;
        /// <summary>
        /// Backs dgvPedido and is recreated by NuevoPedido. The RowState checks skip rows removed
        /// with Quitar.
        /// </summary>
        private DataTable _DtPedido;
        /// <summary>
        /// Trimmed branch code from WC_SUC, used for the balance lookup, for saving and for the
        /// day's order list.
        /// </summary>
        private string _CodSuc;

        #endregion

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private TabControl tabPedidos;
        private TabPage tabNuevo;
        private TabPage tabConsulta;
        private Label lblProveedor;
        private ComboBox cmbProveedor;
        private Label lblReferencia;
        private TextBox txtReferencia;
        private Label lblBusca;
        private TextBox txtBusca;
        private ListView lstInsumos;
        private ColumnHeader colCodigo;
        private ColumnHeader colArticulo;
        private DataGridView dgvPedido;
        private Button btnQuitar;
        private Button btnGrabar;
        private Label lblFechaConsulta;
        private DateTimePicker dtpConsulta;
        private Label lblNumero;
        private ComboBox cmbNumero;
        private DataGridView dgvConsulta;
        private Button btnSalir;

        public PedidosCentral()
        {
            InitializeComponent();
            _PedidosCentralManager = new PedidosCentralManager();
            _StockInsumoManager = new StockInsumoManager();
            _ConfiguracionManager = new ConfiguracionManager();
        }

        #region Eventos

        private void PedidosCentral_Load(object sender, EventArgs e)
        {
            _CodSuc = _ConfiguracionManager.ObtieneValorConfig("WC_SUC").Trim();
            // Keeps only active supplies whose trimmed code is longer than five characters. For
            // example, "12345" is dropped and "123456" is kept; the result is sorted by code.
            _Insumos = (_StockInsumoManager.FiltrarDatosStockInsumo<StockInsumoDto>(string.Empty, true) ?? new List<StockInsumoDto>())
                .Where(s => s.Activo == true && s.CodInsumo.Trim().Length > 5).OrderBy(s => s.CodInsumo).ToList();

            // The central entry has an empty code, which GrabaPedido stores as a null
            // CodProveedor.
            List<ProveedoresDto> proveedores = new List<ProveedoresDto> { new ProveedoresDto { CodProveedor = string.Empty, NombreProveedor = "(CENTRAL)" } };
            proveedores.AddRange((new IngresoSalidasAlmacenManager().FiltrarProveedores(string.Empty, true) ?? new List<ProveedoresDto>()).OrderBy(p => p.NombreProveedor));
            // Binding would otherwise fire MuestraInsumos early; NuevoPedido fills the list once
            // at the end of Load.
            cmbProveedor.SelectedIndexChanged -= cmbProveedor_SelectedIndexChanged;
            cmbProveedor.DataSource = proveedores;
            cmbProveedor.DisplayMember = "NombreProveedor";
            cmbProveedor.ValueMember = "CodProveedor";
            cmbProveedor.SelectedIndexChanged += cmbProveedor_SelectedIndexChanged;

            dtpConsulta.ValueChanged -= dtpConsulta_ValueChanged;
            // Uses the server date rather than the local clock; the handler is unhooked so
            // CargaNumeros runs only once, at the end of Load.
            dtpConsulta.Value = _ConfiguracionManager.FechaServidor().Date;
            dtpConsulta.ValueChanged += dtpConsulta_ValueChanged;
            NuevoPedido();
            CargaNumeros();
        }

        private void cmbProveedor_SelectedIndexChanged(object sender, EventArgs e)
        {
            MuestraInsumos();
        }

        private void txtBusca_TextChanged(object sender, EventArgs e)
        {
            MuestraInsumos();
        }

        /// <summary>
        /// Doble clic en un insumo lo agrega al pedido con su saldo y stock de la sucursal; propone
        /// pedir lo que falta para llegar al stock maximo.
        /// </summary>
        private void lstInsumos_DoubleClick(object sender, EventArgs e)
        {
            if (lstInsumos.SelectedItems.Count == 0)
                return;
            ListViewItem insumo = lstInsumos.SelectedItems[0];
            // A supply already in the order is ignored. insumo.Text holds the trimmed code, the
            // same value stored in the CodInsumo column.
            if (_DtPedido.AsEnumerable().Any(r => r.RowState != DataRowState.Deleted && r.Field<string>("CodInsumo") == insumo.Text))
                return;
            // With no balance row, a default DTO is used, so saldo, minimum and maximum take their
            // default values.
            StockInsumoSaldoActualDto saldo = (_StockInsumoManager.ObtieneStockInsumosSaldoActual<StockInsumoSaldoActualDto>(insumo.Text, _CodSuc) ?? new List<StockInsumoSaldoActualDto>()).FirstOrDefault()
                                              ?? new StockInsumoSaldoActualDto();
            // The proposed quantity is the maximum minus the balance, but never below zero. With a
            // balance of 12 and a maximum of 30 it proposes 18; with a balance of 40 it proposes
            // 0, which GrabaPedido rejects until the user edits it.
            _DtPedido.Rows.Add(insumo.Text, insumo.SubItems[1].Text, saldo.Cantidad, saldo.StockMinimo, saldo.StockMaximo, Math.Max(0, saldo.StockMaximo - saldo.Cantidad));
        }

        private void btnQuitar_Click(object sender, EventArgs e)
        {
            (dgvPedido.CurrentRow?.DataBoundItem as DataRowView)?.Row.Delete();
        }

        private void dgvPedido_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show("La cantidad debe ser un numero, por favor revise.", "Mensaje al Usuario");
            // Raised when the typed quantity cannot convert to decimal; turning off ThrowException
            // shows only this message.
            e.ThrowException = false;
        }

        private void btnGrabar_Click(object sender, EventArgs e)
        {
            // Commits a cell that is still being edited, so its value is in _DtPedido before the
            // rows are read.
            dgvPedido.EndEdit();
            // Only code, balance and quantity travel to the save; minimum and maximum are for
            // display only.
            List<PedidosCentralDetalle> lineas = _DtPedido.AsEnumerable()
                .Where(r => r.RowState != DataRowState.Deleted)
                .Select(r => new PedidosCentralDetalle { CodInsumo = r.Field<string>("CodInsumo"), SaldoActual = r.Field<decimal>("SaldoActual"), Cantidad = r.Field<decimal>("Cantidad") })
                .ToList();
            if (MessageBox.Show("Esta seguro de realizar la Operación?.", "Mensaje al Usuario", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            string error;
            // The order is stamped with the server time. SelectedValue is empty for central.
            int numero = GrabaPedido(_CodSuc, Principal.idUsuarioPrincipal, Convert.ToString(cmbProveedor.SelectedValue), txtReferencia.Text,
                                     _ConfiguracionManager.FechaServidor(), lineas, out error);
            // A number above zero means the insert succeeded; the grid is then reset, and the day
            // list is reloaded for the date being viewed.
            if (numero > 0)
            {
                Principal.Mensaje = new CuadroMensaje(true, "Se grabo el pedido N° " + numero + ".", true, "Mensaje al Usuario");
                Principal.Mensaje.ShowDialog();
                NuevoPedido();
                CargaNumeros();
            }
            else
                MessageBox.Show(error, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void dtpConsulta_ValueChanged(object sender, EventArgs e)
        {
            CargaNumeros();
        }

        private void cmbNumero_SelectedIndexChanged(object sender, EventArgs e)
        {
            int numero;
            // Anything in SelectedValue that does not parse as a number, such as an empty list,
            // shows an empty detail grid.
            List<ObtieneDetalleDePedidoDto> detalle = int.TryParse(Convert.ToString(cmbNumero.SelectedValue), out numero)
                ? _PedidosCentralManager.ObtieneDetalleDePedido(_CodSuc, numero) ?? new List<ObtieneDetalleDePedidoDto>()
                : new List<ObtieneDetalleDePedidoDto>();
            // The anonymous projection sets which columns the grid shows and their order.
            dgvConsulta.DataSource = UtilFunciones.ConvertirListaDataTable(detalle.Select(d => new
            {
                d.CodigoInsumo, d.Articulo, d.Unidad, d.SaldoActual, d.CantidadPedido, d.CantidadRecibida, d.Confirmado, d.Entregado, d.Referencia
            }));
            dgvConsulta.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void PedidosCentral_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Brings back the main menu or the warehouse submenu, depending on which one opened
            // this form.
            if (Principal.MenuBarras)
            {
                Principal.menuPrin.Enabled = true;
                MenuPrincipal.MPrincipal.Visible = true;
                Principal.MenuBarras = false;
            }
            else
                SubMenuPedidosAlmacen.SMPedidosAlmacen.Visible = true;
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Graba un pedido manual de la sucursal con sus lineas (insumo, cantidad pedida y saldo
        /// que tiene). Devuelve el numero del pedido, o 0 y el motivo en pError.
        /// </summary>
        public static int GrabaPedido(string pCodSucursal, string pCodUsuario, string pCodProveedor, string pReferencia, DateTime pFecha,
                                      List<PedidosCentralDetalle> pLineas, out string pError)
        {
            // The first failing rule sets the message. Lines with quantities 5 and 0 pass the
            // empty check and fail the quantity check.
            pError = null;
            if (pLineas.Count == 0)
                pError = "Debe agregar al menos un insumo al pedido, por favor revise.";
            else if (pLineas.Any(l => l.Cantidad <= 0))
                pError = "Cada insumo del pedido debe tener una cantidad mayor a cero, por favor revise.";
            if (pError != null)
                return 0;

            // A new order starts neither delivered nor confirmed. NumPedido is read back from this
            // same object once the insert returns true.
            Soltenix.Poco.Entity_Manager.PedidosCentral pedido = new Soltenix.Poco.Entity_Manager.PedidosCentral
            {
                CodSucursal = pCodSucursal,
                Fecha = pFecha,
                CodUsuario = pCodUsuario,
                CodProveedor = string.IsNullOrWhiteSpace(pCodProveedor) ? null : pCodProveedor.Trim(),
                Referencia = (pReferencia ?? "").Trim(),
                Entregado = false,
                Confirmado = false
            };
            // Each line is copied with the branch and trimmed code, and with received and partial
            // amounts set to zero.
            List<PedidosCentralDetalle> detalle = pLineas.Select(l => new PedidosCentralDetalle
            {
                CodSucursal = pCodSucursal,
                CodInsumo = l.CodInsumo.Trim(),
                Cantidad = l.Cantidad,
                SaldoActual = l.SaldoActual,
                CantidadRecibida = 0,
                Parcial = 0
            }).ToList();

            // Empty event and balance lists are supplied with the order.
            if (new PedidosCentralManager().InsertUpdatePedidosCentral(pedido, detalle, new List<PedidoEventos>(), new List<StockInsumoSaldoActualDto>(), false))
                return pedido.NumPedido;
            pError = "Hubo problemas en la grabacion del pedido, por favor informe del error al departamento de sistemas.";
            return 0;
        }

        private void NuevoPedido()
        {
            // A fresh table discards the previous lines, and rebinding regenerates the grid
            // columns that are configured below.
            _DtPedido = new DataTable();
            _DtPedido.Columns.Add("CodInsumo", typeof(string));
            _DtPedido.Columns.Add("Articulo", typeof(string));
            _DtPedido.Columns.Add("SaldoActual", typeof(decimal));
            _DtPedido.Columns.Add("StockMinimo", typeof(decimal));
            _DtPedido.Columns.Add("StockMaximo", typeof(decimal));
            _DtPedido.Columns.Add("Cantidad", typeof(decimal));
            dgvPedido.DataSource = _DtPedido;
            foreach (DataGridViewColumn columna in dgvPedido.Columns)
            {
                // Only the quantity column is editable; Articulo then fills the remaining width.
                columna.ReadOnly = columna.Name != "Cantidad";
                columna.Width = 75;
            }
            dgvPedido.Columns["CodInsumo"].HeaderText = "Codigo";
            dgvPedido.Columns["Articulo"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvPedido.Columns["SaldoActual"].HeaderText = "Saldo";
            dgvPedido.Columns["StockMinimo"].HeaderText = "Minimo";
            dgvPedido.Columns["StockMaximo"].HeaderText = "Maximo";
            dgvPedido.Columns["Cantidad"].HeaderText = "A pedir";
            txtReferencia.Text = string.Empty;
            MuestraInsumos();
        }

        private void MuestraInsumos()
        {
            string proveedor = Convert.ToString(cmbProveedor.SelectedValue);
            string filtro = txtBusca.Text.Trim().ToUpper();
            // A real supplier limits the list to its own supplies. Central (empty code), or a
            // supplier with no matches, falls back to all cached supplies.
            List<StockInsumoDto> insumos = _Insumos.Where(s => proveedor != string.Empty && (s.CodProveedor ?? "").Trim() == proveedor).ToList();
            if (insumos.Count == 0)
                insumos = _Insumos;

            lstInsumos.Items.Clear();
            // Matches the uppercase search text inside the article name only; an empty search
            // shows everything.
            foreach (StockInsumoDto insumo in insumos.Where(s => (s.Articulo ?? "").ToUpper().Contains(filtro)))
            {
                ListViewItem item = lstInsumos.Items.Add(insumo.CodInsumo.Trim());
                item.SubItems.Add((insumo.Articulo ?? "").Trim());
            }
        }

        private void CargaNumeros()
        {
            // A null result becomes an empty table, which leaves the combo and the detail grid
            // empty.
            DataTable numeros = _PedidosCentralManager.ObtenerNorsDePedidoPorfecha(dtpConsulta.Value.Date, _CodSuc) ?? new DataTable();
            cmbNumero.SelectedIndexChanged -= cmbNumero_SelectedIndexChanged;
            cmbNumero.DataSource = numeros;
            // The display and value members are set only when the column exists.
            if (numeros.Columns.Contains("NumPedido"))
            {
                cmbNumero.DisplayMember = "NumPedido";
                cmbNumero.ValueMember = "NumPedido";
            }
            cmbNumero.SelectedIndexChanged += cmbNumero_SelectedIndexChanged;
            // Called directly because the handler was detached while binding; this keeps the
            // detail in step with the first number shown.
            cmbNumero_SelectedIndexChanged(cmbNumero, EventArgs.Empty);
        }

        #endregion

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void botnClose_MouseEnter(object sender, EventArgs e)
        {
            // Hover colours for the title-bar close button; MouseLeave returns it to transparent.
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

        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.tabPedidos = new TabControl();
            this.tabNuevo = new TabPage();
            this.tabConsulta = new TabPage();
            this.lblProveedor = new Label();
            this.cmbProveedor = new ComboBox();
            this.lblReferencia = new Label();
            this.txtReferencia = new TextBox();
            this.lblBusca = new Label();
            this.txtBusca = new TextBox();
            this.lstInsumos = new ListView();
            this.colCodigo = new ColumnHeader();
            this.colArticulo = new ColumnHeader();
            this.dgvPedido = new DataGridView();
            this.btnQuitar = new Button();
            this.btnGrabar = new Button();
            this.lblFechaConsulta = new Label();
            this.dtpConsulta = new DateTimePicker();
            this.lblNumero = new Label();
            this.cmbNumero = new ComboBox();
            this.dgvConsulta = new DataGridView();
            this.btnSalir = new Button();
            ((ISupportInitialize)(this.dgvPedido)).BeginInit();
            ((ISupportInitialize)(this.dgvConsulta)).BeginInit();
            this.tabPedidos.SuspendLayout();
            this.tabNuevo.SuspendLayout();
            this.tabConsulta.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(902, 30);
            this.lblTitulo.TabIndex = 20;
            this.lblTitulo.Text = "PEDIDOS A CENTRAL";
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
            this.botnClose.Location = new Point(902, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(48, 30);
            this.botnClose.TabIndex = 21;
            this.botnClose.Text = "X";
            this.botnClose.TextAlign = ContentAlignment.MiddleRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            this.botnClose.MouseEnter += new EventHandler(this.botnClose_MouseEnter);
            this.botnClose.MouseLeave += new EventHandler(this.botnClose_MouseLeave);
            // 
            // tabPedidos
            // 
            this.tabPedidos.Controls.Add(this.tabNuevo);
            this.tabPedidos.Controls.Add(this.tabConsulta);
            this.tabPedidos.Location = new Point(10, 36);
            this.tabPedidos.Name = "tabPedidos";
            this.tabPedidos.SelectedIndex = 0;
            this.tabPedidos.Size = new Size(930, 495);
            this.tabPedidos.TabIndex = 0;
            // 
            // tabNuevo
            // 
            this.tabNuevo.Controls.Add(this.lblProveedor);
            this.tabNuevo.Controls.Add(this.cmbProveedor);
            this.tabNuevo.Controls.Add(this.lblReferencia);
            this.tabNuevo.Controls.Add(this.txtReferencia);
            this.tabNuevo.Controls.Add(this.lblBusca);
            this.tabNuevo.Controls.Add(this.txtBusca);
            this.tabNuevo.Controls.Add(this.lstInsumos);
            this.tabNuevo.Controls.Add(this.dgvPedido);
            this.tabNuevo.Controls.Add(this.btnQuitar);
            this.tabNuevo.Controls.Add(this.btnGrabar);
            this.tabNuevo.Name = "tabNuevo";
            this.tabNuevo.Text = "Nuevo pedido";
            // 
            // lblProveedor
            // 
            this.lblProveedor.Location = new Point(8, 12);
            this.lblProveedor.Name = "lblProveedor";
            this.lblProveedor.Size = new Size(70, 20);
            this.lblProveedor.TabIndex = 0;
            this.lblProveedor.Text = "Pedir a";
            // 
            // cmbProveedor
            // 
            this.cmbProveedor.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbProveedor.Location = new Point(80, 9);
            this.cmbProveedor.Name = "cmbProveedor";
            this.cmbProveedor.Size = new Size(260, 21);
            this.cmbProveedor.TabIndex = 1;
            // 
            // lblReferencia
            // 
            this.lblReferencia.Location = new Point(360, 12);
            this.lblReferencia.Name = "lblReferencia";
            this.lblReferencia.Size = new Size(80, 20);
            this.lblReferencia.TabIndex = 2;
            this.lblReferencia.Text = "Referencia";
            // 
            // txtReferencia
            // 
            this.txtReferencia.Location = new Point(445, 9);
            this.txtReferencia.MaxLength = 500;
            this.txtReferencia.Name = "txtReferencia";
            this.txtReferencia.Size = new Size(465, 20);
            this.txtReferencia.TabIndex = 3;
            // 
            // lblBusca
            // 
            this.lblBusca.Location = new Point(8, 42);
            this.lblBusca.Name = "lblBusca";
            this.lblBusca.Size = new Size(70, 20);
            this.lblBusca.TabIndex = 4;
            this.lblBusca.Text = "Insumo";
            // 
            // txtBusca
            // 
            this.txtBusca.CharacterCasing = CharacterCasing.Upper;
            this.txtBusca.Location = new Point(80, 39);
            this.txtBusca.Name = "txtBusca";
            this.txtBusca.Size = new Size(260, 20);
            this.txtBusca.TabIndex = 5;
            this.txtBusca.TextChanged += new EventHandler(this.txtBusca_TextChanged);
            // 
            // lstInsumos
            // 
            this.lstInsumos.Columns.AddRange(new ColumnHeader[] { this.colCodigo, this.colArticulo });
            this.lstInsumos.FullRowSelect = true;
            this.lstInsumos.HideSelection = false;
            this.lstInsumos.Location = new Point(8, 66);
            this.lstInsumos.MultiSelect = false;
            this.lstInsumos.Name = "lstInsumos";
            this.lstInsumos.Size = new Size(332, 390);
            this.lstInsumos.TabIndex = 6;
            this.lstInsumos.UseCompatibleStateImageBehavior = false;
            this.lstInsumos.View = View.Details;
            this.lstInsumos.DoubleClick += new EventHandler(this.lstInsumos_DoubleClick);
            this.colCodigo.Text = "Codigo";
            this.colCodigo.Width = 70;
            this.colArticulo.Text = "Articulo (doble clic agrega)";
            this.colArticulo.Width = 240;
            // 
            // dgvPedido
            // 
            this.dgvPedido.AllowUserToAddRows = false;
            this.dgvPedido.BackgroundColor = Color.White;
            this.dgvPedido.Location = new Point(350, 39);
            this.dgvPedido.Name = "dgvPedido";
            this.dgvPedido.RowHeadersWidth = 25;
            this.dgvPedido.Size = new Size(560, 380);
            this.dgvPedido.TabIndex = 7;
            this.dgvPedido.DataError += new DataGridViewDataErrorEventHandler(this.dgvPedido_DataError);
            // 
            // btnQuitar
            // 
            this.btnQuitar.Location = new Point(760, 426);
            this.btnQuitar.Name = "btnQuitar";
            this.btnQuitar.Size = new Size(150, 30);
            this.btnQuitar.TabIndex = 8;
            this.btnQuitar.Text = "Quitar insumo";
            this.btnQuitar.UseVisualStyleBackColor = true;
            this.btnQuitar.Click += new EventHandler(this.btnQuitar_Click);
            // 
            // btnGrabar
            // 
            this.btnGrabar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnGrabar.Location = new Point(350, 426);
            this.btnGrabar.Name = "btnGrabar";
            this.btnGrabar.Size = new Size(130, 30);
            this.btnGrabar.TabIndex = 9;
            this.btnGrabar.Text = "&Grabar pedido";
            this.btnGrabar.UseVisualStyleBackColor = true;
            this.btnGrabar.Click += new EventHandler(this.btnGrabar_Click);
            // 
            // tabConsulta
            // 
            this.tabConsulta.Controls.Add(this.lblFechaConsulta);
            this.tabConsulta.Controls.Add(this.dtpConsulta);
            this.tabConsulta.Controls.Add(this.lblNumero);
            this.tabConsulta.Controls.Add(this.cmbNumero);
            this.tabConsulta.Controls.Add(this.dgvConsulta);
            this.tabConsulta.Name = "tabConsulta";
            this.tabConsulta.Text = "Pedidos del dia";
            // 
            // lblFechaConsulta
            // 
            this.lblFechaConsulta.Location = new Point(8, 12);
            this.lblFechaConsulta.Name = "lblFechaConsulta";
            this.lblFechaConsulta.Size = new Size(50, 20);
            this.lblFechaConsulta.TabIndex = 0;
            this.lblFechaConsulta.Text = "Fecha";
            // 
            // dtpConsulta
            // 
            this.dtpConsulta.Format = DateTimePickerFormat.Short;
            this.dtpConsulta.Location = new Point(60, 9);
            this.dtpConsulta.Name = "dtpConsulta";
            this.dtpConsulta.Size = new Size(110, 20);
            this.dtpConsulta.TabIndex = 1;
            this.dtpConsulta.ValueChanged += new EventHandler(this.dtpConsulta_ValueChanged);
            // 
            // lblNumero
            // 
            this.lblNumero.Location = new Point(190, 12);
            this.lblNumero.Name = "lblNumero";
            this.lblNumero.Size = new Size(70, 20);
            this.lblNumero.TabIndex = 2;
            this.lblNumero.Text = "Pedido N°";
            // 
            // cmbNumero
            // 
            this.cmbNumero.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbNumero.Location = new Point(265, 9);
            this.cmbNumero.Name = "cmbNumero";
            this.cmbNumero.Size = new Size(110, 21);
            this.cmbNumero.TabIndex = 3;
            this.cmbNumero.SelectedIndexChanged += new EventHandler(this.cmbNumero_SelectedIndexChanged);
            // 
            // dgvConsulta
            // 
            this.dgvConsulta.AllowUserToAddRows = false;
            this.dgvConsulta.AllowUserToDeleteRows = false;
            this.dgvConsulta.BackgroundColor = Color.White;
            this.dgvConsulta.Location = new Point(8, 40);
            this.dgvConsulta.Name = "dgvConsulta";
            this.dgvConsulta.ReadOnly = true;
            this.dgvConsulta.RowHeadersWidth = 25;
            this.dgvConsulta.Size = new Size(902, 416);
            this.dgvConsulta.TabIndex = 4;
            // 
            // btnSalir
            // 
            this.btnSalir.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSalir.Location = new Point(420, 538);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(110, 34);
            this.btnSalir.TabIndex = 1;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // PedidosCentral
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Tile;
            this.ClientSize = new Size(950, 605);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.tabPedidos);
            this.Controls.Add(this.btnSalir);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PedidosCentral";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.PedidosCentral_FormClosing);
            this.Load += new EventHandler(this.PedidosCentral_Load);
            ((ISupportInitialize)(this.dgvPedido)).EndInit();
            ((ISupportInitialize)(this.dgvConsulta)).EndInit();
            this.tabNuevo.ResumeLayout(false);
            this.tabNuevo.PerformLayout();
            this.tabConsulta.ResumeLayout(false);
            this.tabPedidos.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
