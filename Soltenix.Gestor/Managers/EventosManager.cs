/*
 * Coordinates event planning data. Read methods open a fresh EVNETECEntities context on the
 * connection string taken at construction and hand it to a GestorEventos or
 * GestorStockInsumoSaldoActual query, turning any exception into null or 0. Write methods do their
 * data work directly, wrapping each change in a database transaction that commits after one
 * SaveChanges call or rolls back on any exception. Three writers draw ids from NumeroDocumento
 * counters: they read Actual, number the new rows upward from it and store the last number back in
 * the same transaction. InsertaCronogramaEventos replaces an event's schedule and rebuilds its
 * kitchen supply orders from recipes and from direct supply lines.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Soltenix.Gestor.Managers
{
    /// <summary>
    /// Holds no state between calls beyond its two gestor objects and the connection string. Each
    /// method opens and disposes its own context, so no call depends on another having run first.
    /// </summary>
    public class EventosManager
    {
        /// <summary>
        /// Query object that every read method except ObtieneInsumosNecesariosDeProducto delegates
        /// to. Each call receives the context opened by the method calling it.
        /// </summary>
        private IGestorEventos _GestorEventos;
        /// <summary>
        /// Used only by ObtieneInsumosNecesariosDeProducto, which receives the same kind of
        /// per-call context.
        /// </summary>
        private IGestorStockInsumoSaldoActual _GestorStockInsumoSaldoActual;
        /// <summary>
        /// Read once in the constructor and reused for every context, so a changed connection
        /// setting reaches only instances created afterwards.
        /// </summary>
        private readonly string _CadenaConexion;
        public EventosManager()
        {
            // Each instance builds its own gestor objects, so instances share nothing.
            _GestorEventos = new GestorEventos();
            _GestorStockInsumoSaldoActual = new GestorStockInsumoSaldoActual();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }
        /// <summary>
        /// Obtiene los eventos pendientes de llenar el pedido a Confiteria
        /// </summary>
        public List<DatosEventosDto> ObtenerEventosPendientes()
        {
            // The context exists only for this call and is disposed when the using block ends,
            // after the gestor has returned its list.
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Any exception here, including a failed connection, is caught below.
                    var result = _GestorEventos.ObtenerEventosPendientes(context);
                    return result;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    // Failures come back as null rather than an empty list, so callers must
                    // null-check the result before iterating it.
                    return null;
                }
            }
        }
        /// <summary>
        /// Obtiene listado de productos y cantidades por evento
        /// </summary>
        public List<ProductosPorEventoDto> ObtenerPorductosPorEvento(int pCodEvento)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // pCodEvento is passed through unchanged; the filtering happens inside the
                    // gestor.
                    var result = _GestorEventos.ObtenerPorductosPorEvento(pCodEvento, context);
                    return result;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    // A failure returns null, while an event with no products depends on what the
                    // gestor returns.
                    return null;
                }
            }
        }
        /// <summary>
        /// Obtiene el siguiente número de evento a Generar
        /// </summary>
        public int ObtieneNumeroEvento()
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // InsertUpdateEventos does not use this value. It reads the EVENTOS counter
                    // again inside its own transaction, so the number shown to a user can differ
                    // from the number actually saved.
                    var result = _GestorEventos.ObtieneNumeroEvento(context);
                    return result;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    // Returns 0 when the lookup throws.
                    return 0;
                }
            }
        }
        /// <summary>
        /// Obtiene las sucursales del evento seleccionado
        /// </summary>
        public List<SucursalLista> ObtenerSucursalesPorEvento(int pCodEvento)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Same pattern as the other reads: a new context per call, with exceptions
                    // turned into a null result.
                    var result = _GestorEventos.ObtenerSucursalesPorEvento(pCodEvento, context);
                    return result;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// Obtiene los productos y sus necesidades de insumos por el evento y X la sucursal seleccionada
        /// </summary>
        public List<ProductosInsumosporEventoySucursalDto> ObtieneProductosInsumosporEventoySucursal(int pCodEvento, string pCodsucursal)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Both filters go to the gestor as given; pCodsucursal is a string key, not a
                    // number.
                    var result = _GestorEventos.ObtieneProductosInsumosporEventoySucursal(pCodEvento, pCodsucursal, context);
                    return result;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// Obtiene los insumo y sus cantidades necesarias para confeccionar el producto seleccionado
        /// </summary>
        public List<InsumosNecesariosDeProductoDto> ObtieneInsumosNecesariosDeProducto(int pCantidad, string pCodProducto)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // This is the only read that goes to the stock gestor instead of the event
                    // gestor. pCantidad and pCodProducto are passed straight through.
                    var result = _GestorStockInsumoSaldoActual.ObtieneInsumosNecesariosDeProducto(pCantidad, pCodProducto, context);
                    return result;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// Obtiene las sucursales con sus correos para enviar el mail de la primera revision del cronograma de eventos
        /// </summary>
        public List<CorreosSucursalesParaEventoDto> CorreosSucursalesParaEventos(int pCodEvento)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Returns the branch mail list for the event, or null if the query throws.
                    var result = _GestorEventos.CorreosSucursalesParaEventos(pCodEvento, context);
                    return result;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// Prc que obtiene el total de asignacion de producto o insumos para controlar antes de permitir
        /// eliminar un insumo o un producto ya asignado
        /// </summary>
        public int ObetenrTotalAsignacionCronograma(int pCodEvento, string pCodProducto, string pCodInsumo, string pCodSucursal)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Either code may be the one of interest, so both pCodProducto and pCodInsumo
                    // are forwarded along with the event and branch.
                    var result = _GestorEventos.ObetenrTotalAsignacionCronograma(pCodEvento, pCodProducto, pCodInsumo, pCodSucursal, context);
                    return result;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    // On an exception the method returns 0, the same value as a count that found
                    // nothing.
                    return 0;
                }
            }
        }
        /// <summary>
        /// Prc que obtiene el total de eventos + la asignacion de producto
        /// para controlar antes de Eliminar el producto de asignacion
        /// </summary>
        public int ObetenrTotalEventosAsignacion(int pCodEvento, string pCodProducto)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Counts for one event and product only; branch and supply play no part in
                    // this check.
                    var result = _GestorEventos.ObetenrTotalEventosAsignacion(pCodEvento, pCodProducto, context);
                    return result;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    // A failure returns 0 here too, so the check sees it as no usage.
                    return 0;
                }
            }
        }
        /// <summary>
        /// Prc que Obtiene el resumen totalizado de los productos e insumos para todo el Evento
        /// con sus totales y cantidades
        /// </summary>
        public DataTable ObtenerResumenEvento(int pCodEvento)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The result is a DataTable rather than a typed list, so its columns are
                    // whatever the gestor builds.
                    DataTable result = _GestorEventos.ObtenerResumenEvento(pCodEvento, context);
                    return result;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    // Failure yields null rather than an empty DataTable.
                    return null;
                }
            }
        }
        /// <summary>
        /// Prc que Obtiene el resumen totalizado de los productos para todo el Evento
        /// </summary>
        public DataTable ObtenerResumenProductosEvento(int pCodEvento)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Same as ObtenerResumenEvento but limited to products.
                    DataTable result = _GestorEventos.ObtenerResumenProductosEvento(pCodEvento, context);
                    return result;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// Obtiene las sucursales para el resumen del evento en la tabla de Cabecera
        /// </summary>
        public List<SucursalesResumeneEventoDto> ObtieneSucursalesResumenEvento(int pCodEvento)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Supplies the header rows for the event summary, or null on failure.
                    var result = _GestorEventos.ObtieneSucursalesResumenEvento(pCodEvento, context);
                    return result;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// Obtiene el cronograma de eventos completo por el Numero de Evento
        /// </summary>
        public List<CronogramaEventosDto> ObtieneCronogramaCodEvento(int pCodEvento)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Returns every schedule row for one event, or null if the query throws.
                    var result = _GestorEventos.ObtieneCronogramaCodEvento(pCodEvento, context);
                    return result;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// Obtiene el cronograma total en General
        /// </summary>
        public List<CronogramaTotalGeneralDto> ObtieneCronogramaTotalGeneral(int pCodEvento, string pCodSucursal)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Filters by both event and branch.
                    var result = _GestorEventos.ObtieneCronogramaTotalGeneral(pCodEvento, pCodSucursal, context);
                    return result;
                }
                catch (Exception ex)
                {
                    var msg = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// Inserta Eventos y Production de planificacion SOLTENIX
        /// </summary>
        public string InsertUpdateEventos(Eventos pEventos, List<ProductosEventos> pProductosEventos)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                // The counter read and update, the event insert and the product inserts all share
                // this one transaction.
                using (var dbContextTransaccion = context.Database.BeginTransaction())
                {
                    try
                    {
                        // First throws if no EVENTOS counter row exists; that exception is caught
                        // below, the transaction is rolled back and its message is returned.
                        // TrimEnd with an empty char array strips trailing white space, so a
                        // padded Variable still matches.
                        var vNumeroEvento = context.NumeroDocumento.First(n => n.Variable.TrimEnd(new char[] { }) == "EVENTOS");
                        // Example: with Actual at 41 the new event gets 42, and 42 is written to
                        // the event, to every product row and back to the counter.
                        int vNumeEvento = vNumeroEvento.Actual + 1;
                        pEventos.CodEvento = vNumeEvento;
                        // Every product row gets the new event number before insertion, which
                        // links the rows to the event; any CodEvento the caller set is
                        // overwritten.
                        foreach (ProductosEventos p in pProductosEventos)
                        {
                            p.CodEvento = vNumeEvento;
                        }
                        // The counter entity is tracked by the context, so this increment is saved
                        // by the same SaveChanges as the inserts, and a rollback leaves the
                        // counter unchanged.
                        vNumeroEvento.Actual = vNumeEvento;

                        context.Eventos.Add(pEventos);
                        context.ProductosEventos.AddRange(pProductosEventos);
                        context.SaveChanges();
                        dbContextTransaccion.Commit();

                        // The literal "OK" signals success; any other return value is an exception
                        // message.
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        var msg = ex.Message;
                        dbContextTransaccion.Rollback();
                        // Returns the raw exception message to the caller instead of throwing.
                        return msg;
                    }
                }
            }
        }
        /// <summary>
        /// Eliminar los productos e insumos asignados en el cronograma de eventos
        /// </summary>
        public bool DeleteAsignacionProductosInsumos(int pCodEvento, string pCodSucursal)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaccion = context.Database.BeginTransaction())
                {
                    try
                    {
                        // Removes every assignment for this event and branch, both product and
                        // supply rows. A match with no rows still saves, commits and returns true.
                        List<AsignacionProductosInsumos> vElimAsignacionProductosInsumos = context.AsignacionProductosInsumos.Where(a => a.CodEvento == pCodEvento && a.CodSucursal == pCodSucursal).ToList();
                        if (vElimAsignacionProductosInsumos.Count > 0) context.AsignacionProductosInsumos.RemoveRange(vElimAsignacionProductosInsumos);
                        context.SaveChanges();
                        dbContextTransaccion.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        var msg = ex.Message;
                        dbContextTransaccion.Rollback();
                        // False is the only signal of failure; the exception itself is not passed
                        // on.
                        return false;
                    }
                }
            }
        }
        /// <summary>
        /// Prc que actualiza los eventos finalizados, de esta manera no vuelven a aparecer en la ventana de eventos pendientes para fabricar
        /// se actualea el registo eventos.generado columna generado.
        /// </summary>
        public bool ActualizaEventosFInalizados(int pCodEvento)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaccion = context.Database.BeginTransaction())
                {
                    try
                    {
                        // Marks the event as generated. If no event matches, nothing changes and
                        // the method still returns true.
                        Eventos vEventos = context.Eventos.FirstOrDefault(e => e.CodEvento == pCodEvento);
                        if (vEventos != null) vEventos.Generado = true;
                        context.SaveChanges();
                        dbContextTransaccion.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        var msg = ex.Message;
                        dbContextTransaccion.Rollback();
                        return false;
                    }
                }
            }
        }
        /// <summary>
        /// Prc que Inserta el listado de insumos productos asignados X Evento y x Sucursal para el Cronograma
        /// </summary>
        public bool InsertaAsignacionProductosInsumos(List<AsignacionProductosInsumos> pAsignacionProductosInsumos, int pCodEvento, string pCodSucursal, bool pEsPorducto)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaccion = context.Database.BeginTransaction())
                {
                    try
                    {
                        // Same counter pattern as InsertUpdateEventos but with its own counter
                        // row. A missing row throws, rolls back and returns false.
                        var vNumero = context.NumeroDocumento.First(n => n.Variable.TrimEnd(new char[] { }) == "ASIGNA PRODUCTO INSUMO");
                        var vNum = vNumero.Actual;
                        // pEsPorducto picks which kind of assignment is replaced for this event
                        // and branch. True clears rows with a non-empty CodProducto, false clears
                        // rows with a non-empty CodInsumo, and the other kind stays in place.
                        if (pEsPorducto)
                        {
                            List<AsignacionProductosInsumos> vElimAsigancionProductos = context.AsignacionProductosInsumos.Where(a => a.CodEvento == pCodEvento && a.CodSucursal == pCodSucursal && a.CodProducto != null && a.CodProducto != String.Empty).ToList();
                            if (vElimAsigancionProductos.Count > 0) context.AsignacionProductosInsumos.RemoveRange(vElimAsigancionProductos);
                        }
                        else
                        {
                            List<AsignacionProductosInsumos> vElimAsigancionProductos = context.AsignacionProductosInsumos.Where(a => a.CodEvento == pCodEvento && a.CodSucursal == pCodSucursal && a.CodInsumo != null && a.CodInsumo != String.Empty).ToList();
                            if (vElimAsigancionProductos.Count > 0) context.AsignacionProductosInsumos.RemoveRange(vElimAsigancionProductos);
                        }
                        // Example: with Actual at 100, three new rows get ids 101, 102 and 103 and
                        // the counter ends at 103. An empty list still runs the deletion and
                        // leaves the counter as it was.
                        foreach (AsignacionProductosInsumos p in pAsignacionProductosInsumos)
                        {
                            vNum++;
                            p.AsignacionProductosInsumosId = vNum;
                        }
                        vNumero.Actual = vNum;

                        // New rows are added as given. Their CodEvento and CodSucursal are not set
                        // from the parameters, which only drive the deletion.
                        context.AsignacionProductosInsumos.AddRange(pAsignacionProductosInsumos);
                        context.SaveChanges();
                        dbContextTransaccion.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        var msg = ex.Message;
                        dbContextTransaccion.Rollback();
                        return false;
                    }
                }
            }
        }
        /// <summary>
        /// Prc que Inserta el listado del Cronograma para Todos los Eventos X Sucursal X Producto X Insumo
        /// </summary>
        public bool InsertaCronogramaEventos(List<CronogramaEventos> pCronogramaEventos, int pCodEvento)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaccion = context.Database.BeginTransaction())
                {
                    try
                    {
                        // Counter for schedule row ids. It is read before the deletions so that
                        // the numbering continues after the highest id ever issued.
                        var vNumero = context.NumeroDocumento.First(n => n.Variable.TrimEnd(new char[] { }) == "CRONOGRAMA EVENTOS");
                        var vNum = vNumero.Actual;

                        // Replaces the event as a whole: the existing schedule and kitchen orders
                        // are removed for every branch of the event, not only for branches present
                        // in the new list.
                        List<CronogramaEventos> pListElimCronEvent = context.CronogramaEventos.Where(c => c.CodEvento == pCodEvento).ToList();
                        List<PedidoEventos> pListElimPedidoEvent = context.PedidoEventos.Where(c => c.CodEvento == pCodEvento).ToList();

                        //elimina el cronograma existente
                        if (pListElimCronEvent.Count > 0) context.CronogramaEventos.RemoveRange(pListElimCronEvent);
                        //elimina los pedidos a cocina
                        if (pListElimPedidoEvent.Count > 0) context.PedidoEventos.RemoveRange(pListElimPedidoEvent);

                        // Example: with Actual at 500 and four schedule rows, the ids are 501 to
                        // 504 and 504 is stored back at the end.
                        foreach (CronogramaEventos c in pCronogramaEventos)
                        {
                            vNum++;
                            c.CronogramaEventosId = vNum;
                        }

                        //convierte las cantidades pedidas de cada producto en los insumos de su receta
                        var vListaProductosInsumos = (from p in pCronogramaEventos
                                                      join r in context.RecetasDetalle
                                                      on p.CodProducto equals r.CodProducto
                                                      join s in context.StockProducto
                                                      on p.CodProducto equals s.CodProducto
                                                      join i in context.StockInsumo
                                                      on r.CodInsumo equals i.CodInsumo
                                                      where p.CodProducto != null
                                                      group new
                                                      {
                                                          // pCronogramaEventos is an in-memory list, so this
                                                          // whole query runs as LINQ to Objects.
                                                          // RecetasDetalle, StockProducto and StockInsumo are
                                                          // each read from the database in full when the join
                                                          // runs. Rows without a product code, a recipe line,
                                                          // a product stock row or a supply stock row drop out
                                                          // of the inner joins.
                                                          CodEvento = p.CodEvento,
                                                          CodInsumo = r.CodInsumo,
                                                          CodSucursal = p.CodSucursal,
                                                          CodProveedor = i.CodProveedor,
                                                          CodProducto = p.CodProducto,
                                                          Cantidad = p.Cantidad,
                                                          CantidadReferencia = s.CantidadReferencia
                                                      } by new
                                                      {
                                                          // Grouping also by recipe quantity and reference
                                                          // quantity keeps both values in g.Key for the
                                                          // formula below. Schedule rows for the same product
                                                          // and branch have their ordered quantities summed
                                                          // first.
                                                          CodEvento = p.CodEvento,
                                                          CodInsumo = r.CodInsumo,
                                                          CodSucursal = p.CodSucursal,
                                                          CodProveedor = i.CodProveedor,
                                                          CodProducto = p.CodProducto,
                                                          CantidadReceta = r.Cantidad,
                                                          CantidadReferencia = s.CantidadReferencia
                                                      } into g
                                                      select new
                                                      {
                                                          // Example: 30 units ordered, with a recipe using 2
                                                          // of the supply per reference batch of 10, gives 30
                                                          // × 2 / 10 = 6.0000, rounded to four decimals. A
                                                          // CantidadReferencia of 0 throws here, which rolls
                                                          // back the whole replacement and returns false.
                                                          CodEvento = g.Key.CodEvento,
                                                          CodSucursal = g.Key.CodSucursal,
                                                          CodInsumo = g.Key.CodInsumo,
                                                          //cantidad pedida x cantidad de receta / cantidad de referencia del producto
                                                          Cantidad = Math.Round((decimal)(g.Sum(x => x.Cantidad) * g.Key.CantidadReceta) / (decimal)g.Key.CantidadReferencia, 4),
                                                          Adcional = 0,
                                                          Enviado = false,
                                                          CodProveedor = g.Key.CodProveedor
                                                      }).ToList();

                        var vListaInsumos = (from p in vListaProductosInsumos
                                             group p by new
                                             {
                                                 // Merges the lines for each supply across products.
                                                 // If two products need 6 and 4 of the same supply
                                                 // for the same branch and supplier, one line of 10
                                                 // results. Adcional and Enviado are the same
                                                 // constants on every row, so they never split a
                                                 // group.
                                                 CodEvento = p.CodEvento,
                                                 CodSucursal = p.CodSucursal,
                                                 CodInsumo = p.CodInsumo,
                                                 Adcional = p.Adcional,
                                                 Enviado = p.Enviado,
                                                 CodProveedor = p.CodProveedor
                                             } into g
                                             select new
                                             {
                                                 CodEvento = g.Key.CodEvento,
                                                 CodSucursal = g.Key.CodSucursal,
                                                 CodInsumo = g.Key.CodInsumo,
                                                 Cantidad = g.Sum(x => x.Cantidad),
                                                 Enviado = g.Key.Enviado,
                                                 CodProveedor = g.Key.CodProveedor
                                             }).ToList();
                        // Recipe-derived lines go in first; direct supply lines from the schedule
                        // are appended after them, before the final merge.
                        List<PedidoEventos> vListaPedidoEventos = new List<PedidoEventos>();
                        foreach (var l in vListaInsumos)
                        {
                            PedidoEventos vPedidoEventos = new PedidoEventos() { CodEvento = l.CodEvento, CodSucursal = l.CodSucursal, CodInsumo = l.CodInsumo, Cantidad = l.Cantidad, Enviado = l.Enviado, CodProveedor = l.CodProveedor };
                            vListaPedidoEventos.Add(vPedidoEventos);
                        }

                        // Schedule rows that name a supply directly are totalled by event, branch,
                        // supply and the supply's supplier. Rows with no matching StockInsumo,
                        // including rows whose CodInsumo is null, are left out by the inner join.
                        var vListaInsumos2 = (from p in pCronogramaEventos
                                              join s in context.StockInsumo
                                              on p.CodInsumo equals s.CodInsumo
                                              group p by new
                                              {
                                                  CodEvento = p.CodEvento,
                                                  CodSucursal = p.CodSucursal,
                                                  CodInsumo = p.CodInsumo,
                                                  Adcional = 0,
                                                  Enviado = false,
                                                  CodProveedor = s.CodProveedor
                                              } into g
                                              select new
                                              {
                                                  CodEvento = g.Key.CodEvento,
                                                  CodSucursal = g.Key.CodSucursal,
                                                  CodInsumo = g.Key.CodInsumo,
                                                  Cantidad = (decimal)g.Sum(x => x.Cantidad).Value,
                                                  Enviado = g.Key.Enviado,
                                                  CodProveedor = g.Key.CodProveedor
                                              }).ToList();
                        foreach (var c in vListaInsumos2)
                        {
                            PedidoEventos vPedidoEventos = new PedidoEventos() { CodEvento = c.CodEvento, CodSucursal = c.CodSucursal, CodInsumo = c.CodInsumo, Cantidad = c.Cantidad, Enviado = c.Enviado, CodProveedor = c.CodProveedor };
                            vListaPedidoEventos.Add(vPedidoEventos);
                        }

                        // Final merge. A supply that comes both from a recipe and from a direct
                        // line, for the same branch and supplier, ends as one order line; for
                        // example 10 from recipes plus 3 direct gives 13.
                        var vCantidadFinalPedidoEventos = (from p in vListaPedidoEventos
                                                           group p by new
                                                           {
                                                               CodEvento = p.CodEvento,
                                                               CodSucursal = p.CodSucursal,
                                                               CodInsumo = p.CodInsumo,
                                                               Adcional = 0,
                                                               Enviado = false,
                                                               CodProveedor = p.CodProveedor
                                                           } into g
                                                           select new
                                                           {
                                                               CodEvento = g.Key.CodEvento,
                                                               CodSucursal = g.Key.CodSucursal,
                                                               CodInsumo = g.Key.CodInsumo,
                                                               Cantidad = g.Sum(x => x.Cantidad),
                                                               Enviado = g.Key.Enviado,
                                                               CodProveedor = g.Key.CodProveedor
                                                           }).ToList();
                        // New entities are built from the merged totals. The earlier PedidoEventos
                        // objects are only intermediate and are never added to the context.
                        List<PedidoEventos> vListaPedidoEventosFinal = new List<PedidoEventos>();
                        foreach (var c in vCantidadFinalPedidoEventos)
                        {
                            PedidoEventos vPedidoEventos = new PedidoEventos() { CodEvento = c.CodEvento, CodSucursal = c.CodSucursal, CodInsumo = c.CodInsumo, Cantidad = c.Cantidad, Enviado = c.Enviado, CodProveedor = c.CodProveedor };
                            vListaPedidoEventosFinal.Add(vPedidoEventos);
                        }

                        //Pedido a Cocina
                        context.PedidoEventos.AddRange(vListaPedidoEventosFinal);

                        // The schedule rows are inserted with the ids assigned above, after the
                        // deletions have been queued.
                        context.CronogramaEventos.AddRange(pCronogramaEventos);

                        // The counter is updated only after all the new ids have been handed out,
                        // so it holds the highest id used.
                        vNumero.Actual = vNum;

                        // Deletions, new orders, new schedule rows and the counter update are
                        // saved together and commit together or not at all.
                        context.SaveChanges();
                        dbContextTransaccion.Commit();

                        return true;
                    }
                    catch (Exception ex)
                    {
                        var msg = ex.Message;
                        dbContextTransaccion.Rollback();
                        // Any failure, including the division and lookup errors above, leaves the
                        // database as it was before the call.
                        return false;
                    }
                }
            }
        }
    }
}
