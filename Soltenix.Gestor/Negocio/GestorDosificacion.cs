/*
 * Reads dosage authorizations and income-law legends from the database and shapes them for
 * callers. The two generic readers run raw SQL through the Entity Framework context and map
 * columns onto whatever type the caller supplies. ObtieneDosificacionesActivos takes the current
 * time from the database server first. It then builds either joined dosage and legend rows or one
 * generated in-memory row, and returns both forms as a DataTable.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public class GestorDosificacion : IGestorDosificacion
    {
         /// <summary>
         /// The type argument is chosen by the caller, and SqlQuery fills its properties by
         /// matching column names in the selected rows.
         /// </summary>
         public List<DosificacionDto> ObtieneDosificaciones<DosificacionDto>(string pCodSucursal, EVNETECEntities contexto)
         {
            // The OR clause turns an empty branch code into "no filter", so passing "" returns
            // dosages for every branch.
            string sqlQ = @"SELECT * FROM SOLTENIX.Dosificacion WHERE CodSucursal = @chrCodsucursal OR @chrCodsucursal = ''";
             SqlParameter chrCodsucursal = new SqlParameter("chrCodsucursal", pCodSucursal);
             object[] parametros = { chrCodsucursal };
            
             List<DosificacionDto> result = contexto.Database.SqlQuery<DosificacionDto>(sqlQ, parametros).ToList();
             if (result != null)
             {
                 return result;
             }
             else
             {
                 return null;
             }
         }

         public List<LeyRentaDto> ObtieneLeyRenta<LeyRentaDto>(EVNETECEntities contexto)
        {
            // Reads every legend row with no filter, mapping columns onto the caller's type
            // argument.
            string sqlQ = @"SELECT * FROM [SOLTENIX].[LeyendaRenta] ";
            List<LeyRentaDto> result = contexto.Database.SqlQuery<LeyRentaDto>(sqlQ).ToList();
            return result;
        }
         /// <summary>
         /// Método que obtienes las dosificaciones que están activas de acuerdo a la fecha de expiración 
         /// y que el estado sea activo
         /// </summary>
         /// <param name="pCodSucursal">Se refiere al código de la sucursal</param>
         /// <param name="pManual">Recibo manual (True, False)</param>
         /// <param name="contexto">Datos del contexto</param>
         /// <returns></returns>
         public System.Data.DataTable ObtieneDosificacionesActivos(string pCodSucursal, bool pManual, EVNETECEntities contexto, bool pActivaSfe)
         {
            // Uses the database server's clock rather than the local machine's, so expiry checks
            // and generated values follow the server time.
            var fechaServidor = contexto.Database.SqlQuery<DateTime>("Select getdate()").First();
            // With pActivaSfe false, no expiry date is checked: only in-use rows with the
            // requested manual flag and exact branch code are returned.
            if (pActivaSfe == false)
            {
                    // The inner join drops any dosage whose CodLeyenda has no matching
                    // LeyendaRenta row, and it adds the legend text to each result.
                    var dosificacionesActivas = contexto.Dosificacion.Join(
                    contexto.LeyendaRenta,
                    d => d.CodLeyenda,
                    l => l.CodLeyenda,
                    (d, l) => new { d, l }).Where(h => h.d.EnUso == true && h.d.RManual == pManual
                          && h.d.CodSucursal == pCodSucursal)
                          .Select(h => new
                          {
                              h.d.NumAutorizacion,
                              h.d.Actual,
                              h.d.Final,
                              h.d.FechaExpiracion,
                              h.d.CodLeyenda,
                              h.d.Llave,
                              h.d.Sfc,
                              h.d.CodSucursal,
                              h.l.Leyenda,
                              h.d.Inicio
                          }).ToList();

                    return UtilFunciones.ConvertirListaDataTable(dosificacionesActivas);

                }
            else
            {
                // Manual receipts still come from stored dosages, but only those not yet expired
                // are kept.
                if (pManual)
                {
                    // Both dates are truncated to the day, so a dosage expiring today at 00:00
                    // still passes when the server time is 15:30 the same day.
                    var dosificacionesActivas = contexto.Dosificacion.Join(
                    contexto.LeyendaRenta,
                    d => d.CodLeyenda,
                    l => l.CodLeyenda,
                    (d, l) => new { d, l }).Where(h => h.d.EnUso == true && h.d.RManual == pManual
                           && h.d.CodSucursal == pCodSucursal
                           && DbFunctions.TruncateTime(h.d.FechaExpiracion) >= DbFunctions.TruncateTime(fechaServidor))
                           .Select(h => new
                           {
                               h.d.NumAutorizacion,
                               h.d.Actual,
                               h.d.Final,
                               h.d.FechaExpiracion,
                               h.d.CodLeyenda,
                               h.d.Llave,
                               h.d.Sfc,
                               h.d.CodSucursal,
                               h.l.Leyenda,
                               h.d.Inicio
                           }).ToList();

                    return UtilFunciones.ConvertirListaDataTable(dosificacionesActivas);
                }
                else
                {
                    // se retornará el NÚMERO DE AUTORIZACIÓN con el correlativo de 0 y con fecha de expiración del dì por 10 dias a mas
                    DosificacionActivaDto datos = new DosificacionActivaDto()
                    {
                        Actual = 0,
                        NumAutorizacion=fechaServidor.ToString("yyyyMMddHHmmss"),
                        CodLeyenda = "01",
                        CodSucursal = pCodSucursal,
                        FechaExpiracion = fechaServidor.AddDays(10),
                        Final = 0,
                        Inicio = 1,
                        Leyenda = "",
                        Llave = "",
                        Sfc = "1"
                    };
                    // The generated row is wrapped in a one-element list because
                    // ConvertirListaDataTable takes a list.
                    var datosCon = new List<DosificacionActivaDto>();
                    datosCon.Add(datos);

                    // This branch reads no dosage table: the single row carries a 14-digit server
                    // timestamp as its number and starts its count at 0.
                    return UtilFunciones.ConvertirListaDataTable(datosCon);
                }                
            }
         }
    }
}
