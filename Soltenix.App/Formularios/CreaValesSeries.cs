/*
 * Runs a small dialog that creates or edits one four-character series code and its Activo flag in
 * the local database. In edit mode, Load fills the box through ValesSeriesManager and then runs
 * the same length check used when the box loses focus. That check is what enables Grabar. Grabar
 * asks for confirmation, stamps the record with the server date, saves it locally and can mirror
 * it to the web service. The form closes after a confirmed save, and every close path makes the
 * base tree view visible again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Soltenix.App.Formularios.Arboles;
using Soltenix.App.Controles;
using System.Linq;
using Soltenix.Gestor.Managers;
using Soltenix.Gestor.Interfaces.Services;
using Soltenix.Poco.Modelos;
using Soltenix.Gestor.Services;

namespace Soltenix.App.Formularios
{ 
    /// <summary>
    /// Creates or edits a series in the local database. When Principal.WL_VALE_WEBAPI is set, it
    /// also sends the series to the voucher web service.
    /// </summary>
    public class CreaValesSeries : Form
    {

        /// <summary>
        /// Created in the constructor and used by Load for the edit-mode lookup and by Grabar for
        /// the save.
        /// </summary>
        private ValesSeriesManager _ValesSeriesManager;
        private ConfiguracionManager _ConfiguracionManager;
        /// <summary>
        /// Built from Principal.WURL_WEBAP_VALE and called only from Grabar.
        /// </summary>
        IValesWebApiServices _ValesWebApiServices;
        public static CreaValesSeries CreaSeries;
        private string serie1;

        private IContainer components;
        private GroupBox groupBox1;
        private Button btnCancelar;
        private Button btnGrabar;
        private TextBox txtSerie;
        internal Label label4;
        internal Label label11;
        private CheckBox chkActivo;
        private Button botnClose;

        private bool Cancelar = true;

        #region [ - - Data Members - - ]
        public CreaValesSeries()
        {
            InitializeComponent();
            // The static field always refers to the most recently constructed instance.
            CreaSeries = this;
            _ValesSeriesManager = new ValesSeriesManager();
            _ConfiguracionManager = new ConfiguracionManager();
            // The web client is built even when WL_VALE_WEBAPI is off. Grabar checks the flag
            // before using it.
            _ValesWebApiServices = new ValesWebApiServices(Principal.WURL_WEBAP_VALE, 0);
        }

        /// <summary>
        /// Codigo is the filter key for the edit-mode lookup. Set Codigo and Modifica before the
        /// form loads, because Load reads them only once.
        /// </summary>
        public string Codigo { get; set; }
        public bool Modifica { get; set; }

        #endregion
        #region [ - - Funciones - - ]


        private void Crea_Vales_Series_Load(object sender, EventArgs e)
        {
            Cancelar = true;
            // In edit mode the series is read from the local database and the first match is used.
            // If there is no match the box stays empty, and the Leave check below disables Grabar
            // with a warning.
            if (Modifica)
            {
                // Locked in edit mode, so only the Activo flag can change on an existing series.
                txtSerie.Enabled = false;
                var datos = _ValesSeriesManager.FiltrarValesSeries<ValesSeriesDto>(Codigo, false);
                ValesSeriesDto baseData = datos.FirstOrDefault();
                if (baseData != null)
                {
                    txtSerie.Text = baseData.CodReferencia;
                    if (baseData.Activo)
                    {
                        chkActivo.Checked = true;
                    }
                    else
                    {
                        chkActivo.Checked = false;
                    }
                }

                // Called directly because the designer starts Grabar disabled. A loaded code such
                // as "AB12" enables it here without the user touching the box.
                txtDescripcion_Leave(sender, e);
            }
            // Keeps the code as it was when the form loaded; it is empty in create mode.
            serie1 = txtSerie.Text;
        }

        private void Crea_Vales_Series_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs however the form closes, so the base tree view becomes visible again.
            ArbolBase.ArbBase.Visible = true;
        }

        #endregion

        private void txtDescripcion_Leave(object sender, EventArgs e)
        {
            // Example: "AB" fails, disables Grabar and shows the warning, while "AB12" passes.
            // MaxLength 4 blocks longer input, and CharacterCasing.Upper turns typed letters into
            // capitals.
            if (txtSerie.Text != "" & txtSerie.Text.Length ==  4 )
            {
                btnGrabar.Enabled = true;
            }
            else
            {
                btnGrabar.Enabled = false;
                MessageBox.Show("Debe llenar la serie y deben ser igual a longitud 4");
            }
        }
        private void btnGrabar_Click(object sender, EventArgs e)
        {
            // There is no separate validation here. Grabar is enabled only after the Leave check
            // has seen a four-character code.
            if (System.Windows.Forms.MessageBox.Show("Esta seguro de realizar la Operación?.", "Mensaje al Usuario", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
            {
                return;
            }
            // Read once, before either save, so the whole operation uses one server timestamp.
            DateTime Fecha = _ConfiguracionManager.FechaServidor();
           
            // The trimmed code is saved. The same trimmed value goes to the web service below.
            string Mensaje = _ValesSeriesManager.InsertUpdateTipoValesSeries(txtSerie.Text.Trim(),Fecha,chkActivo.Checked);
            // The manager returns "OK" on success; any other string is the error text shown to the
            // user.
            if (Mensaje == "OK")
            {
                Principal.Mensaje = new CuadroMensaje(true);
                Principal.Mensaje.ShowDialog();
            }
            else
            {
                MessageBox.Show("Hubo problemas en la grabacion \n Motivo: " + Mensaje + " \n Por favor informe del error al departamento de sistemas.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // Runs only when the local save returned OK. Both stores receive the same server
            // Fecha.
            if (Principal.WL_VALE_WEBAPI && Mensaje == "OK")
            {
                ValesSeriesDto SeriesDto = new ValesSeriesDto
                {
                    CodReferencia = txtSerie.Text.Trim(),
                    Fecha = Fecha,
                    Activo = chkActivo.Checked

                };

                // The web reply is discarded. The success dialog has already been shown based on
                // the local save alone.
                _ValesWebApiServices.InsertSerieVale(Principal.WTOKEN_API_VALE, SeriesDto,false);
            }
            
            Cancelar = false;

            // The form closes after every confirmed save attempt, whether it succeeded or failed.
            this.Close();
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Releases designer components only when disposing from code; base.Dispose runs in every
        /// case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up txtSerie for four upper-case characters, starts Grabar disabled and Activo
        /// checked, and removes the control box, so the form closes only through Grabar, Cancelar
        /// or the title button.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CreaValesSeries));
            this.groupBox1 = new GroupBox();
            this.chkActivo = new CheckBox();
            this.btnCancelar = new Button();
            this.btnGrabar = new Button();
            this.txtSerie = new TextBox();
            this.label4 = new Label();
            this.label11 = new Label();
            this.botnClose = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = Color.Transparent;
            this.groupBox1.Controls.Add(this.chkActivo);
            this.groupBox1.Controls.Add(this.btnCancelar);
            this.groupBox1.Controls.Add(this.btnGrabar);
            this.groupBox1.Controls.Add(this.txtSerie);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Location = new Point(12, 36);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(213, 122);
            this.groupBox1.TabIndex = 70;
            this.groupBox1.TabStop = false;
            // 
            // chkActivo
            // 
            this.chkActivo.AutoSize = true;
            this.chkActivo.BackColor = Color.Transparent;
            this.chkActivo.Checked = true;
            this.chkActivo.CheckState = CheckState.Checked;
            this.chkActivo.Location = new Point(73, 54);
            this.chkActivo.Name = "chkActivo";
            this.chkActivo.Size = new Size(56, 17);
            this.chkActivo.TabIndex = 71;
            this.chkActivo.Text = "&Activo";
            this.chkActivo.UseVisualStyleBackColor = false;
            // 
            // btnCancelar
            // 
            this.btnCancelar.Location = new Point(128, 90);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new Size(75, 23);
            this.btnCancelar.TabIndex = 72;
            this.btnCancelar.Text = "&Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = true;
            this.btnCancelar.Click += new EventHandler(this.btnCancelar_Click);
            // 
            // btnGrabar
            // 
            this.btnGrabar.Enabled = false;
            this.btnGrabar.Location = new Point(12, 90);
            this.btnGrabar.Name = "btnGrabar";
            this.btnGrabar.Size = new Size(75, 23);
            this.btnGrabar.TabIndex = 71;
            this.btnGrabar.Text = "&Grabar";
            this.btnGrabar.UseVisualStyleBackColor = true;
            this.btnGrabar.Click += new EventHandler(this.btnGrabar_Click);
            // 
            // txtSerie
            // 
            this.txtSerie.CharacterCasing = CharacterCasing.Upper;
            this.txtSerie.Location = new Point(73, 24);
            this.txtSerie.MaxLength = 4;
            this.txtSerie.Name = "txtSerie";
            this.txtSerie.Size = new Size(37, 20);
            this.txtSerie.TabIndex = 67;
            this.txtSerie.Leave += new EventHandler(this.txtDescripcion_Leave);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new Point(38, 27);
            this.label4.Margin = new Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(31, 13);
            this.label4.TabIndex = 69;
            this.label4.Text = "Serie";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = Color.Transparent;
            this.label11.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = Color.DarkBlue;
            this.label11.Location = new Point(115, 28);
            this.label11.Margin = new Padding(2, 0, 2, 0);
            this.label11.Name = "label11";
            this.label11.Size = new Size(13, 16);
            this.label11.TabIndex = 68;
            this.label11.Text = "*";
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
            this.botnClose.Size = new Size(237, 25);
            this.botnClose.TabIndex = 116;
            this.botnClose.Text = "Crea/Modifica Series       X ";
            this.botnClose.TextAlign = ContentAlignment.TopRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // CreaValesSeries
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(236, 164);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.groupBox1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreaValesSeries";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.Crea_Vales_Series_FormClosing);
            this.Load += new EventHandler(this.Crea_Vales_Series_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
