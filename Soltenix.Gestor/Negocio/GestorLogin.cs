/*
 * Looks up users, login history and access rights. Menu tree nodes are built from the access
 * rights. Most methods query through an EF context passed in by the caller, but
 * HistorialLoginReinicio opens its own context from the connection string read in the constructor.
 * Access rights come from SOLTENIX.Accesos, filtered by user, active flag and a Sucursal bit.
 * CreaMenuPrincipal climbs SOLTENIX.Arbol parent links from each granted process to collect menu
 * nodes, while ControlaAccesoUsuario checks a single event name.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using Soltenix.Comun.Utils;

namespace Soltenix.Gestor.Negocio
{
    public class GestorLogin : IGestorLogin
    {
        /// <summary>
        /// Used only by HistorialLoginReinicio to open its own context.
        /// </summary>
        private readonly string _CadenaConexion;

        public GestorLogin()
        {
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// An empty code returns every login; any other code returns the exact matches. The result
        /// is never empty: with no match, a single placeholder with CodUsuario "0", Activo false
        /// and Bloqueado true is returned.
        /// </summary>
        public List<LoginLista> LoginUsuario(string pCodigo, EVNETECEntities contexto)
        {
            List<Login> lista = new List<Login>();

            // Only the exact empty string selects all rows; a null code goes to the filtered
            // branch.
            if (pCodigo == string.Empty)
            {
                lista = contexto.Login.ToList();
            }
            else
            {
                lista = contexto.Login.Where(x => x.CodUsuario == pCodigo).ToList();
            }

            List<LoginLista> listaAuxiliar = new List<LoginLista>();
            foreach (Login l in lista)
            {
                var itemListaAuxiliar = new LoginLista
                {
                    CodUsuario = l.CodUsuario,
                    Pass = l.Pass,
                    Opciones = l.Opciones,
                    FechaExp = l.FechaExp,
                    Activo = l.Activo,
                    Bloqueado = l.Bloqueado,
                };

                listaAuxiliar.Add(itemListaAuxiliar);
            }

            // Placeholder row, so callers can always read the first element.
            if (listaAuxiliar.Count() == 0)
            {
                var itemListaAuxiliar = new LoginLista
                {
                    CodUsuario = "0",
                    Pass = "",
                    Opciones = "0",
                    FechaExp = DateTime.Now,
                    Activo = false,
                    Bloqueado = true,
                };

                listaAuxiliar.Add(itemListaAuxiliar);
            }

            return listaAuxiliar;
        }

        /// <summary>
        /// Returns a HistorialLoginLista with unset fields when no row matches user and Reinicio
        /// flag; HistorialLoginReinicio relies on a null CodUsuario to detect that case.
        /// </summary>
        public HistorialLoginLista HistorialLoginUsuario(string pUsuario, bool pReinicio, EVNETECEntities contexto)
        {
            //Busca en historial_login por CodUsuario y Reinicio
            HistorialLoginLista itemHistorial = new HistorialLoginLista();
            HistorialLogin login = contexto.HistorialLogin.FirstOrDefault(h => h.CodUsuario.Equals(pUsuario) && h.Reinicio == pReinicio);
            if (login != null)
            {
                itemHistorial.CodUsuario = login.CodUsuario;
                itemHistorial.Terminal = login.Terminal;
                itemHistorial.NroInstancia = login.NroInstancia;
                itemHistorial.Fecha = login.Fecha;
                itemHistorial.Reinicio = login.Reinicio;
            }

            return itemHistorial;
        }

        /// <summary>
        /// Returns "S" when a history row exists for the user and flag, "N" otherwise. The private
        /// context is disposed before returning.
        /// </summary>
        public string HistorialLoginReinicio(string pUsuario, bool pReinicio)
        {
            var retorno = "";
            using (var contextoHistorial = new EVNETECEntities(_CadenaConexion))
            {
                var historial = HistorialLoginUsuario(pUsuario, pReinicio, contextoHistorial);

                retorno = historial.CodUsuario == null ? "N" : "S";
            }
            return retorno;
        }

        /// <summary>
        /// Returns null instead of throwing when the query fails, so callers must check for null.
        /// </summary>
        public List<AccesosUsuarioDto> ObtieneAccesosUsuario(string pCodUsuario, bool pValor, EVNETECEntities contexto)
        {
            // The Sucursal bit separates branch-level rights from the rest; the rows come back
            // ordered by Proceso.
            var sQuery = @"SELECT CodUsuario, Proceso, Activo,  Grabar, Modificar, Eliminar, Fecha
	                        FROM SOLTENIX.Accesos
	                        WHERE CodUsuario = @chrCodUsuario AND ACTIVO = 1 AND Sucursal = @bitSucursal 
                            ORDER BY Proceso";

            try
            {
                SqlParameter paramUsuario = new SqlParameter("chrCodUsuario", pCodUsuario);
                SqlParameter paramValor = new SqlParameter("bitSucursal", pValor);
                object[] parametros = new object[] { paramUsuario, paramValor };
                List<AccesosUsuarioDto> listaAccesos = contexto.Database.SqlQuery<AccesosUsuarioDto>(sQuery, parametros).ToList();

                return listaAccesos;
            }
            catch (System.Exception err)
            {
                string e = err.Message;
                return null;
            }
        }

        /// <summary>
        /// For each granted process, climbs Arbol from that node through Padre until it reaches a
        /// node whose Padre is "0". Every node on the way except that root is added. For example,
        /// with chain 123 → 12 → 1 → "0", nodes 123 and 12 are added, then root 1 unless already
        /// present.
        /// </summary>
        public List<ArbolAccesosDto> CreaMenuPrincipal(string codUsuario, bool valor, EVNETECEntities contexto)
        {
            string codigoRaiz;
            string hijo;
            var listaArbol = new List<ArbolAccesosDto>();
            var accesos = ObtieneAccesosUsuario(codUsuario, valor, contexto);
            try
            {
                foreach (AccesosUsuarioDto dr in accesos)
                {
                    // The root code is taken as the first character of the process code. It is
                    // later compared with the trimmed Hijo of root nodes.
                    codigoRaiz = dr.Proceso.Substring(0, 1);
                    hijo = dr.Proceso.Trim();

                    // First() throws when Arbol has no row for this code; the exception is
                    // rewrapped below.
                    var x = NodoHijo(hijo, contexto).First();

                    // The root node stops the loop without being added, so x still holds it for
                    // the check below.
                    while (x.Padre != "0")
                    {
                        listaArbol.Add(new ArbolAccesosDto
                        {
                            PadreBar = x.PadreBar,
                            HijoBar = x.HijoBar,
                            Padre = x.Padre,
                            Hijo = x.Hijo,
                            Nombre = x.Nombre,
                            NombreBar = x.NombreBar,
                            Evento = x.Evento,
                            Detalle = x.Detalle,
                            Grabar = x.Grabar,
                            Modificar = x.Modificar,
                            Eliminar = x.Eliminar
                        });


                        x = NodoHijo(x.Padre, contexto).First();

                    }

                    // Adds the root only once per root code, even when several processes share it.
                    var raices = listaArbol.Where(a => a.Padre.Trim() == "0" && a.Hijo.Trim() == codigoRaiz).Select(a => a.Padre);
                    var count = raices.Count();

                    if (count == 0)
                    {
                        listaArbol.Add(new ArbolAccesosDto
                        {
                            PadreBar = x.PadreBar,
                            HijoBar = x.HijoBar,
                            Padre = x.Padre,
                            Hijo = x.Hijo,
                            Nombre = x.Nombre,
                            NombreBar = x.NombreBar,
                            Evento = x.Evento,
                            Detalle = x.Detalle,
                            Grabar = x.Grabar,
                            Modificar = x.Modificar,
                            Eliminar = x.Eliminar
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // Keeps the original message and attaches the original exception as inner
                // exception.
                throw new Exception(ex.Message, ex);
            }

            // The result is sorted by Hijo. Distinct relies on ArbolAccesosDto's equality, since
            // each node is a new instance.
            List<ArbolAccesosDto> newList = listaArbol.OrderBy(c => c.Hijo).Distinct().ToList();

            return newList;
        }

        /// <summary>
        /// Converts the Arbol rows whose Hijo equals the code into DTOs; returns an empty list when
        /// none match.
        /// </summary>
        public List<ArbolAccesosDto> NodoHijo(string pHijo, EVNETECEntities contexto)
        {
            var listArbolAccesos = new List<ArbolAccesosDto>();
            var listArbol = contexto.Arbol.Where(a => a.Hijo == pHijo).OrderBy(a => a.Hijo).ToList();
            foreach (Arbol dr in listArbol)
            {
                listArbolAccesos.Add(new ArbolAccesosDto
                {
                    Hijo = dr.Hijo,
                    Padre = dr.Padre,
                    HijoBar = dr.HijoBar,
                    PadreBar = dr.PadreBar,
                    Nombre = dr.Nombre,
                    NombreBar = dr.NombreBar,
                    Evento = dr.Evento,
                    Detalle = dr.Detalle,
                    Grabar = dr.Grabar,
                    Modificar = dr.Modificar,
                    Eliminar = dr.Eliminar
                });
            }

            return listArbolAccesos;
        }

        public bool ControlaAccesoUsuario(string pCodUsuario, string pCodigoProceso, string pCodSucursal, EVNETECEntities contexto)
        {
            try
            {
                // Branch code "00" maps to the bit false; any other value maps to true.
                bool valor = pCodSucursal == "00" ? false : true;

                // The join with Arbol lets the check go by event name, trimmed on both sides,
                // instead of by process code.
                string query = @"SELECT a.CodUsuario, a.Proceso, a.Activo, a.Grabar, a.Modificar, a.Eliminar, a.Fecha
                                FROM SOLTENIX.Accesos a
                                INNER JOIN SOLTENIX.Arbol b
                                ON a.Proceso = b.Hijo 
                                WHERE A.CodUsuario = @chrCodUsuario AND rtrim(b.evento) = @vchProceso
                                AND a.Activo = 1 AND a.sucursal = @bitSucursal";

                SqlParameter paramUsuario = new SqlParameter("chrCodUsuario", pCodUsuario);
                SqlParameter paramCodigoProceso = new SqlParameter("vchProceso", pCodigoProceso.Trim());
                SqlParameter paramValor = new SqlParameter("bitSucursal", valor);

                object[] parametros = new object[] { paramUsuario, paramCodigoProceso, paramValor };

                List<AccesosUsuarioDto> acc = contexto.Database.SqlQuery<AccesosUsuarioDto>(query, parametros).ToList();
                // Access is granted when at least one active row matches.
                bool existe = acc.Count() > 0 ? true : false;

                return existe;

            }
            catch (Exception err)
            {
                string e = err.Message;
                // Any failure denies access.
                return false;
            }
        }

        /// <summary>
        /// True when a login row has exactly this user and password; Activo and Bloqueado are not
        /// checked.
        /// </summary>
        public bool VerificaJefeDeTurno(string pCodUsuario, string pPassword, EVNETECEntities contexto)
        {
            Login login = contexto.Login.Where(l => l.CodUsuario == pCodUsuario && l.Pass == pPassword).FirstOrDefault();
            if (login != null)
                return true;
            else
                return false;
        }

        public List<LoginDto> ObtenerLoginDeUsuario(string pCodUsuario, EVNETECEntities contexto)
        {
            // Only active rows are projected to LoginDto by the TransformarIQueryableADto
            // extension.
            var query = contexto.Login.Where(l => l.CodUsuario == pCodUsuario && l.Activo == true);

            return query.TransformarIQueryableADto<LoginDto>().ToList();
        }
    }
}
