/*
 * Serves read-only queries about released vouchers in batches, each public method as a thin
 * wrapper around one IGestorValesLiberadosLotes call. Every method opens its own EVNETECEntities
 * context on the connection string read at construction, passes that context to the gestor with
 * the caller's filters, and returns the list it builds. The context is disposed when the method
 * returns or throws, and any exception is rethrown unchanged. Calls share only the gestor instance
 * and the stored connection strings, so they can be made in any order.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;

namespace Soltenix.Gestor.Managers
{
    public class ValesLiberadosLotesManager
    {
        #region ATRIBUTOS

        /// <summary>
        /// Built once in the constructor and reused by every method; it receives a context as an
        /// argument on each call rather than keeping one of its own.
        /// </summary>
        private IGestorValesLiberadosLotes _GestorValesLiberadosLotes;

        /// <summary>
        /// Read once when the manager is built, so a later change to what CadenaConexion returns
        /// does not affect an existing instance; every query in this class opens its context with
        /// this value.
        /// </summary>
        private String _CadenaConexion;
        private String _CadenaConexionCentral;

        #endregion ATRIBUTOS

        #region CONSTRUCTOR

        public ValesLiberadosLotesManager()
        {
            this._GestorValesLiberadosLotes = new GestorValesLiberadosLotes();
            this._CadenaConexion = Comun.Utils.ConexionBDCOI.CadenaConexion();
            this._CadenaConexionCentral = Comun.Utils.ConexionBDCOI.CadenaConexionCentral();
        }

        #endregion CONSTRUCTOR

        #region METODOS

        /// <summary>
        /// The empty-string default for pCodCliente is passed through as is; how the gestor treats
        /// an empty code is decided there, not here.
        /// </summary>
        public List<ValeLiberadoDto> GetValesLiberadosLotes(String pCodCliente = "")
        {
            // The context exists only for this call and is disposed when the using block exits,
            // including on exception; the gestor returns a List, so the rows are already loaded
            // before disposal.
            using (EVNETECEntities contexto = new EVNETECEntities(this._CadenaConexion))
            {
                try
                {
                    var consutla = this._GestorValesLiberadosLotes.GetValesLiberadosLotes(contexto, pCodCliente);
                    return consutla;
                }
                catch (Exception ex)
                {
                    var test = ex.Message;
                    // A bare throw rethrows the original exception with its stack trace, so
                    // callers see the gestor's or the database's error unchanged.
                    throw;
                }
            }
        }

        /// <summary>
        /// pAnulado is forwarded to the gestor unchanged as its filter, together with the optional
        /// client code.
        /// </summary>
        public List<ValesLiberadosControlLotesDto> GetValesLiberadosControlLotes(Boolean pAnulado, String pCodCliente = "")
        {
            using (EVNETECEntities contexto = new EVNETECEntities(this._CadenaConexion))
            {
                try
                {
                    var consutla = this._GestorValesLiberadosLotes.GetValesLiberadosControlLotes(contexto, pAnulado, pCodCliente);
                    return consutla;
                }
                catch (Exception ex)
                {
                    var test = ex.Message;
                    throw;
                }
            }
        }

        /// <summary>
        /// Calls the same gestor method, GetValesLiberadosLotesClasificacion, with the same
        /// arguments as the method of that name below, so for equal inputs both return the same
        /// list.
        /// </summary>
        public List<ValesLiberadoClasificacionDto> GetValesLiberadosLotesValor(Boolean pTipoValor, String pCodCliente = "")
        {
            using (EVNETECEntities contexto = new EVNETECEntities(this._CadenaConexion))
            {
                try
                {
                    var consutla = this._GestorValesLiberadosLotes.GetValesLiberadosLotesClasificacion(contexto, pTipoValor, pCodCliente);
                    return consutla;
                }
                catch (Exception ex)
                {
                    var test = ex.Message;
                    throw;
                }
            }
        }

        /// <summary>
        /// Takes no filter at all, so the result depends only on what the gestor reads from the
        /// local database.
        /// </summary>
        public List<CodigoNombreDto> GetClientesValesLotesSinFactura()
        {
            using (EVNETECEntities contexto = new EVNETECEntities(this._CadenaConexion))
            {
                try
                {
                    var consutla = this._GestorValesLiberadosLotes.GetClientesValesLotesSinFactura(contexto);
                    return consutla;
                }
                catch (Exception ex)
                {
                    var test = ex.Message;
                    throw;
                }
            }
        }

        public List<ValesLiberadosControlLotesDto> GetValesLotesSinFactura(String pCodCliente = "")
        {
            using (EVNETECEntities contexto = new EVNETECEntities(this._CadenaConexion))
            {
                try
                {
                    var consutla = this._GestorValesLiberadosLotes.GetValesLotesSinFactura(contexto, pCodCliente);
                    return consutla;
                }
                catch (Exception ex)
                {
                    var test = ex.Message;
                    throw;
                }
            }
        }

        /// <summary>
        /// pTipoValor and pCodCliente go straight to the gestor; the result type is the same
        /// classification DTO list that GetValesLiberadosLotesValor returns.
        /// </summary>
        public List<ValesLiberadoClasificacionDto> GetValesLiberadosLotesClasificacion(Boolean pTipoValor, String pCodCliente = "")
        {
            using (EVNETECEntities contexto = new EVNETECEntities(this._CadenaConexion))
            {
                try
                {
                    var consulta = this._GestorValesLiberadosLotes.GetValesLiberadosLotesClasificacion(contexto, pTipoValor, pCodCliente);
                    return consulta;
                }
                catch (Exception ex)
                {
                    var test = ex.Message;
                    throw;
                }
            }
        }

        /// <summary>
        /// Unlike the other queries, pCodCliente has no default here, so every caller must pass a
        /// client code explicitly.
        /// </summary>
        public List<ProductoValesLotesDto> GetProductosValesLotes(Boolean pTipoValor, String pCodCliente)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(this._CadenaConexion))
            {
                try
                {
                    var consultas = this._GestorValesLiberadosLotes.GetProductosValesLotes(contexto, pTipoValor, pCodCliente);
                    return consultas;
                }
                catch (Exception ex)
                {
                    var test = ex.Message;
                    throw;
                }
            }
        }

        public List<ValesProductosLotesDto> GetValesProductosLotes(String pCodCliente = "")
        {
            using (EVNETECEntities contexto = new EVNETECEntities(this._CadenaConexion))
            {
                try
                {
                    var consutla = this._GestorValesLiberadosLotes.GetValesProductosLotes(contexto, pCodCliente);
                    return consutla;
                }
                catch (Exception ex)
                {
                    var test = ex.Message;
                    throw;
                }
            }
        }

        #endregion METODOS
    }
}
