/*
 * Shows the list from UsuarioServidorManager.ReporteVersionesRennonoPos in a read-only grid. The
 * list loads on Load and again whenever Actualizar is pressed. Each load turns the list into a
 * DataTable, renames four column headers, sizes the columns and shows the row count. On closing,
 * the static Principal.MenuBarras flag decides what comes back. If it is set, the main menu is
 * re-enabled and shown and the flag is cleared. If it is not set, SubMenuServidores is made
 * visible again.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Reporte de versiones del punto de venta: la version del ejecutable que corrio por ultima
    /// vez cada terminal de cada servidor, y cuando.
    /// </summary>
    public class ReporteVersionesRennonoPos : Form
    {
        #region Attributes

        /// <summary>
        /// The manager is created in the constructor after InitializeComponent and is used only by
        /// CargaVersiones.
        /// </summary>
        private readonly UsuarioServidorManager _UsuarioServidorManager;

        #endregion

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private DataGridView dgvVersiones;
        private Label lblTotal;
        private Button btnActualizar;
        private Button btnSalir;

        public ReporteVersionesRennonoPos()
        {
            InitializeComponent();
            _UsuarioServidorManager = new UsuarioServidorManager();
        }

        #region Eventos

        private void ReporteVersionesRennonoPos_Load(object sender, EventArgs e)
        {
            CargaVersiones();
        }

        private void btnActualizar_Click(object sender, EventArgs e)
        {
            CargaVersiones();
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The flag is cleared here, so the next close takes the submenu branch unless something
        /// sets MenuBarras again first.
        /// </summary>
        private void ReporteVersionesRennonoPos_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Principal.MenuBarras)
            {
                Principal.menuPrin.Enabled = true;
                MenuPrincipal.MPrincipal.Visible = true;
                Principal.MenuBarras = false;
            }
            else
                SubMenuServidores.SMServidores.Visible = true;
        }

        #endregion

        #region Metodos

        /// <summary>
        /// If the query throws, the error is shown and an empty list is bound in its place. The
        /// grid and the count still refresh, and the label reads "0 terminal(es)".
        /// </summary>
        private void CargaVersiones()
        {
            List<VersionServidoresDto> versiones;
            try
            {
                versiones = _UsuarioServidorManager.ReporteVersionesRennonoPos();
            }
            catch (Exception ex)
            {
                MessageBox.Show("No se pudo obtener el reporte de versiones.\n" + ex.Message, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
                versiones = new List<VersionServidoresDto>();
            }
            // The DataTable is rebuilt on every call, so the header texts and column sizes below
            // are applied again after each refresh.
            dgvVersiones.DataSource = UtilFunciones.ConvertirListaDataTable(versiones);
            // Columns are looked up by name, so these strings must match the column names of the
            // table built from VersionServidoresDto.
            dgvVersiones.Columns["Nombre"].HeaderText = "Servidor";
            dgvVersiones.Columns["VersionEjecutable"].HeaderText = "Version";
            dgvVersiones.Columns["FechaEjecutable"].HeaderText = "Fecha del ejecutable";
            dgvVersiones.Columns["FechaEjecucion"].HeaderText = "Ultima ejecucion";
            // AllCells sizes each column to its widest cell, header included, for the current
            // data.
            dgvVersiones.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            // The count is taken from the list, so it equals the number of grid rows.
            lblTotal.Text = versiones.Count + " terminal(es)";
        }

        #endregion

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// On hover the X gets a red background with white text; MouseLeave sets the background
        /// back to transparent.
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
        /// Only the components container is disposed here; the base class disposes the controls it
        /// holds.
        /// </summary>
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
            this.dgvVersiones = new DataGridView();
            this.lblTotal = new Label();
            this.btnActualizar = new Button();
            this.btnSalir = new Button();
            ((ISupportInitialize)(this.dgvVersiones)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(752, 30);
            this.lblTitulo.TabIndex = 20;
            this.lblTitulo.Text = "VERSIONES DEL PUNTO DE VENTA";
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
            this.botnClose.Location = new Point(752, 0);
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
            // dgvVersiones
            // 
            this.dgvVersiones.AllowUserToAddRows = false;
            this.dgvVersiones.AllowUserToDeleteRows = false;
            this.dgvVersiones.BackgroundColor = Color.White;
            this.dgvVersiones.Location = new Point(15, 45);
            this.dgvVersiones.Name = "dgvVersiones";
            this.dgvVersiones.ReadOnly = true;
            this.dgvVersiones.RowHeadersWidth = 25;
            this.dgvVersiones.Size = new Size(770, 400);
            this.dgvVersiones.TabIndex = 0;
            // 
            // lblTotal
            // 
            this.lblTotal.BackColor = Color.Transparent;
            this.lblTotal.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTotal.Location = new Point(15, 462);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new Size(250, 22);
            this.lblTotal.TabIndex = 1;
            // 
            // btnActualizar
            // 
            this.btnActualizar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnActualizar.Location = new Point(545, 455);
            this.btnActualizar.Name = "btnActualizar";
            this.btnActualizar.Size = new Size(110, 36);
            this.btnActualizar.TabIndex = 2;
            this.btnActualizar.Text = "&Actualizar";
            this.btnActualizar.UseVisualStyleBackColor = true;
            this.btnActualizar.Click += new EventHandler(this.btnActualizar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSalir.Location = new Point(675, 455);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(110, 36);
            this.btnSalir.TabIndex = 3;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // ReporteVersionesRennonoPos
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Tile;
            this.ClientSize = new Size(800, 525);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.dgvVersiones);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.btnActualizar);
            this.Controls.Add(this.btnSalir);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReporteVersionesRennonoPos";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.ReporteVersionesRennonoPos_FormClosing);
            this.Load += new EventHandler(this.ReporteVersionesRennonoPos_Load);
            ((ISupportInitialize)(this.dgvVersiones)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
