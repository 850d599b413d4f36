/*
 * Shows the inventory templates for one input code in a fixed-size tool window. The caller sets
 * CodigoInsumo before showing the form. On Load, the code is passed to the inventory manager along
 * with a database context built from the connection string read in the constructor. The returned
 * list is converted to a DataTable and bound to the grid. The orange button across the top acts as
 * the title bar and closes the form.
 */
namespace Soltenix.App.Formularios.Configuracion
{
    using Soltenix.Comun.Utils;
    using Soltenix.Gestor.Managers;
    using Soltenix.Poco.Entity_Manager;
    using Soltenix.Poco.Modelos;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class PlantillaInventario : Form
    {
        private InventariosManager inventarioManager;
        private string codigoInsumo;
        private string _CadenaConexion;
        private System.ComponentModel.IContainer components;
        public DataGridView dgvPlantilla;
        public Button btnAceptar;
        private Button botnClose;
        private DataGridViewTextBoxColumn CodPlantilla;
        private DataGridViewTextBoxColumn DESCRIPCIONPLANTILLA;
        private DataGridViewCheckBoxColumn ACTIVO;

        public PlantillaInventario()
        {
            this.InitializeComponent();
            this.inventarioManager = new Soltenix.Gestor.Managers.InventariosManager();
            this._CadenaConexion = Soltenix.Comun.Utils.ConexionBDCOI.CadenaConexion();
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void CargaGrillaPlantilla(string codInsumo)
        {
            // The context is disposed at the end of this block, after the converted table has been
            // bound.
            using (EVNETECEntities entities = new EVNETECEntities(this._CadenaConexion))
            {
                DataTable table = null;
                table = UtilFunciones.ConvertirListaDataTable<PlantillaStockLista>(this.inventarioManager.ListaPlantillasPorCodInsumo(codInsumo, entities));
                this.dgvPlantilla.DataSource = table;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Columns bind by DataPropertyName to CodPlantilla, DescripcionPlantilla and Activo. The
        /// code column is hidden, and only Activo can be edited.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgvPlantilla = new DataGridView();
            this.btnAceptar = new Button();
            this.botnClose = new Button();
            this.CodPlantilla = new DataGridViewTextBoxColumn();
            this.DESCRIPCIONPLANTILLA = new DataGridViewTextBoxColumn();
            this.ACTIVO = new DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)this.dgvPlantilla).BeginInit();
            base.SuspendLayout();
            this.dgvPlantilla.AllowUserToAddRows = false;
            this.dgvPlantilla.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPlantilla.Columns.AddRange(new DataGridViewColumn[] { this.CodPlantilla, this.DESCRIPCIONPLANTILLA, this.ACTIVO });
            this.dgvPlantilla.Location = new System.Drawing.Point(12, 0x2f);
            this.dgvPlantilla.Name = "dgvPlantilla";
            this.dgvPlantilla.Size = new System.Drawing.Size(0x162, 0x158);
            this.dgvPlantilla.TabIndex = 0;
            this.btnAceptar.Location = new System.Drawing.Point(0x113, 0x18d);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new System.Drawing.Size(0x4b, 0x17);
            this.btnAceptar.TabIndex = 1;
            this.btnAceptar.Text = "&Aceptar";
            this.btnAceptar.UseVisualStyleBackColor = true;
            this.botnClose.BackColor = System.Drawing.Color.FromArgb(0xff, 190, 70);
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.botnClose.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.botnClose.Location = new System.Drawing.Point(0, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new System.Drawing.Size(0x179, 0x1a);
            this.botnClose.TabIndex = 0x76;
            this.botnClose.Text = "Plantilla Inventario                    X";
            this.botnClose.TextAlign = ContentAlignment.TopRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            this.CodPlantilla.DataPropertyName = "CodPlantilla";
            this.CodPlantilla.HeaderText = "Codigo Plantilla";
            this.CodPlantilla.Name = "CodPlantilla";
            this.CodPlantilla.Visible = false;
            this.DESCRIPCIONPLANTILLA.DataPropertyName = "DescripcionPlantilla";
            this.DESCRIPCIONPLANTILLA.HeaderText = "Plantilla";
            this.DESCRIPCIONPLANTILLA.Name = "DESCRIPCIONPLANTILLA";
            this.DESCRIPCIONPLANTILLA.ReadOnly = true;
            this.DESCRIPCIONPLANTILLA.Width = 250;
            this.ACTIVO.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.ACTIVO.DataPropertyName = "Activo";
            this.ACTIVO.HeaderText = "Activo";
            this.ACTIVO.Name = "ACTIVO";
            this.ACTIVO.Width = 0x2b;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Soltenix.App.Properties.Resources.Tapa_cara_menu;
            base.BackgroundImageLayout = ImageLayout.Stretch;
            base.ClientSize = new System.Drawing.Size(0x17a, 0x1ab);
            base.ControlBox = false;
            base.Controls.Add(this.botnClose);
            base.Controls.Add(this.btnAceptar);
            base.Controls.Add(this.dgvPlantilla);
            base.DoubleBuffered = true;
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "PlantillaInventario";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            base.Load += new EventHandler(this.PlantillaInventario_Load);
            ((System.ComponentModel.ISupportInitialize)this.dgvPlantilla).EndInit();
            base.ResumeLayout(false);
        }

        private void PlantillaInventario_Load(object sender, EventArgs e)
        {
            new Inventarios();
            // This is null if CodigoInsumo was never set, and that null is passed on to the query.
            string codInsumo = this.codigoInsumo;
            this.CargaGrillaPlantilla(codInsumo);
        }

        /// <summary>
        /// Load reads this value only once, so setting it after the form is shown does not reload
        /// the grid.
        /// </summary>
        public string CodigoInsumo
        {
            get
            {
                return this.codigoInsumo;
            }
            set
            {
                this.codigoInsumo = value;
            }
        }
    }
}
