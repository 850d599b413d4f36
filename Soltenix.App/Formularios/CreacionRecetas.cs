/*
 * Lets the user pick a sale product, edit the list of supplies and quantities that make up its
 * recipe, and save it. The product list merges two manager queries, one for products with a recipe
 * and one without, tagged SI or NO and sorted by code. Choosing a product rebuilds the _DtReceta
 * table bound to the grid; adding and removing supplies edit that table; saving validates through
 * the static GrabaReceta, which updates or inserts through RecetasManager. lblProducto.Tag holds
 * the chosen product code, and the add and save handlers do nothing useful while it is null. On
 * closing, flags on Principal decide which menu is shown again.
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

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Recetas de los productos de venta: los insumos, y cuanto de cada uno, que se descuentan del
    /// stock por cada CantidadReferencia unidades vendidas. Al cambiar una receta la anterior pasa
    /// al historial (SOLTENIX.RecetasHistorial).
    /// </summary>
    public class CreacionRecetas : Form
    {
        #region Attributes

        /// <summary>
        /// Used for the read queries; GrabaReceta is static and creates its own manager.
        /// </summary>
        private readonly RecetasManager _RecetasManager;
        /// <summary>
        /// Replaced by a new table on every MuestraReceta call, so unsaved edits are lost when
        /// another product is chosen.
        /// </summary>
        private DataTable _DtReceta;

        #endregion

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblBuscaProducto;
        private TextBox txtBuscaProducto;
        private ListView lstProductos;
        private ColumnHeader colCodProducto;
        private ColumnHeader colProducto;
        private ColumnHeader colReceta;
        private Label lblProducto;
        private DataGridView dgvReceta;
        private Label lblBuscaInsumo;
        private TextBox txtBuscaInsumo;
        private ListView lstInsumos;
        private ColumnHeader colCodInsumo;
        private ColumnHeader colInsumo;
        private ColumnHeader colUnidad;
        private Button btnAgregar;
        private Button btnQuitar;
        private Button btnGrabar;
        private Button btnSalir;

        public CreacionRecetas()
        {
            InitializeComponent();
            _RecetasManager = new RecetasManager();
        }

        #region Eventos

        /// <summary>
        /// MuestraReceta(null) runs here so _DtReceta exists and the label reads "Elija un
        /// producto" before any button can be pressed.
        /// </summary>
        private void CreacionRecetas_Load(object sender, EventArgs e)
        {
            MuestraProductos();
            MuestraInsumos();
            MuestraReceta(null);
        }

        private void txtBuscaProducto_TextChanged(object sender, EventArgs e)
        {
            MuestraProductos();
        }

        private void txtBuscaInsumo_TextChanged(object sender, EventArgs e)
        {
            MuestraInsumos();
        }

        private void lstProductos_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When the selection is cleared, including when MuestraProductos empties the list, the
            // guard skips the event and the current recipe stays on screen.
            if (lstProductos.SelectedItems.Count > 0)
                MuestraReceta(lstProductos.SelectedItems[0]);
        }

        private void btnAgregar_Click(object sender, EventArgs e)
        {
            if (lblProducto.Tag == null)
            {
                MessageBox.Show("Elija primero el producto, por favor.", "Mensaje al Usuario");
                return;
            }
            foreach (ListViewItem insumo in lstInsumos.SelectedItems)
            {
                // Adds each selected supply not already in the recipe, with quantity 0, so saving
                // refuses it until a quantity is entered. RowState is checked before the column is
                // read, because reading a deleted row throws.
                if (!_DtReceta.AsEnumerable().Any(r => r.RowState != DataRowState.Deleted && r.Field<string>("CodInsumo") == insumo.Text))
                    _DtReceta.Rows.Add(insumo.Text, insumo.SubItems[1].Text, insumo.SubItems[2].Text, 0m);
            }
        }

        /// <summary>
        /// Does nothing when the grid has no current row.
        /// </summary>
        private void btnQuitar_Click(object sender, EventArgs e)
        {
            (dgvReceta.CurrentRow?.DataBoundItem as DataRowView)?.Row.Delete();
        }

        /// <summary>
        /// Raised when the text typed in Cantidad cannot be turned into a decimal. Setting
        /// ThrowException to false shows this message and suppresses the exception.
        /// </summary>
        private void dgvReceta_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show("La cantidad debe ser un numero, por favor revise.", "Mensaje al Usuario");
            e.ThrowException = false;
        }

        private void btnGrabar_Click(object sender, EventArgs e)
        {
            if (lblProducto.Tag == null)
                return;
            // Commits a quantity still being typed, so it reaches _DtReceta before the rows are
            // read.
            dgvReceta.EndEdit();
            string codProducto = lblProducto.Tag.ToString();
            List<RecetasDetalleDto> receta = _DtReceta.AsEnumerable()
                .Where(r => r.RowState != DataRowState.Deleted)
                .Select(r => new RecetasDetalleDto { CodProducto = codProducto, CodInsumo = r.Field<string>("CodInsumo"), Cantidad = r.Field<decimal>("Cantidad"), CodUsuario = Principal.idUsuarioPrincipal })
                .ToList();

            // Only the literal "OK" counts as success; any other text is shown to the user as the
            // reason the save failed.
            string resultado = GrabaReceta(codProducto, receta);
            if (resultado == "OK")
            {
                Principal.Mensaje = new CuadroMensaje(true);
                Principal.Mensaje.ShowDialog();
                // Refreshes the list so the Receta column changes from NO to SI after a product's
                // first save.
                MuestraProductos();
            }
            else
                MessageBox.Show(resultado, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CreacionRecetas_FormClosing(object sender, FormClosingEventArgs e)
        {
            // MenuBarras decides whether the main menu or the RennonoTI submenu is shown again,
            // and it is cleared once used.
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
        /// Graba la receta del producto: la crea si no tenia, o la reemplaza (la anterior pasa al
        /// historial). Devuelve "OK" o el motivo por el que no se grabo.
        /// </summary>
        public static string GrabaReceta(string pCodProducto, List<RecetasDetalleDto> pReceta)
        {
            // The checks run in this order. For example, rows {A:2, B:0} fail the second check,
            // and {A:2, A:3} pass it but fail the duplicate check.
            if (pReceta.Count == 0)
                return "La receta debe tener al menos un insumo, por favor revise.";
            if (pReceta.Any(r => r.Cantidad <= 0))
                return "Cada insumo de la receta debe tener una cantidad mayor a cero, por favor revise.";
            if (pReceta.GroupBy(r => r.CodInsumo).Any(g => g.Count() > 1))
                return "Un insumo esta repetido en la receta, por favor revise.";

            RecetasManager manager = new RecetasManager();
            // pCodProducto is used only for this existence check; the rows carry their own
            // CodProducto. For a new product, InsertaReceta's string is returned unchanged, so it
            // must be "OK" on success.
            if (manager.VerificaProductoConReceta(pCodProducto))
                return manager.ActualizaRecetasDetalle(pReceta) ? "OK" : "Hubo problemas en la grabacion de la receta, por favor informe del error al departamento de sistemas.";
            return manager.InsertaReceta(pReceta);
        }

        private void MuestraProductos()
        {
            string filtro = txtBuscaProducto.Text.Trim();
            lstProductos.Items.Clear();
            // A null result from either query becomes an empty list. Each item's Tag stores
            // CantidadReferencia, which MuestraReceta shows in its label.
            var productos = (_RecetasManager.ObtieneProductosRecetas(filtro, true) ?? new List<StockProductoDto>()).Select(p => new { Producto = p, Receta = "SI" })
                .Concat((_RecetasManager.ObtieneProductosRecetas(filtro, false) ?? new List<StockProductoDto>()).Select(p => new { Producto = p, Receta = "NO" }))
                .OrderBy(p => p.Producto.CodProducto);
            foreach (var producto in productos)
            {
                ListViewItem item = lstProductos.Items.Add(producto.Producto.CodProducto.Trim());
                item.SubItems.Add((producto.Producto.Articulo ?? "").Trim());
                item.SubItems.Add(producto.Receta);
                item.Tag = producto.Producto.CantidadReferencia;
            }
        }

        private void MuestraInsumos()
        {
            lstInsumos.Items.Clear();
            // The search text is trimmed before it is passed as the filter, as in
            // MuestraProductos.
            foreach (InsumosParaRecetaDto insumo in _RecetasManager.ObtieneInsumosParaReceta(txtBuscaInsumo.Text.Trim(), true) ?? new List<InsumosParaRecetaDto>())
            {
                ListViewItem item = lstInsumos.Items.Add(insumo.CodInsumo.Trim());
                item.SubItems.Add((insumo.Articulo ?? "").Trim());
                item.SubItems.Add((insumo.UnidadReceta ?? "").Trim());
            }
        }

        private void MuestraReceta(ListViewItem pProducto)
        {
            // Each call builds the same four columns; Cantidad is decimal, which is why a
            // non-number typed into it raises DataError.
            _DtReceta = new DataTable();
            _DtReceta.Columns.Add("CodInsumo", typeof(string));
            _DtReceta.Columns.Add("Insumo", typeof(string));
            _DtReceta.Columns.Add("Unidad", typeof(string));
            _DtReceta.Columns.Add("Cantidad", typeof(decimal));
            if (pProducto != null)
            {
                lblProducto.Tag = pProducto.Text;
                // If the product has no CantidadReferencia, 1 is shown. With code P1, name N and
                // Tag 4 the label reads "Receta de P1 N (por 4 unidad(es))".
                lblProducto.Text = "Receta de " + pProducto.Text + " " + pProducto.SubItems[1].Text + " (por " + (pProducto.Tag ?? 1) + " unidad(es))";
                // The product code is passed as both arguments.
                foreach (RecetasDePorductosDto insumo in _RecetasManager.RecetasDeProductos(pProducto.Text, pProducto.Text) ?? new List<RecetasDePorductosDto>())
                    _DtReceta.Rows.Add(insumo.CodInsumo.Trim(), (insumo.NombreInsumo ?? "").Trim(), (insumo.Unidad ?? "").Trim(), insumo.CantidadInsumo);
            }
            else
            {
                lblProducto.Tag = null;
                lblProducto.Text = "Elija un producto";
            }
            // The column settings come after DataSource because the grid generates its columns
            // from the table. Only Cantidad is left editable.
            dgvReceta.DataSource = _DtReceta;
            dgvReceta.Columns["CodInsumo"].HeaderText = "Codigo";
            dgvReceta.Columns["CodInsumo"].ReadOnly = true;
            dgvReceta.Columns["Insumo"].ReadOnly = true;
            dgvReceta.Columns["Insumo"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvReceta.Columns["Unidad"].ReadOnly = true;
        }

        #endregion

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Turns the close button red while the pointer is over it; MouseLeave makes it transparent
        /// again.
        /// </summary>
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

        /// <summary>
        /// Releases the components container before the base form's own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// lstProductos has MultiSelect off, so the selection handler reads only SelectedItems[0].
        /// lstInsumos keeps multiple selection, so Agregar can add several supplies at once. The
        /// grid disallows user-added rows, so rows come only from loading a recipe or from Agregar.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblBuscaProducto = new Label();
            this.txtBuscaProducto = new TextBox();
            this.lstProductos = new ListView();
            this.colCodProducto = new ColumnHeader();
            this.colProducto = new ColumnHeader();
            this.colReceta = new ColumnHeader();
            this.lblProducto = new Label();
            this.dgvReceta = new DataGridView();
            this.lblBuscaInsumo = new Label();
            this.txtBuscaInsumo = new TextBox();
            this.lstInsumos = new ListView();
            this.colCodInsumo = new ColumnHeader();
            this.colInsumo = new ColumnHeader();
            this.colUnidad = new ColumnHeader();
            this.btnAgregar = new Button();
            this.btnQuitar = new Button();
            this.btnGrabar = new Button();
            this.btnSalir = new Button();
            ((ISupportInitialize)(this.dgvReceta)).BeginInit();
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
            this.lblTitulo.Text = "RECETAS DE PRODUCTOS";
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
            // lblBuscaProducto
            // 
            this.lblBuscaProducto.BackColor = Color.Transparent;
            this.lblBuscaProducto.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblBuscaProducto.Location = new Point(15, 42);
            this.lblBuscaProducto.Name = "lblBuscaProducto";
            this.lblBuscaProducto.Size = new Size(80, 22);
            this.lblBuscaProducto.TabIndex = 0;
            this.lblBuscaProducto.Text = "Producto";
            // 
            // txtBuscaProducto
            // 
            this.txtBuscaProducto.CharacterCasing = CharacterCasing.Upper;
            this.txtBuscaProducto.Location = new Point(100, 40);
            this.txtBuscaProducto.Name = "txtBuscaProducto";
            this.txtBuscaProducto.Size = new Size(250, 20);
            this.txtBuscaProducto.TabIndex = 1;
            this.txtBuscaProducto.TextChanged += new EventHandler(this.txtBuscaProducto_TextChanged);
            // 
            // lstProductos
            // 
            this.lstProductos.Columns.AddRange(new ColumnHeader[] { this.colCodProducto, this.colProducto, this.colReceta });
            this.lstProductos.FullRowSelect = true;
            this.lstProductos.HideSelection = false;
            this.lstProductos.Location = new Point(15, 68);
            this.lstProductos.MultiSelect = false;
            this.lstProductos.Name = "lstProductos";
            this.lstProductos.Size = new Size(335, 500);
            this.lstProductos.TabIndex = 2;
            this.lstProductos.UseCompatibleStateImageBehavior = false;
            this.lstProductos.View = View.Details;
            this.lstProductos.SelectedIndexChanged += new EventHandler(this.lstProductos_SelectedIndexChanged);
            this.colCodProducto.Text = "Codigo";
            this.colCodProducto.Width = 70;
            this.colProducto.Text = "Producto";
            this.colProducto.Width = 190;
            this.colReceta.Text = "Receta";
            this.colReceta.Width = 55;
            // 
            // lblProducto
            // 
            this.lblProducto.BackColor = Color.Transparent;
            this.lblProducto.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblProducto.Location = new Point(365, 42);
            this.lblProducto.Name = "lblProducto";
            this.lblProducto.Size = new Size(570, 22);
            this.lblProducto.TabIndex = 3;
            // 
            // dgvReceta
            // 
            this.dgvReceta.AllowUserToAddRows = false;
            this.dgvReceta.BackgroundColor = Color.White;
            this.dgvReceta.Location = new Point(365, 68);
            this.dgvReceta.Name = "dgvReceta";
            this.dgvReceta.RowHeadersWidth = 25;
            this.dgvReceta.Size = new Size(570, 220);
            this.dgvReceta.TabIndex = 4;
            this.dgvReceta.DataError += new DataGridViewDataErrorEventHandler(this.dgvReceta_DataError);
            // 
            // btnQuitar
            // 
            this.btnQuitar.Location = new Point(785, 294);
            this.btnQuitar.Name = "btnQuitar";
            this.btnQuitar.Size = new Size(150, 26);
            this.btnQuitar.TabIndex = 5;
            this.btnQuitar.Text = "Quitar insumo";
            this.btnQuitar.UseVisualStyleBackColor = true;
            this.btnQuitar.Click += new EventHandler(this.btnQuitar_Click);
            // 
            // lblBuscaInsumo
            // 
            this.lblBuscaInsumo.BackColor = Color.Transparent;
            this.lblBuscaInsumo.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblBuscaInsumo.Location = new Point(365, 300);
            this.lblBuscaInsumo.Name = "lblBuscaInsumo";
            this.lblBuscaInsumo.Size = new Size(70, 22);
            this.lblBuscaInsumo.TabIndex = 6;
            this.lblBuscaInsumo.Text = "Insumo";
            // 
            // txtBuscaInsumo
            // 
            this.txtBuscaInsumo.CharacterCasing = CharacterCasing.Upper;
            this.txtBuscaInsumo.Location = new Point(440, 298);
            this.txtBuscaInsumo.Name = "txtBuscaInsumo";
            this.txtBuscaInsumo.Size = new Size(250, 20);
            this.txtBuscaInsumo.TabIndex = 7;
            this.txtBuscaInsumo.TextChanged += new EventHandler(this.txtBuscaInsumo_TextChanged);
            // 
            // lstInsumos
            // 
            this.lstInsumos.Columns.AddRange(new ColumnHeader[] { this.colCodInsumo, this.colInsumo, this.colUnidad });
            this.lstInsumos.FullRowSelect = true;
            this.lstInsumos.HideSelection = false;
            this.lstInsumos.Location = new Point(365, 326);
            this.lstInsumos.Name = "lstInsumos";
            this.lstInsumos.Size = new Size(570, 206);
            this.lstInsumos.TabIndex = 8;
            this.lstInsumos.UseCompatibleStateImageBehavior = false;
            this.lstInsumos.View = View.Details;
            this.colCodInsumo.Text = "Codigo";
            this.colCodInsumo.Width = 80;
            this.colInsumo.Text = "Insumo";
            this.colInsumo.Width = 330;
            this.colUnidad.Text = "Unidad";
            this.colUnidad.Width = 120;
            // 
            // btnAgregar
            // 
            this.btnAgregar.Location = new Point(785, 538);
            this.btnAgregar.Name = "btnAgregar";
            this.btnAgregar.Size = new Size(150, 26);
            this.btnAgregar.TabIndex = 9;
            this.btnAgregar.Text = "Agregar a la receta";
            this.btnAgregar.UseVisualStyleBackColor = true;
            this.btnAgregar.Click += new EventHandler(this.btnAgregar_Click);
            // 
            // btnGrabar
            // 
            this.btnGrabar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnGrabar.Location = new Point(365, 538);
            this.btnGrabar.Name = "btnGrabar";
            this.btnGrabar.Size = new Size(110, 34);
            this.btnGrabar.TabIndex = 10;
            this.btnGrabar.Text = "&Grabar";
            this.btnGrabar.UseVisualStyleBackColor = true;
            this.btnGrabar.Click += new EventHandler(this.btnGrabar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSalir.Location = new Point(490, 538);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(110, 34);
            this.btnSalir.TabIndex = 11;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // CreacionRecetas
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Tile;
            this.ClientSize = new Size(950, 605);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblBuscaProducto);
            this.Controls.Add(this.txtBuscaProducto);
            this.Controls.Add(this.lstProductos);
            this.Controls.Add(this.lblProducto);
            this.Controls.Add(this.dgvReceta);
            this.Controls.Add(this.btnQuitar);
            this.Controls.Add(this.lblBuscaInsumo);
            this.Controls.Add(this.txtBuscaInsumo);
            this.Controls.Add(this.lstInsumos);
            this.Controls.Add(this.btnAgregar);
            this.Controls.Add(this.btnGrabar);
            this.Controls.Add(this.btnSalir);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreacionRecetas";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.CreacionRecetas_FormClosing);
            this.Load += new EventHandler(this.CreacionRecetas_Load);
            ((ISupportInitialize)(this.dgvReceta)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
