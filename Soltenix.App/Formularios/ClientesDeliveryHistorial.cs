/*
 * Shows a delivery customer's past invoiced orders and lets the operator start a new delivery sale
 * from one of them. Load reads the branch code and fills grid1 with one row per distinct order. It
 * keeps every history record in dtCli and shows the first record's address fields. Entering a
 * grid1 row refills those fields from dtCli, and grid2 from the products query, matching records
 * through the order number in hidden column 7. Aceptar validates the required fields, saves the
 * client and address, checks the NIT, and passes the order to Facturacion through static members
 * before closing. _FilaActivaCliente, CodZona and DireccionDeliveryId are shared between Load, row
 * selection and Aceptar, and the cancelar flag decides whether closing reopens ClientesDelivery.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Soltenix.App.Controles;
using Soltenix.App.Properties;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Gestor.Services;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Lists a delivery customer's invoiced orders in grid1, one row per distinct order, and the
    /// chosen order's products in grid2. Aceptar hands the chosen order to Facturacion to start a
    /// new delivery sale.
    /// </summary>
    public class ClientesDeliveryHistorial:Form
    {
        

        /// <summary>
        /// Each manager and the service below are created once in the constructor and kept for the
        /// form's lifetime. Load, row selection, Aceptar and printing all call through these
        /// fields.
        /// </summary>
        private readonly ClientesDeliveryManager _ClientesDeliveryManager;
        private readonly ConfiguracionManager _ConfiguracionManager;
        private readonly DosificacionManager _DosificacionManager;
        private readonly SucursalesManager _SucursalesManager;
        private readonly ZonaCostoManager _ZonaCostoManager;        
        /// <summary>
        /// Only ValidaNitKraken calls this service, passing the URL and token that Principal holds.
        /// </summary>
        private readonly FacturarKrakenServices _FacturarKrakenServices;

        /// <summary>
        /// CodZona and DireccionDeliveryId are overwritten from the chosen order on load and on
        /// each row change, and Aceptar passes them on.
        /// </summary>
        public int CodZona;

        //Guarda el Correlativo del numero de direccion del cliente elegido
        public int DireccionDeliveryId;

        /// <summary>
        /// Branch code read from the WC_SUC configuration on load. It scopes the history, client,
        /// product, address and dosage queries, and it is stamped on the saved client, the new
        /// address record and the history sent to Facturacion.
        /// </summary>
        private string _CodSuc;

        //Representa la fila del cliente seleccionado en la grilla
        private int _FilaActivaCliente;

        /// <summary>
        /// Reset to 0 by obtieneDireccionesDelivery and again on every grid1 row selection.
        /// </summary>
        private int _FilaDirecciones;
        
        //Tabla temporal para las direcciones delivery
        private DataTable _DtDireccionesDelivery;

        /// <summary>
        /// Holds every history record, so one order can appear more than once here while grid1
        /// shows it once. Its Delivery column is the key that links its records to grid1's hidden
        /// column 7.
        /// </summary>
        private DataTable dtCli = new DataTable();
        /// <summary>
        /// Must be set by the caller before the form loads, because Load queries the history with
        /// it.
        /// </summary>
        public string CodDelivery;
        public DataTable dtz = new DataTable();
        /// <summary>
        /// Set to 0 whenever a key is pressed in the phone or address box.
        /// </summary>
        public int NDireccion;
        public DataTable _DtDirecciones = new DataTable();
        /// <summary>
        /// Address text captured by the key handlers. Row selection resets it to empty and resets
        /// OtraDireccion to 0.
        /// </summary>
        private string NuevaDireccion = "";
        private int OtraDireccion;
        /// <summary>
        /// Mirrors txtReclamos after each key release.
        /// </summary>
        private string Reclamos = "";
        /// <summary>
        /// Ends up 1, or 5 when ValidaNitKraken confirms the NIT. It is sent as TipoDocumento to
        /// Facturacion.
        /// </summary>
        public int TipoDocumentoIdentidad = 1;

        //Verifica el fila marcado
        private int index;
        /// <summary>
        /// While true, closing this form opens ClientesDelivery again; only a successful Aceptar
        /// sets it to false.
        /// </summary>
        private bool cancelar = true;

        /// <summary>
        /// Dispose releases it only when it is not null.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Has eight columns: column 0 shows row numbers, and columns 1–7 hold the seven order
        /// fields written on load.
        /// </summary>
        private FlexCell.Grid grid1;
        private GroupBox groupBox1;
        private ComboBox cmbSucursales;
        private TextBox txtReparto;
        private TextBox txtTelefono;
        private TextBox txtDireccion;
        private Label label27;
        private Label label26;
        private Label label25;
        private Label label24;
        private Label label23;
        private Label label22;
        private Label label21;
        private Label label20;
        private Label label19;
        private Label label18;
        private GroupBox groupBox4;
        private Label lblCosto;
        private Label label35;
        private Label label34;
        private GroupBox groupBox3;
        private Label label33;
        private RadioButton rbtnCualquiera;
        private RadioButton rbtnTaxi;
        private RadioButton rbtnMoto;
        private Button btnAceptar;
        private Button btnImprimir;
        private GroupBox groupBox2;
        private TextBox txtCINIT;
        private Label label28;
        private TextBox txtFactura;
        private Label label29;
        private Label label30;
        private Button btnCancelar;
        /// <summary>
        /// Has three columns: row numbers, then Cantidad and Producto, refilled on each grid1 row
        /// selection.
        /// </summary>
        private FlexCell.Grid grid2;
        private GroupBox groupBox5;
        private TextBox txtReclamos;
        private Label lblReferencia;
        private TextBox txtZona;
        private TextBox txtReferencia;
        /// <summary>
        /// Serves as the title bar. Its click is wired to btnCancelar_Click, so it closes the form
        /// exactly as Cancelar does.
        /// </summary>
        private Button botnClose;

        /// <summary>
        /// Builds the controls first, then the managers the event handlers rely on.
        /// </summary>
        public ClientesDeliveryHistorial()
        {
            InitializeComponent();
            _ClientesDeliveryManager = new ClientesDeliveryManager();
            _ConfiguracionManager = new ConfiguracionManager();
            _DosificacionManager = new DosificacionManager();
            _SucursalesManager = new SucursalesManager();
            _ZonaCostoManager = new ZonaCostoManager();
            _FacturarKrakenServices = new FacturarKrakenServices();
        }

        private void ClientesDeliveryHistorial_Load(object sender, EventArgs e)
        {
            // Read first because the branch code drives the combo selection and every query below.
            _CodSuc = _ConfiguracionManager.ObtieneValorConfig("WC_SUC");

            #region GRID DE CLIENTES

            // Formats grid2 before any history is read, so its headers show even when the customer
            // has no orders.
            construyendoGrid2();

            // The combo needs its data source before SelectedValue can match _CodSuc against the
            // CodSucursal values.
            obtieneSucursales();
            cmbSucursales.SelectedValue = _CodSuc;

            //obtiene el cliente
            var lst = _ClientesDeliveryManager.ObtieneHistorialAtencionDeliveryFacturado(CodDelivery);

            //aqui la tabla cliente
            var resul = lst.Select(t => new {t.CodDelivery,t.Nombre,t.Paterno,t.Materno,t.Ci,t.FechaRegistro,t.Delivery}).Distinct().ToList();

            // Distinct compares all seven property values, so two history records of order 12 with
            // the same name, CI and date become one grid row, while a differing FechaRegistro
            // makes two. The copy loop below reads the resulting columns by position, so it
            // depends on ConvertirListaDataTable keeping the property order of the anonymous type.
            var dt = resul.ToList().ConvertirListaDataTable();            

            // Keeps the fields grid1 does not show, such as address, zone, phone, NIT, reclamo and
            // observations, which row selection, Aceptar and ObtieneObservacionesPedido read
            // later.
            dtCli = lst.ConvertirListaDataTable();
            //Esto es para llenar mi tabla_temporal
            if (dt.Rows.Count > 0)
            {
                // Painting is switched off while the cells are filled and switched back on
                // afterwards.
                grid1.AutoRedraw = false;
                // Row 0 is the header and rows 1..n are the orders, plus one spare trailing row
                // that construyendoGrid hides. For 3 orders Rows = 5, and row 4 is hidden.
                grid1.Rows = dt.Rows.Count + 2;

                // Data row i goes to grid row i + 1, because grid row 0 holds the headers.
                for (var i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    // Copies the seven columns by position into grid columns 1–7. Column 7
                    // (Delivery) is hidden but is read back elsewhere as the order number, so it
                    // must stay seventh.
                    for (var j = 0; j <= 6; j++)
                    {
                        grid1.Cell(i + 1, j + 1).Text = dt.Rows[i][j].ToString();
                    }
                }
                grid1.AutoRedraw = true;

                // Headers, widths and hidden parts are set only when there is history. With none,
                // grid1 stays unformatted and Aceptar stays disabled, since only a row selection
                // enables it.
                construyendoGrid();
            }

            // Shows the first history row's data until the user picks a row. Convert.ToInt32
            // throws FormatException if CodZona or DireccionDeliveryId is empty.
            if (dtCli.Rows.Count > 0)
            {
                // Grid rows are 1-based because row 0 is the header, so dtCli is read at
                // _FilaActivaCliente - 1.
                _FilaActivaCliente = 1;               
                // Only the address, reference, reclamo, zone and phone are set here. The invoice
                // name and NIT boxes keep their designer text, "Sin Nombre" and "0", until a row
                // is entered.
                txtDireccion.Text = dtCli.Rows[0]["Direccion"].ToString();
                txtReferencia.Text = dtCli.Rows[0]["Referencia"].ToString();
                txtReclamos.Text = dtCli.Rows[0]["Reclamo"].ToString();
                txtZona.Text = dtCli.Rows[0]["Zona"].ToString();
                txtTelefono.Text = dtCli.Rows[0]["Telefono"].ToString();                
                CodZona = Convert.ToInt32(dtCli.Rows[0]["CodZona"].ToString());
                DireccionDeliveryId = Convert.ToInt32(dtCli.Rows[0]["DireccionDeliveryId"].ToString());
            }
            #endregion           
        }

        /// <summary>
        /// Saves the client and address, then opens Facturacion preloaded with the chosen order and
        /// closes this form.
        /// </summary>
        private void btnAceptar_Click(object sender, EventArgs e)
        {
            
            // Nothing is saved unless phone, address and zone are filled.
            if (VaidaDatosObligatorios())
            {


                // Server time, not local time, stamps the new address record.
                var fechaHoraActual = _ConfiguracionManager.FechaServidor();

                //Para que no se vuelva a abrir el formulario de clientes al cerrar este formulario
                cancelar = false;

                // Both are assigned only inside the datos != null branch, which is also the only
                // place they are used.
                Soltenix.Poco.Entity_Manager.ClientesDelivery cliente;
                Soltenix.Poco.Entity_Manager.DireccionesDelivery direccion;
                

                // Reloads the full client record for the chosen row's CodDelivery in this branch.
                // With no match, the message at the end is shown and the form stays open.
                var datos = (from f in _ClientesDeliveryManager.ObtieneDatosClienteDelivery(dtCli.Rows[_FilaActivaCliente - 1]["CodDelivery"].ToString(), _CodSuc)
                             select new ObtenerDatosClienteDeliveryDto
                             {
                                 CodDelivery = f.CodDelivery,
                                 Nombre = f.Nombre,
                                 Ci = f.Ci,
                                 Nit = f.Nit,
                                 RazonSocial = f.RazonSocial,
                                 TelefonoEmpresa = f.TelefonoEmpresa,
                                 Celular = f.Celular,
                                 ClaveTarjeta = f.ClaveTarjeta,
                                 NroTarjeta = f.NroTarjeta,
                                 Clientes = f.Clientes,
                                 CodCliente = f.CodCliente,
                                 CodSap = f.CodSap,
                                 Edad = f.Edad,
                                 Email = f.Email,
                                 Empresa = f.Empresa,
                                 Fecha = f.Fecha,
                                 FechaNacimiento = f.FechaNacimiento,
                                 Interno = f.Interno,
                                 Materno = f.Materno,
                                 Paterno = f.Paterno,
                                 Ocupacion = f.Ocupacion,
                                 Sexo = f.Sexo
                             }).FirstOrDefault();


                // datos is null when the reload returns no rows for this CodDelivery and branch.
                if (datos != null)
                {
                    // Rebuilt from the reloaded record, except that CodSucursal is set to this
                    // branch instead of being copied.
                    cliente = new Soltenix.Poco.Entity_Manager.ClientesDelivery
                    {

                        CodDelivery = datos.CodDelivery,
                        Nombre = datos.Nombre,
                        Ci = datos.Ci,
                        Nit = datos.Nit,
                        RazonSocial = datos.RazonSocial,
                        TelefonoEmpresa = datos.TelefonoEmpresa,
                        Celular = datos.Celular,
                        ClaveTarjeta = datos.ClaveTarjeta,
                        NroTarjeta = datos.NroTarjeta,
                        Clientes = datos.Clientes,
                        CodCliente = datos.CodCliente,
                        CodSap = datos.CodSap,
                        CodSucursal = _CodSuc,
                        Edad = datos.Edad,
                        Email = datos.Email,
                        Empresa = datos.Empresa,
                        Fecha = datos.Fecha,
                        FechaNacimiento = datos.FechaNacimiento,
                        Interno = datos.Interno,
                        Materno = datos.Materno,
                        Paterno = datos.Paterno,
                        Ocupacion = datos.Ocupacion,
                        Sexo = datos.Sexo

                    };

                    // This address takes CodDelivery from the field set by the caller, not from
                    // the record read above.
                    direccion = new Soltenix.Poco.Entity_Manager.DireccionesDelivery
                    {
                        DireccionDeliveryId = DireccionDeliveryId,
                        CodDelivery = CodDelivery,
                        Telefono = txtTelefono.Text.TrimEnd(),
                        Activo = true
                    };


                    // A second address record built from the text boxes, with DireccionDeliveryId
                    // 0, Revisado false and the server time from above. It goes to the save
                    // together with the existing address id.
                    var direccionNueva = new Soltenix.Poco.Entity_Manager.Direcciones
                    {                        
                        Activo = true,
                        CodDelivery = CodDelivery,
                        CodZona = CodZona,
                        Descripcion = txtDireccion.Text.TrimEnd(),
                        DireccionDeliveryId = 0,
                        FechaHoraRegistro = fechaHoraActual,
                        Referencia = txtReferencia.Text.TrimEnd(),
                        Revisado = false,
                        CodSucursal=_CodSuc
                    };

                    // Returns the saved client, or null, which shows CuadroMensaje and keeps the
                    // form open.
                    var datosCliente = _ClientesDeliveryManager.InsertUpdateCLientesDelivery(cliente, direccion, direccionNueva);

                    //validamos que el NIT sea de impuestos
                    TipoDocumentoIdentidad = ValidaNitKraken(datosCliente?.Nit);

                    // ValidaNitKraken has already run above this check. When the save returns
                    // null, `?.` passes null and the document type stays 1.
                    if (datosCliente != null)
                    {
                        // Fecha must have a value on the saved client; .Value throws
                        // InvalidOperationException when it is null, here and for FechaRegistro
                        // below.
                        var clienteDelivery = new Soltenix.Poco.Modelos.ClientesDeliveryDto
                        {
                            CodDelivery = datosCliente.CodDelivery,
                            Nombre = datosCliente.Nombre,
                            Ci = datosCliente.Ci,
                            Nit = datosCliente.Nit,
                            RazonSocial = datosCliente.RazonSocial,
                            TelefonoEmpresa = datosCliente.TelefonoEmpresa,
                            Celular = datosCliente.Celular,
                            ClaveTarjeta = datosCliente.ClaveTarjeta,
                            NroTarjeta = datosCliente.NroTarjeta,
                            Clientes = datosCliente.Clientes,
                            CodCliente = datosCliente.CodCliente,
                            CodSap = datosCliente.CodSap,
                            CodSucursal = datosCliente.CodSucursal,
                            Edad = datosCliente.Edad,
                            Email = datosCliente.Email,
                            Empresa = datosCliente.Empresa,
                            Fecha = datosCliente.Fecha.Value,
                            FechaNacimiento = datosCliente.FechaNacimiento,
                            Interno = datosCliente.Interno,
                            Materno = datosCliente.Materno,
                            Paterno = datosCliente.Paterno,
                            Ocupacion = datosCliente.Ocupacion,
                            Sexo = datosCliente.Sexo
                        };

                        // Facturacion reads the client, address and history objects through these
                        // static properties. All three are set before its instance is created
                        // below.
                        Facturacion.ClientesDeliveryDto = clienteDelivery;

                        // Unlike varDireccion below, this Direccion leaves out the reference,
                        // which travels in its own field. Referencia and Telefono are passed
                        // without trimming.
                        Facturacion.DireccionesDeliveryDto = new DireccionesDeliveryDto()
                        {
                            DireccionDeliveryId = DireccionDeliveryId,
                            Activo = true,
                            CodDelivery = datosCliente.CodDelivery,
                            CodSucursal = datosCliente.CodSucursal,
                            Referencia = txtReferencia.Text,
                            Telefono = txtTelefono.Text,
                            Direccion = txtDireccion.Text.TrimEnd(),
                        };

                        // Nombre, Paterno and Materno must not be null, since each is trimmed. All
                        // counts and amounts start at 0 for the new sale.
                        Facturacion.HistorialAtencionDeliveryDto = new HistorialAtencionDeliveryDto()
                        {
                            CodDelivery = datosCliente.CodDelivery,
                            Delivery = 0,
                            Nombre = datosCliente.Nombre.TrimEnd() + " " + datosCliente.Paterno.TrimEnd() + " " + datosCliente.Materno.TrimEnd(),
                            Ci = datosCliente.Ci,
                            Nit = datosCliente.Nit,
                            RazonSocial = datosCliente.RazonSocial,
                            Telefono = txtTelefono.Text,
                            DireccionId = DireccionDeliveryId,
                            Direccion = txtDireccion.Text.TrimEnd(),
                            Transporte = rbtnTaxi.Checked ? "Solo Taxi" : (rbtnMoto.Checked ? "Solo Moto" : "El disponible"),
                            AtencionDelivery = false,
                            CodTelefonista = Principal.idUsuarioPrincipal,
                            EnUso = false,
                            Facturado = false,
                            Entregado = 0,
                            Total = 0,
                            Cambio = 0,
                            CostoDeEnvio = 0,
                            TotalNeto = 0,
                            Cambio2 = 0,
                            Prioridad = false,
                            FechaRegistro = datosCliente.Fecha.Value,
                            Comanda = 0,
                            Reclamo = string.Empty,
                            Observaciones = ObtieneObservacionesPedido(_FilaActivaCliente),
                            MontoTarjeta = 0,
                            CodSucursal = _CodSuc,
                            IdFactur = null,
                            TipoDocumento = TipoDocumentoIdentidad
                        };

                        // These are static members of Facturacion, assigned before its instance is
                        // created and shown below. Shipping is passed as "0.00" with varConCosto
                        // false.
                        Facturacion.varDelivery = true;
                        Facturacion.varCostoEnvio = "0.00";
                        Facturacion.varConCosto = false;
                        Facturacion.varDireccion = txtDireccion.Text.TrimEnd() + " " + txtReferencia.Text.TrimEnd();
                        Facturacion.varZona = txtZona.Text.TrimEnd();
                        Facturacion.varIdFactur = 0;
                        // CodZona is already an int, so this conversion returns it unchanged.
                        Facturacion.CodZona = Convert.ToInt32(CodZona);
                        // The order number comes from hidden column 7 of the active grid1 row.
                        // Convert.ToInt32 throws FormatException on empty text.
                        Facturacion.NumeroPedidoDelivery = Convert.ToInt32(grid1.Cell(_FilaActivaCliente, 7).Text);
                        // Active dosage records for this branch, filtered by Principal.ActivaSfe,
                        // are handed to the new form before it is shown.
                        var dosificacion =_DosificacionManager.ObtieneDosificacionesActivos(_CodSuc, false, Principal.ActivaSfe);
                        // The new instance is stored in Principal.FormFacturacion and shown inside
                        // this form's MDI parent.
                        Principal.FormFacturacion = new Facturacion();
                        Facturacion.DtDosificaciones = dosificacion;
                        UtilFunciones.EjecutarForm(MdiParent, Principal.FormFacturacion);
                        //botones de la facturacion false
                        Facturacion.frmFacturacion.BtnPostPago.Visible = false;
                        Facturacion.frmFacturacion.BtnAnularFactura.Visible = false;
                        Facturacion.frmFacturacion.BtnMasOpciones.Visible = false;

                        // Set after the form is shown, like the button changes above.
                        Facturacion.CajeroVendeDelivery = false;

                        // cancelar is already false here, so closing does not reopen
                        // ClientesDelivery.
                        Close();
                    }
                    else
                    {
                        // Reached when the save returns no client. cancelar is already false at
                        // this point and stays false, so closing this form afterwards does not
                        // reopen ClientesDelivery.
                        Principal.Mensaje = new CuadroMensaje(false);
                        Principal.Mensaje.ShowDialog();
                    }
                }
                else
                {
                    // Reached when the client reload finds no record. cancelar was already set to
                    // false above, so here too a later close does not reopen ClientesDelivery.
                    MessageBox.Show("No existen historial de productos con los parametros solicitados, por favor revise.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Returns the identity document type: 5 only when a token is obtained, the NIT is
        /// non-empty and the service accepts it. Otherwise it returns 1; without a token the NIT is
        /// not checked at all.
        /// </summary>
        private int ValidaNitKraken(string NitVerifica)
        {
            // 1 is returned on every path that does not confirm the NIT.
            int tipoDocumentoIdentidad = 1;
            bool lblNitValido = false;

            // The token is requested on every call, even when the NIT turns out to be empty.
            if (Principal.ObtenerTokenKraken())
            {
                if (!string.IsNullOrEmpty(NitVerifica))
                {
                    // Passes the service URL, the NIT and the token held by Principal. The boolean
                    // result alone decides whether the type becomes 5.
                    lblNitValido = _FacturarKrakenServices.ValidaNitKraken(Principal.WC_URLAPIKRAKEN, NitVerifica, Principal.TokenKraken);
                    
                }

                if (lblNitValido)
                {
                    tipoDocumentoIdentidad = 5;
                }
                
            }

            return tipoDocumentoIdentidad;
        }

        /// <summary>
        /// Returns the Observaciones of the first dtCli row whose Delivery matches hidden column 7
        /// of the given grid1 row.
        /// </summary>
        private string ObtieneObservacionesPedido(int fila)
        {
            // Stays empty when no record matches, and that empty text becomes the new sale's
            // Observaciones.
            var observaciones = "";
            foreach (DataRow dr in dtCli.Rows)
            {
                // Both sides are parsed on every pass, so an empty or non-numeric Delivery in
                // dtCli or in the grid cell throws FormatException. For fila 1 showing order 12,
                // the first dtCli record with Delivery 12 supplies the text, unlike row selection,
                // which keeps the last match.
                if (Convert.ToInt32(dr["Delivery"].ToString()) == Convert.ToInt32(grid1.Cell(fila, 7).Text))
                {
                    observaciones = dr["Observaciones"].ToString();
                    break;
                }
            }
            return observaciones;
        }

        #region Otros Metodos
        
        /// <summary>
        /// Wired to FormClosed in InitializeComponent. The reopen logic lives in FormClosing
        /// instead.
        /// </summary>
        private void ClientesDeliveryHistorial_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// Close raises FormClosing, where the cancelar flag decides whether ClientesDelivery opens
        /// next.
        /// </summary>
        private void btnCancelar_Click(object sender, EventArgs e)
        {
                Close();
        }
        #endregion

       
        #region CONTROLES INTERNOS

        #region Impresion de direccion Delivery
        /// <summary>
        /// Prints an address ticket for the chosen order from the text boxes and grid1's name
        /// columns, stamped with server time.
        /// </summary>
        private void btnImprimir_Click(object sender, EventArgs e)
        {
            // Server time, not local time, is printed on the ticket.
            var horaActual = _ConfiguracionManager.FechaServidor();

            // The ticket text is assembled in call order, and nothing prints until ImprimirTodo
            // runs, with CortaTicket after it.
            Soltenix.Comun.Utils.UtilFunciones.CreaTicket t = new Soltenix.Comun.Utils.UtilFunciones.CreaTicket(true);
            t.TextoCentro(Principal.WC_TITULO1);
            t.TextoCentro("DIRECCIONES DELIVERY");
            t.AgregaSaltoLinea();
            t.LineasGuion();
            t.AgregaSaltoLinea();
            t.TextoIzquierda("Fecha Hora: " + horaActual.ToShortDateString() + "-" + horaActual.ToShortTimeString());
            // index is the grid1 row last handled by SeleccionarFilaGrid1. It is 0 until a row is
            // entered, and row 0 holds the column titles.
            t.TextoIzquierda("Nombre: " + grid1.Cell(index, 2).Text + " " + grid1.Cell(index, 3).Text + " " + grid1.Cell(index, 4).Text);
            t.AgregaSaltoLinea();
            // Phone, zone, address and reference come from the text boxes, not from dtCli, so any
            // edits made before printing appear on the ticket.
            t.TextoIzquierda("Telefono: " + txtTelefono.Text);
            t.TextoIzquierda("Zona: " + txtZona.Text.TrimEnd());
            t.ImpresionInicio("Direccion: " + txtDireccion.Text);
            t.ImpresionInicio("Referencia: " + txtReferencia.Text);
            t.LineasGuion();
            t.AgregaSaltoLinea();
            t.AgregaSaltoLinea();
            t.AgregaSaltoLinea();
            t.ImprimirTodo();
            t.CortaTicket();
        }
        #endregion
        #region Direccion
        /// <summary>
        /// KeyPress fires before the key changes the text, so NuevaDireccion holds the text without
        /// the character just typed. Typing also clears NDireccion and OtraDireccion.
        /// </summary>
        private void txtDireccion_KeyPress(object sender, KeyPressEventArgs e)
        {
            NuevaDireccion = txtDireccion.Text;
            OtraDireccion = 0;
            NDireccion = 0;

        }
        #endregion
        #region Telefono y Direccion

        /// <summary>
        /// Applies the same resets as the address box's KeyPress handler, and it also captures the
        /// address text rather than the phone.
        /// </summary>
        private void txtTelefono_KeyPress(object sender, KeyPressEventArgs e)
        {
            NuevaDireccion = txtDireccion.Text;
            NDireccion = 0;
            OtraDireccion = 0;

        }
        #endregion
        #region Reclamos
        /// <summary>
        /// KeyUp fires after the text has changed, so Reclamos holds the box's current text.
        /// </summary>
        private void txtReclamos_KeyUp(object sender, KeyEventArgs e)
        {
            Reclamos = txtReclamos.Text;
        }
        #endregion

        #region Evento al Cerrar

        /// <summary>
        /// Both close buttons end here with cancelar still true, so they send the user back to
        /// ClientesDelivery in the same MDI parent.
        /// </summary>
        private void ClientesDeliveryHistorial_FormClosing(object sender, FormClosingEventArgs e)
        {
            // cancelar becomes false as soon as Aceptar passes validation, whether or not the save
            // then succeeds. In every other case, closing reopens the customer list.
            if (cancelar == true)
            {
                // A new ClientesDelivery is created on each close and shown in this form's MDI
                // parent.
                ClientesDelivery frm = new ClientesDelivery();
                UtilFunciones.EjecutarForm(MdiParent, frm);
            }
        }

        #endregion
        #endregion
        #region METODOS CLIENTES
        /// <summary>
        /// All row handling is in SeleccionarFilaGrid1, which also runs for the header row.
        /// </summary>
        private void grid1_EnterRow(object Sender, FlexCell.Grid.EnterRowEventArgs e)
        {
            SeleccionarFilaGrid1();
        }

        #region Construyendo Grid1
        /// <summary>
        /// Sets grid1's widths and headers, hides the spare trailing row added on load, and hides
        /// column 7, which holds the Delivery number used as the order key.
        /// </summary>
        private void construyendoGrid()
        {
            // Column 0 keeps its designer width, since it only shows row numbers. Column 7 gets no
            // width because it is hidden below.
            grid1.Column(1).Width = 80;
            grid1.Column(2).Width = 100;
            grid1.Column(3).Width = 100;
            grid1.Column(4).Width = 100;
            grid1.Column(5).Width = 80;
            grid1.Column(6).Width = 145;
            grid1.Locked = true;
            grid1.Cell(0, 1).Text = "Cod Delivery";
            grid1.Cell(0, 2).Text = "Nombre";
            grid1.Cell(0, 3).Text = "Paterno";
            grid1.Cell(0, 4).Text = "Materno";
            grid1.Cell(0, 5).Text = "CI";
            grid1.Cell(0, 6).Text = "Fecha Hora de Registro";
            grid1.Cell(0, 7).Text = "Delivery";

            grid1.Row(grid1.Rows - 1).Visible = false;
            grid1.Column(7).Visible = false;
        }
        #endregion
        #region Construyendo Grid2
        /// <summary>
        /// Sets grid2's widths and headers; runs on load and again after each product refill.
        /// </summary>
        private void construyendoGrid2()
        {
            grid2.Column(1).Width = 70;
            grid2.Column(2).Width = 230;
            grid2.Locked = true;
            grid2.Cell(0, 1).Text = "Cantidad";
            grid2.Cell(0, 2).Text = "Producto";

            // This line acts on grid1, not grid2. On load it runs before grid1 is sized from the
            // history, and after each product refill it hides grid1's last row again.
            grid1.Row(grid1.Rows - 1).Visible = false;
        }
        #endregion
        /// <summary>
        /// Loads the addresses for the active row's CodDelivery in this branch and restarts the
        /// address index at 0.
        /// </summary>
        private void obtieneDireccionesDelivery()
        {
            // Reads dtCli at _FilaActivaCliente - 1, so the active row must be at least 1 and no
            // greater than dtCli's row count, or the indexer throws.
            _DtDireccionesDelivery = _ClientesDeliveryManager.ObtieneDatosDireccionesDelivery(dtCli.Rows[_FilaActivaCliente - 1]["CodDelivery"].ToString(),_CodSuc);
            _FilaDirecciones = 0;
        }

        /// <summary>
        /// Checks phone, then address, then zone, stopping at the first empty one. TrimEnd makes
        /// whitespace-only text count as empty.
        /// </summary>
        private bool VaidaDatosObligatorios()
        {
            // The checks run in order, so the message the user sees names the first empty field.
            if (string.IsNullOrEmpty(txtTelefono.Text.TrimEnd()))
            {
                MessageBox.Show("Debe Llenar el Telefono", "Mensaje al Usuario, Dato Obligatorio", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            if (string.IsNullOrEmpty(txtDireccion.Text.TrimEnd()))
            {
                MessageBox.Show("Debe Llenar la Direccion del cliente, Dato Obligatorio", "Mensaje al Usuario, Dato Obligatorio", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            // txtZona is disabled in the designer, so the zone can only come from a history
            // record, through Load or row selection.
            if (string.IsNullOrEmpty(txtZona.Text.TrimEnd()))
            {
                MessageBox.Show("Debe Elegir una Zona", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        #region Sucursales
        /// <summary>
        /// Leaves out branch "00" and inactive branches. ValueMember is CodSucursal, so Load can
        /// select the configured branch by its code.
        /// </summary>
        private void obtieneSucursales()
        {
            // The full branch list is fetched, then filtered in memory.
            var lista = _SucursalesManager.ObtieneSucursales().Where(s => s.CodSucursal!="00" && s.Activo ==true).ToList();
            // The combo is hidden and disabled in the designer, so it only holds the branch that
            // Load selects.
            cmbSucursales.DataSource= lista;
            cmbSucursales.ValueMember = "CodSucursal";
            cmbSucursales.DisplayMember = "NombreSucursal";
        }
        #endregion

        #region Xml de Direccion
        public void obtieneCallePorZona(string codZona, string busqueda)
        {
            
        }
        #endregion
        /// <summary>
        /// Runs on every row entry in grid1: shows the chosen order's data and fills grid2 with its
        /// products.
        /// </summary>
        private void SeleccionarFilaGrid1()
        {

            // The grid1 row just entered becomes the shared row index that Aceptar, printing and
            // ObtieneObservacionesPedido read.
            _FilaActivaCliente = grid1.ActiveCell.Row;
            grid1.BackColorActiveCellSel = Color.Red;
            // filaseleccionodag always equals _FilaActivaCliente.
            var filaseleccionodag = int.Parse(_FilaActivaCliente.ToString());


            // For row 0, the header, this shows a prompt and leaves Aceptar's enabled state
            // unchanged.
            if (filaseleccionodag >= 1)
            {
                // Aceptar is enabled only for a row with a CodDelivery; the hidden trailing row
                // has an empty first column. Nothing here disables it again.
                if (grid1.Cell(filaseleccionodag, 1).Text != "")
                {
                    btnAceptar.Enabled = true;
                }
            }
            else
            {
                MessageBox.Show("Marque un Cliente");
            }
            // index keeps the entered row for btnImprimir, and it is set even when the header row
            // is entered.
            index = int.Parse(_FilaActivaCliente.ToString());
            // Row 0 is the header, so no data is loaded for it.
            if (index != 0)
            {

                // With no history at all, the text boxes and grid2 keep their previous contents.
                if (dtCli.Rows.Count > 0)
                {
                    // Every dtCli row with the same Delivery number overwrites the fields, so the
                    // last matching row wins.
                    foreach (DataRow dr in dtCli.Rows)
                    {
                        // Column 7 is parsed once per dtCli record, so an empty column 7 throws
                        // FormatException. If order 12 has two records and the second holds a
                        // newer phone, the second phone is the one shown.
                        if (Convert.ToInt32(dr["Delivery"].ToString()) ==
                            Convert.ToInt32(grid1.Cell(_FilaActivaCliente, 7).Text))
                        {
                            txtDireccion.Text = dr["Direccion"].ToString();
                            txtTelefono.Text = dr["Telefono"].ToString();
                            txtFactura.Text = dr["RazonSocial"].ToString();
                            txtCINIT.Text =dr["Nit"].ToString();
                            DireccionDeliveryId = Convert.ToInt32(dr["DireccionDeliveryId"].ToString());                                         
                            CodZona = Convert.ToInt32(dr["CodZona"].ToString());
                            txtZona.Text = dr["Zona"].ToString();
                            txtReferencia.Text = dr["Referencia"].ToString();
                            txtReclamos.Text = dr["Reclamo"].ToString();
                        }
                    }
                    // Clears the address-edit state so that it does not carry over from the order
                    // selected before.
                    _FilaDirecciones = 0;
                    NuevaDireccion = "";
                    OtraDireccion = 0;

                    // The three buttons share groupBox3, so each check clears the others. This
                    // order leaves "El disponible" checked, which is the Transporte sent to
                    // Facturacion.
                    rbtnTaxi.Checked = true;
                    rbtnMoto.Checked = true;
                    rbtnCualquiera.Checked = true;

                    //Obtencion de detalles de venta
                    var Productos = _ClientesDeliveryManager.ObtieneProductosCLientesDelivery(_CodSuc,grid1.Cell(_FilaActivaCliente, 1).Text, Convert.ToInt32(grid1.Cell(_FilaActivaCliente, 7).Text));
                    // One row per product plus header row 0. 4 products give Rows = 5, and an
                    // empty list leaves only the header.
                    grid2.Rows = Productos.Count + 1;
                    grid2.AutoRedraw = false;
                    // k starts at 1 because row 0 holds grid2's headers.
                    var k = 1;
                    foreach (var dr in Productos)
                    {
                        // WrapText lets a long product line span several lines inside column 2.
                        grid2.Cell(k, 2).WrapText = true;
                        var cantidad = "";
                        var producto = "";
                        var extra = "";

                        cantidad = dr.Cantidad.ToString();
                        producto = dr.Producto;
                        // The cell text is Producto, then TextoExtra with no separator, then " - "
                        // before Presa and before Soda when present. Producto "A", TextoExtra "",
                        // Presa "B", Soda "C" gives "A - B - C".
                        if (!string.IsNullOrWhiteSpace( dr.Presa))
                        {
                            extra = " - " + dr.Presa;
                        }

                        if (!string.IsNullOrWhiteSpace(dr.Soda))
                        {
                            extra = extra + " - " + dr.Soda;
                        }

                        grid2.Cell(k, 1).Text = cantidad;
                        // A TextoExtra that is only whitespace is dropped instead of being joined
                        // to the product text.
                        var textoextra = string.IsNullOrWhiteSpace(dr.TextoExtra) ? "" : dr.TextoExtra;
                        grid2.Cell(k, 2).Text = producto + textoextra + extra;
                        // Column 2 wraps, so each row's height is fitted to its text.
                        grid2.Row(k).AutoFit();
                        grid2.Refresh();
                        k++;
                    }
                    grid2.AutoRedraw = true;
                    #region construyendo grid2
                    construyendoGrid2();
                    #endregion
                }
            }
            else
            {
                // Entering the header row gives two messages in turn: first "Marque un Cliente",
                // then this one.
                MessageBox.Show("Elija una fecha de venta");
            }

        }

        #endregion

        /// <summary>
        /// Releases the designer container, then lets the base form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires the handlers above to grid1's EnterRow, the
        /// three buttons, the key events and the form's Load and closing events. grid1 gets 8
        /// columns and grid2 gets 3, matching the column indexes the handlers use. Aceptar starts
        /// disabled, and the phone, address and zone boxes are disabled, so their values come from
        /// the history records. groupBox3 and groupBox4 are hidden.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ClientesDeliveryHistorial));
            grid1 = new FlexCell.Grid();
            groupBox1 = new GroupBox();
            txtZona = new TextBox();
            txtReferencia = new TextBox();
            lblReferencia = new Label();
            txtTelefono = new TextBox();
            txtDireccion = new TextBox();
            label25 = new Label();
            label22 = new Label();
            label21 = new Label();
            label20 = new Label();
            label19 = new Label();
            label18 = new Label();
            cmbSucursales = new ComboBox();
            txtReparto = new TextBox();
            label27 = new Label();
            label26 = new Label();
            label24 = new Label();
            label23 = new Label();
            groupBox4 = new GroupBox();
            lblCosto = new Label();
            label35 = new Label();
            label34 = new Label();
            groupBox3 = new GroupBox();
            label33 = new Label();
            rbtnCualquiera = new RadioButton();
            rbtnTaxi = new RadioButton();
            rbtnMoto = new RadioButton();
            btnAceptar = new Button();
            btnImprimir = new Button();
            groupBox2 = new GroupBox();
            txtCINIT = new TextBox();
            label28 = new Label();
            txtFactura = new TextBox();
            label29 = new Label();
            label30 = new Label();
            btnCancelar = new Button();
            grid2 = new FlexCell.Grid();
            groupBox5 = new GroupBox();
            txtReclamos = new TextBox();
            botnClose = new Button();
            groupBox1.SuspendLayout();
            groupBox4.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox5.SuspendLayout();
            SuspendLayout();
            // 
            // grid1
            // 
            grid1.BackColor2 = Color.FromArgb(255, 255, 180);
            grid1.CheckedImage = (Bitmap)resources.GetObject("grid1.CheckedImage");
            grid1.Cols = 8;
            grid1.DisplayRowNumber = true;
            grid1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            grid1.GridColor = Color.FromArgb(192, 192, 192);
            grid1.Location = new Point(6, 35);
            grid1.MultiSelect = false;
            grid1.Name = "grid1";
            grid1.SelectionMode = FlexCell.SelectionModeEnum.ByRow;
            grid1.Size = new Size(681, 179);
            grid1.TabIndex = 98;
            grid1.UncheckedImage = (Bitmap)resources.GetObject("grid1.UncheckedImage");
            grid1.EnterRow += grid1_EnterRow;
            // 
            // groupBox1
            // 
            groupBox1.BackColor = Color.Transparent;
            groupBox1.Controls.Add(txtZona);
            groupBox1.Controls.Add(txtReferencia);
            groupBox1.Controls.Add(lblReferencia);
            groupBox1.Controls.Add(txtTelefono);
            groupBox1.Controls.Add(txtDireccion);
            groupBox1.Controls.Add(label25);
            groupBox1.Controls.Add(label22);
            groupBox1.Controls.Add(label21);
            groupBox1.Controls.Add(label20);
            groupBox1.Controls.Add(label19);
            groupBox1.Controls.Add(label18);
            groupBox1.Location = new Point(6, 356);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(352, 293);
            groupBox1.TabIndex = 117;
            groupBox1.TabStop = false;
            // 
            // txtZona
            // 
            txtZona.Enabled = false;
            txtZona.Location = new Point(80, 89);
            txtZona.Multiline = true;
            txtZona.Name = "txtZona";
            txtZona.Size = new Size(266, 42);
            txtZona.TabIndex = 185;
            // 
            // txtReferencia
            // 
            txtReferencia.Location = new Point(78, 207);
            txtReferencia.Multiline = true;
            txtReferencia.Name = "txtReferencia";
            txtReferencia.Size = new Size(266, 42);
            txtReferencia.TabIndex = 184;
            // 
            // lblReferencia
            // 
            lblReferencia.AutoSize = true;
            lblReferencia.BackColor = Color.Transparent;
            lblReferencia.Location = new Point(11, 220);
            lblReferencia.Name = "lblReferencia";
            lblReferencia.Size = new Size(59, 13);
            lblReferencia.TabIndex = 181;
            lblReferencia.Text = "Referencia";
            // 
            // txtTelefono
            // 
            txtTelefono.Enabled = false;
            txtTelefono.Location = new Point(81, 56);
            txtTelefono.MaxLength = 15;
            txtTelefono.Name = "txtTelefono";
            txtTelefono.Size = new Size(173, 20);
            txtTelefono.TabIndex = 27;
            txtTelefono.KeyPress += txtTelefono_KeyPress;
            // 
            // txtDireccion
            // 
            txtDireccion.Enabled = false;
            txtDireccion.Location = new Point(79, 148);
            txtDireccion.Multiline = true;
            txtDireccion.Name = "txtDireccion";
            txtDireccion.Size = new Size(266, 42);
            txtDireccion.TabIndex = 26;
            txtDireccion.KeyPress += txtDireccion_KeyPress;
            // 
            // label25
            // 
            label25.AutoSize = true;
            label25.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
            label25.ForeColor = Color.Red;
            label25.Location = new Point(23, 90);
            label25.Name = "label25";
            label25.Size = new Size(13, 17);
            label25.TabIndex = 47;
            label25.Text = "*";
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.BackColor = Color.Transparent;
            label22.Location = new Point(38, 92);
            label22.Name = "label22";
            label22.Size = new Size(32, 13);
            label22.TabIndex = 44;
            label22.Text = "Zona";
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.BackColor = Color.Transparent;
            label21.Location = new Point(21, 60);
            label21.Name = "label21";
            label21.Size = new Size(49, 13);
            label21.TabIndex = 43;
            label21.Text = "Teléfono";
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.BackColor = Color.Transparent;
            label20.Location = new Point(21, 150);
            label20.Name = "label20";
            label20.Size = new Size(52, 13);
            label20.TabIndex = 42;
            label20.Text = "Dirección";
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
            label19.ForeColor = Color.Red;
            label19.Location = new Point(5, 60);
            label19.Name = "label19";
            label19.Size = new Size(13, 17);
            label19.TabIndex = 1;
            label19.Text = "*";
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
            label18.ForeColor = Color.Red;
            label18.Location = new Point(6, 108);
            label18.Name = "label18";
            label18.Size = new Size(13, 17);
            label18.TabIndex = 0;
            label18.Text = "*";
            // 
            // cmbSucursales
            // 
            cmbSucursales.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSucursales.Enabled = false;
            cmbSucursales.FormattingEnabled = true;
            cmbSucursales.Location = new Point(-65, 26);
            cmbSucursales.Name = "cmbSucursales";
            cmbSucursales.Size = new Size(171, 21);
            cmbSucursales.TabIndex = 31;
            cmbSucursales.Visible = false;
            // 
            // txtReparto
            // 
            txtReparto.Location = new Point(121, 23);
            txtReparto.MaxLength = 4;
            txtReparto.Name = "txtReparto";
            txtReparto.Size = new Size(173, 20);
            txtReparto.TabIndex = 32;
            txtReparto.Visible = false;
            // 
            // label27
            // 
            label27.AutoSize = true;
            label27.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
            label27.ForeColor = Color.Red;
            label27.Location = new Point(46, 28);
            label27.Name = "label27";
            label27.Size = new Size(13, 17);
            label27.TabIndex = 49;
            label27.Text = "*";
            label27.Visible = false;
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
            label26.ForeColor = Color.Red;
            label26.Location = new Point(-140, 28);
            label26.Name = "label26";
            label26.Size = new Size(13, 17);
            label26.TabIndex = 48;
            label26.Text = "*";
            label26.Visible = false;
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.BackColor = Color.Transparent;
            label24.Location = new Point(61, 28);
            label24.Name = "label24";
            label24.Size = new Size(45, 13);
            label24.TabIndex = 46;
            label24.Text = "Reparto";
            label24.Visible = false;
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.BackColor = Color.Transparent;
            label23.Location = new Point(-125, 30);
            label23.Name = "label23";
            label23.Size = new Size(48, 13);
            label23.TabIndex = 45;
            label23.Text = "Sucursal";
            label23.Visible = false;
            // 
            // groupBox4
            // 
            groupBox4.Controls.Add(lblCosto);
            groupBox4.Controls.Add(label35);
            groupBox4.Controls.Add(label34);
            groupBox4.Controls.Add(txtReparto);
            groupBox4.Controls.Add(cmbSucursales);
            groupBox4.Controls.Add(label24);
            groupBox4.Controls.Add(label27);
            groupBox4.Controls.Add(label26);
            groupBox4.Controls.Add(label23);
            groupBox4.Location = new Point(364, 613);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new Size(323, 47);
            groupBox4.TabIndex = 177;
            groupBox4.TabStop = false;
            groupBox4.Visible = false;
            // 
            // lblCosto
            // 
            lblCosto.AutoSize = true;
            lblCosto.BackColor = Color.Transparent;
            lblCosto.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblCosto.Location = new Point(124, 11);
            lblCosto.Name = "lblCosto";
            lblCosto.Size = new Size(16, 17);
            lblCosto.TabIndex = 171;
            lblCosto.Text = "0";
            // 
            // label35
            // 
            label35.AutoSize = true;
            label35.BackColor = Color.Transparent;
            label35.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label35.Location = new Point(169, 11);
            label35.Name = "label35";
            label35.Size = new Size(31, 17);
            label35.TabIndex = 170;
            label35.Text = "Bs.";
            // 
            // label34
            // 
            label34.AutoSize = true;
            label34.BackColor = Color.Transparent;
            label34.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label34.Location = new Point(4, 11);
            label34.Name = "label34";
            label34.Size = new Size(117, 17);
            label34.TabIndex = 169;
            label34.Text = "Costo de Envio";
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(label33);
            groupBox3.Controls.Add(rbtnCualquiera);
            groupBox3.Controls.Add(rbtnTaxi);
            groupBox3.Controls.Add(rbtnMoto);
            groupBox3.Location = new Point(366, 626);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(323, 68);
            groupBox3.TabIndex = 176;
            groupBox3.TabStop = false;
            groupBox3.Visible = false;
            // 
            // label33
            // 
            label33.AutoSize = true;
            label33.BackColor = Color.Transparent;
            label33.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label33.Location = new Point(4, 11);
            label33.Name = "label33";
            label33.Size = new Size(88, 17);
            label33.TabIndex = 169;
            label33.Text = "Transporte";
            // 
            // rbtnCualquiera
            // 
            rbtnCualquiera.AutoSize = true;
            rbtnCualquiera.Checked = true;
            rbtnCualquiera.Location = new Point(227, 40);
            rbtnCualquiera.Name = "rbtnCualquiera";
            rbtnCualquiera.Size = new Size(84, 17);
            rbtnCualquiera.TabIndex = 59;
            rbtnCualquiera.TabStop = true;
            rbtnCualquiera.Text = "El disponible";
            rbtnCualquiera.UseVisualStyleBackColor = true;
            // 
            // rbtnTaxi
            // 
            rbtnTaxi.AutoSize = true;
            rbtnTaxi.Location = new Point(23, 40);
            rbtnTaxi.Name = "rbtnTaxi";
            rbtnTaxi.Size = new Size(69, 17);
            rbtnTaxi.TabIndex = 57;
            rbtnTaxi.Text = "Solo Taxi";
            rbtnTaxi.UseVisualStyleBackColor = true;
            // 
            // rbtnMoto
            // 
            rbtnMoto.AutoSize = true;
            rbtnMoto.Location = new Point(125, 40);
            rbtnMoto.Name = "rbtnMoto";
            rbtnMoto.Size = new Size(73, 17);
            rbtnMoto.TabIndex = 58;
            rbtnMoto.Text = "Solo Moto";
            rbtnMoto.UseVisualStyleBackColor = true;
            // 
            // btnAceptar
            // 
            btnAceptar.Enabled = false;
            btnAceptar.Location = new Point(602, 569);
            btnAceptar.Name = "btnAceptar";
            btnAceptar.Size = new Size(85, 85);
            btnAceptar.TabIndex = 174;
            btnAceptar.Text = "  Aceptar     |->";
            btnAceptar.UseVisualStyleBackColor = true;
            btnAceptar.Click += btnAceptar_Click;
            // 
            // btnImprimir
            // 
            btnImprimir.Location = new Point(514, 569);
            btnImprimir.Name = "btnImprimir";
            btnImprimir.Size = new Size(85, 85);
            btnImprimir.TabIndex = 173;
            btnImprimir.Text = "Imprimir     <-|->";
            btnImprimir.UseVisualStyleBackColor = true;
            btnImprimir.Click += btnImprimir_Click;
            // 
            // groupBox2
            // 
            groupBox2.BackColor = Color.Transparent;
            groupBox2.Controls.Add(txtCINIT);
            groupBox2.Controls.Add(label28);
            groupBox2.Controls.Add(txtFactura);
            groupBox2.Controls.Add(label29);
            groupBox2.Controls.Add(label30);
            groupBox2.Location = new Point(364, 213);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(323, 126);
            groupBox2.TabIndex = 175;
            groupBox2.TabStop = false;
            // 
            // txtCINIT
            // 
            txtCINIT.Location = new Point(7, 99);
            txtCINIT.MaxLength = 15;
            txtCINIT.Name = "txtCINIT";
            txtCINIT.Size = new Size(137, 20);
            txtCINIT.TabIndex = 36;
            txtCINIT.Text = "0";
            // 
            // label28
            // 
            label28.AutoSize = true;
            label28.BackColor = Color.Transparent;
            label28.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label28.Location = new Point(6, 16);
            label28.Name = "label28";
            label28.Size = new Size(79, 17);
            label28.TabIndex = 53;
            label28.Text = "FACTURA";
            // 
            // txtFactura
            // 
            txtFactura.Location = new Point(9, 52);
            txtFactura.Name = "txtFactura";
            txtFactura.Size = new Size(307, 20);
            txtFactura.TabIndex = 35;
            txtFactura.Text = "Sin Nombre";
            // 
            // label29
            // 
            label29.AutoSize = true;
            label29.BackColor = Color.Transparent;
            label29.Location = new Point(6, 83);
            label29.Name = "label29";
            label29.Size = new Size(40, 13);
            label29.TabIndex = 55;
            label29.Text = "CI/NIT";
            // 
            // label30
            // 
            label30.AutoSize = true;
            label30.BackColor = Color.Transparent;
            label30.Location = new Point(6, 36);
            label30.Name = "label30";
            label30.Size = new Size(70, 13);
            label30.TabIndex = 54;
            label30.Text = "Razon Social";
            // 
            // btnCancelar
            // 
            btnCancelar.Location = new Point(427, 569);
            btnCancelar.Name = "btnCancelar";
            btnCancelar.Size = new Size(85, 85);
            btnCancelar.TabIndex = 178;
            btnCancelar.Text = "    Cancelar     <-|";
            btnCancelar.UseVisualStyleBackColor = true;
            btnCancelar.Click += btnCancelar_Click;
            // 
            // grid2
            // 
            grid2.BackColor2 = Color.FromArgb(255, 255, 180);
            grid2.BackColorBkg = Color.White;
            grid2.BorderColor = Color.White;
            grid2.CellBorderColor = Color.Transparent;
            grid2.CellBorderColorFixed = Color.White;
            grid2.CheckedImage = (Bitmap)resources.GetObject("grid2.CheckedImage");
            grid2.Cols = 3;
            grid2.DisplayRowNumber = true;
            grid2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            grid2.GridColor = Color.White;
            grid2.Location = new Point(6, 220);
            grid2.Name = "grid2";
            grid2.Size = new Size(346, 134);
            grid2.TabIndex = 179;
            grid2.UncheckedImage = (Bitmap)resources.GetObject("grid2.UncheckedImage");
            // 
            // groupBox5
            // 
            groupBox5.BackColor = Color.Transparent;
            groupBox5.Controls.Add(txtReclamos);
            groupBox5.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            groupBox5.Location = new Point(364, 356);
            groupBox5.Name = "groupBox5";
            groupBox5.Size = new Size(304, 85);
            groupBox5.TabIndex = 180;
            groupBox5.TabStop = false;
            groupBox5.Text = "Reclamos";
            // 
            // txtReclamos
            // 
            txtReclamos.ForeColor = Color.FromArgb(192, 0, 0);
            txtReclamos.Location = new Point(9, 23);
            txtReclamos.MaxLength = 100;
            txtReclamos.Multiline = true;
            txtReclamos.Name = "txtReclamos";
            txtReclamos.Size = new Size(285, 52);
            txtReclamos.TabIndex = 175;
            txtReclamos.KeyUp += txtReclamos_KeyUp;
            // 
            // botnClose
            // 
            botnClose.BackColor = Color.FromArgb(255, 190, 70);
            botnClose.FlatAppearance.BorderSize = 0;
            botnClose.FlatStyle = FlatStyle.Flat;
            botnClose.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            botnClose.ForeColor = Color.WhiteSmoke;
            botnClose.Location = new Point(0, 0);
            botnClose.Name = "botnClose";
            botnClose.Size = new Size(691, 26);
            botnClose.TabIndex = 193;
            botnClose.Text = "Clientes Delivery Historial                                                          X";
            botnClose.TextAlign = ContentAlignment.MiddleRight;
            botnClose.UseVisualStyleBackColor = false;
            botnClose.Click += btnCancelar_Click;
            // 
            // ClientesDeliveryHistorial
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImage = Resources.Tapa_cara_menu;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(692, 666);
            ControlBox = false;
            Controls.Add(botnClose);
            Controls.Add(groupBox5);
            Controls.Add(grid2);
            Controls.Add(btnCancelar);
            Controls.Add(groupBox4);
            Controls.Add(groupBox3);
            Controls.Add(btnAceptar);
            Controls.Add(btnImprimir);
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            Controls.Add(grid1);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ClientesDeliveryHistorial";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            FormClosing += ClientesDeliveryHistorial_FormClosing;
            FormClosed += ClientesDeliveryHistorial_FormClosed;
            Load += ClientesDeliveryHistorial_Load;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox5.ResumeLayout(false);
            groupBox5.PerformLayout();
            ResumeLayout(false);
        }
    }
}
