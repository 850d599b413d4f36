/*
 * Lets the user pick one annulment mode and reports the choice only through three flags on the
 * shared Facturacion.frmFacturacion instance, not through a DialogResult. Each option button calls
 * AsignaOpcion with its own flag combination and then closes the form; in every combination at
 * most one flag is true. The X button and the Escape key (CancelButton) both run the cancel
 * handler.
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
    /// Eleccion modal del modo de anulacion (boton ANULAR FACTURA de la venta). Deja en
    /// Facturacion.frmFacturacion los indicadores que Facturacion lee al cerrarse el dialogo:
    /// anulacion normal (turno actual), anulacion de una factura de un turno pasado, o eliminacion
    /// del registro de una factura anulada. Cancelar y la X dejan CancelaEliminacion.
    /// </summary>
    public class EligeOpcionAnulacion : Form
    {
        #region Atributos

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Button btnAnularFactura;
        private Button btnAnularTurnoPasado;
        private Button btnEliminarRegistro;
        private Button btnCancelar;

        #endregion

        #region Constructor

        public EligeOpcionAnulacion()
        {
            InitializeComponent();
            // Hasta que se elija una opcion, cerrar el dialogo equivale a cancelar.
            AsignaOpcion(true, false, false);
        }

        #endregion

        #region Eventos

        private void btnAnularFactura_Click(object sender, EventArgs e)
        {
            AsignaOpcion(false, false, false);
            Close();
        }

        private void btnAnularTurnoPasado_Click(object sender, EventArgs e)
        {
            // The past-shift choice is carried by the AnularDoscasos flag.
            AsignaOpcion(false, false, true);
            Close();
        }

        private void btnEliminarRegistro_Click(object sender, EventArgs e)
        {
            AsignaOpcion(false, true, false);
            Close();
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            AsignaOpcion(true, false, false);
            Close();
        }

        #endregion

        #region Metodos privados

        /// <summary>
        /// Writes all three flags on every call, so a choice made in an earlier opening does not
        /// survive; when frmFacturacion is null it writes nothing and the choice is lost.
        /// </summary>
        private static void AsignaOpcion(bool pCancela, bool pEliminaRegistro, bool pTurnoPasado)
        {
            Facturacion facturacion = Facturacion.frmFacturacion;
            if (facturacion == null)
                return;
            facturacion.CancelaEliminacion = pCancela;
            facturacion.EliminaRegistro = pEliminaRegistro;
            facturacion.AnularDoscasos = pTurnoPasado;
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
        /// Builds the four option buttons in one loop over parallel arrays, so a button, its name,
        /// its text and its handler must share the same index. Index i sets the tab order and the
        /// top y = 42 + i*52; for example, i = 3 puts CANCELAR at 198, ending at 242 inside the
        /// 250-pixel client area.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.btnAnularFactura = new Button();
            this.btnAnularTurnoPasado = new Button();
            this.btnEliminarRegistro = new Button();
            this.btnCancelar = new Button();
            this.SuspendLayout();
            Font fuenteTitulo = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            Font fuenteBoton = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = fuenteTitulo;
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(300, 30);
            this.lblTitulo.Text = "OPCION DE ANULACION";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = fuenteTitulo;
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(300, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(40, 30);
            this.botnClose.TabIndex = 4;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "X";
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.btnCancelar_Click);
            // 
            // Botones de opcion
            // 
            Button[] botones = { this.btnAnularFactura, this.btnAnularTurnoPasado, this.btnEliminarRegistro, this.btnCancelar };
            string[] nombres = { "btnAnularFactura", "btnAnularTurnoPasado", "btnEliminarRegistro", "btnCancelar" };
            string[] textos = { "ANULAR FACTURA", "ANULAR FACTURA TURNO PASADO", "ELIMINAR REGISTRO FACTURA ANULADA", "CANCELAR" };
            EventHandler[] eventos = { this.btnAnularFactura_Click, this.btnAnularTurnoPasado_Click, this.btnEliminarRegistro_Click, this.btnCancelar_Click };
            for (int i = 0; i < botones.Length; i++)
            {
                botones[i].Font = fuenteBoton;
                botones[i].Location = new Point(20, 42 + i * 52);
                botones[i].Name = nombres[i];
                botones[i].Size = new Size(300, 44);
                botones[i].TabIndex = i;
                botones[i].Text = textos[i];
                botones[i].Click += eventos[i];
            }
            // 
            // EligeOpcionAnulacion
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.None;
            this.CancelButton = this.btnCancelar;
            this.ClientSize = new Size(340, 250);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.botnClose);
            this.Controls.AddRange(botones);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EligeOpcionAnulacion";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
