/*
 * Reads the burger catalogue through the EVNETECEntities context passed into each call. It returns
 * a flat tree list, a search by name or exact code, the current highest code, and the active stock
 * products linked to one burger. The methods keep no state: each runs its own query and
 * materializes it with ToList before returning. HamburguesasDto is a method type parameter here,
 * not a fixed class, so rows map to whatever type the caller supplies.
 */
using Soltenix.Gestor.Interfaces.Inventarios;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Soltenix.Comun.Utils;

namespace Soltenix.Gestor.Negocio.Arboles
{
    public class GestorHamburguesas : IGestorHamburguesas
    {
        public List<HamburguesasDto> ObtenerListaHamburguesasArbol<HamburguesasDto>(EVNETECEntities contexto)
        {
            // Every row gets '0' as its parent code, so a tree control shows all burgers as
            // children of one root. CONCAT builds the label, e.g. code 5 and 'Clasica' give '5
            // Clasica'.
            List<HamburguesasDto> Item =  contexto.Database.SqlQuery<HamburguesasDto>("SELECT '0' as CodHamburguesaPadre, CodHamburguesa, CONCAT(CodHamburguesa, ' ' , Descripcion) as Descripcion FROM SOLTENIX.Hamburguesas").ToList();
            return Item;
        }

        public List<HamburguesasDto> FiltrarHamburguesasListado<HamburguesasDto>(string pDescripcion, bool pListado, EVNETECEntities contexto)
        {
            string SQLComando = String.Empty;

            // When true, Descripcion is matched as a substring, so an empty text matches every row
            // with a non-null description. When false, the same parameter is compared for equality
            // with CodHamburguesa.
            if (pListado)
                SQLComando = "SELECT * FROM SOLTENIX.Hamburguesas WHERE Descripcion LIKE '%' + @pDescripcion + '%'";
            else
                SQLComando = "SELECT * FROM SOLTENIX.Hamburguesas WHERE CodHamburguesa = @pDescripcion ";

            SqlParameter pDesc = new SqlParameter("pDescripcion", pDescripcion);
            List<HamburguesasDto> Item =  contexto.Database.SqlQuery<HamburguesasDto>(SQLComando, pDesc).ToList();
            return Item;
        }

        public string ObtieneCodigoHamburguesa(EVNETECEntities contexto)
        {
            string CodHamburguesa = "00";

            // An empty table leaves "00". Otherwise the highest existing code is returned as text,
            // not the next free one.
            if (contexto.Hamburguesas.ToList().Count > 0)
            {
                contexto.Hamburguesas.Max(x => x.CodHamburguesa);
            }

            if (contexto.Hamburguesas.ToList().Count > 0)
            {
                CodHamburguesa = contexto.Hamburguesas.Max(x => x.CodHamburguesa).ToString();
            }

            return CodHamburguesa;

        }

        public DataTable ObtenerProductosPorHamburguesa(int pCodHamburguesa, EVNETECEntities contexto)
        {
             
            // The inner join keeps only products whose StockProducto row is marked active. The
            // anonymous rows are listed first and then turned into a table with CodProducto and
            // Articulo columns by the ConvertirListaDataTable extension.
            DataTable dtListado = (from p in contexto.ProductosHamburguesa join 
                                   s in contexto.StockProducto on p.CodProducto equals s.CodProducto
                                   where p.CodHamburguesa == pCodHamburguesa
                                   && s.Activo == true
                                   select new
                                   {
                                       CodProducto = s.CodProducto,
                                       Articulo = s.Articulo
                                   }).ToList().ConvertirListaDataTable();

            return dtListado;
        }
    }
}
