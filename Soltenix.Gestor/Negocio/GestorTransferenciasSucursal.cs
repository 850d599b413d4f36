/*
 * Answers queries about stock transfers between branches: per-operation detail, operations for a
 * given day, sending branches, range reports and checks on confirmation. Every method works on the
 * EVNETECEntities context the caller passes in, so the caller controls its connection and
 * lifetime, and the class keeps no state between calls. Three methods run raw SQL through
 * Database.SqlQuery into DTO lists and return null if anything throws. The others use LINQ and
 * return a DataTable or a bool, letting exceptions reach the caller. Day filters compare only the
 * calendar date, so time of day never excludes a row.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Comun.Utils;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Soltenix.Gestor.Negocio
{
    public class GestorTransferenciasSucursal : IGestorTransferenciasSucursal
    {
        /// <summary>
        /// Returns the lines of one operation as seen by the receiving branch pCodSucursal. Every
        /// column comes back as trimmed text, with numbers cast to varchar(12). A SQL or mapping
        /// error yields null rather than an exception, so callers must check for null as well as
        /// for an empty list.
        /// </summary>
        public List<ReporteTransferenciaSucursalDto> ReporteTransferenciaSucursal(string pCodSucursal, int pNumOperacionTransferencia, EVNETECEntities contexto)
        {
            //--
            //--Reporte de la transferencia realizada - Pantalla Transferencia entre Sucursales
            //--
            string sqlCmd = @"SELECT ltrim(rtrim(A.CodInsumo)) as 'Codigo',
                                ltrim(rtrim(B.Articulo)) as 'Articulo',
                                ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
                                ltrim(rtrim(cast(A.SaldoActual  as varchar(12)))) as 'SaldoActual',
                                ltrim(rtrim(cast(A.Cantidad as varchar(12)))) as 'Cantidad',
                                ltrim(rtrim(cast(A.Recibido  as varchar(12)))) as 'Recibido'
                            FROM SOLTENIX.TransferenciaSucursalDetalle A 
                            INNER JOIN SOLTENIX.TransferenciaSucursal T ON A.SucSale = T.SucSale AND A.NumOperacionTransferencia = T.NumOperacionTransferencia
                            LEFT JOIN SOLTENIX.StockInsumo B ON A.CodInsumo = B.CodInsumo 
                            LEFT JOIN SOLTENIX.StockInsumoSaldoActual D ON A.CodInsumo = D.CodInsumo AND A.SucSale = D.CodSucursal 
                            LEFT JOIN SOLTENIX.Unidades E ON B.CodUnidad = E.CodUnidad
                            WHERE A.NumOperacionTransferencia = @NUM_OPERACION_TRANSFERENCIA AND A.SucRecibe = @chrSUCURSAL";

            try
            {
                // Parameters are bound by name, so their order here does not have to match the
                // SQL. The INNER JOIN on the header drops detail rows that have no
                // TransferenciaSucursal row; Recibido is the detail line's.
                List<ReporteTransferenciaSucursalDto> query = contexto.Database.SqlQuery<ReporteTransferenciaSucursalDto>
                    (sqlCmd, new System.Data.SqlClient.SqlParameter("chrSUCURSAL", pCodSucursal), 
                    new System.Data.SqlClient.SqlParameter("NUM_OPERACION_TRANSFERENCIA", pNumOperacionTransferencia)
                    ).ToList();
                return query;
            }
            catch (Exception ex)
            {
                string mensaje = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Lists the operations sent from pSucSale to pSucRecibe on the day of pFecha. Matching
        /// Year, Month and Day separately ignores the time part, so a row stamped late in the day
        /// still matches a pFecha taken at midnight of that same day. No match gives a DataTable
        /// built from an empty list.
        /// </summary>
        public DataTable ObtieneNumeroOperacionFiltradoTransferenciaSucursal(string pSucRecibe, string pSucSale, DateTime pFecha, EVNETECEntities contexto)
        {
            //--
            //--Obtiene el número de operación filtrado para la transferencia - Pantalla Transferencia entre Sucursales
            //--
            var query = contexto.TransferenciaSucursal
                .Where(t => t.SucRecibe == pSucRecibe
                && t.SucSale == pSucSale
                && t.Fecha.Year == pFecha.Year
                && t.Fecha.Month == pFecha.Month
                && t.Fecha.Day == pFecha.Day
                ).Select(t => new
                {
                    t.NumOperacionTransferencia,
                    t.SucSale,
                    t.SucRecibe
                }).ToList();
            // The anonymous projection's three properties are what
            // UtilFunciones.ConvertirListaDataTable receives to build the returned table.
            DataTable dt = UtilFunciones.ConvertirListaDataTable(query);
            return dt;
        }

        /// <summary>
        /// Same detail lines as ReporteTransferenciaSucursal, but filtered by the sending branch
        /// instead of the receiving one and returned with their raw column types instead of trimmed
        /// strings. The header table is not joined here. On any exception the result is null.
        /// </summary>
        public List<ObtieneDetalleTransferenciaSegunNroOperacionDto> ObtieneDetalleTransferenciaSegunNroOperacion(string pSucSale, int pNumOperacionTransferencia, EVNETECEntities contexto)
        {
            //--
            //--Pantalla Transferencia entre Sucursales
            //--
            string sqlCmd = @"SELECT A.CodInsumo, B.Articulo, E.DescripcionUnidad, A.SaldoActual, A.Cantidad, A.Recibido
	                        FROM SOLTENIX.TransferenciaSucursalDetalle A 
	                        LEFT JOIN SOLTENIX.StockInsumo B ON A.CodInsumo = B.CodInsumo 
	                        LEFT JOIN SOLTENIX.StockInsumoSaldoActual D ON A.CodInsumo = D.CodInsumo 
							                            AND A.SucSale = D.CodSucursal 
	                        LEFT JOIN SOLTENIX.Unidades E ON B.CodUnidad = E.CodUnidad
	                        WHERE NumOperacionTransferencia = @intNUM_OPERACION_TRANSFERENCIA
	                        AND SucSale = @chrSUC_SALE";

            try
            {
                List<ObtieneDetalleTransferenciaSegunNroOperacionDto> query = contexto.Database.SqlQuery<ObtieneDetalleTransferenciaSegunNroOperacionDto>
                                                                    (sqlCmd, new System.Data.SqlClient.SqlParameter("@chrSUC_SALE", pSucSale),
                                                                    new System.Data.SqlClient.SqlParameter("intNUM_OPERACION_TRANSFERENCIA", pNumOperacionTransferencia)
                                                                    ).ToList();
                return query;
            }
            catch (Exception ex)
            {
                string mensaje = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Tells whether the operation numbered pNumOperacionTransferencia, sent by pSucSale on
        /// pFecha's calendar day, is confirmed. If no row matches, the answer is false, the same as
        /// for an unconfirmed one. If several match, the first row the database returns decides.
        /// </summary>
        public bool ValidaConfirmacionDeTransferencia(int pNumOperacionTransferencia, DateTime pFecha, string pSucSale, EVNETECEntities contexto)
        {
            //--
            //--Pantalla Transferencia entre Sucursales
            //--
            var query = contexto.TransferenciaSucursal
                .Where(t => t.NumOperacionTransferencia == pNumOperacionTransferencia
                && t.SucSale == pSucSale
                && t.Fecha.Year == pFecha.Year
                && t.Fecha.Month == pFecha.Month
                && t.Fecha.Day == pFecha.Day
                ).FirstOrDefault();

            if (query != null) return query.Confirmado;
            return false;
        }

        /// <summary>
        /// Gives one row per branch that sent something to pSucRecibe on pFecha's day, with its
        /// code and NombreSucursal. The join to Sucursales is an inner join, so a transfer whose
        /// SucSale has no Sucursales row is left out. Distinct collapses repeated transfers from
        /// the same sender into one row.
        /// </summary>
        public DataTable ObtieneSucursalesHicierontransferencia(DateTime pFecha, string pSucRecibe, EVNETECEntities contexto)
        {
            //--
            //--Reporte Transferencia entre Sucursales - Pantalla Reportes
            //--
            var query = contexto.TransferenciaSucursal.Join(contexto.Sucursales,
                                                            s => s.SucSale,
                                                            suc => suc.CodSucursal,
                                                            (s, suc) => new { s, suc })
                .Where(h => h.s.SucRecibe == pSucRecibe
                && h.s.Fecha.Year == pFecha.Year
                && h.s.Fecha.Month == pFecha.Month
                && h.s.Fecha.Day == pFecha.Day
                ).Select(h => new
                {
                    h.s.SucSale,
                    h.suc.NombreSucursal,
                }).Distinct().ToList();

            DataTable dt = UtilFunciones.ConvertirListaDataTable(query);
            return dt;
        }

        public List<ReporteTransferenciasEntreSucursalesDto> ReporteTransferenciasEntreSucursales(DateTime pFechaDesde, DateTime pFechaHasta, string pCodSucursal, EVNETECEntities contexto)
        {
            //--
            //--Reporte Transferencia entre Sucursales - Pantalla Reportes
            //--
            string sqlCmd = @"SELECT T.Fecha, S.CodSap, S.Articulo, U.DescripcionUnidad,
	                            (SELECT NombreSucursal FROM SOLTENIX.Sucursales WHERE CodSucursal = T.SucSale) AS 'SucursalSale',
	                            TD.Cantidad,
	                            (SELECT NombreSucursal FROM SOLTENIX.Sucursales WHERE CodSucursal = T.SucRecibe) AS 'SucursalRecibe',
	                            TD.Recibido, T.Confirmado,
	                            (SELECT DISTINCT Articulo FROM SOLTENIX.StockInsumo SI 
	                            WHERE SI.CodInsumo = S.CodInsumoPadre) AS Familia,
	                            S.CodInsumoPadre  
                            FROM [SOLTENIX].TransferenciaSucursal T
                            INNER JOIN SOLTENIX.TransferenciaSucursalDetalle TD ON T.SucSale = TD.SucSale AND T.SucRecibe = TD.SucRecibe
                            AND T.NumOperacionTransferencia = TD.NumOperacionTransferencia
                            LEFT JOIN SOLTENIX.StockInsumo S ON TD.CodInsumo = S.CodInsumo
                            LEFT JOIN SOLTENIX.Unidades U ON S.CodUnidad = U.CodUnidad 
                            WHERE CONVERT(VARCHAR,Fecha,112) >= CONVERT(VARCHAR,@dtmDesde,112)
                            AND CONVERT(VARCHAR,Fecha,112) <= CONVERT(VARCHAR,@dtmHasta,112)
                            AND (T.SucSale = @chrSuc OR T.SucRecibe = @chrSuc OR @chrSuc = '')
                            order by T.Fecha, SucursalSale, SucursalRecibe, S.CodInsumoPadre";

            try
            {
                List<ReporteTransferenciasEntreSucursalesDto> query = contexto.Database.SqlQuery<ReporteTransferenciasEntreSucursalesDto>
                                                                    (sqlCmd, new System.Data.SqlClient.SqlParameter("dtmDesde", pFechaDesde),
                                                                    new System.Data.SqlClient.SqlParameter("dtmHasta", pFechaHasta),
                                                                    new System.Data.SqlClient.SqlParameter("chrSuc", pCodSucursal)
                                                                    ).ToList();
                return query;
            }
            catch (Exception ex)
            {
                string mensaje = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// The clock used is the database server's, not the client's, so both ends of the search
        /// window come from the same time source.
        /// </summary>
        public bool ValidaTransferenciasSinConfirmar(string pCodSucursal, EVNETECEntities contexto)
        {
            //--
            //--CON ESTA FUNCION VERIFICAMOS SI HAY ALGUNA TRANSFERENCIA VIGENTE DESDE LA FECHA DE APERTURA DE CAJA ACTUAL, SIN CONFIRMAR
            //--Si hay alguna transferencia sin confirmar y es menor o igual a la fecha de apertura de caja del cierre de ventas - impedimos que abra la fecha de ventas.
            //--
            DateTime fechaHora;
            DateTime fechaServidor = contexto.Database.SqlQuery<DateTime>("Select getdate()").First();

            #region Busco Caja Actual
            // Only rows with a non-empty Terminal count as a register opening. Only rows of
            // pCodSucursal are kept, so the opening time used belongs to that branch.
            var cajaActual = contexto.Cajeros
                .Where(c => c.Terminal != string.Empty && c.CodSucursal == pCodSucursal)
                .GroupBy(c => c.CodSucursal)
                .Select(g => new { CodSucursal = g.Key, FechaHora = g.Max(c => c.FechaHora) })
                .FirstOrDefault();
            // When the branch has no register opening with a Terminal, the window starts at the
            // server's current time, so only today's transfers are checked.
            if (cajaActual != null) fechaHora = cajaActual.FechaHora;
            else fechaHora = fechaServidor;
            #endregion Busco Caja Actual

            #region Busco Transferencia
            // Searches whole days from the opening day through today. For example, if the register
            // opened two days ago, unconfirmed transfers received by pCodSucursal on any of those
            // three days are found. TruncateTime runs in SQL so that times inside each day do not
            // matter.
            var transferencia = contexto.TransferenciaSucursal
                .Where(e => DbFunctions.TruncateTime(e.Fecha) >= DbFunctions.TruncateTime(fechaHora)
                       && DbFunctions.TruncateTime(e.Fecha) <= DbFunctions.TruncateTime(fechaServidor)
                       && e.Confirmado == false
                       && e.SucRecibe == pCodSucursal)
                .Select(e => new
                {
                    e.NumOperacionTransferencia,
                    e.Fecha
                }
                ).FirstOrDefault();
            #endregion Busco Transferencia

            // Any single unconfirmed transfer in the window is enough to return true, and that is
            // the value that blocks opening the sales date.
            if (transferencia != null) return true;
            return false;
        }
    }
}
