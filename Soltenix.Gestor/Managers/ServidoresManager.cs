/*
 * Wraps reads and writes of server records so that each public call opens its own EVNETECEntities
 * context, does its work and disposes it. The list and filter calls pass that context to the
 * IGestorServidores helper. The next-code lookup and the insert-or-update work on the Servidores
 * set directly. Exceptions raised inside each call's try block are caught: the reads then return
 * null or 0, and the save returns the exception message instead of "OK".
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Linq;
using Soltenix.Comun.Utils;

namespace Soltenix.Gestor.Managers
{
    /// <summary>
    /// Opens a new context on the SOLTENIX connection string for every call, so no entity tracking
    /// or open connection carries over from one method to the next.
    /// </summary>
    public class ServidoresManager
    {
        /// <summary>
        /// Helper that runs the list and filter queries; it receives the caller's context as an
        /// argument instead of holding one.
        /// </summary>
        private IGestorServidores _GestorServidores;
        /// <summary>
        /// Read once in the constructor and reused to open a fresh context in every method.
        /// </summary>
        private string _CadenaConexion;

        /// <summary>
        /// Builds the concrete GestorServidores directly, so there is no way to supply another
        /// IGestorServidores through this class.
        /// </summary>
        public ServidoresManager()
        {
            _GestorServidores = new GestorServidores();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }
        /// <summary>
        /// Hands the context to the helper and returns its list as is. The type parameter only
        /// passes through. On an exception the message is dropped and null is returned, so callers
        /// must tell null (failure) apart from an empty list.
        /// </summary>
        public List<ServidoresLista> ObtenerListaServidores<ServidoresLista>()
        {
            using (var _DataSOLTENIX = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var Servidores = _GestorServidores.ObtenerListaServidores<ServidoresLista>(_DataSOLTENIX);
                    return Servidores;
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// The pListado flag is passed unchanged to the helper, and the same null-on-failure rule
        /// as the plain list applies.
        /// </summary>
        public List<ServidoresDto> FiltrarServidores<ServidoresDto>(string pDescripcion, bool pListado)
        {
            using (var _DataSOLTENIX = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var Servidores = _GestorServidores.FiltrarServidores<ServidoresDto>(pDescripcion, pListado, _DataSOLTENIX);
                    return Servidores;
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// Proposes the next server id as the current maximum IdServidor plus one, e.g. a highest
        /// id of 41 gives 42. Any exception yields 0. On an empty table EF cannot materialise Max
        /// into an int and throws, so that case also returns 0.
        /// </summary>
        public int ObtieneCodigoServidor()
        {
            using (var _DataSOLTENIX = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var nc = _DataSOLTENIX.Servidores.Max(x => x.IdServidor);
                    return nc + 1;
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return 0;
                }
            }
        }
        /// <summary>
        /// Upserts one server keyed by IdServidor inside an explicit transaction and returns "OK"
        /// after commit or the exception message after rollback.
        /// </summary>
        public string InsertUpdateServidor(ServidoresDto pServidorDto)
        {
            using (var _DataSOLTENIX = new EVNETECEntities(_CadenaConexion))
            {
                using (var tran = _DataSOLTENIX.Database.BeginTransaction())
                {
                    try
                    {
                        // SingleOrDefault throws when more than one row carries the id; that lands
                        // in the catch and its message is returned.
                        var Servidor = _DataSOLTENIX.Servidores.Where(pv => pv.IdServidor == pServidorDto.IdServidor).SingleOrDefault();
                        if (Servidor == null)
                        {
                            _DataSOLTENIX.Servidores.Add(new Servidores
                            {
                                IdServidor = pServidorDto.IdServidor,
                                NombreServidor=pServidorDto.NombreServidor,
                                IpServidor = pServidorDto.IpServidor,
                                IdRegion=pServidorDto.IdRegion,
                                Central=pServidorDto.Central,
                                Activo=pServidorDto.Activo
                            });
                        }
                        else
                        {
                            // An existing row is tracked by this context, so these property sets
                            // become an UPDATE at SaveChanges.
                            Servidor.IdServidor = pServidorDto.IdServidor;
                            Servidor.NombreServidor = pServidorDto.NombreServidor;
                            Servidor.IpServidor = pServidorDto.IpServidor;
                            Servidor.IdRegion = pServidorDto.IdRegion;
                            Servidor.Central = pServidorDto.Central;
                            Servidor.Activo = pServidorDto.Activo;
                        }

                        // Nothing reaches the database before this call; committing right after it
                        // makes the add or update atomic.
                        _DataSOLTENIX.SaveChanges();
                        tran.Commit();
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        var error = ex.Message;
                        tran.Rollback();
                        tran.Dispose();
                        return error;
                    }
                }
            }
        }
    }
}
