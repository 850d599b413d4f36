/*
 * Reads vale series and liberated vale references from the SOLTENIX schema with raw SQL on the
 * Entity Framework context, mapping each row onto the type the caller gives as the generic
 * argument. Each method runs one query and lists its result, with no state kept between calls.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public class GestorValesSeries : IGestorValesSeries
    {
        public List<ValesSeriesLista> ObtenerListaValesSeries<ValesSeriesLista>(EVNETECEntities contexto)
        {
            // Every row carries the constant parent code '0' and repeats its CodReferencia as
            // Referencia.
            List<ValesSeriesLista> ListaValesSeries = contexto.Database.SqlQuery<ValesSeriesLista>("SELECT '0' as CodReferenciaPadre, CodReferencia, CodReferencia as Referencia FROM SOLTENIX.ValesSeries").ToList();
            return ListaValesSeries;
        }

        public List<ValesSeriesDto> FiltrarValesSeries<ValesSeriesDto>(string pDescripcion, bool pListado, EVNETECEntities contexto)
        {
            var consulta = string.Empty;

            // When pListado is true, CodReferencia only has to contain the text, so "AB" matches
            // "XABY". Otherwise it must equal the text exactly. Either way the value is passed as
            // a SQL parameter.
            if (pListado)          
                consulta = @"SELECT * FROM SOLTENIX.ValesSeries WHERE CodReferencia LIKE '%' + @pDescripcion + '%'";            
            else            
                consulta = @"SELECT * FROM SOLTENIX.ValesSeries WHERE CodReferencia = @pDescripcion"; 

            SqlParameter sqlpDescripcion = new SqlParameter("pDescripcion", pDescripcion);
            var lstValesSeriesDto = contexto.Database.SqlQuery<ValesSeriesDto>(consulta, sqlpDescripcion).ToList();
            
            return lstValesSeriesDto;
        }

        public List<ValesLiberadoVigenteDto> FiltrarValesSeriesVigente<ValesLiberadoVigenteDto>(bool pfiltroProd, EVNETECEntities contexto)
        {
            List<ValesLiberadoVigenteDto> lista;
            // True keeps distinct references with valor 0 and false those with a nonzero valor, so
            // rows whose valor is NULL match neither.
            if (pfiltroProd)
                lista = contexto.Database.SqlQuery<ValesLiberadoVigenteDto>("SELECT DISTINCT(CodReferencia) as CodReferencia FROM  SOLTENIX.ValesLiberadosVigentes where valor = 0").ToList();
            else
                lista = contexto.Database.SqlQuery<ValesLiberadoVigenteDto>("SELECT DISTINCT(CodReferencia)as CodReferencia  FROM  SOLTENIX.ValesLiberadosVigentes where valor != 0").ToList();

            return lista;
        }
    }
}
