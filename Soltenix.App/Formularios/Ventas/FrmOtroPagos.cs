/*
 * Offers the extra payment methods and, for method 1, a choice between a new QR and checking an
 * existing one by its Id. On Load the codes from MetodoPagoManager that parse to an integer above
 * the offset are shifted down by it, sorted and bound to the combo. Every change of the combo or
 * of either radio button goes through ActualizaOpcionesQr, which keeps the QR controls and Aceptar
 * enabled in step with the selection. The caller reads the combo's value, NuevoQr and IdQr after
 * the form closes.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Soltenix.Gestor.Managers;

#endregion

namespace Soltenix.App.Formularios.Ventas
{
    /// <summary>
    /// Otras formas de pago de la venta (SOLTENIX.FormasPago; la 1 es el QR del banco): la forma,
    /// y para el QR si se genera uno nuevo o se verifica uno ya generado por su Id. Facturar
    /// atiende btonAceptar y btonCancelar y cierra esta forma; la X equivale a Cancelar.
    /// </summary>
    public class FrmOtroPagos : Form
    {
        #region Atributos

        /// <summary>
        /// GestorMetodoPago devuelve las formas de SOLTENIX.FormasPago con el codigo id + 50.
        /// </summary>
        private const int _DesplazamientoFormasPago = 50;

        /// <summary>
        /// Built in the constructor after InitializeComponent and used only by the Load handler.
        /// </summary>
        private readonly MetodoPagoManager _MetodoPagoManager;

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblFormaPago;
        public ComboBox cmbFormasPago;
        private RadioButton rbtQrNuevo;
        private RadioButton rbtQrExistente;
        private Label lblIdQr;
        private TextBox txtIdQr;
        public Button btonAceptar;
        public Button btonCancelar;

        #endregion

        #region Constructor

        public FrmOtroPagos()
        {
            InitializeComponent();
            _MetodoPagoManager = new MetodoPagoManager();
        }

        #endregion

        #region Propiedades

        /// <summary>
        /// Id del QR ya generado que se quiere verificar (cuando NuevoQr es falso).
        /// </summary>
        public string IdQr
        {
            // Surrounding spaces are dropped, so a box left blank yields an empty string; the box
            // holds at most 18 characters.
            get { return txtIdQr.Text.Trim(); }
        }

        /// <summary>
        /// Verdadero: se genera un QR nuevo por el total de la venta.
        /// </summary>
        public bool NuevoQr
        {
            get { return rbtQrNuevo.Checked; }
        }

        #endregion

        #region Eventos

        private void FrmOtroPagos_Load(object sender, EventArgs e)
        {
            var tabla = new DataTable();
            tabla.Columns.Add("Id", typeof(int));
            tabla.Columns.Add("Nombre", typeof(string));
            var formas = _MetodoPagoManager.FiltroMetodoPago(string.Empty, true);
            if (formas != null)
            {
                foreach (var forma in formas)
                {
                    int codigo;
                    // Codes that do not parse, or that are 50 or lower, are skipped; for example,
                    // code "51" becomes Id 1, which is the QR method, while "50" is left out.
                    if (int.TryParse(forma.CodMetodoPago, out codigo) && codigo > _DesplazamientoFormasPago)
                        tabla.Rows.Add(codigo - _DesplazamientoFormasPago, (forma.Descripcion ?? string.Empty).Trim());
                }
            }
            // ToTable copies the view's rows in Id order, so the combo lists the methods sorted by
            // Id.
            tabla.DefaultView.Sort = "Id";
            cmbFormasPago.DisplayMember = "Nombre";
            cmbFormasPago.ValueMember = "Id";
            cmbFormasPago.DataSource = tabla.DefaultView.ToTable();
            // Called explicitly because an empty table raises no index change; with nothing
            // selected, Aceptar stays disabled.
            ActualizaOpcionesQr();
        }

        private void cmbFormasPago_SelectedIndexChanged(object sender, EventArgs e)
        {
            ActualizaOpcionesQr();
        }

        /// <summary>
        /// Both radio buttons share this handler, so switching between them runs the update once
        /// for each button.
        /// </summary>
        private void rbtQr_CheckedChanged(object sender, EventArgs e)
        {
            ActualizaOpcionesQr();
        }

        private void txtIdQr_KeyPress(object sender, KeyPressEventArgs e)
        {
            Soltenix.Comun.Utils.UtilFunciones.solonumeros(e);
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            // Goes through btonCancelar so that whatever Click handlers the caller attached to it
            // also run for the X.
            btonCancelar.PerformClick();
        }

        #endregion

        #region Metodos privados

        /// <summary>
        /// Las opciones del QR solo valen para la forma 1; el Id solo para un QR existente.
        /// </summary>
        private void ActualizaOpcionesQr()
        {
            // SelectedValue is null when the table has no rows, and then no QR option is enabled.
            bool esQr = cmbFormasPago.SelectedValue != null && Convert.ToInt32(cmbFormasPago.SelectedValue) == 1;
            rbtQrNuevo.Enabled = esQr;
            rbtQrExistente.Enabled = esQr;
            txtIdQr.Enabled = esQr && rbtQrExistente.Checked;
            // Aceptar depends only on some method being selected, whichever it is.
            btonAceptar.Enabled = cmbFormasPago.SelectedValue != null;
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

        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblFormaPago = new Label();
            this.cmbFormasPago = new ComboBox();
            this.rbtQrNuevo = new RadioButton();
            this.rbtQrExistente = new RadioButton();
            this.lblIdQr = new Label();
            this.txtIdQr = new TextBox();
            this.btonAceptar = new Button();
            this.btonCancelar = new Button();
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
            this.lblTitulo.Size = new Size(340, 30);
            this.lblTitulo.Text = "OTRAS FORMAS DE PAGO";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = fuenteTitulo;
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(340, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(40, 30);
            this.botnClose.TabIndex = 7;
            this.botnClose.Text = "X";
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // lblFormaPago / cmbFormasPago
            // 
            this.lblFormaPago.BackColor = Color.Transparent;
            this.lblFormaPago.Font = fuenteEtiqueta;
            this.lblFormaPago.Location = new Point(12, 44);
            this.lblFormaPago.Name = "lblFormaPago";
            this.lblFormaPago.Size = new Size(116, 20);
            this.lblFormaPago.Text = "Forma de pago:";
            this.cmbFormasPago.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFormasPago.Location = new Point(132, 42);
            this.cmbFormasPago.Name = "cmbFormasPago";
            this.cmbFormasPago.Size = new Size(236, 21);
            this.cmbFormasPago.TabIndex = 1;
            this.cmbFormasPago.SelectedIndexChanged += new EventHandler(this.cmbFormasPago_SelectedIndexChanged);
            // 
            // rbtQrNuevo / rbtQrExistente
            // 
            this.rbtQrNuevo.BackColor = Color.Transparent;
            this.rbtQrNuevo.Checked = true;
            this.rbtQrNuevo.Font = fuenteEtiqueta;
            this.rbtQrNuevo.Location = new Point(12, 76);
            this.rbtQrNuevo.Name = "rbtQrNuevo";
            this.rbtQrNuevo.Size = new Size(150, 24);
            this.rbtQrNuevo.TabIndex = 2;
            this.rbtQrNuevo.TabStop = true;
            this.rbtQrNuevo.Text = "Generar QR nuevo";
            this.rbtQrNuevo.UseVisualStyleBackColor = false;
            this.rbtQrNuevo.CheckedChanged += new EventHandler(this.rbtQr_CheckedChanged);
            this.rbtQrExistente.BackColor = Color.Transparent;
            this.rbtQrExistente.Font = fuenteEtiqueta;
            this.rbtQrExistente.Location = new Point(170, 76);
            this.rbtQrExistente.Name = "rbtQrExistente";
            this.rbtQrExistente.Size = new Size(198, 24);
            this.rbtQrExistente.TabIndex = 3;
            this.rbtQrExistente.Text = "Verificar QR existente";
            this.rbtQrExistente.UseVisualStyleBackColor = false;
            this.rbtQrExistente.CheckedChanged += new EventHandler(this.rbtQr_CheckedChanged);
            // 
            // lblIdQr / txtIdQr
            // 
            this.lblIdQr.BackColor = Color.Transparent;
            this.lblIdQr.Font = fuenteEtiqueta;
            this.lblIdQr.Location = new Point(12, 110);
            this.lblIdQr.Name = "lblIdQr";
            this.lblIdQr.Size = new Size(110, 20);
            this.lblIdQr.Text = "Id QR:";
            this.txtIdQr.Location = new Point(128, 108);
            this.txtIdQr.MaxLength = 18;
            this.txtIdQr.Name = "txtIdQr";
            this.txtIdQr.Size = new Size(240, 20);
            this.txtIdQr.TabIndex = 4;
            this.txtIdQr.KeyPress += new KeyPressEventHandler(this.txtIdQr_KeyPress);
            // 
            // btonAceptar / btonCancelar
            // 
            this.btonAceptar.Font = fuenteEtiqueta;
            this.btonAceptar.Location = new Point(128, 144);
            this.btonAceptar.Name = "btonAceptar";
            this.btonAceptar.Size = new Size(116, 36);
            this.btonAceptar.TabIndex = 5;
            this.btonAceptar.Text = "ACEPTAR";
            this.btonCancelar.Font = fuenteEtiqueta;
            this.btonCancelar.Location = new Point(252, 144);
            this.btonCancelar.Name = "btonCancelar";
            this.btonCancelar.Size = new Size(116, 36);
            this.btonCancelar.TabIndex = 6;
            this.btonCancelar.Text = "CANCELAR";
            // 
            // FrmOtroPagos
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(380, 194);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblFormaPago);
            this.Controls.Add(this.cmbFormasPago);
            this.Controls.Add(this.rbtQrNuevo);
            this.Controls.Add(this.rbtQrExistente);
            this.Controls.Add(this.lblIdQr);
            this.Controls.Add(this.txtIdQr);
            this.Controls.Add(this.btonAceptar);
            this.Controls.Add(this.btonCancelar);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmOtroPagos";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.FrmOtroPagos_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
