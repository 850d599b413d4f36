/*
 * Handles login, server lists, access checks and profile saving for the gestor layer. Every method
 * opens its own EVNETECEntities context on the connection string read once in the constructor, and
 * disposes it when the call returns. Where a GestorLogin, GestorServidores or GestorConfig call
 * takes a context, it receives the one opened for that call. ValidaUsuario turns the user row and
 * two reboot-history flags into an integer access code. The two InsertaActualizaHistorialLogin
 * overloads write the password and a history change inside a transaction and report the outcome as
 * a bool instead of throwing.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using Soltenix.Comun.Json;
using System.Data.SqlClient;
using Soltenix.Comun.Utils;

namespace Soltenix.Gestor.Managers
{
    public class LoginManager
    {
        /// <summary>
        /// Business collaborators created once per manager and reused by every call on it.
        /// </summary>
        IGestorLogin _GestorLogin;
        IGestorServidores _GestorServidores;
        IGestorConfig _GestorConfig;
        /// <summary>
        /// Read once from ConexionBDCOI at construction; every context this manager opens uses it.
        /// </summary>
        private string _CadenaConexion;


        #region INICIO
        public LoginManager()
        {
            _GestorLogin = new GestorLogin();
            _GestorServidores = new GestorServidores();
            _GestorConfig = new GestorConfig();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        #endregion

        #region LOGIN

        /// <summary>
        /// Valida el usuario para obtener acceso al sistema.
        /// </summary>
        /// <param name="usuario">Codigo del usuario</param>
        /// <param name="pwd">Contraseña del usuario</param>
        /// <param name="restore">Valida si hubo un reinicio de equipo</param>
        /// <returns></returns>
        public int ValidaUsuario(string usuario, string pwd, ref string restore)
        {
            // Every branch below assigns a value, so 0 is never returned; a failure leaves through
            // the catch instead.
            int acceso = 0;
            bool activo, bloqueo;
            try
            {
                using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
                {
                        // Takes the first row LoginUsuario returns. An empty list makes First
                        // throw, and the catch rethrows it. A row whose CodUsuario is "0" is how
                        // an unknown user reaches this code, and it leads to -1.
                        LoginLista l = _GestorLogin.LoginUsuario(usuario, db).First();
                        // Both flags come from the same history query, with the boolean false and
                        // then true. restore goes back to the caller by ref, and it is set before
                        // any check runs. So the caller gets it even when access is denied, as
                        // long as the user lookup succeeded.
                        string rebootDB = _GestorLogin.HistorialLoginReinicio(usuario, false);
                        restore = _GestorLogin.HistorialLoginReinicio(usuario, true);

                        // Checks run in this order: user exists, active, not locked, password
                        // matches. The first check that fails picks the code: -1 unknown, -5
                        // inactive, -4 locked, -2 wrong password. If every check passes, the
                        // reboot flags choose between 2 and 3.
                        if (l.CodUsuario != "0")
                        {
                            string codUsuario = l.CodUsuario;
                            // Only the stored password is trimmed, so trailing padding in the
                            // database does not cause a mismatch; trailing spaces in pwd still do.
                            string pass = l.Pass.Trim();
                            string fechaExp = l.FechaExp.ToShortDateString();
                            string opciones = l.Opciones;
                            activo = l.Activo;
                            bloqueo = l.Bloqueado;

                            if (activo == true)
                            {
                                if (bloqueo != true)
                                {
                                    // C# string equality is ordinal and case-sensitive.
                                    if (pass == pwd)
                                    {
                                        // Example: rebootDB "S" with restore "N" gives 2. Every
                                        // other combination, such as "S" and "S" or "N" and "N",
                                        // gives 3. The values must match exactly, including case.
                                        if (rebootDB == "S" && restore == "N")
                                        {
                                            acceso = 2;
                                        }
                                        else
                                            acceso = 3;
                                    }
                                    else acceso = -2;
                                }
                                else acceso = -4;
                            }
                            else
                                acceso = -5;
                        }
                        else
                        {
                            acceso = -1;
                        }

                }
            }

            catch (Exception ex)
            {
                // The original exception becomes the inner exception under the same message, so
                // callers catch a plain Exception rather than the original type.
                throw new Exception(ex.Message, ex);
            }

            return acceso;
        }

        /// <param name="pCodUsuario">Codigo del usuario.</param>
        /// <param name="pNombreEquipo">Nombre del equipo.</param>
        /// <param name="pPass">Contraseña.</param>
        /// <returns>True : Actualizo y/o inserto correctamente - False : Ocurrio un error</returns>
        public bool InsertaActualizaHistorialLogin(string pCodUsuario, string pNombreEquipo, string pPass)
        {
            // Saves the new password and a history row together under a RepeatableRead
            // transaction. If the user has no Login row, First throws. That failure, like any
            // other, rolls back and returns false rather than throwing.
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                using (DbContextTransaction transaction = context.Database.BeginTransaction(System.Data.IsolationLevel.RepeatableRead))
                {
                    try
                    {
                        Login login = context.Login.First(l => l.CodUsuario == pCodUsuario);

                        if (login != null)
                        {
                            login.Pass = pPass;
                            // A new history row is added on every call, so each login leaves its
                            // own entry. It records the terminal, the local server time from
                            // DateTime.Now, and NroInstancia 0.
                            context.HistorialLogin.Add(new HistorialLogin
                            {
                                CodUsuario = pCodUsuario,
                                Terminal = pNombreEquipo,
                                Fecha = DateTime.Now,
                                NroInstancia = 0
                            });
                        }

                        // SaveChanges runs inside the explicit transaction, so the password change
                        // and the history row become visible only together at Commit.
                        context.SaveChanges();
                        transaction.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        return false;
                    }
                }
            }
        }

        /// <param name="pCodUsuario">Codigo del usuario.</param>
        /// <param name="pPass">Contraseña.</param>
        /// <returns>True : Actualizo y/o inserto correctamente - False : Ocurrio un error</returns>
        public bool InsertaActualizaHistorialLogin(string pCodUsuario, string pPass)
        {
            // Uses the default isolation level. The user needs both a Login row and at least one
            // HistorialLogin row, or First throws and the method returns false after rollback.
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                using (DbContextTransaction transaction = context.Database.BeginTransaction())
                {
                    try
                    {
                        Login login = context.Login.First(l => l.CodUsuario == pCodUsuario);
                        // No ordering is applied, so the history row that gets its Reinicio flag
                        // cleared is whichever row the query returns first.
                        HistorialLogin historialLogin = context.HistorialLogin.First(h => h.CodUsuario == pCodUsuario);

                        if (login != null)
                        {
                            login.Pass = pPass;
                            historialLogin.Reinicio = false;
                        }

                        context.SaveChanges();
                        transaction.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        var exMensage = ex.Message;
                        transaction.Rollback();
                        return false;
                    }
                }
            }

        }
        /// <summary>
        /// Devuelve la lista de servidores que tiene el usuario. Login.
        /// </summary>
        /// <param name="pCodUsuario">Codigo del usuario.</param>
        /// <param name="pRegion">int; Region del usuario.</param>
        /// <returns>Lista de servidores configurados del usuario</returns>
        public List<ServidoresDto> UsuarioServidores(string pCodUsuario, int pRegion)
        {
            // The context opened here is not handed to GestorServidores, which receives only the
            // user code and region.
            using (new EVNETECEntities(_CadenaConexion))
            {
                return _GestorServidores.UsuarioServidores(pCodUsuario, pRegion);
            }
        }

        /// <summary>
        /// Devuelve la lista de servidores de acuerdo al usuario y la region a la cual pertenece el mismo.
        /// </summary>
        /// <param name="pCodUsuario">Codigo del usuario.</param>
        /// <param name="pRegion">int; Region a la cual pertenece el usuario.</param>
        /// <returns></returns>
        public List<RegionesServidoresLista> UsuarioServidoreRegion(string pCodUsuario, int pRegion)
        {
            using (new EVNETECEntities(_CadenaConexion))
            {
                return _GestorServidores.UsuarioServidoreRegion(pCodUsuario, pRegion);
            }
        }

        /// <summary>
        /// Devuelve la lista de acceso del usuario.
        /// </summary>
        /// <param name="pCodUsuario">Codigo del usuario</param>
        /// <param name="pValor">Bool; valor dato de la busqueda true o false</param>
        /// <returns></returns>
        public List<AccesosUsuarioDto> ObtieneAccesosUsuario(string pCodUsuario, Boolean pValor)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                // pValor is passed through unchanged as the search value.
                var response = _GestorLogin.ObtieneAccesosUsuario(pCodUsuario, pValor, db);
                return response;
            }
        }

        public List<ArbolAccesosDto> CreaMenuPrincipal(string codUsuario, Boolean valor)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                // The context stays open while the menu list is built and is disposed as the
                // method returns.
                return _GestorLogin.CreaMenuPrincipal(codUsuario, valor, db); ;
            }
        }
        /// <summary>
        /// Devuelve la informacion del usuario
        /// </summary>
        /// <param name="pCodigo">Codigo del usuario</param>
        /// <returns></returns>
        public List<LoginLista> LoginUsuario(string pCodigo)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorLogin.LoginUsuario(pCodigo, db); ;
            }
        }
        #endregion

        #region CONTROLES
        public bool ControlaAccesoUsuario(string pCodUsuario, string pCodigoAcceso)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                // The "WC_SUC" configuration value is read from the same context and passed into
                // the access check. The result therefore depends on the configured branch as well
                // as on the user and access code.
                string sucursal = _GestorConfig.ObtieneValorConfig("WC_SUC", db);

                if (_GestorLogin.ControlaAccesoUsuario(pCodUsuario, pCodigoAcceso, sucursal,db) == true)
                    return true;
                else
                    return false;
            }
        }
        #endregion

        #region Permisos

        /// <summary>
        /// Saves a profile through a stored procedure. The whole access list travels as one JSON
        /// parameter, and the first result row is mapped to ResultadoDto. If no row comes back,
        /// First throws, and the exception is wrapped and rethrown.
        /// </summary>
        public ResultadoDto InsertUpdatePerfilesAcceso(int pCodPerfil, string pNombrePerfil, List<PerfilesAccesos> pPerfilesAccesos)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The interpolated string has no placeholders, so values reach SQL only
                    // through the three SqlParameters, which are bound by name.
                    var sql = string.Format($"EXEC [SOLTENIX].[spPerfilesInsertUpdate] @nvcPerfilAccesos, @pCodPerfil, @pNombrePerfil");
                    var cadena = SerializarJson.Serializar(pPerfilesAccesos);


                    SqlParameter pPerfilAccesos = new SqlParameter("@nvcPerfilAccesos", cadena);
                    SqlParameter pCodigoPerfil = new SqlParameter("@pCodPerfil", pCodPerfil);
                    SqlParameter pNombre = new SqlParameter("@pNombrePerfil", pNombrePerfil);


                    object[] parameters = new object[] { pPerfilAccesos, pCodigoPerfil, pNombre };

                    ResultadoDto result = db.Database.SqlQuery<ResultadoDto>(sql, parameters).First();


                    return result;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message, ex);
                }
            }
        }


        public bool VerificaJefeDeTurno(string pCodUsuario, string pPassword)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                // Delegates the shift-supervisor credential check, passing the context opened for
                // this call.
                return _GestorLogin.VerificaJefeDeTurno(pCodUsuario, pPassword, db);
            }
        }

        #endregion
    }
}
