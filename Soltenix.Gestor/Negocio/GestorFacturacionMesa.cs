/*
 * Looks up table-service data for billing through an Entity Framework context that each method
 * receives from its caller. Table assignments come from a raw SQL query and from the
 * AsignacionAtencionMesa set. Product rows come from either the stock set or the per-printer
 * product set and are turned into a DataTable. Cashier activity comes from the Cajeros table. No
 * state is kept between calls, so the methods can be called in any order.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Entity_Manager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    /// <summary>
    /// Holds no fields; each call works only on its arguments and the given context.
    /// </summary>
    public class GestorFacturacionMesa : IGestorFacturacionMesa
    {
        /// <summary>
        /// Returns the table number assigned to the user, or zero when none is assigned. The SQL
        /// filters only by user code; the date and billing parameters are sent along, but the query
        /// text does not reference them. The column is read as short and widened to int on return.
        /// </summary>
        public int VerificaAtencionMesa(string pCodUsuario, DateTime pFecha, bool pFacturacion, EVNETECEntities contexto)
        {
            var query = string.Format(@"SELECT DISTINCT NroMesa FROM SOLTENIX.AsignacionAtencionMesa
                                            WHERE CodUsuario = @chrCodUsuario");

            var param = new SqlParameter("@chrCodUsuario", pCodUsuario);
            var param2 = new SqlParameter("@dtmFecha", pFecha);
            var param3 = new SqlParameter("@bitFacturacion", pFacturacion);
            var parametros = new[] { param, param2, param3 };

            // Nothing runs until FirstOrDefault below enumerates the query. DISTINCT has no ORDER
            // BY, so with several tables the number returned is whichever row the database yields
            // first.
            var queryResult = contexto.Database.SqlQuery<short>(query, parametros);

            // A user with no assigned table gets zero.
            var result = queryResult.FirstOrDefault();

            return result;
        }

        /// <summary>
        /// Table number zero acts as "all". Passing 5 returns only rows for table 5, while passing
        /// 0 returns every row whose table is not zero, so rows stored with table 0 are never
        /// listed.
        /// </summary>
        public List<AsignacionAtencionMesaDto> ObtenerMesasAsignadas(int pNroMesa, EVNETECEntities contexto)
        {
            var queryResult = contexto.AsignacionAtencionMesa.Where(a => a.NroMesa == pNroMesa || (pNroMesa == 0 && a.NroMesa != 0))
                                                              .Select(a => new
                                                              {
                                                                  a.AsignacionAtencionMesaId,
                                                                  a.NroMesa,
                                                                  a.Comanda,
                                                                  a.CodProducto,
                                                                  a.Descripcion,
                                                                  a.Cantidad,
                                                                  a.PrecioUnitario,
                                                                  a.Debe,
                                                                  a.Presa,
                                                                  a.Soda,
                                                                  a.Producto,
                                                                  a.Extras,
                                                                  a.NombreCliente,
                                                                  a.CodUsuario
                                                              });

            // The anonymous projection is mapped to the DTO by the shared helper before being
            // materialized.
            var result = UtilFunciones.TransformarIQueryableADto<AsignacionAtencionMesaDto>(queryResult);

            return result.ToList();
        }

        /// <summary>
        /// Printer code zero switches the lookup from the per-printer product list to stock by
        /// product code.
        /// </summary>
        public DataTable ObtieneProductoValido(int pCodImpresora, string pCodTexto, EVNETECEntities contexto)
        {
            DataTable result;

            if (pCodImpresora == 0)
            {
                // Stock rows carry no printer or group, so the fixed values 4 and 1 are filled in
                // to give both branches the same four columns.
                var queryResult = contexto.StockProducto.Where(p => p.CodProducto == pCodTexto)
                                             .Select(p => new
                                             {
                                                 NombreTexto = p.Articulo,
                                                 CodTexto = p.CodProducto,
                                                 CodImpresora = 4,
                                                 Grupo = 1
                                             })
                                             .ToList();

                result = UtilFunciones.ConvertirListaDataTable(queryResult);

                return result;
            }
            else
            {
                // Both the text code and the printer must match.
                var query = contexto.ProductosImpresora.Where(p => p.CodTexto == pCodTexto && p.CodImpresora == pCodImpresora)
                                                       .Select(p => new
                                                       {
                                                           p.NombreTexto,
                                                           p.CodTexto,
                                                           p.CodImpresora,
                                                           p.Grupo
                                                       })
                                                       .ToList();

                var dt = UtilFunciones.ConvertirListaDataTable(query);

                return dt;
            }
        }

        /// <summary>
        /// Returns true when the cashier has an active Cajeros row on the same calendar day as
        /// their latest active row.
        /// </summary>
        public bool VerificaCajeroEnMesa(string pCodUsuarioCajero, EVNETECEntities contexto)
        {
            // When no dated active row exists, the server's current time is the fallback, and the
            // second query then finds no match. Example: a latest active row at 18:30 yields that
            // day, and rows are then matched by day only, ignoring the hour.
            var fecha = contexto.Database.SqlQuery<DateTime>(@"SELECT isnull(MAX(FechaHora), getdate()) FROM SOLTENIX.Cajeros 
                                                                WHERE CodUsuarioCajero = @chrCajero AND Activo = 1",
                                                             new SqlParameter("@chrCajero", (object)pCodUsuarioCajero ?? DBNull.Value)).FirstOrDefault();

            //Si tiene registros en la tabla caja con CodUsuarioCajero y Activo = 1, significa que esta en una mesa
            //Covertimos a Date DateTIme para ignorar la Hora por usar GetDate en la inserccion
            var cajera = contexto.Cajeros.Where(c => c.CodUsuarioCajero == pCodUsuarioCajero && c.Activo == true &&
                                                     DbFunctions.TruncateTime(c.FechaHora) == DbFunctions.TruncateTime(fecha))
                                          .Select(c => new { c.CodUsuarioCajero, c.CodPuntoDeVenta }).FirstOrDefault();

            // Any single match is enough; the selected columns themselves are not used.
            if (cajera != null) return true;
            else return false;
        }
    }
}
