/*
 * Assigns products to a printer alias, each with a group number, and saves the alias's full list.
 * On load, the active products are read once into _Productos and shown in the list through the
 * search filter, the combo is filled with active printers, and CargaAsignados loads the products
 * already assigned to the selected alias into _DtAsignados. Agregar appends the selected list
 * products with the chosen group, skipping a product that already has that group. Grabar sends
 * every row, old and new, through GrabaProductos, whose manager call returns "OK" on success, and
 * then reloads. Closing makes either the main menu or SubMenuImpresoras visible again.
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
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Configuracion;
using Soltenix.Poco.Modelos.Impresoras;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Productos de cada alias de impresora (SOLTENIX.ProductosImpresora): la comanda de una venta
    /// sale por cada alias que tiene el producto vendido. Agrega productos a un alias; la tabla
    /// solo se completa (el Manager no quita relaciones grabadas).
    /// </summary>
    public class ConfigurarProductosParaImpresora : Form
    {
        #region Attributes

        private readonly ImpresorasManager _ImpresorasManager;
        private readonly PresasSodasDisponiblesManager _PresasSodasDisponiblesManager;
        private readonly StockManager _StockManager;
        /// <summary>
        /// Loaded once in Load; each search filters this list in memory without querying again.
        /// </summary>
        private List<StockProductoDto> _Productos;
        /// <summary>
        /// Holds the alias's saved products plus rows added in this session; CargaAsignados
        /// replaces it, so unsaved additions are dropped when the printer changes or after a save.
        /// </summary>
        private DataTable _DtAsignados;

        #endregion

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblImpresora;
        private ComboBox cmbImpresora;
        private Label lblBusca;
        private TextBox txtBusca;
        private ListView lstProductos;
        private ColumnHeader colCodigo;
        private ColumnHeader colArticulo;
        private Label lblGrupo;
        private NumericUpDown nudGrupo;
        private Button btnAgregar;
        private Label lblAsignados;
        private DataGridView dgvAsignados;
        private Button btnGrabar;
        private Button btnSalir;

        public ConfigurarProductosParaImpresora()
        {
            InitializeComponent();
            _ImpresorasManager = new ImpresorasManager();
            _PresasSodasDisponiblesManager = new PresasSodasDisponiblesManager();
            _StockManager = new StockManager();
        }

        #region Eventos

        private void ConfigurarProductosParaImpresora_Load(object sender, EventArgs e)
        {
            // A null result becomes an empty list; only active products are kept, sorted by code.
            _Productos = (_StockManager.ObtenerDatosStockProdFinal<StockProductoDto>("") ?? new List<StockProductoDto>())
                .Where(p => p.Activo).OrderBy(p => p.CodProducto).ToList();
            MuestraProductos();

            // Detached while DataSource is set, so binding does not call CargaAsignados; the
            // single load is the call at the end.
            cmbImpresora.SelectedIndexChanged -= cmbImpresora_SelectedIndexChanged;
            // Only active printers are listed; the alias is shown and CodImpresora is the value
            // that btnGrabar_Click casts to int.
            cmbImpresora.DataSource = (_ImpresorasManager.ObtieneImpresorasCreadas() ?? new List<ImpresorasDto>()).Where(i => i.Activo).ToList();
            cmbImpresora.DisplayMember = "Alias";
            cmbImpresora.ValueMember = "CodImpresora";
            cmbImpresora.SelectedIndexChanged += cmbImpresora_SelectedIndexChanged;
            CargaAsignados();
        }

        private void cmbImpresora_SelectedIndexChanged(object sender, EventArgs e)
        {
            CargaAsignados();
        }

        private void txtBusca_TextChanged(object sender, EventArgs e)
        {
            MuestraProductos();
        }

        private void btnAgregar_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lstProductos.SelectedItems)
            {
                // Duplicates are matched on code and group together: if P1 is in group 1, adding
                // P1 with group 1 is skipped, while group 2 adds a second row.
                bool existe = _DtAsignados.AsEnumerable().Any(r => r.Field<string>("CodTexto") == item.Text && r.Field<int>("Grupo") == (int)nudGrupo.Value);
                if (!existe)
                    _DtAsignados.Rows.Add(item.Text, item.SubItems[1].Text, (int)nudGrupo.Value);
            }
        }

        private void btnGrabar_Click(object sender, EventArgs e)
        {
            // No printer is selected when the active printer list is empty.
            if (cmbImpresora.SelectedValue == null)
                return;
            // Commits any pending edit to NombreTexto or Grupo before the rows are read.
            dgvAsignados.EndEdit();
            // Every row is sent, not only new ones, including those loaded from the database.
            List<ProductosImpresoraDto> productos = _DtAsignados.AsEnumerable()
                .Select(r => new ProductosImpresoraDto
                {
                    CodTexto = r.Field<string>("CodTexto"),
                    NombreTexto = r.Field<string>("NombreTexto"),
                    Grupo = r.Field<int>("Grupo")
                }).ToList();

            string resultado = GrabaProductos((int)cmbImpresora.SelectedValue, productos);
            // Only the exact string "OK" counts as success; any other result is shown as the
            // reason.
            if (resultado == "OK")
            {
                Principal.Mensaje = new CuadroMensaje(true);
                Principal.Mensaje.ShowDialog();
                CargaAsignados();
            }
            else
                MessageBox.Show("Hubo problemas en la grabacion \n Motivo: " + resultado + " \n Por favor informe del error al departamento de sistemas.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ConfigurarProductosParaImpresora_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Principal.MenuBarras)
            {
                Principal.menuPrin.Enabled = true;
                MenuPrincipal.MPrincipal.Visible = true;
                Principal.MenuBarras = false;
            }
            else
                SubMenuImpresoras.SMImpresoras.Visible = true;
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Graba los productos del alias pCodImpresora (los ya grabados se reemplazan por si
        /// mismos). Devuelve "OK" o el motivo del error.
        /// </summary>
        public static string GrabaProductos(int pCodImpresora, IEnumerable<ProductosImpresoraDto> pProductos)
        {
            // Rows with a blank code are dropped, CodImpresora is taken from the parameter for
            // every row, and a null name becomes an empty string.
            List<ProductosImpresoraDto> productos = pProductos
                .Where(p => !string.IsNullOrWhiteSpace(p.CodTexto))
                .Select(p => new ProductosImpresoraDto { CodImpresora = pCodImpresora, CodTexto = p.CodTexto.Trim(), NombreTexto = (p.NombreTexto ?? "").Trim(), Grupo = p.Grupo })
                .ToList();
            // The manager's result is returned unchanged to the caller.
            return new ImpresorasManager().InsertaProductosImpresora(productos);
        }

        private void CargaAsignados()
        {
            _DtAsignados = new DataTable();
            _DtAsignados.Columns.Add("CodTexto", typeof(string));
            _DtAsignados.Columns.Add("NombreTexto", typeof(string));
            _DtAsignados.Columns.Add("Grupo", typeof(int));
            // A null or non-int SelectedValue leaves the table empty, but its columns are still
            // created for the grid setup below.
            if (cmbImpresora.SelectedValue is int codImpresora)
            {
                // Codes are trimmed as they load, so they compare equal to the trimmed list codes
                // that btnAgregar_Click checks.
                foreach (ProductosImpresoraDto producto in _PresasSodasDisponiblesManager.ObtenerProductosImpresorasActivosPorIdImpresora(codImpresora) ?? new List<ProductosImpresoraDto>())
                    _DtAsignados.Rows.Add((producto.CodTexto ?? "").Trim(), (producto.NombreTexto ?? "").Trim(), producto.Grupo);
            }
            // CodTexto is read-only; the comanda text and group stay editable before saving.
            dgvAsignados.DataSource = _DtAsignados;
            dgvAsignados.Columns["CodTexto"].HeaderText = "Codigo";
            dgvAsignados.Columns["CodTexto"].ReadOnly = true;
            dgvAsignados.Columns["CodTexto"].Width = 80;
            dgvAsignados.Columns["NombreTexto"].HeaderText = "Texto en la comanda";
            dgvAsignados.Columns["NombreTexto"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvAsignados.Columns["Grupo"].Width = 60;
        }

        private void MuestraProductos()
        {
            lstProductos.Items.Clear();
            // The article name is upper-cased before matching, but the product code is matched as
            // stored; an empty filter matches every product because Contains("") is true, e.g.
            // "POL" matches the article "Pollo".
            string filtro = txtBusca.Text.Trim().ToUpper();
            foreach (StockProductoDto producto in _Productos.Where(p => (p.Articulo ?? "").ToUpper().Contains(filtro) || p.CodProducto.Contains(filtro)))
            {
                // The trimmed code becomes CodTexto and the sub-item text becomes NombreTexto when
                // the product is added.
                ListViewItem item = lstProductos.Items.Add(producto.CodProducto.Trim());
                item.SubItems.Add((producto.Articulo ?? "").Trim());
            }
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

        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblImpresora = new Label();
            this.cmbImpresora = new ComboBox();
            this.lblBusca = new Label();
            this.txtBusca = new TextBox();
            this.lstProductos = new ListView();
            this.colCodigo = new ColumnHeader();
            this.colArticulo = new ColumnHeader();
            this.lblGrupo = new Label();
            this.nudGrupo = new NumericUpDown();
            this.btnAgregar = new Button();
            this.lblAsignados = new Label();
            this.dgvAsignados = new DataGridView();
            this.btnGrabar = new Button();
            this.btnSalir = new Button();
            ((ISupportInitialize)(this.nudGrupo)).BeginInit();
            ((ISupportInitialize)(this.dgvAsignados)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(752, 30);
            this.lblTitulo.TabIndex = 20;
            this.lblTitulo.Text = "PRODUCTOS POR IMPRESORA";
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
            this.botnClose.Location = new Point(752, 0);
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
            // lblImpresora
            // 
            this.lblImpresora.BackColor = Color.Transparent;
            this.lblImpresora.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblImpresora.Location = new Point(410, 48);
            this.lblImpresora.Name = "lblImpresora";
            this.lblImpresora.Size = new Size(100, 22);
            this.lblImpresora.TabIndex = 0;
            this.lblImpresora.Text = "Impresora";
            // 
            // cmbImpresora
            // 
            this.cmbImpresora.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbImpresora.Location = new Point(520, 46);
            this.cmbImpresora.Name = "cmbImpresora";
            this.cmbImpresora.Size = new Size(260, 21);
            this.cmbImpresora.TabIndex = 1;
            // 
            // lblBusca
            // 
            this.lblBusca.BackColor = Color.Transparent;
            this.lblBusca.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblBusca.Location = new Point(20, 48);
            this.lblBusca.Name = "lblBusca";
            this.lblBusca.Size = new Size(80, 22);
            this.lblBusca.TabIndex = 2;
            this.lblBusca.Text = "Producto";
            // 
            // txtBusca
            // 
            this.txtBusca.CharacterCasing = CharacterCasing.Upper;
            this.txtBusca.Location = new Point(105, 46);
            this.txtBusca.Name = "txtBusca";
            this.txtBusca.Size = new Size(265, 20);
            this.txtBusca.TabIndex = 3;
            this.txtBusca.TextChanged += new EventHandler(this.txtBusca_TextChanged);
            // 
            // lstProductos
            // 
            this.lstProductos.Columns.AddRange(new ColumnHeader[] { this.colCodigo, this.colArticulo });
            this.lstProductos.FullRowSelect = true;
            this.lstProductos.HideSelection = false;
            this.lstProductos.Location = new Point(20, 80);
            this.lstProductos.Name = "lstProductos";
            this.lstProductos.Size = new Size(350, 330);
            this.lstProductos.TabIndex = 4;
            this.lstProductos.UseCompatibleStateImageBehavior = false;
            this.lstProductos.View = View.Details;
            this.colCodigo.Text = "Codigo";
            this.colCodigo.Width = 80;
            this.colArticulo.Text = "Articulo";
            this.colArticulo.Width = 240;
            // 
            // lblGrupo
            // 
            this.lblGrupo.BackColor = Color.Transparent;
            this.lblGrupo.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblGrupo.Location = new Point(20, 424);
            this.lblGrupo.Name = "lblGrupo";
            this.lblGrupo.Size = new Size(60, 22);
            this.lblGrupo.TabIndex = 5;
            this.lblGrupo.Text = "Grupo";
            // 
            // nudGrupo
            // 
            this.nudGrupo.Location = new Point(85, 422);
            this.nudGrupo.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.nudGrupo.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudGrupo.Name = "nudGrupo";
            this.nudGrupo.Size = new Size(60, 20);
            this.nudGrupo.TabIndex = 6;
            this.nudGrupo.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // btnAgregar
            // 
            this.btnAgregar.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnAgregar.Location = new Point(210, 418);
            this.btnAgregar.Name = "btnAgregar";
            this.btnAgregar.Size = new Size(160, 28);
            this.btnAgregar.TabIndex = 7;
            this.btnAgregar.Text = "Agregar >>";
            this.btnAgregar.UseVisualStyleBackColor = true;
            this.btnAgregar.Click += new EventHandler(this.btnAgregar_Click);
            // 
            // lblAsignados
            // 
            this.lblAsignados.BackColor = Color.Transparent;
            this.lblAsignados.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblAsignados.Location = new Point(410, 80);
            this.lblAsignados.Name = "lblAsignados";
            this.lblAsignados.Size = new Size(370, 22);
            this.lblAsignados.TabIndex = 8;
            this.lblAsignados.Text = "Productos que imprime";
            // 
            // dgvAsignados
            // 
            this.dgvAsignados.AllowUserToAddRows = false;
            this.dgvAsignados.AllowUserToDeleteRows = false;
            this.dgvAsignados.BackgroundColor = Color.White;
            this.dgvAsignados.Location = new Point(410, 105);
            this.dgvAsignados.Name = "dgvAsignados";
            this.dgvAsignados.RowHeadersWidth = 25;
            this.dgvAsignados.Size = new Size(370, 341);
            this.dgvAsignados.TabIndex = 9;
            // 
            // btnGrabar
            // 
            this.btnGrabar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnGrabar.Location = new Point(280, 465);
            this.btnGrabar.Name = "btnGrabar";
            this.btnGrabar.Size = new Size(110, 40);
            this.btnGrabar.TabIndex = 10;
            this.btnGrabar.Text = "&Grabar";
            this.btnGrabar.UseVisualStyleBackColor = true;
            this.btnGrabar.Click += new EventHandler(this.btnGrabar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSalir.Location = new Point(410, 465);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(110, 40);
            this.btnSalir.TabIndex = 11;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // ConfigurarProductosParaImpresora
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Tile;
            this.ClientSize = new Size(800, 545);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblImpresora);
            this.Controls.Add(this.cmbImpresora);
            this.Controls.Add(this.lblBusca);
            this.Controls.Add(this.txtBusca);
            this.Controls.Add(this.lstProductos);
            this.Controls.Add(this.lblGrupo);
            this.Controls.Add(this.nudGrupo);
            this.Controls.Add(this.btnAgregar);
            this.Controls.Add(this.lblAsignados);
            this.Controls.Add(this.dgvAsignados);
            this.Controls.Add(this.btnGrabar);
            this.Controls.Add(this.btnSalir);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigurarProductosParaImpresora";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.ConfigurarProductosParaImpresora_FormClosing);
            this.Load += new EventHandler(this.ConfigurarProductosParaImpresora_Load);
            ((ISupportInitialize)(this.nudGrupo)).EndInit();
            ((ISupportInitialize)(this.dgvAsignados)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
