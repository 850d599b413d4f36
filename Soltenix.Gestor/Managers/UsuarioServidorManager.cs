/*
 * Manages which servers each user is linked to in each region. The two read methods and the report
 * open a fresh context and delegate to the gestor built in the constructor. The reads return null
 * on any exception, while the report rethrows it wrapped. The write method only adds links that do
 * not already exist, inside one transaction. It numbers the new rows itself, counting up from the
 * table's current highest id.
 */
using System;
using System.Collections.Generic;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Linq;
using System.Data.Entity;

namespace Soltenix.Gestor.Managers
{
    public class UsuarioServidorManager
    {
        private readonly IGestorUsuarioServidor _GestorUsuarioServidor;
        private readonly string _CadenaConexion;

        public UsuarioServidorManager()
        {
            _GestorUsuarioServidor = new GestorUsuarioServidor();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// pFiltro and pSoloCodigo go unchanged to the gestor, and a null return means the query
        /// threw.
        /// </summary>
        public List<DatosUsuarioServidorDto> ObtenerDatosUsuarioServidor(string pFiltro, bool pSoloCodigo)
        {
            using (var lContext = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    //Se realiza la consulta
                    var lLista = _GestorUsuarioServidor.ObtenerDatosUsuarioServidor
                        (pFiltro, pSoloCodigo, lContext);

                    return lLista;

                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }
                //De lo contrario retorna nulo
            }
        }

        /// <summary>
        /// The region id is a byte, so only values 0 to 255 can be requested.
        /// </summary>
        public List<ServidoresDto> ObtenerRegionServidores(byte pIdRegion)
        {
            using (var lContext = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    //Se realiza la consulta
                    var lLista = _GestorUsuarioServidor.ObtenerRegionServidores
                        (pIdRegion, lContext);

                    return lLista;

                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }
                //De lo contrario retorna nulo
            }
        }

        /// <summary>
        /// Returns "OK" after commit, or the exception text after rollback. Rows whose triple
        /// already exists are left untouched, so this method never updates Activo or IpServidor on
        /// them.
        /// </summary>
        public string InsertUpdateUsurioServidores(List<UsuarioServidoresDto> pDatos)
        {
            using (var lContext = new EVNETECEntities(_CadenaConexion))
            {

                using (var transaction = lContext.Database.BeginTransaction())
                {
                    try
                    {
                        //Obtener el id maximo de la tabla
                        int idMax = lContext.Database.SqlQuery<int>(
                            "Select isnull(max(UsuarioServidorId), 0) from soltenix.UsuarioServidores")
                            .First();

                        var listaInsertar = new List<UsuarioServidores>();

                        foreach (UsuarioServidoresDto item in pDatos)
                        {
                            // A link is identified by the CodUsuario, IdRegion and IdServidor
                            // triple. Only stored rows are checked, so two identical triples in
                            // pDatos both count as new and both get inserted.
                            var editado = lContext.UsuarioServidores.Where(
                                u => u.CodUsuario == item.CodUsuario && u.IdRegion == item.IdRegion
                                && u.IdServidor == item.IdServidor).FirstOrDefault();

                            //si no existe el registro lo agrega
                            if (editado == null)
                            {
                                // Ids count up from the maximum read above: with a current maximum
                                // of 7 and two new triples, the rows get 8 and 9.
                                idMax = idMax + 1;
                                var guardar = new UsuarioServidores
                                {
                                    Activo = item.Activo,
                                    CodUsuario = item.CodUsuario,
                                    IdRegion = item.IdRegion,
                                    IdServidor = item.IdServidor,
                                    IpServidor = item.IpServidor,
                                    UsuarioServidorId = (int)idMax

                                };
                                listaInsertar.Add(guardar);

                            }

                        }

                        // New rows are added in one batch after the loop, so the lookups above see
                        // only rows already stored.
                        lContext.UsuarioServidores.AddRange(listaInsertar);

                        lContext.SaveChanges();
                        transaction.Commit();

                        return "OK";

                    }
                    catch (Exception ex)
                    {
                        string mensaje = ex.Message;
                        transaction.Rollback();
                        return mensaje;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other reads, this report does not return null on failure; the error
        /// propagates as a new Exception with the original as inner exception.
        /// </summary>
        public List<VersionServidoresDto> ReporteVersionesRennonoPos()
        {
            using (var lContext = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    //Se realiza la consulta
                    var lLista = _GestorUsuarioServidor.ReporteVersionesRennonoPos(lContext);

                    return lLista;

                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message, ex);

                }
            }
        }

    }
}
