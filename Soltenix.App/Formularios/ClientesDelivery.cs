/*
 * Searches the branch's delivery customers, edits one customer with one address, and branches to
 * that customer's order history or to a new delivery sale. Search results sit in _DtClientes,
 * aligned with grid rows 1..n behind the header row. The chosen customer's addresses sit in
 * _DtDirecciones, aligned with cmbDireccion, whose extra last entry stands for a new address.
 * _CodDeliveryElegido separates editing from registering. Leaving for history or a sale sets
 * _Continua and closes this form before EjecutarForm opens the next one in the saved MDI parent.
 * The sale gets its customer, address and cost through static Facturacion fields, set before the
 * Facturacion instance is created.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Soltenix.App.Controles;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Clientes delivery de la sucursal: busqueda por telefono, C.I. o apellido
    /// (ClientesDeliveryManager.FiltrarDatosClientesDelivery), registro o cambio de un cliente con
    /// una direccion, su telefono y su zona (InsertUpdateCLientesDelivery). Del cliente elegido y
    /// una de sus direcciones se va al historial de sus pedidos (ClientesDeliveryHistorial, que
    /// vuelve a abrir esta forma si se cancela) o a un pedido nuevo en la venta (Facturacion como
    /// venta delivery, DesdeFormularioDelivery). Cerrada con la X vuelve al menu de ventas.
    /// </summary>
    public class ClientesDelivery : Form
    {
        #region Atributos

        /// <summary>
        /// All four managers are created in the constructor after InitializeComponent.
        /// </summary>
        private readonly ClientesDeliveryManager _ClientesDeliveryManager;
        private readonly ZonaCostoManager _ZonaCostoManager;
        private readonly DosificacionManager _DosificacionManager;
        private readonly ConfiguracionManager _ConfiguracionManager;
        /// <summary>
        /// Row k of this table is grid row k+1, because grid row 0 holds the headers;
        /// MuestraCliente relies on that offset.
        /// </summary>
        private DataTable _DtClientes;
        /// <summary>
        /// Row k matches cmbDireccion item k; the index equal to Rows.Count is the "(Dirección
        /// nueva)" entry and maps to no row.
        /// </summary>
        private DataTable _DtDirecciones;
        /// <summary>
        /// El cliente elegido en la grilla; null mientras se registra uno nuevo.
        /// </summary>
        private string _CodDeliveryElegido;
        /// <summary>
        /// Verdadero cuando la forma se cierra para ir al historial o a la venta.
        /// </summary>
        private bool _Continua;

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblBuscar;
        private TextBox txtBuscarTelefono;
        private TextBox txtBuscarCi;
        private TextBox txtBuscarApellido;
        private Button btnBuscar;
        private FlexCell.Grid grdClientes;
        private GroupBox gbxCliente;
        private Label lblNombre;
        private TextBox txtNombre;
        private TextBox txtPaterno;
        private TextBox txtMaterno;
        private Label lblCi;
        private TextBox txtCi;
        private Label lblNit;
        private TextBox txtNit;
        private Label lblRazonSocial;
        private TextBox txtRazonSocial;
        private Label lblDireccionElegida;
        private ComboBox cmbDireccion;
        private Label lblTelefono;
        private TextBox txtTelefono;
        private Label lblDireccion;
        private TextBox txtDireccion;
        private Label lblReferencia;
        private TextBox txtReferencia;
        private Label lblZona;
        private ComboBox cmbZona;
        private Button btnNuevo;
        private Button btnGuardar;
        private Button btnHistorial;
        private Button btnPedido;

        #endregion

        #region Constructor

        public ClientesDelivery()
        {
            InitializeComponent();
            _ClientesDeliveryManager = new ClientesDeliveryManager();
            _ZonaCostoManager = new ZonaCostoManager();
            _DosificacionManager = new DosificacionManager();
            _ConfiguracionManager = new ConfiguracionManager();
        }

        #endregion

        #region Eventos

        private void ClientesDelivery_Load(object sender, EventArgs e)
        {
            // La venta delivery oculta el menu de ventas (Facturacion_Shown); desde la barra de menus aun no existe.
            if (SubMenuVentas.SMVentas == null || SubMenuVentas.SMVentas.IsDisposed)
                new SubMenuVentas { MdiParent = MdiParent };
            // The sales submenu is hidden in every case, even right after being created here.
            // FormClosing shows it again unless the form is left for history or a sale.
            SubMenuVentas.SMVentas.Visible = false;

            // Column 0 has width 0, so data goes in columns 1..7; the titulos and anchos arrays
            // are indexed by grid column, and their entry 0 is skipped.
            grdClientes.Cols = 8;
            grdClientes.Rows = 1;
            grdClientes.Column(0).Width = 0;
            string[] titulos = { "", "Código", "Nombre", "Paterno", "Materno", "C.I.", "Teléfono", "NIT" };
            int[] anchos = { 0, 70, 120, 100, 100, 80, 90, 90 };
            for (int c = 1; c < titulos.Length; c++)
            {
                grdClientes.Cell(0, c).Text = titulos[c];
                grdClientes.Column(c).Width = anchos[c];
            }
            // The grid is read-only and selects whole rows, so clicking any cell picks a customer.
            grdClientes.Locked = true;
            grdClientes.SelectionMode = FlexCell.SelectionModeEnum.ByRow;

            // If no zones come back, cmbZona stays empty, and btnGuardar then refuses to save
            // because SelectedValue is null.
            DataTable zonas = _ZonaCostoManager.ObtenerZonas(Principal.WC_SUC);
            if (zonas != null)
            {
                cmbZona.DisplayMember = "Descripcion";
                cmbZona.ValueMember = "CodZona";
                cmbZona.DataSource = zonas;
            }
            // Clearing also disables Historial and Pedido until a customer is shown.
            LimpiaCliente();
        }

        private void btnBuscar_Click(object sender, EventArgs e)
        {
            // Setting Rows to 1 drops earlier results but keeps the header row.
            grdClientes.Rows = 1;
            LimpiaCliente();
            // Only the C.I., surname and phone boxes feed the filter; the other arguments are
            // passed as fixed empty strings and false.
            _DtClientes = _ClientesDeliveryManager.FiltrarDatosClientesDelivery(txtBuscarCi.Text.Trim(), txtBuscarApellido.Text.Trim(), string.Empty,
                                                                                string.Empty, txtBuscarTelefono.Text.Trim(), string.Empty, false);
            // null means the query failed; an empty table means no match and is handled below.
            if (_DtClientes == null)
            {
                MessageBox.Show("No se pudo buscar a los clientes, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            foreach (DataRow cliente in _DtClientes.Rows)
            {
                // Each result row is appended in table order, keeping the one-row offset between
                // table and grid.
                grdClientes.Rows = grdClientes.Rows + 1;
                int fila = grdClientes.Rows - 1;
                string[] columnas = { "CodDelivery", "Nombre", "Paterno", "Materno", "Ci", "Telefono", "Nit" };
                for (int c = 0; c < columnas.Length; c++)
                    grdClientes.Cell(fila, c + 1).Text = Valor(cliente, columnas[c]);
            }
            // With no match, the searched C.I. and phone are copied into the edit boxes to start a
            // new registration.
            if (_DtClientes.Rows.Count == 0)
            {
                MessageBox.Show("No se encontraron clientes; puede registrarlo como nuevo.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtCi.Text = txtBuscarCi.Text.Trim();
                txtTelefono.Text = txtBuscarTelefono.Text.Trim();
                return;
            }
            // The first data row, columns 1..7, is selected and its customer shown.
            grdClientes.Range(1, 1, 1, 7).SelectCells();
            MuestraCliente();
        }

        /// <summary>
        /// Both grid events reload the customer and its addresses from the database on each call.
        /// </summary>
        private void grdClientes_EnterRow(object Sender, FlexCell.Grid.EnterRowEventArgs e)
        {
            MuestraCliente();
        }

        private void grdClientes_Click(object Sender, EventArgs e)
        {
            MuestraCliente();
        }

        private void cmbDireccion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // null covers the "(Dirección nueva)" entry and an emptied combo. Only address and
            // reference are cleared; phone and zone keep their values.
            DataRow direccion = DireccionElegida();
            if (direccion == null)
            {
                txtDireccion.Text = string.Empty;
                txtReferencia.Text = string.Empty;
                return;
            }
            txtTelefono.Text = Valor(direccion, "Telefono");
            txtDireccion.Text = Valor(direccion, "Direccion");
            txtReferencia.Text = Valor(direccion, "Referencia");
            cmbZona.SelectedValue = Convert.ToInt32(direccion["CodZona"]);
        }

        private void btnNuevo_Click(object sender, EventArgs e)
        {
            // Clearing _CodDeliveryElegido makes the next save register a new customer keyed by
            // the typed C.I.
            LimpiaCliente();
            txtNombre.Focus();
        }

        /// <summary>
        /// Registra un cliente nuevo (su codigo es el C.I.) o graba los cambios del elegido; la
        /// direccion elegida se actualiza, o se agrega una nueva si no hay ninguna elegida.
        /// </summary>
        private void btnGuardar_Click(object sender, EventArgs e)
        {
            // NIT, razón social, maternal surname and reference may stay blank; every other field,
            // including a zone, is required.
            if (txtNombre.Text.Trim().Length == 0 || txtPaterno.Text.Trim().Length == 0 || txtCi.Text.Trim().Length == 0
                || txtTelefono.Text.Trim().Length == 0 || txtDireccion.Text.Trim().Length == 0 || cmbZona.SelectedValue == null)
            {
                MessageBox.Show("Introduzca nombre, apellido paterno, C.I., teléfono, dirección y zona.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string codDelivery = CodDeliveryElegido() ?? txtCi.Text.Trim();
            DataRow direccionElegida = DireccionElegida();
            // A new address gets the highest existing id plus one: ids 1, 2 and 5 give 6, and a
            // customer with none gets 1.
            int direccionId = direccionElegida == null ? SiguienteDireccionId() : Convert.ToInt32(direccionElegida["DireccionDeliveryId"]);
            // For an existing customer, the stored record is reloaded so that fields this form
            // does not show (email, card, company, age and others) are written back unchanged. A
            // new customer gets null for them, and the server time as Fecha.
            ObtenerDatosClienteDeliveryDto anterior = CodDeliveryElegido() == null ? null
                : (_ClientesDeliveryManager.ObtieneDatosClienteDelivery(codDelivery, Principal.WC_SUC) ?? new List<ObtenerDatosClienteDeliveryDto>()).FirstOrDefault();
            // Server time is used for both the new customer's Fecha and the address's
            // FechaHoraRegistro.
            DateTime ahora = _ConfiguracionManager.FechaServidor();

            // A blank NIT falls back to the C.I. and a blank razón social to the paternal surname:
            // C.I. "4567890" with NIT empty saves Nit "4567890".
            var cliente = new Soltenix.Poco.Entity_Manager.ClientesDelivery
            {
                CodDelivery = codDelivery,
                CodCliente = anterior?.CodCliente,
                Nombre = txtNombre.Text.Trim(),
                Paterno = txtPaterno.Text.Trim(),
                Materno = txtMaterno.Text.Trim(),
                Ci = txtCi.Text.Trim(),
                Nit = txtNit.Text.Trim().Length > 0 ? txtNit.Text.Trim() : txtCi.Text.Trim(),
                RazonSocial = txtRazonSocial.Text.Trim().Length > 0 ? txtRazonSocial.Text.Trim() : txtPaterno.Text.Trim(),
                Email = anterior?.Email,
                Celular = anterior?.Celular,
                CodSap = anterior?.CodSap,
                Empresa = anterior?.Empresa,
                TelefonoEmpresa = anterior?.TelefonoEmpresa,
                Interno = anterior?.Interno,
                Ocupacion = anterior?.Ocupacion,
                Clientes = anterior?.Clientes,
                NroTarjeta = anterior?.NroTarjeta,
                ClaveTarjeta = anterior?.ClaveTarjeta,
                Edad = anterior?.Edad,
                Sexo = anterior?.Sexo,
                Fecha = anterior == null ? ahora : anterior.Fecha,
                FechaNacimiento = anterior?.FechaNacimiento,
                CodSucursal = Principal.WC_SUC
            };
            // The phone and address records share codDelivery and direccionId, so an existing id
            // updates that address and a new id adds one.
            var telefono = new Soltenix.Poco.Entity_Manager.DireccionesDelivery
            {
                CodDelivery = codDelivery,
                DireccionDeliveryId = direccionId,
                Telefono = txtTelefono.Text.Trim(),
                Activo = true
            };
            var direccion = new Soltenix.Poco.Entity_Manager.Direcciones
            {
                CodDelivery = codDelivery,
                DireccionDeliveryId = direccionId,
                Descripcion = txtDireccion.Text.Trim(),
                Referencia = txtReferencia.Text.Trim(),
                CodZona = Convert.ToInt32(cmbZona.SelectedValue),
                Activo = true,
                Revisado = false,
                FechaHoraRegistro = ahora,
                CodSucursal = Principal.WC_SUC
            };

            // A null result means the save failed and gets the generic CuadroMensaje(false).
            var grabado = _ClientesDeliveryManager.InsertUpdateCLientesDelivery(cliente, telefono, direccion);
            if (grabado == null)
            {
                Principal.Mensaje = new CuadroMensaje(false);
                Principal.Mensaje.ShowDialog();
                return;
            }
            Principal.Mensaje = new CuadroMensaje(true, "Cliente " + grabado.CodDelivery + " grabado.", false, "");
            Principal.Mensaje.ShowDialog();

            // Searching again by the saved C.I. alone refreshes the grid and shows the customer
            // with its updated address list.
            txtBuscarCi.Text = grabado.Ci;
            txtBuscarTelefono.Text = string.Empty;
            txtBuscarApellido.Text = string.Empty;
            btnBuscar.PerformClick();
        }

        private void btnHistorial_Click(object sender, EventArgs e)
        {
            string codDelivery = CodDeliveryElegido();
            if (codDelivery == null)
            {
                MessageBox.Show("Elija el cliente.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // DesdeFormularioDelivery is set before leaving, and FormClosing does not reset it
            // because _Continua is set.
            Facturacion.DesdeFormularioDelivery = true;
            var historial = new ClientesDeliveryHistorial();
            historial.CodDelivery = codDelivery;
            // MdiParent is read before Close so the history form opens in the same MDI parent.
            Form padre = MdiParent;
            // _Continua must be true before Close, or FormClosing would restore the menus and
            // clear DesdeFormularioDelivery.
            _Continua = true;
            Close();
            UtilFunciones.EjecutarForm(padre, historial);
        }

        /// <summary>
        /// Abre la venta como pedido delivery nuevo del cliente y la direccion elegidos.
        /// </summary>
        private void btnPedido_Click(object sender, EventArgs e)
        {
            string codDelivery = CodDeliveryElegido();
            DataRow direccion = DireccionElegida();
            // A stored address is required; the "(Dirección nueva)" entry yields null here and
            // blocks the order.
            if (codDelivery == null || direccion == null)
            {
                MessageBox.Show("Elija el cliente y la dirección de entrega.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The customer is reloaded from the database rather than taken from the grid, so the
            // sale gets every field, such as email and observations.
            ObtenerDatosClienteDeliveryDto cliente = (_ClientesDeliveryManager.ObtieneDatosClienteDelivery(codDelivery, Principal.WC_SUC)
                                                      ?? new List<ObtenerDatosClienteDeliveryDto>()).FirstOrDefault();
            if (cliente == null)
            {
                MessageBox.Show("No se encontraron los datos del cliente " + codDelivery + ".", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            int direccionId = Convert.ToInt32(direccion["DireccionDeliveryId"]);
            int codZona = Convert.ToInt32(direccion["CodZona"]);
            // A null cost counts as zero: CostoEnvio "0.00", CostoDeEnvio 0 and varConCosto false.
            var costo = _ZonaCostoManager.ObtenerZonaCostoPorId(Principal.WC_SUC, codZona);
            // Missing parts become empty, and the outer Trim removes the trailing space: "ANA",
            // "ROJAS" and null give "ANA ROJAS".
            string nombre = ((cliente.Nombre ?? string.Empty).Trim() + " " + (cliente.Paterno ?? string.Empty).Trim() + " " + (cliente.Materno ?? string.Empty).Trim()).Trim();

            // These static fields are the sale's input and must be set before the Facturacion
            // instance is created below.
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
            Facturacion.DireccionesDeliveryDto = new DireccionesDeliveryDto
            {
                DireccionDeliveryId = direccionId,
                CodDelivery = codDelivery,
                Telefono = Valor(direccion, "Telefono"),
                Referencia = Valor(direccion, "Referencia"),
                Direccion = Valor(direccion, "Direccion"),
                Activo = true,
                CodSucursal = Principal.WC_SUC
            };
            Facturacion.HistorialAtencionDeliveryDto = new HistorialAtencionDeliveryDto
            {
                CodDelivery = codDelivery,
                Delivery = 0,
                Nombre = nombre,
                Ci = cliente.Ci,
                Nit = cliente.Nit,
                RazonSocial = cliente.RazonSocial,
                Telefono = Valor(direccion, "Telefono"),
                DireccionId = direccionId,
                Direccion = Valor(direccion, "Direccion"),
                Transporte = "El disponible",
                CodTelefonista = Principal.idUsuarioPrincipal,
                CostoEnvio = costo == null ? "0.00" : costo.Costo.ToString("0.00"),
                CostoDeEnvio = costo == null ? 0 : costo.Costo,
                FechaRegistro = _ConfiguracionManager.FechaServidor(),
                Comanda = 0,
                Reclamo = string.Empty,
                Observaciones = cliente.Observaciones ?? string.Empty,
                CodSucursal = Principal.WC_SUC,
                IdFactur = null,
                TipoDocumento = 1
            };
            Facturacion.varDelivery = true;
            Facturacion.varCostoEnvio = costo == null ? "0.00" : costo.Costo.ToString("0.00");
            Facturacion.varConCosto = costo != null && costo.Costo > 0;
            // Address and reference are joined with a space, and Trim drops the trailing space
            // when the reference is empty.
            Facturacion.varDireccion = (Valor(direccion, "Direccion") + " " + Valor(direccion, "Referencia")).Trim();
            Facturacion.varZona = Valor(direccion, "Zona");
            // The per-order statics are overwritten on every new order, so values from an earlier
            // delivery sale do not carry over.
            Facturacion.varIdFactur = 0;
            Facturacion.CodZona = codZona;
            Facturacion.NumeroPedidoDelivery = 0;
            Facturacion.CajeroVendeDelivery = false;
            Facturacion.DesdeFormularioDelivery = true;
            // Dosificaciones are loaded for this branch before the sale opens.
            Facturacion.DtDosificaciones = _DosificacionManager.ObtieneDosificacionesActivos(Principal.WC_SUC, false, Principal.ActivaSfe);

            Form padre = MdiParent;
            _Continua = true;
            Close();
            // Principal.FormFacturacion is pointed at the new sale before it is shown.
            var venta = new Facturacion();
            venta.CostoDeEnvioDelivery = costo == null ? 0 : costo.Costo;
            Principal.FormFacturacion = venta;
            UtilFunciones.EjecutarForm(padre, venta);
            // These buttons are hidden after EjecutarForm, on the sale instance just opened.
            venta.BtnPostPago.Visible = false;
            venta.BtnAnularFactura.Visible = false;
            venta.BtnMasOpciones.Visible = false;
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ClientesDelivery_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close that does not continue clears the delivery flag and restores the menu.
            // SMVentas is checked because it may have been disposed meanwhile.
            if (!_Continua)
            {
                Facturacion.DesdeFormularioDelivery = false;
                if (Principal.MenuBarras)
                {
                    Principal.menuPrin.Enabled = true;
                    MenuPrincipal.MPrincipal.Visible = true;
                    Principal.MenuBarras = false;
                }
                else if (SubMenuVentas.SMVentas != null && !SubMenuVentas.SMVentas.IsDisposed)
                    SubMenuVentas.SMVentas.Visible = true;
            }
        }

        #endregion

        #region Metodos privados

        private string CodDeliveryElegido()
        {
            return _CodDeliveryElegido;
        }

        private DataRow DireccionElegida()
        {
            // SelectedIndex is -1 with nothing selected, and the index past the last row is the
            // new-address entry; both return null.
            int indice = cmbDireccion.SelectedIndex;
            return _DtDirecciones != null && indice >= 0 && indice < _DtDirecciones.Rows.Count ? _DtDirecciones.Rows[indice] : null;
        }

        private int SiguienteDireccionId()
        {
            if (_DtDirecciones == null || _DtDirecciones.Rows.Count == 0)
                return 1;
            // The ids are converted from the column value, so their stored type does not matter;
            // the result is one above the largest.
            return _DtDirecciones.AsEnumerable().Max(d => Convert.ToInt32(d["DireccionDeliveryId"])) + 1;
        }

        /// <summary>
        /// Llena el cliente elegido y sus direcciones.
        /// </summary>
        private void MuestraCliente()
        {
            // Grid row r maps to table row r-1. The guard drops the header row, a missing table
            // and a grid with no data rows.
            int fila = grdClientes.ActiveCell.Row;
            if (_DtClientes == null || fila < 1 || fila > _DtClientes.Rows.Count || grdClientes.Rows <= 1)
                return;
            _CodDeliveryElegido = Valor(_DtClientes.Rows[fila - 1], "CodDelivery");
            string codDelivery = _CodDeliveryElegido;
            DataRow cliente = _DtClientes.Rows[grdClientes.ActiveCell.Row - 1];
            txtNombre.Text = Valor(cliente, "Nombre");
            txtPaterno.Text = Valor(cliente, "Paterno");
            txtMaterno.Text = Valor(cliente, "Materno");
            txtCi.Text = Valor(cliente, "Ci");
            // The C.I. cannot be edited while a stored customer is shown; LimpiaCliente unlocks it
            // for new customers.
            txtCi.ReadOnly = true;
            txtNit.Text = Valor(cliente, "Nit");
            txtRazonSocial.Text = Valor(cliente, "RazonSocial");

            // The combo is rebuilt with one item per address, in table order, followed by the
            // new-address entry.
            cmbDireccion.Items.Clear();
            _DtDirecciones = _ClientesDeliveryManager.ObtieneDatosDireccionesDelivery(codDelivery, Principal.WC_SUC);
            if (_DtDirecciones != null)
            {
                foreach (DataRow direccion in _DtDirecciones.Rows)
                    cmbDireccion.Items.Add(Valor(direccion, "Direccion") + " - " + Valor(direccion, "Zona") + " (" + Valor(direccion, "Telefono") + ")");
            }
            cmbDireccion.Items.Add("(Dirección nueva)");
            // Selecting index 0 fires SelectedIndexChanged, which fills phone, address, reference
            // and zone from the first address. With no stored addresses, index 0 is the
            // new-address entry, and the phone falls back to the customer row's Telefono below.
            cmbDireccion.SelectedIndex = 0;
            if (DireccionElegida() == null)
            {
                txtTelefono.Text = Valor(cliente, "Telefono");
                txtDireccion.Text = string.Empty;
                txtReferencia.Text = string.Empty;
            }
            // Historial and Pedido become available only once a customer is shown.
            btnHistorial.Enabled = true;
            btnPedido.Enabled = true;
        }

        private void LimpiaCliente()
        {
            // Only customer state is reset; the search boxes, the results grid and the zone
            // selection keep their values.
            _DtDirecciones = null;
            _CodDeliveryElegido = null;
            foreach (TextBox caja in new[] { txtNombre, txtPaterno, txtMaterno, txtCi, txtNit, txtRazonSocial, txtTelefono, txtDireccion, txtReferencia })
                caja.Text = string.Empty;
            txtCi.ReadOnly = false;
            cmbDireccion.Items.Clear();
            btnHistorial.Enabled = false;
            btnPedido.Enabled = false;
        }

        private static string Valor(DataRow pFila, string pColumna)
        {
            // A missing column gives an empty string, and so does DBNull, since Convert.ToString
            // turns it into an empty string.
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
        /// The four action buttons are built in a loop at x = 12 + i*196 (12, 208, 404, 600) with
        /// TabIndex 7 to 10. AcceptButton is Buscar, so Enter runs a search.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblBuscar = new Label();
            this.txtBuscarTelefono = new TextBox();
            this.txtBuscarCi = new TextBox();
            this.txtBuscarApellido = new TextBox();
            this.btnBuscar = new Button();
            this.grdClientes = new FlexCell.Grid();
            this.gbxCliente = new GroupBox();
            this.lblNombre = new Label();
            this.txtNombre = new TextBox();
            this.txtPaterno = new TextBox();
            this.txtMaterno = new TextBox();
            this.lblCi = new Label();
            this.txtCi = new TextBox();
            this.lblNit = new Label();
            this.txtNit = new TextBox();
            this.lblRazonSocial = new Label();
            this.txtRazonSocial = new TextBox();
            this.lblDireccionElegida = new Label();
            this.cmbDireccion = new ComboBox();
            this.lblTelefono = new Label();
            this.txtTelefono = new TextBox();
            this.lblDireccion = new Label();
            this.txtDireccion = new TextBox();
            this.lblReferencia = new Label();
            this.txtReferencia = new TextBox();
            this.lblZona = new Label();
            this.cmbZona = new ComboBox();
            this.btnNuevo = new Button();
            this.btnGuardar = new Button();
            this.btnHistorial = new Button();
            this.btnPedido = new Button();
            this.gbxCliente.SuspendLayout();
            this.SuspendLayout();
            Font fuenteTitulo = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            Font fuenteEtiqueta = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = fuenteTitulo;
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(760, 30);
            this.lblTitulo.Text = "CLIENTES DELIVERY";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = fuenteTitulo;
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(760, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(40, 30);
            this.botnClose.TabIndex = 20;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "X";
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // lblBuscar / txtBuscarTelefono / txtBuscarCi / txtBuscarApellido / btnBuscar
            // 
            this.lblBuscar.BackColor = Color.Transparent;
            this.lblBuscar.Font = fuenteEtiqueta;
            this.lblBuscar.Location = new Point(12, 42);
            this.lblBuscar.Name = "lblBuscar";
            this.lblBuscar.Size = new Size(236, 20);
            this.lblBuscar.Text = "Teléfono, C.I., apellido:";
            this.txtBuscarTelefono.Location = new Point(250, 40);
            this.txtBuscarTelefono.MaxLength = 50;
            this.txtBuscarTelefono.Name = "txtBuscarTelefono";
            this.txtBuscarTelefono.Size = new Size(130, 20);
            this.txtBuscarTelefono.TabIndex = 1;
            this.txtBuscarCi.Location = new Point(386, 40);
            this.txtBuscarCi.MaxLength = 20;
            this.txtBuscarCi.Name = "txtBuscarCi";
            this.txtBuscarCi.Size = new Size(120, 20);
            this.txtBuscarCi.TabIndex = 2;
            this.txtBuscarApellido.CharacterCasing = CharacterCasing.Upper;
            this.txtBuscarApellido.Location = new Point(512, 40);
            this.txtBuscarApellido.MaxLength = 100;
            this.txtBuscarApellido.Name = "txtBuscarApellido";
            this.txtBuscarApellido.Size = new Size(150, 20);
            this.txtBuscarApellido.TabIndex = 3;
            this.btnBuscar.Font = fuenteEtiqueta;
            this.btnBuscar.Location = new Point(668, 36);
            this.btnBuscar.Name = "btnBuscar";
            this.btnBuscar.Size = new Size(120, 28);
            this.btnBuscar.TabIndex = 4;
            this.btnBuscar.Text = "BUSCAR";
            this.btnBuscar.Click += new EventHandler(this.btnBuscar_Click);
            // 
            // grdClientes
            // 
            this.grdClientes.Location = new Point(12, 72);
            this.grdClientes.Name = "grdClientes";
            this.grdClientes.Size = new Size(776, 170);
            this.grdClientes.TabIndex = 5;
            this.grdClientes.Click += new FlexCell.Grid.ClickEventHandler(this.grdClientes_Click);
            this.grdClientes.EnterRow += new FlexCell.Grid.EnterRowEventHandler(this.grdClientes_EnterRow);
            // 
            // gbxCliente
            // 
            this.gbxCliente.BackColor = Color.Transparent;
            this.gbxCliente.Controls.Add(this.lblNombre);
            this.gbxCliente.Controls.Add(this.txtNombre);
            this.gbxCliente.Controls.Add(this.txtPaterno);
            this.gbxCliente.Controls.Add(this.txtMaterno);
            this.gbxCliente.Controls.Add(this.lblCi);
            this.gbxCliente.Controls.Add(this.txtCi);
            this.gbxCliente.Controls.Add(this.lblNit);
            this.gbxCliente.Controls.Add(this.txtNit);
            this.gbxCliente.Controls.Add(this.lblRazonSocial);
            this.gbxCliente.Controls.Add(this.txtRazonSocial);
            this.gbxCliente.Controls.Add(this.lblDireccionElegida);
            this.gbxCliente.Controls.Add(this.cmbDireccion);
            this.gbxCliente.Controls.Add(this.lblTelefono);
            this.gbxCliente.Controls.Add(this.txtTelefono);
            this.gbxCliente.Controls.Add(this.lblDireccion);
            this.gbxCliente.Controls.Add(this.txtDireccion);
            this.gbxCliente.Controls.Add(this.lblReferencia);
            this.gbxCliente.Controls.Add(this.txtReferencia);
            this.gbxCliente.Controls.Add(this.lblZona);
            this.gbxCliente.Controls.Add(this.cmbZona);
            this.gbxCliente.Font = fuenteEtiqueta;
            this.gbxCliente.Location = new Point(12, 250);
            this.gbxCliente.Name = "gbxCliente";
            this.gbxCliente.Size = new Size(776, 170);
            this.gbxCliente.TabIndex = 6;
            this.gbxCliente.TabStop = false;
            this.gbxCliente.Text = "Cliente";
            Label[] etiquetas = { this.lblNombre, this.lblCi, this.lblRazonSocial, this.lblDireccionElegida, this.lblTelefono, this.lblDireccion, this.lblReferencia, this.lblZona };
            string[] nombres = { "lblNombre", "lblCi", "lblRazonSocial", "lblDireccionElegida", "lblTelefono", "lblDireccion", "lblReferencia", "lblZona" };
            string[] textos = { "Nombre:", "C.I.:", "Razón social:", "Direcciones:", "Teléfono:", "Dirección:", "Referencia:", "Zona:" };
            Point[] posiciones = { new Point(10, 22), new Point(10, 48), new Point(10, 74), new Point(10, 100), new Point(392, 48), new Point(10, 126), new Point(392, 126), new Point(392, 74) };
            for (int i = 0; i < etiquetas.Length; i++)
            {
                etiquetas[i].Location = posiciones[i];
                etiquetas[i].Name = nombres[i];
                etiquetas[i].Size = new Size(88, 20);
                etiquetas[i].Text = textos[i];
            }
            this.lblNit.Location = new Point(200, 48);
            this.lblNit.Name = "lblNit";
            this.lblNit.Size = new Size(36, 20);
            this.lblNit.Text = "NIT:";
            this.txtNombre.CharacterCasing = CharacterCasing.Upper;
            this.txtNombre.Location = new Point(100, 20);
            this.txtNombre.Name = "txtNombre";
            this.txtNombre.Size = new Size(200, 21);
            this.txtNombre.TabIndex = 1;
            this.txtPaterno.CharacterCasing = CharacterCasing.Upper;
            this.txtPaterno.Location = new Point(306, 20);
            this.txtPaterno.Name = "txtPaterno";
            this.txtPaterno.Size = new Size(200, 21);
            this.txtPaterno.TabIndex = 2;
            this.txtMaterno.CharacterCasing = CharacterCasing.Upper;
            this.txtMaterno.Location = new Point(512, 20);
            this.txtMaterno.Name = "txtMaterno";
            this.txtMaterno.Size = new Size(254, 21);
            this.txtMaterno.TabIndex = 3;
            this.txtCi.Location = new Point(100, 46);
            this.txtCi.MaxLength = 20;
            this.txtCi.Name = "txtCi";
            this.txtCi.Size = new Size(96, 21);
            this.txtCi.TabIndex = 4;
            this.txtNit.Location = new Point(238, 46);
            this.txtNit.MaxLength = 20;
            this.txtNit.Name = "txtNit";
            this.txtNit.Size = new Size(146, 21);
            this.txtNit.TabIndex = 5;
            this.txtTelefono.Location = new Point(482, 46);
            this.txtTelefono.MaxLength = 50;
            this.txtTelefono.Name = "txtTelefono";
            this.txtTelefono.Size = new Size(284, 21);
            this.txtTelefono.TabIndex = 6;
            this.txtRazonSocial.CharacterCasing = CharacterCasing.Upper;
            this.txtRazonSocial.Location = new Point(100, 72);
            this.txtRazonSocial.MaxLength = 100;
            this.txtRazonSocial.Name = "txtRazonSocial";
            this.txtRazonSocial.Size = new Size(284, 21);
            this.txtRazonSocial.TabIndex = 7;
            this.cmbZona.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbZona.Location = new Point(482, 72);
            this.cmbZona.Name = "cmbZona";
            this.cmbZona.Size = new Size(284, 21);
            this.cmbZona.TabIndex = 8;
            this.cmbDireccion.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDireccion.Location = new Point(100, 98);
            this.cmbDireccion.Name = "cmbDireccion";
            this.cmbDireccion.Size = new Size(666, 21);
            this.cmbDireccion.TabIndex = 9;
            this.cmbDireccion.SelectedIndexChanged += new EventHandler(this.cmbDireccion_SelectedIndexChanged);
            this.txtDireccion.CharacterCasing = CharacterCasing.Upper;
            this.txtDireccion.Location = new Point(100, 124);
            this.txtDireccion.MaxLength = 200;
            this.txtDireccion.Name = "txtDireccion";
            this.txtDireccion.Size = new Size(284, 21);
            this.txtDireccion.TabIndex = 10;
            this.txtReferencia.CharacterCasing = CharacterCasing.Upper;
            this.txtReferencia.Location = new Point(482, 124);
            this.txtReferencia.MaxLength = 500;
            this.txtReferencia.Name = "txtReferencia";
            this.txtReferencia.Size = new Size(284, 21);
            this.txtReferencia.TabIndex = 11;
            // 
            // btnNuevo / btnGuardar / btnHistorial / btnPedido
            // 
            Button[] botones = { this.btnNuevo, this.btnGuardar, this.btnHistorial, this.btnPedido };
            string[] nombresBotones = { "btnNuevo", "btnGuardar", "btnHistorial", "btnPedido" };
            string[] textosBotones = { "NUEVO", "GUARDAR", "HISTORIAL", "NUEVO PEDIDO" };
            EventHandler[] eventos = { this.btnNuevo_Click, this.btnGuardar_Click, this.btnHistorial_Click, this.btnPedido_Click };
            for (int i = 0; i < botones.Length; i++)
            {
                botones[i].Font = fuenteEtiqueta;
                botones[i].Location = new Point(12 + i * 196, 430);
                botones[i].Name = nombresBotones[i];
                botones[i].Size = new Size(188, 40);
                botones[i].TabIndex = 7 + i;
                botones[i].Text = textosBotones[i];
                botones[i].Click += eventos[i];
            }
            this.btnPedido.BackColor = Color.FromArgb(40, 140, 60);
            this.btnPedido.ForeColor = Color.White;
            this.btnPedido.UseVisualStyleBackColor = false;
            // 
            // ClientesDelivery
            // 
            this.AcceptButton = this.btnBuscar;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(800, 482);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblBuscar);
            this.Controls.Add(this.txtBuscarTelefono);
            this.Controls.Add(this.txtBuscarCi);
            this.Controls.Add(this.txtBuscarApellido);
            this.Controls.Add(this.btnBuscar);
            this.Controls.Add(this.grdClientes);
            this.Controls.Add(this.gbxCliente);
            this.Controls.AddRange(botones);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClientesDelivery";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.ClientesDelivery_FormClosing);
            this.Load += new EventHandler(this.ClientesDelivery_Load);
            this.gbxCliente.ResumeLayout(false);
            this.gbxCliente.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
