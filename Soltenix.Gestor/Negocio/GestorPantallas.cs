/*
 * Links products to the physical screens of points of sale, and reads, clears and updates the
 * comandas shown on a screen through SOLTENIX stored procedures. Each method works only on the
 * context the caller passes in and shares no state with the others.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public class GestorPantallas : IGestorPantallas
    {
        public List<PantallasPorProductoDto> ObtenerPantallasPorProducto(
            string pCodProducto, string pCodPuntoVenta, EVNETECEntities contexto)
        {
            // An empty string for either code turns that filter off, so passing "" for both
            // returns every product and screen pairing, while null is compared as a value.
            // Products reach screens through the shared printer code, and Distinct collapses
            // repeated combinations.
            var consulta = (from p in contexto.ProductosImpresora
                            join pp in contexto.PuntoDeVentaPantalla on p.CodImpresora equals pp.CodImpresora
                            where (p.CodTexto == pCodProducto || pCodProducto == string.Empty)
                            && (pp.CodPuntoDeVenta == pCodPuntoVenta || pCodPuntoVenta == string.Empty)
                            select new
                            {
                                p.NombreTexto,
                                p.CodTexto,
                                p.CodImpresora,
                                p.Grupo,
                                Pantalla = pp.PantallaFisica,
                                pp.CodPuntoDeVenta
                            }).Distinct();

            // The helper maps the anonymous rows onto PantallasPorProductoDto before the list is
            // built.
            List<PantallasPorProductoDto> listaPantallasProducto =
                UtilFunciones.TransformarIQueryableADto<PantallasPorProductoDto>(consulta).ToList();

            return listaPantallasProducto;
        }

        public ResultadoDto EliminaComandasenPantalla(EVNETECEntities contexto)
        {
            try
            {

                string query = "EXEC [SOLTENIX].[spEliminaComandasEnPantalla]";

                // First throws when the procedure returns no row. The catch rethrows any failure
                // as a new Exception that keeps the message and carries the original as its inner
                // exception.
                var result =  contexto.Database.SqlQuery<ResultadoDto>(   query).First();

                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
           
        }

        /// <summary>
        /// The type parameter is named ComandaPantallaDto, so inside this method that name means
        /// whatever type the caller supplies, and the procedure's columns are mapped onto it.
        /// </summary>
        public List<ComandaPantallaDto> ObtieneComandasenPantalla<ComandaPantallaDto>(
            string pPantalla, EVNETECEntities contexto)
        {
            string query = string.Empty;

            List<ComandaPantallaDto> listaComandasEnPantalla = null;

            query = "EXEC [SOLTENIX].[spObtieneComandasEnPantalla] @pPantalla";

            SqlParameter parametroPantalla = new SqlParameter("@pPantalla", pPantalla);

            listaComandasEnPantalla = contexto.Database.SqlQuery<ComandaPantallaDto>(
                query, parametroPantalla).ToList();



            return listaComandasEnPantalla;
        }

        public ResultadoDto ModificaComandasenPantalla(int pNumComanda, string ppantalla, int pfactura, EVNETECEntities contexto)
        {
            string query = string.Empty;

            // The text has no EXEC and SQL Server runs it because the procedure name is the first
            // statement of the batch, so putting anything before it would need EXEC added.
            query = string.Format(" [SOLTENIX].[spModificaComandasenPantalla] @pNumComanda, @ppantalla, @pfactura");

            SqlParameter parametroNumComanda = new SqlParameter("@pNumComanda", pNumComanda);
            SqlParameter parametroPantalla = new SqlParameter("@ppantalla", ppantalla);
            SqlParameter parametropfactura = new SqlParameter("@pfactura", pfactura);

            // First throws when the procedure returns no row, and here errors propagate without
            // being wrapped.
            var result = contexto.Database.SqlQuery<ResultadoDto>(query, 
                parametroNumComanda, parametroPantalla, parametropfactura).First();

            return result;
        }
    }
}
