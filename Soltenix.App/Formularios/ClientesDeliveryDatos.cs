/*
 * Shows a read-only summary of a delivery customer for the order in progress. The caller fills the
 * public fields and then shows the form. On Load the text is built from the first customer row,
 * the phone, and the matching address fetched through ClientesDeliveryManager for the branch in
 * Principal.WC_SUC. Closing by either button ends in FormClosed, which brings the Facturacion form
 * back if it still exists.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Soltenix.Gestor.Managers;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Datos del cliente delivery del pedido en curso (boton de retorno a delivery de la venta,
    /// cuando el cliente ya esta asignado): el cliente (DtClienteDelivery), el telefono y la
    /// direccion de entrega con su zona. Facturacion se oculta al abrirla; Volver al pedido la
    /// vuelve a mostrar y cierra esta forma.
    /// </summary>
    public class ClientesDeliveryDatos : Form
    {
        #region Atributos

        /// <summary>
        /// These fields are read only once, in Load, so they must be set before the form is shown;
        /// later changes do not refresh the label.
        /// </summary>
        public string CodDelivery;
        public int CodZona;
        public int DireccionDeliveryId;
        public DataTable DtClienteDelivery;
        public string Telefono;

        private readonly ClientesDeliveryManager _ClientesDeliveryManager;

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblDatos;
        private Button btnVolver;

        #endregion

        #region Constructor

        public ClientesDeliveryDatos()
        {
            InitializeComponent();
            _ClientesDeliveryManager = new ClientesDeliveryManager();
        }

        #endregion

        #region Eventos

        private void ClientesDeliveryDatos_Load(object sender, EventArgs e)
        {
            string texto = "Código: " + CodDelivery;
            // With a null or empty table only the code and phone appear; when there are several
            // rows, only the first is used.
            if (DtClienteDelivery != null && DtClienteDelivery.Rows.Count > 0)
            {
                DataRow cliente = DtClienteDelivery.Rows[0];
                texto += Environment.NewLine + "Cliente: " + Valor(cliente, "Nombre") + " " + Valor(cliente, "Paterno") + " " + Valor(cliente, "Materno")
                         + Environment.NewLine + "C.I.: " + Valor(cliente, "Ci") + "     NIT: " + Valor(cliente, "Nit")
                         + Environment.NewLine + "Razón social: " + Valor(cliente, "RazonSocial")
                         + Environment.NewLine + "Correo: " + Valor(cliente, "Email") + "     Celular: " + Valor(cliente, "Celular");
                // Observations are left out when empty; Valor returns "" for missing columns and
                // null values, so Length is safe here.
                string observaciones = Valor(cliente, "Observaciones");
                if (observaciones.Length > 0)
                    texto += Environment.NewLine + "Observaciones: " + observaciones;
            }
            texto += Environment.NewLine + "Teléfono: " + Telefono;

            DataTable direcciones = _ClientesDeliveryManager.ObtieneDatosDireccionesDelivery(CodDelivery, Principal.WC_SUC);
            // Address lines are added only when the list comes back and a row's id equals
            // DireccionDeliveryId; otherwise the text ends at the phone.
            DataRow direccion = direcciones?.AsEnumerable().FirstOrDefault(d => Convert.ToInt32(d["DireccionDeliveryId"]) == DireccionDeliveryId);
            if (direccion != null)
                texto += Environment.NewLine + "Dirección: " + Valor(direccion, "Direccion")
                         + Environment.NewLine + "Referencia: " + Valor(direccion, "Referencia")
                         + Environment.NewLine + "Zona: " + Valor(direccion, "Zona") + " (" + CodZona + ")";
            lblDatos.Text = texto;
        }

        private void btnVolver_Click(object sender, EventArgs e)
        {
            // Close raises FormClosed, which is where the sale form is shown again.
            Close();
        }

        /// <summary>
        /// Al cerrarse, por Volver o por la X, la venta vuelve a la vista.
        /// </summary>
        private void ClientesDeliveryDatos_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The disposed check avoids calling Show on a sale form that has already been closed.
            if (Facturacion.frmFacturacion != null && !Facturacion.frmFacturacion.IsDisposed)
                Facturacion.frmFacturacion.Show();
        }

        #endregion

        #region Metodos privados

        /// <summary>
        /// Returns the trimmed text of a column, or an empty string if the table lacks that column;
        /// for example, " Perez " gives "Perez".
        /// </summary>
        private static string Valor(DataRow pFila, string pColumna)
        {
            return pFila.Table.Columns.Contains(pColumna) ? Convert.ToString(pFila[pColumna]).Trim() : string.Empty;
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
        /// The X button is wired to the same handler as Volver, so both leave through Close.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblDatos = new Label();
            this.btnVolver = new Button();
            this.SuspendLayout();
            Font fuenteTitulo = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = fuenteTitulo;
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(460, 30);
            this.lblTitulo.Text = "DATOS DEL CLIENTE DELIVERY";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = fuenteTitulo;
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(460, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(40, 30);
            this.botnClose.TabIndex = 1;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "X";
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.btnVolver_Click);
            // 
            // lblDatos
            // 
            this.lblDatos.BackColor = Color.Transparent;
            this.lblDatos.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblDatos.Location = new Point(12, 40);
            this.lblDatos.Name = "lblDatos";
            this.lblDatos.Size = new Size(476, 220);
            // 
            // btnVolver
            // 
            this.btnVolver.BackColor = Color.FromArgb(40, 140, 60);
            this.btnVolver.Font = fuenteTitulo;
            this.btnVolver.ForeColor = Color.White;
            this.btnVolver.Location = new Point(300, 268);
            this.btnVolver.Name = "btnVolver";
            this.btnVolver.Size = new Size(188, 40);
            this.btnVolver.TabIndex = 0;
            this.btnVolver.Text = "VOLVER AL PEDIDO";
            this.btnVolver.UseVisualStyleBackColor = false;
            this.btnVolver.Click += new EventHandler(this.btnVolver_Click);
            // 
            // ClientesDeliveryDatos
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(500, 320);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblDatos);
            this.Controls.Add(this.btnVolver);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClientesDeliveryDatos";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.ClientesDeliveryDatos_FormClosed);
            this.Load += new EventHandler(this.ClientesDeliveryDatos_Load);
            this.ResumeLayout(false);
        }
    }
}
