/*
 * A Windows Forms screen that lists supplies sorted by article, refilters them as the user types,
 * and lets the user choose which inventory templates are active for one supply. A grid click
 * builds a PlantillaInventario dialog and wires its Aceptar button to btnAceptar_Click, which
 * reads the dialog's grid and CodigoInsumo through the frmPlantilla field. That handler saves the
 * templates through InventariosManager, closes the dialog and reloads the list with the current
 * filter. Closing the form shows the main menu or the template submenu again, depending on
 * Principal.MenuBarras.
 */
namespace Soltenix.App.Formularios.Configuracion
{
    using AppCode;
    using Soltenix.Comun.Utils;
    using Soltenix.Gestor.Managers;
    using Soltenix.Poco.Entity_Manager;
    using Soltenix.Poco.Modelos;
    using Soltenix.Poco.Modelos.Inventarios;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Lists supplies and opens PlantillaInventario for the row whose button was clicked. That
    /// dialog's Aceptar click runs btnAceptar_Click here, which saves the checked templates and
    /// reloads this list.
    /// </summary>
    public class Inventarios : Form
    {
        /// <summary>
        /// Created once in the constructor and shared by both grid loaders and the save handler.
        /// </summary>
        private Soltenix.Gestor.Managers.InventariosManager inventariosManager;
        /// <summary>
        /// Replaced on every grid click. btnAceptar_Click reads the dialog's rows and CodigoInsumo
        /// through this field, so it must point at the dialog currently shown.
        /// </summary>
        private PlantillaInventario frmPlantilla;
        /// <summary>
        /// Read once in the constructor. The save handler and the filtered loader each open their
        /// own EVNETECEntities with it inside a using block.
        /// </summary>
        private string _CadenaConexion;
        private IContainer components;
        private DataGridView dgvInventario;
        private Button btnSalir;
        private TextBox txtFiltroArticulo;
        private Label label1;
        /// <summary>
        /// Added first in InitializeComponent, so it is cell index 0, which dgvInventario_CellClick
        /// reads as the supply code passed to the dialog.
        /// </summary>
        private DataGridViewTextBoxColumn CODIGO;
        private DataGridViewTextBoxColumn ARTICULO;
        /// <summary>
        /// Bound to Activo, but the grid is read-only, so this box only shows the stored state and
        /// cannot be ticked here.
        /// </summary>
        private DataGridViewCheckBoxColumn INVENTARIO;
        /// <summary>
        /// Unbound button column labelled "Ver Plantilla". Clicking one of its cells is what opens
        /// the template dialog.
        /// </summary>
        private DataGridViewButtonColumn ACTIVO;
        /// <summary>
        /// A full-width flat button across the top that serves as the title bar and close control,
        /// since ControlBox is off.
        /// </summary>
        private Button botnClose;

