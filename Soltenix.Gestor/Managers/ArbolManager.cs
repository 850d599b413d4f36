using System;
using System.Collections.Generic;
using Soltenix.Gestor.Factories;
using Soltenix.Gestor.Factories.Implementacion.Arboles;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Arboles;
using Newtonsoft.Json;
using ArbolFactory = Soltenix.Gestor.Factories.Implementacion.Arboles.ArbolFactory;

namespace Soltenix.Gestor.Managers
{
    /// <summary>
    /// Drives one kind of setup-form tree; the tree type string chosen at construction fixes which
    /// factory handles every later call.
    /// </summary>
    public class ArbolManager
    {
        #region VARIABLES

        private IArbolFactory _ArbolFactory;
        private ArbolFactory _ArbolEspecifico = new ArbolEspecifico();

        #endregion

        #region CONSTRUCTOR

        public ArbolManager(string tipoArbol)
        {
            // Whatever the specific tree factory returns for this type is stored and used by all
            // later calls.
            _ArbolFactory = _ArbolEspecifico.arbolImplementacion(tipoArbol);
        }

        #endregion

        #region PROPIEDADES


        /// <summary>
        /// MODIFIACION DEL TITULO DEL FORMULARIO CUANDO ES CREACION DE REGISTRO
        /// </summary>
        /// <param name="tipoArbol"></param>
        /// <returns></returns>
        public BaseArbolModel DefinirTituloFormulario(string tipoArbol)
        {
            // Builds a fresh model from the type passed here, which may differ from the type given
            // to the constructor.
            BaseArbolModel modelo = new BaseArbolModel(tipoArbol);

            return modelo;
        }



        #endregion


        #region FUNCIONES|METODOS

        /// <summary>
        /// JSON CREACION EN FUNCION DEL TIPO DE ARBOL
        /// </summary>
        /// <returns></returns>
        public Object FormularioCreacion()
        {
            // Result is typed as Object; callers must know which form model the chosen tree type
            // produces.
            return _ArbolFactory.CreacionFormulario();
        }

        /// <summary>
        /// POBLAR ARBOL
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pLista"></param>
        /// <param name="pActivo"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public List<T> PoblarArbol<T>(bool pLista, bool pActivo, EVNETECEntities contexto)
        {

            // Unlike the other managers, the caller owns the context here and must keep it open
            // until it has used the list.
            List<T> lista = _ArbolFactory.PoblarArbol<T>(pLista, pActivo, contexto);

            return lista;
        }

        /// <summary>
        /// FILTRAR ARBOL
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pDato"></param>
        /// <param name="pLstado"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public List<T> FiltroDatos<T>(string pDato, bool pLstado, EVNETECEntities contexto)
        {
            // Filters with the caller's context, which must stay alive while the results are used.
            List<T> lista = _ArbolFactory.FiltrarDatos<T>(pDato, pLstado, contexto);
            return lista;
        }


        #endregion
    }
}
