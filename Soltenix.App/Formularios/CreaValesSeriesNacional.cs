/*
 * Runs the same series dialog as the local form, but reads and writes the record only through the
 * voucher web service. When the form is first shown in edit mode, it fetches the record by Codigo,
 * turns the JSON Data into ValesSeriesDto and runs the length check that enables Grabar. Both
 * modes then call FuncionesWin.HabilitarMenus. Grabar checks that the code is present, asks for
 * confirmation, stamps the record with the server date and posts it, then sets Correcto from the
 * service's Success value. Grabar does not close the form, so the caller can read Correcto
 * afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Soltenix.App.Formularios.Arboles;
using Soltenix.App.Controles;
using Soltenix.Gestor.Managers;
using Soltenix.Gestor.Interfaces.Services;
using Soltenix.Poco.Modelos;
using Soltenix.Comun.Json;
using Soltenix.Gestor.Services;
using Soltenix.App.AppCode;
using Soltenix.App.Enumeradores;

namespace Soltenix.App.Formularios
{ 
   /// <summary>
   /// Creates or edits a series only through the voucher web service. After Grabar, Correcto tells
   /// the caller whether the service accepted the record.
   /// </summary>
   public class CreaValesSeriesNacional : Form
   {

        private ConfiguracionManager _ConfiguracionManager;
        IValesWebApiServices _ValesWebApiServices;
        public static CreaValesSeries CreaSeries;

        private IContainer components;
        private GroupBox groupBox1;
        private TextBox txtSerie;
        internal Label label4;
        internal Label label11;
        private CheckBox chkActivo;
        /// <summary>
        /// The three buttons are public here, unlike in the local form, so code holding the form
        /// can reach them.
        /// </summary>
        public Button btnCancelar;
        public Button btnGrabar;
        public Button botnClose;

        #region [ - - Data Members - - ]
        public CreaValesSeriesNacional()
        {
            InitializeComponent();
            _ConfiguracionManager = new ConfiguracionManager();
            // One client per form serves both the edit-mode fetch and the save.
            _ValesWebApiServices = new ValesWebApiServices(Principal.WURL_WEBAP_VALE, 0);
        }


        /// <summary>
        /// Grabar sets this to true only when the service returns Success 0. ValidarDatos sets it
        /// to false when the code is empty. Until then it keeps its default of false.
        /// </summary>
        public bool Correcto { get; set; }
        public string Codigo { get; set; }
        public bool Modifica { get; set; }

        /// <summary>
        /// Filled only in edit mode from the service's JSON. Grabar builds a new DTO instead of
        /// updating this one.
        /// </summary>
        public ValesSeriesDto ValesSeriesDto { get; set; }

        #endregion
        #region [ - - Funciones - - ]
        /// <summary>
        /// Handles Shown, which fires after the form is first displayed, so a load error appears
        /// with the form already on screen.
        /// </summary>
        private void CreaValesSeriesNacional_Shown(object sender, EventArgs e)
        {
            try
            {
                // In edit mode the code cannot be changed, and the record is fetched from the
                // service by Codigo. Any exception while loading ends in the message box below,
                // and the form stays open.
                if (Modifica)
                {
                    txtSerie.ReadOnly = true;

                    // The action code is the EnumeradosWebApiAccion value cast to int. The token
                    // is the same one used for saving.
                    ResultadoDto _ResultadoDto = _ValesWebApiServices.ObtieneValesSeries((int)EnumeradosWebApiAccion.ObtieneValesSeriesPorBd, Principal.WTOKEN_API_VALE, Codigo, true);

                    // If _ResultadoDto is null, or deserializing yields null, the following lines
                    // throw, and the catch shows the exception text.
                    ValesSeriesDto = SerializarJson.DesSerializar<ValesSeriesDto>(_ResultadoDto.Data);

                    txtSerie.Text = ValesSeriesDto.CodReferencia;
                    
                    if (ValesSeriesDto.Activo)
                    {
                        chkActivo.Checked = true;
                    }
                    else
                    {
                        chkActivo.Checked = false;
                    }

                    // Called directly so a loaded four-character code enables Grabar, which the
                    // designer starts disabled. A loaded code of another length shows the warning
                    // instead.
                    txtDescripcion_Leave(sender,e);
                }
                // Runs in both create and edit mode, after any loading.
                FuncionesWin.HabilitarMenus();
            }
            catch (Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message);
            }
        }

        private void Crea_Vales_Series_Load(object sender, EventArgs e)
        {
        }

        private void Crea_Vales_Series_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        #endregion

        private void txtDescripcion_Leave(object sender, EventArgs e)
        {
            // The code must be exactly four characters. MaxLength is 4, so only a shorter code can
            // fail, and an empty box fails the length test too.
            if (txtSerie.Text != "" & txtSerie.Text.Length ==  4 )
            {
                btnGrabar.Enabled = true;
            }
            else
            {
                btnGrabar.Enabled = false;
                // Shown on every exit from the box while the code is short, including when it is
                // empty.
                MessageBox.Show("Debe llenar la serie y deben ser igual a longitud 4");
            }
        }
        private void btnGrabar_Click(object sender, EventArgs e)
        {
            // Runs before the confirmation, so an empty code never reaches the Yes/No question.
            if (!ValidarDatos())
            {
                return;
            }

            if (System.Windows.Forms.MessageBox.Show("Esta seguro de realizar la Operación?.", "Mensaje al Usuario", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
            {
                return;
            }

                // The timestamp comes from the server through ConfiguracionManager, not from the
                // workstation clock.
                DateTime Fecha = _ConfiguracionManager.FechaServidor();

                ResultadoDto _ResultadoDto = null;
        
                // Created or edited, the record has the same shape: trimmed code, server date and
                // the current Activo state.
                ValesSeriesDto SeriesDto = new ValesSeriesDto
                {
                    CodReferencia = txtSerie.Text.Trim(),
                    Fecha = Fecha,
                   Activo = chkActivo.Checked

                };

                // The same insert call serves both create and edit mode, with the same third
                // argument the local form passes.
                _ResultadoDto = _ValesWebApiServices.InsertSerieVale(Principal.WTOKEN_API_VALE,SeriesDto, false);

                // Success == 0 means the service accepted the record.
                if (_ResultadoDto != null && _ResultadoDto.Success == 0)
                {
                    Correcto = true;

                    // The success dialog is modal, so Grabar returns only after the user closes
                    // it.
                    Principal.Mensaje = new CuadroMensaje(true);
                    Principal.Mensaje.ShowDialog();
                }
                else
                {
                   Correcto = false;
                    // A null result sets Correcto to false and shows no message.
                    if (_ResultadoDto != null)
                        MessageBox.Show("Hubo problemas en la grabacion \n Motivo: " + _ResultadoDto.MensajeError + " \n Por favor informe del error al departamento de sistemas.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only checks that the code is present. The four-character rule is kept by Grabar staying
        /// disabled until the box passes the Leave check.
        /// </summary>
        private bool ValidarDatos()
        {
            // Four spaces pass both this check and the Leave length check, and are trimmed to an
            // empty code when the DTO is built.
            if (string.IsNullOrEmpty(txtSerie.Text))
            {
                Correcto = false;
                MessageBox.Show("Debe llenar el campo Codigo, por favor revise", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else
            {
                return true;
            }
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
        /// Uses the same layout and limits as the local series form, and also wires Shown, where
        /// the edit-mode loading happens.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CreaValesSeriesNacional));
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
            // CreaValesSeriesNacional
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
            this.Name = "CreaValesSeriesNacional";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.Crea_Vales_Series_FormClosing);
            this.Load += new EventHandler(this.Crea_Vales_Series_Load);
            this.Shown += new EventHandler(this.CreaValesSeriesNacional_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
