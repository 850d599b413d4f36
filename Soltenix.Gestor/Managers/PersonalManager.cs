/*
 * Gives callers one entry point for staff, login, profile and access data. Each method opens its
 * own EVNETECEntities context on a connection string read in the constructor, then either hands it
 * to a gestor object or works on its sets directly, and disposes it before returning. Read methods
 * pass the gestor result straight through and return null when anything throws. The three writers
 * (InsertaAccesos, InsertaAccesosPorPerfil, InsertUpdatePersonal) stage removals and additions
 * inside a database transaction and save once. On success they commit and return a status string;
 * on failure they roll back and return the exception message. Only the readonly gestors and
 * connection strings persist between calls.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Login;

#endregion

namespace Soltenix.Gestor.Managers
{
    public class PersonalManager
    {
        /// <summary>
        /// Staff query gestor; every method here passes it the context it has just opened, so it
        /// never manages its own connection.
        /// </summary>
        private readonly IGestorPersonal _GestorPersonal;
        /// <summary>
        /// Access gestor for profiles, per-user accesses and access trees; like the others, it
        /// receives the caller's context on each call.
        /// </summary>
        private readonly IGestorAccesos _GestorAccesos;
        /// <summary>
        /// Used only by InsertaAccesosPorPerfil, to get the timestamp stamped on the rebuilt access
        /// rows.
        /// </summary>
        private readonly IGestorConfig _GestorConfig;
        /// <summary>
        /// Used only by ObtenerLoginDeUsuario.
        /// </summary>
        private readonly IGestorLogin _GestorLogin;
        /// <summary>
        /// Connection string for every context opened in this class except the one in
        /// obtieneListadoPersonalActivoCxC.
        /// </summary>
        private readonly string _CadenaConexion;
        /// <summary>
        /// Used only by obtieneListadoPersonalActivoCxC, so that list is read through a separate
        /// connection string from every other call.
        /// </summary>
        private readonly string _CadenaConexionCentral;

        /// <summary>
        /// Builds concrete gestors and reads both connection strings once per instance, so a
        /// manager keeps the strings it got when it was created.
        /// </summary>
        public PersonalManager()
        {
            _GestorPersonal = new GestorPersonal();
            _GestorAccesos = new GestorAccesos();
            _GestorConfig = new GestorConfig();
            _GestorLogin = new GestorLogin();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
            _CadenaConexionCentral = ConexionBDCOI.CadenaConexionCentral();
        }


        /// <summary>
        /// Método que obtiene información personal a partir del código de usuario.            
        /// </summary>
        public PersonalDto ObtenerPersonalCodigo(string pCodigoPersonal)
        {
            // A new context per call, disposed by the using block even when the try returns early,
            // so no tracked entities outlive the call.
            using (var vConexion = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Trim runs inside the try, so a null code throws here and the caller receives
                    // null instead of an exception.
                    var listaPersonal = _GestorPersonal.ObtenerPersonalCodigo(pCodigoPersonal.Trim(), vConexion);
                    return listaPersonal;
                }
                catch (Exception ex)
                {
                    // On any failure the message is captured and null is returned; every read
                    // method below repeats this pattern, so null means either no data or an error.
                    string vMensaje = ex.Message;

                    return null;
                }
            }
        }

        /// <summary>
        /// Reads the active staff list through the main connection string; null on any error.
        /// </summary>
        public List<PersonalDto> obtieneListadoPersonalActivo()
        {
            using (var vConexion = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var personalDtos = _GestorPersonal.obtieneListadoPersonalActivo(vConexion);

                    return personalDtos;
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;

                    return null;
                }
            }
        }

        /// <summary>
        /// Same shape as obtieneListadoPersonalActivo, but the context is opened on the central
        /// connection string and the CxC variant of the gestor query is called.
        /// </summary>
        public List<PersonalDto> obtieneListadoPersonalActivoCxC()
        {
            using (var vConexion = new EVNETECEntities(_CadenaConexionCentral))
            {
                try
                {
                    var personalDtos = _GestorPersonal.obtieneListadoPersonalActivoCxC(vConexion);

                    return personalDtos;
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;

                    return null;
                }
            }
        }

        /// <summary>
        /// Returns all profiles through the access gestor; null on failure.
        /// </summary>
        public List<PerfilesDto> obtienePerfiles()
        {
            using (var vConexion = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var perfilesDtos = _GestorAccesos.obtienePerfiles(vConexion);

                    return perfilesDtos;
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;

                    return null;
                }
            }
        }

        /// <summary>
        /// Método que obtiene el nombre del perfil asignado a un usuario, a partir del código del usuario
        /// </summary>
        public List<PerfilesDto> ObtieneCodigoPerfilUsuario(string pCodUsuario)
        {
            using (var vConexion = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The user code is trimmed before the lookup, so trailing spaces in the input
                    // do not change the match.
                    var perfilesDtos = _GestorAccesos.ObtieneCodigoPerfilUsuario(pCodUsuario.Trim(), vConexion);

                    return perfilesDtos;
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;

                    return null;
                }
            }
        }

        /// <summary>
        /// Método que obtiene los accesos según usuario y tipo acceso [Sucursal, Central]
        /// </summary>
        public List<AccesosPorUsuarioDto> ObtenerAccesosPorUsuario(string pCodUsuario, string pAccesoCentral)
        {
            using (var vConexion = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Only the user code is trimmed; pAccesoCentral is forwarded as given.
                    var accesosDtos = _GestorAccesos.ObtenerAccesosPorUsuario(pCodUsuario.Trim(), pAccesoCentral, vConexion);

                    return accesosDtos;
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;

                    return null;
                }
            }
        }
        /// <summary>
        /// Método que obtiene el arbol de accesos a partir del filtro [Central]
        /// </summary>
        public List<ArbolPorTipoAccesoDto> ObtenerArbolPorTipoAcceso(string pFiltro)
        {
            using (var vConexion = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // A null filter makes Trim throw, which the catch turns into a null result.
                    var arbolPorTipoAccesoDtos = _GestorAccesos.ObtenerArbolPorTipoAcceso(pFiltro.Trim(), vConexion);

                    return arbolPorTipoAccesoDtos;
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;

                    return null;
                }
            }
        }
        /// <summary>
        /// Método que obtiene el árbol de accesos de un perfil a través del código
        /// </summary>
        public List<AccesosDePerfilDto> ObtenerAccesosDePerfil(int pCodPerfil)
        {
            using (var vConexion = new EVNETECEntities(_CadenaConexion))
            {

                try
                {
                    // The integer profile code is forwarded unchanged; null on failure.
                    var perfiles = _GestorAccesos.ObtenerAccesosDePerfil(pCodPerfil, vConexion);

                    return perfiles;
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;

                    return null;
                }
            }
        }

        /// <summary>
        /// Saves a user's individually chosen accesses. The user is taken from the first item, so
        /// every item is expected to carry that same CodUsuario. Returns "PROCESO CONCLUIDO" on
        /// success or the exception message after rollback, so callers must compare the returned
        /// string.
        /// </summary>
        public string InsertaAccesos(List<AccesosDto> pAccesosDtos)
        {
            using (var vConexion = new EVNETECEntities(_CadenaConexion))
            {
                using (var vTransaccion = vConexion.Database.BeginTransaction())
                {
                    try
                    {
                        // Takes the timestamp from the SQL Server clock with GETDATE, so every row
                        // in this batch shares one database-side Fecha.
                        DateTime vFecha = vConexion.Database.SqlQuery<DateTime>("Select getdate()").First();

                        var vAccesosList = new List<Accesos>();
                        var vAcceso = pAccesosDtos.FirstOrDefault();

                        var vAccesosDto = pAccesosDtos.FirstOrDefault(p => p.CodPerfil != null);

                        // Loads all current rows of the user before anything is removed; the
                        // filter that picks new items relies on this snapshot still listing the
                        // rows that have CodPerfil set.
                        var vAccesos = vConexion.Accesos.Where(a => a.CodUsuario == vAcceso.CodUsuario).ToList();

                        #region Borrar Accesos Antiguos

                        if (vAccesos.Count > 0)
                        {
                            // Only rows without CodPerfil count as individual grants and are
                            // deleted; rows with a profile code are left in place.
                            var vAccesosBorrar = vAccesos.Where(a => a.CodPerfil == null).ToList();

                            if (vAccesosBorrar.Count > 0)
                            {
                                vConexion.Accesos.RemoveRange(vAccesosBorrar);
                            }
                        }

                        #endregion

                        // An item is inserted only when its Proceso does not match any row kept
                        // for the user (rows with CodPerfil set); processes of the rows just
                        // removed are re-added from the incoming list.
                        var vAccesosNuevos = pAccesosDtos.Where(l1 => !vAccesos.Where(l2 => l2.CodPerfil != null).Select(l2 => l2.Proceso).Contains((l1.Proceso)))
                                                         .ToList();

                        // Example: stored rows P1 (CodPerfil 3) and P2 (no CodPerfil), incoming
                        // P1, P2 and P4. P2's row is removed, P1 is skipped because a profile row
                        // holds it, and P2 and P4 are inserted with vFecha and the CodPerfil each
                        // incoming item carries.
                        foreach (AccesosDto vAccesosDto1 in vAccesosNuevos)
                        {
                            var vItemAcceso = new Accesos
                            {

                                CodUsuario = vAccesosDto1.CodUsuario,
                                CodPerfil = vAccesosDto1.CodPerfil,
                                Activo = vAccesosDto1.Activo,
                                Grabar = vAccesosDto1.Grabar,
                                Modificar = vAccesosDto1.Modificar,
                                Eliminar = vAccesosDto1.Eliminar,
                                Proceso = vAccesosDto1.Proceso,
                                Sucursal = vAccesosDto1.Sucursal,
                                Fecha = vFecha
                            };

                            vAccesosList.Add(vItemAcceso);
                        }

                        // SaveChanges runs even when nothing is added, so the removals above are
                        // still written.
                        if (vAccesosNuevos.Count > 0)
                            vConexion.Accesos.AddRange(vAccesosList);
                        vConexion.SaveChanges();
                        // Commit follows the single SaveChanges, so removals and insertions land
                        // together or, through the catch, not at all.
                        vTransaccion.Commit();
                        return "PROCESO CONCLUIDO";
                    }
                    catch (Exception ex)
                    {
                        string vMensaje = ex.Message;
                        // Rolls back the open transaction and returns the raw exception message as
                        // the result string.
                        vTransaccion.Rollback();
                        return vMensaje;
                    }
                }
            }
        }


        /// <summary>
        /// Método que Inserta los accesos del perfil al usuario y eliminar los accesos anteriores
        /// </summary>
        public string InsertaAccesosPorPerfil(string pCodUsuario, int pCodperfil)
        {
            using (var vConexion = new EVNETECEntities(_CadenaConexion))
            {
                using (var vTransaccion = vConexion.Database.BeginTransaction())
                {
                    try
                    {
                        //Borrar los accesos del usuario
                        var fecha = _GestorConfig.FechaServidor(vConexion);

                        // Every stored access of the user is removed, profile-based or individual.
                        // After commit the user holds exactly the active accesses of pCodperfil: a
                        // user with five rows assigned a profile with three active rows ends with
                        // three. A profile with no active rows leaves the user with none.
                        var vAccesosBorrar = vConexion.Accesos.Where(a => a.CodUsuario == pCodUsuario).ToList();
                        vConexion.Accesos.RemoveRange(vAccesosBorrar);

                        //INSERTAR LOS ACCESOS DEL PERFIL
                        var accesos = vConexion.PerfilesAccesos
                            .Where(perfiles => perfiles.CodPerfil == pCodperfil && perfiles.Activo == true)
                            .Select(perfiles => new AccesosDto
                            {
                                CodUsuario = pCodUsuario,
                                Activo = perfiles.Activo,
                                Grabar = perfiles.Grabar,
                                Modificar = perfiles.Modificar,
                                Eliminar = perfiles.Eliminar,
                                Fecha = fecha,
                                Sucursal = perfiles.Acceso == "CENTRAL" ? false : true,
                                CodPerfil = perfiles.CodPerfil,
                                Proceso = perfiles.CodAcceso
                            });

                        // The projection is deferred and runs here. The removals above are only
                        // staged in the context, and this query reads PerfilesAccesos, so they do
                        // not affect it. Sucursal is false only when Acceso is "CENTRAL", and
                        // Proceso takes CodAcceso.
                        var accesosDtos = accesos.ToList();

                        List<Accesos> accesosLista = new List<Accesos>();

                        foreach (var accesosDto in accesosDtos)
                        {
                            // Rows are built as DTOs in the query and copied into entities here,
                            // since LINQ to Entities cannot construct a mapped entity type inside
                            // a query projection.
                            Accesos vAcceso = new Accesos
                            {
                                Activo = accesosDto.Activo,
                                CodPerfil = accesosDto.CodPerfil,
                                CodUsuario = accesosDto.CodUsuario,
                                Eliminar = accesosDto.Eliminar,
                                Grabar = accesosDto.Grabar,
                                Modificar = accesosDto.Modificar,
                                Fecha = accesosDto.Fecha,
                                Sucursal = accesosDto.Sucursal,
                                Proceso = accesosDto.Proceso
                            };

                            vConexion.Accesos.Add(vAcceso);
                        }

                        // One SaveChanges applies the deletes and inserts together within the
                        // transaction; success returns "OK", unlike the status text of
                        // InsertaAccesos.
                        vConexion.SaveChanges();
                        vTransaccion.Commit();
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        string vMensaje = ex.Message;
                        // Rolls back and hands the exception message back as the result.
                        vTransaccion.Rollback();
                        return vMensaje;
                    }
                }
            }
        }


        /// <summary>
        /// The type parameter PersonalLista is chosen by the caller and forwarded to the gestor
        /// unchanged; null on failure.
        /// </summary>
        public List<PersonalLista> ObtenerDatosPersonal<PersonalLista>()
        {
            using (var vConexion = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var personal = _GestorPersonal.ObtenerDatosPersonal<PersonalLista>(vConexion);

                    return personal;
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;

                    return null;
                }
            }
        }

        /// <summary>
        /// Has no access modifier, so it is private to this class. Its type parameter is named
        /// PersonalDto and hides the PersonalDto model inside this method, so the element type is
        /// whatever the caller supplies.
        /// </summary>
        List<PersonalDto> FiltrarPersonal<PersonalDto>(string pDescripcion, bool pListado)
        {
            using (var vConexion = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var personal = _GestorPersonal.FiltrarPersonal<PersonalDto>(pDescripcion, pListado, vConexion);

                    return personal;
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;

                    return null;
                }
            }
        }


        /// <summary>
        /// The gestor's list is turned into a DataTable by UtilFunciones.ConvertirListaDataTable;
        /// pCodUsuario is passed untrimmed.
        /// </summary>
        public DataTable UsuarioHabilitadoEnSucursales(string pCodUsuario)
        {
            using (var vConexion = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var AccesosListado = _GestorAccesos.UsuarioHabilitadoEnSucursales(pCodUsuario, vConexion);

                    var accesos = UtilFunciones.ConvertirListaDataTable(AccesosListado);

                    return accesos;
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;

                    return null;
                }
            }
        }

        /// <summary>
        /// Metodo que inserta o actualiza los datos de Personal y Login
        /// </summary>
        public string InsertUpdatePersonal(Personal pPersonal, List<Login> pLogin, List<PersonalSucursal> pPersonalSucursales, bool pUsuarioSistema)
        {
            // Saves a staff record, its login and its branch assignments as one unit: all changes
            // are staged in one context and saved once inside the transaction. A null pLogin or
            // pPersonalSucursales makes Count throw, which rolls back and returns the message.
            using (var vConexion = new EVNETECEntities(_CadenaConexion))
            {
                using (var vTransaccion = vConexion.Database.BeginTransaction())
                {
                    try
                    {
                        // The existing record is matched by CodUsuario only.
                        var vExiste = vConexion.Personal.Where(p => p.CodUsuario == pPersonal.CodUsuario).FirstOrDefault();

                        if (vExiste == null)
                            vConexion.Personal.Add(pPersonal);

                        else
                        {
                            // Values are copied onto the tracked entity so change tracking updates
                            // the stored row in place; pPersonal itself is never attached on this
                            // path.
                            vExiste.CodUsuario = pPersonal.CodUsuario;
                            vExiste.Activo = pPersonal.Activo;
                            vExiste.Ci = pPersonal.Ci;
                            vExiste.CiExp = pPersonal.CiExp;
                            vExiste.Credito = pPersonal.Credito;
                            vExiste.Direccion = pPersonal.Direccion;
                            vExiste.FechaCrea = pPersonal.FechaCrea;
                            vExiste.FechaModif = pPersonal.FechaModif;
                            vExiste.Materno = pPersonal.Materno;
                            vExiste.Paterno = pPersonal.Paterno;
                            vExiste.Nombre = pPersonal.Nombre;
                            vExiste.Saldo = pPersonal.Saldo;
                            vExiste.Sexo = pPersonal.Sexo;
                            vExiste.Telefono = pPersonal.Telefono;
                            vExiste.CodSap = pPersonal.CodSap;
                            vExiste.CodGrupoPersonal = pPersonal.CodGrupoPersonal;
                        }//: else

                        // Only the first Login in pLogin is used. An empty list takes the else
                        // branch, which removes or disables the user's system access.
                        if (pLogin.Count > 0)
                        {
                            var existeLogin = vConexion.Login.Where(l => l.CodUsuario == pPersonal.CodUsuario).FirstOrDefault();

                            var login = pLogin.First();

                            if (existeLogin != null)
                            {
                                existeLogin.CodUsuario = login.CodUsuario;
                                existeLogin.Activo = login.Activo;
                                existeLogin.Bloqueado = login.Bloqueado;
                                existeLogin.FechaExp = login.FechaExp;
                                existeLogin.FechaMod = login.FechaMod;
                                // For a non-system user the password is set to the encrypted user
                                // code, and the login history is cleared below so earlier
                                // passwords do not count against the reset.
                                existeLogin.Pass = pUsuarioSistema == false ? Seguridad.Encrypt(login.CodUsuario) : login.Pass;
                                existeLogin.PassJefeTurno = login.PassJefeTurno;
                                existeLogin.Opciones = login.Opciones;

                                if (pUsuarioSistema == false)
                                {
                                    var historiaLogin =
                                        vConexion.HistorialLogin.Where(h => h.CodUsuario == pPersonal.CodUsuario)
                                                 .ToList();

                                    if (historiaLogin.Count > 0)
                                        vConexion.HistorialLogin.RemoveRange(historiaLogin);
                                }
                            }
                            else
                            {
                                // A new login is added as supplied, Pass included, with no
                                // encryption and no history handling.
                                vConexion.Login.Add(login);
                            }
                        }
                        else
                        {
                            // No login was supplied: the user's login, history and accesses are
                            // dealt with below.
                            var existeLogin = vConexion.Login.Where(l => l.CodUsuario == pPersonal.CodUsuario).FirstOrDefault();
                            // Take(1) then FirstOrDefault only tests whether the user appears in
                            // Cajeros.
                            var esCajero = vConexion.Cajeros.Where(l => l.CodUsuarioCajero == pPersonal.CodUsuario).Take(1).FirstOrDefault();
                            
                            // A cashier keeps the login row, but it is deactivated and its
                            // password is reset to the encrypted user code; a non-cashier's login
                            // is deleted.
                            if (existeLogin != null && esCajero != null)
                            {
                                // Re-reads the same login with SingleOrDefault, which throws if
                                // more than one Login row shares the code; the catch then rolls
                                // back.
                                var cajeroLogin = vConexion.Login.Where(pv => pv.CodUsuario == pPersonal.CodUsuario).SingleOrDefault();

                                cajeroLogin.Pass = Seguridad.Encrypt(pPersonal.CodUsuario);
                                cajeroLogin.Activo = false;
                                cajeroLogin.FechaMod = pPersonal.FechaModif;

                            }
                            else if (existeLogin != null && esCajero == null)
                            {
                                vConexion.Login.Remove(existeLogin);
                            }

                            // History and accesses are removed whether or not a login existed, so
                            // a user saved without a login keeps no access rows.
                            var historiaLogin =
                                        vConexion.HistorialLogin.Where(h => h.CodUsuario == pPersonal.CodUsuario)
                                                 .ToList();

                            if (historiaLogin.Count > 0)
                                vConexion.HistorialLogin.RemoveRange(historiaLogin);
                            //Eliminar Accesos
                            var accesos = vConexion.Accesos.Where(a => a.CodUsuario == pPersonal.CodUsuario).ToList();

                            if (accesos.Count > 0)
                                vConexion.Accesos.RemoveRange(accesos);
                        }//: else                  

                        //Borramos los datos de la sucursal del personal

                        foreach (var item in vConexion.Sucursales.ToList())
                        {
                            // For each branch in Sucursales, at most one PersonalSucursal row of
                            // the user is removed, one query per branch. Together with the
                            // AddRange below, this replaces the user's branch assignments with
                            // pPersonalSucursales.
                            var vCodSucursal = item.CodSucursal;

                            var vExistPerSuc = vConexion.PersonalSucursal.Where(s => s.CodSucursal == vCodSucursal && s.CodUsuario == pPersonal.CodUsuario).FirstOrDefault();

                            if (vExistPerSuc != null)
                                vConexion.PersonalSucursal.Remove(vExistPerSuc);

                        }// Fin SUCURSAL

                        // With an empty list the removals above still apply, and no assignment is
                        // added.
                        if (pPersonalSucursales.Count > 0)
                            vConexion.PersonalSucursal.AddRange(pPersonalSucursales);

                        //Guardar los cambios

                        vConexion.SaveChanges();
                        // Commit after the single SaveChanges, so the staff, login, history,
                        // access and branch changes persist together.
                        vTransaccion.Commit();
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        string vMensaje = ex.Message;
                        // Rolls back everything staged above and returns the exception message
                        // instead of "OK".
                        vTransaccion.Rollback();
                        return vMensaje;
                    }
                }
            }
        }

        /// <summary>
        /// Obtiene el siguiente código del personal
        /// </summary>
        public string ObtieneCodigoPersonal()
        {
            using (var vConexion = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The gestor computes the next code; a failure yields null.
                    var codigoPersonal = _GestorPersonal.ObtieneCodigoPersonal(vConexion);

                    return codigoPersonal;
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;

                    return null;
                }
            }
        }

        /// <summary>
        /// Método que obtiene el nombre a partir del código UPPER(Paterno + ' ' + Materno + ' ' + Nombre)
        /// </summary>
        public string ObtieneNombrePersonal(string codigo)
        {
            using (var vConexion = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The code is passed untrimmed; null on failure.
                    var nombre = _GestorPersonal.ObtieneNombrePersonal(codigo, vConexion);

                    return nombre;
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;

                    return null;
                }
            }
        }
        /// <summary>
        /// Método que obtiene la lista de usuarios
        /// </summary>
        public List<LoginDto> ObtenerLoginDeUsuario(string pCodUsuario)
        {
            using (var vConexion = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Delegates to the login gestor with the untrimmed user code; null on failure.
                    var login = _GestorLogin.ObtenerLoginDeUsuario(pCodUsuario, vConexion);

                    return login;
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;

                    return null;
                }
            }
        }

        public DataTable ObtieneAccesosDeArbol()
        {
            using (var vConexion = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The gestor already returns a DataTable, so no list conversion is done here,
                    // unlike UsuarioHabilitadoEnSucursales.
                    var accesosArbol = _GestorAccesos.ObtieneAccesosDeArbol(vConexion);

                    return accesosArbol;
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;

                    return null;
                }
            }
        }

    }
}
