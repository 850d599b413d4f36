/*
 * Lists the delivery companies in a combo and loads the selected company's online payment methods,
 * inactive ones included, into a DataTable bound to the grid. Agregar inserts a new method from
 * the bottom box. Grabar cambios sends each grid row marked Modified as an update and stops at the
 * first failure. Both paths go through the static GrabaFormaPago, which normalizes the name and
 * company code and turns exceptions into a failed ResultadoDto. On success the table is reloaded,
 * which also clears the Modified marks; on close, Principal.MenuBarras decides whether the main
 * menu or the clients submenu comes back.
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

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Formas de pago en linea de cada empresa de delivery (SOLTENIX.FormaPagosOnline): las que la
    /// venta ofrece al cobrar un pedido de esa empresa. Agrega formas nuevas y cambia el nombre o
    /// el estado de las existentes.
    /// </summary>
    public class ConfigFormasPagoOnline : Form
    {
        #region Attributes

        /// <summary>
        /// Used only for reading; GrabaFormaPago creates its own manager.
        /// </summary>
        private readonly FormaPagosOnlineManager _FormaPagosOnlineManager;
        /// <summary>
        /// Rebuilt by CargaFormas on every company change or successful save, so a save never holds
        /// a reference to an older table.
        /// </summary>
        private DataTable _DtFormas;

        #endregion

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblEmpresa;
        private ComboBox cmbEmpresa;
        private DataGridView dgvFormas;
        private GroupBox gbxNueva;
        private Label lblNombre;
        private TextBox txtNombre;
        private CheckBox chkActivo;
        private Button btnAgregar;
        private Button btnGrabar;
        private Button btnSalir;

        public ConfigFormasPagoOnline()
        {
            InitializeComponent();
            _FormaPagosOnlineManager = new FormaPagosOnlineManager();
        }

        #region Eventos

        private void ConfigFormasPagoOnline_Load(object sender, EventArgs e)
        {
            List<AyudaBusquedaDto> empresas;
            try
            {
                // On failure the list is empty, so the combo has no selection, the grid stays
                // empty and Agregar refuses to save.
                empresas = new ClientesEmpresaDeliveryManager().AyudaBusqueda(true, false) ?? new List<AyudaBusquedaDto>();
            }
            catch (Exception ex)
            {
                MessageBox.Show("No se pudo leer las empresas de delivery.\n" + ex.Message, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
                empresas = new List<AyudaBusquedaDto>();
            }
            // Binding raises SelectedIndexChanged before ValueMember is set, when SelectedValue
            // would still be the whole anonymous item, so the handler is detached and CargaFormas
            // runs once afterwards.
            cmbEmpresa.SelectedIndexChanged -= cmbEmpresa_SelectedIndexChanged;
            cmbEmpresa.DataSource = empresas.Select(a => new { Codigo = a.Codigo.Trim(), Nombre = a.Codigo.Trim() + " - " + a.Nombre }).ToList();
            cmbEmpresa.DisplayMember = "Nombre";
            cmbEmpresa.ValueMember = "Codigo";
            cmbEmpresa.SelectedIndexChanged += cmbEmpresa_SelectedIndexChanged;
            CargaFormas();
        }

        private void cmbEmpresa_SelectedIndexChanged(object sender, EventArgs e)
        {
            CargaFormas();
        }

        private void btnAgregar_Click(object sender, EventArgs e)
        {
            if (cmbEmpresa.SelectedValue == null)
            {
                MessageBox.Show("No hay empresa de delivery elegida; registrela primero como cliente, por favor.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (txtNombre.Text.Trim() == string.Empty)
            {
                MessageBox.Show("Debe colocar el nombre de la forma de pago, por favor revise", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Id 0 makes GrabaFormaPago insert; the raw text is passed because GrabaFormaPago
            // trims and uppercases it.
            MuestraResultado(GrabaFormaPago(new FormaPagosOnlineDto { CodCliente = cmbEmpresa.SelectedValue.ToString(), FormaPagoOnlineId = 0, Nombre = txtNombre.Text, Activo = chkActivo.Checked }));
            txtNombre.Text = string.Empty;
        }

        private void btnGrabar_Click(object sender, EventArgs e)
        {
            // Pushes the value of the cell still being typed into its bound row.
            dgvFormas.EndEdit();
            // La fila editada queda Modified recien al terminar su edicion.
            BindingContext[_DtFormas].EndCurrentEdit();
            // Starts as success, so with no modified rows the user still sees the success box and
            // the grid reloads.
            ResultadoDto resultado = new ResultadoDto { Success = 0 };
            foreach (DataRow fila in _DtFormas.AsEnumerable().Where(r => r.RowState == DataRowState.Modified))
            {
                resultado = GrabaFormaPago(new FormaPagosOnlineDto
                {
                    CodCliente = cmbEmpresa.SelectedValue.ToString(),
                    FormaPagoOnlineId = fila.Field<int>("FormaPagoOnlineId"),
                    Nombre = fila.Field<string>("Nombre"),
                    Activo = fila.Field<bool>("Activo")
                });
                // Rows saved before the failure stay saved, but with no reload every row keeps its
                // Modified mark, so the next Grabar resends them too.
                if (resultado.Success != 0)
                    break;
            }
            MuestraResultado(resultado);
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ConfigFormasPagoOnline_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The flag picks which menu to restore and is cleared once the main menu is back.
            if (Principal.MenuBarras)
            {
                Principal.menuPrin.Enabled = true;
                MenuPrincipal.MPrincipal.Visible = true;
                Principal.MenuBarras = false;
            }
            else
                SubMenuClientes.SMClientes.Visible = true;
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Agrega la forma de pago (FormaPagoOnlineId 0) o cambia la existente. En Data vuelve su
        /// id; si no se grabo, Success es distinto de 0 y MensajeError dice por que.
        /// </summary>
        public static ResultadoDto GrabaFormaPago(FormaPagosOnlineDto pFormaPago)
        {
            // A blank name is rejected before any manager call.
            if (string.IsNullOrWhiteSpace(pFormaPago.Nombre))
                return new ResultadoDto { Success = -1, MensajeError = "La forma de pago necesita un nombre." };
            // Names are stored trimmed and uppercased, e.g. " tarjeta " is saved as "TARJETA".
            pFormaPago.Nombre = pFormaPago.Nombre.Trim().ToUpper();
            // A null company code becomes an empty string instead of failing on Trim.
            pFormaPago.CodCliente = (pFormaPago.CodCliente ?? "").Trim();
            try
            {
                FormaPagosOnlineManager manager = new FormaPagosOnlineManager();
                return pFormaPago.FormaPagoOnlineId == 0 ? manager.FormaPagosOnlineInsert(pFormaPago, true) : manager.FormaPagosOnlineUpdate(pFormaPago, true);
            }
            catch (Exception ex)
            {
                return new ResultadoDto { Success = -1, MensajeError = ex.Message };
            }
        }

        private void MuestraResultado(ResultadoDto pResultado)
        {
            // Success 0 means saved; reloading shows the stored names and clears the edit marks.
            if (pResultado.Success == 0)
            {
                Principal.Mensaje = new CuadroMensaje(true);
                Principal.Mensaje.ShowDialog();
                CargaFormas();
            }
            else
                MessageBox.Show("Hubo problemas en la grabacion \n Motivo: " + pResultado.MensajeError + " \n Por favor informe del error al departamento de sistemas.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void CargaFormas()
        {
            // A fresh table with fixed columns, so the grid column lookups below always find them.
            _DtFormas = new DataTable();
            _DtFormas.Columns.Add("FormaPagoOnlineId", typeof(int));
            _DtFormas.Columns.Add("Nombre", typeof(string));
            _DtFormas.Columns.Add("Activo", typeof(bool));
            // With no company selected the grid shows an empty table.
            if (cmbEmpresa.SelectedValue != null)
            {
                // Tambien las inactivas, para poder volver a activarlas.
                List<ListaFormaPagoOnilineDto> formas;
                try
                {
                    formas = _FormaPagosOnlineManager.ListaFormasPagoOniline(cmbEmpresa.SelectedValue.ToString(), false, false) ?? new List<ListaFormaPagoOnilineDto>();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("No se pudo leer las formas de pago.\n" + ex.Message, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    formas = new List<ListaFormaPagoOnilineDto>();
                }
                foreach (ListaFormaPagoOnilineDto forma in formas)
                    _DtFormas.Rows.Add(Convert.ToInt32(forma.Codigo), (forma.Nombre ?? "").Trim(), forma.Activo);
            }
            // Marks the loaded rows Unchanged; otherwise they would stay Added and the Modified
            // filter in btnGrabar_Click would never pick up user edits.
            _DtFormas.AcceptChanges();
            dgvFormas.DataSource = _DtFormas;
            // The grid auto-generates one column per DataTable column, which is why these name
            // lookups work.
            dgvFormas.Columns["FormaPagoOnlineId"].HeaderText = "Id";
            dgvFormas.Columns["FormaPagoOnlineId"].ReadOnly = true;
            dgvFormas.Columns["FormaPagoOnlineId"].Width = 50;
            dgvFormas.Columns["Nombre"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvFormas.Columns["Activo"].Width = 60;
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
        /// The new-method controls are grouped in gbxNueva; chkActivo starts checked, so new
        /// methods are active unless unticked.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblEmpresa = new Label();
            this.cmbEmpresa = new ComboBox();
            this.dgvFormas = new DataGridView();
            this.gbxNueva = new GroupBox();
            this.lblNombre = new Label();
            this.txtNombre = new TextBox();
            this.chkActivo = new CheckBox();
            this.btnAgregar = new Button();
            this.btnGrabar = new Button();
            this.btnSalir = new Button();
            ((ISupportInitialize)(this.dgvFormas)).BeginInit();
            this.gbxNueva.SuspendLayout();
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
            this.lblTitulo.Text = "FORMAS DE PAGO EN LINEA";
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
            // lblEmpresa
            // 
            this.lblEmpresa.BackColor = Color.Transparent;
            this.lblEmpresa.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblEmpresa.Location = new Point(15, 45);
            this.lblEmpresa.Name = "lblEmpresa";
            this.lblEmpresa.Size = new Size(75, 22);
            this.lblEmpresa.TabIndex = 0;
            this.lblEmpresa.Text = "Empresa";
            // 
            // cmbEmpresa
            // 
            this.cmbEmpresa.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbEmpresa.Location = new Point(95, 43);
            this.cmbEmpresa.Name = "cmbEmpresa";
            this.cmbEmpresa.Size = new Size(490, 21);
            this.cmbEmpresa.TabIndex = 1;
            // 
            // dgvFormas
            // 
            this.dgvFormas.AllowUserToAddRows = false;
            this.dgvFormas.AllowUserToDeleteRows = false;
            this.dgvFormas.BackgroundColor = Color.White;
            this.dgvFormas.Location = new Point(15, 75);
            this.dgvFormas.Name = "dgvFormas";
            this.dgvFormas.RowHeadersWidth = 25;
            this.dgvFormas.Size = new Size(570, 230);
            this.dgvFormas.TabIndex = 2;
            // 
            // gbxNueva
            // 
            this.gbxNueva.BackColor = Color.Transparent;
            this.gbxNueva.Controls.Add(this.lblNombre);
            this.gbxNueva.Controls.Add(this.txtNombre);
            this.gbxNueva.Controls.Add(this.chkActivo);
            this.gbxNueva.Controls.Add(this.btnAgregar);
            this.gbxNueva.Location = new Point(15, 312);
            this.gbxNueva.Name = "gbxNueva";
            this.gbxNueva.Size = new Size(570, 60);
            this.gbxNueva.TabIndex = 3;
            this.gbxNueva.TabStop = false;
            this.gbxNueva.Text = "Nueva forma de pago";
            // 
            // lblNombre
            // 
            this.lblNombre.Location = new Point(10, 26);
            this.lblNombre.Name = "lblNombre";
            this.lblNombre.Size = new Size(55, 20);
            this.lblNombre.TabIndex = 0;
            this.lblNombre.Text = "Nombre";
            // 
            // txtNombre
            // 
            this.txtNombre.CharacterCasing = CharacterCasing.Upper;
            this.txtNombre.Location = new Point(70, 23);
            this.txtNombre.MaxLength = 100;
            this.txtNombre.Name = "txtNombre";
            this.txtNombre.Size = new Size(280, 20);
            this.txtNombre.TabIndex = 1;
            // 
            // chkActivo
            // 
            this.chkActivo.Checked = true;
            this.chkActivo.CheckState = CheckState.Checked;
            this.chkActivo.Location = new Point(360, 23);
            this.chkActivo.Name = "chkActivo";
            this.chkActivo.Size = new Size(70, 22);
            this.chkActivo.TabIndex = 2;
            this.chkActivo.Text = "Activo";
            // 
            // btnAgregar
            // 
            this.btnAgregar.Location = new Point(440, 19);
            this.btnAgregar.Name = "btnAgregar";
            this.btnAgregar.Size = new Size(120, 28);
            this.btnAgregar.TabIndex = 3;
            this.btnAgregar.Text = "&Agregar";
            this.btnAgregar.UseVisualStyleBackColor = true;
            this.btnAgregar.Click += new EventHandler(this.btnAgregar_Click);
            // 
            // btnGrabar
            // 
            this.btnGrabar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnGrabar.Location = new Point(160, 385);
            this.btnGrabar.Name = "btnGrabar";
            this.btnGrabar.Size = new Size(140, 38);
            this.btnGrabar.TabIndex = 4;
            this.btnGrabar.Text = "&Grabar cambios";
            this.btnGrabar.UseVisualStyleBackColor = true;
            this.btnGrabar.Click += new EventHandler(this.btnGrabar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSalir.Location = new Point(320, 385);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(110, 38);
            this.btnSalir.TabIndex = 5;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // ConfigFormasPagoOnline
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Tile;
            this.ClientSize = new Size(600, 460);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblEmpresa);
            this.Controls.Add(this.cmbEmpresa);
            this.Controls.Add(this.dgvFormas);
            this.Controls.Add(this.gbxNueva);
            this.Controls.Add(this.btnGrabar);
            this.Controls.Add(this.btnSalir);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigFormasPagoOnline";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.ConfigFormasPagoOnline_FormClosing);
            this.Load += new EventHandler(this.ConfigFormasPagoOnline_Load);
            ((ISupportInitialize)(this.dgvFormas)).EndInit();
            this.gbxNueva.ResumeLayout(false);
            this.gbxNueva.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
