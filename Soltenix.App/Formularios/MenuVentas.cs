/*
 * Edits the sales menu as a grid bound to an in-memory DataTable. On load it builds a lookup from
 * trimmed stock product codes to article names, then CargaMenus fills and binds _DtMenus from
 * MenusVentaManager. While editing, CellEndEdit fills the article name from that lookup, and the
 * two row buttons add or delete table rows. Grabar turns the non-deleted rows into MenusVentaLista
 * items, checks them with ValidaMenus, asks for confirmation, and sends them through GrabaMenus; a
 * result of "OK" reloads the grid. Closing shows either the main menu or the submenu again,
 * depending on Principal.MenuBarras.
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
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Menu de la pantalla de ventas (SOLTENIX.MenusVentas): las familias (padre '0') son los
    /// botones del menu y sus hijas los botones de productos, con el codigo de producto para comer
    /// en el local (CodProducto) y para llevar (CodProducto2). Grabar reemplaza el menu entero.
    /// </summary>
    public class MenuVentas : Form
    {
        #region Attributes

        private readonly MenusVentaManager _MenusVentaManager;
        private readonly StockManager _StockManager;
        /// <summary>
        /// Maps a trimmed product code to its trimmed article name. It is filled once in Load and
        /// read in CellEndEdit.
        /// </summary>
        private Dictionary<string, string> _Articulos;
        /// <summary>
        /// Bound to dgvMenus and rebuilt on every CargaMenus, so a reload drops any edits that were
        /// not saved.
        /// </summary>
        private DataTable _DtMenus;

        #endregion

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblAyuda;
        private DataGridView dgvMenus;
        private Button btnAgregarFila;
        private Button btnQuitarFila;
        private Button btnGrabar;
        private Button btnSalir;

        public MenuVentas()
        {
            InitializeComponent();
            _MenusVentaManager = new MenusVentaManager();
            _StockManager = new StockManager();
        }

        #region Eventos

        private void MenuVentas_Load(object sender, EventArgs e)
        {
            // Grouping by the trimmed code keeps ToDictionary from throwing on duplicate stock
            // codes; the first entry's name wins, and a null name becomes "". A null stock list
            // gives an empty lookup, so every typed code is then reported as missing.
            _Articulos = (_StockManager.ObtenerDatosStockProdFinal<StockProductoDto>("") ?? new List<StockProductoDto>())
                .GroupBy(p => p.CodProducto.Trim())
                .ToDictionary(g => g.Key, g => (g.First().Articulo ?? "").Trim());
            CargaMenus();
        }

        /// <summary>
        /// Al escribir un codigo de producto se completa su articulo con el nombre del stock.
        /// </summary>
        private void dgvMenus_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // The column is identified by its bound DataPropertyName, not by its header text,
            // which CargaMenus renames.
            string columna = dgvMenus.Columns[e.ColumnIndex].DataPropertyName;
            if (columna != "CodProducto" && columna != "CodProducto2")
                return;
            // Convert.ToString turns DBNull into "", so clearing a cell neither looks anything up
            // nor shows a warning. For example, " 105 " becomes "105", which matches the trimmed
            // keys in _Articulos.
            string codigo = Convert.ToString(dgvMenus.Rows[e.RowIndex].Cells[e.ColumnIndex].Value).Trim();
            string articulo;
            // A code found in the lookup fills Articulo when typed in CodProducto and Articulo2
            // when typed in CodProducto2. An unknown code stays in the cell, the article cell
            // keeps its old value, and only a warning is shown.
            if (codigo != string.Empty && _Articulos.TryGetValue(codigo, out articulo))
                dgvMenus.Rows[e.RowIndex].Cells[columna == "CodProducto" ? "Articulo" : "Articulo2"].Value = articulo;
            else if (codigo != string.Empty)
                MessageBox.Show("El producto " + codigo + " no existe, por favor revise", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void btnAgregarFila_Click(object sender, EventArgs e)
        {
            // NewRow applies the column defaults set in CargaMenus, such as Activo true and Numero
            // 0.
            DataRow fila = _DtMenus.NewRow();
            DataRowView actual = dgvMenus.CurrentRow?.DataBoundItem as DataRowView;
            // The new row takes the current row's parent, so it lands in the same family. With no
            // current row, the parent stays DBNull and ValidaMenus rejects the row until it is
            // filled.
            if (actual != null)
                fila["CodMenusPadre"] = actual["CodMenusPadre"];
            _DtMenus.Rows.Add(fila);
            dgvMenus.CurrentCell = dgvMenus.Rows[dgvMenus.Rows.Count - 1].Cells["CodMenus"];
        }

        /// <summary>
        /// Deleting a row added since the last load removes it at once. Deleting a loaded row only
        /// marks it Deleted, and btnGrabar then skips it.
        /// </summary>
        private void btnQuitarFila_Click(object sender, EventArgs e)
        {
            (dgvMenus.CurrentRow?.DataBoundItem as DataRowView)?.Row.Delete();
        }

        private void dgvMenus_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show("El valor no es valido para la columna " + dgvMenus.Columns[e.ColumnIndex].HeaderText + ", por favor revise.", "Mensaje al Usuario");
            // Setting ThrowException to false stops the grid from raising the conversion error
            // after the message, for example text typed into the int column Numero.
            e.ThrowException = false;
        }

        private void btnGrabar_Click(object sender, EventArgs e)
        {
            // Commits the cell being edited so its value is in _DtMenus before the rows are read.
            dgvMenus.EndEdit();
            // Rows marked Deleted are filtered out because their values can no longer be read.
            // Empty bool cells become false, empty int cells become 0, and empty text cells become
            // "".
            List<MenusVentaLista> menus = _DtMenus.AsEnumerable()
                .Where(r => r.RowState != DataRowState.Deleted)
                .Select(r => new MenusVentaLista
                {
                    CodMenusPadre = Convert.ToString(r["CodMenusPadre"]),
                    CodMenus = Convert.ToString(r["CodMenus"]),
                    Titulo = Convert.ToString(r["Titulo"]),
                    CodProducto = Convert.ToString(r["CodProducto"]),
                    Articulo = Convert.ToString(r["Articulo"]),
                    CodProducto2 = Convert.ToString(r["CodProducto2"]),
                    Articulo2 = Convert.ToString(r["Articulo2"]),
                    Activo = r["Activo"] as bool? ?? false,
                    Combo = Convert.ToString(r["Combo"]),
                    Extras = r["Extras"] as bool? ?? false,
                    Presas = r["Presas"] as bool? ?? false,
                    Soda = r["Soda"] as bool? ?? false,
                    CantExtra = r["CantExtra"] as int? ?? 0,
                    Numero = r["Numero"] as int? ?? 0,
                    Grafico = Convert.ToString(r["Grafico"])
                }).ToList();

            // Validation runs before the confirmation prompt, so an invalid menu is never offered
            // for saving.
            string error = ValidaMenus(menus);
            if (error != null)
            {
                MessageBox.Show(error, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (MessageBox.Show("Esta seguro de realizar la Operación?.", "Mensaje al Usuario", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            string resultado = GrabaMenus(menus);
            // Only the exact string "OK" counts as success. Any other string is shown to the user
            // as the reason for the failure.
            if (resultado == "OK")
            {
                Principal.Mensaje = new CuadroMensaje(true);
                Principal.Mensaje.ShowDialog();
                // Reloading rebuilds the table from the saved data and resets every row state.
                CargaMenus();
            }
            else
                MessageBox.Show("Hubo problemas en la grabacion \n Motivo: " + resultado + " \n Por favor informe del error al departamento de sistemas.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs for both Salir and the X button, since both call Close.
        /// </summary>
        private void MenuVentas_FormClosing(object sender, FormClosingEventArgs e)
        {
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
        /// El motivo por el que el menu no se puede grabar, o null: cada boton necesita codigo,
        /// padre y titulo; un codigo no se repite bajo el mismo padre, y el padre de un boton es '0' o
        /// otro boton del menu.
        /// </summary>
        public static string ValidaMenus(List<MenusVentaLista> pMenus)
        {
            // Checks rows in list order and returns the first failure found. An empty list passes
            // these checks and the duplicate check, and yields null.
            foreach (MenusVentaLista menu in pMenus)
            {
                if (string.IsNullOrWhiteSpace(menu.CodMenus) || string.IsNullOrWhiteSpace(menu.CodMenusPadre) || string.IsNullOrWhiteSpace(menu.Titulo))
                    return "Cada fila necesita su codigo, su padre y su titulo, por favor revise.";
                // The parent must be "0" or match the CodMenus of some row in the list, after
                // trimming. For example, parent "10" is accepted only if a row has code "10".
                if (menu.CodMenusPadre.Trim() != "0" && !pMenus.Any(m => m.CodMenus.Trim() == menu.CodMenusPadre.Trim()))
                    return "El padre " + menu.CodMenusPadre.Trim() + " de " + menu.Titulo.Trim() + " no esta en el menu, por favor revise.";
            }
            // Duplicates are keyed by parent and code, so the same code may appear under different
            // parents. "0/10" twice is rejected, while "0/10" and "10/10" are accepted; the
            // message shows the key, for example "0/10".
            var repetido = pMenus.GroupBy(m => m.CodMenusPadre.Trim() + "/" + m.CodMenus.Trim()).FirstOrDefault(g => g.Count() > 1);
            if (repetido != null)
                return "El codigo " + repetido.Key + " esta repetido, por favor revise.";
            return null;
        }

        /// <summary>
        /// Reemplaza el menu de ventas por la lista. Devuelve "OK" o el motivo del error.
        /// </summary>
        public static string GrabaMenus(List<MenusVentaLista> pMenus)
        {
            // Codes and titles are trimmed without null checks, which relies on ValidaMenus having
            // passed; the optional product, article and Grafico fields turn null into "".
            List<MenusVentas> menus = pMenus.Select(m => new MenusVentas
            {
                CodMenusPadre = m.CodMenusPadre.Trim(),
                CodMenus = m.CodMenus.Trim(),
                Titulo = m.Titulo.Trim(),
                CodProducto = (m.CodProducto ?? "").Trim(),
                CodProducto2 = (m.CodProducto2 ?? "").Trim(),
                Articulo = (m.Articulo ?? "").Trim(),
                Articulo2 = (m.Articulo2 ?? "").Trim(),
                Activo = m.Activo,
                Combo = m.Combo,
                Extras = m.Extras,
                Presas = m.Presas,
                Soda = m.Soda,
                Grafico = m.Grafico ?? "",
                Numero = m.Numero,
                CantExtra = m.CantExtra
            }).ToList();
            // The method is static, so it creates its own manager and returns that manager's
            // result string unchanged.
            return new MenusVentaManager().InseratModificaMenus(menus);
        }

        private void CargaMenus()
        {
            // The columns are added in the same order as the values passed to Rows.Add below.
            _DtMenus = new DataTable();
            _DtMenus.Columns.Add("CodMenusPadre", typeof(string));
            _DtMenus.Columns.Add("CodMenus", typeof(string));
            _DtMenus.Columns.Add("Titulo", typeof(string));
            _DtMenus.Columns.Add("CodProducto", typeof(string));
            _DtMenus.Columns.Add("Articulo", typeof(string));
            _DtMenus.Columns.Add("CodProducto2", typeof(string));
            _DtMenus.Columns.Add("Articulo2", typeof(string));
            // These defaults apply to rows created with NewRow in btnAgregarFila_Click.
            _DtMenus.Columns.Add("Activo", typeof(bool)).DefaultValue = true;
            _DtMenus.Columns.Add("Combo", typeof(string)).DefaultValue = "False";
            _DtMenus.Columns.Add("Extras", typeof(bool)).DefaultValue = false;
            _DtMenus.Columns.Add("Presas", typeof(bool)).DefaultValue = false;
            _DtMenus.Columns.Add("Soda", typeof(bool)).DefaultValue = false;
            _DtMenus.Columns.Add("CantExtra", typeof(int)).DefaultValue = 0;
            _DtMenus.Columns.Add("Numero", typeof(int)).DefaultValue = 0;
            _DtMenus.Columns.Add("Grafico", typeof(string)).DefaultValue = "";
            // A null result from the manager leaves the grid empty. Rows are grouped by parent,
            // and each group is ordered by Numero.
            foreach (MenusVentaLista menu in (_MenusVentaManager.ObtenerMenusVenta() ?? new List<MenusVentaLista>())
                         .OrderBy(m => m.CodMenusPadre).ThenBy(m => m.Numero))
            {
                // Values go in by position, so this order must match the columns above: Combo
                // comes after Soda, and CantExtra comes before Numero.
                _DtMenus.Rows.Add(menu.CodMenusPadre?.Trim(), menu.CodMenus?.Trim(), menu.Titulo?.Trim(), menu.CodProducto?.Trim(), menu.Articulo?.Trim(),
                                  menu.CodProducto2?.Trim(), menu.Articulo2?.Trim(), menu.Activo, menu.Combo, menu.Extras, menu.Presas, menu.Soda,
                                  menu.CantExtra, menu.Numero, menu.Grafico);
            }
            // Marks the loaded rows as Unchanged, so a later Delete only flags them as Deleted
            // instead of removing them.
            _DtMenus.AcceptChanges();
            // Binding generates grid columns named after the DataColumns, which the name lookups
            // below depend on.
            dgvMenus.DataSource = _DtMenus;
            dgvMenus.Columns["CodMenusPadre"].HeaderText = "Padre";
            dgvMenus.Columns["CodMenus"].HeaderText = "Codigo";
            dgvMenus.Columns["CodProducto"].HeaderText = "Prod. local";
            dgvMenus.Columns["CodProducto2"].HeaderText = "Prod. llevar";
            dgvMenus.Columns["Articulo2"].HeaderText = "Articulo llevar";
            foreach (DataGridViewColumn columna in dgvMenus.Columns)
                columna.Width = columna.ValueType == typeof(bool) || columna.ValueType == typeof(int) ? 55 : 90;
            dgvMenus.Columns["Titulo"].Width = 130;
            dgvMenus.Columns["Articulo"].Width = 130;
            dgvMenus.Columns["Articulo2"].Width = 130;
        }

        #endregion

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void botnClose_MouseEnter(object sender, EventArgs e)
        {
            // Turns the close button red while the pointer is over it; MouseLeave sets it back to
            // transparent.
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

        /// <summary>
        /// The grid blocks adding and deleting rows by hand, so rows change only through the
        /// Agregar fila and Quitar fila buttons. Load, FormClosing and the grid's CellEndEdit and
        /// DataError events are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblAyuda = new Label();
            this.dgvMenus = new DataGridView();
            this.btnAgregarFila = new Button();
            this.btnQuitarFila = new Button();
            this.btnGrabar = new Button();
            this.btnSalir = new Button();
            ((ISupportInitialize)(this.dgvMenus)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(952, 30);
            this.lblTitulo.TabIndex = 20;
            this.lblTitulo.Text = "MENU DE VENTAS";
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
            this.botnClose.Location = new Point(952, 0);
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
            // lblAyuda
            // 
            this.lblAyuda.BackColor = Color.Transparent;
            this.lblAyuda.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblAyuda.Location = new Point(15, 38);
            this.lblAyuda.Name = "lblAyuda";
            this.lblAyuda.Size = new Size(970, 20);
            this.lblAyuda.TabIndex = 0;
            this.lblAyuda.Text = "Padre 0 = familia (boton del menu); los productos llevan de padre el codigo de su familia. Agregar fila y Quitar fila cambian las filas; Grabar reemplaza el menu.";
            // 
            // dgvMenus
            // 
            this.dgvMenus.AllowUserToAddRows = false;
            this.dgvMenus.AllowUserToDeleteRows = false;
            this.dgvMenus.BackgroundColor = Color.White;
            this.dgvMenus.Location = new Point(15, 60);
            this.dgvMenus.Name = "dgvMenus";
            this.dgvMenus.RowHeadersWidth = 25;
            this.dgvMenus.Size = new Size(970, 470);
            this.dgvMenus.TabIndex = 1;
            this.dgvMenus.CellEndEdit += new DataGridViewCellEventHandler(this.dgvMenus_CellEndEdit);
            this.dgvMenus.DataError += new DataGridViewDataErrorEventHandler(this.dgvMenus_DataError);
            // 
            // btnAgregarFila
            // 
            this.btnAgregarFila.Location = new Point(15, 545);
            this.btnAgregarFila.Name = "btnAgregarFila";
            this.btnAgregarFila.Size = new Size(130, 34);
            this.btnAgregarFila.TabIndex = 4;
            this.btnAgregarFila.Text = "Agregar fila";
            this.btnAgregarFila.UseVisualStyleBackColor = true;
            this.btnAgregarFila.Click += new EventHandler(this.btnAgregarFila_Click);
            // 
            // btnQuitarFila
            // 
            this.btnQuitarFila.Location = new Point(155, 545);
            this.btnQuitarFila.Name = "btnQuitarFila";
            this.btnQuitarFila.Size = new Size(130, 34);
            this.btnQuitarFila.TabIndex = 5;
            this.btnQuitarFila.Text = "Quitar fila";
            this.btnQuitarFila.UseVisualStyleBackColor = true;
            this.btnQuitarFila.Click += new EventHandler(this.btnQuitarFila_Click);
            // 
            // btnGrabar
            // 
            this.btnGrabar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnGrabar.Location = new Point(370, 542);
            this.btnGrabar.Name = "btnGrabar";
            this.btnGrabar.Size = new Size(110, 40);
            this.btnGrabar.TabIndex = 2;
            this.btnGrabar.Text = "&Grabar";
            this.btnGrabar.UseVisualStyleBackColor = true;
            this.btnGrabar.Click += new EventHandler(this.btnGrabar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSalir.Location = new Point(500, 542);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(110, 40);
            this.btnSalir.TabIndex = 3;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // MenuVentas
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Tile;
            this.ClientSize = new Size(1000, 615);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblAyuda);
            this.Controls.Add(this.dgvMenus);
            this.Controls.Add(this.btnAgregarFila);
            this.Controls.Add(this.btnQuitarFila);
            this.Controls.Add(this.btnGrabar);
            this.Controls.Add(this.btnSalir);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MenuVentas";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.MenuVentas_FormClosing);
            this.Load += new EventHandler(this.MenuVentas_Load);
            ((ISupportInitialize)(this.dgvMenus)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
