/*
 * Reads zone data from an Entity Framework context that each caller passes in, either with LINQ
 * over the Zona, ZonaCosto and Direcciones sets or with raw SQL run through Database.SqlQuery. The
 * class holds no state, so every method depends only on its arguments and the context. Results
 * come back as typed lists, single entities or DTOs, or as DataTables that
 * UtilFunciones.ConvertirListaDataTable builds from anonymous projections.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Configuracion;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public class GestorZonas : IGestorZonas
    {
        /// <summary>
        /// Loads every Zona row into memory with no Activo filter. Each entry gets CodZonaPadre set
        /// to 0 and a description prefixed with its code, so zone 5 "Centro" becomes "5 Centro".
        /// </summary>
        public List<ZonasLista> ObtenerListaZonas(EVNETECEntities contexto)
        {
            var listaZonas = new List<ZonasLista>();

            foreach (var result in ((EVNETECEntities)contexto).Zona.ToList())
            {
                listaZonas.Add(new ZonasLista { CodZonaPadre = 0, CodZona = result.CodZona, Descripcion = result.CodZona + " " + result.Descripcion});
            }

           

            return listaZonas;
        } 

        /// <summary>
        /// The type parameter named ZonasLista hides the model class of the same name, so rows map
        /// onto whatever type the caller supplies. Unlike ObtenerListaZonas, Descripcion keeps no
        /// code prefix.
        /// </summary>
        public List<ZonasLista> ObtenerListaZonas2<ZonasLista>(EVNETECEntities contexto)
        {
            var listaZonas = ((EVNETECEntities)contexto).Database.SqlQuery<ZonasLista>(@"SELECT 0 as CodZonaPadre, CodZona, Descripcion
                                            FROM SOLTENIX.Zona").ToList();

           

            return listaZonas;
        }

        /// <summary>
        /// Here too the type parameter ZonasDto hides the class of that name, and the caller picks
        /// the row type.
        /// </summary>
        public List<ZonasDto> FistrarDatosZonas<ZonasDto>(string pDescripcion, bool pListado, EVNETECEntities contexto)
        {
            var query = string.Empty;

            // With pListado true the text is matched as a substring of Descripcion. Otherwise SQL
            // casts it to int and matches CodZona, so "12" returns zone 12 and non-numeric text
            // fails in the cast.
            if (pListado)
                query = "SELECT * FROM SOLTENIX.Zona WHERE Descripcion LIKE '%' + @pDescripcion + '%'";
            else
                query = "SELECT * FROM SOLTENIX.Zona WHERE CodZona = Cast( @pDescripcion as int) ";

            var sqlParams = new SqlParameter("pDescripcion", pDescripcion);

            var listaValesSeries = ((EVNETECEntities)contexto).Database.SqlQuery<ZonasDto>(query, sqlParams).ToList();
            return listaValesSeries;
        }

        public List<SucursalZonaLista> ObtieneSucursalZonas(string pCodSucursal, EVNETECEntities contexto)
        {
            // The first branch gives active zones that have no cost row for the branch, with costo
            // 0 and existe 0. The second gives the branch's cost rows with existe 1. The left join
            // keeps cost rows whose zone is missing, and those rows have a null descripcion.
            var query = @"Select cod_zona, descripcion, 0 as costo, 0 as existe From soltenix.zona
	                                        Where activo = 1 
	                                        and cod_zona not in 
	                                        (Select cod_zona From soltenix.zona_costo Where cod_Sucursal = @pCodSucursal) 
	                                        Union
	                                        Select a.cod_zona, b.descripcion, a.costo, 1 as existe From soltenix.zona_costo a
	                                        left join soltenix.zona b On a.cod_zona = b.cod_zona
	                                        Where cod_Sucursal = @pCodSucursal order by cod_zona";

            // A null code is sent as DBNull, so cod_Sucursal = NULL matches nothing. The NOT IN
            // subquery is then empty, and every active zone comes back with existe 0.
            var sqlParams = new SqlParameter("pCodSucursal", (object)pCodSucursal ?? DBNull.Value);

            var lista = ((EVNETECEntities)contexto).Database.SqlQuery<SucursalZonaLista>(query, sqlParams).ToList();
            return lista;
        }

        public DataTable ObtenerZonas(string pCodSucursal, EVNETECEntities contexto)
        {
            // Only the four projected fields become DataTable columns.
            var result2 = (from b in ((EVNETECEntities)contexto).Zona
                           where
                               b.Activo == true && b.CodSucursal == pCodSucursal
                           select new
                           {
                               b.CodZona,
                               b.Descripcion,
                               b.Activo,
                               b.CodSucursal
                           }).ToList();

            //linq->dataset->datatable
            DataTable result = UtilFunciones.ConvertirListaDataTable(result2);

            return result;
        }

        public ZonasDto ObtenerZonaPorId(int pCodZona, EVNETECEntities contexto)
        {
            var zona = from d in ((EVNETECEntities)contexto).Zona
                       where
                           d.CodZona == pCodZona
                       select new
                           {
                               d.CodZona,
                               d.Descripcion,
                               d.CodSucursal,
                               d.Revisado,
                               d.FechaHoraRegistro,
                               d.Activo
                           };
            // Returns null when no zone has that code.
            return UtilFunciones.TransformarIQueryableADto<ZonasDto>(zona).FirstOrDefault();
        }

        public ZonaCosto  ObtenerZonaCostoPorId(string pCodSucursal, int pCodZona, EVNETECEntities contexto)
        {
            // Null when this branch has no cost row for the zone.
            ZonaCosto result = ((EVNETECEntities)contexto).ZonaCosto.Where(z => z.CodSucursal == pCodSucursal && z.CodZona == pCodZona).FirstOrDefault();            

            return result ;
        }

        public DataTable ObtenerZonasPorNombre(string pCodSucursal, string pDescripcion, EVNETECEntities contexto)
        {
            // Ignores case and trailing spaces but not leading ones. Inactive zones are included.
            var result2 = (from d in contexto.Zona
                           where 
                               d.Descripcion.TrimEnd().ToUpper() == pDescripcion.TrimEnd().ToUpper()
                               && d.CodSucursal == pCodSucursal
                           select new
                           {
                               d.CodZona,
                               d.Descripcion,
                               d.Activo,
                               d.CodSucursal
                           }).ToList();

            DataTable result = UtilFunciones.ConvertirListaDataTable(result2);

            return result;
        }

        public DataTable ObtenerDirecciones(string pCodSucursal, string pCodDelivery, EVNETECEntities contexto)
        {
            // The inner join drops addresses whose zone is absent. Rows are limited to this
            // delivery's addresses in active zones of the branch.
            var result1 = (from d in contexto.Direcciones
                         join z in contexto.Zona
                         on d.CodZona equals z.CodZona 
                         where z.Activo == true && z.CodSucursal == pCodSucursal && d.CodDelivery == pCodDelivery
                         select new { d.DireccionDeliveryId, d.Descripcion, z.CodZona, z.CodSucursal }).ToList();

            //linq->dataset->datatable
            DataTable result = UtilFunciones.ConvertirListaDataTable(result1);

           return result;
        }
    }
}
