/*
 * Lets the user create or edit one server: name, IP, optional region, central flag and active
 * flag. Load first binds the region combo to the RegionesManager list, then either takes a new
 * code from ServidoresManager or reads the server named by Codigo and copies its fields into the
 * controls. btnGuardar_Click builds a ServidoresDto from the controls and sends it in a single
 * insert-or-update call, closing only when the answer is "OK". Codigo and Modifica are set by the
 * caller before Load. Every exit goes through Close, which makes ArbolBase.ArbBase visible again.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Soltenix.App.Controles;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Arboles;

#endregion

namespace Soltenix.App.Formularios.Arboles
{
    /// <summary>
    /// Crea o modifica un servidor (arbol "Servidores") con ServidoresManager: nombre, IP, region
    /// (RegionesManager), si es el central y si esta activo.
    /// ArbolBase asigna Codigo y Modifica antes de mostrarlo, y vuelve a verse (recargado) cuando
    /// este se cierra.
    /// </summary>
    public class CreaServidores : Form
    {
        #region Atributos

        private readonly ServidoresManager _ServidoresManager;
        /// <summary>
        /// Used only to fill the region combo; the server itself is read and saved through
        /// _ServidoresManager.
        /// </summary>
        private readonly RegionesManager _RegionesManager;

        #endregion

        #region Controles

        private IContainer components = null;
        private Button botnClose;
        private GroupBox groupBox1;
        private Label lblCodigo;
        private TextBox txtCodigo;
        private Label lblDescripcion;
        private TextBox txtDescripcion;
        private Label lblIpServidor;
        private TextBox txtIpServidor;
        private Label lblRegion;
        private ComboBox cmbRegion;
        private CheckBox chkCentral;
        private CheckBox chkActivo;
        private Button btnGuardar;
        private Button btnSalir;

        #endregion

        public CreaServidores()
        {
            InitializeComponent();
            _ServidoresManager = new ServidoresManager();
            _RegionesManager = new RegionesManager();
        }

        public string Codigo { get; set; }
        public bool Modifica { get; set; }

        #region Eventos

        private void CreaServidores_Load(object sender, EventArgs e)
        {
            try
            {
                // The combo is bound before any branch, so both new and edited servers can pick a
                // region. It must be filled before SelectedValue is set further down, or there is
                // nothing to select.
                cmbRegion.DataSource = _RegionesManager.FiltrarRegiones<RegionesDto>(string.Empty, true);
                cmbRegion.DisplayMember = "NombreRegion";
                cmbRegion.ValueMember = "IdRegion";

                // A new server only needs its code. The remaining boxes keep their designer
                // defaults: empty text, Central unchecked, Activo checked.
                if (!Modifica)
                {
                    txtCodigo.Text = _ServidoresManager.ObtieneCodigoServidor().ToString();
                    return;
                }

                txtCodigo.Text = Codigo;
                // El filtro por codigo busca con LIKE: se toma el que coincide exactamente.
                ServidoresDto servidor = (_ServidoresManager.FiltrarServidores<ServidoresDto>(Codigo, false) ?? new List<ServidoresDto>())
                    .FirstOrDefault(s => s.IdServidor.ToString() == Codigo.Trim());
                // The exact comparison keeps server 1 for code "1" and drops a 10 or 12 the filter
                // might also return. With no match the boxes stay empty.
                if (servidor == null)
                    return;

                txtDescripcion.Text = servidor.NombreServidor;
                txtIpServidor.Text = servidor.IpServidor;
                // An empty string matches no IdRegion in the list, so the combo shows no region.
                // On save its SelectedValue is then null and IdRegion goes out as null.
                cmbRegion.SelectedValue = servidor.IdRegion.HasValue ? servidor.IdRegion.Value.ToString() : string.Empty;
                chkCentral.Checked = servidor.Central;
                chkActivo.Checked = servidor.Activo;
            }
            catch (Exception ex)
            {
                MuestraMensaje(false, "No se pudieron leer los datos.\n" + ex.Message);
            }
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            // Name and IP are both required. The IP is only checked for being non-blank, not for
            // its format.
            if (txtDescripcion.Text.Trim() == string.Empty || txtIpServidor.Text.Trim() == string.Empty)
            {
                MuestraMensaje(false, "Ingrese el nombre y la direccion IP del servidor, por favor.");
                return;
            }

            // txtCodigo holds the code put there by Load, so byte.Parse turns it back into the
            // byte IdServidor. A region value of "3" becomes IdRegion 3.
            string respuesta = _ServidoresManager.InsertUpdateServidor(new ServidoresDto
            {
                IdServidor = byte.Parse(txtCodigo.Text.Trim()),
                NombreServidor = txtDescripcion.Text.Trim(),
                IpServidor = txtIpServidor.Text.Trim(),
                IdRegion = cmbRegion.SelectedValue == null ? (byte?)null : byte.Parse(cmbRegion.SelectedValue.ToString()),
                Central = chkCentral.Checked,
                Activo = chkActivo.Checked
            });
            // Any answer other than "OK" is the manager's reason. The form stays open so the user
            // can correct and retry.
            if (respuesta != "OK")
            {
                MuestraMensaje(false, "Hubo problemas en la grabacion.\nMotivo: " + respuesta);
                return;
            }

            MuestraMensaje(true, null);
            Close();
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CreaServidores_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Se cierre como se cierre, el arbol vuelve a verse y se recarga.
            if (ArbolBase.ArbBase != null)
                ArbolBase.ArbBase.Visible = true;
        }

        #endregion

        private static void MuestraMensaje(bool pCorrecto, string pMensaje)
        {
            Principal.Mensaje = new CuadroMensaje(pCorrecto, pMensaje, false, null);
            // The message box is stored in the shared Principal.Mensaje slot. ShowDialog blocks
            // until it is dismissed.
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

        private void InitializeComponent()
        {
            this.botnClose = new Button();
            this.groupBox1 = new GroupBox();
            this.lblCodigo = new Label();
            this.txtCodigo = new TextBox();
            this.lblDescripcion = new Label();
            this.txtDescripcion = new TextBox();
            this.lblIpServidor = new Label();
            this.txtIpServidor = new TextBox();
            this.lblRegion = new Label();
            this.cmbRegion = new ComboBox();
            this.chkCentral = new CheckBox();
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
            this.botnClose.TabIndex = 9;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "Crea/Modifica Servidor       X ";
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
            this.groupBox1.Controls.Add(this.lblIpServidor);
            this.groupBox1.Controls.Add(this.txtIpServidor);
            this.groupBox1.Controls.Add(this.lblRegion);
            this.groupBox1.Controls.Add(this.cmbRegion);
            this.groupBox1.Controls.Add(this.chkCentral);
            this.groupBox1.Controls.Add(this.chkActivo);
            this.groupBox1.Controls.Add(this.btnGuardar);
            this.groupBox1.Controls.Add(this.btnSalir);
            this.groupBox1.Location = new Point(12, 34);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(336, 222);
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
            this.txtCodigo.MaxLength = 3;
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
            this.lblDescripcion.Text = "Nombre";
            this.lblDescripcion.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtDescripcion
            // 
            this.txtDescripcion.CharacterCasing = CharacterCasing.Upper;
            this.txtDescripcion.Location = new Point(124, 47);
            this.txtDescripcion.MaxLength = 100;
            this.txtDescripcion.Name = "txtDescripcion";
            this.txtDescripcion.Size = new Size(200, 20);
            this.txtDescripcion.TabIndex = 1;
            // 
            // lblIpServidor
            // 
            this.lblIpServidor.BackColor = Color.Transparent;
            this.lblIpServidor.Location = new Point(6, 74);
            this.lblIpServidor.Name = "lblIpServidor";
            this.lblIpServidor.Size = new Size(112, 20);
            this.lblIpServidor.Text = "Dirección IP";
            this.lblIpServidor.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtIpServidor
            // 
            this.txtIpServidor.CharacterCasing = CharacterCasing.Upper;
            this.txtIpServidor.Location = new Point(124, 74);
            this.txtIpServidor.MaxLength = 50;
            this.txtIpServidor.Name = "txtIpServidor";
            this.txtIpServidor.Size = new Size(200, 20);
            this.txtIpServidor.TabIndex = 2;
            // 
            // lblRegion
            // 
            this.lblRegion.BackColor = Color.Transparent;
            this.lblRegion.Location = new Point(6, 101);
            this.lblRegion.Name = "lblRegion";
            this.lblRegion.Size = new Size(112, 20);
            this.lblRegion.Text = "Región";
            this.lblRegion.TextAlign = ContentAlignment.MiddleRight;
            // 
            // cmbRegion
            // 
            this.cmbRegion.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbRegion.FormattingEnabled = true;
            this.cmbRegion.Location = new Point(124, 101);
            this.cmbRegion.Name = "cmbRegion";
            this.cmbRegion.Size = new Size(200, 21);
            this.cmbRegion.TabIndex = 3;
            // 
            // chkCentral
            // 
            this.chkCentral.AutoSize = true;
            this.chkCentral.BackColor = Color.Transparent;
            this.chkCentral.Location = new Point(124, 130);
            this.chkCentral.Name = "chkCentral";
            this.chkCentral.TabIndex = 4;
            this.chkCentral.Text = "Servidor central";
            this.chkCentral.UseVisualStyleBackColor = false;
            // 
            // chkActivo
            // 
            this.chkActivo.AutoSize = true;
            this.chkActivo.BackColor = Color.Transparent;
            this.chkActivo.Checked = true;
            this.chkActivo.CheckState = CheckState.Checked;
            this.chkActivo.Location = new Point(124, 154);
            this.chkActivo.Name = "chkActivo";
            this.chkActivo.TabIndex = 5;
            this.chkActivo.Text = "Activo";
            this.chkActivo.UseVisualStyleBackColor = false;
            // 
            // btnGuardar
            // 
            this.btnGuardar.Location = new Point(73, 182);
            this.btnGuardar.Name = "btnGuardar";
            this.btnGuardar.Size = new Size(85, 26);
            this.btnGuardar.TabIndex = 6;
            this.btnGuardar.Text = "&Guardar";
            this.btnGuardar.UseVisualStyleBackColor = true;
            this.btnGuardar.Click += new EventHandler(this.btnGuardar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Location = new Point(178, 182);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(85, 26);
            this.btnSalir.TabIndex = 7;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // CreaServidores
            // 
            this.AcceptButton = this.btnGuardar;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.CancelButton = this.btnSalir;
            this.ClientSize = new Size(360, 278);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.groupBox1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreaServidores";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.CreaServidores_FormClosing);
            this.Load += new EventHandler(this.CreaServidores_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
