/*
 * Manages Dosificacion records per branch. It lists, inserts and edits them, and changes which row
 * with RManual false is in use according to a date. Each method opens its own context from the
 * connection string read at construction. Writes run in a transaction and report success as "OK"
 * or true and failure as the exception text or false; reads return null on failure.
 * DesactivaDosificacionComputarizada finishes an expired in-use row, and
 * ActivaDosificacionesComputarizada puts an unexpired unused row in use when none is active.
 * Calling them in that order for one date can move a branch on to its next row.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;

namespace Soltenix.Gestor.Managers
{
    public class DosificacionManager
    {
        private IGestorDosificacion _GestorDosificacion;
        private IGestorSucursal _GestorSucursal;
        private IGestorEmpresa _GestorEmpresa;
        private string _CadenaConexion;
        /// <summary>
        /// Creates the three gestores directly and reads the connection string once; each method
        /// then opens its own context with it.
        /// </summary>
        public DosificacionManager()
        {
            _GestorDosificacion = new GestorDosificacion();
            _GestorSucursal = new GestorSucursal();
            _GestorEmpresa = new GestorEmpresa();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// DosificacionDto here is the method's own type parameter, which hides the model class of
        /// that name. The caller picks the element type and the gestor fills the list. Returns null
        /// on failure.
        /// </summary>
        public List<DosificacionDto> ObtieneDosificaciones<DosificacionDto>(string pCodSucursal)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorDosificacion.ObtieneDosificaciones<DosificacionDto>(pCodSucursal, db);
                }
                catch (Exception ex)
                {
                    var mensaje = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// LeyRentaDto is likewise a type parameter chosen by the caller; returns null on failure.
        /// </summary>
        public List<LeyRentaDto> ObtieneLeyRenta<LeyRentaDto>()
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorDosificacion.ObtieneLeyRenta<LeyRentaDto>(db);
                }
                catch (Exception ex)
                {
                    var mensaje = ex.Message;
                    return null;
                }
            }
        }
        public List<SucursalDto> ObtieneSucursalesActivos()
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Loads all branches, then keeps only those with Activo true, filtering in
                    // memory.
                    var lista= _GestorSucursal.ObtieneSucursales(db).ToList();
                    var list2 = lista.Where(s => s.Activo == true).ToList();
                    return list2;
                }
                catch(Exception ex)
                {
                    var mensaje = ex.Message;
                    return null;
                }
            }
        }
        public List<EmpresaDto> ObtenerEmpresas()
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Loads all companies the same way, then keeps those with Activo true.
                    var lista = _GestorEmpresa.ObtenerEmpresas(db).ToList();
                    var list2 = lista.Where(s => s.Activo == true).ToList();
                    return list2;
                }
                catch (Exception ex)
                {
                    var mensaje = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// Copies every DTO field onto a new entity, including NumAutorizacion and Numero, and
        /// saves it in its own transaction. Returns "OK" or the exception message.
        /// </summary>
        public string InsertaDosificacion(DosificacionDto dosificacionDto)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                using (DbContextTransaction pContextoTransa = db.Database.BeginTransaction())
                {
                    try
                    {
                        Dosificacion dosificacionTemp = new Dosificacion();

                        dosificacionTemp.Actual = dosificacionDto.Actual;
                        dosificacionTemp.CodLeyenda = dosificacionDto.CodLeyenda;
                        dosificacionTemp.CodSucursal = dosificacionDto.CodSucursal;
                        dosificacionTemp.CodUsuario = dosificacionDto.CodUsuario;
                        dosificacionTemp.EnUso = dosificacionDto.EnUso;
                        dosificacionTemp.Fecha = dosificacionDto.Fecha;
                        dosificacionTemp.FechaExpiracion = dosificacionDto.FechaExpiracion;
                        dosificacionTemp.Final = dosificacionDto.Final;
                        dosificacionTemp.Finalizada = dosificacionDto.Finalizada;
                        dosificacionTemp.Inicio = dosificacionDto.Inicio;
                        dosificacionTemp.Llave = dosificacionDto.Llave;
                        dosificacionTemp.NumAutorizacion = dosificacionDto.NumAutorizacion;
                        dosificacionTemp.Numero = dosificacionDto.Numero;
                        dosificacionTemp.RManual = dosificacionDto.RManual;
                        dosificacionTemp.Sfc = dosificacionDto.Sfc;

                        db.Dosificacion.Add(dosificacionTemp);
                        // SaveChanges runs before Commit so the insert is written inside the
                        // transaction; a failure in it leads to the rollback.
                        db.SaveChanges();
                        pContextoTransa.Commit();
                        return "OK";
                    }
                    catch(Exception ex)
                    {
                        pContextoTransa.Rollback();
                        var mensaje = ex.Message;
                        return mensaje;
                    }
                }
            }
        }
        /// <summary>
        /// Finds the row by NumAutorizacion and overwrites its other fields except Numero;
        /// NumAutorizacion is the lookup key and is not copied. If no row matches, the null
        /// dereference that follows is caught, the transaction rolls back and false is returned.
        /// </summary>
        public bool ModificarDosificacion(DosificacionDto dosificacionDto)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                using (DbContextTransaction pContextoTransa = db.Database.BeginTransaction())
                {
                    try
                    {
                        // FirstOrDefault takes a single row even if several share the
                        // authorization number, and only that row is changed.
                        var dosificacionTemp = db.Dosificacion.Where(x => x.NumAutorizacion == dosificacionDto.NumAutorizacion).FirstOrDefault();

                        dosificacionTemp.Actual = dosificacionDto.Actual;
                        dosificacionTemp.CodLeyenda = dosificacionDto.CodLeyenda;
                        dosificacionTemp.CodSucursal = dosificacionDto.CodSucursal;
                        dosificacionTemp.CodUsuario = dosificacionDto.CodUsuario;
                        dosificacionTemp.EnUso = dosificacionDto.EnUso;
                        dosificacionTemp.Fecha = dosificacionDto.Fecha;
                        dosificacionTemp.FechaExpiracion = dosificacionDto.FechaExpiracion;
                        dosificacionTemp.Final = dosificacionDto.Final;
                        dosificacionTemp.Finalizada = dosificacionDto.Finalizada;
                        dosificacionTemp.Inicio = dosificacionDto.Inicio;
                        dosificacionTemp.Llave = dosificacionDto.Llave;
                        dosificacionTemp.RManual = dosificacionDto.RManual;
                        dosificacionTemp.Sfc = dosificacionDto.Sfc;

                        db.SaveChanges();
                        pContextoTransa.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        pContextoTransa.Rollback();
                        var mensaje = ex.Message;
                        return false;
                    }
                }
            }
        }
        /// <summary>
        /// pActivaSfe defaults to false and is passed to the gestor with the other filters; returns
        /// null on failure.
        /// </summary>
        public DataTable ObtieneDosificacionesActivos(string pCodSucursal, bool pManual, bool pActivaSfe=false)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                   var result = _GestorDosificacion.ObtieneDosificacionesActivos(pCodSucursal, pManual, db, pActivaSfe);
                    return result;
                }
                catch (Exception ex)
                {
                    var mensaje = ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// Closes one row with RManual false. It must match the authorization and the branch, be in
        /// use, and have expired strictly before pFecha's day.
        /// </summary>
        public bool DesactivaDosificacionComputarizada(string pNumAutorizacion, string pCodSucursal,DateTime pFecha)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                using (DbContextTransaction pContextoTransa = db.Database.BeginTransaction())
                {
                    try
                    {
                        // TruncateTime compares dates only. With FechaExpiracion on the 10th, a
                        // pFecha at any time on the 10th leaves the row alone, while any time on
                        // the 11th matches.
                        var dosificacionTemp = db.Dosificacion.Where(x => x.NumAutorizacion == pNumAutorizacion && x.CodSucursal == pCodSucursal 
                                                                     && x.EnUso==true && x.RManual==false && DbFunctions.TruncateTime(x.FechaExpiracion) < DbFunctions.TruncateTime(pFecha)).FirstOrDefault();
                        // No match is not an error: SaveChanges has nothing to write and the
                        // method still returns true.
                        if (dosificacionTemp != null)
                        {
                            dosificacionTemp.EnUso = false;
                            dosificacionTemp.Finalizada = true;                     
                        }
                        db.SaveChanges();
                        pContextoTransa.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        var mensaje = ex.Message;
                        pContextoTransa.Rollback();
                        return false;
                    }
                }
            }
        }
        /// <summary>
        /// Makes sure the branch has one unexpired, unfinished, in-use row with RManual false. If
        /// one already exists, nothing changes and the method returns true.
        /// </summary>
        public bool ActivaDosificacionesComputarizada(string pCodSucursal, DateTime pFecha)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                using (DbContextTransaction pContextoTransa = db.Database.BeginTransaction())
                {
                    try
                    {
                        //Primero consultamos si en la lista de la sucursal exista alguna dosificacion que este activa
                        var dosificacionTemp = db.Dosificacion.Where(x => x.CodSucursal == pCodSucursal
                                                                     && x.EnUso == true && x.Finalizada==false && x.RManual == false
                                                                     && DbFunctions.TruncateTime(x.FechaExpiracion) >= DbFunctions.TruncateTime(pFecha)).FirstOrDefault();
                        // An expired row still flagged EnUso fails the date test above, so it does
                        // not block promotion here.
                        if (dosificacionTemp == null) //Si no hay dosificaciones activa, activamos la primera en la lista de las sgtes por NO empezar
                        {
                            // At most one row is promoted per call. There is no OrderBy, so the
                            // row taken is whichever the database returns first; if none
                            // qualifies, nothing changes.
                            var dosificaciones = db.Dosificacion.Where(x => x.CodSucursal == pCodSucursal
                                                                     && x.EnUso == false && x.Finalizada == false && x.RManual == false
                                                                     && DbFunctions.TruncateTime(x.FechaExpiracion) >= DbFunctions.TruncateTime(pFecha)).FirstOrDefault();
                            if (dosificaciones != null)
                                dosificaciones.EnUso = true;

                        }
                        // True means the transaction committed, whether or not a row was promoted.
                        db.SaveChanges();
                        pContextoTransa.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        var mensaje = ex.Message;
                        pContextoTransa.Rollback();
                        return false;
                    }
                }
            }
        }
    }
}
