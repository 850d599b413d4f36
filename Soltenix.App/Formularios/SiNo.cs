/*
 * Asks whether to clear the whole sale order. NO, the drawn X button and the Escape key all run
 * one handler, which re-enables the static Facturacion form when it still exists and then closes
 * this form. The public btnsi gets no handler here.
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
    /// Confirmacion de LIMPIAR TODO en la venta. Facturacion se deshabilita al abrirla y atiende
    /// btnsi (vacia el pedido, vuelve a habilitarse y la cierra); No y la X solo la cierran y
    /// vuelven a habilitar Facturacion.
    /// </summary>
    public class SiNo : Form
    {
        #region Atributos

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblPregunta;
        public Button btnsi;
        private Button btnno;

        #endregion

        #region Constructor

        public SiNo()
        {
            InitializeComponent();
        }

        #endregion

        #region Eventos

        private void btnno_Click(object sender, EventArgs e)
        {
            // The check keeps this from touching a sales form that was never created or has
            // already been closed and disposed.
            if (Facturacion.frmFacturacion != null && !Facturacion.frmFacturacion.IsDisposed)
                Facturacion.frmFacturacion.Enabled = true;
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
        /// ControlBox is false, so the drawn X is the only close control. CancelButton maps Escape
        /// to btnno.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblPregunta = new Label();
            this.btnsi = new Button();
            this.btnno = new Button();
            this.SuspendLayout();
            Font fuenteTitulo = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            Font fuenteBoton = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = fuenteTitulo;
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(320, 30);
            this.lblTitulo.Text = "CONFIRMACION";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = fuenteTitulo;
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(320, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(40, 30);
            this.botnClose.TabIndex = 2;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "X";
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.btnno_Click);
            // 
            // lblPregunta
            // 
            this.lblPregunta.BackColor = Color.Transparent;
            this.lblPregunta.Font = fuenteTitulo;
            this.lblPregunta.Location = new Point(12, 40);
            this.lblPregunta.Name = "lblPregunta";
            this.lblPregunta.Size = new Size(336, 50);
            this.lblPregunta.Text = "¿Está seguro de limpiar todo el pedido?";
            this.lblPregunta.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnsi / btnno
            // 
            this.btnsi.BackColor = Color.FromArgb(40, 140, 60);
            this.btnsi.Font = fuenteBoton;
            this.btnsi.ForeColor = Color.White;
            this.btnsi.Location = new Point(40, 100);
            this.btnsi.Name = "btnsi";
            this.btnsi.Size = new Size(130, 50);
            this.btnsi.TabIndex = 0;
            this.btnsi.Text = "SI";
            this.btnsi.UseVisualStyleBackColor = false;
            this.btnno.BackColor = Color.FromArgb(180, 5, 5);
            this.btnno.Font = fuenteBoton;
            this.btnno.ForeColor = Color.White;
            this.btnno.Location = new Point(190, 100);
            this.btnno.Name = "btnno";
            this.btnno.Size = new Size(130, 50);
            this.btnno.TabIndex = 1;
            this.btnno.Text = "NO";
            this.btnno.UseVisualStyleBackColor = false;
            this.btnno.Click += new EventHandler(this.btnno_Click);
            // 
            // SiNo
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.None;
            this.CancelButton = this.btnno;
            this.ClientSize = new Size(360, 164);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblPregunta);
            this.Controls.Add(this.btnsi);
            this.Controls.Add(this.btnno);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SiNo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
