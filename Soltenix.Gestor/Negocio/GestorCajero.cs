using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Ventas;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;

namespace Soltenix.Gestor.Negocio
{
    /// <summary>
    /// Each method runs its query on the context passed in and does not dispose it.
    /// </summary>
    public class GestorCajero : IGestorCajero
    {
        /// <summary>
        /// Verificar la ultima fecha que fue registrado el cajero.
        /// </summary>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public DateTime ObtenerFechaMaximoCajero(EVNETECEntities contexto)
        {
            // When the table is empty, max returns null and isnull falls back to the database
            // server's current time, so a date is always returned and First never sees an empty
            // result.
            var fechaUltimoCajero = contexto.Database.SqlQuery<DateTime>
                (@"select isnull (max(FechaHora),getdate()) from SOLTENIX.Cajeros").First();

            return fechaUltimoCajero;
        }

        /// <summary>
        /// Listar los cajeros, segun el rango de fecha selecionado.
        /// </summary>
        /// <param name="pfechaInicial"></param>
        /// <param name="pfechaFinal"></param>
        /// <param name="pSucursal"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public List<CajerosLista> ObtenerListaCajerosPorFecha(DateTime pfechaInicial, DateTime pfechaFinal, string pSucursal, EVNETECEntities contexto)
        {
            List<CajerosLista> listaCajeros = new List<CajerosLista>();

            // Both bounds are reduced to yyyyMMdd text so they compare against style 112 of
            // FechaHora; the time of day is dropped, making the range inclusive of every time on
            // the final date. For example, 2024-03-05 23:59 becomes "20240305" and still matches a
            // final date of March 5.
            var fechaInicial = pfechaInicial.ToString("yyyyMMdd");
            var fechaFinal = pfechaFinal.ToString("yyyyMMdd");

            // A null or empty branch code lists cashiers from every branch; any other value
            // restricts the list to that branch.
            if (String.IsNullOrEmpty(pSucursal))
            {
                // Distinct collapses repeated registrations of the same cashier at the same branch
                // within the range into one row.
                var query = @"select distinct c.CodSucursal, c.CodUsuarioCajero,
                            NombreCompleto = rtrim(pe.Nombre) + ' ' + rtrim(pe.Paterno) + ' ' + rtrim(pe.Materno) from soltenix.Cajeros c                              
                            join soltenix.Personal pe on c.CodUsuarioCajero = pe.CodUsuario
                            join soltenix.Sucursales s on c.CodSucursal = s.CodSucursal
                            where COnvert(char(8),c.FechaHora,112) >= @pfechaInicial
                            and Convert(char(8),c.FechaHora,112) <= @pfechaFinal";

                SqlParameter pfechaInicialParam = new SqlParameter("@pfechaInicial", fechaInicial);
                SqlParameter pfechaFinalParam = new SqlParameter("@pfechaFinal", fechaFinal);

                List<CajerosLista> listaCajero = contexto.Database.SqlQuery<CajerosLista>(query, pfechaInicialParam, pfechaFinalParam).ToList();

                return listaCajero;
            }
            else
            {
                var query = @"select distinct c.CodSucursal, c.CodUsuarioCajero,
                            NombreCompleto = rtrim(pe.Nombre) + ' ' + rtrim(pe.Paterno) + ' ' + rtrim(pe.Materno) from soltenix.Cajeros c                              
                            join soltenix.Personal pe on c.CodUsuarioCajero = pe.CodUsuario
                            join soltenix.Sucursales s on c.CodSucursal = s.CodSucursal
                            where COnvert(char(8),c.FechaHora,112) >= @pfechaInicial
                            and Convert(char(8),c.FechaHora,112) <= @pfechaFinal
                            and c.CodSucursal = @suc";
               

                SqlParameter pfechaInicialParam = new SqlParameter("@pfechaInicial", fechaInicial);
                SqlParameter pfechaFinalParam = new SqlParameter("@pfechaFinal", fechaFinal);
                SqlParameter psucursalParam = new SqlParameter("@suc", pSucursal);

                List<CajerosLista> listaCajero = contexto.Database.SqlQuery<CajerosLista>(query, pfechaInicialParam, pfechaFinalParam, psucursalParam).ToList();

                return listaCajero;
            }
        }

