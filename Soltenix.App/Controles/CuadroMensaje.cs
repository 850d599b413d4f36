/*
 * Shows a modal result box. The constructors pick the strip colour, its title and the message,
 * falling back to fixed texts when none is given, and Aceptar closes the box with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Soltenix.App.Controles
{
    /// <summary>
    /// Cuadro de mensaje del programa: una franja verde (proceso correcto) o roja (error), el
    /// mensaje y un boton Aceptar. Las formas lo crean en Principal.Mensaje y lo muestran con
    /// ShowDialog.
    /// </summary>
    public class CuadroMensaje : Form
    {
        #region Atributos

        private const string _MensajeCorrecto = "Proceso realizado correctamente.";
        private const string _MensajeError = "Hubo problemas en el proceso, por favor revise.";

        private IContainer components = null;
        private Label lblTitulo;
        private Label lblMensaje;
        private Button btnAceptar;

        #endregion

        #region Constructores

        /// <summary>
        /// Mensaje fijo: correcto o error.
        /// </summary>
        public CuadroMensaje(bool pCorrecto)
            : this(pCorrecto, null, false, null)
        {
        }

        /// <summary>
        /// Mensaje propio. Con pMuestraTitulo la franja lleva pTitulo; sin el, lleva "CORRECTO" o
        /// "ERROR".
        /// </summary>
        public CuadroMensaje(bool pCorrecto, string pMensaje, bool pMuestraTitulo, string pTitulo)
        {
            // Has to run first, because the labels are created here and the lines below write to
            // them.
            InitializeComponent();

            Correcto = pCorrecto;
            lblTitulo.BackColor = pCorrecto ? Color.FromArgb(40, 140, 60) : Color.FromArgb(180, 5, 5);
            // Only a non-blank pTitulo with pMuestraTitulo set replaces the default; a blank title
            // still shows "CORRECTO" or "ERROR".
            lblTitulo.Text = pMuestraTitulo && !string.IsNullOrWhiteSpace(pTitulo)
                ? pTitulo
                : (pCorrecto ? "CORRECTO" : "ERROR");
            // A null, empty or whitespace message falls back to the fixed text for the result.
            lblMensaje.Text = string.IsNullOrWhiteSpace(pMensaje)
                ? (pCorrecto ? _MensajeCorrecto : _MensajeError)
                : pMensaje;
        }

        #endregion

        #region Propiedades

        public bool Correcto { get; private set; }

        /// <summary>
        /// El texto que muestra el cuadro.
        /// </summary>
        public string Mensaje
        {
            // Read from the label, so it returns the fallback text when no message was passed.
            get { return lblMensaje.Text; }
        }

        #endregion

        #region Eventos

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            // The caller of ShowDialog receives the OK that is set here before Close.
            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The button is also the AcceptButton, so Enter closes the box with OK; ControlBox is off,
        /// so the title bar has no close box.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.lblMensaje = new Label();
            this.btnAceptar = new Button();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            this.lblTitulo.Dock = DockStyle.Top;
            this.lblTitulo.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(420, 32);
            this.lblTitulo.TabIndex = 0;
            this.lblTitulo.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblMensaje
            // 
            this.lblMensaje.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblMensaje.Location = new Point(12, 38);
            this.lblMensaje.Name = "lblMensaje";
            this.lblMensaje.Size = new Size(396, 60);
            this.lblMensaje.TabIndex = 1;
            this.lblMensaje.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnAceptar
            // 
            this.btnAceptar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnAceptar.Location = new Point(160, 102);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new Size(100, 32);
            this.btnAceptar.TabIndex = 2;
            this.btnAceptar.Text = "Aceptar";
            this.btnAceptar.UseVisualStyleBackColor = true;
            this.btnAceptar.Click += new EventHandler(this.btnAceptar_Click);
            // 
            // CuadroMensaje
            // 
            this.AcceptButton = this.btnAceptar;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.WhiteSmoke;
            this.ClientSize = new Size(420, 164);
            this.ControlBox = false;
            this.Controls.Add(this.btnAceptar);
            this.Controls.Add(this.lblMensaje);
            this.Controls.Add(this.lblTitulo);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CuadroMensaje";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Mensaje al Usuario";
            this.ResumeLayout(false);
        }
    }
}
