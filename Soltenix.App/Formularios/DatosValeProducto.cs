/*
 * Collects one name: the name box takes focus when the form is shown, X closes it, and txtnombre
 * and btnimprimir are public for the caller to read and wire.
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
    /// Nombre del beneficiario de un vale por producto vendido sin factura. Facturacion atiende
    /// btnimprimir: graba el vale, lo imprime con txtnombre y cierra esta forma.
    /// </summary>
    public class DatosValeProducto : Form
    {
        #region Atributos

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblNombre;
        /// <summary>
        /// Upper-cased as typed and limited to 100 characters.
        /// </summary>
        public TextBox txtnombre;
        public Button btnimprimir;

        #endregion

        #region Constructor

        public DatosValeProducto()
        {
            InitializeComponent();
        }

        #endregion

        #region Eventos

        /// <summary>
        /// Focus is set on Shown, once the form is visible and its controls can take focus.
        /// </summary>
        private void DatosValeProducto_Shown(object sender, EventArgs e)
        {
            txtnombre.Focus();
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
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
        /// btnimprimir is the AcceptButton, so Enter in the name box clicks it; no Click handler is
        /// wired to it in this form.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblNombre = new Label();
            this.txtnombre = new TextBox();
            this.btnimprimir = new Button();
            this.SuspendLayout();
            Font fuenteTitulo = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            Font fuenteEtiqueta = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = fuenteTitulo;
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(360, 30);
            this.lblTitulo.Text = "DATOS VALE POR PRODUCTO";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = fuenteTitulo;
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(360, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(40, 30);
            this.botnClose.TabIndex = 3;
            this.botnClose.Text = "X";
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // lblNombre
            // 
            this.lblNombre.BackColor = Color.Transparent;
            this.lblNombre.Font = fuenteEtiqueta;
            this.lblNombre.Location = new Point(12, 44);
            this.lblNombre.Name = "lblNombre";
            this.lblNombre.Size = new Size(376, 20);
            this.lblNombre.Text = "Nombre del beneficiario:";
            // 
            // txtnombre
            // 
            this.txtnombre.CharacterCasing = CharacterCasing.Upper;
            this.txtnombre.Location = new Point(12, 68);
            this.txtnombre.MaxLength = 100;
            this.txtnombre.Name = "txtnombre";
            this.txtnombre.Size = new Size(376, 20);
            this.txtnombre.TabIndex = 1;
            // 
            // btnimprimir
            // 
            this.btnimprimir.Font = fuenteEtiqueta;
            this.btnimprimir.Location = new Point(268, 100);
            this.btnimprimir.Name = "btnimprimir";
            this.btnimprimir.Size = new Size(120, 36);
            this.btnimprimir.TabIndex = 2;
            this.btnimprimir.Text = "IMPRIMIR";
            // 
            // DatosValeProducto
            // 
            this.AcceptButton = this.btnimprimir;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(400, 148);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblNombre);
            this.Controls.Add(this.txtnombre);
            this.Controls.Add(this.btnimprimir);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DatosValeProducto";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Shown += new EventHandler(this.DatosValeProducto_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
