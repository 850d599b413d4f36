/*
 * Reads server and region data from SOLTENIX.Servidores, UsuarioServidores and Regiones. The
 * constructor fetches a connection string once from ConexionBDCOI. ListaServidores,
 * UsuarioServidores and UsuarioServidoreRegion each open and dispose their own EVNETECEntities
 * with that string, while the remaining methods use the context their caller passes in. Both user
 * queries link a user to servers by region only, and both return null when any exception occurs.
 */
using Soltenix.Comun.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using Soltenix.Gestor.Interfaces;
using System.Data.SqlClient;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Entity_Manager;

namespace Soltenix.Gestor.Negocio
{
    public class GestorServidores : IGestorServidores
    {
        /// <summary>
        /// Set once in the constructor and reused by every method that builds its own context.
        /// </summary>
        private readonly string _CadenaConexion;

        public GestorServidores()
        {
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        public List<ServidoresDto> ListaServidores()
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                List<ServidoresDto> lista = new List<ServidoresDto>();
                List<Servidores> elementos = contexto.Servidores.ToList();

                foreach (var item in elementos)
                {
                    // IdRegion is nullable on the entity, so .Value throws for a server without a
                    // region, and that exception leaves the method.
                    lista.Add(new ServidoresDto()
                    {
                        IdServidor = item.IdServidor,
                        IdRegion = item.IdRegion.Value,
                        IpServidor = item.IpServidor,
                        NombreServidor = item.NombreServidor,
                        Central = item.Central,
                        Activo = item.Activo

                    });


                }
                return lista;
            }
        }
        public List<ServidoresDto> UsuarioServidores(string pCodUsuario, int pRegion)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Because the join uses IdRegion only, a user's UsuarioServidores rows match
                    // every active server in that region. DISTINCT removes repeats when the user
                    // has several rows for the same region. Results are sorted by region, server
                    // name and Central.
                    String sql = @"SELECT distinct S.*
                                    FROM SOLTENIX.UsuarioServidores U INNER JOIN SOLTENIX.Servidores S
                                    ON U.IdRegion = S.IdRegion --AND U.IpServidor = S.IpServidor 
                                    WHERE CodUsuario = @chrCodigo AND  S.IdRegion = @bitRegion
                                    and S.Activo = 1
                                    ORDER BY  S.IdRegion, S.NombreServidor, S.Central";

                    SqlParameter codigo = new SqlParameter("chrCodigo", pCodUsuario);

                    SqlParameter region = new SqlParameter("bitRegion", pRegion);

                    object[] paramentros = new object[] { codigo, region };

                    List<ServidoresDto> lista = contexto.Database.SqlQuery<ServidoresDto>(sql, paramentros).ToList();

                    return lista;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;

                    return null;
                }
            }
        }
        public List<RegionesServidoresLista> UsuarioServidoreRegion(string pCodUsuario, int pRegion)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    String sql = String.Empty;

                    // A non-zero region returns that region's servers for the user. A region of 0
                    // returns the distinct regions where the user has rows and an active server
                    // exists, sorted by region name. @bitRegion is sent in both cases, but only
                    // the first query reads it.
                    if (pRegion != 0)
                        sql = @"
                                    SELECT S.*
		                            FROM SOLTENIX.UsuarioServidores U INNER JOIN SOLTENIX.Servidores S
		                            ON U.IdRegion = S.IdRegion --AND U.IpServidor = S.IpServidor 
		                            WHERE CodUsuario = @chrCodigo AND  S.IdRegion = @bitRegion
		                            ORDER BY  U.IdRegion, S.NombreServidor, S.Central";
                    else
                        sql = @"
                                    SELECT DISTINCT R.*
		                            FROM SOLTENIX.UsuarioServidores U INNER JOIN SOLTENIX.Servidores S
		                            ON U.IdRegion = S.IdRegion --AND U.IpServidor = S.IpServidor 
                                    INNER JOIN SOLTENIX.Regiones R
                                    ON U.IdRegion = R.IdRegion
		                            WHERE CodUsuario = @chrCodigo 
                                    and S.Activo = 1
		                            ORDER BY  R.NombreRegion";

                    SqlParameter codigo = new SqlParameter("chrCodigo", pCodUsuario);

                    SqlParameter region = new SqlParameter("bitRegion", pRegion);

                    object[] paramentros = new object[] { codigo, region };

                    List<RegionesServidoresLista> lista = contexto.Database.SqlQuery<RegionesServidoresLista>(sql, paramentros).ToList();

                    return lista;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;

                    return null;
                }
            }
        }

        public List<ServidoresLista> ObtenerListaServidores<ServidoresLista>(EVNETECEntities contexto)
        {
            // Every row gets parent '0', and IdServidor is cast to varchar(3), so server 12 named
            // 'Centro' becomes '12 Centro'.
            List<ServidoresLista> lista = contexto.Database.SqlQuery<ServidoresLista>(@"SELECT '0' as IdServidorPadre, cast(IdServidor as varchar(3)) as IdServidor, 
                                cast(IdServidor as varchar(3)) + ' ' + NombreServidor as NombreServidor FROM SOLTENIX.Servidores").ToList();

            return lista;
        }
        public List<ServidoresDto> FiltrarServidores<ServidoresDto>(string pDescripcion, bool pListado,EVNETECEntities contexto)
        {

            string sql = string.Empty;

            // Even when pListado is false, the numeric id is matched by substring: the text '1'
            // finds servers 1, 10 and 21.
            if (pListado)
                sql = "SELECT * FROM SOLTENIX.Servidores WHERE NombreServidor LIKE '%' + @pDescripcion + '%'";
            else
                sql = "SELECT * FROM SOLTENIX.Servidores WHERE IdServidor LIKE '%' + @pDescripcion + '%'"; 

            SqlParameter pesquisa = new SqlParameter("pDescripcion", pDescripcion);

            object[] paramentros = new object[] { pesquisa };

            List<ServidoresDto> lista = contexto.Database.SqlQuery<ServidoresDto>(sql, paramentros).ToList();

            return lista;
        }

        public byte ObtieneCodigoServidor(EVNETECEntities contexto)
        {
            byte codigo = 0;

            // Max runs without an Any check, so an empty table has no value to return and the call
            // throws instead of returning 0.
            codigo = contexto.Servidores.Max(x => x.IdServidor);

            return codigo;
        }
    }
}
