/*
 * Lets the user pick an active point of sale, lists its printer aliases in a grid bound to a
 * DataTable, and fills each alias's physical printer from the printers installed on this machine.
 * Choosing another point rebuilds the table from ImpresorasManager. Asignar only edits the current
 * row in memory; nothing is stored until Grabar turns every row into a DTO and passes them to
 * GrabaImpresoras. On "OK" the table is reloaded, and any other result is shown as the error
 * reason. Closing restores either the main menu or the printer submenu, depending on
 * Principal.MenuBarras.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Soltenix.App.Controles;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos.Arboles;
using Soltenix.Poco.Modelos.Impresoras;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Impresoras de cada punto de venta: a cada alias de impresora (CAJA, COCINA, ...) le asigna
    /// la impresora fisica (la cola del sistema) en la que imprime ese punto de venta. La venta
    /// manda las comandas de cada alias a la impresora fisica asignada aqui.
    /// </summary>
    public class Impresoras : Form
    {
        #region Attributes

        private readonly ImpresorasManager _ImpresorasManager;
        /// <summary>
        /// Each CargaImpresoras call rebuilds this table and binds it to the grid, so cell edits
        /// land in it and Grabar reads from it.
        /// </summary>
        private DataTable _DtImpresoras;

        #endregion

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblPuntoVenta;
        private ComboBox cmbPuntoVenta;
        private DataGridView dgvImpresoras;
        private Label lblInstaladas;
        private ComboBox cmbInstaladas;
        private Button btnAsignar;
        private Button btnGrabar;
        private Button btnSalir;

        public Impresoras()
        {
            InitializeComponent();
            _ImpresorasManager = new ImpresorasManager();
        }

        #region Eventos

        private void Impresoras_Load(object sender, EventArgs e)
        {
            // Only printers installed on the machine running the form are offered.
            foreach (string impresora in PrinterSettings.InstalledPrinters)
                cmbInstaladas.Items.Add(impresora);

            List<PuntoDeVentaDto> puntos = _ImpresorasManager.ObtienePuntosdeVenta() ?? new List<PuntoDeVentaDto>();
            // The handler is detached while the combo is being bound so it does not fire with the
            // binding half set up. The initial load then runs once, explicitly, below.
            cmbPuntoVenta.SelectedIndexChanged -= cmbPuntoVenta_SelectedIndexChanged;
            // Points whose Activo is false are left out of the list.
            cmbPuntoVenta.DataSource = puntos.Where(p => p.Activo != false).ToList();
            cmbPuntoVenta.DisplayMember = "Descripcion";
            cmbPuntoVenta.ValueMember = "CodPuntoDeVenta";
            cmbPuntoVenta.SelectedIndexChanged += cmbPuntoVenta_SelectedIndexChanged;
            CargaImpresoras();
        }

        private void cmbPuntoVenta_SelectedIndexChanged(object sender, EventArgs e)
        {
            CargaImpresoras();
        }

        private void btnAsignar_Click(object sender, EventArgs e)
        {
            // Needs both a grid row and an installed printer selected; otherwise the click does
            // nothing.
            if (dgvImpresoras.CurrentRow == null || cmbInstaladas.SelectedItem == null)
                return;
            // Writes into the bound DataTable only; the change is stored when Grabar is pressed.
            dgvImpresoras.CurrentRow.Cells["ImpresoraFisica"].Value = cmbInstaladas.SelectedItem.ToString();
        }

        private void btnGrabar_Click(object sender, EventArgs e)
        {
            // With no point of sale listed or selected there is nothing to save.
            if (cmbPuntoVenta.SelectedValue == null)
                return;
            // Commits a value still being typed in the editable ImpresoraFisica cell so it reaches
            // _DtImpresoras before the rows are read.
            dgvImpresoras.EndEdit();

            // Every row is sent, blank printers included; GrabaImpresoras drops the blank ones.
            List<PuntoDeVentaImpresoraDto> asignadas = _DtImpresoras.AsEnumerable()
                .Select(r => new PuntoDeVentaImpresoraDto
                {
                    PuntoDeVenta = cmbPuntoVenta.SelectedValue.ToString(),
                    CodImpresora = Convert.ToInt32(r["CodImpresora"]),
                    ImpresoraFisica = Convert.ToString(r["ImpresoraFisica"])
                }).ToList();

            string resultado = GrabaImpresoras(cmbPuntoVenta.SelectedValue.ToString(), asignadas);
            if (resultado == "OK")
            {
                Principal.Mensaje = new CuadroMensaje(true);
                Principal.Mensaje.ShowDialog();
                CargaImpresoras();
            }
            else
                MessageBox.Show("Hubo problemas en la grabacion \n Motivo: " + resultado + " \n Por favor informe del error al departamento de sistemas.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Impresoras_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When MenuBarras is set, the main menu is re-enabled and shown and the flag is
            // cleared; otherwise the printer submenu is shown again.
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
        /// Reemplaza las impresoras fisicas del punto de venta por las de la lista; los alias sin
        /// impresora fisica quedan sin asignar. Devuelve "OK" o el motivo del error.
        /// </summary>
        public static string GrabaImpresoras(string pPuntoDeVenta, IEnumerable<PuntoDeVentaImpresoraDto> pImpresoras)
        {
            // Rows with a blank physical printer are dropped, and the rest are trimmed and stamped
            // with pPuntoDeVenta whatever their own PuntoDeVenta. For example, CAJA with "
            // Printer1 " and COCINA with "" become one DTO holding "Printer1".
            List<PuntoDeVentaImpresoraDto> asignadas = pImpresoras
                .Where(i => !string.IsNullOrWhiteSpace(i.ImpresoraFisica))
                .Select(i => new PuntoDeVentaImpresoraDto { PuntoDeVenta = pPuntoDeVenta, CodImpresora = i.CodImpresora, ImpresoraFisica = i.ImpresoraFisica.Trim() })
                .ToList();
            // A new manager is created because the method is static and has no form instance.
            return new ImpresorasManager().InsertaPuntodeVentaImpresora(pPuntoDeVenta, asignadas);
        }

        private void CargaImpresoras()
        {
            // The table is built anew each time with fixed columns, so the column lookups further
            // down always find them, even when no point is selected and the table stays empty.
            _DtImpresoras = new DataTable();
            _DtImpresoras.Columns.Add("CodImpresora", typeof(int));
            _DtImpresoras.Columns.Add("Alias", typeof(string));
            _DtImpresoras.Columns.Add("ImpresoraFisica", typeof(string));
            if (cmbPuntoVenta.SelectedValue != null)
            {
                foreach (ImpresoraSegunPuntoDeVentaDto impresora in _ImpresorasManager.ObtieneImpresorasSegunPuntodeVenta(cmbPuntoVenta.SelectedValue.ToString()) ?? new List<ImpresoraSegunPuntoDeVentaDto>())
                    _DtImpresoras.Rows.Add(impresora.CodImpresora, (impresora.Alias ?? "").Trim(), (impresora.ImpresoraFisica ?? "").Trim());
            }
            // Rebinding can regenerate the grid columns, so headers, widths and read-only flags
            // are set again after every bind. Only ImpresoraFisica stays editable.
            dgvImpresoras.DataSource = _DtImpresoras;
            dgvImpresoras.Columns["CodImpresora"].HeaderText = "Codigo";
            dgvImpresoras.Columns["CodImpresora"].ReadOnly = true;
            dgvImpresoras.Columns["CodImpresora"].Width = 60;
            dgvImpresoras.Columns["Alias"].ReadOnly = true;
            dgvImpresoras.Columns["Alias"].Width = 180;
            dgvImpresoras.Columns["ImpresoraFisica"].HeaderText = "Impresora fisica";
            dgvImpresoras.Columns["ImpresoraFisica"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        #endregion

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Hover turns the close button red; MouseLeave restores the transparent background.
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
            this.lblPuntoVenta = new Label();
            this.cmbPuntoVenta = new ComboBox();
            this.dgvImpresoras = new DataGridView();
            this.lblInstaladas = new Label();
            this.cmbInstaladas = new ComboBox();
            this.btnAsignar = new Button();
            this.btnGrabar = new Button();
            this.btnSalir = new Button();
            ((ISupportInitialize)(this.dgvImpresoras)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(552, 30);
            this.lblTitulo.TabIndex = 20;
            this.lblTitulo.Text = "IMPRESORAS POR PUNTO DE VENTA";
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
            this.botnClose.Location = new Point(552, 0);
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
            // lblPuntoVenta
            // 
            this.lblPuntoVenta.BackColor = Color.Transparent;
            this.lblPuntoVenta.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblPuntoVenta.Location = new Point(20, 48);
            this.lblPuntoVenta.Name = "lblPuntoVenta";
            this.lblPuntoVenta.Size = new Size(130, 22);
            this.lblPuntoVenta.TabIndex = 0;
            this.lblPuntoVenta.Text = "Punto de venta";
            // 
            // cmbPuntoVenta
            // 
            this.cmbPuntoVenta.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbPuntoVenta.Location = new Point(160, 46);
            this.cmbPuntoVenta.Name = "cmbPuntoVenta";
            this.cmbPuntoVenta.Size = new Size(250, 21);
            this.cmbPuntoVenta.TabIndex = 1;
            // 
            // dgvImpresoras
            // 
            this.dgvImpresoras.AllowUserToAddRows = false;
            this.dgvImpresoras.AllowUserToDeleteRows = false;
            this.dgvImpresoras.BackgroundColor = Color.White;
            this.dgvImpresoras.Location = new Point(20, 85);
            this.dgvImpresoras.MultiSelect = false;
            this.dgvImpresoras.Name = "dgvImpresoras";
            this.dgvImpresoras.RowHeadersWidth = 25;
            this.dgvImpresoras.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dgvImpresoras.Size = new Size(560, 220);
            this.dgvImpresoras.TabIndex = 2;
            // 
            // lblInstaladas
            // 
            this.lblInstaladas.BackColor = Color.Transparent;
            this.lblInstaladas.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblInstaladas.Location = new Point(20, 322);
            this.lblInstaladas.Name = "lblInstaladas";
            this.lblInstaladas.Size = new Size(130, 22);
            this.lblInstaladas.TabIndex = 3;
            this.lblInstaladas.Text = "Instaladas";
            // 
            // cmbInstaladas
            // 
            this.cmbInstaladas.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbInstaladas.Location = new Point(160, 320);
            this.cmbInstaladas.Name = "cmbInstaladas";
            this.cmbInstaladas.Size = new Size(250, 21);
            this.cmbInstaladas.TabIndex = 4;
            // 
            // btnAsignar
            // 
            this.btnAsignar.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnAsignar.Location = new Point(420, 316);
            this.btnAsignar.Name = "btnAsignar";
            this.btnAsignar.Size = new Size(160, 28);
            this.btnAsignar.TabIndex = 5;
            this.btnAsignar.Text = "Asignar a la fila";
            this.btnAsignar.UseVisualStyleBackColor = true;
            this.btnAsignar.Click += new EventHandler(this.btnAsignar_Click);
            // 
            // btnGrabar
            // 
            this.btnGrabar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnGrabar.Location = new Point(180, 365);
            this.btnGrabar.Name = "btnGrabar";
            this.btnGrabar.Size = new Size(110, 40);
            this.btnGrabar.TabIndex = 6;
            this.btnGrabar.Text = "&Grabar";
            this.btnGrabar.UseVisualStyleBackColor = true;
            this.btnGrabar.Click += new EventHandler(this.btnGrabar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSalir.Location = new Point(310, 365);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(110, 40);
            this.btnSalir.TabIndex = 7;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // Impresoras
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Tile;
            this.ClientSize = new Size(600, 445);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblPuntoVenta);
            this.Controls.Add(this.cmbPuntoVenta);
            this.Controls.Add(this.dgvImpresoras);
            this.Controls.Add(this.lblInstaladas);
            this.Controls.Add(this.cmbInstaladas);
            this.Controls.Add(this.btnAsignar);
            this.Controls.Add(this.btnGrabar);
            this.Controls.Add(this.btnSalir);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Impresoras";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.Impresoras_FormClosing);
            this.Load += new EventHandler(this.Impresoras_Load);
            ((ISupportInitialize)(this.dgvImpresoras)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
