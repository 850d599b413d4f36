/*
 * Dialog that creates or edits a delivery zone together with its shipping cost in one branch. On
 * load it fills the branch combo from ZonaCostoManager and preselects the branch stored under the
 * configuration key "WC_SUC". When Modifica is set, it then overwrites the fields with the zone,
 * its branch and its cost, and locks the branch. On save it validates the description, the branch
 * and a decimal cost, then sends everything to InsertaUpdateZona, whose zero result means failure.
 * Codigo must hold an integer whenever Modifica is true, since both handlers parse it.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Soltenix.App.Controles;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

#endregion

namespace Soltenix.App.Formularios.Arboles
{
    /// <summary>
    /// Crea o modifica una zona de delivery y su costo de envio en una sucursal (arbol "Zonas") con
    /// ZonaCostoManager, que da el codigo a una zona nueva. La sucursal de una zona no se cambia:
    /// la zona se busca por codigo y sucursal.
    /// ArbolBase asigna Codigo y Modifica antes de mostrarlo, y vuelve a verse (recargado) cuando
    /// este se cierra.
    /// </summary>
    public class CreaZonas : Form
    {
        #region Atributos

        private readonly ZonaCostoManager _ZonaCostoManager;
        private readonly ConfiguracionManager _ConfiguracionManager;

        #endregion

        #region Controles

        private IContainer components = null;
        private Button botnClose;
        private GroupBox groupBox1;
        private Label lblCodigo;
        private TextBox txtCodigo;
        private Label lblDescripcion;
        private TextBox txtDescripcion;
        private Label lblSucursal;
        private ComboBox cmbSucursal;
        private Label lblCosto;
        private TextBox txtCosto;
        private CheckBox chkActivo;
        private Button btnGuardar;
        private Button btnSalir;

        #endregion

        public CreaZonas()
        {
            InitializeComponent();
            _ZonaCostoManager = new ZonaCostoManager();
            _ConfiguracionManager = new ConfiguracionManager();
        }

        public string Codigo { get; set; }
        public bool Modifica { get; set; }

        #region Eventos

        private void CreaZonas_Load(object sender, EventArgs e)
        {
            try
            {
                // The context is built from ConexionBDCOI's connection string and used only to
                // fetch the branch list; it is disposed before the rest of the load runs.
                using (EVNETECEntities contexto = new EVNETECEntities(ConexionBDCOI.CadenaConexion()))
                {
                    cmbSucursal.DataSource = _ZonaCostoManager.ObtieneDatosSucursales(contexto);
                }
                cmbSucursal.DisplayMember = "NombreSucursal";
                cmbSucursal.ValueMember = "CodSucursal";
                // A missing configuration value becomes an empty string, so a new zone starts with
                // the configured branch when it exists in the list.
                cmbSucursal.SelectedValue = _ConfiguracionManager.ObtieneValorConfig("WC_SUC") ?? string.Empty;

                // A new zone shows no code here, because the manager assigns it on save.
                if (!Modifica)
                    return;

                txtCodigo.Text = Codigo;
                // A non-numeric Codigo makes int.Parse throw, which the catch below reports as a
                // read error.
                ZonasDto zona = _ZonaCostoManager.ObtenerZonaPorId(int.Parse(Codigo));
                // If the zone is not found, the branch stays on the configured one and the cost
                // box stays empty.
                if (zona == null)
                    return;

                txtDescripcion.Text = zona.Descripcion;
                chkActivo.Checked = zona.Activo ?? false;
                cmbSucursal.SelectedValue = zona.CodSucursal;
                // Disabled after selecting the zone's branch, so the save sends the same branch
                // back.
                cmbSucursal.Enabled = false;
                ZonaCosto costo = _ZonaCostoManager.ObtenerZonaCostoPorId(zona.CodSucursal, zona.CodZona);
                // A missing cost row shows as 0.00. Invariant "0.00" turns 10.5 into "10.50",
                // which the invariant parse on save reads back unchanged.
                txtCosto.Text = (costo == null ? 0m : costo.Costo).ToString("0.00", CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                MuestraMensaje(false, "No se pudieron leer los datos.\n" + ex.Message);
            }
        }

        /// <summary>
        /// Sends 0 as the zone code when creating and the parsed Codigo when modifying. The text
        /// box is not used for the code, since it is empty for new zones.
        /// </summary>
        private void btnGuardar_Click(object sender, EventArgs e)
        {
            decimal costo;
            // SelectedValue is null when nothing in the combo is selected, for instance when the
            // branch list is empty.
            if (txtDescripcion.Text.Trim() == string.Empty || cmbSucursal.SelectedValue == null)
            {
                MuestraMensaje(false, "Ingrese la descripcion y elija la sucursal, por favor.");
                return;
            }
            // An empty box counts as "0". With NumberStyles.Number and the invariant culture, the
            // point is the decimal separator and a comma is read as a thousands separator, so
            // "10.50" parses to 10.50.
            if (!decimal.TryParse(txtCosto.Text.Trim() == string.Empty ? "0" : txtCosto.Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out costo))
            {
                MuestraMensaje(false, "El costo de envio debe ser un numero (por ejemplo 10.50).");
                txtCosto.Focus();
                return;
            }

            // Devuelve el codigo de la zona grabada, o 0 si fallo.
            int codigo = _ZonaCostoManager.InsertaUpdateZona(txtDescripcion.Text.Trim(), Modifica ? int.Parse(Codigo) : 0,
                                                             cmbSucursal.SelectedValue.ToString(), chkActivo.Checked, costo);
            // Any result other than 0 counts as success; the returned code itself is not used.
            if (codigo == 0)
            {
                MuestraMensaje(false, "Hubo problemas en la grabacion de la zona.");
                return;
            }

            MuestraMensaje(true, null);
            Close();
        }

        /// <summary>
        /// Wired only to txtCosto's KeyPress. The handling of each key is left to
        /// UtilFunciones.NumeroDecimal with the event arguments.
        /// </summary>
        private void txtDecimal_KeyPress(object sender, KeyPressEventArgs e)
        {
            UtilFunciones.NumeroDecimal(e);
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CreaZonas_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Se cierre como se cierre, el arbol vuelve a verse y se recarga.
            if (ArbolBase.ArbBase != null)
                ArbolBase.ArbBase.Visible = true;
        }

        #endregion

        /// <summary>
        /// Stores the box in the static Principal.Mensaje and waits for the user to close it before
        /// returning.
        /// </summary>
        private static void MuestraMensaje(bool pCorrecto, string pMensaje)
        {
            Principal.Mensaje = new CuadroMensaje(pCorrecto, pMensaje, false, null);
            Principal.Mensaje.ShowDialog();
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
        /// Both the code box and, in edit mode, the branch combo are read-only to the user. The
        /// DropDownList style stops free text in the combo. Enter and Esc map to Guardar and Salir.
        /// </summary>
        private void InitializeComponent()
        {
            this.botnClose = new Button();
            this.groupBox1 = new GroupBox();
            this.lblCodigo = new Label();
            this.txtCodigo = new TextBox();
            this.lblDescripcion = new Label();
            this.txtDescripcion = new TextBox();
            this.lblSucursal = new Label();
            this.cmbSucursal = new ComboBox();
            this.lblCosto = new Label();
            this.txtCosto = new TextBox();
            this.chkActivo = new CheckBox();
            this.btnGuardar = new Button();
            this.btnSalir = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.FromArgb(255, 190, 70);
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.botnClose.ForeColor = Color.WhiteSmoke;
            this.botnClose.Location = new Point(-1, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(361, 25);
            this.botnClose.TabIndex = 8;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "Crea/Modifica Zona       X ";
            this.botnClose.TextAlign = ContentAlignment.TopRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = Color.Transparent;
            this.groupBox1.Controls.Add(this.lblCodigo);
            this.groupBox1.Controls.Add(this.txtCodigo);
            this.groupBox1.Controls.Add(this.lblDescripcion);
            this.groupBox1.Controls.Add(this.txtDescripcion);
            this.groupBox1.Controls.Add(this.lblSucursal);
            this.groupBox1.Controls.Add(this.cmbSucursal);
            this.groupBox1.Controls.Add(this.lblCosto);
            this.groupBox1.Controls.Add(this.txtCosto);
            this.groupBox1.Controls.Add(this.chkActivo);
            this.groupBox1.Controls.Add(this.btnGuardar);
            this.groupBox1.Controls.Add(this.btnSalir);
            this.groupBox1.Location = new Point(12, 34);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(336, 198);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // lblCodigo
            // 
            this.lblCodigo.BackColor = Color.Transparent;
            this.lblCodigo.Location = new Point(6, 20);
            this.lblCodigo.Name = "lblCodigo";
            this.lblCodigo.Size = new Size(112, 20);
            this.lblCodigo.Text = "Código";
            this.lblCodigo.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtCodigo
            // 
            this.txtCodigo.CharacterCasing = CharacterCasing.Upper;
            this.txtCodigo.Enabled = false;
            this.txtCodigo.Location = new Point(124, 20);
            this.txtCodigo.MaxLength = 10;
            this.txtCodigo.Name = "txtCodigo";
            this.txtCodigo.Size = new Size(60, 20);
            this.txtCodigo.TabIndex = 0;
            // 
            // lblDescripcion
            // 
            this.lblDescripcion.BackColor = Color.Transparent;
            this.lblDescripcion.Location = new Point(6, 47);
            this.lblDescripcion.Name = "lblDescripcion";
            this.lblDescripcion.Size = new Size(112, 20);
            this.lblDescripcion.Text = "Descripción";
            this.lblDescripcion.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtDescripcion
            // 
            this.txtDescripcion.CharacterCasing = CharacterCasing.Upper;
            this.txtDescripcion.Location = new Point(124, 47);
            this.txtDescripcion.MaxLength = 200;
            this.txtDescripcion.Name = "txtDescripcion";
            this.txtDescripcion.Size = new Size(200, 20);
            this.txtDescripcion.TabIndex = 1;
            // 
            // lblSucursal
            // 
            this.lblSucursal.BackColor = Color.Transparent;
            this.lblSucursal.Location = new Point(6, 74);
            this.lblSucursal.Name = "lblSucursal";
            this.lblSucursal.Size = new Size(112, 20);
            this.lblSucursal.Text = "Sucursal";
            this.lblSucursal.TextAlign = ContentAlignment.MiddleRight;
            // 
            // cmbSucursal
            // 
            this.cmbSucursal.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSucursal.FormattingEnabled = true;
            this.cmbSucursal.Location = new Point(124, 74);
            this.cmbSucursal.Name = "cmbSucursal";
            this.cmbSucursal.Size = new Size(200, 21);
            this.cmbSucursal.TabIndex = 2;
            // 
            // lblCosto
            // 
            this.lblCosto.BackColor = Color.Transparent;
            this.lblCosto.Location = new Point(6, 101);
            this.lblCosto.Name = "lblCosto";
            this.lblCosto.Size = new Size(112, 20);
            this.lblCosto.Text = "Costo de envío";
            this.lblCosto.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtCosto
            // 
            this.txtCosto.CharacterCasing = CharacterCasing.Upper;
            this.txtCosto.Location = new Point(124, 101);
            this.txtCosto.MaxLength = 12;
            this.txtCosto.Name = "txtCosto";
            this.txtCosto.Size = new Size(80, 20);
            this.txtCosto.TabIndex = 3;
            this.txtCosto.TextAlign = HorizontalAlignment.Right;
            this.txtCosto.KeyPress += new KeyPressEventHandler(this.txtDecimal_KeyPress);
            // 
            // chkActivo
            // 
            this.chkActivo.AutoSize = true;
            this.chkActivo.BackColor = Color.Transparent;
            this.chkActivo.Checked = true;
            this.chkActivo.CheckState = CheckState.Checked;
            this.chkActivo.Location = new Point(124, 130);
            this.chkActivo.Name = "chkActivo";
            this.chkActivo.TabIndex = 4;
            this.chkActivo.Text = "Activo";
            this.chkActivo.UseVisualStyleBackColor = false;
            // 
            // btnGuardar
            // 
            this.btnGuardar.Location = new Point(73, 158);
            this.btnGuardar.Name = "btnGuardar";
            this.btnGuardar.Size = new Size(85, 26);
            this.btnGuardar.TabIndex = 5;
            this.btnGuardar.Text = "&Guardar";
            this.btnGuardar.UseVisualStyleBackColor = true;
            this.btnGuardar.Click += new EventHandler(this.btnGuardar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Location = new Point(178, 158);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(85, 26);
            this.btnSalir.TabIndex = 6;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // CreaZonas
            // 
            this.AcceptButton = this.btnGuardar;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.CancelButton = this.btnSalir;
            this.ClientSize = new Size(360, 254);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.groupBox1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreaZonas";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.CreaZonas_FormClosing);
            this.Load += new EventHandler(this.CreaZonas_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
