/*
 * Lets the user pick a range of collection dates, fetches a summary list of cashed vouchers for it
 * through ValesLiberadoManager, shows it in a read-only grid and totals its Precio column. Both
 * date pickers start on the server date from ConfiguracionManager, and the end picker's minimum
 * follows the start picker. Cancelar and the header bar both close the form through the same
 * handler.
 */
namespace Soltenix.App.Formularios.Vales
{
    using Soltenix.Comun.Utils;
    using Soltenix.Gestor.Managers;
    using Soltenix.Poco.Modelos;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Reporte de vales cobrados con el precio de lo que cada uno dio (producto por su precio de
    /// venta por la cantidad, o el valor del vale), por sucursal y fecha de cobro, entre dos
    /// fechas. Se abre desde ReporteVales (opcion Producto Precio), que queda oculto hasta que este
    /// se cierra.
    /// </summary>
    public class ReporteValesPrecioProducto : Form
    {
        #region Attributes

        private readonly ValesLiberadoManager _ValesLiberadoManager;
        private readonly ConfiguracionManager _ConfiguracionManager;

        #endregion

        private IContainer components = null;
        private GroupBox groupBox1;
        private Label label1;
        private Label label2;
        private DateTimePicker dtpfechainicio;
        private DateTimePicker dtpfechafin;
        private Button btnProcesar;
        private Button btnCancelar;
        private DataGridView dgvReporte;
        private Label lblTotal;
        private Button botnClose;

        public ReporteValesPrecioProducto()
        {
            InitializeComponent();
            _ValesLiberadoManager = new ValesLiberadoManager();
            _ConfiguracionManager = new ConfiguracionManager();
        }

        private void ReporteValesPrecioProducto_Load(object sender, EventArgs e)
        {
            // The server date seeds both pickers, not the local clock. The start is set first so
            // that its ValueChanged sets the end picker's minimum before the end picker gets the
            // same value.
            DateTime fecha = _ConfiguracionManager.FechaServidor();
            dtpfechainicio.Value = fecha;
            dtpfechafin.Value = fecha;
        }

        /// <summary>
        /// Llena la grilla con los vales cobrados entre las dos fechas y suma sus precios.
        /// </summary>
        private void btnProcesar_Click(object sender, EventArgs e)
        {
            // The pickers' full values are passed, time of day included. The list becomes a
            // DataTable so that the grid can bind to it and the total can be read by column name.
            DataTable dataSource = UtilFunciones.ConvertirListaDataTable<ValeLiberadoReporteResumenDto>(
                _ValesLiberadoManager.ValesReporteResumenExtendido<ValeLiberadoReporteResumenDto>(dtpfechainicio.Value, dtpfechafin.Value).ToList());

            dgvReporte.DataSource = dataSource;
            dgvReporte.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            // Field<decimal> reads Precio as a decimal in every row. With no rows the sum is 0.
            decimal total = dataSource.AsEnumerable().Sum(r => r.Field<decimal>("Precio"));
            lblTotal.Text = "Total: " + total.ToString("N2");

            // The grid and the total are refreshed before this check, so an empty range still
            // replaces the previous results.
            if (dataSource.Rows.Count == 0)
            {
                MessageBox.Show("No existen datos para el Reporte");
            }
        }

        private void dtpfechainicio_ValueChanged(object sender, EventArgs e)
        {
            // Only the date part becomes the minimum. If the end value is earlier than that
            // minimum, the DateTimePicker raises the end value to it.
            dtpfechafin.MinDate = dtpfechainicio.Value.Date;
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Vuelve a mostrar el reporte de vales que lo abrio.
        /// </summary>
        private void ReporteValesPrecioProducto_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The static reference is checked for null and for disposal so that closing never
            // touches a destroyed form.
            if (ReporteVales.SMReporteVales != null && !ReporteVales.SMReporteVales.IsDisposed)
                ReporteVales.SMReporteVales.Visible = true;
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
        /// ControlBox is false, so the full-width botnClose bar serves as both title and close
        /// button and is wired to the same handler as Cancelar.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.dtpfechainicio = new DateTimePicker();
            this.dtpfechafin = new DateTimePicker();
            this.btnProcesar = new Button();
            this.btnCancelar = new Button();
            this.dgvReporte = new DataGridView();
            this.lblTotal = new Label();
            this.botnClose = new Button();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)(this.dgvReporte)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = Color.Transparent;
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.dtpfechainicio);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.dtpfechafin);
            this.groupBox1.Location = new Point(12, 40);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(470, 56);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Fecha de Cobro del Vale";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 25);
            this.label1.Name = "label1";
            this.label1.Size = new Size(38, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Desde";
            // 
            // dtpfechainicio
            // 
            this.dtpfechainicio.Format = DateTimePickerFormat.Short;
            this.dtpfechainicio.Location = new Point(60, 21);
            this.dtpfechainicio.Name = "dtpfechainicio";
            this.dtpfechainicio.Size = new Size(120, 20);
            this.dtpfechainicio.TabIndex = 1;
            this.dtpfechainicio.ValueChanged += new EventHandler(this.dtpfechainicio_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(220, 25);
            this.label2.Name = "label2";
            this.label2.Size = new Size(35, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Hasta";
            // 
            // dtpfechafin
            // 
            this.dtpfechafin.Format = DateTimePickerFormat.Short;
            this.dtpfechafin.Location = new Point(265, 21);
            this.dtpfechafin.Name = "dtpfechafin";
            this.dtpfechafin.Size = new Size(120, 20);
            this.dtpfechafin.TabIndex = 3;
            // 
            // btnProcesar
            // 
            this.btnProcesar.Location = new Point(160, 106);
            this.btnProcesar.Name = "btnProcesar";
            this.btnProcesar.Size = new Size(75, 23);
            this.btnProcesar.TabIndex = 1;
            this.btnProcesar.Text = "&Procesar";
            this.btnProcesar.UseVisualStyleBackColor = true;
            this.btnProcesar.Click += new EventHandler(this.btnProcesar_Click);
            // 
            // btnCancelar
            // 
            this.btnCancelar.Location = new Point(256, 106);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new Size(75, 23);
            this.btnCancelar.TabIndex = 2;
            this.btnCancelar.Text = "&Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = true;
            this.btnCancelar.Click += new EventHandler(this.btnCancelar_Click);
            // 
            // dgvReporte
            // 
            this.dgvReporte.AllowUserToAddRows = false;
            this.dgvReporte.AllowUserToDeleteRows = false;
            this.dgvReporte.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvReporte.BackgroundColor = SystemColors.Window;
            this.dgvReporte.Location = new Point(12, 140);
            this.dgvReporte.Name = "dgvReporte";
            this.dgvReporte.ReadOnly = true;
            this.dgvReporte.RowHeadersVisible = false;
            this.dgvReporte.Size = new Size(760, 350);
            this.dgvReporte.TabIndex = 3;
            // 
            // lblTotal
            // 
            this.lblTotal.BackColor = Color.Transparent;
            this.lblTotal.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTotal.Location = new Point(512, 496);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new Size(260, 20);
            this.lblTotal.TabIndex = 4;
            this.lblTotal.Text = "Total: 0.00";
            this.lblTotal.TextAlign = ContentAlignment.MiddleRight;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.FromArgb(255, 190, 70);
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.botnClose.ForeColor = Color.WhiteSmoke;
            this.botnClose.Location = new Point(0, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(784, 26);
            this.botnClose.TabIndex = 5;
            this.botnClose.Text = "Reporte de Vales por Precio de Producto                              X";
            this.botnClose.TextAlign = ContentAlignment.MiddleRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.btnCancelar_Click);
            // 
            // ReporteValesPrecioProducto
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Soltenix.App.Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(784, 556);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnProcesar);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.dgvReporte);
            this.Controls.Add(this.lblTotal);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReporteValesPrecioProducto";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.ReporteValesPrecioProducto_FormClosing);
            this.Load += new EventHandler(this.ReporteValesPrecioProducto_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)(this.dgvReporte)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
