/*
 * Lists, filters and saves exit/entry reasons and proposes the next reason code. Each method opens
 * its own context on the connection string read in the constructor and delegates queries to
 * IGestorMotivoSalidaIngreso. The list method returns null on error, filtering rethrows, and
 * saving returns "OK" or the exception message. A code from ObtieneCodigoMotivoSalidaIngreso can
 * be passed to InsertUpdateMotivoSalidaIngreso, which inserts when no row has that code and
 * updates the existing row otherwise.
 */
using System;
using System.Collections.Generic;
using Soltenix.Gestor.Interfaces.Arboles;
using Soltenix.Gestor.Negocio.Arboles;
using Soltenix.Comun.Utils;
using Soltenix.Poco.Entity_Manager;
using System.Linq;

namespace Soltenix.Gestor.Managers
{
    public class MotivoSalidaIngresoManager
    {
        IGestorMotivoSalidaIngreso _GestorMotivoSalidaIngreso;
        private string _CadenaConexion;

        public MotivoSalidaIngresoManager()
        {
            this._GestorMotivoSalidaIngreso = new GestorMotivoSalidaIngreso();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }


        /// <summary>
        /// The type parameter has the same name as a type, so inside this method
        /// MotivoSalidaIngresoLista means whatever type the caller supplies, and it is passed on
        /// unchanged to the gestor.
        /// </summary>
        public List<MotivoSalidaIngresoLista> ObtenerListaMotivoSalidaIngresosArbol<MotivoSalidaIngresoLista>()
        {
            using (EVNETECEntities vModelEVNETEC = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<MotivoSalidaIngresoLista> vLista = _GestorMotivoSalidaIngreso.ObtenerListaMotivoSalidaIngresosArbol<MotivoSalidaIngresoLista>(vModelEVNETEC);
                    return vLista;
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;
                    // Errors yield null rather than an empty list.
                    return null;
                }
            }

        }

        public List<MotivoSalidaIngresoDto> FiltrarMotivoSalidaIngreso<MotivoSalidaIngresoDto>(string pDescripcion, bool pListado)
        {
            using (EVNETECEntities vModelEVNETEC = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<MotivoSalidaIngresoDto> vDatos = _GestorMotivoSalidaIngreso.FiltrarMotivoSalidaIngreso<MotivoSalidaIngresoDto>(pDescripcion, pListado, vModelEVNETEC);

                    return vDatos;
                }
                catch (Exception ex)
                {
                    string vMsj = ex.Message;
                    // Unlike the list method, errors here reach the caller; a bare throw keeps the
                    // original stack trace.
                    throw;
                }
            }
        }

        public string ObtieneCodigoMotivoSalidaIngreso()
        {
            using (EVNETECEntities vModelEVNETEC = new EVNETECEntities(_CadenaConexion))
            {
                // Adds one to the value from the gestor and pads to two digits only below 10: 4
                // gives "05", 8 gives "09", 9 gives "10", 12 gives "13". Nothing here catches
                // exceptions, so query errors propagate.
                int vDatos = Convert.ToInt32(_GestorMotivoSalidaIngreso.ObtieneCodigoMotivoSalidaIngreso(vModelEVNETEC));

                if (vDatos < 9)
                    return "0" + (vDatos + 1).ToString();
                else
                    return (vDatos + 1).ToString();
            }
        }

        public string InsertUpdateMotivoSalidaIngreso(string pCodigo, string pDescripcion, bool pActivo)
        {
            using (EVNETECEntities vModelEVNETEC = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbTran = vModelEVNETEC.Database.BeginTransaction())
                {
                    try
                    {
                        // SingleOrDefault throws if more than one row shares the code; that
                        // exception is caught below and its message returned.
                        var vSearchEliminado = (from pv in vModelEVNETEC.MotivoSalidaIngreso where pv.CodMotivo == pCodigo select pv).SingleOrDefault();

                        if (vSearchEliminado == null)
                        {
                            vModelEVNETEC.MotivoSalidaIngreso.Add(new MotivoSalidaIngreso
                            {                                
                                CodMotivo = pCodigo,
                                Descripcion = pDescripcion,
                                Activo = pActivo                                
                            });
                        }
                        else
                        {
                            // CodMotivo already equals pCodigo because the row was found by it, so
                            // in practice only the description and active flag change.
                            vSearchEliminado.CodMotivo = pCodigo;
                            vSearchEliminado.Descripcion = pDescripcion;
                            vSearchEliminado.Activo = pActivo;
                        }

                        vModelEVNETEC.SaveChanges();
                        dbTran.Commit();
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        string vMsj = ex.Message;
                        // The transaction is rolled back and disposed here, and the using block
                        // disposes it again on leaving.
                        dbTran.Rollback();
                        dbTran.Dispose();
                        return vMsj;
                    }

                }

            }
        }

    }
}
