/*
 * Lets the user build a list of supply items entering the branch store and saves it through
 * GrabaIngreso. Load reads the branch code and server date, caches the active items once in
 * _Insumos, fills the supplier and reason combos, and then calls NuevoIngreso, which creates the
 * _DtIngreso table that the grid edits. MuestraInsumos rebuilds the left list from _Insumos
 * whenever the supplier or the search text changes, and a double click copies the chosen item,
 * with its current balance, into _DtIngreso. Saving turns the live rows into detail lines, asks
 * for confirmation, calls GrabaIngreso and, on "OK", starts a new empty entry.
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
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Arboles;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Ingreso de mercaderia al almacen de la sucursal: el proveedor, el motivo de ingreso, la
    /// factura y los insumos con la cantidad que entra. Graba el documento (numero INGRESO
    /// MERCADERIA) y suma las cantidades a los saldos de los insumos, en una transaccion.
    /// </summary>
    public class IngresoMercaderia : Form
    {
        #region Attributes

        private readonly IngresoSalidasAlmacenManager _IngresoSalidasAlmacenManager;
        private readonly StockInsumoManager _StockInsumoManager;
        private readonly ConfiguracionManager _ConfiguracionManager;
        /// <summary>
        /// Active items cached at Load; MuestraInsumos filters this list on every change and never
        /// reloads it.
        /// </summary>
        private List<StockInsumoDto> _Insumos;
        /// <summary>
        /// Rows being entered, replaced by a new table on each NuevoIngreso call; its column names
        /// must match the Field&lt;&gt; names read in lstInsumos_DoubleClick and btnGrabar_Click.
        /// </summary>
        private DataTable _DtIngreso;
        /// <summary>
        /// Branch code from the WC_SUC config value, used both to read balances and to save the
        /// entry.
        /// </summary>
        private string _CodSuc;

        #endregion

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblFecha;
        private Label lblProveedor;
        private ComboBox cmbProveedor;
        private Label lblMotivo;
        private ComboBox cmbMotivo;
        private Label lblFactura;
        private TextBox txtFactura;
        private Label lblReferencia;
        private TextBox txtReferencia;
        private Label lblBusca;
        private TextBox txtBusca;
        private ListView lstInsumos;
        private ColumnHeader colCodigo;
        private ColumnHeader colArticulo;
        private ColumnHeader colUnidad;
        private DataGridView dgvIngreso;
        private Button btnQuitar;
        private Button btnGrabar;
        private Button btnSalir;

        public IngresoMercaderia()
        {
            InitializeComponent();
            _IngresoSalidasAlmacenManager = new IngresoSalidasAlmacenManager();
            _StockInsumoManager = new StockInsumoManager();
            _ConfiguracionManager = new ConfiguracionManager();
        }

        #region Eventos

        private void IngresoMercaderia_Load(object sender, EventArgs e)
        {
            _CodSuc = _ConfiguracionManager.ObtieneValorConfig("WC_SUC").Trim();
            lblFecha.Text = "Fecha: " + _ConfiguracionManager.FechaServidor().ToShortDateString();
            // Keeps only active items whose trimmed code is longer than five characters, sorted by
            // code: a six-character code stays and a five-character one is dropped; a null result
            // becomes an empty list.
            _Insumos = (_StockInsumoManager.FiltrarDatosStockInsumo<StockInsumoDto>(string.Empty, true) ?? new List<StockInsumoDto>())
                .Where(s => s.Activo == true && s.CodInsumo.Trim().Length > 5).OrderBy(s => s.CodInsumo).ToList();

            // This first entry has an empty code, so MuestraInsumos shows every item for it and
            // GrabaIngreso saves a null supplier.
            List<ProveedoresDto> proveedores = new List<ProveedoresDto> { new ProveedoresDto { CodProveedor = string.Empty, NombreProveedor = "(SIN PROVEEDOR)" } };
            proveedores.AddRange((_IngresoSalidasAlmacenManager.FiltrarProveedores(string.Empty, true) ?? new List<ProveedoresDto>()).OrderBy(p => p.NombreProveedor));
            // The handler is detached while binding because assigning DataSource can change the
            // selection before ValueMember is set, when SelectedValue would not yet be the
            // supplier code; NuevoIngreso fills the list afterwards anyway.
            cmbProveedor.SelectedIndexChanged -= cmbProveedor_SelectedIndexChanged;
            cmbProveedor.DataSource = proveedores;
            cmbProveedor.DisplayMember = "NombreProveedor";
            cmbProveedor.ValueMember = "CodProveedor";
            cmbProveedor.SelectedIndexChanged += cmbProveedor_SelectedIndexChanged;

            cmbMotivo.DataSource = _IngresoSalidasAlmacenManager.FiltrarMotivoSalidaIngreso(string.Empty, "1", true) ?? new List<MotivoSalidaIngresoDto>();
            cmbMotivo.DisplayMember = "Descripcion";
            cmbMotivo.ValueMember = "CodMotivo";

            NuevoIngreso();
        }

        private void cmbProveedor_SelectedIndexChanged(object sender, EventArgs e)
        {
            MuestraInsumos();
        }

        private void txtBusca_TextChanged(object sender, EventArgs e)
        {
            MuestraInsumos();
        }

        private void txtFactura_KeyPress(object sender, KeyPressEventArgs e)
        {
            UtilFunciones.solonumeros(e);
        }

        /// <summary>
        /// Doble clic en un insumo lo agrega al ingreso con su saldo actual en la sucursal.
        /// </summary>
        private void lstInsumos_DoubleClick(object sender, EventArgs e)
        {
            if (lstInsumos.SelectedItems.Count == 0)
                return;
            ListViewItem insumo = lstInsumos.SelectedItems[0];
            // An item already in a live row is ignored, so each code appears at most once; rows
            // marked deleted do not count.
            if (_DtIngreso.AsEnumerable().Any(r => r.RowState != DataRowState.Deleted && r.Field<string>("CodInsumo") == insumo.Text))
                return;
            // Only the first balance row returned for this item and branch is used; with none, the
            // item is refused.
            StockInsumoSaldoActualDto saldo = (_StockInsumoManager.ObtieneStockInsumosSaldoActual<StockInsumoSaldoActualDto>(insumo.Text, _CodSuc) ?? new List<StockInsumoSaldoActualDto>()).FirstOrDefault();
            if (saldo == null)
            {
                MessageBox.Show("El insumo " + insumo.SubItems[1].Text + " no tiene saldo en esta sucursal, por favor revise su ficha.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Values follow the column order set in NuevoIngreso; the quantity starts at 0, which
            // GrabaIngreso rejects until the user types a positive amount.
            _DtIngreso.Rows.Add(insumo.Text, insumo.SubItems[1].Text, insumo.SubItems[2].Text, saldo.Cantidad, 0m);
        }

        /// <summary>
        /// Marks the current grid row deleted through its DataRowView; with no current row the
        /// null-conditional chain does nothing.
        /// </summary>
        private void btnQuitar_Click(object sender, EventArgs e)
        {
            (dgvIngreso.CurrentRow?.DataBoundItem as DataRowView)?.Row.Delete();
        }

        private void dgvIngreso_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show("La cantidad debe ser un numero, por favor revise.", "Mensaje al Usuario");
            // Raised when typed text can't be stored in the decimal Cantidad column; setting
            // ThrowException to false stops the exception after the message.
            e.ThrowException = false;
        }

        private void btnGrabar_Click(object sender, EventArgs e)
        {
            // Commits the cell still being edited, so its quantity is in _DtIngreso before the
            // rows are read.
            dgvIngreso.EndEdit();
            int factura;
            // An empty or non-numeric entry leaves factura at 0; with MaxLength 9, any nine digits
            // (at most 999,999,999) fit in an int.
            int.TryParse(txtFactura.Text, out factura);
            List<IngresoSalidasAlmacenDetalleDto> lineas = _DtIngreso.AsEnumerable()
                .Where(r => r.RowState != DataRowState.Deleted)
                .Select(r => new IngresoSalidasAlmacenDetalleDto { CodInsumo = r.Field<string>("CodInsumo"), SaldoActual = r.Field<decimal>("SaldoActual"), Cantidad = r.Field<decimal>("Cantidad") })
                .ToList();

            // The reason is checked here, while the empty-list and quantity rules are checked
            // inside GrabaIngreso.
            if (cmbMotivo.SelectedValue == null)
            {
                MessageBox.Show("Debe elegir el motivo del ingreso, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (MessageBox.Show("Esta seguro de realizar la Operación?.", "Mensaje al Usuario", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            // The date saved is read from the server again now, not the one shown at Load; a null
            // supplier selection becomes an empty string.
            string resultado = GrabaIngreso(_CodSuc, Principal.idUsuarioPrincipal, cmbMotivo.SelectedValue.ToString(), Convert.ToString(cmbProveedor.SelectedValue),
                                            factura, txtReferencia.Text, _ConfiguracionManager.FechaServidor(), lineas);
            if (resultado == "OK")
            {
                Principal.Mensaje = new CuadroMensaje(true);
                Principal.Mensaje.ShowDialog();
                // Only the grid and the invoice and reference boxes are reset; supplier, reason
                // and search text keep their values.
                NuevoIngreso();
            }
            else
                MessageBox.Show(resultado, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void IngresoMercaderia_FormClosing(object sender, FormClosingEventArgs e)
        {
            // With MenuBarras set, this re-enables Principal.menuPrin, shows the main menu again
            // and clears the flag; otherwise it shows the ingresos submenu.
            if (Principal.MenuBarras)
            {
                Principal.menuPrin.Enabled = true;
                MenuPrincipal.MPrincipal.Visible = true;
                Principal.MenuBarras = false;
            }
            else
                SubMenuIngresos.SMIngresos.Visible = true;
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Graba un ingreso de mercaderia de la sucursal: cada linea lleva el insumo, la cantidad
        /// que entra y el saldo que tenia; el saldo sube en esa cantidad. Devuelve "OK" o el motivo
        /// por el que no se grabo.
        /// </summary>
        public static string GrabaIngreso(string pCodSucursal, string pCodUsuario, string pCodMotivo, string pCodProveedor, int pNumFactura,
                                          string pReferencia, DateTime pFecha, List<IngresoSalidasAlmacenDetalleDto> pLineas)
        {
            // Checks run before anything is built, in this order: no lines, then any quantity of
            // zero or less.
            if (pLineas.Count == 0)
                return "Debe agregar al menos un insumo al ingreso, por favor revise.";
            if (pLineas.Any(l => l.Cantidad <= 0))
                return "Cada insumo del ingreso debe tener una cantidad mayor a cero, por favor revise.";

            // A blank supplier code is saved as null, and the reference is trimmed, with null
            // treated as empty.
            IngresoSalidasAlmacenDto ingreso = new IngresoSalidasAlmacenDto
            {
                CodSucursal = pCodSucursal,
                CodUsuario = pCodUsuario,
                CodMotivo = pCodMotivo,
                CodProveedor = string.IsNullOrWhiteSpace(pCodProveedor) ? null : pCodProveedor.Trim(),
                NumFactura = pNumFactura,
                Referencia = (pReferencia ?? "").Trim(),
                Fecha = pFecha,
                Ingreso = true
            };
            // SaldoActual in each detail line is the balance after the entry: a line read with
            // balance 10 and quantity 4 is saved with 14. The starting balance is the one read
            // when the item was double-clicked, not re-read here.
            List<IngresoSalidasAlmacenDetalleDto> detalle = pLineas.Select(l => new IngresoSalidasAlmacenDetalleDto
            {
                CodInsumo = l.CodInsumo.Trim(),
                CodSucursal = pCodSucursal,
                Fecha = pFecha,
                Cantidad = l.Cantidad,
                SaldoActual = l.SaldoActual + l.Cantidad,
                Ingreso = true
            }).ToList();
            // The balance list carries only the quantity entered (4 in that example), not the
            // resulting balance.
            List<StockInsumoSaldoActualDto> saldos = pLineas.Select(l => new StockInsumoSaldoActualDto
            {
                CodInsumo = l.CodInsumo.Trim(),
                CodSucursal = pCodSucursal,
                Cantidad = l.Cantidad
            }).ToList();

            string resultado = new IngresoSalidasAlmacenManager().InsertUpdateIngresoSalidasAlmacen(ingreso, detalle, saldos);
            // Any answer other than "OK" is wrapped in a longer message, so callers test for
            // exactly "OK".
            return resultado == "OK" ? resultado : "Hubo problemas en la grabacion \n Motivo: " + resultado + " \n Por favor informe del error al departamento de sistemas.";
        }

        private void NuevoIngreso()
        {
            // A fresh table each time drops every earlier row; the grid builds its columns from
            // it, so the Columns lookups below only work after DataSource is set.
            _DtIngreso = new DataTable();
            _DtIngreso.Columns.Add("CodInsumo", typeof(string));
            _DtIngreso.Columns.Add("Articulo", typeof(string));
            _DtIngreso.Columns.Add("Unidad", typeof(string));
            _DtIngreso.Columns.Add("SaldoActual", typeof(decimal));
            _DtIngreso.Columns.Add("Cantidad", typeof(decimal));
            dgvIngreso.DataSource = _DtIngreso;
            dgvIngreso.Columns["CodInsumo"].HeaderText = "Codigo";
            dgvIngreso.Columns["CodInsumo"].ReadOnly = true;
            dgvIngreso.Columns["Articulo"].ReadOnly = true;
            dgvIngreso.Columns["Articulo"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvIngreso.Columns["Unidad"].ReadOnly = true;
            dgvIngreso.Columns["SaldoActual"].HeaderText = "Saldo actual";
            dgvIngreso.Columns["SaldoActual"].ReadOnly = true;
            // Cantidad is the only column left editable.
            dgvIngreso.Columns["Cantidad"].HeaderText = "Cantidad ingreso";
            txtFactura.Text = string.Empty;
            txtReferencia.Text = string.Empty;
            MuestraInsumos();
        }

        private void MuestraInsumos()
        {
            // Convert.ToString turns a null selection into an empty string, which matches the
            // "(SIN PROVEEDOR)" entry.
            string proveedor = Convert.ToString(cmbProveedor.SelectedValue);
            string filtro = txtBusca.Text.Trim().ToUpper();
            // Los insumos del proveedor elegido; si no tiene ninguno asignado, todos.
            List<StockInsumoDto> insumos = _Insumos.Where(s => proveedor != string.Empty && (s.CodProveedor ?? "").Trim() == proveedor).ToList();
            if (insumos.Count == 0)
                insumos = _Insumos;

            lstInsumos.Items.Clear();
            // The search text is uppercased and matched anywhere in the item name, so an empty
            // filter matches every item; for example, "ACE" keeps an item named "Aceite".
            foreach (StockInsumoDto insumo in insumos.Where(s => (s.Articulo ?? "").ToUpper().Contains(filtro)))
            {
                ListViewItem item = lstInsumos.Items.Add(insumo.CodInsumo.Trim());
                item.SubItems.Add((insumo.Articulo ?? "").Trim());
                item.SubItems.Add((insumo.Unidad ?? "").Trim());
            }
        }

        #endregion

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void botnClose_MouseEnter(object sender, EventArgs e)
        {
            // Hovering turns the close button's background red, and MouseLeave restores
            // transparency.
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
            this.lblFecha = new Label();
            this.lblProveedor = new Label();
            this.cmbProveedor = new ComboBox();
            this.lblMotivo = new Label();
            this.cmbMotivo = new ComboBox();
            this.lblFactura = new Label();
            this.txtFactura = new TextBox();
            this.lblReferencia = new Label();
            this.txtReferencia = new TextBox();
            this.lblBusca = new Label();
            this.txtBusca = new TextBox();
            this.lstInsumos = new ListView();
            this.colCodigo = new ColumnHeader();
            this.colArticulo = new ColumnHeader();
            this.colUnidad = new ColumnHeader();
            this.dgvIngreso = new DataGridView();
            this.btnQuitar = new Button();
            this.btnGrabar = new Button();
            this.btnSalir = new Button();
            ((ISupportInitialize)(this.dgvIngreso)).BeginInit();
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
            this.lblTitulo.TabIndex = 30;
            this.lblTitulo.Text = "INGRESO DE MERCADERIA";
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
            this.botnClose.TabIndex = 31;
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
            this.lblFecha.Location = new Point(730, 42);
            this.lblFecha.Name = "lblFecha";
            this.lblFecha.Size = new Size(200, 22);
            this.lblFecha.TabIndex = 0;
            // 
            // lblProveedor
            // 
            this.lblProveedor.BackColor = Color.Transparent;
            this.lblProveedor.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblProveedor.Location = new Point(15, 42);
            this.lblProveedor.Name = "lblProveedor";
            this.lblProveedor.Size = new Size(90, 22);
            this.lblProveedor.TabIndex = 1;
            this.lblProveedor.Text = "Proveedor";
            // 
            // cmbProveedor
            // 
            this.cmbProveedor.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbProveedor.Location = new Point(110, 40);
            this.cmbProveedor.Name = "cmbProveedor";
            this.cmbProveedor.Size = new Size(260, 21);
            this.cmbProveedor.TabIndex = 2;
            // 
            // lblMotivo
            // 
            this.lblMotivo.BackColor = Color.Transparent;
            this.lblMotivo.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblMotivo.Location = new Point(390, 42);
            this.lblMotivo.Name = "lblMotivo";
            this.lblMotivo.Size = new Size(60, 22);
            this.lblMotivo.TabIndex = 3;
            this.lblMotivo.Text = "Motivo";
            // 
            // cmbMotivo
            // 
            this.cmbMotivo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbMotivo.Location = new Point(455, 40);
            this.cmbMotivo.Name = "cmbMotivo";
            this.cmbMotivo.Size = new Size(260, 21);
            this.cmbMotivo.TabIndex = 4;
            // 
            // lblFactura
            // 
            this.lblFactura.BackColor = Color.Transparent;
            this.lblFactura.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblFactura.Location = new Point(15, 75);
            this.lblFactura.Name = "lblFactura";
            this.lblFactura.Size = new Size(90, 22);
            this.lblFactura.TabIndex = 5;
            this.lblFactura.Text = "Factura N°";
            // 
            // txtFactura
            // 
            this.txtFactura.Location = new Point(110, 73);
            this.txtFactura.MaxLength = 9;
            this.txtFactura.Name = "txtFactura";
            this.txtFactura.Size = new Size(120, 20);
            this.txtFactura.TabIndex = 6;
            this.txtFactura.KeyPress += new KeyPressEventHandler(this.txtFactura_KeyPress);
            // 
            // lblReferencia
            // 
            this.lblReferencia.BackColor = Color.Transparent;
            this.lblReferencia.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblReferencia.Location = new Point(250, 75);
            this.lblReferencia.Name = "lblReferencia";
            this.lblReferencia.Size = new Size(90, 22);
            this.lblReferencia.TabIndex = 7;
            this.lblReferencia.Text = "Referencia";
            // 
            // txtReferencia
            // 
            this.txtReferencia.Location = new Point(345, 73);
            this.txtReferencia.MaxLength = 500;
            this.txtReferencia.Name = "txtReferencia";
            this.txtReferencia.Size = new Size(590, 20);
            this.txtReferencia.TabIndex = 8;
            // 
            // lblBusca
            // 
            this.lblBusca.BackColor = Color.Transparent;
            this.lblBusca.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblBusca.Location = new Point(15, 108);
            this.lblBusca.Name = "lblBusca";
            this.lblBusca.Size = new Size(90, 22);
            this.lblBusca.TabIndex = 9;
            this.lblBusca.Text = "Insumo";
            // 
            // txtBusca
            // 
            this.txtBusca.CharacterCasing = CharacterCasing.Upper;
            this.txtBusca.Location = new Point(110, 106);
            this.txtBusca.Name = "txtBusca";
            this.txtBusca.Size = new Size(260, 20);
            this.txtBusca.TabIndex = 10;
            this.txtBusca.TextChanged += new EventHandler(this.txtBusca_TextChanged);
            // 
            // lstInsumos
            // 
            this.lstInsumos.Columns.AddRange(new ColumnHeader[] { this.colCodigo, this.colArticulo, this.colUnidad });
            this.lstInsumos.FullRowSelect = true;
            this.lstInsumos.HideSelection = false;
            this.lstInsumos.Location = new Point(15, 135);
            this.lstInsumos.MultiSelect = false;
            this.lstInsumos.Name = "lstInsumos";
            this.lstInsumos.Size = new Size(355, 400);
            this.lstInsumos.TabIndex = 11;
            this.lstInsumos.UseCompatibleStateImageBehavior = false;
            this.lstInsumos.View = View.Details;
            this.lstInsumos.DoubleClick += new EventHandler(this.lstInsumos_DoubleClick);
            this.colCodigo.Text = "Codigo";
            this.colCodigo.Width = 70;
            this.colArticulo.Text = "Articulo (doble clic agrega)";
            this.colArticulo.Width = 190;
            this.colUnidad.Text = "Unidad";
            this.colUnidad.Width = 80;
            // 
            // dgvIngreso
            // 
            this.dgvIngreso.AllowUserToAddRows = false;
            this.dgvIngreso.BackgroundColor = Color.White;
            this.dgvIngreso.Location = new Point(385, 106);
            this.dgvIngreso.Name = "dgvIngreso";
            this.dgvIngreso.RowHeadersWidth = 25;
            this.dgvIngreso.Size = new Size(550, 395);
            this.dgvIngreso.TabIndex = 12;
            this.dgvIngreso.DataError += new DataGridViewDataErrorEventHandler(this.dgvIngreso_DataError);
            // 
            // btnQuitar
            // 
            this.btnQuitar.Location = new Point(785, 508);
            this.btnQuitar.Name = "btnQuitar";
            this.btnQuitar.Size = new Size(150, 26);
            this.btnQuitar.TabIndex = 13;
            this.btnQuitar.Text = "Quitar insumo";
            this.btnQuitar.UseVisualStyleBackColor = true;
            this.btnQuitar.Click += new EventHandler(this.btnQuitar_Click);
            // 
            // btnGrabar
            // 
            this.btnGrabar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnGrabar.Location = new Point(385, 508);
            this.btnGrabar.Name = "btnGrabar";
            this.btnGrabar.Size = new Size(110, 34);
            this.btnGrabar.TabIndex = 14;
            this.btnGrabar.Text = "&Grabar";
            this.btnGrabar.UseVisualStyleBackColor = true;
            this.btnGrabar.Click += new EventHandler(this.btnGrabar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSalir.Location = new Point(510, 508);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(110, 34);
            this.btnSalir.TabIndex = 15;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // IngresoMercaderia
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Tile;
            this.ClientSize = new Size(950, 575);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblFecha);
            this.Controls.Add(this.lblProveedor);
            this.Controls.Add(this.cmbProveedor);
            this.Controls.Add(this.lblMotivo);
            this.Controls.Add(this.cmbMotivo);
            this.Controls.Add(this.lblFactura);
            this.Controls.Add(this.txtFactura);
            this.Controls.Add(this.lblReferencia);
            this.Controls.Add(this.txtReferencia);
            this.Controls.Add(this.lblBusca);
            this.Controls.Add(this.txtBusca);
            this.Controls.Add(this.lstInsumos);
            this.Controls.Add(this.dgvIngreso);
            this.Controls.Add(this.btnQuitar);
            this.Controls.Add(this.btnGrabar);
            this.Controls.Add(this.btnSalir);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IngresoMercaderia";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.IngresoMercaderia_FormClosing);
            this.Load += new EventHandler(this.IngresoMercaderia_Load);
            ((ISupportInitialize)(this.dgvIngreso)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
