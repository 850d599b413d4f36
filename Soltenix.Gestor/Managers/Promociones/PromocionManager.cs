/*
 * Reads and saves promotion settings through an Entity Framework context that each public method
 * builds from _CadenaConexion and disposes before returning. The read methods hand that context to
 * gestorPromocion or gestorStock and return what they produce. InsertarPromocion works inside one
 * database transaction and looks up the promotion by name. If there is no match, it creates the
 * promotion and saves to get its key. If there is a match, it updates the dates and deletes the
 * child rows (days and hours, region, branches, payment methods, benefit, products). Either way
 * the private Insertar helpers then add fresh child rows, and a final SaveChanges and Commit write
 * them, while any exception rolls everything back and yields false.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Interfaces.Promociones;
using Soltenix.Gestor.Negocio;
using Soltenix.Gestor.Negocio.Promociones;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Promociones;
using System;
using System.Collections.Generic;
using System.Linq;
using Soltenix.Comun.Utils;


namespace Soltenix.Gestor.Managers.Promociones
{
    public class PromocionManager
    {
        /// <summary>
        /// Both gestores are built in the constructor and shared by every method of this instance;
        /// each call passes them the context it just opened, so they hold no context of their own.
        /// </summary>
        private readonly IGestorStock gestorStock;
        private readonly IGestorPromocion gestorPromocion;
        /// <summary>
        /// Read once when the instance is built; every public method opens a new EVNETECEntities
        /// with this same connection string.
        /// </summary>
        private string _CadenaConexion = ConexionBDCOI.CadenaConexion();

        public PromocionManager()
        {
            gestorStock = new GestorStock();
            gestorPromocion = new GestorPromocion();
        }

        /// <summary>
        /// Obtiene la configuración de una promoción dada con su id
        /// </summary>
        /// <param name="idPromocion">ID de la promoción</param>
        /// <returns># de día, Todo el día, Fecha Inicio, Fecha fin para una promoción dada </returns>
        public PromocionFecha ObtenerPromoFecha(int idPromocion)
        {            
            // The empty instance is overwritten by the gestor's result, so callers get exactly
            // what ObtenerDiasPromocion returns.
            PromocionFecha resultado = new PromocionFecha();
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                // The result is used after the context is disposed at the end of the using block,
                // so anything the caller reads from it must already be loaded here.
                resultado = gestorPromocion.ObtenerDiasPromocion(contexto,idPromocion);
            }
            return resultado;
        }

        /// <summary>
        /// Lists promotions through gestorPromocion on a short-lived context, in the same pattern
        /// as ObtenerPromoFecha.
        /// </summary>
        public List<Promocion> ObtenerListaPromociones()
        {
            List<Promocion> resultado = new List<Promocion>();
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                resultado = gestorPromocion.ListarPromociones(contexto);
            }
            return resultado;
        }

        /// <summary>
        /// Obtiene la lista de productos de Stock
        /// </summary>
        /// <returns>Lista de promocion de producto</returns>
        public List<PromocionProductos> ListarStockSinPadre()
        {
            List<StockLista> resultado = new List<StockLista>();
            List<PromocionProductos> promocionProductos;
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                var lista = gestorStock.ObtenerListaStock(contexto);
                // Keeps only active stock items whose parent code is neither CODIGO_PADRE ("V")
                // nor "0"; for example, an active item with parent "V" or "0" is dropped, and an
                // inactive item is dropped whatever its parent.
                resultado = lista.Where(x => x.CodProductoPadre != CODIGO_PADRE &&
                                        x.Activo && x.CodProductoPadre != "0").ToList();
            }
            promocionProductos = new List<PromocionProductos>();
            foreach(var item in resultado)
            {
                // Only the description is carried over, with nothing selected. InsertarProductos
                // later turns this text back into a product code through gestorStock, so the
                // description acts as the lookup key.
                promocionProductos.Add(new PromocionProductos() { Producto = item.Descripcion, Seleccionar = false });
            }
            var listaProductos = promocionProductos;
            return listaProductos;
        }

        /// <summary>
        /// Guarda la promoción en base de datos
        /// </summary>
        /// <param name="ConfiguracionFecha">Fechas inicio y de de fin de la promoción</param>
        /// <param name="ConfiguracionDiaHora">Días y horas seleccionadas</param>
        /// <param name="ConfiguracionTipoBeneficio">Incentivos seleccionados</param>
        /// <param name="ConfiguracionTipoPago">Formas de pago seleccionadas</param>
        /// <param name="ConfiguracionProductos">Productos seleccionados</param>
        /// <param name="ConfiguracionRegion">región en la que se aplica la promoción</param>
        /// <param name="listaSucursales">lista de las sucursales en las que se aplica la promoción</param>
        /// <param name="productosSeleccionados">productos seleccionados para la promoción</param>
        /// <returns></returns>
        public bool InsertarPromocion(PromocionFecha ConfiguracionFecha,
                                                    List<PromocionFecha.DiaHora> ConfiguracionDiaHora,
                                                    PromocionBeneficio ConfiguracionTipoBeneficio,
                                                    PromocionTipoPago ConfiguracionTipoPago,
                                                    List<PromocionProductos> ConfiguracionProductos,
                                                      byte ConfiguracionRegion,
                                                      List<string> listaSucursales,
                                                      List<PromocionProductos> productosSeleccionados)
        {
            bool resultado;
            Promocion nuevaPromo;
            int idPromocionInsertada = 0;
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                // The transaction spans both branches, so every SaveChanges below, including the
                // per-day saves inside InsertarDiasPromocion, stays uncommitted until Commit.
                using (var transaction = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // The name is the match key, so saving a name that already exists edits
                        // that promotion instead of adding a second one; if several rows share the
                        // name, FirstOrDefault picks one of them.
                        Promocion promocionEncontrada = contexto.Promocion.FirstOrDefault(x => x.NombrePromocion == ConfiguracionFecha.NombrePromocion);
                        // Built in both branches but only filled and added when no promotion with
                        // this name exists.
                        nuevaPromo = new Promocion();
                        if (promocionEncontrada == null)
                        {
                            nuevaPromo.NombrePromocion = ConfiguracionFecha.NombrePromocion;
                            nuevaPromo.FechaInicioPromocion = ConfiguracionFecha.FechaInicio;
                            nuevaPromo.FechaFinPromocion = ConfiguracionFecha.FechaFin;
                            nuevaPromo.Habilitado = true;
                            contexto.Promocion.Add(nuevaPromo);
                            // This save makes IdPromocion hold the key assigned on insert before
                            // the child rows below reference it.
                            contexto.SaveChanges();
                            idPromocionInsertada = nuevaPromo.IdPromocion;
                            // Days go first because InsertarDiasPromocion saves after each day to
                            // get the day row's key. The later helpers only queue rows, which the
                            // SaveChanges right after them writes.
                            InsertarDiasPromocion(ConfiguracionDiaHora, contexto, idPromocionInsertada);
                            InsertarRegion(ConfiguracionRegion, contexto, idPromocionInsertada);
                            InsertarSucursales(listaSucursales, contexto, idPromocionInsertada);
                            InsertarMetodosPago(ConfiguracionTipoPago, contexto, idPromocionInsertada);
                            InsertarBeneficios(ConfiguracionTipoBeneficio, contexto, idPromocionInsertada);
                            InsertarProductos(productosSeleccionados, contexto, idPromocionInsertada);
                            contexto.SaveChanges();
                            // Nothing reaches the database permanently until this commit; a
                            // failure before it lands in the catch and is rolled back.
                            transaction.Commit();
                            resultado = true;
                        }
                        else
                        {
                            // The existing row keeps its key and name, gets the new dates, and is
                            // enabled again even if ActualizarEstadoPromocion had turned it off.
                            promocionEncontrada.FechaInicioPromocion = ConfiguracionFecha.FechaInicio;
                            promocionEncontrada.FechaFinPromocion = ConfiguracionFecha.FechaFin;
                            promocionEncontrada.Habilitado = true;

                            // Each old day is removed together with the first hour row pointing at
                            // it. This matches InsertarDiasPromocion, which adds at most one hour
                            // row per day.
                            List<DiasPromocion> diasPromocionEncontrada =
                                contexto.DiasPromocion.Where(x => x.IdPromocion == promocionEncontrada.IdPromocion).ToList();
                            foreach (DiasPromocion dia in diasPromocionEncontrada)
                            {
                                contexto.DiasPromocion.Remove(dia);
                                HorasPromocion hora = contexto.HorasPromocion.FirstOrDefault(
                                    x => x.IdDia == dia.IdDiaPromocion);
                                if (hora != null)
                                    contexto.HorasPromocion.Remove(hora);
                            }
                            // The removals above are still pending when InsertarDiasPromocion
                            // calls SaveChanges, so its first save also writes the deletions and
                            // the new dates, all inside the open transaction.
                            this.InsertarDiasPromocion(ConfiguracionDiaHora, contexto,
                                promocionEncontrada.IdPromocion);

                            // A single region row per promotion is expected here, which is what
                            // InsertarRegion adds.
                            RegionPromocion regionPromocion = contexto.RegionPromocion.FirstOrDefault(
                                x => x.IdPromocion == promocionEncontrada.IdPromocion);
                            contexto.RegionPromocion.Remove(regionPromocion);
                            InsertarRegion(ConfiguracionRegion, contexto, promocionEncontrada.IdPromocion);

                            // Branches are fully replaced: every old row is deleted and
                            // listaSucursales is inserted, so an empty list leaves the promotion
                            // with no branches.
                            List<SucursalPromocion> sucursalPromocionEncontradas = contexto.SucursalPromocion.Where(
                                x=>x.IdPromocion == promocionEncontrada.IdPromocion).ToList();
                            foreach(SucursalPromocion sucursal in sucursalPromocionEncontradas)
                            {
                                contexto.SucursalPromocion.Remove(sucursal);
                            }
                            InsertarSucursales(listaSucursales,contexto,promocionEncontrada.IdPromocion);

                            // Payment methods are replaced the same way; if every flag in
                            // ConfiguracionTipoPago is false, no rows remain.
                            List<PromocionMetodosPago> metodosPagoEncontrados = contexto.PromocionMetodosPago.Where(
                                x=>x.IdPromocion == promocionEncontrada.IdPromocion).ToList();
                            foreach (PromocionMetodosPago metodoPago in metodosPagoEncontrados)
                            {
                                contexto.PromocionMetodosPago.Remove(metodoPago);
                            }
                            InsertarMetodosPago(ConfiguracionTipoPago,contexto,promocionEncontrada.IdPromocion);

                            // Only one benefit row is removed. InsertarBeneficios adds at most
                            // one, and adds none when neither discount nor amount is chosen, hence
                            // the null check.
                            BeneficiosPromocion beneficioPromocionEncontradas = contexto.BeneficiosPromocion.FirstOrDefault(
                                x=>x.IdPromocion == promocionEncontrada.IdPromocion);
                            if (beneficioPromocionEncontradas != null)
                                contexto.BeneficiosPromocion.Remove(beneficioPromocionEncontradas);
                            InsertarBeneficios(ConfiguracionTipoBeneficio,contexto,promocionEncontrada.IdPromocion);

                            // Product links are rebuilt from productosSeleccionados after all
                            // existing links for this promotion are deleted.
                            List<PromocionProducto> promocionProducto = contexto.PromocionProducto.Where(
                                x=>x.IdPromocion == promocionEncontrada.IdPromocion).ToList();
                            foreach (PromocionProducto prom in promocionProducto)
                            {
                                contexto.PromocionProducto.Remove(prom);
                            }

                            InsertarProductos(productosSeleccionados, contexto, promocionEncontrada.IdPromocion);
                            // Writes the queued region, branch, payment, benefit, product and last
                            // hour rows before the commit.
                            contexto.SaveChanges();
                            transaction.Commit();
                            resultado = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the lookups, helpers or saves ends here. The caller
                        // only sees false, not which step failed.
                        string e = ex.Message;
                        // Undoes every save already made in the transaction, including the new
                        // promotion row and the day rows written one by one.
                        transaction.Rollback();
                        transaction.Dispose();
                        resultado = false;
                    }
                }
            }
          
            return resultado;
        }

        /// <summary>
        /// Cambia el estado de una promoción
        /// </summary>
        /// <param name="idPromocion">Id de la promoción</param>
        /// <param name="habilitado">estado de la promoción</param>
        /// <returns>resultado de la transacción</returns>
        public bool ActualizarEstadoPromocion(int idPromocion, bool habilitado)
        {
            // Returns whatever the gestor reports for the enable or disable change; the context is
            // disposed right after.
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                return gestorPromocion.ActualizarHabilitacionPromocion(contexto, idPromocion, habilitado);
            }
        }

        /// <summary>
        /// Obtiene la región de una promoción
        /// </summary>
        /// <param name="idPromocion">Id de la promoción</param>
        /// <returns>región de la promoción</returns>
        public RegionPromocion ObtenerRegionPorPromocion(int idPromocion)
        {
            // Returns the region row that InsertarRegion stores, fetched through gestorPromocion.
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                return gestorPromocion.ObtenerRegionPorPromocion(contexto, idPromocion);
            }
        }

        public List<SucursalPromocion> ObtenerSucursalPorPromocion(int idPromocion)
        {
            // Returns the branch rows for the promotion, the same rows InsertarSucursales writes
            // and InsertarPromocion replaces.
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                return gestorPromocion.ObtenerSucursalPorPromocion(contexto, idPromocion);
            }
        }

        public PromocionBeneficio ObtenerBeneficioPorPromocion(int idPromocion)
        {
            // Fetches the benefit through gestorPromocion and returns it as a PromocionBeneficio.
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                return gestorPromocion.ObtenerBeneficioPromocion(contexto, idPromocion);
            }
        }

        public PromocionTipoPago ObtenerPagosPorPromocion(int idPromocion)
        {
            // Fetches the payment methods through gestorPromocion and returns them as a
            // PromocionTipoPago.
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                return gestorPromocion.ObtenerPagosPorPromocion(contexto, idPromocion);
            }
        }

        /// <summary>
        /// Turns the promotion's product links back into display names, the reverse of
        /// InsertarProductos, which went from names to codes.
        /// </summary>
        public List<string> ObtenerProductosPromocion(int idPromocion)
        {
            List<string> productoNombres = new List<string>();
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                List<PromocionProducto> resultado = gestorPromocion.ObtenerProductosPromocion(contexto, idPromocion);
                foreach (PromocionProducto item in resultado)
                {
                    // Runs one stock lookup per linked product while the context is still open;
                    // the names come out in the order the gestor lists the links.
                    StockProducto producto = gestorStock.ObtenerNombreProductoPorCodigo(item.IdProducto, contexto);
                    productoNombres.Add(producto.Articulo);
                }
                return productoNombres;
            }
        }

        private void InsertarDiasPromocion(List<PromocionFecha.DiaHora> ConfiguracionDiaHora, EVNETECEntities contexto, int idPromocionInsertada)
        {
            foreach (PromocionFecha.DiaHora dia in ConfiguracionDiaHora)
            {
                // Each dia.Dia must equal the Descripcion of a row in the Dia table, because the
                // result of FirstOrDefault is read straight away.
                int IdDia = contexto.Dia.FirstOrDefault(x => x.Descripcion.Equals(dia.Dia)).IdDia;
                DiasPromocion promoDia = new DiasPromocion();
                promoDia.IdDia = IdDia;
                promoDia.IdPromocion = idPromocionInsertada;
                promoDia.EsActivo = dia.TodoDia;
                contexto.DiasPromocion.Add(promoDia);
                // Saving here fills promoDia.IdDiaPromocion, which the hour row needs as its
                // IdDia. It also writes anything already pending in the context.
                contexto.SaveChanges();
                if (!dia.TodoDia)
                {
                    HorasPromocion horaPromocion = new HorasPromocion();
                    horaPromocion.IdDia = promoDia.IdDiaPromocion;
                    horaPromocion.HoraInicio = dia.HoraInicio;
                    horaPromocion.HoraFin = dia.HoraFin;
                    // Hour rows exist only for days that are not all-day, so this flag is always
                    // false here.
                    horaPromocion.TodoElDia = false;
                    contexto.HorasPromocion.Add(horaPromocion);
                }
            }
        }

        /// <summary>
        /// Queues exactly one region row without saving; the caller's SaveChanges writes it.
        /// </summary>
        private void InsertarRegion(byte ConfiguracionRegion,EVNETECEntities contexto,int idPromocionInsertada)
        {
            RegionPromocion regionPromocion = new RegionPromocion();
            regionPromocion.IdPromocion = idPromocionInsertada;
            regionPromocion.IdRegion = ConfiguracionRegion;
            contexto.RegionPromocion.Add(regionPromocion);
        }

        /// <summary>
        /// Queues one row per branch code as given, so a code repeated in the list gives repeated
        /// rows.
        /// </summary>
        private void InsertarSucursales(List<string> listaSucursales,EVNETECEntities contexto, int idPromocionInsertada) { 
            foreach(string item in listaSucursales)
            {
                SucursalPromocion sucursalPromocion = new SucursalPromocion();
                sucursalPromocion.CodSucursal = item;
                sucursalPromocion.IdPromocion = idPromocionInsertada;
                contexto.SucursalPromocion.Add(sucursalPromocion);
            }
        }

        /// <summary>
        /// Each true flag queues one row whose method id is found by a fixed description in
        /// MetodosPago. First throws when that description is missing, which aborts the whole save
        /// through the catch in InsertarPromocion.
        /// </summary>
        private void InsertarMetodosPago(PromocionTipoPago ConfiguracionTipoPago,EVNETECEntities contexto,int idPromocionInsertada)
        {
            PromocionMetodosPago promocionMetodosPago;
            if (ConfiguracionTipoPago.Cheques)
            {
                promocionMetodosPago = new PromocionMetodosPago();
                promocionMetodosPago.IdMetodoPago = contexto.MetodosPago.First(x => x.Descripcion.Equals("Cheques")).IdMetodoPago;
                promocionMetodosPago.IdPromocion = idPromocionInsertada;
                contexto.PromocionMetodosPago.Add(promocionMetodosPago);
            }
            if (ConfiguracionTipoPago.Tarjeta)
            {
                promocionMetodosPago = new PromocionMetodosPago();
                promocionMetodosPago.IdMetodoPago = contexto.MetodosPago.First(x => x.Descripcion.Equals("Tarjeta")).IdMetodoPago;
                promocionMetodosPago.IdPromocion = idPromocionInsertada;
                contexto.PromocionMetodosPago.Add(promocionMetodosPago);
            }
            if (ConfiguracionTipoPago.OtrosPagos)
            {
                promocionMetodosPago = new PromocionMetodosPago();
                promocionMetodosPago.IdMetodoPago = contexto.MetodosPago.First(x => x.Descripcion.Equals("Otros Pagos")).IdMetodoPago;
                promocionMetodosPago.IdPromocion = idPromocionInsertada;
                contexto.PromocionMetodosPago.Add(promocionMetodosPago);
            }
            if (ConfiguracionTipoPago.Efectivo)
            {
                promocionMetodosPago = new PromocionMetodosPago();
                promocionMetodosPago.IdMetodoPago = contexto.MetodosPago.First(x => x.Descripcion.Equals("Efectivo")).IdMetodoPago;
                promocionMetodosPago.IdPromocion = idPromocionInsertada;
                contexto.PromocionMetodosPago.Add(promocionMetodosPago);
            }
            if (ConfiguracionTipoPago.CuentasPorCobrar)
            {
                promocionMetodosPago = new PromocionMetodosPago();
                promocionMetodosPago.IdMetodoPago = contexto.MetodosPago.First(x => x.Descripcion.Equals("Cuentas por cobrar")).IdMetodoPago;
                promocionMetodosPago.IdPromocion = idPromocionInsertada;
                contexto.PromocionMetodosPago.Add(promocionMetodosPago);
            }
        }

        private void InsertarBeneficios(PromocionBeneficio ConfiguracionTipoBeneficio, EVNETECEntities contexto,
            int idPromocionInsertada)
        {
            // Discount takes precedence: when it is set, the amount settings are ignored and the
            // purchase amount is stored as 0.0.
            if (ConfiguracionTipoBeneficio.EsPromocionDescuento)
            {
                int tipoMonto = contexto.TipoMontoPromocion.First(x => x.DescripcionTipoPromo.Equals("Descuento")).IdTipoMontoPromocion;
                BeneficiosPromocion beneficio = new BeneficiosPromocion();
                beneficio.IdPromocion = idPromocionInsertada;
                beneficio.Descuento = ConfiguracionTipoBeneficio.MontoDescuento;
                beneficio.IdTipoMontoPromocion = tipoMonto;
                beneficio.MontoCompraPromocion = 0.0;
                beneficio.EsPorcentaje = ConfiguracionTipoBeneficio.EsPorcentajeDescuento;
                contexto.BeneficiosPromocion.Add(beneficio);
                
            }
            else
            {
                // If several amount flags are true, the last one checked wins, so multiple beats
                // greater than, which beats exact. With EsPromocionMonto set but no flag true, the
                // row keeps type 0. With neither kind of promotion, no benefit row is added.
                int tipoMonto = 0;
                if (ConfiguracionTipoBeneficio.EsPromocionMonto)
                {
                    if (ConfiguracionTipoBeneficio.EsMontoExacto)
                        tipoMonto = contexto.TipoMontoPromocion.First(x => x.DescripcionTipoPromo.Equals("Monto Exacto")).IdTipoMontoPromocion;
                    if (ConfiguracionTipoBeneficio.EsMontoMayorQue)
                        tipoMonto = contexto.TipoMontoPromocion.First(x => x.DescripcionTipoPromo.Equals("Monto mayor que")).IdTipoMontoPromocion;
                    if (ConfiguracionTipoBeneficio.EsMontoMultiplo)
                        tipoMonto = contexto.TipoMontoPromocion.First(x => x.DescripcionTipoPromo.Equals("Monto múltiplo")).IdTipoMontoPromocion;

                    BeneficiosPromocion beneficio = new BeneficiosPromocion();
                    beneficio.IdPromocion = idPromocionInsertada;
                    beneficio.Descuento = ConfiguracionTipoBeneficio.MontoDescuentoEspecifico;
                    beneficio.IdTipoMontoPromocion = tipoMonto;
                    beneficio.MontoCompraPromocion = ConfiguracionTipoBeneficio.MontoCompra;
                    beneficio.EsPorcentaje = ConfiguracionTipoBeneficio.EsPorcentajeEspecifico;
                    contexto.BeneficiosPromocion.Add(beneficio);
                }
            }
        }

        /// <summary>
        /// Each selected name is turned into a product code by gestorStock and linked to the
        /// promotion. Names should be ones that lookup resolves, such as the descriptions offered
        /// by ListarStockSinPadre.
        /// </summary>
        private void InsertarProductos(List<PromocionProductos> productosSeleccionados, EVNETECEntities contexto,
            int idPromocionInsertada)
        {
            foreach (PromocionProductos item in productosSeleccionados)
            {
                StockProducto producto = gestorStock.ObtenerCodigoProductoPorNombre(item.Producto, contexto);
                PromocionProducto productoPromocion = new PromocionProducto();
                productoPromocion.IdPromocion = idPromocionInsertada;
                productoPromocion.IdProducto = producto.CodProducto;
                contexto.PromocionProducto.Add(productoPromocion);
            }
        }




        /// <summary>
        /// Parent code that ListarStockSinPadre excludes along with "0"; it is static, so it is set
        /// before any instance method runs.
        /// </summary>
        private static string CODIGO_PADRE = "V";
    }
}
