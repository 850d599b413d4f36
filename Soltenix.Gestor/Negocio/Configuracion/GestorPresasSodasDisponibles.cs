/*
 * Reads configuration lists for portions and sodas from the SOLTENIX schema through raw SQL on the
 * caller's context. Each result column is mapped onto the same-named property of the target DTO.
 * Every method runs its query and materializes it with ToList before returning, so the context
 * only needs to stay open during the call. None of the methods write data or keep state between
 * calls.
 */
using Soltenix.Gestor.Interfaces.Configuracion;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Configuracion;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio.Configuracion
{
    public class GestorPresasSodasDisponibles : IGestorPresasSodasDisponibles
    {
        /// <summary>
        /// Método que retorna lista de presas disponibles
        /// </summary>
        /// <returns></returns>
        public List<PresasDisponiblesDto> ObtenerPresasDsiponibles(EVNETECEntities contexto)
        {
            var query = "SELECT * FROM SOLTENIX.PresasDisponibles";

            var result = contexto.Database.SqlQuery<PresasDisponiblesDto>(query).ToList();

            return result;
        }
        /// <summary>
        /// Método que retorna lista de sodas disponiobles
        /// </summary>
        /// <returns></returns>
        public List<SodasDisponiblesDto> ObtenerSodasDsiponibles(EVNETECEntities contexto)
        {
            var query = "SELECT * FROM SOLTENIX.SodasDisponibles";

            var result = contexto.Database.SqlQuery<SodasDisponiblesDto>(query).ToList();

            return result;
        }

        public List<ProductosNroSodasDto> ObtieneProductosNroSodas(EVNETECEntities contexto)
        {
            // The inner join keeps only sodas-count entries whose product code also exists in
            // StockProducto, and adds that product's Articulo name.
            var query = @"SELECT P.CodProducto, P.NroSodas, P.Activo, S.Articulo FROM [SOLTENIX].[ProductosNroSodas] P
		                    INNER JOIN SOLTENIX.StockProducto S ON P.CodProducto = S.CodProducto";

            var result = contexto.Database.SqlQuery<ProductosNroSodasDto>(query).ToList();

            return result;
        }

        public List<StockLista> ObtenerProductosSinAsignacionNroSodas(EVNETECEntities contexto)
        {
            // Selects active stock products whose code is exactly six characters and that have no
            // entry in ProductosNroSodas yet, ordered by name. The empty CodProductoPadre and
            // CodSap columns only fill out the StockLista shape.
            var query = @" select '' as CodProductoPadre, CodProducto, Articulo, '' as CodSap from soltenix.StockProducto 
	                            where len(CodProducto) = 6 and activo = 1 
	                            and CodProducto not in (select CodProducto from soltenix.ProductosNroSodas) order by Articulo ";

            var result = contexto.Database.SqlQuery<StockLista>(query).ToList();

            return result;
        }

        public List<ProductosImpresoraDto> ObtenerProductosImpresorasActivosPorIdImpresora(int pCodImpresora, EVNETECEntities contexto)
        {
            // Printer products are matched to stock by CodTexto, so a row is returned only when
            // its stock product is active.
            var query = @" SELECT p.*
                              FROM [SOLTENIX].[ProductosImpresora] p
                            inner join SOLTENIX.StockProducto s
                            on p.CodTexto = s.CodProducto
                            where CodImpresora = @pCodImpresora and s.Activo = 1 ";
            // The printer code is passed as a parameter rather than written into the SQL text.
            SqlParameter impresora = new SqlParameter("@pCodImpresora", pCodImpresora);

            var result = contexto.Database.SqlQuery<ProductosImpresoraDto>(query, impresora).ToList();

            return result;
        }
    }
}
