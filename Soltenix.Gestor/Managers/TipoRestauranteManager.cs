/*
 * Maintains TipoRestaurante records. Filtering and listing go through IGestorTipoRestaurante,
 * while insert-or-update works on the entity set directly within a transaction. ObtenerCodigo
 * builds the next code from the value the gestor returns. Each method opens and disposes its own
 * EVNETECEntities context.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces.Arboles;
using Soltenix.Gestor.Negocio.Arboles;
using Soltenix.Poco.Entity_Manager;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soltenix.Gestor.Managers
{
    public class TipoRestauranteManager
    {
        private IGestorTipoRestaurante _GestorTipoRestaurante;
        private string _CadenaConexion;
        public TipoRestauranteManager()
        {
            _GestorTipoRestaurante = new GestorTipoRestaurante();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// TipoRestauranteDto is a method type parameter chosen by the caller and passed unchanged
        /// to the gestor. Any failure returns null.
        /// </summary>
        public List<TipoRestauranteDto> FiltroDatos<TipoRestauranteDto>(string pDescripcion, bool pListado)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var result = _GestorTipoRestaurante.FiltroDatos<TipoRestauranteDto>(pDescripcion, pListado, contexto);
                    return result;
                }catch(Exception ex)
                {
                    string _mensajeError = ex.Message;
                    return null;
                }
            }
        }

        public bool InsertaUpdateTipoRestaurante(string pCodTipoRest, string pNombre, bool pActivo)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            using (var transaccion = contexto.Database.BeginTransaction())
            try
            {
                // SingleOrDefault throws if more than one row has the code, which rolls back and
                // returns false. When no row is found, a new record is added.
                var pTipo = contexto.TipoRestaurante.Where(pv => pv.CodTipoRest == pCodTipoRest).SingleOrDefault();
                if (pTipo == null)
                {
                    contexto.TipoRestaurante.Add(new TipoRestaurante
                    {
                        CodTipoRest = pCodTipoRest,
                        Nombre = pNombre,
                        Activo = pActivo
                    });
                }
                else
                {
                    // The found entity is tracked by the context, so setting its properties is
                    // enough for SaveChanges to issue the update.
                    pTipo.Activo = pActivo;
                    pTipo.Nombre = pNombre;
                    pTipo.CodTipoRest = pCodTipoRest;
                }

                contexto.SaveChanges();
                transaccion.Commit();

                return true;

            }catch(Exception ex)
            {
                string _errorMessage = ex.Message;
                transaccion.Rollback();
                transaccion.Dispose();
                return false;
            }

        }

        public string ObtenerCodigo()
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                // There is no try block here, so database errors and unconvertible values
                // propagate to the caller. A null from the gestor converts to 0 and gives "01".
                int maximaOperaciones = Convert.ToInt32(_GestorTipoRestaurante.ObtenerCodigo(contexto));
                // Results below 10 get one leading zero: a value of 4 gives "05", 8 gives "09", 9
                // gives "10" and 99 gives "100".
                if (maximaOperaciones < 9) return "0" + (maximaOperaciones + 1).ToString();
                else return (maximaOperaciones + 1).ToString();
            }
        }

        public List<TipoRestauranteLista> ObtieneListaTipoRestaurante<TipoRestauranteLista>()
        {
            using (var contexo = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The type parameter is supplied by the caller, even though its name matches a
                    // type. Null is returned on failure.
                    var result = _GestorTipoRestaurante.ObtieneListaTipoRestaurante<TipoRestauranteLista>(contexo);
                    return result;
                }catch(Exception ex)
                {
                    string _menssaeError = ex.Message;
                    return null;
                }
            }
        }

    }
}
