/*
 * Reads contingency records for a branch directly from Sfe_Contingencias, and reads contingency
 * events through a stored procedure. Both methods map rows by column name onto result types, using
 * the caller's EVNETECEntities context.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using Soltenix.Poco;

namespace Soltenix.Gestor.Negocio
{
    public class GestorContingencia : IGestorContingencia
    {
        /// <summary>
        /// ContingenciaDto here is a generic type parameter, so rows map onto whatever type the
        /// caller supplies.
        /// </summary>
        public List<ContingenciaDto> ObtenerListaContingencia<ContingenciaDto>(string pSucursal, string pBusqueda, bool pActivo, EVNETECEntities contexto)
        {
            string Query = string.Empty;
            List<ContingenciaDto> lstContingencias = null;

            // With pActivo true, only rows with Activo = 1 are returned. With false, the other
            // query returns every contingency of the branch.
            if (pActivo == true)
            {
                Query = @"
                     SELECT [CodSucursal], [ContingenciaId], [CodigoCafc], [FechaVigencia], [FechaRegistro], [Activo] , [Inicio], [Final] 
		            FROM SOLTENIX.Sfe_Contingencias
		            WHERE CodSucursal = @pSucursal and (Activo = @pActivo or @pActivo = 0)
                ";
            }
            else
            {
                Query = @"
                     SELECT [CodSucursal], [ContingenciaId], [CodigoCafc], [FechaVigencia], [FechaRegistro], [Activo] , [Inicio], [Final] 
		            FROM SOLTENIX.Sfe_Contingencias
		            WHERE CodSucursal = @pSucursal  
                ";
            }
            
            var pSucursalDb = new SqlParameter("@pSucursal", pSucursal);
            // Sent with both queries. The unfiltered one does not reference it.
            var pActivoDb = new SqlParameter("@pActivo", pActivo);
            lstContingencias = contexto.Database.SqlQuery<ContingenciaDto>(Query, pSucursalDb, pActivoDb).ToList();
           
            return lstContingencias;
        }


        /// <summary>
        /// List de Evento de Fallo segun el pCodigoEvento
        /// </summary>
        public List<EventoContingenciaDto> ObtenerListaEventoContingencia(int pOpciones, bool pActivo, int pCodigoEvento, EVNETECEntities contexto)
        {
            try
            {
                string Query = string.Empty;
                List<EventoContingenciaDto> lstEventoContigencias = null;

                // The procedure gets the option number, the event code as text, and the active
                // flag, in that order.
                Query = @" exec [SOLTENIX].[spSfe_EventoContingenciasConsultas] @pOpciones, @pBusqueda, @pActivo";

                var pOpcioneDb = new SqlParameter("@pOpciones", pOpciones);
                var pBusquedaDb = new SqlParameter("@pBusqueda", pCodigoEvento.ToString());
                var pActivoDb = new SqlParameter("@pActivo", pActivo);

                lstEventoContigencias = contexto.Database.SqlQuery<EventoContingenciaDto>(Query, pOpcioneDb, pBusquedaDb, pActivoDb).ToList();

                return lstEventoContigencias;
            }
            catch (Exception e)
            {
                // Rethrows with the same message and keeps the original exception as the inner
                // one.
                throw new Exception(e.Message, e);
            }

        }
    }
}
