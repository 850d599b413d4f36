/*
 * Lists user-to-server assignments and adds new ones. On load, the user combo is filled with
 * active personnel sorted by code. The region combo gets only active regions, and the server list
 * and assignment grid are then drawn once. Each change to the search box re-queries the grid.
 * Picking a region reloads its active servers into the checked list. Grabar sends the checked
 * servers to the static GrabaUsuarioServidores and refreshes the grid when the result is "OK". On
 * closing, Principal.MenuBarras decides whether the main menu or SubMenuServidores is shown again.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Soltenix.App.Controles;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Arboles;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Servidores de cada usuario: los servidores de una region a los que un usuario se puede
    /// conectar. Lista las asignaciones (con busqueda por codigo o nombre) y agrega las que faltan.
    /// </summary>
    public class UsuariosServidores : Form
    {
        #region Attributes

        /// <summary>
        /// Used by the grid and server-list queries. GrabaUsuarioServidores is static and creates
        /// its own manager instead.
        /// </summary>
        private readonly UsuarioServidorManager _UsuarioServidorManager;

        #endregion

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblBusca;
        private TextBox txtBusca;
        private DataGridView dgvAsignados;
        private GroupBox gbxNuevo;
        private Label lblUsuario;
        private ComboBox cmbUsuario;
        private Label lblRegion;
        private ComboBox cmbRegion;
        private CheckedListBox chlServidores;
        private Button btnGrabar;
        private Button btnSalir;

        public UsuariosServidores()
        {
            InitializeComponent();
            _UsuarioServidorManager = new UsuarioServidorManager();
        }

        #region Eventos

        private void UsuariosServidores_Load(object sender, EventArgs e)
        {
            // A null result becomes an empty list. Code "U01 " with name N displays as "U01 - N",
            // while the value stays the untrimmed code; GrabaUsuarioServidores trims it when
            // saving.
            cmbUsuario.DataSource = (new PersonalManager().obtieneListadoPersonalActivo() ?? new List<PersonalDto>())
                .OrderBy(p => p.CodUsuario)
                .Select(p => new { p.CodUsuario, Nombre = p.CodUsuario.Trim() + " - " + p.NombreCompleto })
                .ToList();
            cmbUsuario.DisplayMember = "Nombre";
            cmbUsuario.ValueMember = "CodUsuario";

            // The handler is detached while binding. Setting DataSource before ValueMember would
            // fire it while SelectedValue is still the whole item, so the region parse would fail.
            // The explicit MuestraServidores call afterwards does the first load.
            cmbRegion.SelectedIndexChanged -= cmbRegion_SelectedIndexChanged;
            // Regions come from FiltrarRegiones with an empty filter and true, then are narrowed
            // to Activo ones.
            cmbRegion.DataSource = (new RegionesManager().FiltrarRegiones<RegionesDto>(string.Empty, true) ?? new List<RegionesDto>()).Where(r => r.Activo).ToList();
            cmbRegion.DisplayMember = "NombreRegion";
            cmbRegion.ValueMember = "IdRegion";
            cmbRegion.SelectedIndexChanged += cmbRegion_SelectedIndexChanged;
            MuestraServidores();
            MuestraAsignados();
        }

        /// <summary>
        /// txtBusca forces upper case, so every keystroke sends an upper-case search to a new
        /// query.
        /// </summary>
        private void txtBusca_TextChanged(object sender, EventArgs e)
        {
            MuestraAsignados();
        }

        private void cmbRegion_SelectedIndexChanged(object sender, EventArgs e)
        {
            MuestraServidores();
        }

        private void btnGrabar_Click(object sender, EventArgs e)
        {
            // Returns silently, without a message, when either combo has no selection.
            if (cmbUsuario.SelectedValue == null || cmbRegion.SelectedValue == null)
                return;
            // The cast works because MuestraServidores adds the ServidoresDto objects themselves.
            // The list shows them through DisplayMember NombreServidor.
            List<ServidoresDto> servidores = chlServidores.CheckedItems.Cast<ServidoresDto>().ToList();
            if (servidores.Count == 0)
            {
                MessageBox.Show("Marque al menos un servidor, por favor.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The region value is IdRegion and must fit a byte. Any result other than exactly "OK"
            // is shown as the error reason.
            string resultado = GrabaUsuarioServidores(cmbUsuario.SelectedValue.ToString(), Convert.ToByte(cmbRegion.SelectedValue), servidores);
            if (resultado == "OK")
            {
                Principal.Mensaje = new CuadroMensaje(true);
                Principal.Mensaje.ShowDialog();
                // Only the grid is refreshed, so the servers stay checked after saving.
                MuestraAsignados();
            }
            else
                MessageBox.Show("Hubo problemas en la grabacion \n Motivo: " + resultado + " \n Por favor informe del error al departamento de sistemas.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void UsuariosServidores_FormClosing(object sender, FormClosingEventArgs e)
        {
            // MenuBarras marks an opening from the menu bar and is reset here. Otherwise
            // SubMenuServidores.SMServidores must already exist to be shown.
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
        /// Da al usuario acceso a los servidores de la region que aun no tenia. Devuelve "OK" o el
        /// motivo del error.
        /// </summary>
        public static string GrabaUsuarioServidores(string pCodUsuario, byte pIdRegion, IEnumerable<ServidoresDto> pServidores)
        {
            // Each server becomes one row marked Activo. A null IP becomes an empty string before
            // trimming, and an empty input gives an empty list.
            List<UsuarioServidoresDto> datos = pServidores.Select(s => new UsuarioServidoresDto
            {
                CodUsuario = pCodUsuario.Trim(),
                IdRegion = pIdRegion,
                IdServidor = s.IdServidor,
                IpServidor = (s.IpServidor ?? "").Trim(),
                Activo = true
            }).ToList();
            return new UsuarioServidorManager().InsertUpdateUsurioServidores(datos);
        }

        private void MuestraAsignados()
        {
            // The projection fixes which columns appear and their order. The search text is
            // trimmed and false is passed along with it.
            dgvAsignados.DataSource = UtilFunciones.ConvertirListaDataTable(
                (_UsuarioServidorManager.ObtenerDatosUsuarioServidor(txtBusca.Text.Trim(), false) ?? new List<DatosUsuarioServidorDto>())
                .Select(u => new { u.CodUsuario, u.Nombre, u.NombreRegion, u.NombreServidor, u.IpServidor, u.Activo }));
            dgvAsignados.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        private void MuestraServidores()
        {
            // Clearing first means a missing or unparsable region leaves the list empty.
            chlServidores.Items.Clear();
            byte region;
            // Values outside 0–255 or not numeric, such as "300", fail the parse and load no
            // servers.
            if (cmbRegion.SelectedValue == null || !byte.TryParse(cmbRegion.SelectedValue.ToString(), out region))
                return;
            // Only servers marked Activo are offered; a null result adds none.
            foreach (ServidoresDto servidor in (_UsuarioServidorManager.ObtenerRegionServidores(region) ?? new List<ServidoresDto>()).Where(s => s.Activo))
                chlServidores.Items.Add(servidor);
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
            this.lblBusca = new Label();
            this.txtBusca = new TextBox();
            this.dgvAsignados = new DataGridView();
            this.gbxNuevo = new GroupBox();
            this.lblUsuario = new Label();
            this.cmbUsuario = new ComboBox();
            this.lblRegion = new Label();
            this.cmbRegion = new ComboBox();
            this.chlServidores = new CheckedListBox();
            this.btnGrabar = new Button();
            this.btnSalir = new Button();
            ((ISupportInitialize)(this.dgvAsignados)).BeginInit();
            this.gbxNuevo.SuspendLayout();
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
            this.lblTitulo.Text = "USUARIOS DE SERVIDORES";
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
            // lblBusca
            // 
            this.lblBusca.BackColor = Color.Transparent;
            this.lblBusca.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblBusca.Location = new Point(15, 45);
            this.lblBusca.Name = "lblBusca";
            this.lblBusca.Size = new Size(70, 22);
            this.lblBusca.TabIndex = 0;
            this.lblBusca.Text = "Buscar";
            // 
            // txtBusca
            // 
            this.txtBusca.CharacterCasing = CharacterCasing.Upper;
            this.txtBusca.Location = new Point(90, 43);
            this.txtBusca.Name = "txtBusca";
            this.txtBusca.Size = new Size(300, 20);
            this.txtBusca.TabIndex = 1;
            this.txtBusca.TextChanged += new EventHandler(this.txtBusca_TextChanged);
            // 
            // dgvAsignados
            // 
            this.dgvAsignados.AllowUserToAddRows = false;
            this.dgvAsignados.AllowUserToDeleteRows = false;
            this.dgvAsignados.BackgroundColor = Color.White;
            this.dgvAsignados.Location = new Point(15, 72);
            this.dgvAsignados.Name = "dgvAsignados";
            this.dgvAsignados.ReadOnly = true;
            this.dgvAsignados.RowHeadersWidth = 25;
            this.dgvAsignados.Size = new Size(770, 220);
            this.dgvAsignados.TabIndex = 2;
            // 
            // gbxNuevo
            // 
            this.gbxNuevo.BackColor = Color.Transparent;
            this.gbxNuevo.Controls.Add(this.lblUsuario);
            this.gbxNuevo.Controls.Add(this.cmbUsuario);
            this.gbxNuevo.Controls.Add(this.lblRegion);
            this.gbxNuevo.Controls.Add(this.cmbRegion);
            this.gbxNuevo.Controls.Add(this.chlServidores);
            this.gbxNuevo.Controls.Add(this.btnGrabar);
            this.gbxNuevo.Location = new Point(15, 300);
            this.gbxNuevo.Name = "gbxNuevo";
            this.gbxNuevo.Size = new Size(770, 170);
            this.gbxNuevo.TabIndex = 3;
            this.gbxNuevo.TabStop = false;
            this.gbxNuevo.Text = "Asignar servidores";
            // 
            // lblUsuario
            // 
            this.lblUsuario.Location = new Point(10, 25);
            this.lblUsuario.Name = "lblUsuario";
            this.lblUsuario.Size = new Size(60, 20);
            this.lblUsuario.TabIndex = 0;
            this.lblUsuario.Text = "Usuario";
            // 
            // cmbUsuario
            // 
            this.cmbUsuario.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbUsuario.Location = new Point(75, 22);
            this.cmbUsuario.Name = "cmbUsuario";
            this.cmbUsuario.Size = new Size(300, 21);
            this.cmbUsuario.TabIndex = 1;
            // 
            // lblRegion
            // 
            this.lblRegion.Location = new Point(10, 60);
            this.lblRegion.Name = "lblRegion";
            this.lblRegion.Size = new Size(60, 20);
            this.lblRegion.TabIndex = 2;
            this.lblRegion.Text = "Region";
            // 
            // cmbRegion
            // 
            this.cmbRegion.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbRegion.Location = new Point(75, 57);
            this.cmbRegion.Name = "cmbRegion";
            this.cmbRegion.Size = new Size(300, 21);
            this.cmbRegion.TabIndex = 3;
            // 
            // chlServidores
            // 
            this.chlServidores.CheckOnClick = true;
            this.chlServidores.DisplayMember = "NombreServidor";
            this.chlServidores.Location = new Point(395, 22);
            this.chlServidores.Name = "chlServidores";
            this.chlServidores.Size = new Size(360, 139);
            this.chlServidores.TabIndex = 4;
            // 
            // btnGrabar
            // 
            this.btnGrabar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnGrabar.Location = new Point(75, 110);
            this.btnGrabar.Name = "btnGrabar";
            this.btnGrabar.Size = new Size(110, 40);
            this.btnGrabar.TabIndex = 5;
            this.btnGrabar.Text = "&Grabar";
            this.btnGrabar.UseVisualStyleBackColor = true;
            this.btnGrabar.Click += new EventHandler(this.btnGrabar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSalir.Location = new Point(345, 480);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(110, 36);
            this.btnSalir.TabIndex = 4;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // UsuariosServidores
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Tile;
            this.ClientSize = new Size(800, 550);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblBusca);
            this.Controls.Add(this.txtBusca);
            this.Controls.Add(this.dgvAsignados);
            this.Controls.Add(this.gbxNuevo);
            this.Controls.Add(this.btnSalir);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UsuariosServidores";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.UsuariosServidores_FormClosing);
            this.Load += new EventHandler(this.UsuariosServidores_Load);
            ((ISupportInitialize)(this.dgvAsignados)).EndInit();
            this.gbxNuevo.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
