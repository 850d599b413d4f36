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
using Soltenix.Poco.Modelos.Arboles;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Reporte de los ingresos de mercaderia de esta sucursal (WC_SUC) entre dos fechas, de todos
    /// los motivos de ingreso o de uno.
    /// </summary>
    public class ReporteIngresoSucursal : Form
    {
        #region Attributes

        private readonly IngresoSalidasAlmacenManager _IngresoSalidasAlmacenManager;
        private readonly ConfiguracionManager _ConfiguracionManager;
        /// <summary>
        /// Assigned only in Load and read by Procesar, so the report needs Load to have run first.
        /// </summary>
        private string _CodSuc;

        #endregion

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblDesde;
        private DateTimePicker dtpDesde;
        private Label lblHasta;
        private DateTimePicker dtpHasta;
        private Label lblMotivo;
        private ComboBox cmbMotivo;
        private Button btnProcesar;
        private DataGridView dgvReporte;
        private Label lblTotal;
        private Button btnExportar;
        private Button btnSalir;

        public ReporteIngresoSucursal()
        {
            InitializeComponent();
            _IngresoSalidasAlmacenManager = new IngresoSalidasAlmacenManager();
            _ConfiguracionManager = new ConfiguracionManager();
        }

        #region Eventos

        private void ReporteIngresoSucursal_Load(object sender, EventArgs e)
        {
            // Taking the server date keeps the default range the same whatever the local clock
            // says.
            DateTime hoy = _ConfiguracionManager.FechaServidor().Date;
            dtpDesde.Value = hoy;
            dtpHasta.Value = hoy;
            // Trim removes surrounding spaces from the configured value before it is used as the
            // branch code.
            _CodSuc = _ConfiguracionManager.ObtieneValorConfig("WC_SUC").Trim();
            CargaMotivos(new List<MotivoSalidaIngresoDto>());
        }

        private void btnProcesar_Click(object sender, EventArgs e)
        {
            // Only whole dates are compared; a later start date stops the report before any query
            // runs.
            if (dtpDesde.Value.Date > dtpHasta.Value.Date)
            {
                MessageBox.Show("La fecha inicial no puede ser mayor a la final, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // _CodSuc fixes the branch; Convert.ToString turns a null reason selection into the
            // empty "all reasons" value.
            dgvReporte.DataSource = UtilFunciones.ConvertirListaDataTable(ObtieneIngresos(_CodSuc, dtpDesde.Value.Date, dtpHasta.Value.Date, Convert.ToString(cmbMotivo.SelectedValue)));
            dgvReporte.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            // The grid forbids adding rows, so this count is the number of report lines returned.
            lblTotal.Text = dgvReporte.Rows.Count + " registro(s)";
        }

        private void btnExportar_Click(object sender, EventArgs e)
        {
            // An empty grid, including before the first Procesar, produces no file and no dialog.
            if (dgvReporte.Rows.Count == 0)
                return;
            using (SaveFileDialog dialogo = new SaveFileDialog { Filter = "Texto separado por comas (*.csv)|*.csv", FileName = "ReporteIngresoSucursal.csv" })
            {
                if (dialogo.ShowDialog(this) != DialogResult.OK)
                    return;
                // Headers first, then one line per grid row, all joined with ';'; null cells
                // become empty fields.
                List<string> lineas = new List<string> { string.Join(";", dgvReporte.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText)) };
                lineas.AddRange(dgvReporte.Rows.Cast<DataGridViewRow>().Select(r => string.Join(";", r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)))));
                System.IO.File.WriteAllLines(dialogo.FileName, lineas, System.Text.Encoding.UTF8);
            }
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ReporteIngresoSucursal_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The flag picks the menu to show again: the main menu, which is also re-enabled and
            // the flag reset, or else the entries submenu.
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
        /// Las lineas de los ingresos de la sucursal entre las dos fechas (inclusive), de un motivo
        /// o de todos (pCodMotivo vacio).
        /// </summary>
        public static List<ReporteIngresoSucursalDatosDto> ObtieneIngresos(string pCodSucursal, DateTime pDesde, DateTime pHasta, string pCodMotivo)
        {
            // Unlike the central report, the branch code is passed on as it is; only the reason
            // code and a null result are replaced with empty values.
            return new IngresoSalidasAlmacenManager().ReporteIngresoSucursalDatos(pCodSucursal, pDesde, pHasta, pCodMotivo ?? string.Empty) ?? new List<ReporteIngresoSucursalDatosDto>();
        }

        private void CargaMotivos(List<MotivoSalidaIngresoDto> pAdicionales)
        {
            List<MotivoSalidaIngresoDto> motivos = new List<MotivoSalidaIngresoDto> { new MotivoSalidaIngresoDto { CodMotivo = string.Empty, Descripcion = "(TODOS)" } };
            motivos.AddRange(_IngresoSalidasAlmacenManager.FiltrarMotivoSalidaIngreso(string.Empty, "1", true) ?? new List<MotivoSalidaIngresoDto>());
            motivos.AddRange(pAdicionales);
            cmbMotivo.DataSource = motivos;
            cmbMotivo.DisplayMember = "Descripcion";
            cmbMotivo.ValueMember = "CodMotivo";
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

        /// <summary>
        /// Builds the controls and wires the handlers, including the Load and FormClosing hooks
        /// that drive the logic above.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblDesde = new Label();
            this.dtpDesde = new DateTimePicker();
            this.lblHasta = new Label();
            this.dtpHasta = new DateTimePicker();
            this.lblMotivo = new Label();
            this.cmbMotivo = new ComboBox();
            this.btnProcesar = new Button();
            this.dgvReporte = new DataGridView();
            this.lblTotal = new Label();
            this.btnExportar = new Button();
            this.btnSalir = new Button();
            ((ISupportInitialize)(this.dgvReporte)).BeginInit();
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
            this.lblTitulo.Text = "REPORTE DE INGRESOS DE LA SUCURSAL";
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
            // lblDesde
            // 
            this.lblDesde.BackColor = Color.Transparent;
            this.lblDesde.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblDesde.Location = new Point(15, 45);
            this.lblDesde.Name = "lblDesde";
            this.lblDesde.Size = new Size(55, 22);
            this.lblDesde.TabIndex = 0;
            this.lblDesde.Text = "Desde";
            // 
            // dtpDesde
            // 
            this.dtpDesde.Format = DateTimePickerFormat.Short;
            this.dtpDesde.Location = new Point(75, 43);
            this.dtpDesde.Name = "dtpDesde";
            this.dtpDesde.Size = new Size(110, 20);
            this.dtpDesde.TabIndex = 1;
            // 
            // lblHasta
            // 
            this.lblHasta.BackColor = Color.Transparent;
            this.lblHasta.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblHasta.Location = new Point(200, 45);
            this.lblHasta.Name = "lblHasta";
            this.lblHasta.Size = new Size(55, 22);
            this.lblHasta.TabIndex = 2;
            this.lblHasta.Text = "Hasta";
            // 
            // dtpHasta
            // 
            this.dtpHasta.Format = DateTimePickerFormat.Short;
            this.dtpHasta.Location = new Point(260, 43);
            this.dtpHasta.Name = "dtpHasta";
            this.dtpHasta.Size = new Size(110, 20);
            this.dtpHasta.TabIndex = 3;
            // 
            // lblMotivo
            // 
            this.lblMotivo.BackColor = Color.Transparent;
            this.lblMotivo.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblMotivo.Location = new Point(385, 45);
            this.lblMotivo.Name = "lblMotivo";
            this.lblMotivo.Size = new Size(60, 22);
            this.lblMotivo.TabIndex = 4;
            this.lblMotivo.Text = "Motivo";
            // 
            // cmbMotivo
            // 
            this.cmbMotivo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbMotivo.Location = new Point(450, 43);
            this.cmbMotivo.Name = "cmbMotivo";
            this.cmbMotivo.Size = new Size(230, 21);
            this.cmbMotivo.TabIndex = 5;
            // 
            // btnProcesar
            // 
            this.btnProcesar.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnProcesar.Location = new Point(860, 39);
            this.btnProcesar.Name = "btnProcesar";
            this.btnProcesar.Size = new Size(125, 28);
            this.btnProcesar.TabIndex = 8;
            this.btnProcesar.Text = "&Procesar";
            this.btnProcesar.UseVisualStyleBackColor = true;
            this.btnProcesar.Click += new EventHandler(this.btnProcesar_Click);
            // 
            // dgvReporte
            // 
            this.dgvReporte.AllowUserToAddRows = false;
            this.dgvReporte.AllowUserToDeleteRows = false;
            this.dgvReporte.BackgroundColor = Color.White;
            this.dgvReporte.Location = new Point(15, 80);
            this.dgvReporte.Name = "dgvReporte";
            this.dgvReporte.ReadOnly = true;
            this.dgvReporte.RowHeadersWidth = 25;
            this.dgvReporte.Size = new Size(970, 440);
            this.dgvReporte.TabIndex = 9;
            // 
            // lblTotal
            // 
            this.lblTotal.BackColor = Color.Transparent;
            this.lblTotal.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTotal.Location = new Point(15, 535);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new Size(300, 22);
            this.lblTotal.TabIndex = 10;
            // 
            // btnExportar
            // 
            this.btnExportar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnExportar.Location = new Point(745, 528);
            this.btnExportar.Name = "btnExportar";
            this.btnExportar.Size = new Size(110, 34);
            this.btnExportar.TabIndex = 11;
            this.btnExportar.Text = "&Exportar";
            this.btnExportar.UseVisualStyleBackColor = true;
            this.btnExportar.Click += new EventHandler(this.btnExportar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSalir.Location = new Point(875, 528);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(110, 34);
            this.btnSalir.TabIndex = 12;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // ReporteIngresoSucursal
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Tile;
            this.ClientSize = new Size(1000, 595);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblDesde);
            this.Controls.Add(this.dtpDesde);
            this.Controls.Add(this.lblHasta);
            this.Controls.Add(this.dtpHasta);
            this.Controls.Add(this.lblMotivo);
            this.Controls.Add(this.cmbMotivo);
            this.Controls.Add(this.btnProcesar);
            this.Controls.Add(this.dgvReporte);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.btnExportar);
            this.Controls.Add(this.btnSalir);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReporteIngresoSucursal";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.ReporteIngresoSucursal_FormClosing);
            this.Load += new EventHandler(this.ReporteIngresoSucursal_Load);
            ((ISupportInitialize)(this.dgvReporte)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
