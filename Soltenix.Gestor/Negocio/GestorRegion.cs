/*
 * Lists, searches and numbers regions in SOLTENIX.Regiones through the EVNETECEntities context the
 * caller passes in. The integer IdRegion is turned into text for display and search results.
 */
using System.Collections.Generic;
using System.Linq;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Gestor.Interfaces;


namespace Soltenix.Gestor.Negocio
{
    public class GestorRegion : IGestorRegion
    {
        public List<RegionesLista> ObtenerListaRegiones<RegionesLista>(EVNETECEntities contexto)
        {
            // IdRegion is cast to varchar(2), so region 5 named 'Norte' gives IdRegion '5' and
            // NombreRegion '5 Norte'. Every row gets parent '0'.
            List<RegionesLista> lista = contexto.Database.SqlQuery<RegionesLista>(@"SELECT '0' as IdRegionPadre, cast(IdRegion as varchar(2)) as IdRegion, 
                        cast(IdRegion as varchar(2)) + ' ' + NombreRegion as NombreRegion FROM SOLTENIX.Regiones").ToList();

            return lista;
        }
        public List<RegionesDto> FiltrarRegiones<RegionesDto>(string pDescripcion, bool pListado,EVNETECEntities contexto)
        {
            string sql = string.Empty;

            // When pListado is true, names are matched by substring. When it is false, the text is
            // compared with the integer IdRegion, so SQL Server converts the text and the query
            // fails on non-numeric input.
            if (pListado)
                sql = "SELECT cast(IdRegion as varchar(3)) as IdRegion, NombreRegion, Activo  \r\n                            FROM SOLTENIX.Regiones WHERE NombreRegion LIKE '%' + @pDescripcion + '%'";
            else
                sql = "SELECT cast(IdRegion as varchar(3)) as IdRegion, NombreRegion, Activo " +
                    "\r\n                            FROM SOLTENIX.Regiones WHERE IdRegion = @pDescripcion ";

            System.Data.SqlClient.SqlParameter pesquisa = new System.Data.SqlClient.SqlParameter("pDescripcion", pDescripcion);

            object[] paramentros = new object[] { pesquisa };

            List<RegionesDto> lista = contexto.Database.SqlQuery<RegionesDto>(sql, paramentros).ToList();

            return lista;
        }
        public int ObtieneCodigoRegiones(EVNETECEntities contexto)
        {
            int codigo = 0;

            // Any guards Max, which has no value to return on an empty table. With no regions, the
            // result stays 0.
            if (contexto.Regiones.Any())
            {
                codigo = contexto.Regiones.Max(x => x.IdRegion);
            }
            return codigo;
        }
    }
}
