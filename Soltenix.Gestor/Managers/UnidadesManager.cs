/*
 * Manages Unidades records. Filtering and next-code lookup go through IGestorUnidad, and
 * InsertUpdateUnidad adds or updates a unit directly on the context inside a transaction. Each
 * call opens and disposes its own EVNETECEntities context. The read methods return null on
 * failure, while the write method reports its outcome as a string.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soltenix.Gestor.Managers
{
    public class UnidadesManager
    {
        private readonly IGestorUnidad _GestorUnidad;
        private readonly string _CadenaConexion;

        public UnidadesManager()
        {
            _GestorUnidad = new GestorUnidad();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        public List<UnidadesDto> FiltrarUnidad<UnidadesDto>(string pDatosBusqueda, bool pTipoBusqueda)
        {
            using (var _Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // UnidadesDto is a method type parameter chosen by the caller and passed
                    // straight to the gestor.
                    return _GestorUnidad.FiltrarUnidad<UnidadesDto>(pDatosBusqueda, pTipoBusqueda, _Context);
                }
                catch (Exception ex)
                {
                    string _Message = ex.Message;
                    return null;
                }
            }
        }

        public string ObtieneCodigoUnidad()
        {
            using (var _Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Returns whatever code the gestor produces, or null if it throws.
                    return _GestorUnidad.ObtieneCodigoUnidad(_Context);
                }
                catch (Exception ex)
                {
                    string _Message = ex.Message;
                    return null;
                }
            }
        }

        public string InsertUpdateUnidad(string pCodigo, string pDescripcion, bool pActivo)
        {
            using (var _Context = new EVNETECEntities(_CadenaConexion))
            using (var _transaction = _Context.Database.BeginTransaction())
                try
                {
                    // The lookup by code decides between insert and update. SingleOrDefault throws
                    // on duplicate codes, and that exception lands in the catch.
                    var _unidad = _Context.Unidades.Where(pv => pv.CodUnidad == pCodigo).SingleOrDefault();

                    if (_unidad == null)
                    {
                        _Context.Unidades.Add(new Unidades
                        {
                            CodUnidad = pCodigo,
                            DescripcionUnidad = pDescripcion,
                            Activo = pActivo,
                        });
                    }
                    else
                    {
                        _unidad.Activo = pActivo;
                        _unidad.DescripcionUnidad = pDescripcion;
                        _unidad.CodUnidad = pCodigo;
                    }

                    _Context.SaveChanges();
                    _transaction.Commit();
                    // Success is signalled by the literal "OK", and failure returns the exception
                    // message instead, so callers compare the result against "OK".
                    return "OK";
                }
                catch (Exception Ex)
                {
                    string _exMessage = Ex.Message;
                    _transaction.Rollback();
                    _transaction.Dispose();
                    // The rollback runs before the message is returned, so nothing from this call
                    // is saved.
                    return _exMessage;
                }
        }


    }
}
