/*
 * Drives the checkout form for a sale: it loads branch, cashier and printing settings, works out
 * the net total, and chooses a mode from the cashier's terminal record and delivery flags. It also
 * handles the customer document fields. The constructor creates every manager and service and
 * publishes the instance through the static frmFacturar. Initialization then runs once, at Load
 * for company delivery orders or at Shown otherwise. The form shares a lot of state with the
 * static Facturacion form (varDelivery, CajeroVendeDelivery, PostPagoaDelivery, FinalizandoVenta).
 * Closing never disposes it: the close is cancelled and the form is only hidden, so fields keep
 * their values between sales unless the load path resets them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Soltenix.App.Controles;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Sfe;
using Soltenix.Poco.Modelos.Configuracion;
using Soltenix.Poco.Modelos.Ventas;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces.Services;
using Soltenix.Gestor.Services;
using Soltenix.Comun.Constantes;
using FlexCell;

namespace Soltenix.App.Formularios
{
    public partial class Facturar : Form
    {
        #region EN DESUSO GRAL
        private Grid dgwDatos = new Grid();

        #endregion

        #region PROPIEDADES DE LA CLASE


        private ConfiguracionManager _ConfiguracionManager;
        private FacturacionManager _FacturacionManager;
        private DescuentosManager _DescuentosManager;
        private PresasSodasDisponiblesManager _PresasSodasDisponiblesManager;
        private DeliveryManager _DeliveryManager;
        private ClientesEventualManager _ClientesEventualManager;
        private ImpresorasManager _ImpresorasManager;
        private ClientesDeliveryManager _ClientesDeliveryManager;
        private SucursalesManager _SucursalesManager;
        private CotizacionManager _CotizacionManager;
        private PuntoVentaManager _PuntoVentaManager;
        private PersonalManager _PersonalManager;
        private ValesVigentesManager _ValesVigentesManager;
        private ClientesCuentasPorCobrarManager _ClientesCuentasPorCobrarManager;
        private StockManager _StockManager;
        /// <summary>
        /// Second instance of the same manager type as _ClientesCuentasPorCobrarManager, held under
        /// a separate field and created separately in the constructor.
        /// </summary>
        private ClientesCuentasPorCobrarManager _ClienteConvenioManager;
        public Soltenix.Poco.Modelos.LogValesExternosCanjeadosCxCDtos LogValesExt = new Soltenix.Poco.Modelos.LogValesExternosCanjeadosCxCDtos();
        private PagosQRManager _PagosQRManager;
        private IFacturarKrakenServices _FacturarKrakenServices;
        private IValesWebApiServices _ValesWebApiServices;

        /// <summary>
        /// Static handle to the most recently constructed instance; each new Facturar overwrites it
        /// in the constructor, so other forms reach whichever instance was created last.
        /// </summary>
        public static Facturar frmFacturar;
        public static Formularios.Ventas.FrmResumenVentaTarjeta frmResumenVenta;
        public static Formularios.Ventas.FrmPagoOnLine frmPagoOnLine;
        private Object senderaux;
        public int FACTURA;
        public int NumComanda;
        public int contadorEmpresas;
        public int NroMesa;
        /// <summary>
        /// Filled from outside this part of the class; the load path here does not assign them.
        /// </summary>
        public DataTable DtDosificacion, DtProductosEmpresas, DtMesa;
        public DataTable dtDatosCajero;
        /// <summary>
        /// Static, so the flag is shared by every instance; FormClosing resets it to false, and
        /// RadioButonCheckedChanged clears the customer fields only while it is true.
        /// </summary>
        public static Boolean VentaConcluida;
        public Boolean PaqueteVales;
        public Boolean PedidoInmediato;
        public Boolean PagosQR;
        private string _CuponDiaNino = string.Empty;
        private string _NombrePromo = string.Empty;
        public Boolean TarjetaAutomatica;
        /// <summary>
        /// Flags and saved invoice pieces kept as fields so they outlive a single call; the names
        /// pair one set with the normal invoice and one with the franchise invoice.
        /// </summary>
        private bool _pendienteReenvioNormal = false;
        private bool _pendienteReenvioFranquicia = false;
        private FacturTempDto _facturDtoParaReenvio;
        private FacturaKrakenResponseDto _facturaKrakenResponseParaReenvio;
        private List<EstadisticaPresasSaboresDto> _estadisticaPresasParaReenvio;
        private List<Poco.Entity_Manager.AsignacionAtencionMesa> _facturacionAtencionMesasParaReenvio;
        private List<MaterialUsoProduccionTemporalDto> _materialUsoProduccionParaReenvio;
        private string _numAutorizParaReenvio;
        private bool _valeParaReenvio;
        private double _descuentoParaReenvio = 0;
        private double _valesParaReenvio = 0;
        private int _numcajeParaReenvio = 0;
        public double _CotizacionDolar;
        /// <summary>
        /// Gross sale amount; CargaInicialFormulario shows it in txtTotal and derives the net total
        /// from it and txtPorcentaje.
        /// </summary>
        public double TotalVenta = 0;
        public double TotalTarjeta = 0;
        public double TotalCC = 0;
        public decimal VarCxC;
        public object TextBoxAux = null;
        private Descuentos _FrmDescuentos;
        private CuentasporCobrar _FrmCxC;
        private FormasPagoClientesDelivery _FormasPagoClientesDelivery;
        ClienteWebApi _ClienteWebApi;
        private Ventas.FrmOtroPagos _FrmOtroPagos;
        private FrmPagoDatosQR _FrmPagoDatosQR;
        private string _WC_CIUDAD;

        #region VARIABLES_LOCALES
        private String[] _ArrayNumeros;
        private String[] _ArrayTextos;
        private String _CodCliente;
        private String _CodSuc;
        private String _CodUsuarioEventual;
        private String _Nit;
        private string _Empresa;
        private System.Data.DataTable dtCupones = new System.Data.DataTable();
        string COD_REFERENCIA;
        string COD_VALE;
        private String _Literalbs;
        private String _ActvidadEconomica;
        private String _CodPuntoVenta = null;
        private String _PuntoVentaDescripcion;
        private string _NroHabilitacionCajero;
        /// <summary>
        /// Records which entry box last took focus in TxtDatosClienteGenerico_Enter: 1 for
        /// txtMontoBs, 2 for txtMontoUs, 3 for txtCi, 0 for txtNit; the load path starts it at 1.
        /// </summary>
        private int _Banderita;
        private int _FacturaPantalla;
        private int _ButtonVariable;
        private Int32 _ContadorNumero = 0;
        private Int32 _ContadorTexto = 0;
        private int _NroCupones = 0;
        private Int32 _FormaPagoId = 0;
        public DataTable dtPagosQR = new DataTable();
        private string _TextoPagoQR;
        private string _IdQR;
        Boolean Moneda = false;
        private Int32 _NoEncontrado = 0;

        bool duplicado = false;
        bool _TareaVales;
        bool VALE;
        private Boolean _GrabacionJson;
        private Boolean _ComandaNuevo;
        private bool _WIMP_MSG_PROMO;
        private bool _WIMP_BOUCHER;
        private bool _WIMP_TEXTPIEFAC;

        private bool _ConfirmaPagoQR;
        private Boolean EsPagoQR;

        private bool _QrVerificado = false;
        private bool _Turno = false;

        public bool EstadoRedimicionValeExterno;

        private List<PresasDisponiblesDto> _PresasDisponiblesDtos;
        private List<SodasDisponiblesDto> _SodasDisponiblesDtos;
        private List<PantallasPorProductoDto> _PantallasPorProductoDtos;
        private List<ProductoHamburguesaDto> _ProductosHamburguesa;
        private List<FacturDetalleTempDto> _FacturDetalle;
        private List<FacturDetalleTempDto> _FacturDetalleFranquicia;
        private List<FacturaDetalleKrakenDto> _FacturaDetalleKrakenDtos;
        private List<ConfigImpresionFacturaDto> _ConfigImpresionFacturaDtos;



        private double _DescuentoVale = 0;
        private double _Dolar = 0;
        private double _Boliviano = 0;
        private double _Suma = 0;
        private double _Cambio = 0;
        private double _DescuentoEmpresa;
        private double _AnotadoEmpresa;
        private double _TarjetaEmpresa;
        private double _CxCobrarEmpresa;
        private double _ValesEmpresas;
        private double _CobradoEmpresas;


        /// <summary>
        /// Collections built from the form's controls by name prefix ("btn" and "numero") when the
        /// form loads; they stay null until CargaInicialFormulario runs.
        /// </summary>
        private ArrayControles<Button> _Arraybtn;
        private ArrayControles<TextBox> _ArrayNumero;
        private SucursalDto _SucursalDto = null;
        private ClientesCuentasPorCobrarDto _ClienteDto;
        private EmpresaServiciosWebApiDto _ConfigBcd;
        private ResponseConsultaStatusQrDto _ResponseConsultaStatusQrDto = null;
        private RequestObtenerQrDto _RequestObtenerQrDto = null;
        private RequestConsultaQrDto _RequestConsultaQrDto = null;
        private ResponseWebApiBcpDto _ResponseWebApiBcpDto = null;
        private RequestQrDto _RequestQrDto = null;
        private ConsultaRequestQrDto _ConsultaRequestQrDto = null;
        private ListaBusinessCodeBcpDto _ListaBusinessCodeBcpDto = null;
        private VerificaPagoQrDto _VerificaPagoQrDto = null;
        private DateTime _FechaHoraRegistroDelivery;

        private FacturaRequestKrakenDto _FacturaRequestKrakenDto;
        private FacturaRequestKrakenDto _FacturaRequestKrakenFranquiciaDto;
        private FacturaContingenciaRequestKrakenDto _FacturaContingenciaRequestKrakenDto;
        /// <summary>
        /// Read by txtCi_Leave to skip validation; it is reset to false after every leave of txtCi.
        /// </summary>
        private bool _PresionaEnterTxtCi = false;
        /// <summary>
        /// Gate for RadioButonCheckedChanged: when false, one call skips the field updates, and the
        /// method then sets it back to true.
        /// </summary>
        private bool _PresionarRadioButton = true;
        private OtrosPagosVentaDto _OtrosPagosVentaDto;

        /// <summary>
        /// Set to true by the non-delivery load path; NitValidado starts true.
        /// </summary>
        public bool NitValidoSin = false;
        public bool NitValidado = true;
        #endregion

        #region PROPIEDADES_PUBLICAS

        public TipoPagosOnLineIdDto TipoPagosOnLineIdDto;

        /// <summary>
        /// Static, so the values persist across instances and sales; TipoDocumentoIdentidad is 5
        /// when the NIT option is active and 1 otherwise, per RadioButonCheckedChanged.
        /// </summary>
        public static string CiClienteCajeExternoCXC { get; set; }
        public static int TipoDocumentoIdentidad { get; set; }
        public int TipoMetodoPago { get; set; }
        public string CodigoCliente { get; set; }

        /// <summary>
        /// Read from configuration in the constructor and passed to FacturarKrakenServices; stays 0
        /// only until that read.
        /// </summary>
        private int WN_TIME_KRAKEN = 0;


        private Sfe_ControlFacturasKrakenDto _Sfe_ControlFacturasKrakenDto;
        private string _KrakenResultadoDto;
        private string _krakenResultadoFranquiciaDto;
        private string _mensajeSectorError;
        public static double Total_Netooo;

        private bool _FacturarEmpresaDelivery;
        private VentaEmpresaDeliveryDto _VentaEmpresaDeliveryDto;
        private VentaFormaPagoOnlineDto _VentaFormaPagoOnlineDto;
        /// <summary>
        /// Static and shared across every instance of the form.
        /// </summary>
        public static bool EsFacturaManual;

        public FacturaRequestKrakenDto FacturaRequestKrakenDto { get; set; }


        public List<FacturaDetalleKrakenDto> FacturaDetalleKrakenDtos { get; set; }

        public decimal? MontoGiftcard { get; set; }

        public bool EsPedidoEmpresaDelivery { get; set; }

        public string NombreEmrpesaDelivery { get; set; }


        public static double rows;
        public static double num5;
        public static string CodCxC;
        public static int NumerodeFactura;
        public static string NumerodeAutorizacion;
        private string _CorrelationId = string.Empty;
        public static string CadenaPostPago;
        public static string NombreDescuento;
        public static string CodigoDescuento;
        public FormaPagoDeliveryDto FormaPagoDeliveryDto;
        public static string COD_CLIENTE;
        public static int NumerodeFacturaContingencia;
        public static DateTime FechaEmisionFacturaContingencia;

        #endregion

        #endregion

        #region CONTROLES
        private System.ComponentModel.IContainer components;
        private Label label1;
        private Label label2;
        private GroupBox gbxInformacionCliente;
        private Button btn_11;
        private Button btonRetroceso;
        private Button btonC;
        private Button btn_10;
        private Button btn_1;
        private Button btn_2;
        private Button btn_3;
        private Button btn_4;
        private Button btn_5;
        private Button btn_6;
        private Button btn_7;
        private Button btn_8;
        private Button btn_9;
        private Button btn_12;
        private TextBox numero_6;
        public TextBox txtMontoUs;
        private Label label4;
        private Label label3;
        private Label label6;
        private Label label5;
        private Label label8;
        private TextBox txtCambio;
        private Label label9;
        private Label label10;
        private Label label11;
        private Label lblPorcentaje;
        public GroupBox groupBox4;
        private TextBox txtCambio_Descuento;
        private Label label7;
        public TextBox txtEntregado;
        public Button btonAceptar;
        public Grid grdPagos;
        public Button btonEfectivo;
        public Button btonTarjeta;
        public TextBox txtTotal;
        public TextBox txtTotal_Neto;
        public TextBox txtPorcentaje;
        public Button btonAgregar;
        public TextBox txtNit;
        public TextBox txtNombre;
        public TextBox txtRazonSocial;
        public TextBox txtCi;
        public Button btonDescontar;
        public Button btonBuscar;
        public Button btonCambiarMoneda;
        public Button btonBorrarRegSuc;
        public Button btonEliminarDescuento;
        public TextBox txtMontoBs;
        public Label fac;
        public Button btonteclado;
        public Button btonCancelar;
        public Button btonCuentasPorCobrar;
        public Label lblNumeroFactura;
        private Label CostoE;
        private TextBox txtCostodeEnvio;
        private Label label15;
        private Label label14;
        private Label label16;
        public TextBox txtsaldo;
        private GroupBox groupBox2;
        private RadioButton rbtPuedeEsperar;
        private RadioButton rbtInmediata;
        public ComboBox cmbNIT;
        public GroupBox gbxPrioridadDelivery;
        public RadioButton rbtFacturar;
        public GroupBox gbxModo;
        public Button btonRegistrar;
        public Button btonOtraFormaPago;
        public RadioButton rbtReservaPedido;
        public Button botnPagoOnLine;
        public Label lblPagoOnline;
        private RadioButton rbtCi;
        public TextBox txtNroTarjetaInicial;
        public TextBox txtNroTarjetaFinal;
        private Label label23;
        private Label label22;
        private Label label12;
        public TextBox txtComplemento;
        private Label lblEmail;
        public TextBox txtEmail;
        private RadioButton rbtSinDatos;
        public Button btonClientesDelivery;
        public Button botnClose;
        public GroupBox gbxNroTarjeta;
        public GroupBox gbxTipoDocumento;
        public RadioButton rbtNit;
        private CheckBox chkFacturaCorta;
        public GroupBox gbxTipoFactura;
        public Button btnVerificacion;
        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Builds the designer controls first, because FindLimpiarLED and the later setup run
        /// against the form. After that it creates one instance of each manager, so every method of
        /// this instance shares the same managers.
        /// </summary>
        public Facturar()
        {

            this.InitializeComponent();
            // Published before anything else can fail, so the static handle is set even if a later
            // step throws.
            Facturar.frmFacturar = this;
            FindLimpiarLED();
            _ConfiguracionManager = new ConfiguracionManager();
            _FacturacionManager = new FacturacionManager();
            _DescuentosManager = new DescuentosManager();
            _PresasSodasDisponiblesManager = new PresasSodasDisponiblesManager();
            _DeliveryManager = new DeliveryManager();
            _ClientesEventualManager = new ClientesEventualManager();
            _ImpresorasManager = new ImpresorasManager();
            _SucursalesManager = new SucursalesManager();
            _ClientesDeliveryManager = new ClientesDeliveryManager();
            _CotizacionManager = new CotizacionManager();
            _PuntoVentaManager = new PuntoVentaManager();
            _PersonalManager = new PersonalManager();
            _ValesVigentesManager = new ValesVigentesManager();
            _ClientesCuentasPorCobrarManager = new ClientesCuentasPorCobrarManager();
            _ClienteConvenioManager = new ClientesCuentasPorCobrarManager();
            _PagosQRManager = new PagosQRManager();
            _ClienteWebApi = new ClienteWebApi(0);
            _StockManager = new StockManager();

            // The config value must convert to Int32; a non-numeric value throws here, in the
            // constructor, before the form can be shown.
            WN_TIME_KRAKEN = Convert.ToInt32(_ConfiguracionManager.ObtieneValorConfig("WN_TIME_KRAKEN"));
            _FacturarKrakenServices = new FacturarKrakenServices(WN_TIME_KRAKEN);
            // The vale service gets its base address from the static Principal.WURL_WEBAP_VALE,
            // which must already hold a value when the form is constructed.
            _ValesWebApiServices = new ValesWebApiServices(Principal.WURL_WEBAP_VALE, 0);
            // Default payment method; the non-delivery load path sets it to 1 again.
            this.TipoMetodoPago = 1;
            _TextoPagoQR = "Pago QR";
        }

        #endregion

        #region AL MOMENTO DE CARGAR EL FORMULARIO
        /// <summary>
        /// For company delivery orders, initialization runs during Load, before the form is first
        /// displayed; Facturar_Shown then returns without repeating it.
        /// </summary>
        private void Facturar_Load(object sender, EventArgs e)
        {
            if (EsPedidoEmpresaDelivery)
            {
                CargaInicialFormulario(sender, e);
            }
        }
        /// <summary>
        /// For every other sale, initialization waits until the form is first displayed. WinForms
        /// raises Shown only the first time a form is shown, so a hidden and re-shown form does not
        /// rerun it from here.
        /// </summary>
        private void Facturar_Shown(object sender, EventArgs e)
        {
            if (EsPedidoEmpresaDelivery)
            {
                return;
            }
            else
            {
                CargaInicialFormulario(sender, e);
            }
        }


       

        /// <summary>
        /// Main setup. It reads configuration and lookup lists, resolves the cashier's point of
        /// sale and dollar rate, and computes totals. It applies discounts and the delivery setup,
        /// then picks invoice or reservation mode from the cashier's terminal. Any exception shows
        /// its message and closes the form, and that close is turned into a hide by
        /// Facturar_FormClosing.
        /// </summary>
        private void CargaInicialFormulario(object sender, EventArgs e)
        {
            try
            {
                // Outside delivery, the sale defaults to document type 5 (the value the NIT option
                // sets), payment method 1, and a NIT treated as valid.
                if (!Facturacion.varDelivery)
                {
                    TipoDocumentoIdentidad = 5;
                    TipoMetodoPago = 1;
                    NitValidoSin = true;
                }

                // New lists on every load, so lines from a previous sale are not carried into this
                // one.
                FacturaDetalleKrakenDtos = new List<FacturaDetalleKrakenDto>();

                _FacturDetalle = new List<FacturDetalleTempDto>();
                _FacturaDetalleKrakenDtos = new List<FacturaDetalleKrakenDto>();
                _FacturDetalleFranquicia = new List<FacturDetalleTempDto>();

                _CodSuc = _ConfiguracionManager.ObtieneValorConfig("WC_SUC");
                _CodUsuarioEventual = _ConfiguracionManager.ObtieneValorConfig("WC_CONTA");
                _Nit = _ConfiguracionManager.ObtieneValorConfig("WC_NIT");
                _Empresa = _ConfiguracionManager.ObtieneValorConfig("WC_TITULO1");
                // Each boolean setting must convert with Convert.ToBoolean; text that does not
                // convert throws and lands in the catch below, which closes the form.
                _GrabacionJson = Convert.ToBoolean(_ConfiguracionManager.ObtieneValorConfig("WL_JSON"));
                _ComandaNuevo = Convert.ToBoolean(_ConfiguracionManager.ObtieneValorConfig("WL_COMANDANUEVO"));
                _WIMP_MSG_PROMO = Convert.ToBoolean(_ConfiguracionManager.ObtieneValorConfig("WIMP_MSG_PROMO"));
                _WIMP_BOUCHER = Convert.ToBoolean(_ConfiguracionManager.ObtieneValorConfig("WIMP_BOUCHER"));
                _WC_CIUDAD = _ConfiguracionManager.ObtieneValorConfig("WC_CIUDAD");
                _WIMP_TEXTPIEFAC = Convert.ToBoolean(_ConfiguracionManager.ObtieneValorConfig("WIMP_TEXTPIEFAC"));

                _PresasDisponiblesDtos = _PresasSodasDisponiblesManager.ObtenerPresasDsiponibles();
                _SodasDisponiblesDtos = _PresasSodasDisponiblesManager.ObtenerSodasDsiponibles();
                _PantallasPorProductoDtos = _FacturacionManager.ObtenerPantallasPorProducto(String.Empty, String.Empty);
                _ProductosHamburguesa = _FacturacionManager.ObtenerListadoDetalleHamburguesaProducto();
                _ConfigImpresionFacturaDtos = _ImpresorasManager.ListaTextoPieFactura(true, 0);
                // FirstOrDefault leaves _SucursalDto null when no branch matches _CodSuc.
                _SucursalDto = _SucursalesManager.FiltrarDatosSucursal<SucursalDto>(_CodSuc, false).FirstOrDefault();
                dtDatosCajero = _FacturacionManager.ObtenerDatosDeCajero(Principal.idUsuarioPrincipal, _CodSuc);

                // True only when a cashier row exists and its Turno column converts to true; with
                // no rows the short-circuit avoids indexing Rows[0].
                _Turno = dtDatosCajero.Rows.Count > 0 && Convert.ToBoolean(dtDatosCajero.Rows[0]["Turno"]);

                _ListaBusinessCodeBcpDto = _PagosQRManager.ObtenerBusinessCodeBcpPorId(_CodSuc);

                if (dtDatosCajero.Rows.Count > 0)
                {
                    _PuntoVentaDescripcion = dtDatosCajero.Rows[0]["Descripcion"].ToString();
                    _CodPuntoVenta = dtDatosCajero.Rows[0]["CodPuntoDeVenta"].ToString();
                    // The habilitation number is read by column position (the second column),
                    // unlike the named columns above.
                    _NroHabilitacionCajero = dtDatosCajero.Rows[0][1].ToString();

                }
                else
                {
                    // Without a cashier row the sale falls back to the fixed point of sale
                    // "PEDIDOS" with code "02" and no habilitation number.
                    _PuntoVentaDescripcion = "PEDIDOS";
                    _CodPuntoVenta = "02";
                    _NroHabilitacionCajero = string.Empty;


                }

                _ActvidadEconomica = _ConfiguracionManager.ObtieneValorConfig("WC_ACT_ECO");

                // A null or empty delivery order number becomes "0".
                if (Facturacion.NumComandaDelivery == null | Facturacion.NumComandaDelivery == "") { Facturacion.NumComandaDelivery = "0"; }

                grdPagos.Locked = true;
                gbxPrioridadDelivery.Visible = false;
                // Calculator state starts over on each load: _Banderita 1 points keypad input at
                // txtMontoBs, the same value TxtDatosClienteGenerico_Enter gives that box.
                _ButtonVariable = 1;
                _Banderita = 1;
                // Control collections are built from controls whose names start with "btn" and
                // "numero". AsignarEventosBtnCalculadora is called once they exist.
                _Arraybtn = new ArrayControles<Button>("btn", this);
                _ArrayNumero = new ArrayControles<TextBox>("numero", this);
                AsignarEventosBtnCalculadora();

                txtCi.SelectionStart = 1;

                construyegrid();

                // The dollar purchase rate comes from the cashier row when there is one, otherwise
                // from the latest stored rate.
                if (dtDatosCajero.Rows.Count > 0)
                {
                    _CotizacionDolar = Convert.ToDouble(dtDatosCajero.Rows[0]["CotizCompra"]);

                }
                else
                {
                    _CotizacionDolar = Convert.ToDouble(_CotizacionManager.ObtieneUltimaCotizacionCompra());
                }

                // A rate of zero or less only triggers a warning. Loading continues with that
                // rate, and label15 keeps its previous text.
                if (_CotizacionDolar > 0)
                    label15.Text = _CotizacionDolar.ToString("##,##0.00");
                else
                    MessageBox.Show("No hay cotizaciones de dolar existentes");

                txtTotal.Text = TotalVenta.ToString("##,##0.00");
                // The discount percentage is turned into a fraction rounded to two places before
                // it is applied, e.g. TotalVenta 100 with txtPorcentaje "12.34" gives 0.1234,
                // rounded to 0.12, so the net is 100 - 12 = 88.
                var tNeto = TotalVenta - (TotalVenta) * Math.Round((UtilFunciones.StringToTipoDouble(txtPorcentaje.Text) / 100), 2);
                txtTotal_Neto.Text = Math.Round(tNeto, 2).ToString("##,##0.00");
                // The unrounded net is also stored in the static Total_Netooo, while the text box
                // shows it rounded to two decimals.
                Facturar.Total_Netooo = tNeto;
                txtMontoUs.Text = "";
                txtMontoBs.Text = "";
                txtCambio.Text = "";
                txtCambio_Descuento.Text = "";
                txtEntregado.Text = "";
                // txtEntregado is first cleared, then set to the value SumaTabla returns for
                // column 4 of grdPagos.
                txtEntregado.Text = SumaTabla(grdPagos, 4).ToString("##,##0.00");
                
                CambioCajero();

                // A delivery payment whose discount code trims to "01" calls Descontar with true;
                // every other case, including a null FormaPagoDeliveryDto or null code, uses the
                // default call.
                if((FormaPagoDeliveryDto is not null && FormaPagoDeliveryDto.CodDescuento is not null && FormaPagoDeliveryDto.CodDescuento.Trim() == "01"))
                {
                    Descontar(true);
                }
                else
                {
                    Descontar();
                }               

                txtCi.Focus();
                this.txtCi.Select(0, 15);
                AtencionDelivery();

                string nombrepc = System.Environment.MachineName;

                string admin = Principal.idUsuarioPrincipal;

                // Terminal binding. An empty Terminal claims this machine for the cashier. A
                // matching machine name (trailing spaces ignored), or point of sale "05", may
                // invoice. Any other terminal only gets a message, and the mode group is hidden.
                if (dtDatosCajero.Rows.Count > 0)
                {
                    if (dtDatosCajero.Rows[0]["Terminal"].ToString() == "")
                    {
                        // Writes the machine name as the cashier's terminal, so a later load from
                        // another machine takes the "already started" branch below.
                        _FacturacionManager.ActualizaTerminalCajero(admin, _CodSuc, nombrepc);
                        rbtFacturar.Checked = true;
                        btonRegistrar.Visible = false;
                        btonAceptar.Visible = true;
                        gbxPrioridadDelivery.Visible = false;
                    }
                    else if (dtDatosCajero.Rows[0]["Terminal"].ToString().TrimEnd() == nombrepc.TrimEnd() || dtDatosCajero.Rows[0]["CodPuntoDeVenta"].ToString().TrimEnd() == "05")
                    {
                        rbtFacturar.Checked = true;
                        btonRegistrar.Visible = false;
                        btonAceptar.Visible = true;
                        gbxPrioridadDelivery.Visible = false;

                        // For delivery sales that are not post-paid, at any point of sale other
                        // than "02", the mode is forced to reservation and the mode group is
                        // locked. The change handler is then invoked directly with the load's
                        // sender and arguments.
                        if (dtDatosCajero.Rows[0]["CodPuntoDeVenta"].ToString().TrimEnd() != "02" && Facturacion.varDelivery == true && Facturacion.PostPagoaDelivery == false)
                        {
                            this.gbxModo.Enabled = false;

                            rbtFacturar.Checked = false;
                            rbtReservaPedido.Checked = true;
                            rbtFacturar_CheckedChanged(sender, e);
                        }

                        // HABILITAR BOTONES PARA ACEPTAR PEDIDOS
                        if (Facturacion.varDelivery == true)
                        {
                            // When this cashier sells delivery and a delivery payment exists, cash
                            // and card entry is disabled unless payment is deferred. The
                            // online-payment label is shown only for post-paid delivery. Otherwise
                            // those entry controls are enabled.
                            if (Facturacion.CajeroVendeDelivery && FormaPagoDeliveryDto != null)
                            {
                                if (FormaPagoDeliveryDto.PagoDiferido == false)
                                {
                                    HabilitarDeshabilitarBotonesParaDelivery(false);
                                }

                                if (Facturacion.PostPagoaDelivery == true)
                                {
                                    lblPagoOnline.Visible = true;
                                    lblPagoOnline.Text = Facturacion.TextoPagoOnLine;
                                }
                                else{
                                    lblPagoOnline.Visible = false;
                                    lblPagoOnline.Text = "";
                                }
                            }
                            else
                            {
                                HabilitarDeshabilitarBotonesParaDelivery(true);
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Este Cajero ya Inicio Sesión en la Terminal " + dtDatosCajero.Rows[0]["Terminal"].ToString().TrimEnd());
                        this.gbxModo.Visible = false;

                    }

                }
                else
                {
                    // Without a cashier row the mode group is hidden entirely.
                    this.gbxModo.Visible = false;
                }

                if (Facturacion.varDelivery)
                {
                    this.botnPagoOnLine.Visible = false;
                }

                // For a contingency invoice the number label shows the stored static contingency
                // number, and the currency switch is disabled.
                if (EsFacturaContingencia)
                {
                    this.lblNumeroFactura.Text = "Nro. Factura: " + NumerodeFacturaContingencia.ToString();
                    this.btonCambiarMoneda.Enabled = false;
                }

               


            }
            catch (Exception ERROR)
            {
                MessageBox.Show(ERROR.Message, "Mensaje al Usuario");
                this.Close();
            }
        }

        /// <summary>
        /// Turns the add button, the bolivianos amount box, the currency switch and the cash and
        /// card buttons on or off together.
        /// </summary>
        private void HabilitarDeshabilitarBotonesParaDelivery(bool pActivo) {
            this.btonAgregar.Enabled = pActivo;
            this.txtMontoBs.Enabled = pActivo;
            this.btonCambiarMoneda.Enabled = pActivo;
            this.btonEfectivo.Enabled = pActivo;
            this.btonTarjeta.Enabled = pActivo;
        }
        #endregion


        #region AL MOMENTO DE CERRAR EL FORMULARIO
        /// <summary>
        /// The close is always cancelled and the form hidden, so the instance and the static
        /// frmFacturar handle stay usable. The sale is marked not concluded and the QR vale value
        /// is reset. The main billing form is re-enabled only when no sale is being finalized.
        /// </summary>
        private void Facturar_FormClosing(object sender, FormClosingEventArgs e)
        {
            
                e.Cancel = true;
                Facturar.VentaConcluida = false;
                Facturacion.ValorValeQR = 0;
                this.Hide();
                if (!Facturacion.FinalizandoVenta)
                {
                    Facturacion.FinalizandoVenta = false;
                    Facturacion.frmFacturacion.Enabled = true;
                }
                
            
        }
        #endregion

        #region VALIDACIONES DE TABLA NIT CLIENTE

        private void rbtNit_CheckedChanged(object sender, EventArgs e)
        {
            RadioButonCheckedChanged();
        }

        /// <summary>
        /// Applies the chosen document type. NIT sets type 5 and disables the complement; any other
        /// choice sets type 1 and enables it. "No data" fills the fixed no-data NIT and locks the
        /// fields. After a concluded sale, the customer fields are cleared for a new entry.
        /// </summary>
        public void RadioButonCheckedChanged()
        {
            // All field updates depend on the gate; when a caller has set it to false, this pass
            // skips them.
            if (_PresionarRadioButton)
            {
                txtCi.Enabled = true;
                txtNombre.Enabled = true;

                if (rbtNit.Checked)
                {
                    Facturar.TipoDocumentoIdentidad = 5;
                    txtComplemento.Enabled = false;
                }
                else
                {
                    Facturar.TipoDocumentoIdentidad = 1;
                    txtComplemento.Enabled = true;
                }

                if (rbtSinDatos.Checked)
                {
                    txtCi.Text = Principal.WC_NITSINDATO;
                    txtComplemento.Text = "";
                    txtEmail.Text = "";
                    txtEmail.Enabled = false;

                    txtCi.Enabled = false;
                    txtComplemento.Enabled = false;
                }
                else
                {
                    if (VentaConcluida == true)
                    {
                        txtCi.Text = "";
                        txtNombre.Text = "";
                        txtComplemento.Text = "";
                        txtEmail.Enabled = true;

                        txtCi.Focus();
                    }
                }
            }

            // Runs even when the gate skipped the updates: for a NIT, one leading zero is dropped,
            // e.g. "0123" becomes "123" and "00123" becomes "0123".
            if (!string.IsNullOrEmpty(txtCi.Text) && Facturar.TipoDocumentoIdentidad == 5)
            {
                if (txtCi.Text.Substring(0, 1) == "0")
                {
                    txtCi.Text = txtCi.Text.Substring(1);
                }
            }

            // Re-arming the gate means a suppression set by a caller lasts for one call only.
            _PresionarRadioButton = true;
        }

        /// <summary>
        /// Skipped entirely when the cashier sells delivery, so senderaux and _Banderita keep their
        /// previous values in that case. Otherwise the focused box is remembered, and _Banderita is
        /// set by the box's name.
        /// </summary>
        private void TxtDatosClienteGenerico_Enter(object sender, EventArgs e)
        {
            if (Facturacion.CajeroVendeDelivery == false)
            {
                senderaux = sender;
                string nameControl = ((TextBox)sender).Name;
                if (nameControl == "txtMontoBs")
                {
                    _Banderita = 1;
                }

                if (nameControl == "txtMontoUs")
                {
                    _Banderita = 2;
                }

                if (nameControl == "txtCi")
                {
                    // Selects up to the first 15 characters of the CI box on entry, so typing
                    // replaces the current value.
                    this.txtCi.Select(0, 15);
                    _Banderita = 3;
                }

                if (nameControl == "txtNit")
                {
                    _Banderita = 0;
                }
            }


        }

        /// <summary>
        /// Clears senderaux, so the box recorded by TxtDatosClienteGenerico_Enter is no longer held
        /// while the company name is edited.
        /// </summary>
        private void txtRazonSocial_Enter(object sender, EventArgs e)
        {
            senderaux = null;
        }

        private void txtNombre_Enter(object sender, EventArgs e)
        {
            senderaux = null;
        }
        #endregion

        #region VALIDAR NIT CLIENTE
        /// <summary>
        /// Key filtering is delegated to UtilFunciones.SoloLetrasNumeros, which receives the event
        /// and may mark it handled.
        /// </summary>
        private void txtNombre_KeyPress(object sender, KeyPressEventArgs e)
        {
            UtilFunciones.SoloLetrasNumeros(e);
        }

        /// <summary>
        /// Validates the CI/NIT when focus leaves txtCi. It does not when focus moved to a keypad
        /// button (names starting "btn_", btonC or btonRetroceso), or when the Enter flag is set.
        /// It also skips when the box holds the no-data NIT. With no active control, nothing is
        /// validated.
        /// </summary>
        private void txtCi_Leave(object sender, EventArgs e)
        {
            if (this.ActiveControl != null)
            {
                String Control = this.ActiveControl.Name;
                if (!Control.StartsWith("btn_") && Control != "btonC" && Control != "btonRetroceso" &&
                    !_PresionaEnterTxtCi && txtCi.Text != Principal.WC_NITSINDATO)
                {
                    ValidaCiNit();
                }
            }
            // The flag is reset on every leave, so it only ever suppresses a single validation.
            _PresionaEnterTxtCi = false;
          
        }

        /// <summary>
        /// Enter moves focus to txtNombre and suppresses the key; the focus change raises
        /// txtCi_Leave, where the active control is no longer a keypad button, so the CI/NIT gets
        /// validated.
        /// </summary>
        private void txtCi_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {

                txtNombre.Focus();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }
        #endregion
    }
}
