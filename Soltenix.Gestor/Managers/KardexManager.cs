/*
 * Serves kardex and monthly opening-stock queries as DataTables. Each public method opens its own
 * EVNETECEntities on the connection string read in the constructor, hands that context to a gestor
 * that returns a typed DTO list, converts the list with UtilFunciones.ConvertirListaDataTable and
 * disposes the context on return. Calls share no context or transaction; the only shared state is
 * the two gestor instances and the connection string. Any exception ends in a null result instead
 * of propagating to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;


namespace Soltenix.Gestor.Managers
{
    public class KardexManager
    {
        #region Variables

        /// <summary>
        /// Created once per manager in the constructor and reused by every call; each call passes
        /// them its own short-lived context.
        /// </summary>
        IGestorKardex _GestorKardex;
        IGestorStockInsumoSaldoActual _GestorStockInsumoSaldoActual;
        readonly string _CadenaConexion;
        #endregion

        #region Constructor
        public KardexManager()
        {
            _GestorKardex = new GestorKardex();
            _GestorStockInsumoSaldoActual = new GestorStockInsumoSaldoActual();
            _CadenaConexion = Comun.Utils.ConexionBDCOI.CadenaConexion();
        }
        #endregion

        #region Metodos Expuestos
        /// <summary>
        /// Método para devolver una DataTable de profundidad de kardex.
        /// Marca de Cambio: 21/01/2018
        /// </summary>
        /// <param name="pFechaInicio"></param>
        /// <param name="pFechaFin"></param>
        /// <param name="pCodInsumo"></param>
        /// <param name="pCodSucursal"></param>
        /// <returns></returns>
        public DataTable KardexLIst(string pFechaInicio, string pFechaFin, string pCodInsumo, string pCodSucursal)
        {
            // The context lives only for this call, so the gestor's list is converted to a table
            // before the using block disposes it.
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Start and end dates arrive as strings and are passed through unparsed, so
                    // their format is whatever the gestor query expects.
                    List<KardexDto> Lista = _GestorKardex.KardexLIst(pFechaInicio, pFechaFin, pCodInsumo, pCodSucursal, db);
                    DataTable Datatable = UtilFunciones.ConvertirListaDataTable(Lista);

                    return Datatable;
                }
                catch (Exception ex)
                {
                    var Excepcion = ex.Message;
                    // Null marks a caught exception of any kind, so callers must check for null
                    // before binding the result.
                    return null;
                }
            }
        }

        /// <summary>
        /// Método para devolver una DataTable de profundidad de kardex.
        /// Marca de Cambio: 21/01/2018
        /// </summary>
        /// <returns></returns>
        public DataTable ProfundidadKardexList(string pFechaIni, string pFechaFin, string pCodInsumo, string pCodSucursal , string pCodMotivo , string pCodTipo)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Follows the same flow as KardexLIst, with motive and type codes also passed
                    // to the gestor.
                    List<KardexProfundidadDto> Lista = _GestorKardex.ProfundidadKardexList(pFechaIni, pFechaFin, pCodInsumo, pCodSucursal, pCodMotivo, pCodTipo, db);
                    DataTable Datatable = UtilFunciones.ConvertirListaDataTable(Lista);

                    return Datatable;
                }
                catch (Exception ex)
                {
                    var Excepcion = ex.Message;
                    return null;
                }
            }
        }


        /// <summary>
        /// Método para devolver una DataTable de stock inicial mensual.
        /// Marca de Cambio: 21/01/2018
        /// </summary>
        /// <returns></returns>
        public DataTable StockInicialesMes(DateTime pFecha, string pCodPlantilla, string pCodSucursal)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Uses the stock-balance gestor rather than the kardex gestor, and takes the
                    // date as a DateTime instead of a string.
                    List<StockInicialesMesDto> Lista = _GestorStockInsumoSaldoActual.StockInicialesMes(pFecha, pCodPlantilla, pCodSucursal, db);
                    DataTable Datatable = UtilFunciones.ConvertirListaDataTable(Lista);

                    return Datatable;
                }
                catch (Exception ex)
                {
                    var Excepcion = ex.Message;
                    return null;
                }
            }
        }
        #endregion
    }
}
