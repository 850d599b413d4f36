/*
 * Serves stock-insumo queries and saves, opening a new EVNETECEntities context per call from a
 * connection string read once in the constructor. Most methods pass that context to
 * IGestorStockInsumo or IGestorStockInsumoSaldoActual and return the result, turning an exception
 * inside the try into null, or false for the recalculation. There are two save paths. The Central
 * variant sends the DTO as JSON to a stored procedure and reads a result row. The plain variant
 * upserts the StockInsumo row and its per-branch StockInsumoSaldoActual rows through EF in one
 * transaction. Report rows are reshaped into a DataTable before they are returned.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Linq;
using Soltenix.Gestor.Negocio;
using Soltenix.Comun.Json;
using Soltenix.Poco.Modelos.Arboles;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces.Arboles;
using Soltenix.Gestor.Negocio.Arboles;
using System.Data.SqlClient;
using System.Data;

namespace Soltenix.Gestor.Managers
{
    public class StockInsumoManager
    {
        /// <summary>
        /// Query helper for insumo lists, filters, codes and saldo lookups; each call is given the
        /// caller's context.
        /// </summary>
        private IGestorStockInsumo _GestorStockInsumo;
        /// <summary>
        /// Helper for the saldo-actual report and the per-plantilla recalculation.
        /// </summary>
        private IGestorStockInsumoSaldoActual _GestorStockInsumoSaldoActual;
        /// <summary>
        /// Read once in the constructor; each method opens and disposes its own context with it, so
        /// no tracked entities outlive a call.
        /// </summary>
        private string _CadenaConexion;

        public StockInsumoManager()
        {
            _GestorStockInsumo = new GestorStockInsumo();
            _GestorStockInsumoSaldoActual = new GestorStockInsumoSaldoActual();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }
        /// <summary>
        /// The helper's result is returned unchanged; null means the call threw, not that nothing
        /// matched.
        /// </summary>
        public List<T> FiltrarDatosStockInsumoCentral<T>(string pDescripcion, bool pBusqueda)
        {
            using (var _DataSOLTENIX = new EVNETECEntities(_CadenaConexion))
            {
                try { var StockInsumos = _GestorStockInsumo.FiltrarDatosStockInsumoCentral<T>(pDescripcion, pBusqueda, _DataSOLTENIX); return StockInsumos; }
                catch (Exception ex) { var error = ex.Message; return null; }
            }
        }
        /// <summary>
        /// Same pass-through rule: the helper's list, or null if anything inside the try throws.
        /// </summary>
        public List<T> ObtenerListaStockInsumoCentral<T>()
        {
            using (var _DataSOLTENIX = new EVNETECEntities(_CadenaConexion))
            {
                try { var StockInsumos = _GestorStockInsumo.ObtenerListaStockInsumoCentral<T>(_DataSOLTENIX); return StockInsumos; }
                catch (Exception ex) { var error = ex.Message; return null; }
            }
        }
        /// <summary>
        /// Code building is left to the helper from the base code and three level numbers; a null
        /// return signals that the helper threw.
        /// </summary>
        public string ObtieneCodigoStockInsumoCentral(string pCodigo, int pNivel1, int pNivel2, int pNivel3)
        {
            using (var _DataSOLTENIX = new EVNETECEntities(_CadenaConexion))
            {
                try { var aux = _GestorStockInsumo.ObtieneCodigoStockInsumoCentral(pCodigo, pNivel1, pNivel2, pNivel3, _DataSOLTENIX); return aux; }
                catch (Exception ex) { var error = ex.Message; return null; }
            }
        }
        /// <summary>
        /// This variant is not generic and returns StockInsumoSaldoActualDto lists directly, with
        /// null on failure.
        /// </summary>
        public List<StockInsumoSaldoActualDto> ObtieneStockInsumosSaldoActualCentral(string pCodInsumo, string pCodSucursal)
        {
            using (var _DataSOLTENIX = new EVNETECEntities(_CadenaConexion))
            {
                try { var StockInsumo = _GestorStockInsumo.ObtieneStockInsumosSaldoActualCentral(pCodInsumo, pCodSucursal, _DataSOLTENIX); return StockInsumo; }
                catch (Exception ex) { var error = ex.Message; return null; }
            }
        }
        public string InsertUpdateStockInsumoCentral(StockInsumoDto pStockInsumoDto)
        {
            using (var _DataSOLTENIX = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Values are bound by name through SqlParameter objects, so the JSON text is
                    // not spliced into the command string.
                    var con =
                      "  EXEC  [SOLTENIX].[spStockInsumoInsertUpdate] @pEntidad, @pOpciones";

                    var dato = SerializarJson.Serializar<StockInsumoDto>(pStockInsumoDto);

                    SqlParameter pEntidad = new SqlParameter("@pEntidad", dato);
                    SqlParameter pOpciones = new SqlParameter("@pOpciones", 1);

                    object[] param = new object[] { pEntidad, pOpciones };

                    var procRet = _DataSOLTENIX.Database.SqlQuery<ResultadoDto>(con, param).ToList();
                    // If the procedure yields no row, aux is null and reading Success throws, so
                    // the catch returns that exception's message.
                    var aux = procRet.FirstOrDefault();
                    if (aux.Success == 0)
                        return "OK";
                    else
                        return aux.MensajeError;
                }
                catch (Exception ex) { var error = ex.Message; return error; }
            }
        }
        // Obtiene Lista de Stock Insumo agregados en la Receta
        public List<StockInsumoDto> ObtenerStockInsumosEnRecetaCentral(string pCodSucursal)
        {
            // Returns the helper's list for the given branch, or null from the catch.
            using (var _DataSOLTENIX = new EVNETECEntities(_CadenaConexion))
            {
                try { var StockInsumo = _GestorStockInsumo.ObtenerStockInsumosEnRecetaCentral(pCodSucursal, _DataSOLTENIX); return StockInsumo; }
                catch (Exception ex) { var error = ex.Message; return null; }
            }
        }
        // Devuelve DataTable con registros de Saldos de Stock Insumo
        public DataTable StockInsumoSaldosCentral(string pCodSuc, string pArticulo)
        {
            // The helper builds the DataTable; null replaces it on any failure.
            using (var _DataSOLTENIX = new EVNETECEntities(_CadenaConexion))
            {
                try { var aux = _GestorStockInsumo.StockInsumoSaldosCentral(pCodSuc, pArticulo, _DataSOLTENIX); return aux; }
                catch (Exception ex) { var error = ex.Message; return null; }
            }
        }
        /// <summary>
        /// The type parameter shares its name with the StockInsumoDto class and hides it inside
        /// this method, so the element type is whatever the caller supplies.
        /// </summary>
        public List<StockInsumoDto> FiltrarDatosStockInsumo<StockInsumoDto>(string pDescripcion, bool pBusqueda)
        {
            using (var _DataSOLTENIX = new EVNETECEntities(_CadenaConexion))
            {
                try { var StockInsumo = _GestorStockInsumo.FiltrarDatosStockInsumo<StockInsumoDto>(pDescripcion, pBusqueda, _DataSOLTENIX); return StockInsumo; }
                catch (Exception ex) { var error = ex.Message; return null; }
            }
        }
        /// <summary>
        /// As above, StockInsumoLista here is a type parameter chosen by the caller and passed
        /// straight to the helper.
        /// </summary>
        public List<StockInsumoLista> ObtenerListaStockInsumo<StockInsumoLista>()
        {
            using (var _DataSOLTENIX = new EVNETECEntities(_CadenaConexion))
            {
                try { var StockInsumo = _GestorStockInsumo.ObtenerListaStockInsumo<StockInsumoLista>(_DataSOLTENIX); return StockInsumo; }
                catch (Exception ex) { var error = ex.Message; return null; }
            }
        }
        /// <summary>
        /// Non-Central counterpart of the code lookup; the same null-on-failure rule applies.
        /// </summary>
        public string ObtieneCodigoStockInsumo(string pCodigo, int pNivel1, int pNivel2, int pNivel3)
        {
            using (var _DataSOLTENIX = new EVNETECEntities(_CadenaConexion))
            {
                try { var aux = _GestorStockInsumo.ObtieneCodigoStockInsumo(pCodigo, pNivel1, pNivel2, pNivel3, _DataSOLTENIX); return aux; }
                catch (Exception ex) { var error = ex.Message; return null; }
            }
        }
        /// <summary>
        /// The type parameter hides the StockInsumoSaldoActualDto class within this method; the
        /// helper receives it unchanged.
        /// </summary>
        public List<StockInsumoSaldoActualDto> ObtieneStockInsumosSaldoActual<StockInsumoSaldoActualDto>(string pCodInsumo, string pCodSucursal)
        {
            using (var _DataSOLTENIX = new EVNETECEntities(_CadenaConexion))
            {
                try { var StockInsumo = _GestorStockInsumo.ObtieneStockInsumosSaldoActual<StockInsumoSaldoActualDto>(pCodInsumo, pCodSucursal, _DataSOLTENIX); return StockInsumo; }
                catch (Exception ex) { var error = ex.Message; return null; }
            }
        }
        /// <summary>
        /// Writes the insumo and its per-branch saldos under one transaction and one SaveChanges,
        /// so either both are stored or neither is. Returns "OK" or the exception message.
        /// </summary>
        public string InsertUpdateStockInsumo(StockInsumoDto pStockInsumoDto, List<StockInsumoSaldoActualDto> pStockInsumoSaldoActualDto)
        {
            using (var _DataSOLTENIX = new EVNETECEntities(_CadenaConexion))
            {
                using (var tran = _DataSOLTENIX.Database.BeginTransaction())
                {
                    try
                    {
                        // Looked up by CodInsumo. A found row is tracked, so the plain property
                        // sets below become an UPDATE at SaveChanges.
                        var Insumo = _DataSOLTENIX.StockInsumo.Where(pv => pv.CodInsumo == pStockInsumoDto.CodInsumo).SingleOrDefault();
                        if (Insumo == null)
                        {
                            _DataSOLTENIX.StockInsumo.Add(new StockInsumo
                            {
                                CodInsumo = pStockInsumoDto.CodInsumo,
                                Articulo = pStockInsumoDto.Articulo,
                                Activo = pStockInsumoDto.Activo,
                                CodInsumoPadre = pStockInsumoDto.CodInsumoPadre,
                                CodProveedor = pStockInsumoDto.CodProveedor,
                                CodSap = pStockInsumoDto.CodSap,
                                CodUnidad = pStockInsumoDto.CodUnidad,
                                CodUnidad2 = pStockInsumoDto.CodUnidad2,
                                Equivalencia = pStockInsumoDto.Equivalencia
                            });
                        }
                        else
                        {
                            Insumo.CodInsumo = pStockInsumoDto.CodInsumo;
                            Insumo.Articulo = pStockInsumoDto.Articulo;
                            Insumo.Activo = pStockInsumoDto.Activo;
                            Insumo.CodInsumoPadre = pStockInsumoDto.CodInsumoPadre;
                            Insumo.CodProveedor = pStockInsumoDto.CodProveedor;
                            Insumo.CodSap = pStockInsumoDto.CodSap;
                            Insumo.CodUnidad = pStockInsumoDto.CodUnidad;
                            Insumo.CodUnidad2 = pStockInsumoDto.CodUnidad2;
                            Insumo.Equivalencia = pStockInsumoDto.Equivalencia;
                        }

                        var SaldoActual = _DataSOLTENIX.StockInsumoSaldoActual.Where(pv => pv.CodInsumo == pStockInsumoDto.CodInsumo).ToList();
                        // Saldo rows are only created when the insumo has none at all. In that
                        // case one row is added per supplied DTO, each using the DTO's own
                        // CodInsumo rather than the insumo DTO's.
                        if (SaldoActual.Count == 0)
                        {
                            // A null saldo list throws here, and the rollback in the catch then
                            // discards the insumo change too.
                            foreach (var auxi in pStockInsumoSaldoActualDto)
                            {
                                StockInsumoSaldoActual SaldoActualAux = new StockInsumoSaldoActual();
                                SaldoActualAux.CodInsumo = auxi.CodInsumo;
                                SaldoActualAux.Cantidad = auxi.Cantidad;
                                SaldoActualAux.StockMinimo = auxi.StockMinimo;
                                SaldoActualAux.StockMaximo = auxi.StockMaximo;
                                SaldoActualAux.CodSucursal = auxi.CodSucursal;
                                _DataSOLTENIX.StockInsumoSaldoActual.Add(SaldoActualAux);
                            }
                        }
                        else
                        {
                            // Once rows exist, only matching ones are updated. Example: stored
                            // rows for branches 01 and 02 with DTOs for 02 and 03: 02 gets the new
                            // Cantidad, StockMinimo and StockMaximo, 01 stays as it was, and 03 is
                            // not added.
                            foreach (var item in SaldoActual)
                            {
                                // A stored row with no supplied DTO of the same branch and insumo
                                // is kept as it is.
                                var aux = pStockInsumoSaldoActualDto.Where(s => s.CodSucursal == item.CodSucursal && s.CodInsumo == item.CodInsumo).FirstOrDefault();
                                if (aux == null) continue;
                                item.Cantidad = aux.Cantidad;
                                item.StockMaximo = aux.StockMaximo;
                                item.StockMinimo = aux.StockMinimo;
                            }
                        }

                        // The insumo and saldo changes go out together here, before the commit.
                        _DataSOLTENIX.SaveChanges();
                        tran.Commit();
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        // Rollback undoes whatever the transaction had written before the failure,
                        // and the message is returned in place of "OK".
                        var error = ex.Message;
                        tran.Rollback();
                        tran.Dispose();
                        return error;
                    }
                }
            }
        }
        // Obtiene Lista de Stock Insumo agregados en la Receta
        public List<StockInsumoDto> ObtenerStockInsumosEnReceta(string pCodSucursal)
        {
            // Returns the helper's list for the branch, or null if it throws.
            using (var _DataSOLTENIX = new EVNETECEntities(_CadenaConexion))
            {
                try { var StockInsumo = _GestorStockInsumo.ObtenerStockInsumosEnReceta(pCodSucursal, _DataSOLTENIX); return StockInsumo; }
                catch (Exception ex) { var error = ex.Message; return null; }
            }
        }
        // Devuelve DataTable con registros de Saldos de Stock Insumo
        public DataTable StockInsumoSaldos(string pCodSuc, string pArticulo)
        {
            // Returns the helper's DataTable, or null on any failure.
            using (var _DataSOLTENIX = new EVNETECEntities(_CadenaConexion))
            {
                try { var aux = _GestorStockInsumo.StockInsumoSaldos(pCodSuc, pArticulo, _DataSOLTENIX); return aux; }
                catch (Exception ex) { var error = ex.Message; return null; }
            }
        }
        //Obtiene Datos de Saldo Actual para Reportes
        public DataTable ObtenerStockInsumoSaldoActualReporte(string pCodSucursal, string pCodInsuoPadre, string pCodPlantilla, string pCodInsmo1, string pCodInsumo2, bool pStockSuperado, bool pStockCero, bool pTodos, int pOrden)
        {
            // All nine filter arguments pass through unchanged to the saldo-actual helper. Its
            // typed rows are turned into a DataTable by UtilFunciones.ConvertirListaDataTable, and
            // null is returned on any failure.
            using (var _DataSOLTENIX = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // This empty list is replaced by the helper's result in the next statement.
                    var StockInsumo = new List<StockInsumoSaldoActualReporteDto>();

                    StockInsumo = _GestorStockInsumoSaldoActual
                        .ObtenerStockInsumoSaldoActualReporte(pCodSucursal, pCodInsuoPadre, pCodPlantilla, pCodInsmo1, pCodInsumo2, pStockSuperado, pStockCero, pTodos, pOrden, _DataSOLTENIX);

                    var aux = UtilFunciones.ConvertirListaDataTable<StockInsumoSaldoActualReporteDto>(StockInsumo);
                    return aux;
                }
                catch (Exception ex) { var error = ex.Message; return null; }
            }
        }
        /// <summary>
        /// Returns the helper's flag. False covers both a helper result of false and any exception,
        /// so callers cannot tell the two apart.
        /// </summary>
        public bool RecalculoSaldosStockPorPlantilla(string pCodInsumo)
        {
            using (var _DataSOLTENIX = new EVNETECEntities(_CadenaConexion))
            {
                try { var StockInsumoSaldoActual = _GestorStockInsumoSaldoActual.RecalculoSaldosStockPorPlantilla(pCodInsumo, _DataSOLTENIX); return StockInsumoSaldoActual; }
                catch (Exception ex) { var error = ex.Message; return false; }
            }
        }
    }
}
