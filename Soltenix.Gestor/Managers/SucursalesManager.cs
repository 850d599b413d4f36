/*
 * Wraps the branch gestor and also reads and writes branch rows and their contact data directly
 * through Entity Framework. Each method opens its own context from the connection string captured
 * in the constructor and disposes it on return. Gestor-backed reads turn exceptions into null, the
 * upsert returns "OK" or the error message, and ObtieneSucursales lets exceptions through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Configuracion;
using Soltenix.Gestor.Negocio;

namespace Soltenix.Gestor.Managers
{
    public class SucursalesManager
    {
        /// <summary>
        /// Used by the filter, code and Py-region methods; the insert/update and the full listing
        /// query the context themselves instead.
        /// </summary>
        private readonly IGestorSucursal _GestorSucursal;

        private readonly string _CadenaConexion;

        public SucursalesManager()
        {
            _GestorSucursal = new GestorSucursal();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }


        /// <summary>
        /// SucursalDto is a type parameter here and hides the DTO class, so the caller picks the
        /// element type. Null on any exception.
        /// </summary>
        public List<SucursalDto> FiltrarDatosSucursal<SucursalDto>(String pSucursal, bool pBusqueda)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorSucursal.FiltrarDatosSucursal<SucursalDto>(pSucursal, pBusqueda, bd);
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }
        }


        /// <summary>
        /// SucursalLista is likewise a type parameter; returns null when the gestor throws.
        /// </summary>
        public List<SucursalLista> ObtenerListaSucursales<SucursalLista>()
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorSucursal.ObtenerListaSucursales<SucursalLista>(bd);

                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }
        }



        /// <summary>
        /// Derives the next branch code from the gestor's current value, padded to two digits while
        /// the result is a single digit.
        /// </summary>
        public string ObtieneCodigoSucursal()
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Convert.ToInt32 yields 0 for a null value, so that case gives "01"; text
                    // that is not a whole number throws and ends in a null return.
                    int codigo = Convert.ToInt32(_GestorSucursal.ObtieneCodigoSucursal(bd));

                    // The test is on the current code, before adding one: 4 returns "05", 8
                    // returns "09", 9 returns "10" and 12 returns "13".
                    if (codigo < 9)
                        return "0" + (codigo + 1);
                    else
                        return (codigo + 1).ToString();
                }
                catch (Exception ex)
                {
                    string error = ex.Message;

                    return null;
                }
            }
        }
        
        /// <summary>
        /// Loads every Sucursales row into memory and copies it to a DTO; there is no catch, so
        /// database errors reach the caller.
        /// </summary>
        public List<SucursalDto> ObtieneSucursales()
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                var lstSucursalDto = new List<SucursalDto>();

                foreach (var item in bd.Sucursales.ToList())
                {
                    // CodSucursal is trimmed, the only field altered on the way out; a null code
                    // would throw here.
                    lstSucursalDto.Add(new SucursalDto()
                    {
                        CodTipoRest = item.CodTipoRest,
                        CodSucursal = item.CodSucursal.Trim(),
                        NombreSucursal = item.NombreSucursal,
                        Activo = item.Activo,
                        Direccion = item.Direccion,
                        Servidor = item.Servidor,
                        SucII = item.SucII,
                        IdRegion = item.IdRegion,
                        NroSillas = item.NroSillas,
                        Telefono = item.Telefono
                    });
                }

                return lstSucursalDto;
            }
        }


        /// <summary>
        /// Inserts or updates a branch and its DatosSucursal row with the two email addresses, both
        /// keyed by CodSucursal, inside one transaction; returns "OK" or the exception message.
        /// </summary>
        public string InsertUpdateSucursal(SucursalDto pSucursalDto, string pCorreo1, string pCorreo2)
        {
            using (var bd = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = bd.Database.BeginTransaction())
                {
                    try
                    {
                        // SingleOrDefault throws when two branches share the code, which rolls
                        // back and returns that message.
                        var sucursal = bd.Sucursales.Where(pv => pv.CodSucursal == pSucursalDto.CodSucursal).SingleOrDefault();

                        if (sucursal == null)
                        {
                            bd.Sucursales.Add(new Sucursales()
                            {
                                CodSucursal = pSucursalDto.CodSucursal,
                                NombreSucursal = pSucursalDto.NombreSucursal,
                                Activo = pSucursalDto.Activo,
                                CodTipoRest = pSucursalDto.CodTipoRest,
                                Direccion = pSucursalDto.Direccion,
                                IdRegion = pSucursalDto.IdRegion,
                                Servidor = pSucursalDto.Servidor,
                                SucII = pSucursalDto.SucII,
                                NroSillas = pSucursalDto.NroSillas,
                                Telefono = pSucursalDto.Telefono
                            });
                        }
                        else
                        {
                            sucursal.CodSucursal = pSucursalDto.CodSucursal;
                            sucursal.NombreSucursal = pSucursalDto.NombreSucursal;
                            sucursal.Activo = pSucursalDto.Activo;
                            sucursal.CodTipoRest = pSucursalDto.CodTipoRest;
                            sucursal.Direccion = pSucursalDto.Direccion;
                            sucursal.IdRegion = pSucursalDto.IdRegion;
                            sucursal.Servidor = pSucursalDto.Servidor;
                            sucursal.SucII = pSucursalDto.SucII;
                            sucursal.NroSillas = pSucursalDto.NroSillas;
                            sucursal.Telefono = pSucursalDto.Telefono;
                        }

                        // In both branches below the email columns take the arguments as given, so
                        // passing null clears a stored address.
                        var datosSucursal = bd.DatosSucursal.Where(pv => pv.CodSucursal == pSucursalDto.CodSucursal).SingleOrDefault();

                        if (datosSucursal == null)
                        {
                            bd.DatosSucursal.Add(new DatosSucursal()
                            {
                                CodSucursal = pSucursalDto.CodSucursal,
                                Correo1 = pCorreo1,
                                Correo2 = pCorreo2
                            });
                        }
                        else
                        {
                            datosSucursal.CodSucursal = pSucursalDto.CodSucursal;
                            datosSucursal.Correo1 = pCorreo1;
                            datosSucursal.Correo2 = pCorreo2;                         
                        }

                        // The branch and its contact row are saved in this one call, so a failure
                        // on either rolls back both.
                        bd.SaveChanges();

                        dbContextTransaction.Commit();

                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        string error = ex.Message;

                        dbContextTransaction.Rollback();

                        dbContextTransaction.Dispose();

                        return error;
                    }
                }
            }
        }

        #region Py

        /// <summary>
        /// Returns the gestor's additional data for the branch code, or null if the call throws.
        /// </summary>
        public DatosSucursalDto ObtieneAdicionalesDatosSucursal(string pCodSucursal)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    DatosSucursalDto correo = _GestorSucursal.ObtieneAdicionalesDatosSucursal(pCodSucursal, bd);

                    return correo;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;

                    return null;
                }
            }
        }





        /// <summary>
        /// Null on failure, like the other gestor-backed reads here.
        /// </summary>
        public List<SucursalLista> ObtieneSucursalesConsolidado()
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<SucursalLista> result = _GestorSucursal.ObtieneSucursalesConsolidado(bd);

                    return result;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;

                    return null;
                }
            }
        }


        /// <summary>
        /// Same null-on-exception handling as ObtieneSucursalesConsolidado.
        /// </summary>
        public List<SucursalLista> ObtieneSucursalesSinCentral()
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<SucursalLista> result = _GestorSucursal.ObtieneSucursalesSinCentral(bd);

                    return result;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;

                    return null;
                }
            }
        }
        #endregion
    }
}
