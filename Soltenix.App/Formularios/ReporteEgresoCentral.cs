/*
 * Collects a date range, a motive choice and a branch, then builds a central outgoing-stock report
 * from them. On load, the form reads a branch code from configuration and fills the motive and
 * branch combo boxes from the managers. It also keeps the end date's minimum tied to the start
 * date. Clicking Procesar queries the stock manager with the chosen filters and, when rows come
 * back, binds them to a Crystal report shown in a viewer. Closing the form restores either the
 * main menu or the outgoing-stock submenu, depending on the shared Principal.MenuBarras flag.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Soltenix.Gestor.Managers;
using Soltenix.Comun.Utils;
using Soltenix.App.AppCode;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Arboles;
using Soltenix.Reportes;
using CrystalDecisions.CrystalReports.Engine;

namespace Soltenix.App.Formularios
{
    public class ReporteEgresoCentral : Form
    {
        public ReporteEgresoCentral()
        {
            InitializeComponent();
            _ConfiguracionManager = new ConfiguracionManager();
            _IngresoSalidasAlmacenManager = new IngresoSalidasAlmacenManager();
            _SucursalesManager = new SucursalesManager();
        }

        private readonly IngresoSalidasAlmacenManager _IngresoSalidasAlmacenManager;
        private readonly ConfiguracionManager _ConfiguracionManager;
        private readonly SucursalesManager _SucursalesManager;
        /// <summary>
        /// Branch code sent to the report query; it starts from configuration and is overwritten by
        /// each Procesar click.
        /// </summary>
        private string _CodSuc;

        private IContainer components;
        private GroupBox groupBox2;
        private RadioButton rbtnMotivo;
        private ComboBox cmbMotivos;
        private RadioButton rbtnTodosMotivos;
        private GroupBox groupBox1;
        private RadioButton rbtnFechas;
        private RadioButton rbtnTodosFechas;
        private DateTimePicker dtpfechainicio;
        private DateTimePicker dtpfechafin;
        private Label label1;
        private Label label2;
        private Button btnProcesar;
        private GroupBox groupBox3;
        private RadioButton radioButton1;
        private ComboBox cmbSucursal;
        private Button botnClose;
        private Button btnCancelar;

        private void ReporteEgresoCentral_Load(object sender, EventArgs e)
        {
            _CodSuc = _ConfiguracionManager.ObtieneValorConfig("WC_SUC");
            FuncionesWin.HabilitarMenus();
            ObtieneMotivo();
            // The end date can never be set before the start date.
            dtpfechafin.MinDate = dtpfechainicio.Value;
            obtieneSucursalesConsolidado();
        }

        private void ObtieneMotivo()
        {
            var lista = _IngresoSalidasAlmacenManager.FiltrarMotivoSalidaIngreso(string.Empty, "2", true);
            var dt = UtilFunciones.ConvertirListaDataTable(lista);
            // Binding a non-empty table selects its first row and raises SelectedIndexChanged,
            // which checks rbtnMotivo even though the designer checks rbtnTodosMotivos.
            cmbMotivos.DataSource = dt;
            // Assumes the first converted column holds the key and the second holds the display
            // text.
            cmbMotivos.ValueMember = dt.Columns[0].ColumnName;
            cmbMotivos.DisplayMember = dt.Columns[1].ColumnName;
            // This must come after the binding above, or the selection event would leave the
            // single-motive option checked and the first motive would filter the report by
            // default.
            rbtnTodosMotivos.Checked = true;
        }

        private void obtieneSucursalesConsolidado()
        {
            // Branch "00" is never offered. Each item holds the code first and the name second,
            // matching the columns bound below.
            var lista = _SucursalesManager.FiltrarDatosSucursal<SucursalDto>(string.Empty, true).Where(s => s.CodSucursal != "00").Select(s => new CodigoDescripcion<string, string>(s.CodSucursal, s.NombreSucursal)).ToList();
            var dt = UtilFunciones.ConvertirListaDataTable(lista);
            cmbSucursal.DataSource = dt;
            cmbSucursal.ValueMember = dt.Columns[0].ColumnName;
            cmbSucursal.DisplayMember = dt.Columns[1].ColumnName;
        }

        private void btnProcesar_Click(object sender, EventArgs e)
        {
            var dt = new DataTable(); 
            // Replaces the branch code read from configuration at load, so the report always uses
            // the branch picked here. If the branch list is empty, SelectedValue is null and this
            // line throws.
            _CodSuc = cmbSucursal.SelectedValue.ToString();
            // Both radio buttons sit in groupBox2, so at most one is checked. If neither is
            // checked, dt stays empty and the no-data message is shown.
            if (rbtnMotivo.Checked)
            {
                // Sends the selected motive's key from the ValueMember column. With an empty
                // motive list, SelectedValue is null and ToString throws. Both dates are always
                // passed, whichever option is checked.
                dt = _IngresoSalidasAlmacenManager.ReporteSalidasCentralDatos(_CodSuc,dtpfechainicio.Value,dtpfechafin.Value,
                    cmbMotivos.SelectedValue.ToString());
            }
            if (rbtnTodosMotivos.Checked)
            {
                // An empty motive string is what this form passes for the all-motives case; the
                // branch and both dates still apply.
                dt = _IngresoSalidasAlmacenManager.ReporteSalidasCentralDatos(_CodSuc, dtpfechainicio.Value, dtpfechafin.Value,string.Empty);
            }

            // The viewer opens only when at least one row matched.
            if (dt.Rows.Count>0)
            {
                var viwer = new ReporteViwer();
                var crt = new crtSalidaAlmacenCentral();
                // The query's table becomes the report's data source directly, so the report reads
                // its fields from the columns the query returns.
                crt.SetDataSource(dt);
                viwer.crystalReportViewer1.ReportSource = crt;
                UtilFunciones.EjecutarForm(MdiParent, viwer);
            }
            else
            {
                MessageBox.Show("No existen datos para el reporte");
            }
           
        }

        private void dtpfechainicio_ValueChanged(object sender, EventArgs e)
        {
            rbtnFechas.Checked = true;
            // If MinDate rises above the end date's current value, the picker moves its value up
            // to MinDate. That raises the end date's ValueChanged, which sets the same MinDate
            // again, so the handlers do not loop.
            dtpfechafin.MinDate = dtpfechainicio.Value;
        }

        private void dtpfechafin_ValueChanged(object sender, EventArgs e)
        {
            rbtnFechas.Checked = true;
            // Reapplies the start date as the minimum after edits made directly in the end picker,
            // so the rule set at load keeps holding.
            dtpfechafin.MinDate = dtpfechainicio.Value;
        }

        private void cmbMotivos_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any selection, including the automatic first one when the list is bound, switches
            // the report to the single-motive filter.
            rbtnMotivo.Checked = true;
        }

        private void ReporteEgresoCentral_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When the shared flag is set, the main menu is re-enabled and shown, and the flag is
            // cleared. Otherwise, only the outgoing-stock submenu is shown again.
            if (Principal.MenuBarras)
            {
                Principal.menuPrin.Enabled = true;
                MenuPrincipal.MPrincipal.Visible = true;
                Principal.MenuBarras = false;
            }
            else
            {
                SubMenuSalidasAlmacen.SMSalidaAlmacen.Visible = true;
            }
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            // Both Cancelar and the coloured title-bar button botnClose call this. Closing raises
            // FormClosing, which restores the menus.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container before the base form disposes its
            // controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and wires every handler used above, including Load and FormClosing.
        /// rbtnTodosMotivos starts checked here. The form has no control box, so botnClose serves
        /// as its visible close control.
        /// </summary>
        private void InitializeComponent()
        {
            groupBox2 = new GroupBox();
            rbtnMotivo = new RadioButton();
            cmbMotivos = new ComboBox();
            rbtnTodosMotivos = new RadioButton();
            groupBox1 = new GroupBox();
            rbtnFechas = new RadioButton();
            rbtnTodosFechas = new RadioButton();
            dtpfechainicio = new DateTimePicker();
            dtpfechafin = new DateTimePicker();
            label1 = new Label();
            label2 = new Label();
            btnProcesar = new Button();
            groupBox3 = new GroupBox();
            radioButton1 = new RadioButton();
            cmbSucursal = new ComboBox();
            botnClose = new Button();
            btnCancelar = new Button();
            groupBox2.SuspendLayout();
            groupBox1.SuspendLayout();
            groupBox3.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox2
            // 
            groupBox2.BackColor = Color.Transparent;
            groupBox2.Controls.Add(rbtnMotivo);
            groupBox2.Controls.Add(cmbMotivos);
            groupBox2.Controls.Add(rbtnTodosMotivos);
            groupBox2.Location = new Point(12, 122);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(435, 102);
            groupBox2.TabIndex = 105;
            groupBox2.TabStop = false;
            // 
            // rbtnMotivo
            // 
            rbtnMotivo.AutoSize = true;
            rbtnMotivo.BackColor = Color.Transparent;
            rbtnMotivo.Location = new Point(18, 19);
            rbtnMotivo.Name = "rbtnMotivo";
            rbtnMotivo.Size = new Size(57, 17);
            rbtnMotivo.TabIndex = 94;
            rbtnMotivo.Text = "Motivo";
            rbtnMotivo.UseVisualStyleBackColor = false;
            // 
            // cmbMotivos
            // 
            cmbMotivos.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbMotivos.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmbMotivos.FormattingEnabled = true;
            cmbMotivos.Location = new Point(81, 18);
            cmbMotivos.Name = "cmbMotivos";
            cmbMotivos.Size = new Size(342, 24);
            cmbMotivos.TabIndex = 91;
            cmbMotivos.SelectedIndexChanged += cmbMotivos_SelectedIndexChanged;
            // 
            // rbtnTodosMotivos
            // 
            rbtnTodosMotivos.AutoSize = true;
            rbtnTodosMotivos.BackColor = Color.Transparent;
            rbtnTodosMotivos.Checked = true;
            rbtnTodosMotivos.Location = new Point(18, 70);
            rbtnTodosMotivos.Name = "rbtnTodosMotivos";
            rbtnTodosMotivos.Size = new Size(111, 17);
            rbtnTodosMotivos.TabIndex = 95;
            rbtnTodosMotivos.TabStop = true;
            rbtnTodosMotivos.Text = "Todos los Motivos";
            rbtnTodosMotivos.UseVisualStyleBackColor = false;
            // 
            // groupBox1
            // 
            groupBox1.BackColor = Color.Transparent;
            groupBox1.Controls.Add(rbtnFechas);
            groupBox1.Controls.Add(rbtnTodosFechas);
            groupBox1.Controls.Add(dtpfechainicio);
            groupBox1.Controls.Add(dtpfechafin);
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(label2);
            groupBox1.Location = new Point(46, 40);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(366, 69);
            groupBox1.TabIndex = 104;
            groupBox1.TabStop = false;
            // 
            // rbtnFechas
            // 
            rbtnFechas.AutoSize = true;
            rbtnFechas.BackColor = Color.Transparent;
            rbtnFechas.Checked = true;
            rbtnFechas.Location = new Point(52, 44);
            rbtnFechas.Name = "rbtnFechas";
            rbtnFechas.Size = new Size(110, 17);
            rbtnFechas.TabIndex = 96;
            rbtnFechas.TabStop = true;
            rbtnFechas.Text = "Rango de Fechas";
            rbtnFechas.UseVisualStyleBackColor = false;
            rbtnFechas.Visible = false;
            // 
            // rbtnTodosFechas
            // 
            rbtnTodosFechas.AutoSize = true;
            rbtnTodosFechas.BackColor = Color.Transparent;
            rbtnTodosFechas.Location = new Point(224, 44);
            rbtnTodosFechas.Name = "rbtnTodosFechas";
            rbtnTodosFechas.Size = new Size(109, 17);
            rbtnTodosFechas.TabIndex = 97;
            rbtnTodosFechas.Text = "Todas las Fechas";
            rbtnTodosFechas.UseVisualStyleBackColor = false;
            rbtnTodosFechas.Visible = false;
            // 
            // dtpfechainicio
            // 
            dtpfechainicio.Format = DateTimePickerFormat.Short;
            dtpfechainicio.Location = new Point(52, 19);
            dtpfechainicio.Name = "dtpfechainicio";
            dtpfechainicio.Size = new Size(115, 20);
            dtpfechainicio.TabIndex = 86;
            dtpfechainicio.ValueChanged += dtpfechainicio_ValueChanged;
            // 
            // dtpfechafin
            // 
            dtpfechafin.Format = DateTimePickerFormat.Short;
            dtpfechafin.Location = new Point(238, 18);
            dtpfechafin.Name = "dtpfechafin";
            dtpfechafin.Size = new Size(115, 20);
            dtpfechafin.TabIndex = 87;
            dtpfechafin.ValueChanged += dtpfechafin_ValueChanged;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(8, 25);
            label1.Name = "label1";
            label1.Size = new Size(38, 13);
            label1.TabIndex = 88;
            label1.Text = "Desde";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(194, 25);
            label2.Name = "label2";
            label2.Size = new Size(35, 13);
            label2.TabIndex = 89;
            label2.Text = "Hasta";
            // 
            // btnProcesar
            // 
            btnProcesar.Location = new Point(96, 312);
            btnProcesar.Name = "btnProcesar";
            btnProcesar.Size = new Size(75, 23);
            btnProcesar.TabIndex = 103;
            btnProcesar.Text = "Procesar";
            btnProcesar.UseVisualStyleBackColor = true;
            btnProcesar.Click += btnProcesar_Click;
            // 
            // groupBox3
            // 
            groupBox3.BackColor = Color.Transparent;
            groupBox3.Controls.Add(radioButton1);
            groupBox3.Controls.Add(cmbSucursal);
            groupBox3.Location = new Point(14, 241);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(433, 56);
            groupBox3.TabIndex = 106;
            groupBox3.TabStop = false;
            // 
            // radioButton1
            // 
            radioButton1.AutoSize = true;
            radioButton1.BackColor = Color.Transparent;
            radioButton1.Checked = true;
            radioButton1.Location = new Point(18, 19);
            radioButton1.Name = "radioButton1";
            radioButton1.Size = new Size(66, 17);
            radioButton1.TabIndex = 94;
            radioButton1.TabStop = true;
            radioButton1.Text = "Sucursal";
            radioButton1.UseVisualStyleBackColor = false;
            // 
            // cmbSucursal
            // 
            cmbSucursal.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSucursal.FormattingEnabled = true;
            cmbSucursal.Location = new Point(92, 18);
            cmbSucursal.Name = "cmbSucursal";
            cmbSucursal.Size = new Size(185, 21);
            cmbSucursal.TabIndex = 101;
            // 
            // botnClose
            // 
            botnClose.BackColor = Color.FromArgb(255, 190, 70);
            botnClose.FlatAppearance.BorderSize = 0;
            botnClose.FlatStyle = FlatStyle.Flat;
            botnClose.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            botnClose.ForeColor = Color.WhiteSmoke;
            botnClose.Location = new Point(0, 0);
            botnClose.Name = "botnClose";
            botnClose.Size = new Size(458, 26);
            botnClose.TabIndex = 154;
            botnClose.Text = "Reporte Egreso Central                        X";
            botnClose.TextAlign = ContentAlignment.MiddleRight;
            botnClose.UseVisualStyleBackColor = false;
            botnClose.Click += btnCancelar_Click;
            // 
            // btnCancelar
            // 
            btnCancelar.Location = new Point(287, 312);
            btnCancelar.Name = "btnCancelar";
            btnCancelar.Size = new Size(75, 23);
            btnCancelar.TabIndex = 155;
            btnCancelar.Text = "&Cancelar";
            btnCancelar.UseVisualStyleBackColor = true;
            btnCancelar.Click += btnCancelar_Click;
            // 
            // ReporteEgresoCentral
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImage = Properties.Resources.Tapa_cara_menu;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(458, 347);
            ControlBox = false;
            Controls.Add(btnCancelar);
            Controls.Add(botnClose);
            Controls.Add(groupBox3);
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            Controls.Add(btnProcesar);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ReporteEgresoCentral";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            FormClosing += ReporteEgresoCentral_FormClosing;
            Load += ReporteEgresoCentral_Load;
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            ResumeLayout(false);
        }
    }
}