        public Inventarios()
        {
            // Must run first, because the grid, the text box and the event wiring it creates are
            // what the load handlers use.
            this.InitializeComponent();
            this.inventariosManager = new Soltenix.Gestor.Managers.InventariosManager();
            this._CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Hooked to the dialog's Aceptar button, so it runs while the modal dialog is still open
        /// and its grid still holds the user's ticks. In that grid, column 0 is the hidden
        /// CodPlantilla and column 2 is the Activo checkbox.
        /// </summary>
        private void btnAceptar_Click(object sender, EventArgs e)
        {
            using (EVNETECEntities entities = new EVNETECEntities(this._CadenaConexion))
            {
                DataTable table = null;
                List<PlantillaInsumoLista> list = new List<PlantillaInsumoLista>();
                // Template codes linked to this supply, used by the second pass below.
                List<string> codPlantillas = this.inventariosManager.PlantillaByInsumo(this.frmPlantilla.CodigoInsumo, entities);
                UtilFunciones.ConvertirListaDataTable<string>(codPlantillas);
                // Existing stock templates for the supply. Their row count decides which of the
                // two branches runs.
                table = UtilFunciones.ConvertirListaDataTable<PlantillaInsumoLista>(this.inventariosManager.ObtienePlantillaStockPorInsumo(this.frmPlantilla.CodigoInsumo, entities));
                // If the supply already has stock templates, unticked rows must be sent too.
                // Otherwise only ticked rows are saved.
                if (table.Rows.Count > 0)
                {
                    // Every dialog row whose code matches an existing template is added with its
                    // current tick, including false, so an unticked template is stored as
                    // inactive.
                    for (int fila = 0; fila < this.frmPlantilla.dgvPlantilla.Rows.Count; fila++)
                    {
                        for (int filaStock = 0; filaStock < table.Rows.Count; filaStock++)
                        {
                            // Codes are compared as strings. If the table held the same
                            // CodPlantilla twice, that dialog row would be added twice.
                            if (table.Rows[filaStock]["CodPlantilla"].ToString() == this.frmPlantilla.dgvPlantilla.Rows[fila].Cells[0].Value.ToString())
                            {
                                PlantillaInsumoLista item = new PlantillaInsumoLista();
                                item.CodPlantilla = (string)this.frmPlantilla.dgvPlantilla.Rows[fila].Cells[0].Value;
                                item.CodInsumo = this.frmPlantilla.CodigoInsumo;
                                // An empty cell value (DBNull prints as "") counts as unticked
                                // instead of reaching Convert.ToBoolean.
                                item.Activo = this.frmPlantilla.dgvPlantilla.Rows[fila].Cells[2].Value.ToString() != "" ? Convert.ToBoolean(this.frmPlantilla.dgvPlantilla.Rows[fila].Cells[2].Value) : false;
                                list.Add(item);
                            }
                        }
                    }
                    // Adds only the ticked rows whose code is in codPlantillas.
                    for (int fila = 0; fila < this.frmPlantilla.dgvPlantilla.Rows.Count; fila++)
                    {
                        int index = 0;
                        foreach (string codPlantilla in codPlantillas)
                        {
                            // index stays 0, so a row matches when its code equals codPlantilla or
                            // equals the first character of codPlantilla.
                            if (this.frmPlantilla.dgvPlantilla.Rows[fila].Cells[0].Value.ToString() == codPlantilla[index].ToString() || this.frmPlantilla.dgvPlantilla.Rows[fila].Cells[0].Value.ToString() == codPlantilla)
                            {
                                // Only rows whose Activo cell converts to true are added in this
                                // pass, so it never adds an inactive entry.
                                if (Convert.ToBoolean(this.frmPlantilla.dgvPlantilla.Rows[fila].Cells["Activo"].Value))
                                {
                                    PlantillaInsumoLista item = new PlantillaInsumoLista();
                                    item.CodPlantilla = (string)this.frmPlantilla.dgvPlantilla.Rows[fila].Cells[0].Value;
                                    item.CodInsumo = this.frmPlantilla.CodigoInsumo;
                                    item.Activo = this.frmPlantilla.dgvPlantilla.Rows[fila].Cells["Activo"].Value.ToString() != "" ? Convert.ToBoolean(this.frmPlantilla.dgvPlantilla.Rows[fila].Cells["Activo"].Value) : false;
                                    list.Add(item);
                                }
                            }
                        }
                    }
                    // Both passes are sent together in one call.
                    this.inventariosManager.InsertarPlanillaStock(list);
                }
                else
                {
                    // No templates exist yet for this supply, so only ticked rows are inserted.
                    for (int fila = 0; fila < this.frmPlantilla.dgvPlantilla.Rows.Count; fila++)
                    {
                        // Unticked rows are skipped entirely here, so no inactive records are
                        // written for a supply that had none.
                        if (Convert.ToBoolean(this.frmPlantilla.dgvPlantilla.Rows[fila].Cells["Activo"].Value))
                        {
                            PlantillaInsumoLista item = new PlantillaInsumoLista();
                            item.CodPlantilla = (string)this.frmPlantilla.dgvPlantilla.Rows[fila].Cells[0].Value;
                            item.CodInsumo = this.frmPlantilla.CodigoInsumo;
                            item.Activo = Convert.ToBoolean(this.frmPlantilla.dgvPlantilla.Rows[fila].Cells[2].Value);
                            list.Add(item);
                        }
                    }
                    // If nothing was ticked, this is called with an empty list.
                    this.inventariosManager.InsertarPlanillaStock(list);
                }
                // The dialog is closed before the reload. An empty filter reloads the full list,
                // and any other text reapplies the same filter, so the user keeps their place.
                this.frmPlantilla.Close();
                if (this.txtFiltroArticulo.Text == "")
                {
                    this.CargaGrillaInsumos();
                }
                else
                {
                    this.CargaGrillaInsumosFiltrado(this.txtFiltroArticulo.Text);
                }
                this.txtFiltroArticulo.Focus();
            }
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void CargaGrillaInsumos()
        {
            // The unfiltered load uses ListaInsumos without an entities context.
            DataView view = new DataView(UtilFunciones.ConvertirListaDataTable<PlantillaInsumosDto>(this.inventariosManager.ListaInsumos()));
            view.Sort = "Articulo ASC";
            this.dgvInventario.DataSource = view;
        }

        private void CargaGrillaInsumosFiltrado(string articulo)
        {
            // The DataTable is filled before the context is disposed at the end of the using
            // block, and the grid binds to a view over that table.
            using (EVNETECEntities entities = new EVNETECEntities(this._CadenaConexion))
            {
                DataView view = new DataView(UtilFunciones.ConvertirListaDataTable<PlantillaInsumosDto>(this.inventariosManager.ListaInsumosPorFiltro(articulo, entities)));
                view.Sort = "ARTICULO ASC";
                this.dgvInventario.DataSource = view;
            }
        }

        /// <summary>
        /// Disposes the designer components container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A new dialog is created and wired on every click, but it is shown only when the clicked
        /// cell is the "Ver Plantilla" button.
        /// </summary>
        private void dgvInventario_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A click anywhere in the grid replaces frmPlantilla, even when no dialog will be
            // shown.
            this.frmPlantilla = new PlantillaInventario();
            this.frmPlantilla.btnAceptar.Click += new EventHandler(this.btnAceptar_Click);
            // The type of CurrentCell is checked, not e.ColumnIndex. Only the ACTIVO button column
            // holds button cells.
            if (this.dgvInventario.CurrentCell is DataGridViewButtonCell)
            {
                int rowIndex = e.RowIndex;
                // CodigoInsumo must be set before ShowDialog, because the dialog's Load reads it
                // to fill its grid.
                this.frmPlantilla.CodigoInsumo = this.dgvInventario.Rows[rowIndex].Cells[0].Value.ToString();
                // Blocks until the dialog closes, normally from btnAceptar_Click after the save.
                this.frmPlantilla.ShowDialog();
            }
        }

        /// <summary>
        /// Builds the layout. Columns are added in the order CODIGO, ARTICULO, INVENTARIO, ACTIVO,
        /// which fixes the cell indexes read elsewhere. It also wires the CellClick, TextChanged,
        /// FormClosing and Load handlers.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            DataGridViewCellStyle style2 = new DataGridViewCellStyle();
            this.dgvInventario = new DataGridView();
            this.CODIGO = new DataGridViewTextBoxColumn();
            this.ARTICULO = new DataGridViewTextBoxColumn();
            this.INVENTARIO = new DataGridViewCheckBoxColumn();
            this.ACTIVO = new DataGridViewButtonColumn();
            this.btnSalir = new Button();
            this.txtFiltroArticulo = new TextBox();
            this.label1 = new Label();
            this.botnClose = new Button();
            ((ISupportInitialize)this.dgvInventario).BeginInit();
            base.SuspendLayout();
            this.dgvInventario.AllowUserToAddRows = false;
            this.dgvInventario.AllowUserToDeleteRows = false;
            style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style.BackColor = SystemColors.Control;
            style.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            style.ForeColor = SystemColors.WindowText;
            style.SelectionBackColor = SystemColors.Highlight;
            style.SelectionForeColor = SystemColors.HighlightText;
            style.WrapMode = DataGridViewTriState.True;
            this.dgvInventario.ColumnHeadersDefaultCellStyle = style;
            this.dgvInventario.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvInventario.Columns.AddRange(new DataGridViewColumn[] { this.CODIGO, this.ARTICULO, this.INVENTARIO, this.ACTIVO });
            this.dgvInventario.Location = new Point(12, 0x4c);
            this.dgvInventario.Name = "dgvInventario";
            this.dgvInventario.ReadOnly = true;
            this.dgvInventario.ScrollBars = ScrollBars.Vertical;
            this.dgvInventario.Size = new Size(0x283, 0x23f);
            this.dgvInventario.TabIndex = 2;
            this.dgvInventario.CellClick += new DataGridViewCellEventHandler(this.dgvInventario_CellClick);
            this.CODIGO.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.CODIGO.DataPropertyName = "Codinsumo";
            style2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.CODIGO.DefaultCellStyle = style2;
            this.CODIGO.Frozen = true;
            this.CODIGO.HeaderText = "Codigo";
            this.CODIGO.Name = "CODIGO";
            this.CODIGO.ReadOnly = true;
            this.CODIGO.Width = 0x41;
            this.ARTICULO.DataPropertyName = "Articulo";
            this.ARTICULO.HeaderText = "Articulo";
            this.ARTICULO.Name = "ARTICULO";
            this.ARTICULO.ReadOnly = true;
            this.ARTICULO.Width = 0x183;
            this.INVENTARIO.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.INVENTARIO.DataPropertyName = "Activo";
            this.INVENTARIO.HeaderText = "Inventario";
            this.INVENTARIO.Name = "INVENTARIO";
            this.INVENTARIO.ReadOnly = true;
            this.INVENTARIO.Width = 60;
            this.ACTIVO.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ACTIVO.HeaderText = "Activo";
            this.ACTIVO.Name = "ACTIVO";
            this.ACTIVO.ReadOnly = true;
            this.ACTIVO.Text = "Ver Plantilla";
            this.ACTIVO.UseColumnTextForButtonValue = true;
            this.ACTIVO.Width = 70;
            this.btnSalir.Location = new Point(0x243, 0x292);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(0x4b, 0x1f);
            this.btnSalir.TabIndex = 3;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            this.txtFiltroArticulo.Location = new Point(110, 0x2c);
            this.txtFiltroArticulo.Name = "txtFiltroArticulo";
            this.txtFiltroArticulo.Size = new Size(0x16d, 20);
            this.txtFiltroArticulo.TabIndex = 1;
            this.txtFiltroArticulo.TextChanged += new EventHandler(this.txtFiltroArticulo_TextChanged);
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(9, 0x2f);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x5f, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Búsqueda Rápida:";
            this.botnClose.BackColor = Color.FromArgb(0xff, 190, 70);
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = new Font("Microsoft Sans Serif", 11.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.botnClose.ForeColor = Color.WhiteSmoke;
            this.botnClose.Location = new Point(0, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(0x299, 0x1a);
            this.botnClose.TabIndex = 0x27;
            this.botnClose.Text = "Inventarios                                                     X";
            this.botnClose.TextAlign = ContentAlignment.TopRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            base.BackgroundImageLayout = ImageLayout.Stretch;
            base.ClientSize = new Size(0x29a, 0x2b4);
            base.ControlBox = false;
            base.Controls.Add(this.botnClose);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.txtFiltroArticulo);
            base.Controls.Add(this.btnSalir);
            base.Controls.Add(this.dgvInventario);
            base.DoubleBuffered = true;
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "Inventarios";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            base.FormClosing += new FormClosingEventHandler(this.Inventarios_FormClosing);
            base.Load += new EventHandler(this.Inventarios_Load);
            ((ISupportInitialize)this.dgvInventario).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Gives control back to whichever menu opened this form, chosen by Principal.MenuBarras.
        /// </summary>
        private void Inventarios_FormClosing(object sender, FormClosingEventArgs e)
        {
            // True means the form was opened from the menu bar. Resetting the flag means the next
            // close without it set falls back to the template submenu.
            if (Principal.MenuBarras)
            {
                Principal.menuPrin.Enabled = true;
                MenuPrincipal.MPrincipal.Visible = true;
                Principal.MenuBarras = false;
            }
            else
            {
                // Otherwise the template submenu that opened this form is shown again.
                SubMenuPlantilla.SMPlantilla.Visible = true;
            }
        }

        private void Inventarios_Load(object sender, EventArgs e)
        {
            // Runs before the first grid load.
            FuncionesWin.HabilitarMenus();
            this.txtFiltroArticulo.Focus();
            // The first load on open is unfiltered, with no connection string.
            this.CargaGrillaInsumos();
        }

        /// <summary>
        /// Queries the database again on every keystroke. Empty text still goes through the
        /// filtered query.
        /// </summary>
        private void txtFiltroArticulo_TextChanged(object sender, EventArgs e)
        {
            this.CargaGrillaInsumosFiltrado(this.txtFiltroArticulo.Text);
        }
    }
}
