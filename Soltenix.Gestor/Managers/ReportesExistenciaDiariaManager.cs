/*
 * Each public method opens its own EVNETECEntities context on the stored connection string and
 * passes it, with the caller's filters, to the business object built in the constructor. The using
 * block disposes the context when the method returns or fails. The reconstruction queries come
 * back as DTO lists and are turned into DataTables by UtilFunciones.ConvertirListaDataTable, while
 * the daily report list is returned unchanged. The two fields are set once in the constructor and
 * only read afterwards, so no method depends on another having run first. Methods with the
 * Historial suffix take the same item and branch codes plus a date range and pMes, and forward
 * them untouched.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data;

namespace Soltenix.Gestor.Managers
{
    /// <summary>
    /// Wraps the daily stock report business class, opening a new database context for every call
    /// and turning its lists into DataTables for the UI. Every method except the two date lookups
    /// catches any exception and returns a fallback value instead of throwing.
    /// </summary>
    public class ReportesExistenciaDiariaManager
    {
        /// <summary>
        /// Business object that runs every query; it is created once per manager and reused by all
        /// calls, each time with a fresh context.
        /// </summary>
        IGestorReportesExistenciaDiaria _GestorReportesExistenciaDiaria;
        /// <summary>
        /// Connection string read once at construction; every context opened by this class uses it.
        /// </summary>
        string _CadenaConexion;

        /// <summary>
        /// Builds the business object and reads the connection string; if
        /// ConexionBDCOI.CadenaConexion throws, the manager itself cannot be created.
        /// </summary>
        public ReportesExistenciaDiariaManager()
        {
            _GestorReportesExistenciaDiaria = new GestorReportesExistenciaDiaria();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// Returns the income rows for one item in one branch as a DataTable whose columns come
        /// from ObtenerReconstruccionIngresosConteoDto, or null when anything inside the try fails.
        /// </summary>
        public DataTable ObtenerReconstruccionIngresosConteo(string pCodInsumo, string pCodSucursal)
        {
            // The context is created before the try, so an exception from its constructor is not
            // caught here and reaches the caller instead of becoming null.
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ObtenerReconstruccionIngresosConteoDto> lista = _GestorReportesExistenciaDiaria.ObtenerReconstruccionIngresosConteo(pCodInsumo, pCodSucursal, bd);
                    // Conversion runs inside the using block, so it finishes before the context is
                    // disposed.
                    DataTable listaCategoriasFormasFarmaceuticas = UtilFunciones.ConvertirListaDataTable<ObtenerReconstruccionIngresosConteoDto>(lista);

                    return listaCategoriasFormasFarmaceuticas;
                }
                catch (Exception ex)
                {
                    // The message is kept only in a local, so a caller gets null for both a query
                    // error and a conversion error and cannot tell them apart.
                    string mensaje = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Same flow as the income lookup, but the rows are
        /// ObtenerReconstruccionTransferenciasSucursalConteoDto, so the resulting DataTable has
        /// that type's columns.
        /// </summary>
        public DataTable ObtenerReconstruccionTransferenciasSucursalConteo(string pCodInsumo, string pCodSucursal)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ObtenerReconstruccionTransferenciasSucursalConteoDto> lista = _GestorReportesExistenciaDiaria.ObtenerReconstruccionTransferenciasSucursalConteo(pCodInsumo, pCodSucursal, bd);
                    DataTable listaCategoriasFormasFarmaceuticas = UtilFunciones.ConvertirListaDataTable<ObtenerReconstruccionTransferenciasSucursalConteoDto>(lista);

                    return listaCategoriasFormasFarmaceuticas;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Outgoing movements are typed as ObtenerReconstruccionIngresosConteoDto, so this table
        /// has the same columns as the income table.
        /// </summary>
        public DataTable ObtenerReconstruccionSalidasConteo(string pCodInsumo, string pCodSucursal)
        {

            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ObtenerReconstruccionIngresosConteoDto> lista = _GestorReportesExistenciaDiaria.ObtenerReconstruccionSalidasConteo(pCodInsumo, pCodSucursal, bd);
                    DataTable listaCategoriasFormasFarmaceuticas = UtilFunciones.ConvertirListaDataTable<ObtenerReconstruccionIngresosConteoDto>(lista);

                    return listaCategoriasFormasFarmaceuticas;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// Same pattern and row type as the income lookup, calling the business object's
        /// ObtenerReconstruccionRefrigerioConteo; the result is null on any failure inside the try.
        /// </summary>
        public DataTable ObtenerReconstruccionRefrigerioConteo(string pCodInsumo, string pCodSucursal)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ObtenerReconstruccionIngresosConteoDto> lista = _GestorReportesExistenciaDiaria.ObtenerReconstruccionRefrigerioConteo(pCodInsumo, pCodSucursal, bd);
                    DataTable listaCategoriasFormasFarmaceuticas = UtilFunciones.ConvertirListaDataTable<ObtenerReconstruccionIngresosConteoDto>(lista);

                    return listaCategoriasFormasFarmaceuticas;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Follows the income lookup step for step, using ObtenerReconstruccionControlCalidadConteo
        /// and the same DTO type, and returns null on failure.
        /// </summary>
        public DataTable ObtenerReconstruccionControlCalidadConteo(string pCodInsumo, string pCodSucursal)
        {

            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ObtenerReconstruccionIngresosConteoDto> lista = _GestorReportesExistenciaDiaria.ObtenerReconstruccionControlCalidadConteo(pCodInsumo, pCodSucursal, bd);
                    DataTable listaCategoriasFormasFarmaceuticas = UtilFunciones.ConvertirListaDataTable<ObtenerReconstruccionIngresosConteoDto>(lista);

                    return listaCategoriasFormasFarmaceuticas;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns an end date for the item's stock, bounded by pFechaFin. On failure the
        /// exception is passed on to the caller.
        /// </summary>
        public DateTime ObtieneExistenciaFechaFin(string pCodInsumo, string pCodSucursal, DateTime pFechaFin)
        {
            // Unlike the list methods, a failure here reaches the caller, whether it comes from
            // opening the context or from the query.
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // All three filters and the context are passed straight through; the manager
                    // adds no date arithmetic of its own.
                    DateTime fecha = _GestorReportesExistenciaDiaria.ObtieneExistenciaFechaFin(pCodInsumo, pCodSucursal, pFechaFin, bd);
                    return fecha;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    // DateTime is a value type, so null cannot signal failure here; the
                    // exception is passed on instead.
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the start date of the item's stock history. On failure the exception is also
        /// passed on to the caller.
        /// </summary>
        public DateTime ObtieneExistenciaFechaIni(string pCodInsumo, string pCodSucursal)
        {
            // Has no end-date parameter, so the result depends only on the item and branch codes.
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    DateTime fecha = _GestorReportesExistenciaDiaria.ObtieneExistenciaFechaIni(pCodInsumo, pCodSucursal, bd);
                    return fecha;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    // A bare throw rethrows the caught exception with its original stack trace;
                    // the using block still disposes the context on the way out.
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the DTO list without converting it to a DataTable; pFecha is a string and is
        /// passed on as is, so any format it must follow is set by the business object.
        /// </summary>
        public List<ExistenciaDiariaReporteDto> ObtenerExistenciaDiariaReporte(string pPlantilla,string pCodSucursal,string pFecha, int pMes)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ExistenciaDiariaReporteDto> lista = _GestorReportesExistenciaDiaria.ObtenerExistenciaDiariaReporte(pPlantilla, pCodSucursal,pFecha, pMes,bd);
                    return lista;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    // Null here marks a failure; a caller that iterates the result must check for
                    // it first.
                    return null;
                }
            }
        }

        /// <summary>
        /// Income rows for an item and branch limited by pFechaIni, pFechaFin and pMes; the manager
        /// passes the range on without checking or adjusting it.
        /// </summary>
        public DataTable ObtenerReconstruccionIngresosConteoHistorial(string pCodInsumo, string pCodSucursal, DateTime pFechaIni,DateTime pFechaFin, int pMes)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ObtenerReconstruccionIngresosConteoDto> lista = _GestorReportesExistenciaDiaria.ObtenerReconstruccionIngresosConteoHistorial(pCodInsumo, pCodSucursal, pFechaIni, pFechaFin, pMes, bd);
                    DataTable listaCategoriasFormasFarmaceuticas = UtilFunciones.ConvertirListaDataTable<ObtenerReconstruccionIngresosConteoDto>(lista);

                    return listaCategoriasFormasFarmaceuticas;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Historial form of the transfer lookup: the same date range and pMes are forwarded, rows
        /// are typed as ObtenerReconstruccionTransferenciasSucursalConteoDto, and the result is
        /// null on failure.
        /// </summary>
        public DataTable ObtenerReconstruccionTransferenciasSucursalConteoHistorial(string pCodInsumo, string pCodSucursal, DateTime pFechaIni, DateTime pFechaFin, int pMes)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ObtenerReconstruccionTransferenciasSucursalConteoDto> lista = _GestorReportesExistenciaDiaria.ObtenerReconstruccionTransferenciasSucursalConteoHistorial(pCodInsumo, pCodSucursal, pFechaIni, pFechaFin, pMes, bd);
                    DataTable listaCategoriasFormasFarmaceuticas = UtilFunciones.ConvertirListaDataTable<ObtenerReconstruccionTransferenciasSucursalConteoDto>(lista);

                    return listaCategoriasFormasFarmaceuticas;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Historial form of the outgoing lookup, still using the income DTO type, so its columns
        /// match the other Historial tables built from that type.
        /// </summary>
        public DataTable ObtenerReconstruccionSalidasConteoHistorial(string pCodInsumo, string pCodSucursal, DateTime pFechaIni, DateTime pFechaFin, int pMes)
        {

            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ObtenerReconstruccionIngresosConteoDto> lista = _GestorReportesExistenciaDiaria.ObtenerReconstruccionSalidasConteoHistorial(pCodInsumo, pCodSucursal, pFechaIni, pFechaFin, pMes, bd);
                    DataTable listaCategoriasFormasFarmaceuticas = UtilFunciones.ConvertirListaDataTable<ObtenerReconstruccionIngresosConteoDto>(lista);

                    return listaCategoriasFormasFarmaceuticas;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// Same shape as the other Historial methods, calling
        /// ObtenerReconstruccionRefrigerioConteoHistorial; any exception inside the try becomes a
        /// null result.
        /// </summary>
        public DataTable ObtenerReconstruccionRefrigerioConteoHistorial(string pCodInsumo, string pCodSucursal, DateTime pFechaIni, DateTime pFechaFin, int pMes)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ObtenerReconstruccionIngresosConteoDto> lista = _GestorReportesExistenciaDiaria.ObtenerReconstruccionRefrigerioConteoHistorial(pCodInsumo, pCodSucursal, pFechaIni, pFechaFin, pMes, bd);
                    DataTable listaCategoriasFormasFarmaceuticas = UtilFunciones.ConvertirListaDataTable<ObtenerReconstruccionIngresosConteoDto>(lista);

                    return listaCategoriasFormasFarmaceuticas;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Delegates to the business method of the same name with the date range and pMes; rows are
        /// typed as ObtenerReconstruccionIngresosConteoDto and failure yields null.
        /// </summary>
        public DataTable ObtenerReconstruccionControlCalidadConteooHistorial(string pCodInsumo, string pCodSucursal, DateTime pFechaIni, DateTime pFechaFin, int pMes)
        {

            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ObtenerReconstruccionIngresosConteoDto> lista = _GestorReportesExistenciaDiaria.ObtenerReconstruccionControlCalidadConteooHistorial(pCodInsumo, pCodSucursal, pFechaIni, pFechaFin, pMes, bd);
                    DataTable listaCategoriasFormasFarmaceuticas = UtilFunciones.ConvertirListaDataTable<ObtenerReconstruccionIngresosConteoDto>(lista);

                    return listaCategoriasFormasFarmaceuticas;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// This is the only Historial lookup here without a non-historial counterpart; it follows
        /// the same delegate, convert and return-null-on-failure steps.
        /// </summary>
        public DataTable ObtenerReconstruccionDiferenciasConteoHistorial(string pCodInsumo, string pCodSucursal, DateTime pFechaIni, DateTime pFechaFin, int pMes)
        {

            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ObtenerReconstruccionIngresosConteoDto> lista = _GestorReportesExistenciaDiaria.ObtenerReconstruccionDiferenciasConteoHistorial(pCodInsumo, pCodSucursal, pFechaIni, pFechaFin, pMes, bd);
                    DataTable listaCategoriasFormasFarmaceuticas = UtilFunciones.ConvertirListaDataTable<ObtenerReconstruccionIngresosConteoDto>(lista);

                    return listaCategoriasFormasFarmaceuticas;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }
            }
        }

    }
}
