/*
 * Reads branch rows from the SOLTENIX.Sucursales and DatosSucursal tables through the
 * EVNETECEntities context passed to each method; no method keeps the context. Text searches and
 * list feeds run raw SQL through Database.SqlQuery, which maps columns by name onto a type the
 * caller picks. The code lookup, the full branch list and the extra-data lookup use the context's
 * entity sets instead. The list queries give every row a fixed parent code: '0' for the flat list,
 * and '1' or '2' for the consolidated and branch-only lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using System.Data.SqlClient;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Configuracion;

namespace Soltenix.Gestor.Negocio
{
    public class GestorSucursal : IGestorSucursal
    {
        /// <summary>
        /// pBusqueda picks the column searched: true searches NombreSucursal, false searches
        /// CodSucursal. SucursalDto is a type parameter here, so columns map onto whatever type the
        /// caller supplies.
        /// </summary>
        public List<SucursalDto> FiltrarDatosSucursal<SucursalDto>(string pSucursal, bool pBusqueda, Soltenix.Poco.Entity_Manager.EVNETECEntities contexto)
        {
            string SQLString = string.Empty;
            if (pBusqueda)
                SQLString = "SELECT * FROM SOLTENIX.Sucursales WHERE NombreSucursal LIKE '%' + @pDescripcion + '%' or ''=' + @pDescripcion +' ";
            else
                SQLString = "SELECT * FROM SOLTENIX.Sucursales WHERE CodSucursal LIKE '%' + @pDescripcion + '%' ";

            // The search text goes in as parameter @pDescripcion and is wrapped in % wildcards
            // inside the SQL, so 'ent' matches any value containing 'ent'.
            SqlParameter pDescripcion = new SqlParameter("pDescripcion", pSucursal);
            object[] parametersSql = { pDescripcion };
            List<SucursalDto> listaSQL = contexto.Database.SqlQuery<SucursalDto>(SQLString, parametersSql).ToList();
            return listaSQL;
        }

        /// <summary>
		/// Obtiene la lista de sucursales
		/// </summary>
		/// <param name="contexto">Contexto de BD</param>
		/// <returns>Lista Sucursales</returns>
		public List<SucursalLista> ObtenerListaSucursales<SucursalLista>(Soltenix.Poco.Entity_Manager.EVNETECEntities contexto)
        {
            // Each row gets the constant parent '0' and a label made of the code, a space and the
            // name, so code '01' with name 'Centro' becomes '01 Centro'.
            List<SucursalLista> listaSQL = contexto.Database.SqlQuery<SucursalLista>(String.Format("SELECT '0' as CodSucursalPadre, CodSucursal, CodSucursal + ' ' + NombreSucursal as NombreSucursal FROM SOLTENIX.Sucursales")).ToList();
            return listaSQL;
        }

        public string ObtieneCodigoSucursal(Soltenix.Poco.Entity_Manager.EVNETECEntities contexto)
        {
            string valor = "00";

            // Max compares codes as strings, so from '02' and '10' it returns '10'. On an empty
            // table it yields null and the default '00' is kept. When a value exists, the query
            // runs a second time to read it.
            if (contexto.Sucursales.Max(x => x.CodSucursal) != null)
            {
                valor = contexto.Sucursales.Max(x => x.CodSucursal);
            }

            return valor;
        }

        public List<SucursalDto> ObtieneSucursales(Soltenix.Poco.Entity_Manager.EVNETECEntities contexto)
        {
            List<SucursalDto> listadto = new List<SucursalDto>();

            // Loads the whole table into memory, then copies each entity into a new DTO.
            var listaSucursal = contexto.Sucursales.ToList();
            foreach (Sucursales suc in listaSucursal)
            {
                listadto.Add(new SucursalDto()
                {
                    CodTipoRest = suc.CodTipoRest
                    ,
                    CodSucursal = suc.CodSucursal.Trim()
                    ,
                    NombreSucursal = suc.NombreSucursal
                    ,
                    Activo = suc.Activo,
                    Direccion = suc.Direccion,
                    Servidor = suc.Servidor,
                    SucII = suc.SucII,
                    IdRegion = suc.IdRegion,
                    NroSillas = suc.NroSillas,
                    Telefono = suc.Telefono
                });
            }
            return listadto;
        }

        public DatosSucursalDto ObtieneAdicionalesDatosSucursal(string pCodSucursal, Soltenix.Poco.Entity_Manager.EVNETECEntities contexto)
        {
            // FirstOrDefault returns null when no row matches this code, and then an empty DTO
            // is returned.
            var data = contexto.DatosSucursal.Where(d => d.CodSucursal == pCodSucursal).FirstOrDefault();

            DatosSucursalDto dtoSucursal = new DatosSucursalDto();
            if (data == null)
                return dtoSucursal;
            dtoSucursal.CodSucursal = data.CodSucursal;
            dtoSucursal.Correo1 = data.Correo1;
            dtoSucursal.Correo2 = data.Correo2;

            return dtoSucursal;
        }

        public List<SucursalLista> ObtieneSucursalesConsolidado(Soltenix.Poco.Entity_Manager.EVNETECEntities contexto)
        {
            // Every branch except '00' gets parent '2'. One extra row is added with parent '1',
            // code '-1' and name 'CONSOLIDADO'. Ordering by the first column puts that row first,
            // followed by the branches sorted by name.
            var SQLString = string.Format(@"Select '2' CodSucursalPadre, CodSucursal,NombreSucursal
                                        FROM [SOLTENIX].[SUCURSALES] WHERE CodSucursal <> '00' 
                                        UNION ALL 
                                        select '1' CodSucursalPadre, '-1', 'CONSOLIDADO'
	    
                                        ORDER BY 1, NombreSucursal ASC");

            List<SucursalLista> lista = contexto.Database.SqlQuery<SucursalLista>(SQLString).ToList();
            return lista;
        }

		        public List<SucursalLista> ObtieneSucursalesSinCentral(Soltenix.Poco.Entity_Manager.EVNETECEntities contexto)
		        {
			            // Returns the same branch rows as ObtieneSucursalesConsolidado, still
			            // leaving out '00', but without the consolidated row.
			            var SQLString = string.Format(@"Select '2' CodSucursalPadre, CodSucursal,NombreSucursal
                                        FROM [SOLTENIX].[SUCURSALES] WHERE CodSucursal <> '00'                                          	    
                                        ORDER BY 1, NombreSucursal ASC");

			            List<SucursalLista> lista = contexto.Database.SqlQuery<SucursalLista>(SQLString).ToList();
			            return lista;
		        }
    }
}
