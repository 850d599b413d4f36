/*
 * Lists pending delivery orders in a FlexCell grid and hands the chosen one over to a new sale.
 * CargaReservas stores the rows in _DtReservas and copies them into grid rows from row 1 on, so
 * grid row n matches DataTable row n-1; btnCobrar depends on that match. Cobrar rechecks that the
 * order is still pending, loads the client and the address, and marks the order in use. It then
 * writes everything into static Facturacion fields, closes this form and the current sale, and
 * opens a new Facturacion in the same MDI parent.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Pedidos post pago y reservas delivery pendientes de facturar (boton POST PAGO de la venta,
    /// ClientesDeliveryManager.ObtieneReservasDelivery). Cobrar toma el pedido elegido (lo marca en
    /// uso), deja en Facturacion el cliente, la direccion y el pedido, y abre una venta delivery
    /// nueva con sus productos en lugar de la actual. Facturacion se deshabilita al abrirla y esta
    /// forma la vuelve a habilitar al cerrarse.
    /// </summary>
    public class ReservasyDelivery : Form
    {
        #region Atributos

        private readonly ClientesDeliveryManager _ClientesDeliveryManager;
        private readonly DosificacionManager _DosificacionManager;
        /// <summary>
        /// Holds the last list loaded. Its row order matches grid rows 1..n, so it is only replaced
        /// by CargaReservas, which also refills the grid.
        /// </summary>
        private DataTable _DtReservas;

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private FlexCell.Grid grdReservas;
        private Button btnActualizar;
        private Button btnCobrar;

        #endregion

        #region Constructor

        public ReservasyDelivery()
        {
            InitializeComponent();
            _ClientesDeliveryManager = new ClientesDeliveryManager();
            _DosificacionManager = new DosificacionManager();
        }

        #endregion

        #region Eventos

        private void ReservasyDelivery_Load(object sender, EventArgs e)
        {
            // Row 0 holds the headers and column 0 has zero width, so the visible data starts at
            // cell (1,1).
            grdReservas.Cols = 6;
            grdReservas.Rows = 1;
            grdReservas.Column(0).Width = 0;
            string[] titulos = { "", "Pedido", "Cliente - Dirección", "Fecha", "Transporte", "Total" };
            int[] anchos = { 0, 60, 330, 110, 90, 70 };
            for (int c = 1; c < titulos.Length; c++)
            {
                grdReservas.Cell(0, c).Text = titulos[c];
                grdReservas.Column(c).Width = anchos[c];
            }
            // The grid is locked and selects whole rows, so no cell can be edited and
            // ActiveCell.Row identifies the chosen order.
            grdReservas.Locked = true;
            grdReservas.SelectionMode = FlexCell.SelectionModeEnum.ByRow;
            CargaReservas();
        }

        private void btnActualizar_Click(object sender, EventArgs e)
        {
            CargaReservas();
        }

        private void btnCobrar_Click(object sender, EventArgs e)
        {
            // Valid rows run from 1 to Rows.Count. For example, with 3 orders, row 0 (the header)
            // or any row above 3 shows the warning.
            int fila = grdReservas.ActiveCell.Row;
            if (_DtReservas == null || fila < 1 || fila > _DtReservas.Rows.Count)
            {
                MessageBox.Show("Elija el pedido a cobrar.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The order number comes from the DataTable, not from the grid text.
            int delivery = Convert.ToInt32(_DtReservas.Rows[fila - 1]["Delivery"]);
            try
            {
                // The order is read again because the list may be stale. An empty result means it
                // is no longer pending, and the list is reloaded to match.
                DataTable reserva = _ClientesDeliveryManager.ObtieneReservaDelivery(delivery);
                if (reserva == null || reserva.Rows.Count == 0)
                {
                    MessageBox.Show("El pedido " + delivery + " ya no está pendiente.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    CargaReservas();
                    return;
                }
                string codDelivery = reserva.Rows[0]["CodDelivery"].ToString().Trim();
                // The ?? covers a null list and FirstOrDefault covers an empty one, so both lead
                // to the missing-client warning.
                ObtenerDatosClienteDeliveryDto cliente = (_ClientesDeliveryManager.ObtieneDatosClienteDelivery(codDelivery, Principal.WC_SUC)
                                                          ?? new List<ObtenerDatosClienteDeliveryDto>()).FirstOrDefault();
                if (cliente == null)
                {
                    MessageBox.Show("No se encontraron los datos del cliente " + codDelivery + ".", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // This marks the order in use. It happens before any Facturacion field is written,
                // so a null reply stops here with Facturacion untouched.
                HistorialAtencionDeliveryDto pedido = _ClientesDeliveryManager.UpdateUsoDelivery(delivery, true);
                if (pedido == null)
                {
                    MessageBox.Show("No se pudo tomar el pedido " + delivery + ".", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Observaciones is set to an empty string because the whole pedido object is
                // handed to Facturacion below.
                pedido.Observaciones = pedido.Observaciones ?? string.Empty;

                DataTable direcciones = _ClientesDeliveryManager.ObtieneDatosDireccionesDelivery(codDelivery, Principal.WC_SUC);
                // The address whose DireccionDeliveryId equals the order's DireccionId is
                // preferred; otherwise the client's first address is used. With no table or no
                // rows, direccion is null, so Referencia and varZona become empty and CodZona
                // becomes 0.
                DataRow direccion = direcciones?.AsEnumerable().FirstOrDefault(d => Convert.ToInt32(d["DireccionDeliveryId"]) == pedido.DireccionId)
                                    ?? direcciones?.AsEnumerable().FirstOrDefault();

                // Null name parts become empty strings, and CodSucursal is set to this branch.
                Facturacion.ClientesDeliveryDto = new ClientesDeliveryDto
                {
                    CodDelivery = cliente.CodDelivery,
                    CodCliente = cliente.CodCliente,
                    Nombre = cliente.Nombre ?? string.Empty,
                    Paterno = cliente.Paterno ?? string.Empty,
                    Materno = cliente.Materno ?? string.Empty,
                    Ci = cliente.Ci,
                    Email = cliente.Email,
                    Celular = cliente.Celular,
                    RazonSocial = cliente.RazonSocial,
                    Nit = cliente.Nit,
                    CodSap = cliente.CodSap,
                    Fecha = cliente.Fecha,
                    Empresa = cliente.Empresa,
                    TelefonoEmpresa = cliente.TelefonoEmpresa,
                    Clientes = cliente.Clientes,
                    CodSucursal = Principal.WC_SUC
                };
                // The id, phone and street come from the order itself; only Referencia comes from
                // the address row.
                Facturacion.DireccionesDeliveryDto = new DireccionesDeliveryDto
                {
                    DireccionDeliveryId = pedido.DireccionId,
                    CodDelivery = codDelivery,
                    Telefono = pedido.Telefono,
                    Referencia = direccion == null ? string.Empty : direccion["Referencia"].ToString(),
                    Direccion = pedido.Direccion ?? string.Empty,
                    Activo = true,
                    CodSucursal = Principal.WC_SUC
                };
                // These static fields are set before the new Facturacion is created below.
                // Examples: a null Comanda gives "0", and a blank CostoEnvio gives "0.00".
                // varConCosto is based on the numeric CostoDeEnvio, not on that string.
                Facturacion.HistorialAtencionDeliveryDto = pedido;
                Facturacion.varDelivery = true;
                Facturacion.PostPagoaDelivery = true;
                Facturacion.CajeroVendeDelivery = true;
                Facturacion.NumeroPedidoDelivery = delivery;
                Facturacion.NumComandaDelivery = (pedido.Comanda ?? 0).ToString();
                Facturacion.varCostoEnvio = string.IsNullOrWhiteSpace(pedido.CostoEnvio) ? "0.00" : pedido.CostoEnvio;
                Facturacion.varConCosto = pedido.CostoDeEnvio > 0;
                Facturacion.varDireccion = (pedido.Direccion ?? string.Empty).Trim();
                Facturacion.varZona = direccion == null ? string.Empty : direccion["Zona"].ToString().Trim();
                Facturacion.CodZona = direccion == null ? 0 : Convert.ToInt32(direccion["CodZona"]);
                Facturacion.varIdFactur = 0;

                // La venta en curso se cierra y se abre una nueva con el pedido, como desde el
                // historial de clientes delivery.
                Form padre = MdiParent;
                // The parent and the current sale are captured first so they are still at hand
                // after this form closes.
                Facturacion anterior = Facturacion.frmFacturacion;
                // Closing this form runs FormClosed, which re-enables the old sale window just
                // before that window is closed too.
                Close();
                if (anterior != null && !anterior.IsDisposed)
                    anterior.Close();
                // The active dosificaciones are reloaded into the static table before the new sale
                // is built.
                Facturacion.DtDosificaciones = _DosificacionManager.ObtieneDosificacionesActivos(Principal.WC_SUC, false, Principal.ActivaSfe);
                Principal.FormFacturacion = new Facturacion();
                UtilFunciones.EjecutarForm(padre, Principal.FormFacturacion);
            }
            catch (Exception ex)
            {
                // Any exception only shows its message; Facturacion fields already written keep
                // their values.
                MessageBox.Show(ex.Message, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ReservasyDelivery_FormClosed(object sender, FormClosedEventArgs e)
        {
            // This runs on every close: by X, after Cobrar, or through any other Close call.
            if (Facturacion.frmFacturacion != null && !Facturacion.frmFacturacion.IsDisposed)
                Facturacion.frmFacturacion.Enabled = true;
        }

        #endregion

        #region Metodos privados

        private void CargaReservas()
        {
            // Setting Rows to 1 drops the old data rows and keeps the header row.
            grdReservas.Rows = 1;
            _DtReservas = _ClientesDeliveryManager.ObtieneReservasDelivery(false);
            // On a null table the grid stays empty, and btnCobrar's own null check then blocks
            // cobrar.
            if (_DtReservas == null)
            {
                MessageBox.Show("No se pudieron leer los pedidos pendientes.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            foreach (DataRow reserva in _DtReservas.Rows)
            {
                // Each order adds one row at the bottom, which keeps grid row n matched to
                // DataTable row n-1.
                grdReservas.Rows = grdReservas.Rows + 1;
                int fila = grdReservas.Rows - 1;
                grdReservas.Cell(fila, 1).Text = reserva["Delivery"].ToString();
                grdReservas.Cell(fila, 2).Text = reserva["Descripcion"].ToString();
                grdReservas.Cell(fila, 3).Text = Convert.ToDateTime(reserva["FechaRegistro"]).ToString("dd/MM/yyyy HH:mm");
                grdReservas.Cell(fila, 4).Text = reserva["Transporte"].ToString();
                // For example, 1234.5 is shown as 1,234.50, with separators that follow the
                // current culture.
                grdReservas.Cell(fila, 5).Text = Convert.ToDecimal(reserva["Total"]).ToString("##,##0.00");
            }
            // Cobrar is disabled when the list is empty. Otherwise the first order's row is
            // selected.
            btnCobrar.Enabled = _DtReservas.Rows.Count > 0;
            if (_DtReservas.Rows.Count > 0)
                grdReservas.Range(1, 1, 1, 5).SelectCells();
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
            this.grdReservas = new FlexCell.Grid();
            this.btnActualizar = new Button();
            this.btnCobrar = new Button();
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
            this.lblTitulo.Size = new Size(660, 30);
            this.lblTitulo.Text = "POST PAGO Y RESERVAS";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = fuenteTitulo;
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(660, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(40, 30);
            this.botnClose.TabIndex = 3;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "X";
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // grdReservas
            // 
            this.grdReservas.Location = new Point(12, 40);
            this.grdReservas.Name = "grdReservas";
            this.grdReservas.Size = new Size(676, 280);
            this.grdReservas.TabIndex = 0;
            // 
            // btnActualizar / btnCobrar
            // 
            this.btnActualizar.Font = fuenteEtiqueta;
            this.btnActualizar.Location = new Point(12, 330);
            this.btnActualizar.Name = "btnActualizar";
            this.btnActualizar.Size = new Size(130, 38);
            this.btnActualizar.TabIndex = 1;
            this.btnActualizar.Text = "ACTUALIZAR";
            this.btnActualizar.Click += new EventHandler(this.btnActualizar_Click);
            this.btnCobrar.BackColor = Color.FromArgb(40, 140, 60);
            this.btnCobrar.Font = fuenteEtiqueta;
            this.btnCobrar.ForeColor = Color.White;
            this.btnCobrar.Location = new Point(558, 330);
            this.btnCobrar.Name = "btnCobrar";
            this.btnCobrar.Size = new Size(130, 38);
            this.btnCobrar.TabIndex = 2;
            this.btnCobrar.Text = "COBRAR";
            this.btnCobrar.UseVisualStyleBackColor = false;
            this.btnCobrar.Click += new EventHandler(this.btnCobrar_Click);
            // 
            // ReservasyDelivery
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(700, 380);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.grdReservas);
            this.Controls.Add(this.btnActualizar);
            this.Controls.Add(this.btnCobrar);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReservasyDelivery";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.ReservasyDelivery_FormClosed);
            this.Load += new EventHandler(this.ReservasyDelivery_Load);
            this.ResumeLayout(false);
        }
    }
}
