/*
 * Numeric keypad that builds a quantity of up to four digits in txtnumeros, from ten digit
 * buttons, a clear key, a backspace key and keyboard typing filtered by UtilFunciones.solonumeros.
 * button2 gets no Click handler here, but it is the AcceptButton, so Enter runs whatever handler
 * the owner attached. Once the owner has read the value, quitarEventos detaches the keypad
 * handlers. Closing the form by any path runs FormClosed.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Teclado numerico para cambiar la cantidad de la linea elegida en la venta (hasta 9999).
    /// Facturacion se deshabilita al abrirla y atiende button2 (Aceptar): lee txtnumeros, llama a
    /// quitarEventos y la cierra. La X cierra sin cambiar nada y vuelve a habilitar Facturacion.
    /// </summary>
    public class Calculadora : Form
    {
        #region Atributos

        /// <summary>
        /// The limit is enforced twice: as txtnumeros.MaxLength for typed keys, and in
        /// btnNumero_Click for buttons. MaxLength does not restrict Text set from code.
        /// </summary>
        private const int _MaximoDigitos = 4;

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        public TextBox txtnumeros;
        /// <summary>
        /// Indexed by digit: element i shows the text i, so btnNumero_Click takes the digit from
        /// the sender's Text.
        /// </summary>
        private Button[] _BotonesNumero;
        private Button btnBorrar;
        private Button btnRetroceso;
        public Button button2;

        #endregion

        #region Constructor

        public Calculadora()
        {
            InitializeComponent();
        }

        #endregion

        #region Metodos publicos

        /// <summary>
        /// Suelta los eventos del teclado: una vez tomada la cantidad ningun boton ni tecla la
        /// cambia mientras la forma se cierra.
        /// </summary>
        public void quitarEventos()
        {
            foreach (Button boton in _BotonesNumero)
                boton.Click -= btnNumero_Click;
            btnBorrar.Click -= btnBorrar_Click;
            btnRetroceso.Click -= btnRetroceso_Click;
            txtnumeros.KeyPress -= txtnumeros_KeyPress;
        }

        #endregion

        #region Eventos

        private void Calculadora_Shown(object sender, EventArgs e)
        {
            // Focus goes to the box on show, so typing works without clicking it first.
            txtnumeros.Focus();
        }

        /// <summary>
        /// Agrega el digito del boton; un "0" solo se reemplaza: "0" y luego "5" da "5".
        /// </summary>
        private void btnNumero_Click(object sender, EventArgs e)
        {
            string digito = ((Button)sender).Text;
            // The length check is skipped while the text is "0" because replacing it keeps one
            // digit; at "1234" further digits are ignored.
            if (txtnumeros.Text == "0")
                txtnumeros.Text = digito;
            else if (txtnumeros.TextLength < _MaximoDigitos)
                txtnumeros.Text += digito;
        }

        private void btnBorrar_Click(object sender, EventArgs e)
        {
            txtnumeros.Text = string.Empty;
        }

        private void btnRetroceso_Click(object sender, EventArgs e)
        {
            // The guard keeps Substring from getting a negative length on an empty box.
            if (txtnumeros.TextLength > 0)
                txtnumeros.Text = txtnumeros.Text.Substring(0, txtnumeros.TextLength - 1);
        }

        private void txtnumeros_KeyPress(object sender, KeyPressEventArgs e)
        {
            Soltenix.Comun.Utils.UtilFunciones.solonumeros(e);
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Facturacion queda deshabilitada mientras la calculadora esta abierta; al cerrarse, por
        /// Aceptar o por la X, vuelve a quedar habilitada.
        /// </summary>
        private void Calculadora_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The form is re-enabled only when the static reference still holds an undisposed
            // form.
            if (Facturacion.frmFacturacion != null && !Facturacion.frmFacturacion.IsDisposed)
                Facturacion.frmFacturacion.Enabled = true;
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
        /// Digits 1-9 go into a 3x3 grid through orden: entry i sits in column i%3 and row i/3, so
        /// digit 5 (i=4) lands at (92,140). Zero sits alone at (92,252), between C and &lt;.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.txtnumeros = new TextBox();
            this._BotonesNumero = new Button[10];
            this.btnBorrar = new Button();
            this.btnRetroceso = new Button();
            this.button2 = new Button();
            this.SuspendLayout();
            Font fuenteTitulo = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            Font fuenteTecla = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = fuenteTitulo;
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(220, 30);
            this.lblTitulo.Text = "CANTIDAD";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = fuenteTitulo;
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(220, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(40, 30);
            this.botnClose.TabIndex = 15;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "X";
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // txtnumeros
            // 
            this.txtnumeros.Font = fuenteTecla;
            this.txtnumeros.Location = new Point(12, 40);
            this.txtnumeros.MaxLength = _MaximoDigitos;
            this.txtnumeros.Name = "txtnumeros";
            this.txtnumeros.Size = new Size(236, 35);
            this.txtnumeros.TabIndex = 0;
            this.txtnumeros.TextAlign = HorizontalAlignment.Right;
            this.txtnumeros.KeyPress += new KeyPressEventHandler(this.txtnumeros_KeyPress);
            // 
            // Teclas 7 8 9 / 4 5 6 / 1 2 3 / C 0 <
            // 
            int[] orden = { 7, 8, 9, 4, 5, 6, 1, 2, 3 };
            for (int i = 0; i < 10; i++)
            {
                this._BotonesNumero[i] = new Button();
                this._BotonesNumero[i].Font = fuenteTecla;
                this._BotonesNumero[i].Name = "btnNumero" + i;
                this._BotonesNumero[i].Size = new Size(76, 52);
                this._BotonesNumero[i].TabStop = false;
                this._BotonesNumero[i].Text = i.ToString();
                this._BotonesNumero[i].Click += new EventHandler(this.btnNumero_Click);
            }
            for (int i = 0; i < orden.Length; i++)
                this._BotonesNumero[orden[i]].Location = new Point(12 + (i % 3) * 80, 84 + (i / 3) * 56);
            this._BotonesNumero[0].Location = new Point(92, 252);
            this.btnBorrar.Font = fuenteTecla;
            this.btnBorrar.Location = new Point(12, 252);
            this.btnBorrar.Name = "btnBorrar";
            this.btnBorrar.Size = new Size(76, 52);
            this.btnBorrar.TabStop = false;
            this.btnBorrar.Text = "C";
            this.btnBorrar.Click += new EventHandler(this.btnBorrar_Click);
            this.btnRetroceso.Font = fuenteTecla;
            this.btnRetroceso.Location = new Point(172, 252);
            this.btnRetroceso.Name = "btnRetroceso";
            this.btnRetroceso.Size = new Size(76, 52);
            this.btnRetroceso.TabStop = false;
            this.btnRetroceso.Text = "<";
            this.btnRetroceso.Click += new EventHandler(this.btnRetroceso_Click);
            // 
            // button2
            // 
            this.button2.BackColor = Color.FromArgb(40, 140, 60);
            this.button2.Font = fuenteTitulo;
            this.button2.ForeColor = Color.White;
            this.button2.Location = new Point(12, 312);
            this.button2.Name = "button2";
            this.button2.Size = new Size(236, 44);
            this.button2.TabIndex = 1;
            this.button2.Text = "ACEPTAR";
            this.button2.UseVisualStyleBackColor = false;
            // 
            // Calculadora
            // 
            this.AcceptButton = this.button2;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(260, 368);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.txtnumeros);
            this.Controls.AddRange(this._BotonesNumero);
            this.Controls.Add(this.btnBorrar);
            this.Controls.Add(this.btnRetroceso);
            this.Controls.Add(this.button2);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Calculadora";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.Calculadora_FormClosed);
            this.Shown += new EventHandler(this.Calculadora_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
