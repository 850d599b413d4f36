using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Negocio
{
    /// <summary>
    /// Gestiona la anulación y reemplazo de facturas
    /// </summary>
    public class GestorAnulacionFactura : IGestorAnulacionFactura
    {


        /// <summary>
        /// Obtiene los datos de la factura para realizar la anulación
        /// </summary>
        /// <returns></returns>
        public List<SfeFacturaParaAnularDto> ObtenerDatosFactura(string pNumAutorizacion, int pFactura, string pCodSucursal, EVNETECEntities contexto)
        {
            //Busquedas desde [Sfe_FacturasAnuladasKraken] y [Sfe_FacturasAnuladasKrakenDetalle]
            #region listado de Opciones
            //Opciones
            //Opcion 1 -> busqueda por fecha, nro factura y codsucursal
            //Opcion 2 -> busqueda por nro factura de la tabla [Sfe_FacturasAnuladasKruken] en procesado False
            //Opcion 3 -> busqueda de los item de la Factura en la tabla [Sfe_FacturasAnuladasKrakenDetalle]
            //Opcion 4 -> busqueda desde SOLTENIX.facturcaja por Fecha
            //Opcion 5 -> Busqueda de todas las facturas de la tabla Sfe_FacturasAnuladasKraken
            //Opcion 6 -> Busqueda desde la tabla Sfe_Factura por NumAutorizacion y factura
            #endregion

            var CadenaBusqueda = pNumAutorizacion + "|" + pFactura.ToString() + "|" + pCodSucursal;

            // Option 6 looks up by authorization number and invoice. The search string is
            // "authorization|invoice|branch" with no trimming, so stray spaces in pNumAutorizacion
            // reach the procedure unchanged.
            string Query = string.Format("exec [SOLTENIX].[spFacturasParaAnularConsultas] @pOpciones, @pBusqueda");

            var optionDb = new SqlParameter("@pOpciones", 6);
            var cadenaDb = new SqlParameter("@pBusqueda", CadenaBusqueda);

            List<SfeFacturaParaAnularDto> value = contexto.Database.SqlQuery<SfeFacturaParaAnularDto>(Query, optionDb, cadenaDb).ToList();
            return value;

        }


        /// <summary>
        /// Runs the same option 6 query as ObtenerDatosFactura; only the result columns bound to
        /// DatosFacturaTurnoAnteriorDto are kept.
        /// </summary>
        public List<DatosFacturaTurnoAnteriorDto> ObtenerDatosTurnoAnterior(string pNumAutorizacion, int pFactura, string pCodSucursal, EVNETECEntities contexto)
        {
            string Query = string.Format("exec [SOLTENIX].[spFacturasParaAnularConsultas] @pOpciones, @pBusqueda");
           
            // Unlike ObtenerDatosFactura, the authorization number is trimmed here. The same
            // option 6 call is then mapped to a different DTO. A null pNumAutorizacion throws
            // here.
            var CadenaBusqueda = pNumAutorizacion.Trim() + "|" + pFactura.ToString() + "|" + pCodSucursal;
            var optionDb = new SqlParameter("@pOpciones", 6);
            var cadenaDb = new SqlParameter("@pBusqueda", CadenaBusqueda);

            List<DatosFacturaTurnoAnteriorDto> value = contexto.Database.SqlQuery<DatosFacturaTurnoAnteriorDto>(Query, optionDb, cadenaDb).ToList();
            return value;
        }

        /// <summary>
        /// Obtiene los datos de la factura por fecha cuando se realizar una busqueda en SIAT
        /// </summary>
        /// <param name="pFecha"></param>
        /// <param name="pFactura"></param>
        /// <param name="pCodSucursal"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public List<SfeFacturaParaAnularDto> ObtenerDatosFacturaSfe(DateTime pFecha, int pFactura, string pCodSucursal, EVNETECEntities contexto)
        {
            //Busquedas desde [Sfe_Facturas]
            #region listado de Opciones
            //Opciones
            //Opcion 1 -> busqueda por fecha, nro factura y codsucursal de la tabla Sfe_Facturas
            #endregion

            var pCadenaBusqueda = pFecha.ToString("yyyy-MM-dd") + "|" + pFactura.ToString() + "|" + pCodSucursal;
            string Query = string.Format("exec [SOLTENIX].[spFacturasParaAnularConsultas] @pOpciones, @pBusqueda");
            // Option 1 expects "yyyy-MM-dd|invoice|branch". The date is formatted explicitly, so
            // the current culture does not change the string.
            var optionDb = new SqlParameter("@pOpciones", 1);
            var cadenaDb = new SqlParameter("@pBusqueda", pCadenaBusqueda);

            List<SfeFacturaParaAnularDto> value = contexto.Database.SqlQuery<SfeFacturaParaAnularDto>(Query, optionDb, cadenaDb).ToList();

            return value;
        }

        public List<Sfe_FacturasAnuladasKrakenDto> ObtenerSfe_FacturasAnuladasKraken(EVNETECEntities contexto)
        {
            #region listado de Opciones
            //Opciones
            //Opcion 5 -> busqueda datos de la tabla Sfe_FacturasAnuladasKraken
            #endregion

            string Query = string.Format("exec [SOLTENIX].[spFacturasParaAnularConsultas] @pOpciones, @pBusqueda");
            // Option 5 lists the whole table and ignores the search value, but the procedure still
            // needs @pBusqueda, so an empty string is sent.
            var optionDb = new SqlParameter("@pOpciones", 5);
            var cadenaDb = new SqlParameter("@pBusqueda", "");

            List<Sfe_FacturasAnuladasKrakenDto> value = contexto.Database.SqlQuery<Sfe_FacturasAnuladasKrakenDto>(Query, optionDb, cadenaDb).ToList();

            return value;
        }

        public ResultadoDto ValidarFacturaManual(int pFactura, string pNumAutorizacion, EVNETECEntities contexto)
        {
            #region listado de Opciones
            //Opciones
            //Opcion 6 -> busqueda por datos Factura y NumAutorizacion de la tabla [Sfe_Facturas]
            #endregion
            try
            {
                // The order here is "invoice|authorization" with no branch, which is the reverse
                // of the other option 6 callers. The procedure must split it to match.
                var pCadenaBusqueda = pFactura.ToString() + "|" + pNumAutorizacion;
                string Query = string.Format("exec [SOLTENIX].[spFacturasParaAnularConsultas] @pOpciones, @pBusqueda");
                var optionDb = new SqlParameter("@pOpciones", 6);
                var cadenaDb = new SqlParameter("@pBusqueda", pCadenaBusqueda);

                // Only the first row is read. The result is null when the procedure returns no
                // rows.
                var value = contexto.Database.SqlQuery<ResultadoDto>(Query, optionDb, cadenaDb).FirstOrDefault();

                return value;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
        }
        public List<SfeFacturaParaAnularDto> ObtenerDatosFacturaSfeCentral(DateTime pFecha, int pFactura, string pCodSucursal, EVNETECEntities contexto)
        {
            #region listado de Opciones
            //Opciones
            //Opcion 4 -> busqueda por fecha, nro factura y codsucursal
            #endregion

            var pCadenaBusqueda = pFecha.ToString("yyyy-MM-dd") + "|" + pFactura.ToString() + "|" + pCodSucursal;
            string Query = string.Format("exec [SOLTENIX].[spFacturasParaAnularConsultas] @pOpciones, @pBusqueda");
            // Option 4 uses the same "yyyy-MM-dd|invoice|branch" string as option 1, but searches
            // the central invoice source.
            var optionDb = new SqlParameter("@pOpciones", 4);
            var cadenaDb = new SqlParameter("@pBusqueda", pCadenaBusqueda);

            List<SfeFacturaParaAnularDto> value = contexto.Database.SqlQuery<SfeFacturaParaAnularDto>(Query, optionDb, cadenaDb).ToList();

            return value;
        }


    }
}