        /// <summary>
        /// Obtener el monto total de anticipo, siempre del mismo cajero.
        /// </summary>
        /// <param name="pNroHabilitacionCajero"></param>
        /// <param name="pCodSucursal"></param>
        /// <param name="pBs"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public decimal ObtenerMontoAnticiposDeCajero(int pNroHabilitacionCajero, string pCodSucursal, bool pBs, EVNETECEntities contexto)
        {
            // pBs selects the AnticipoBs column; otherwise AnticipoUs is summed. Both branches
            // filter by the same session number and branch code.
            if (pBs)
            {
                var query = string.Format(@"SELECT isnull(SUM(AnticipoBs), 0) AS AnticipoBs
	                        FROM SOLTENIX.CajerosAnticipos
	                        WHERE NroHabilitacionCajero = @intNRO_HABILITACION_CAJERO
	                        AND CodSucursal = @chrSuc
	                        GROUP BY CodSucursal, NroHabilitacionCajero");

                SqlParameter chrCUENTA_BANCARIA_ID = new SqlParameter("@intNRO_HABILITACION_CAJERO", pNroHabilitacionCajero);
                SqlParameter intTIPO_MONEDA_ID = new SqlParameter("@chrSuc", pCodSucursal);

                // The query groups by branch and session, so no matching advance rows yields no
                // row at all rather than a zero; FirstOrDefault then returns 0 in that case.
                decimal AnticipoBs = contexto.Database.SqlQuery<decimal>(query, chrCUENTA_BANCARIA_ID, intTIPO_MONEDA_ID).FirstOrDefault();

                return AnticipoBs;
            }

            else
            {
                var query = string.Format(@"SELECT isnull(SUM(AnticipoUs), 0) AS AnticipoUs
	                        FROM SOLTENIX.CajerosAnticipos
	                        WHERE NroHabilitacionCajero = @intNRO_HABILITACION_CAJERO
	                        AND CodSucursal = @chrSuc
	                        GROUP BY CodSucursal, NroHabilitacionCajero");

                SqlParameter chrCUENTA_BANCARIA_ID = new SqlParameter("@intNRO_HABILITACION_CAJERO", pNroHabilitacionCajero);
                SqlParameter intTIPO_MONEDA_ID = new SqlParameter("@chrSuc", pCodSucursal);

                decimal AnticipoUs = contexto.Database.SqlQuery<decimal>(query, chrCUENTA_BANCARIA_ID, intTIPO_MONEDA_ID).FirstOrDefault();

                return AnticipoUs;
            }
           
        }

        public List<CajeroHabilitadoDto> VerificaCajeroHabiltado(int pNroHabilitacionCajero, string pCodSucursal, EVNETECEntities contexto)
        {
            // The inner join with Personal drops any cashier row whose user has no matching staff
            // record.
            var query = contexto.Cajeros
                .Join(contexto.Personal,
                c => c.CodUsuarioCajero,
                pe => pe.CodUsuario,
                (c, pe) => new { Cajero = c, personal = pe })
                .Where(h => h.Cajero.NroHabilitacionCajero == pNroHabilitacionCajero && h.Cajero.CodSucursal == pCodSucursal && h.Cajero.Activo == true)
                .Select(s => new
                {
                    NroHabilitacionCajero = s.Cajero.NroHabilitacionCajero,
                    NombreCompleto = s.personal.Nombre.Trim() + " " + s.personal.Paterno.Trim() + " " + s.personal.Materno.Trim(),
                });
            List<CajeroHabilitadoDto> resultado = UtilFunciones.TransformarIQueryableADto<CajeroHabilitadoDto>(query).ToList();

            return resultado;
        }

        /// <summary>
        /// Open session (Activo and not Cerrado) of the user at the branch, one row per session,
        /// newest first.
        /// </summary>
        public DataTable ObtenerDatosDeCajero(string pCodUsuario, string pCodSucursal, EVNETECEntities contexto)
        {
            return ObtenerDatosDeCajero(c => c.CodUsuarioCajero == pCodUsuario && c.CodSucursal == pCodSucursal && c.Activo == true && c.Cerrado == false, contexto);
        }

        /// <summary>
        /// The session with that number at the branch, whatever its state.
        /// </summary>
        public DataTable ObtenerDatosDeCajero(int pNroHabilitacionCajero, string pCodSucursal, EVNETECEntities contexto)
        {
            return ObtenerDatosDeCajero(c => c.NroHabilitacionCajero == pNroHabilitacionCajero && c.CodSucursal == pCodSucursal, contexto);
        }

        /// <summary>
        /// Same list as the shift closing. pReconstruccion changes nothing here: elsewhere it only
        /// swaps the Temp invoice tables (FacturTemp, PagosQrTemp, TipoPagosOnLineTemp) for the
        /// final ones, and this query reads none of them. Both a current and a rebuilt closing list
        /// the closed sessions (Activo = 0, Cerrado = 1), the only ones with declared amounts.
        /// </summary>
        public List<CajerosParaCierreDeCajaDto> ObtenerCajerosParaCierreCaja(DateTime pfecha, bool pTurno, string pCodSucursal, bool pReconstruccion, EVNETECEntities contexto)
        {
            return new GestorCierreTurno().ObtenerCajerosParaCierreTurno(pfecha, pTurno, pCodSucursal, contexto);
        }

        /// <summary>
        /// Shared by both ObtenerDatosDeCajero overloads. The forms read NroHabilitacionCajero by
        /// position 1, so the column order must stay. The point of sale is a left join: a session
        /// with an empty or unknown CodPuntoDeVenta still comes back, with empty Descripcion and
        /// PuntoVenta (both hold the point of sale's name).
        /// </summary>
        private DataTable ObtenerDatosDeCajero(Expression<Func<Cajeros, bool>> pFiltro, EVNETECEntities contexto)
        {
            var query = from c in contexto.Cajeros.Where(pFiltro)
                        join pe in contexto.Personal on c.CodUsuarioCajero equals pe.CodUsuario
                        join pv in contexto.PuntoDeVenta on c.CodPuntoDeVenta equals pv.CodPuntoDeVenta into puntos
                        from pv in puntos.DefaultIfEmpty()
                        orderby c.FechaHora descending
                        select new
                        {
                            c.CodUsuarioCajero,
                            c.NroHabilitacionCajero,
                            NombreCompleto = pe.Nombre.Trim() + " " + pe.Paterno.Trim() + " " + pe.Materno.Trim(),
                            c.CodPuntoDeVenta,
                            Descripcion = pv.Descripcion ?? string.Empty,
                            PuntoVenta = (pv.Descripcion ?? string.Empty).Trim(),
                            c.Turno,
                            c.CotizCompra,
                            c.Terminal,
                            c.MontoInicio,
                            c.FechaHora,
                            c.AtencionMesa,
                            c.CodSucursal
                        };

            return UtilFunciones.ConvertirListaDataTable(query.ToList());
        }
    }
}
