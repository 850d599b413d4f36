/*
 * Shows one branch's delivery zones in a grid with an editable shipping cost per zone, and saves
 * only the costs the user changed. On load, the branch combo is filled with every branch except
 * code "00" and preselects Principal.WC_SUC when it is present. CargaZonas then rebuilds _DtZonas
 * from the branch's zones and their stored costs and accepts all rows, so nothing counts as
 * changed yet. Grabar collects the Modified rows into a zone-to-cost dictionary and hands it to
 * GrabaCostos, which checks and writes each entry through ZonaCostoManager; after a successful
 * save the grid reloads. Closing makes either the main menu or SubMenuZonas visible again,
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
using Soltenix.Poco.Modelos;

#endregion

namespace Soltenix.App.Formularios.Configuracion
{
    /// <summary>
    /// Costo de envio de cada zona de delivery de una sucursal (SOLTENIX.ZonaCosto): el que la
    /// venta cobra a un pedido delivery a esa zona.
    /// </summary>
    public class ZonaCosto : Form
    {
        #region Attributes

        /// <summary>
        /// Used by CargaZonas for reads; GrabaCostos is static and creates its own manager for
        /// writes.
        /// </summary>
        private readonly ZonaCostoManager _ZonaCostoManager;
        /// <summary>
        /// Grid source rebuilt on every CargaZonas; its row states are how btnGrabar_Click tells
        /// edited costs from untouched ones.
        /// </summary>
        private DataTable _DtZonas;

        #endregion

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblSucursal;
        private ComboBox cmbSucursal;
        private DataGridView dgvZonas;
        private Button btnGrabar;
        private Button btnSalir;

        public ZonaCosto()
        {
            InitializeComponent();
            _ZonaCostoManager = new ZonaCostoManager();
        }

        #region Eventos

        private void ZonaCosto_Load(object sender, EventArgs e)
        {
            // A null list from the manager is treated as empty; the rest are sorted by code, so
            // the combo's order is the code order.
            List<SucursalDto> sucursales = (new SucursalesManager().ObtieneSucursales() ?? new List<SucursalDto>())
                .Where(s => s.CodSucursal != "00").OrderBy(s => s.CodSucursal).ToList();
            // Detached while DataSource and SelectedItem are set, so those assignments do not
            // trigger CargaZonas; the single explicit load is the call at the end.
            cmbSucursal.SelectedIndexChanged -= cmbSucursal_SelectedIndexChanged;
            cmbSucursal.DataSource = sucursales;
            cmbSucursal.DisplayMember = "NombreSucursal";
            cmbSucursal.ValueMember = "CodSucursal";
            // If the current branch is not in the list, the combo keeps whatever item binding
            // selected first.
            SucursalDto actual = sucursales.FirstOrDefault(s => s.CodSucursal == Principal.WC_SUC);
            if (actual != null)
                cmbSucursal.SelectedItem = actual;
            cmbSucursal.SelectedIndexChanged += cmbSucursal_SelectedIndexChanged;
            CargaZonas();
        }

        private void cmbSucursal_SelectedIndexChanged(object sender, EventArgs e)
        {
            CargaZonas();
        }

        private void dgvZonas_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show("El costo debe ser un numero, por favor revise.", "Mensaje al Usuario");
            // The bad value is reported here and the grid does not rethrow the exception.
            e.ThrowException = false;
        }

        private void btnGrabar_Click(object sender, EventArgs e)
        {
            // Happens when the branch list is empty.
            if (cmbSucursal.SelectedValue == null)
                return;
            // Commits the value still being typed in the cell into the DataTable row.
            dgvZonas.EndEdit();
            // La fila editada queda Modified recien al terminar su edicion.
            BindingContext[_DtZonas].EndCurrentEdit();
            // Only edited rows are sent, since CargaZonas accepted every loaded row: changing zone
            // 3 from 0 to 5.50 and touching nothing else gives {3: 5.50}.
            Dictionary<int, decimal> costos = _DtZonas.AsEnumerable()
                .Where(r => r.RowState == DataRowState.Modified)
                .ToDictionary(r => r.Field<int>("CodZona"), r => r.Field<decimal>("Costo"));

            // A null result means every entry was written.
            string error = GrabaCostos(cmbSucursal.SelectedValue.ToString(), costos);
            if (error == null)
            {
                Principal.Mensaje = new CuadroMensaje(true);
                Principal.Mensaje.ShowDialog();
                // Reloading makes the saved costs the new Unchanged baseline.
                CargaZonas();
            }
            else
                MessageBox.Show(error, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ZonaCosto_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Principal.MenuBarras)
            {
                Principal.menuPrin.Enabled = true;
                MenuPrincipal.MPrincipal.Visible = true;
                Principal.MenuBarras = false;
            }
            else
                SubMenuZonas.SMZonas.Visible = true;
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Graba el costo de envio de cada zona (codigo de zona, costo) de la sucursal. Devuelve
        /// null si grabo todos, o el motivo por el que no.
        /// </summary>
        public static string GrabaCostos(string pCodSucursal, Dictionary<int, decimal> pCostos)
        {
            // The check runs before any write, so {1: 10, 2: -1} returns this message and writes
            // nothing; an empty dictionary writes nothing and returns null.
            if (pCostos.Values.Any(c => c < 0))
                return "El costo de envio no puede ser negativo, por favor revise.";
            ZonaCostoManager manager = new ZonaCostoManager();
            foreach (KeyValuePair<int, decimal> costo in pCostos)
            {
                // The manager is expected to return the zone code it wrote; any other result stops
                // the loop, and entries already written stay written.
                if (manager.InsertaUpdateZonaCosto(costo.Key, pCodSucursal, costo.Value) != costo.Key)
                    return "Hubo problemas en la grabacion del costo de la zona " + costo.Key + ", por favor informe del error al departamento de sistemas.";
            }
            return null;
        }

        private void CargaZonas()
        {
            _DtZonas = new DataTable();
            _DtZonas.Columns.Add("CodZona", typeof(int));
            _DtZonas.Columns.Add("Descripcion", typeof(string));
            _DtZonas.Columns.Add("Costo", typeof(decimal));
            // With no selected branch Convert.ToString yields an empty string, and the grid is
            // bound to an empty table with the same columns.
            string sucursal = Convert.ToString(cmbSucursal.SelectedValue);
            if (sucursal != string.Empty)
            {
                DataTable zonas = _ZonaCostoManager.ObtenerZonas(sucursal) ?? new DataTable();
                foreach (DataRow zona in zonas.Rows)
                {
                    int codZona = Convert.ToInt32(zona["CodZona"]);
                    // One lookup per zone; a zone with no stored cost shows 0.
                    Soltenix.Poco.Entity_Manager.ZonaCosto costo = _ZonaCostoManager.ObtenerZonaCostoPorId(sucursal, codZona);
                    _DtZonas.Rows.Add(codZona, Convert.ToString(zona["Descripcion"]).Trim(), costo == null ? 0m : costo.Costo);
                }
            }
            // Marks every loaded row Unchanged; without this, all rows would be Added and the
            // Modified filter on save would find none.
            _DtZonas.AcceptChanges();
            dgvZonas.DataSource = _DtZonas;
            dgvZonas.Columns["CodZona"].HeaderText = "Zona";
            // Zone code and description are locked, leaving Costo as the only editable column.
            dgvZonas.Columns["CodZona"].ReadOnly = true;
            dgvZonas.Columns["CodZona"].Width = 60;
            dgvZonas.Columns["Descripcion"].ReadOnly = true;
            dgvZonas.Columns["Descripcion"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvZonas.Columns["Costo"].HeaderText = "Costo de envio";
            dgvZonas.Columns["Costo"].Width = 110;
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
            this.lblSucursal = new Label();
            this.cmbSucursal = new ComboBox();
            this.dgvZonas = new DataGridView();
            this.btnGrabar = new Button();
            this.btnSalir = new Button();
            ((ISupportInitialize)(this.dgvZonas)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(452, 30);
            this.lblTitulo.TabIndex = 20;
            this.lblTitulo.Text = "COSTO DE ENVIO POR ZONA";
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
            this.botnClose.Location = new Point(452, 0);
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
            // lblSucursal
            // 
            this.lblSucursal.BackColor = Color.Transparent;
            this.lblSucursal.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblSucursal.Location = new Point(15, 45);
            this.lblSucursal.Name = "lblSucursal";
            this.lblSucursal.Size = new Size(75, 22);
            this.lblSucursal.TabIndex = 0;
            this.lblSucursal.Text = "Sucursal";
            // 
            // cmbSucursal
            // 
            this.cmbSucursal.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSucursal.Location = new Point(95, 43);
            this.cmbSucursal.Name = "cmbSucursal";
            this.cmbSucursal.Size = new Size(390, 21);
            this.cmbSucursal.TabIndex = 1;
            // 
            // dgvZonas
            // 
            this.dgvZonas.AllowUserToAddRows = false;
            this.dgvZonas.AllowUserToDeleteRows = false;
            this.dgvZonas.BackgroundColor = Color.White;
            this.dgvZonas.Location = new Point(15, 75);
            this.dgvZonas.Name = "dgvZonas";
            this.dgvZonas.RowHeadersWidth = 25;
            this.dgvZonas.Size = new Size(470, 280);
            this.dgvZonas.TabIndex = 2;
            this.dgvZonas.DataError += new DataGridViewDataErrorEventHandler(this.dgvZonas_DataError);
            // 
            // btnGrabar
            // 
            this.btnGrabar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnGrabar.Location = new Point(125, 368);
            this.btnGrabar.Name = "btnGrabar";
            this.btnGrabar.Size = new Size(110, 38);
            this.btnGrabar.TabIndex = 3;
            this.btnGrabar.Text = "&Grabar";
            this.btnGrabar.UseVisualStyleBackColor = true;
            this.btnGrabar.Click += new EventHandler(this.btnGrabar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSalir.Location = new Point(255, 368);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(110, 38);
            this.btnSalir.TabIndex = 4;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // ZonaCosto
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Tile;
            this.ClientSize = new Size(500, 440);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblSucursal);
            this.Controls.Add(this.cmbSucursal);
            this.Controls.Add(this.dgvZonas);
            this.Controls.Add(this.btnGrabar);
            this.Controls.Add(this.btnSalir);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ZonaCosto";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.ZonaCosto_FormClosing);
            this.Load += new EventHandler(this.ZonaCosto_Load);
            ((ISupportInitialize)(this.dgvZonas)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
