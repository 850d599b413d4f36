/*
 * Returns contingency-event lists by passing the filter arguments and a fresh EVNETECEntities
 * context to IGestorSfe_EventoContingencias, with one context opened and disposed per call.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soltenix.Gestor.Managers
{
    public class Sfe_EventoContingenciasManager
    {
        private IGestorSfe_EventoContingencias _GestorSfe_EventoContingencias;
        private readonly string _CadenaConexion;

        public Sfe_EventoContingenciasManager()
        {
            _GestorSfe_EventoContingencias = new GestorSfe_EventoContingencias();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        public List<ListaEventoContingenciaDto> ObtenerContingenciaActiva(int pOpciones, string pBusqueda, bool pActivo)
        {
            using (var _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The generic call is bound to ListaEventoContingenciaDto and materialized
                    // with ToList before the context is disposed. Any exception yields null
                    // instead of a list.
                    List<ListaEventoContingenciaDto> _resul = _GestorSfe_EventoContingencias.ObtenerListaContingencia<ListaEventoContingenciaDto>(pOpciones, pBusqueda, pActivo, _Contexto).ToList();
                    return _resul;
                }catch(Exception ex)
                {
                    string _MensajeError = ex.Message;
                    return null;
                }
            }
        }
    }
}
