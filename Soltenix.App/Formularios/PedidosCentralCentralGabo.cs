#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Soltenix.App.Controles;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Confirmacion de los pedidos de la sucursal a central: elige un pedido de un dia, anota lo
    /// que llego de cada insumo y confirma la recepcion; lo recibido se suma a los saldos de los
    /// insumos y el pedido queda confirmado y entregado.
    /// </summary>
    public class PedidosCentralCentralGabo : Form
    {
        #region Attributes

        private readonly PedidosCentralManager _PedidosCentralManager;
        private readonly ConfiguracionManager _ConfiguracionManager;
        /// <summary>
        /// Rebuilt by MuestraDetalle on every change of pedido and after each confirmation.
        /// </summary>
        private DataTable _DtDetalle;
        private string _CodSuc;

        #endregion

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblFecha;
        private DateTimePicker dtpFecha;
        private Label lblNumero;
        private ComboBox cmbNumero;
        private Label lblEstado;
        private DataGridView dgvDetalle;
        private Button btnConfirmar;
        private Button btnSalir;

        public PedidosCentralCentralGabo()
        {
            InitializeComponent();
            _PedidosCentralManager = new PedidosCentralManager();
            _ConfiguracionManager = new ConfiguracionManager();
        }

        #region Eventos

        private void PedidosCentralCentralGabo_Load(object sender, EventArgs e)
        {
            // Branch code for every query and for the confirmation.
            _CodSuc = _ConfiguracionManager.ObtieneValorConfig("WC_SUC").Trim();
            // Detached so that setting the date does not load the numbers twice before
            // CargaNumeros below.
            dtpFecha.ValueChanged -= dtpFecha_ValueChanged;
            dtpFecha.Value = _ConfiguracionManager.FechaServidor().Date;
            dtpFecha.ValueChanged += dtpFecha_ValueChanged;
            CargaNumeros();
        }

        private void dtpFecha_ValueChanged(object sender, EventArgs e)
        {
            CargaNumeros();
        }

        private void cmbNumero_SelectedIndexChanged(object sender, EventArgs e)
        {
            MuestraDetalle();
        }

        private void dgvDetalle_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show("La cantidad debe ser un numero, por favor revise.", "Mensaje al Usuario");
            e.ThrowException = false;
        }

        private void btnConfirmar_Click(object sender, EventArgs e)
        {
            int numero;
            // No pedido is selected, so there is nothing to confirm.
            if (!int.TryParse(Convert.ToString(cmbNumero.SelectedValue), out numero))
                return;
            // Commits a cell still in edit, so the last typed amount is included.
            dgvDetalle.EndEdit();
            // Every line is sent, including those received as 0.
            List<PedidosCentralDetalle> recibidos = _DtDetalle.AsEnumerable()
                .Select(r => new PedidosCentralDetalle { CodInsumo = r.Field<string>("CodInsumo"), CantidadRecibida = r.Field<decimal>("CantidadRecibida") })
                .ToList();
            if (MessageBox.Show("Confirma la recepcion del pedido N° " + numero + "?", "Mensaje al Usuario", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            // The confirmation date is the server's time, not the local clock.
            string resultado = ConfirmaPedido(_CodSuc, numero, _ConfiguracionManager.FechaServidor(), recibidos);
            if (resultado == "OK")
            {
                Principal.Mensaje = new CuadroMensaje(true);
                Principal.Mensaje.ShowDialog();
                // Reloading shows the pedido as confirmed, locks the grid and disables the button.
                MuestraDetalle();
            }
            else
                MessageBox.Show(resultado, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void PedidosCentralCentralGabo_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Principal.MenuBarras)
            {
                Principal.menuPrin.Enabled = true;
                MenuPrincipal.MPrincipal.Visible = true;
                Principal.MenuBarras = false;
            }
            else
                SubmenuPedidosAutomaticos.SMAutomaticos.Visible = true;
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Confirma la recepcion del pedido pNumPedido de la sucursal con la cantidad recibida de
        /// cada insumo (se suma a su saldo) y lo marca entregado. Devuelve "OK" o el motivo.
        /// </summary>
        public static string ConfirmaPedido(string pCodSucursal, int pNumPedido, DateTime pFecha, List<PedidosCentralDetalle> pRecibidos)
        {
            // Negative amounts are rejected before anything is written. 0 is allowed and means
            // nothing arrived.
            if (pRecibidos.Any(r => r.CantidadRecibida < 0))
                return "La cantidad recibida no puede ser negativa, por favor revise.";

            // The header carries only the key and the confirmation date.
            Soltenix.Poco.Entity_Manager.PedidosCentral pedido = new Soltenix.Poco.Entity_Manager.PedidosCentral { CodSucursal = pCodSucursal, NumPedido = pNumPedido, FechaConfirmada = pFecha };
            List<PedidosCentralDetalle> detalle = pRecibidos.Select(r => new PedidosCentralDetalle
            {
                CodSucursal = pCodSucursal,
                NumPedido = pNumPedido,
                CodInsumo = r.CodInsumo.Trim(),
                CantidadRecibida = r.CantidadRecibida,
                Parcial = r.CantidadRecibida
            }).ToList();
            // Only positive amounts change saldos. With 10 ordered and 8 received, the saldo grows
            // by 8. A line received as 0 adds no saldo entry.
            List<StockInsumoSaldoActualDto> saldos = pRecibidos.Where(r => r.CantidadRecibida > 0)
                .Select(r => new StockInsumoSaldoActualDto { CodSucursal = pCodSucursal, CodInsumo = r.CodInsumo.Trim(), Cantidad = r.CantidadRecibida })
                .ToList();

            PedidosCentralManager manager = new PedidosCentralManager();
            // If this step fails, the delivery step is not attempted.
            if (!manager.InsertUpdatePedidosCentral(pedido, detalle, new List<PedidoEventos>(), saldos, true))
                return "Hubo problemas al confirmar el pedido, por favor informe del error al departamento de sistemas.";
            // By this point the received amounts are already written. Only "PROCESO CONCLUIDO"
            // counts as success; any other text is returned to the user as the reason.
            string entrega = manager.ConfirmaEntregaPedidoCentral(pCodSucursal, pNumPedido);
            return entrega == "PROCESO CONCLUIDO" ? "OK" : entrega;
        }

        private void CargaNumeros()
        {
            DataTable numeros = _PedidosCentralManager.ObtenerNorsDePedidoPorfecha(dtpFecha.Value.Date, _CodSuc) ?? new DataTable();
            cmbNumero.SelectedIndexChanged -= cmbNumero_SelectedIndexChanged;
            cmbNumero.DataSource = numeros;
            if (numeros.Columns.Contains("NumPedido"))
            {
                cmbNumero.DisplayMember = "NumPedido";
                cmbNumero.ValueMember = "NumPedido";
            }
            cmbNumero.SelectedIndexChanged += cmbNumero_SelectedIndexChanged;
            // Called directly because the handler was detached while rebinding.
            MuestraDetalle();
        }

        private void MuestraDetalle()
        {
            _DtDetalle = new DataTable();
            _DtDetalle.Columns.Add("CodInsumo", typeof(string));
            _DtDetalle.Columns.Add("Articulo", typeof(string));
            _DtDetalle.Columns.Add("Unidad", typeof(string));
            _DtDetalle.Columns.Add("CantidadPedido", typeof(decimal));
            _DtDetalle.Columns.Add("CantidadRecibida", typeof(decimal));

            int numero;
            List<ObtieneDetalleDePedidoDto> detalle = int.TryParse(Convert.ToString(cmbNumero.SelectedValue), out numero)
                ? _PedidosCentralManager.ObtieneDetalleDePedido(_CodSuc, numero) ?? new List<ObtieneDetalleDePedidoDto>()
                : new List<ObtieneDetalleDePedidoDto>();
            // The pedido counts as confirmed if any of its lines is confirmed.
            bool confirmado = detalle.Any(d => d.Confirmado);
            foreach (ObtieneDetalleDePedidoDto linea in detalle)
            {
                // Quantities arrive as text and are parsed with the invariant culture. A comma is
                // read as a thousands separator, not a decimal point, and unreadable text becomes
                // 0.
                decimal pedido = Numero(linea.CantidadPedido);
                // A pending pedido proposes receiving exactly what was ordered. A confirmed pedido
                // shows what was stored.
                _DtDetalle.Rows.Add(linea.CodigoInsumo, linea.Articulo, linea.Unidad, pedido, confirmado ? Numero(linea.CantidadRecibida) : pedido);
            }
            lblEstado.Text = detalle.Count == 0 ? string.Empty : confirmado ? "Pedido ya confirmado" : "Pedido pendiente de confirmacion";
            btnConfirmar.Enabled = detalle.Count > 0 && !confirmado;

            dgvDetalle.DataSource = _DtDetalle;
            foreach (DataGridViewColumn columna in dgvDetalle.Columns)
                columna.ReadOnly = confirmado || columna.Name != "CantidadRecibida";
            dgvDetalle.Columns["CodInsumo"].HeaderText = "Codigo";
            dgvDetalle.Columns["Articulo"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvDetalle.Columns["CantidadPedido"].HeaderText = "Pedido";
            dgvDetalle.Columns["CantidadRecibida"].HeaderText = "Recibido";
        }

        private static decimal Numero(string pTexto)
        {
            decimal valor;
            return decimal.TryParse(pTexto, NumberStyles.Number, CultureInfo.InvariantCulture, out valor) ? valor : 0;
        }

        #endregion

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void botnClose_MouseEnter(object sender, EventArgs e)
        {
            botnClose.ForeColor = Color.FromArgb(255, 255, 255);
            botnClose.BackColor = Color.FromArgb(180, 5, 5);
        }

        private void botnClose_MouseLeave(object sender, EventArgs e)
        {
            botnClose.ForeColor = Color.FromArgb(255, 255, 255);
            botnClose.BackColor = Color.Transparent;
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
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblFecha = new Label();
            this.dtpFecha = new DateTimePicker();
            this.lblNumero = new Label();
            this.cmbNumero = new ComboBox();
            this.lblEstado = new Label();
            this.dgvDetalle = new DataGridView();
            this.btnConfirmar = new Button();
            this.btnSalir = new Button();
            ((ISupportInitialize)(this.dgvDetalle)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(752, 30);
            this.lblTitulo.TabIndex = 20;
            this.lblTitulo.Text = "CONFIRMACION DE PEDIDOS";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.Cursor = Cursors.Hand;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(752, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(48, 30);
            this.botnClose.TabIndex = 21;
            this.botnClose.Text = "X";
            this.botnClose.TextAlign = ContentAlignment.MiddleRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            this.botnClose.MouseEnter += new EventHandler(this.botnClose_MouseEnter);
            this.botnClose.MouseLeave += new EventHandler(this.botnClose_MouseLeave);
            // 
            // lblFecha
            // 
            this.lblFecha.BackColor = Color.Transparent;
            this.lblFecha.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblFecha.Location = new Point(15, 45);
            this.lblFecha.Name = "lblFecha";
            this.lblFecha.Size = new Size(55, 22);
            this.lblFecha.TabIndex = 0;
            this.lblFecha.Text = "Fecha";
            // 
            // dtpFecha
            // 
            this.dtpFecha.Format = DateTimePickerFormat.Short;
            this.dtpFecha.Location = new Point(75, 43);
            this.dtpFecha.Name = "dtpFecha";
            this.dtpFecha.Size = new Size(110, 20);
            this.dtpFecha.TabIndex = 1;
            this.dtpFecha.ValueChanged += new EventHandler(this.dtpFecha_ValueChanged);
            // 
            // lblNumero
            // 
            this.lblNumero.BackColor = Color.Transparent;
            this.lblNumero.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblNumero.Location = new Point(205, 45);
            this.lblNumero.Name = "lblNumero";
            this.lblNumero.Size = new Size(80, 22);
            this.lblNumero.TabIndex = 2;
            this.lblNumero.Text = "Pedido N°";
            // 
            // cmbNumero
            // 
            this.cmbNumero.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbNumero.Location = new Point(290, 43);
            this.cmbNumero.Name = "cmbNumero";
            this.cmbNumero.Size = new Size(110, 21);
            this.cmbNumero.TabIndex = 3;
            this.cmbNumero.SelectedIndexChanged += new EventHandler(this.cmbNumero_SelectedIndexChanged);
            // 
            // lblEstado
            // 
            this.lblEstado.BackColor = Color.Transparent;
            this.lblEstado.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblEstado.Location = new Point(420, 45);
            this.lblEstado.Name = "lblEstado";
            this.lblEstado.Size = new Size(360, 22);
            this.lblEstado.TabIndex = 4;
            // 
            // dgvDetalle
            // 
            this.dgvDetalle.AllowUserToAddRows = false;
            this.dgvDetalle.AllowUserToDeleteRows = false;
            this.dgvDetalle.BackgroundColor = Color.White;
            this.dgvDetalle.Location = new Point(15, 80);
            this.dgvDetalle.Name = "dgvDetalle";
            this.dgvDetalle.RowHeadersWidth = 25;
            this.dgvDetalle.Size = new Size(770, 380);
            this.dgvDetalle.TabIndex = 5;
            this.dgvDetalle.DataError += new DataGridViewDataErrorEventHandler(this.dgvDetalle_DataError);
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnConfirmar.Location = new Point(270, 475);
            this.btnConfirmar.Name = "btnConfirmar";
            this.btnConfirmar.Size = new Size(130, 40);
            this.btnConfirmar.TabIndex = 6;
            this.btnConfirmar.Text = "&Confirmar";
            this.btnConfirmar.UseVisualStyleBackColor = true;
            this.btnConfirmar.Click += new EventHandler(this.btnConfirmar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSalir.Location = new Point(420, 475);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(110, 40);
            this.btnSalir.TabIndex = 7;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // PedidosCentralCentralGabo
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Tile;
            this.ClientSize = new Size(800, 550);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblFecha);
            this.Controls.Add(this.dtpFecha);
            this.Controls.Add(this.lblNumero);
            this.Controls.Add(this.cmbNumero);
            this.Controls.Add(this.lblEstado);
            this.Controls.Add(this.dgvDetalle);
            this.Controls.Add(this.btnConfirmar);
            this.Controls.Add(this.btnSalir);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PedidosCentralCentralGabo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.PedidosCentralCentralGabo_FormClosing);
            this.Load += new EventHandler(this.PedidosCentralCentralGabo_Load);
            ((ISupportInitialize)(this.dgvDetalle)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
