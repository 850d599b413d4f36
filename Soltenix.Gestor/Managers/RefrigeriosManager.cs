/*
 * Handles snack records: it lists active staff and snack stock products, saves a snack with its
 * detail and material-usage rows, voids a single detail line, prints a ticket and builds
 * DataTables for reports. Each public method opens its own EVNETECEntities context from the
 * connection string read in the constructor. It passes that context to the gestor objects, so no
 * context or tracked entity is shared between calls. Both write methods run inside an explicit
 * database transaction. All methods except ImprimirRefrigerio catch exceptions and report failure
 * as null, false or, for InsertUpdateRefrigerios, the exception message.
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
    public class RefrigeriosManager
    {
        IGestorPersonal _GestorPersonal;
        IGestorStock _GestorStock;
        IGestorStockInsumoSaldoActual _GestorStockInsumoSaldoActual;
        IGestorNumeroDocumento _GestorNumeroDocumento;
         IGestorRefrigerios _GestorRefrigerios;
        /// <summary>
        /// Read once when the manager is built; every method creates a fresh context from this same
        /// string.
        /// </summary>
        private string _CadenaConexion;

        /// <summary>
        /// Creates the concrete gestor instances directly. They are reused by every later call on
        /// this manager, while the database context is not.
        /// </summary>
        public RefrigeriosManager()
        {
            _GestorPersonal = new GestorPersonal();
            _GestorStock = new GestorStock();
            _GestorStockInsumoSaldoActual = new GestorStockInsumoSaldoActual();
            _GestorNumeroDocumento = new GestorNumeroDocumento();
            _GestorRefrigerios = new GestorRefrigerios();
            _CadenaConexion = Soltenix.Comun.Utils.ConexionBDCOI.CadenaConexion();
        }

        public List<PersonalDto> ObtenerListaPersonal()
        {
            using (var db = new Soltenix.Poco.Entity_Manager.EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // A failure comes back as null rather than an empty list, so callers have to
                    // treat null as an error and not as "no staff".
                    var datos = _GestorPersonal.obtieneListadoPersonalActivo(db);
                    return datos;
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }
            }
        }

        public List<StockProductoDto> ObtenerProductosRefrigerio()
        {
            using (var db = new Soltenix.Poco.Entity_Manager.EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Fetches stock with an empty filter string and then narrows the result in
                    // memory. The filter below runs after the query, not in the database.
                    List<StockProductoDto> datos = _GestorStock.FiltrarDatosStock<StockProductoDto>(String.Empty, true, db);
                    // Keeps only products flagged both as snack items and as active. A product
                    // with either flag false is dropped.
                    datos = datos.Where(r => r.Refrigerio == true && r.Activo == true).ToList();
                    return datos;
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;

                }
            }
        }

        /// <summary>
        /// Returns the new snack number as text on success, or the exception message on failure. A
        /// caller can only tell the two apart by their content, for example by checking whether the
        /// string parses as an integer.
        /// </summary>
        public string InsertUpdateRefrigerios(Refrigerios pRefrigeriosDtos, List<RefrigeriosDetalle> pRefrigeriosDetalleDtos, List<MaterialUsoProduccion> pMaterialUsoProduccionDtos
            , List<StockInsumoSaldoActualDto> pStockInsumoSaldoActualDtos)
        {
            using (var db = new Soltenix.Poco.Entity_Manager.EVNETECEntities(_CadenaConexion))
            using (var transaccion = db.Database.BeginTransaction())
            {
                try
                {
                    // Both counters are read through the transactional context. Whatever the
                    // gestor changes on them is committed or rolled back together with the snack
                    // rows.
                    NumeroDocumento numeroRefrigerio = _GestorNumeroDocumento.ObtenerNumeroDocumentoActualMasUno("NUM_REFRIGERIO", db);
                    int NumeroRefrigerio = numeroRefrigerio.Actual;
                    NumeroDocumento numeroJornalizacion = _GestorNumeroDocumento.ObtenerNumeroDocumentoActualMasUno("JORNALIZACION", db);
                    int NumeroJornalizacion = numeroJornalizacion.Actual;

                    // The header, every detail row and every material row get the same snack
                    // number. Material rows store it in IdFactur, which is the field
                    // AnularRefriderio later matches when voiding.
                    pRefrigeriosDtos.NumRefrigerio = NumeroRefrigerio;
                    db.Refrigerios.Add(pRefrigeriosDtos);

                    foreach (RefrigeriosDetalle refrigeriosDetalle in pRefrigeriosDetalleDtos)
                    {
                        refrigeriosDetalle.NumRefrigerio = NumeroRefrigerio;
                    }
                    db.RefrigeriosDetalle.AddRange(pRefrigeriosDetalleDtos);

                    foreach (MaterialUsoProduccion materialUsoProduccionDtos in pMaterialUsoProduccionDtos)
                    {
                        // All material rows of one snack share a single journal number. For
                        // example, three rows all get the counter value returned above.
                        materialUsoProduccionDtos.Jornalizacion = NumeroJornalizacion;
                        materialUsoProduccionDtos.IdFactur = NumeroRefrigerio;
                    }
                    db.MaterialUsoProduccion.AddRange(pMaterialUsoProduccionDtos);
                    // The balance update uses the same context, so the one SaveChanges below
                    // persists it together with the inserts.
                    _GestorStockInsumoSaldoActual.ActualizaSaldosInsumos(pStockInsumoSaldoActualDtos, db);

                    // Nothing reaches the database until this call. The commit only follows a
                    // successful save.
                    db.SaveChanges();
                    transaccion.Commit();
                    string result = NumeroRefrigerio.ToString();
                    return result;
                }
                catch (Exception ex)
                {
                    // Undoes every insert and balance change made above. The caller gets only the
                    // top-level exception message, not any inner exception.
                    transaccion.Rollback();
                    var error = ex.Message;
                    return error;
                }
            }
        }

        public List<DesagragadoProductoDto> productosDesagragados(List<DesagragadoProductoDto> pDesagregado)
        {
            using (var db = new Soltenix.Poco.Entity_Manager.EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Breaks the given products down into their component items. On any exception
                    // the caller receives null.
                    List<DesagragadoProductoDto> desagregado = _GestorStockInsumoSaldoActual.DesagregadoVariosProducto(pDesagregado);
                    return desagregado;
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Prints the signed snack ticket for the shift supervisor. This method has no error
        /// handling, so a failed supervisor lookup or printer fault reaches the caller; a
        /// supervisor code with no matching person prints no name.
        /// </summary>
        public void ImprimirRefrigerio(string Articulo , int Num, decimal Cant, string NomUser , DateTime FechaReg, string pCodJefeTurno, string pTurno)
        {
            using (var db = new Soltenix.Poco.Entity_Manager.EVNETECEntities(_CadenaConexion))
            {

                // Stays empty when no person matches the supervisor code, so the footer prints the
                // label alone.
                string nombreSup = "";
                var pers = _GestorPersonal.ObtenerPersonalCodigo(pCodJefeTurno, db);
                if (pers != null)
                    nombreSup = pers.NombreCompleto;

                UtilFunciones.CreaTicket ticket = new UtilFunciones.CreaTicket(true, "");
   
                ticket.TextoCentro("REFRIGERIO");
                ticket.TextoCentro("TURNO: " + pTurno);

                ticket.TextoIzquierda("Usuario: " + NomUser);
                // Date and time use the current culture's short-date and long-time formats.
                ticket.TextoIzquierda("Fecha: " + FechaReg.ToShortDateString()+" "+ FechaReg.ToLongTimeString());

                ticket.LineasGuion();

                ticket.EncabezadoVeles("CANT.");

                ticket.LineasGuion();

                // Prints one detail row. The snack number is passed as text and the quantity as a
                // decimal.
                ticket.DetalleVales(Articulo, Num.ToString() , Cant);

                ticket.LineasGuion();

                // The three blank lines leave space above the signature rule for a handwritten
                // signature.
                ticket.AgregaSaltoLinea();
                ticket.AgregaSaltoLinea();
                ticket.AgregaSaltoLinea();

                ticket.TextoCentro("______________________");
                ticket.TextoCentro("FIRMA");

                ticket.AgregaSaltoLinea();

                ticket.LineasGuion();
                ticket.TextoIzquierda("JEFE TURNO: "+ nombreSup);
                ticket.LineasGuion();
                ticket.ImprimirTodo();
                // The cut is issued after printing, so it falls below the supervisor footer.
                ticket.CortaTicket();
 
 
            }
        }

        public DataTable ListaRefrigeriosParaReconstruccion(string pCodSucursal, DateTime pFechaDesde)
        {
            using (var db = new Soltenix.Poco.Entity_Manager.EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var resultado = _GestorRefrigerios.ListaRefrigeriosParaReconstruccion(pCodSucursal, pFechaDesde, db);
                    // Rows are sorted by snack number in ascending order before being converted to
                    // a table.
                    var listaResultado = resultado.OrderBy(r => r.NumRefrigerio).ToList();
                    var data = UtilFunciones.ConvertirListaDataTable(listaResultado);
                    return data;
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }
            }
        }

        public DataTable ListaDeProductosRefrigerios(string pCodSucursal, DateTime pFechaDesde)
        {
            using (var db = new Soltenix.Poco.Entity_Manager.EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Runs the same query as ListaRefrigeriosParaReconstruccion but reduces it to
                    // one row per product.
                    var resultado = _GestorRefrigerios.ListaRefrigeriosParaReconstruccion(pCodSucursal, pFechaDesde, db);
                    // Groups on both product code and article name and keeps the earliest
                    // registration time. For example, (P1, Cafe, 08:00), (P1, Cafe, 10:00) and
                    // (P2, Pan, 09:00) become two rows: P1 at 08:00 and P2 at 09:00. No order is
                    // applied to the result.
                    var listaResultado = resultado
                        .GroupBy(r => new {r.CodProducto, r.Articulo })
                        .Select(g => new {CodProducto = g.Key.CodProducto, Articulo = g.Key.Articulo,
                            FechaHoraRegistro = g.Min(x => x.FechaHoraRegistro)
                         }).ToList();
                    var data = UtilFunciones.ConvertirListaDataTable(listaResultado);
                    return data;
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }
            }
        }

        public bool VerificaRefrigerioAnulado(int pNumRefrigerio, string pCodSucursal)
        {
            using (var db = new Soltenix.Poco.Entity_Manager.EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var resultado = _GestorRefrigerios.VerificaRefrigerioAnulado(pNumRefrigerio, pCodSucursal, db);
                    return resultado;
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    // An exception returns false, which the caller cannot tell apart from "not
                    // voided".
                    return false;
                }
            }
        }

        /// <summary>
        /// Voids one detail line, identified by snack number, branch, user and product. It moves
        /// the line to the voided table, flags the header, returns the component items to stock and
        /// reduces the recorded material usage. It returns true only after a successful commit.
        /// </summary>
        public bool AnularRefriderio(int pNumRefrigerio, string pCodSucursal, string pCodUsuario, string pCodProducto, string pCodUsuarioAnulo)
        {
            using (var db = new Soltenix.Poco.Entity_Manager.EVNETECEntities(_CadenaConexion))
            using (var transaccion = db.Database.BeginTransaction())
            {
                try
                {
                    // The void timestamp comes from the database server's clock, not from the
                    // client machine.
                    var fecha = db.Database.SqlQuery<DateTime>("select getdate()").First();

                    var refrigerio = db.RefrigeriosDetalle
                        .Where(r => r.NumRefrigerio == pNumRefrigerio && r.CodSucursal == pCodSucursal && r.CodUsuarioRefrigerio == pCodUsuario && r.CodProducto == pCodProducto)
                        .FirstOrDefault();
                    // With no matching line, the method returns false before any save. The
                    // transaction is then disposed without a commit.
                    if (refrigerio != null)
                    {
                        db.RefrigeriosDetalle.Remove(refrigerio);

                        // The voided copy keeps the original quantity, product, branch and user,
                        // but records the void time and the voiding user.
                        RefrigeriosDetalleAnulado refrigeriosDetalleAnulado = new RefrigeriosDetalleAnulado
                        {
                            Cantidad = refrigerio.Cantidad,
                            CodProducto = refrigerio.CodProducto,
                            CodSucursal = refrigerio.CodSucursal,
                            CodUsuarioAnulo = pCodUsuarioAnulo,
                            CodUsuarioRefrigerio = refrigerio.CodUsuarioRefrigerio,
                            FechaHoraRegistro = fecha,
                            NumRefrigerio = refrigerio.NumRefrigerio

                        };
                        db.RefrigeriosDetalleAnulado.Add(refrigeriosDetalleAnulado);

                        // The header is flagged as voided even when other detail lines of the same
                        // snack remain. A missing header throws here, and the catch block rolls
                        // everything back.
                        var cabecera = db.Refrigerios.Where(r => r.NumRefrigerio == pNumRefrigerio && r.CodSucursal == pCodSucursal).FirstOrDefault();
                        cabecera.Anulado = true;

                        // Breaks the voided product down at the voided quantity to find how much
                        // of each component goes back.
                        var desagregado = _GestorStockInsumoSaldoActual.DesagregadoProducto(refrigerio.CodProducto, (decimal)refrigerio.Cantidad);

                        foreach (var item in desagregado)
                        {
                            // Stock rows are matched by item code. An item with no stock row is
                            // skipped. Example: balance 10 plus a returned 2 gives 12.
                            var stockInsumo = db.StockInsumoSaldoActual.Where(s => s.CodInsumo == item.CodInsumo).FirstOrDefault();
                            if (stockInsumo != null)
                            {
                                var CantAntigua = stockInsumo.Cantidad;
                                stockInsumo.Cantidad = CantAntigua + item.Cantidad;
                            }
                        }

                        foreach (var item in desagregado)
                        {
                            // Matches the usage row written by InsertUpdateRefrigerios through
                            // IdFactur, with production type "R" and the same branch. Example:
                            // usage 5 minus 2 leaves 3. Only the first matching row is reduced.
                            var materialUsoProduccion = db.MaterialUsoProduccion
                                .Where(m => m.CodInsumo == item.CodInsumo && m.CodProducto == refrigerio.CodProducto && m.IdFactur == refrigerio.NumRefrigerio && m.CodTipoProduccion == "R" && m.CodSucursal == refrigerio.CodSucursal).FirstOrDefault();
                            if (materialUsoProduccion != null)
                            {
                                var CantAntiguo = materialUsoProduccion.Cantidad;
                                materialUsoProduccion.Cantidad = CantAntiguo - item.Cantidad;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }

                    // The removal, the voided copy, the header flag and all quantity changes are
                    // saved together and committed as one unit.
                    db.SaveChanges();
                    transaccion.Commit();
                    return true;
                }
                catch (Exception ex)
                {
                    transaccion.Rollback();
                    var error = ex.Message;
                    return false;
                }
            }
        }

        public DataTable ReporteRefrigeriosPorFecha(DateTime pFechaDesde, DateTime pFechaHasta, string pCodSucursal)
        {
            using (var db = new Soltenix.Poco.Entity_Manager.EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Rows for the given branch and date range are converted to a DataTable as
                    // returned, with no extra sorting. An exception returns null.
                    var resultado = _GestorRefrigerios.
                        ReporteRefrigeriosPorFecha(pFechaDesde, pFechaHasta, pCodSucursal, db);
                    DataTable data = UtilFunciones.ConvertirListaDataTable(resultado);
                    return data;

                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }
            }
        }
    }
}
