#pragma warning disable 1591

namespace Soltenix.Poco.Entity_Manager
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Infrastructure;
    
    public class EVNETECEntities : DbContext
    {
        public EVNETECEntities()
            : base("name=EVNETECEntities")
        {
        }

        public EVNETECEntities(string pCadenaConexion)
            : base(pCadenaConexion)
        {
            this.SetCommandTimeOut(600);
        }

        public void SetCommandTimeOut(int Timeout)
        {
            ((IObjectContextAdapter)this).ObjectContext.CommandTimeout = Timeout;
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<Accesos> Accesos { get; set; }
        public virtual DbSet<ActualSap> ActualSap { get; set; }
        public virtual DbSet<AdicionDisponibles> AdicionDisponibles { get; set; }
        public virtual DbSet<AnteriorSap> AnteriorSap { get; set; }
        public virtual DbSet<AnulacionPedidoDelivery> AnulacionPedidoDelivery { get; set; }
        public virtual DbSet<AnulacionTurnoAnterior> AnulacionTurnoAnterior { get; set; }
        public virtual DbSet<Arbol> Arbol { get; set; }
        public virtual DbSet<AsignacionAtencionMesa> AsignacionAtencionMesa { get; set; }
        public virtual DbSet<AsignacionAtencionMesaEliminacion> AsignacionAtencionMesaEliminacion { get; set; }
        public virtual DbSet<AsignacionProductosInsumos> AsignacionProductosInsumos { get; set; }
        public virtual DbSet<BeneficiosPromocion> BeneficiosPromocion { get; set; }
        public virtual DbSet<Cajeros> Cajeros { get; set; }
        public virtual DbSet<CajerosAnticipos> CajerosAnticipos { get; set; }
        public virtual DbSet<Cardcode> Cardcode { get; set; }
        public virtual DbSet<CierreTurno> CierreTurno { get; set; }
        public virtual DbSet<ClientesCuentasPorCobrar> ClientesCuentasPorCobrar { get; set; }
        public virtual DbSet<ClientesDelivery> ClientesDelivery { get; set; }
        public virtual DbSet<ClientesEventual> ClientesEventual { get; set; }
        public virtual DbSet<ComandasEnPantalla> ComandasEnPantalla { get; set; }
        public virtual DbSet<Config> Config { get; set; }
        public virtual DbSet<ConfigImpresionFactura> ConfigImpresionFactura { get; set; }
        public virtual DbSet<ConteoPlantilla> ConteoPlantilla { get; set; }
        public virtual DbSet<ControlCalidad> ControlCalidad { get; set; }
        public virtual DbSet<ControlCalidadDetalle> ControlCalidadDetalle { get; set; }
        public virtual DbSet<CotizacionDolar> CotizacionDolar { get; set; }
        public virtual DbSet<CronogramaEventos> CronogramaEventos { get; set; }
        public virtual DbSet<CuponPromo> CuponPromo { get; set; }
        public virtual DbSet<CuponPromoTemp> CuponPromoTemp { get; set; }
        public virtual DbSet<DatosSucursal> DatosSucursal { get; set; }
        public virtual DbSet<Desagregado> Desagregado { get; set; }
        public virtual DbSet<Descuentos> Descuentos { get; set; }
        public virtual DbSet<DescuentosSucursales> DescuentosSucursales { get; set; }
        public virtual DbSet<Dia> Dia { get; set; }
        public virtual DbSet<DiasPromocion> DiasPromocion { get; set; }
        public virtual DbSet<DireccionesDelivery> DireccionesDelivery { get; set; }
        public virtual DbSet<Dosificacion> Dosificacion { get; set; }
        public virtual DbSet<EmpresaProducto> EmpresaProducto { get; set; }
        public virtual DbSet<EmpresaProductoFactura> EmpresaProductoFactura { get; set; }
        public virtual DbSet<EmpresaProductoFacturaTemp> EmpresaProductoFacturaTemp { get; set; }
        public virtual DbSet<EmpresaProductoLog> EmpresaProductoLog { get; set; }
        public virtual DbSet<Empresas> Empresas { get; set; }
        public virtual DbSet<EntregasParciales> EntregasParciales { get; set; }
        public virtual DbSet<EnviaEvento> EnviaEvento { get; set; }
        public virtual DbSet<Errorlog> Errorlog { get; set; }
        public virtual DbSet<EstadisticaPresasSabores> EstadisticaPresasSabores { get; set; }
        public virtual DbSet<EstadisticaPresasSaboresTemp> EstadisticaPresasSaboresTemp { get; set; }
        public virtual DbSet<Eventos> Eventos { get; set; }
        public virtual DbSet<ExistenciaDiaria> ExistenciaDiaria { get; set; }
        public virtual DbSet<Extras> Extras { get; set; }
        public virtual DbSet<Factur> Factur { get; set; }
        public virtual DbSet<FacturacionAtencionMesa> FacturacionAtencionMesa { get; set; }
        public virtual DbSet<FacturacionAtencionMesaTemp> FacturacionAtencionMesaTemp { get; set; }
        public virtual DbSet<FacturDetalle> FacturDetalle { get; set; }
        public virtual DbSet<FacturDetalleTemp> FacturDetalleTemp { get; set; }
        public virtual DbSet<FacturTemp> FacturTemp { get; set; }
        public virtual DbSet<GrupoPersonal> GrupoPersonal { get; set; }
        public virtual DbSet<HistorialAtencionDelivery> HistorialAtencionDelivery { get; set; }
        public virtual DbSet<HistorialEliminacionFacturasManuales> HistorialEliminacionFacturasManuales { get; set; }
        public virtual DbSet<HistorialEliminacionFacturasManualesTemp> HistorialEliminacionFacturasManualesTemp { get; set; }
        public virtual DbSet<HistorialEliminacionRecordkey> HistorialEliminacionRecordkey { get; set; }
        public virtual DbSet<HistorialLogin> HistorialLogin { get; set; }
        public virtual DbSet<HistorialModificacionesVales> HistorialModificacionesVales { get; set; }
        public virtual DbSet<HorasPromocion> HorasPromocion { get; set; }
        public virtual DbSet<Impresoras> Impresoras { get; set; }
        public virtual DbSet<IngresoSalidasAlmacen> IngresoSalidasAlmacen { get; set; }
        public virtual DbSet<IngresoSalidasAlmacenDetalle> IngresoSalidasAlmacenDetalle { get; set; }
        public virtual DbSet<Kardex> Kardex { get; set; }
        public virtual DbSet<LeyendaRenta> LeyendaRenta { get; set; }
        public virtual DbSet<Login> Login { get; set; }
        public virtual DbSet<MaterialUsoProduccion> MaterialUsoProduccion { get; set; }
        public virtual DbSet<MaterialUsoProduccionTemporal> MaterialUsoProduccionTemporal { get; set; }
        public virtual DbSet<MenusVentas> MenusVentas { get; set; }
        public virtual DbSet<MetodosPago> MetodosPago { get; set; }
        public virtual DbSet<ModificaFacturasManuales> ModificaFacturasManuales { get; set; }
        public virtual DbSet<MotivoAnulacionFactura> MotivoAnulacionFactura { get; set; }
        public virtual DbSet<MotivoSalidaIngreso> MotivoSalidaIngreso { get; set; }
        public virtual DbSet<NumeroDocumento> NumeroDocumento { get; set; }
        public virtual DbSet<PagosQr> PagosQr { get; set; }
        public virtual DbSet<PagosQrTemp> PagosQrTemp { get; set; }
        public virtual DbSet<PantallaCocina> PantallaCocina { get; set; }
        public virtual DbSet<Paquetes> Paquetes { get; set; }
        public virtual DbSet<ParametrosPaquetes> ParametrosPaquetes { get; set; }
        public virtual DbSet<PedidoEventos> PedidoEventos { get; set; }
        public virtual DbSet<PedidosCentral> PedidosCentral { get; set; }
        public virtual DbSet<PedidosCentralDetalle> PedidosCentralDetalle { get; set; }
        public virtual DbSet<PedidosCentralDetalleTemp> PedidosCentralDetalleTemp { get; set; }
        public virtual DbSet<PedidosCentralTemp> PedidosCentralTemp { get; set; }
        public virtual DbSet<PedidosPostPago> PedidosPostPago { get; set; }
        public virtual DbSet<Perfiles> Perfiles { get; set; }
        public virtual DbSet<PerfilesAccesos> PerfilesAccesos { get; set; }
        public virtual DbSet<Personal> Personal { get; set; }
        public virtual DbSet<PersonalSucursal> PersonalSucursal { get; set; }
        public virtual DbSet<Plantilla> Plantilla { get; set; }
        public virtual DbSet<PlantillaStock> PlantillaStock { get; set; }
        public virtual DbSet<Presas> Presas { get; set; }
        public virtual DbSet<PresasDisponibles> PresasDisponibles { get; set; }
        public virtual DbSet<ProductoQrTransaccionesTemp> ProductoQrTransaccionesTemp { get; set; }
        public virtual DbSet<ProductosClientesDelivery> ProductosClientesDelivery { get; set; }
        public virtual DbSet<ProductosEventos> ProductosEventos { get; set; }
        public virtual DbSet<ProductosImpresora> ProductosImpresora { get; set; }
        public virtual DbSet<ProductosNroSodas> ProductosNroSodas { get; set; }
        public virtual DbSet<Promocion> Promocion { get; set; }
        public virtual DbSet<Promociones> Promociones { get; set; }
        public virtual DbSet<PromocionMetodosPago> PromocionMetodosPago { get; set; }
        public virtual DbSet<PromocionProducto> PromocionProducto { get; set; }
        public virtual DbSet<Proveedores> Proveedores { get; set; }
        public virtual DbSet<PuntoDeVenta> PuntoDeVenta { get; set; }
        public virtual DbSet<PuntoDeVentaImpresora> PuntoDeVentaImpresora { get; set; }
        public virtual DbSet<PuntoDeVentaPantalla> PuntoDeVentaPantalla { get; set; }
        public virtual DbSet<RecetasDetalle> RecetasDetalle { get; set; }
        public virtual DbSet<RecetasHistorial> RecetasHistorial { get; set; }
        public virtual DbSet<ReclamosDelivery> ReclamosDelivery { get; set; }
        public virtual DbSet<Refrigerios> Refrigerios { get; set; }
        public virtual DbSet<RefrigeriosDetalle> RefrigeriosDetalle { get; set; }
        public virtual DbSet<RefrigeriosDetalleAnulado> RefrigeriosDetalleAnulado { get; set; }
        public virtual DbSet<Regiones> Regiones { get; set; }
        public virtual DbSet<RegionPromocion> RegionPromocion { get; set; }
        public virtual DbSet<ReimpresionFacturas> ReimpresionFacturas { get; set; }
        public virtual DbSet<SapInterfaz> SapInterfaz { get; set; }
        public virtual DbSet<SapInterfazCheck> SapInterfazCheck { get; set; }
        public virtual DbSet<Servidores> Servidores { get; set; }
        public virtual DbSet<Sodas> Sodas { get; set; }
        public virtual DbSet<SodasDisponibles> SodasDisponibles { get; set; }
        public virtual DbSet<StockInsumo> StockInsumo { get; set; }
        public virtual DbSet<StockInsumoConsolidadoMensual> StockInsumoConsolidadoMensual { get; set; }
        public virtual DbSet<StockInsumoSaldoActual> StockInsumoSaldoActual { get; set; }
        public virtual DbSet<StockInsumoSucursalMensual> StockInsumoSucursalMensual { get; set; }
        public virtual DbSet<StockProducto> StockProducto { get; set; }
        public virtual DbSet<Sucursales> Sucursales { get; set; }
        public virtual DbSet<SucursalPromocion> SucursalPromocion { get; set; }
        public virtual DbSet<TextoFactura> TextoFactura { get; set; }
        public virtual DbSet<TiemposPostPago> TiemposPostPago { get; set; }
        public virtual DbSet<TipoCliente> TipoCliente { get; set; }
        public virtual DbSet<TipoMontoPromocion> TipoMontoPromocion { get; set; }
        public virtual DbSet<TipoPagoDelivery> TipoPagoDelivery { get; set; }
        public virtual DbSet<TipoProduccion> TipoProduccion { get; set; }
        public virtual DbSet<TipoRestaurante> TipoRestaurante { get; set; }
        public virtual DbSet<TipoVale> TipoVale { get; set; }
        public virtual DbSet<TransferenciaSucursal> TransferenciaSucursal { get; set; }
        public virtual DbSet<TransferenciaSucursalDetalle> TransferenciaSucursalDetalle { get; set; }
        public virtual DbSet<Unidades> Unidades { get; set; }
        public virtual DbSet<UsuarioServidores> UsuarioServidores { get; set; }
        public virtual DbSet<ValesLiberados> ValesLiberados { get; set; }
        public virtual DbSet<ValesLiberadosVigentes> ValesLiberadosVigentes { get; set; }
        public virtual DbSet<ValesProductos> ValesProductos { get; set; }
        public virtual DbSet<ValesSeries> ValesSeries { get; set; }
        public virtual DbSet<Zona> Zona { get; set; }
        public virtual DbSet<ZonaCosto> ZonaCosto { get; set; }
        public virtual DbSet<AuxListaProdSucursal> AuxListaProdSucursal { get; set; }
        public virtual DbSet<DireccionesOnLine> DireccionesOnLine { get; set; }
        public virtual DbSet<TipoPagos> TipoPagos { get; set; }
        public virtual DbSet<TipoPagosOnLine> TipoPagosOnLine { get; set; }
        public virtual DbSet<DireccionesDeliveryEliminada> DireccionesDeliveryEliminada { get; set; }
        public virtual DbSet<DireccionesEliminada> DireccionesEliminada { get; set; }
        public virtual DbSet<Direcciones> Direcciones { get; set; }
        public virtual DbSet<Hamburguesas> Hamburguesas { get; set; }
        public virtual DbSet<ProductosHamburguesa> ProductosHamburguesa { get; set; }
    
        public virtual ObjectResult<Nullable<bool>> ActCuentaSSIS()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<bool>>("ActCuentaSSIS");
        }
    
        public virtual int AlmacenPedidoSSIS(string chrSucPedido)
        {
            var chrSucPedidoParameter = chrSucPedido != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("chrSucPedido", chrSucPedido) :
                new System.Data.Entity.Core.Objects.ObjectParameter("chrSucPedido", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("AlmacenPedidoSSIS", chrSucPedidoParameter);
        }
    
        public virtual ObjectResult<string> ConfirmaPedidosCentralSSIS(string vchSuc)
        {
            var vchSucParameter = vchSuc != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("vchSuc", vchSuc) :
                new System.Data.Entity.Core.Objects.ObjectParameter("vchSuc", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<string>("ConfirmaPedidosCentralSSIS", vchSucParameter);
        }
    
        public virtual ObjectResult<string> ConfirmaTransferenciaSSIS(string chrSucEnvia, string chrSucRecibe, Nullable<int> intNumTrans)
        {
            var chrSucEnviaParameter = chrSucEnvia != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("chrSucEnvia", chrSucEnvia) :
                new System.Data.Entity.Core.Objects.ObjectParameter("chrSucEnvia", typeof(string));
    
            var chrSucRecibeParameter = chrSucRecibe != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("chrSucRecibe", chrSucRecibe) :
                new System.Data.Entity.Core.Objects.ObjectParameter("chrSucRecibe", typeof(string));
    
            var intNumTransParameter = intNumTrans.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("intNumTrans", intNumTrans) :
                new System.Data.Entity.Core.Objects.ObjectParameter("intNumTrans", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<string>("ConfirmaTransferenciaSSIS", chrSucEnviaParameter, chrSucRecibeParameter, intNumTransParameter);
        }
    
        public virtual ObjectResult<Nullable<bool>> DeliverySucursalSSIS()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<bool>>("DeliverySucursalSSIS");
        }
    
        public virtual ObjectResult<string> DosificacionSucursalSSIS()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<string>("DosificacionSucursalSSIS");
        }
    
        public virtual ObjectResult<string> ExistenciasSSIS()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<string>("ExistenciasSSIS");
        }
    
        public virtual ObjectResult<string> InventariosSSIS()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<string>("InventariosSSIS");
        }
    
        public virtual ObjectResult<Nullable<bool>> LoginActCentralSSIS(string pcodigo)
        {
            var pcodigoParameter = pcodigo != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("pcodigo", pcodigo) :
                new System.Data.Entity.Core.Objects.ObjectParameter("pcodigo", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<bool>>("LoginActCentralSSIS", pcodigoParameter);
        }
    
        public virtual ObjectResult<string> MaterialUsoProduccionSucursalSSIS()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<string>("MaterialUsoProduccionSucursalSSIS");
        }
    
        public virtual ObjectResult<obtenerReservasDelivery_Result> obtenerReservasDelivery(Nullable<bool> bitOnline, Nullable<int> intDelivery)
        {
            var bitOnlineParameter = bitOnline.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("bitOnline", bitOnline) :
                new System.Data.Entity.Core.Objects.ObjectParameter("bitOnline", typeof(bool));
    
            var intDeliveryParameter = intDelivery.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("intDelivery", intDelivery) :
                new System.Data.Entity.Core.Objects.ObjectParameter("intDelivery", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<obtenerReservasDelivery_Result>("obtenerReservasDelivery", bitOnlineParameter, intDeliveryParameter);
        }
    
        public virtual ObjectResult<string> PedidosCentralSSIS()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<string>("PedidosCentralSSIS");
        }
    
        public virtual ObjectResult<spClientesDeliveryConsultas_Result> spClientesDeliveryConsultas(string vchCodDelivery, string vchCriterioBusqueda, Nullable<int> intOpciones)
        {
            var vchCodDeliveryParameter = vchCodDelivery != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("vchCodDelivery", vchCodDelivery) :
                new System.Data.Entity.Core.Objects.ObjectParameter("vchCodDelivery", typeof(string));
    
            var vchCriterioBusquedaParameter = vchCriterioBusqueda != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("vchCriterioBusqueda", vchCriterioBusqueda) :
                new System.Data.Entity.Core.Objects.ObjectParameter("vchCriterioBusqueda", typeof(string));
    
            var intOpcionesParameter = intOpciones.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("intOpciones", intOpciones) :
                new System.Data.Entity.Core.Objects.ObjectParameter("intOpciones", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spClientesDeliveryConsultas_Result>("spClientesDeliveryConsultas", vchCodDeliveryParameter, vchCriterioBusquedaParameter, intOpcionesParameter);
        }
    
        public virtual ObjectResult<spClientesDeliveryInsertUpdate_Result> spClientesDeliveryInsertUpdate(string nvcClientesDelivery, Nullable<int> intOpciones)
        {
            var nvcClientesDeliveryParameter = nvcClientesDelivery != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcClientesDelivery", nvcClientesDelivery) :
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcClientesDelivery", typeof(string));
    
            var intOpcionesParameter = intOpciones.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("intOpciones", intOpciones) :
                new System.Data.Entity.Core.Objects.ObjectParameter("intOpciones", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spClientesDeliveryInsertUpdate_Result>("spClientesDeliveryInsertUpdate", nvcClientesDeliveryParameter, intOpcionesParameter);
        }
    
        public virtual ObjectResult<spDireccionesConsultas_Result> spDireccionesConsultas(string vchCodDelevery, string vchCriterioBusqueda, Nullable<int> intOpciones)
        {
            var vchCodDeleveryParameter = vchCodDelevery != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("vchCodDelevery", vchCodDelevery) :
                new System.Data.Entity.Core.Objects.ObjectParameter("vchCodDelevery", typeof(string));
    
            var vchCriterioBusquedaParameter = vchCriterioBusqueda != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("vchCriterioBusqueda", vchCriterioBusqueda) :
                new System.Data.Entity.Core.Objects.ObjectParameter("vchCriterioBusqueda", typeof(string));
    
            var intOpcionesParameter = intOpciones.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("intOpciones", intOpciones) :
                new System.Data.Entity.Core.Objects.ObjectParameter("intOpciones", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spDireccionesConsultas_Result>("spDireccionesConsultas", vchCodDeleveryParameter, vchCriterioBusquedaParameter, intOpcionesParameter);
        }
    
        public virtual ObjectResult<spDireccionesInsertUpdate_Result> spDireccionesInsertUpdate(string nvcDirecciones, Nullable<int> intOpciones)
        {
            var nvcDireccionesParameter = nvcDirecciones != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcDirecciones", nvcDirecciones) :
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcDirecciones", typeof(string));
    
            var intOpcionesParameter = intOpciones.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("intOpciones", intOpciones) :
                new System.Data.Entity.Core.Objects.ObjectParameter("intOpciones", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spDireccionesInsertUpdate_Result>("spDireccionesInsertUpdate", nvcDireccionesParameter, intOpcionesParameter);
        }
    
        public virtual int spInsertFactur(string nvcFacturTemp, string nvcFacturDetalleTemp, string nvcMaterialUsoProduccionTemporal, string nvcEstadisticaPresasSabores, Nullable<int> intNumDelivery, Nullable<int> intNumComandaDelivery, string nvcFacturacionAtencionMesaTemp)
        {
            var nvcFacturTempParameter = nvcFacturTemp != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcFacturTemp", nvcFacturTemp) :
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcFacturTemp", typeof(string));
    
            var nvcFacturDetalleTempParameter = nvcFacturDetalleTemp != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcFacturDetalleTemp", nvcFacturDetalleTemp) :
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcFacturDetalleTemp", typeof(string));
    
            var nvcMaterialUsoProduccionTemporalParameter = nvcMaterialUsoProduccionTemporal != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcMaterialUsoProduccionTemporal", nvcMaterialUsoProduccionTemporal) :
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcMaterialUsoProduccionTemporal", typeof(string));
    
            var nvcEstadisticaPresasSaboresParameter = nvcEstadisticaPresasSabores != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcEstadisticaPresasSabores", nvcEstadisticaPresasSabores) :
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcEstadisticaPresasSabores", typeof(string));
    
            var intNumDeliveryParameter = intNumDelivery.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("intNumDelivery", intNumDelivery) :
                new System.Data.Entity.Core.Objects.ObjectParameter("intNumDelivery", typeof(int));
    
            var intNumComandaDeliveryParameter = intNumComandaDelivery.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("intNumComandaDelivery", intNumComandaDelivery) :
                new System.Data.Entity.Core.Objects.ObjectParameter("intNumComandaDelivery", typeof(int));
    
            var nvcFacturacionAtencionMesaTempParameter = nvcFacturacionAtencionMesaTemp != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcFacturacionAtencionMesaTemp", nvcFacturacionAtencionMesaTemp) :
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcFacturacionAtencionMesaTemp", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("spInsertFactur", nvcFacturTempParameter, nvcFacturDetalleTempParameter, nvcMaterialUsoProduccionTemporalParameter, nvcEstadisticaPresasSaboresParameter, intNumDeliveryParameter, intNumComandaDeliveryParameter, nvcFacturacionAtencionMesaTempParameter);
        }
    
        public virtual ObjectResult<spSucursalesConsultas_Result> spSucursalesConsultas(string vchCodSucursal, string vchCriterioBusqueda, Nullable<int> intOpciones)
        {
            var vchCodSucursalParameter = vchCodSucursal != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("vchCodSucursal", vchCodSucursal) :
                new System.Data.Entity.Core.Objects.ObjectParameter("vchCodSucursal", typeof(string));
    
            var vchCriterioBusquedaParameter = vchCriterioBusqueda != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("vchCriterioBusqueda", vchCriterioBusqueda) :
                new System.Data.Entity.Core.Objects.ObjectParameter("vchCriterioBusqueda", typeof(string));
    
            var intOpcionesParameter = intOpciones.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("intOpciones", intOpciones) :
                new System.Data.Entity.Core.Objects.ObjectParameter("intOpciones", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spSucursalesConsultas_Result>("spSucursalesConsultas", vchCodSucursalParameter, vchCriterioBusquedaParameter, intOpcionesParameter);
        }
    
        public virtual ObjectResult<spTipoPagosConsultas_Result> spTipoPagosConsultas(Nullable<int> intCodTipoPago, string vchCriterioBusqueda, Nullable<int> intOpciones)
        {
            var intCodTipoPagoParameter = intCodTipoPago.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("intCodTipoPago", intCodTipoPago) :
                new System.Data.Entity.Core.Objects.ObjectParameter("intCodTipoPago", typeof(int));
    
            var vchCriterioBusquedaParameter = vchCriterioBusqueda != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("vchCriterioBusqueda", vchCriterioBusqueda) :
                new System.Data.Entity.Core.Objects.ObjectParameter("vchCriterioBusqueda", typeof(string));
    
            var intOpcionesParameter = intOpciones.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("intOpciones", intOpciones) :
                new System.Data.Entity.Core.Objects.ObjectParameter("intOpciones", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spTipoPagosConsultas_Result>("spTipoPagosConsultas", intCodTipoPagoParameter, vchCriterioBusquedaParameter, intOpcionesParameter);
        }
    
        public virtual ObjectResult<spZonasConsultas_Result> spZonasConsultas(Nullable<int> intCodZona, string vchCriterioBusqueda, Nullable<int> intOpciones)
        {
            var intCodZonaParameter = intCodZona.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("intCodZona", intCodZona) :
                new System.Data.Entity.Core.Objects.ObjectParameter("intCodZona", typeof(int));
    
            var vchCriterioBusquedaParameter = vchCriterioBusqueda != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("vchCriterioBusqueda", vchCriterioBusqueda) :
                new System.Data.Entity.Core.Objects.ObjectParameter("vchCriterioBusqueda", typeof(string));
    
            var intOpcionesParameter = intOpciones.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("intOpciones", intOpciones) :
                new System.Data.Entity.Core.Objects.ObjectParameter("intOpciones", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spZonasConsultas_Result>("spZonasConsultas", intCodZonaParameter, vchCriterioBusquedaParameter, intOpcionesParameter);
        }
    
        public virtual ObjectResult<string> TransferenciaSucursalSSIS(string chrSucEnvia, string chrSucRecibe, Nullable<int> intNumTrans)
        {
            var chrSucEnviaParameter = chrSucEnvia != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("chrSucEnvia", chrSucEnvia) :
                new System.Data.Entity.Core.Objects.ObjectParameter("chrSucEnvia", typeof(string));
    
            var chrSucRecibeParameter = chrSucRecibe != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("chrSucRecibe", chrSucRecibe) :
                new System.Data.Entity.Core.Objects.ObjectParameter("chrSucRecibe", typeof(string));
    
            var intNumTransParameter = intNumTrans.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("intNumTrans", intNumTrans) :
                new System.Data.Entity.Core.Objects.ObjectParameter("intNumTrans", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<string>("TransferenciaSucursalSSIS", chrSucEnviaParameter, chrSucRecibeParameter, intNumTransParameter);
        }
    
        public virtual ObjectResult<string> VentasSucursalSSIS()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<string>("VentasSucursalSSIS");
        }
    
        public virtual int spInsertFactur1(string nvcFacturTemp, string nvcFacturDetalleTemp, string nvcMaterialUsoProduccionTemporal, string nvcEstadisticaPresasSabores, Nullable<int> intNumDelivery, Nullable<int> intNumComandaDelivery, string nvcFacturacionAtencionMesaTemp)
        {
            var nvcFacturTempParameter = nvcFacturTemp != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcFacturTemp", nvcFacturTemp) :
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcFacturTemp", typeof(string));
    
            var nvcFacturDetalleTempParameter = nvcFacturDetalleTemp != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcFacturDetalleTemp", nvcFacturDetalleTemp) :
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcFacturDetalleTemp", typeof(string));
    
            var nvcMaterialUsoProduccionTemporalParameter = nvcMaterialUsoProduccionTemporal != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcMaterialUsoProduccionTemporal", nvcMaterialUsoProduccionTemporal) :
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcMaterialUsoProduccionTemporal", typeof(string));
    
            var nvcEstadisticaPresasSaboresParameter = nvcEstadisticaPresasSabores != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcEstadisticaPresasSabores", nvcEstadisticaPresasSabores) :
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcEstadisticaPresasSabores", typeof(string));
    
            var intNumDeliveryParameter = intNumDelivery.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("intNumDelivery", intNumDelivery) :
                new System.Data.Entity.Core.Objects.ObjectParameter("intNumDelivery", typeof(int));
    
            var intNumComandaDeliveryParameter = intNumComandaDelivery.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("intNumComandaDelivery", intNumComandaDelivery) :
                new System.Data.Entity.Core.Objects.ObjectParameter("intNumComandaDelivery", typeof(int));
    
            var nvcFacturacionAtencionMesaTempParameter = nvcFacturacionAtencionMesaTemp != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcFacturacionAtencionMesaTemp", nvcFacturacionAtencionMesaTemp) :
                new System.Data.Entity.Core.Objects.ObjectParameter("nvcFacturacionAtencionMesaTemp", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("spInsertFactur1", nvcFacturTempParameter, nvcFacturDetalleTempParameter, nvcMaterialUsoProduccionTemporalParameter, nvcEstadisticaPresasSaboresParameter, intNumDeliveryParameter, intNumComandaDeliveryParameter, nvcFacturacionAtencionMesaTempParameter);
        }
    }
}
