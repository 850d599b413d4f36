/*
 * Loads the available presas, the available sodas and the soda count per product from the manager
 * into three DataTables, each bound to a grid on its own tab. The user appends rows and edits
 * cells, and Grabar turns the tables into DTO lists, normalizes the codes and names, sends them to
 * the manager and reloads everything. Each reload replaces the three table fields and rebinds
 * them, so the handlers always work on the current tables. CargaDatos runs on Load, and the add
 * and save buttons rely on the tables it creates.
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

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Presas y sodas que la venta ofrece al elegir los sabores de un producto, y cuantas sodas
    /// lleva cada producto. Se agregan filas nuevas al final de cada grilla; una presa o soda que
    /// ya no se ofrece se desmarca (Activo).
    /// </summary>
    public class PresasSodasDisponibles : Form
    {
        #region Attributes

        /// <summary>
        /// Used only for the reads in CargaDatos; the static GrabaDisponibles creates its own
        /// manager.
        /// </summary>
        private readonly PresasSodasDisponiblesManager _PresasSodasDisponiblesManager;
        /// <summary>
        /// Presas and sodas share the CreaTabla layout: Codigo, Nombre, Activo.
        /// </summary>
        private DataTable _DtPresas;
        private DataTable _DtSodas;
        /// <summary>
        /// Columns CodProducto, Articulo, NroSodas (byte), Activo; btnGrabar sends all of its rows
        /// without filtering by state.
        /// </summary>
        private DataTable _DtProductos;

        #endregion

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private TabControl tabDisponibles;
        private TabPage tabPresas;
        private TabPage tabSodas;
        private TabPage tabProductos;
        private DataGridView dgvPresas;
        private DataGridView dgvSodas;
        private DataGridView dgvProductos;
        private ComboBox cmbProductos;
        private Button btnAgregarProducto;
        private Button btnAgregarFila;
        private Button btnGrabar;
        private Button btnSalir;

        public PresasSodasDisponibles()
        {
            InitializeComponent();
            _PresasSodasDisponiblesManager = new PresasSodasDisponiblesManager();
        }

        #region Eventos

        private void PresasSodasDisponibles_Load(object sender, EventArgs e)
        {
            CargaDatos();
        }

        private void btnAgregarProducto_Click(object sender, EventArgs e)
        {
            // SelectedValue is null when the combo list is empty.
            if (cmbProductos.SelectedValue == null)
                return;
            string codigo = cmbProductos.SelectedValue.ToString();
            // Each CodProducto appears in the grid at most once, so a second click on the same
            // product adds nothing.
            if (_DtProductos.AsEnumerable().Any(r => r.Field<string>("CodProducto") == codigo))
                return;
            // Values follow the column order: code, the combo's display text, 1 soda, active.
            _DtProductos.Rows.Add(codigo, cmbProductos.Text, 1, true);
        }

        /// <summary>
        /// Agrega una presa o una soda nueva, segun la pestaña elegida.
        /// </summary>
        private void btnAgregarFila_Click(object sender, EventArgs e)
        {
            // The new row starts with an empty code; on the products tab this button does nothing.
            if (tabDisponibles.SelectedTab == tabPresas)
                _DtPresas.Rows.Add(string.Empty, string.Empty, true);
            else if (tabDisponibles.SelectedTab == tabSodas)
                _DtSodas.Rows.Add(string.Empty, string.Empty, true);
        }

        /// <summary>
        /// Las grillas de las pestañas ocultas arman sus columnas al mostrarse; se ajustan cada
        /// vez que se enlazan.
        /// </summary>
        private void dgv_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            DataGridView grilla = (DataGridView)sender;
            foreach (DataGridViewColumn columna in grilla.Columns)
            {
                // Articulo and CodProducto come from stock and are read-only, while presa and soda
                // codes stay editable.
                if (columna.Name == "Nombre" || columna.Name == "Articulo")
                    columna.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                columna.ReadOnly = columna.Name == "CodProducto" || columna.Name == "Articulo";
            }
            // Only the products grid has these columns.
            if (grilla.Columns.Contains("CodProducto"))
            {
                grilla.Columns["CodProducto"].HeaderText = "Codigo";
                grilla.Columns["NroSodas"].HeaderText = "Nro. sodas";
            }
        }

        private void dgv_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Raised, for example, when NroSodas gets text or a value above 255, which the byte
            // column rejects; ThrowException false stops the grid from rethrowing after the
            // message.
            MessageBox.Show("El valor no es valido para la columna " + ((DataGridView)sender).Columns[e.ColumnIndex].HeaderText + ", por favor revise.", "Mensaje al Usuario");
            e.ThrowException = false;
        }

        private void btnGrabar_Click(object sender, EventArgs e)
        {
            // Commits any cell still being edited into its DataTable, otherwise the last typed
            // value would be missing from the rows read below.
            dgvPresas.EndEdit();
            dgvSodas.EndEdit();
            dgvProductos.EndEdit();

            // Rows with a blank code are skipped, so an added row left empty is not saved; a
            // DBNull Activo becomes false.
            List<PresasDisponiblesDto> presas = _DtPresas.AsEnumerable()
                .Where(r => r.RowState != DataRowState.Deleted && !string.IsNullOrWhiteSpace(r["Codigo"] as string))
                .Select(r => new PresasDisponiblesDto { CodPresas = r.Field<string>("Codigo"), Nombre = r["Nombre"] as string, Activo = r["Activo"] as bool? ?? false })
                .ToList();
            List<SodasDisponiblesDto> sodas = _DtSodas.AsEnumerable()
                .Where(r => r.RowState != DataRowState.Deleted && !string.IsNullOrWhiteSpace(r["Codigo"] as string))
                .Select(r => new SodasDisponiblesDto { Codigo = r.Field<string>("Codigo"), Nombre = r["Nombre"] as string, Activo = r["Activo"] as bool? ?? false })
                .ToList();
            List<ProductosNroSodasDto> productos = _DtProductos.AsEnumerable()
                .Select(r => new ProductosNroSodasDto { CodProducto = r.Field<string>("CodProducto"), NroSodas = Convert.ToByte(r["NroSodas"]), Activo = r["Activo"] as bool? ?? false })
                .ToList();

            // On "OK" CargaDatos rebuilds all three tables and the combo from the manager; any
            // other text is shown as the reason.
            string resultado = GrabaDisponibles(presas, sodas, productos);
            if (resultado == "OK")
            {
                Principal.Mensaje = new CuadroMensaje(true);
                Principal.Mensaje.ShowDialog();
                CargaDatos();
            }
            else
                MessageBox.Show("Hubo problemas en la grabacion \n Motivo: " + resultado + " \n Por favor informe del error al departamento de sistemas.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void PresasSodasDisponibles_FormClosing(object sender, FormClosingEventArgs e)
        {
            // MenuBarras picks which menu becomes visible again and is reset to false.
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
        /// Graba las presas y sodas disponibles (en una transaccion) y luego el numero de sodas de
        /// cada producto. Devuelve "OK" o el motivo del error.
        /// </summary>
        public static string GrabaDisponibles(List<PresasDisponiblesDto> pPresas, List<SodasDisponiblesDto> pSodas, List<ProductosNroSodasDto> pProductos)
        {
            foreach (PresasDisponiblesDto presa in pPresas)
            {
                // The passed DTOs are changed in place, so the caller's lists also hold the
                // normalized values; " p1 " becomes "P1", and a null Nombre becomes "".
                presa.CodPresas = presa.CodPresas.Trim().ToUpper();
                presa.Nombre = (presa.Nombre ?? "").Trim().ToUpper();
            }
            foreach (SodasDisponiblesDto soda in pSodas)
            {
                soda.Codigo = soda.Codigo.Trim().ToUpper();
                soda.Nombre = (soda.Nombre ?? "").Trim().ToUpper();
            }

            PresasSodasDisponiblesManager manager = new PresasSodasDisponiblesManager();
            // The third list is always empty here.
            string resultado = manager.InsertaUpdatePresasSodasDisponibles(pPresas, pSodas, new List<AdicionDisponiblesDto>());
            // Products are saved only after the first call returns "OK"; with an empty product
            // list, the first result is returned as is.
            if (resultado != "OK" || pProductos.Count == 0)
                return resultado;
            return manager.InsertaUpdateProductosNroSodas(pProductos);
        }

        private void CargaDatos()
        {
            // Codes are trimmed here but only uppercased when saving.
            _DtPresas = CreaTabla();
            foreach (PresasDisponiblesDto presa in _PresasSodasDisponiblesManager.ObtenerPresasDsiponibles() ?? new List<PresasDisponiblesDto>())
                _DtPresas.Rows.Add(presa.CodPresas.Trim(), (presa.Nombre ?? "").Trim(), presa.Activo);
            // AcceptChanges marks the loaded rows as Unchanged, so only rows added afterwards
            // carry the Added state.
            _DtPresas.AcceptChanges();
            dgvPresas.DataSource = _DtPresas;

            _DtSodas = CreaTabla();
            foreach (SodasDisponiblesDto soda in _PresasSodasDisponiblesManager.ObtenerSodasDsiponibles() ?? new List<SodasDisponiblesDto>())
                _DtSodas.Rows.Add(soda.Codigo.Trim(), (soda.Nombre ?? "").Trim(), soda.Activo);
            _DtSodas.AcceptChanges();
            dgvSodas.DataSource = _DtSodas;

            _DtProductos = new DataTable();
            _DtProductos.Columns.Add("CodProducto", typeof(string));
            _DtProductos.Columns.Add("Articulo", typeof(string));
            _DtProductos.Columns.Add("NroSodas", typeof(byte));
            _DtProductos.Columns.Add("Activo", typeof(bool));
            foreach (ProductosNroSodasDto producto in _PresasSodasDisponiblesManager.ObtieneProductosNroSodas() ?? new List<ProductosNroSodasDto>())
                _DtProductos.Rows.Add(producto.CodProducto.Trim(), (producto.Articulo ?? "").Trim(), producto.NroSodas ?? 0, producto.Activo ?? false);
            dgvProductos.DataSource = _DtProductos;

            // The combo binds to anonymous objects with trimmed code and name; SelectedValue is
            // CodProducto.
            cmbProductos.DataSource = (_PresasSodasDisponiblesManager.ObtenerProductosSinAsignacionNroSodas() ?? new List<StockLista>())
                .Select(p => new { CodProducto = p.CodProducto.Trim(), Articulo = (p.Articulo ?? "").Trim() }).ToList();
            cmbProductos.DisplayMember = "Articulo";
            cmbProductos.ValueMember = "CodProducto";
        }

        private static DataTable CreaTabla()
        {
            DataTable tabla = new DataTable();
            tabla.Columns.Add("Codigo", typeof(string));
            tabla.Columns.Add("Nombre", typeof(string));
            // Rows added without a value for Activo start as active.
            tabla.Columns.Add("Activo", typeof(bool)).DefaultValue = true;
            return tabla;
        }

        #endregion

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void botnClose_MouseEnter(object sender, EventArgs e)
        {
            // Hovering turns the close button red, and MouseLeave restores the transparent
            // background.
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
            this.tabDisponibles = new TabControl();
            this.tabPresas = new TabPage();
            this.tabSodas = new TabPage();
            this.tabProductos = new TabPage();
            this.dgvPresas = new DataGridView();
            this.dgvSodas = new DataGridView();
            this.dgvProductos = new DataGridView();
            this.cmbProductos = new ComboBox();
            this.btnAgregarProducto = new Button();
            this.btnAgregarFila = new Button();
            this.btnGrabar = new Button();
            this.btnSalir = new Button();
            ((ISupportInitialize)(this.dgvPresas)).BeginInit();
            ((ISupportInitialize)(this.dgvSodas)).BeginInit();
            ((ISupportInitialize)(this.dgvProductos)).BeginInit();
            this.tabDisponibles.SuspendLayout();
            this.tabPresas.SuspendLayout();
            this.tabSodas.SuspendLayout();
            this.tabProductos.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(602, 30);
            this.lblTitulo.TabIndex = 20;
            this.lblTitulo.Text = "PRESAS Y SODAS DISPONIBLES";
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
            this.botnClose.Location = new Point(602, 0);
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
            // tabDisponibles
            // 
            this.tabDisponibles.Controls.Add(this.tabPresas);
            this.tabDisponibles.Controls.Add(this.tabSodas);
            this.tabDisponibles.Controls.Add(this.tabProductos);
            this.tabDisponibles.Location = new Point(15, 40);
            this.tabDisponibles.Name = "tabDisponibles";
            this.tabDisponibles.SelectedIndex = 0;
            this.tabDisponibles.Size = new Size(620, 380);
            this.tabDisponibles.TabIndex = 0;
            // 
            // tabPresas
            // 
            this.tabPresas.Controls.Add(this.dgvPresas);
            this.tabPresas.Name = "tabPresas";
            this.tabPresas.Text = "Presas";
            // 
            // tabSodas
            // 
            this.tabSodas.Controls.Add(this.dgvSodas);
            this.tabSodas.Name = "tabSodas";
            this.tabSodas.Text = "Sodas";
            // 
            // tabProductos
            // 
            this.tabProductos.Controls.Add(this.dgvProductos);
            this.tabProductos.Controls.Add(this.cmbProductos);
            this.tabProductos.Controls.Add(this.btnAgregarProducto);
            this.tabProductos.Name = "tabProductos";
            this.tabProductos.Text = "Sodas por producto";
            // 
            // dgvPresas
            // 
            this.dgvPresas.AllowUserToAddRows = false;
            this.dgvPresas.AllowUserToDeleteRows = false;
            this.dgvPresas.BackgroundColor = Color.White;
            this.dgvPresas.Location = new Point(6, 6);
            this.dgvPresas.Name = "dgvPresas";
            this.dgvPresas.RowHeadersWidth = 25;
            this.dgvPresas.Size = new Size(600, 338);
            this.dgvPresas.TabIndex = 0;
            this.dgvPresas.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dgv_DataBindingComplete);
            this.dgvPresas.DataError += new DataGridViewDataErrorEventHandler(this.dgv_DataError);
            // 
            // dgvSodas
            // 
            this.dgvSodas.AllowUserToAddRows = false;
            this.dgvSodas.AllowUserToDeleteRows = false;
            this.dgvSodas.BackgroundColor = Color.White;
            this.dgvSodas.Location = new Point(6, 6);
            this.dgvSodas.Name = "dgvSodas";
            this.dgvSodas.RowHeadersWidth = 25;
            this.dgvSodas.Size = new Size(600, 338);
            this.dgvSodas.TabIndex = 0;
            this.dgvSodas.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dgv_DataBindingComplete);
            this.dgvSodas.DataError += new DataGridViewDataErrorEventHandler(this.dgv_DataError);
            // 
            // dgvProductos
            // 
            this.dgvProductos.AllowUserToAddRows = false;
            this.dgvProductos.BackgroundColor = Color.White;
            this.dgvProductos.Location = new Point(6, 40);
            this.dgvProductos.Name = "dgvProductos";
            this.dgvProductos.RowHeadersWidth = 25;
            this.dgvProductos.Size = new Size(600, 304);
            this.dgvProductos.TabIndex = 2;
            this.dgvProductos.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dgv_DataBindingComplete);
            this.dgvProductos.DataError += new DataGridViewDataErrorEventHandler(this.dgv_DataError);
            // 
            // cmbProductos
            // 
            this.cmbProductos.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbProductos.Location = new Point(6, 10);
            this.cmbProductos.Name = "cmbProductos";
            this.cmbProductos.Size = new Size(380, 21);
            this.cmbProductos.TabIndex = 0;
            // 
            // btnAgregarProducto
            // 
            this.btnAgregarProducto.Location = new Point(396, 7);
            this.btnAgregarProducto.Name = "btnAgregarProducto";
            this.btnAgregarProducto.Size = new Size(210, 26);
            this.btnAgregarProducto.TabIndex = 1;
            this.btnAgregarProducto.Text = "Agregar producto";
            this.btnAgregarProducto.UseVisualStyleBackColor = true;
            this.btnAgregarProducto.Click += new EventHandler(this.btnAgregarProducto_Click);
            // 
            // btnAgregarFila
            // 
            this.btnAgregarFila.Location = new Point(15, 432);
            this.btnAgregarFila.Name = "btnAgregarFila";
            this.btnAgregarFila.Size = new Size(150, 40);
            this.btnAgregarFila.TabIndex = 3;
            this.btnAgregarFila.Text = "Nueva presa / soda";
            this.btnAgregarFila.UseVisualStyleBackColor = true;
            this.btnAgregarFila.Click += new EventHandler(this.btnAgregarFila_Click);
            // 
            // btnGrabar
            // 
            this.btnGrabar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnGrabar.Location = new Point(200, 432);
            this.btnGrabar.Name = "btnGrabar";
            this.btnGrabar.Size = new Size(110, 40);
            this.btnGrabar.TabIndex = 1;
            this.btnGrabar.Text = "&Grabar";
            this.btnGrabar.UseVisualStyleBackColor = true;
            this.btnGrabar.Click += new EventHandler(this.btnGrabar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSalir.Location = new Point(330, 432);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(110, 40);
            this.btnSalir.TabIndex = 2;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // PresasSodasDisponibles
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Tile;
            this.ClientSize = new Size(650, 510);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.tabDisponibles);
            this.Controls.Add(this.btnAgregarFila);
            this.Controls.Add(this.btnGrabar);
            this.Controls.Add(this.btnSalir);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PresasSodasDisponibles";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.PresasSodasDisponibles_FormClosing);
            this.Load += new EventHandler(this.PresasSodasDisponibles_Load);
            ((ISupportInitialize)(this.dgvPresas)).EndInit();
            ((ISupportInitialize)(this.dgvSodas)).EndInit();
            ((ISupportInitialize)(this.dgvProductos)).EndInit();
            this.tabPresas.ResumeLayout(false);
            this.tabSodas.ResumeLayout(false);
            this.tabProductos.ResumeLayout(false);
            this.tabDisponibles.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
