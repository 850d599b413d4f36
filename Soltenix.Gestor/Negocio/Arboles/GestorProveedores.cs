/*
 * Lists and searches suppliers in SOLTENIX.Proveedores and reads their highest code. Each method
 * runs raw SQL on the context it is given and keeps no state.
 */
using Soltenix.Comun.Utils;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Soltenix.Gestor.Interfaces.Arboles;

namespace Soltenix.Gestor.Negocio.Arboles
{
    public class GestorProveedores : IGestorProveedor
    {
        public List<ProveedoresLista> ObtenerListaProveedores<ProveedoresLista>(EVNETECEntities contexto)
        {
            // Parent '0' on every row makes a flat tree whose label is the code, a space and the
            // supplier name.
            List<ProveedoresLista> Item =  contexto.Database.SqlQuery<ProveedoresLista>("SELECT '0' as CodProveedorPadre, CodProveedor, CodProveedor + ' ' + NombreProveedor as NombreProveedor FROM SOLTENIX.Proveedores").ToList();
            return Item;
        }

        public List<ProveedoresDto> FiltrarProveedores<ProveedoresDto>(string pDescripcion, bool pListado, EVNETECEntities contexto)
        {
            string SQLComando = string.Empty;

            // Both modes match a substring: true searches NombreProveedor, false searches
            // CodProveedor. So a code of '01' also finds '0101' or '0010'.
            if (pListado)
                SQLComando = "SELECT * FROM SOLTENIX.Proveedores WHERE NombreProveedor LIKE '%' + @pDescripcion + '%'";
            else
                SQLComando = "SELECT * FROM SOLTENIX.Proveedores WHERE CodProveedor LIKE '%' + @pDescripcion + '%'";

            SqlParameter pDesc = new SqlParameter("pDescripcion", pDescripcion);
            List<ProveedoresDto> Item = contexto.Database.SqlQuery<ProveedoresDto>(SQLComando, pDesc).ToList();
            return Item;
        }

        public string ObtieneCodigoProveedor(EVNETECEntities contexto)
        {
            string Item = "0000";
            // An empty table gives a null maximum and so the default "0000". Otherwise the highest
            // code by text ordering is returned unchanged, not incremented.
            if (contexto.Proveedores.Max(x => x.CodProveedor) != null)
            {
                Item = contexto.Proveedores.Max(x => x.CodProveedor);
            }

            return Item;
        }

    }
}
