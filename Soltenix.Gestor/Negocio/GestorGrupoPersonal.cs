/*
 * Reads staff group records through the EVNETECEntities context given to each method. Raw SQL
 * fills row types chosen by the caller, matching columns to properties by name, and a LINQ Max
 * supplies the code.
 */
using System.Collections.Generic;
using System.Linq;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Gestor.Interfaces;

namespace Soltenix.Gestor.Negocio
{
    public class GestorGrupoPersonal : IGestorGrupoPersonal
    {
        public List<GrupoPersonalDto> FiltrarDatosGrupoPersonal<GrupoPersonalDto>(string pDescripcion, bool pListado, EVNETECEntities contexto)
        {
            string query = string.Empty;
            // A true pListado searches Descripcion and a false one searches CodGrupoPersonal, and
            // the text may appear anywhere in the column.
            if (pListado)
                query = "SELECT * FROM SOLTENIX.GrupoPersonal WHERE Descripcion LIKE '%' + @pDescripcion + '%'";
            else
                query = "SELECT * FROM SOLTENIX.GrupoPersonal WHERE CodGrupoPersonal LIKE '%' + @pDescripcion + '%'";

            var paramDescripcion = new System.Data.SqlClient.SqlParameter("pDescripcion", pDescripcion);

            List<GrupoPersonalDto> lista = contexto.Database.
                                SqlQuery<GrupoPersonalDto>(query, paramDescripcion)
                                .ToList();
            return lista;
        }

        public string ObtenerCodigo(EVNETECEntities contexto)
        {
            // This is the highest existing code in text order, returned unchanged. An empty table
            // gives null, and then 01 is returned.
            var codigo = contexto.GrupoPersonal.Max(x => x.CodGrupoPersonal);

            if (codigo != null)
            {
                return codigo;
            }
            return "01";
        }

        public List<GrupoPersonalLista> ObtieneListaGrupoPersonal<GrupoPersonalLista>(EVNETECEntities contexto)
        {
            // Each row gets the parent code '0' and a description prefixed with its code, as in
            // the discount list.
            List<GrupoPersonalLista> listaGrupoPersonal = contexto.Database.SqlQuery<GrupoPersonalLista>(
                "SELECT '0' as CodGrupoPersonalPadre, CodGrupoPersonal, CodGrupoPersonal + ' ' + Descripcion as Descripcion FROM SOLTENIX.GrupoPersonal").ToList();
            return listaGrupoPersonal;
        }
    }
}
