/*
 * Supplies tree data from a MotivoSalidaIngresoManager held for the instance's lifetime. The
 * manager receives no context, so the context passed to each method is not used.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolMotivos : IArbolFactory
    {
        private MotivoSalidaIngresoManager _MotivoSalidaIngresoManager;

        public ArbolMotivos()
        {
            _MotivoSalidaIngresoManager = new MotivoSalidaIngresoManager();
        }

        public object CreacionFormulario()
        {
            UtilFormulario _UtilFormulario = new UtilFormulario();
            object _Form = _UtilFormulario.CrearObjetoFromNombre("CreaMotivos");
            return _Form;
        }

        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            return _MotivoSalidaIngresoManager.FiltrarMotivoSalidaIngreso<T>(pDato, pListado);
        }

        /// <summary>
        /// Both flags are dropped before the manager call.
        /// </summary>
        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            return _MotivoSalidaIngresoManager.ObtenerListaMotivoSalidaIngresosArbol<T>();
        }

        /// <summary>
        /// Maps a numeric type to its label: 1 gives "INGRESOS", 2 gives "EGRESOS" and 3 gives
        /// "TRASPASOS". Any other value, such as 0, 4 or a negative number, gives "OTROS".
        /// </summary>
        private string FormateoTipo(int pTipo)
        {
            switch (pTipo)
            {
                case 1:
                    return "INGRESOS";
                case 2:
                    return "EGRESOS";
                case 3:
                    return "TRASPASOS";
                default:
                    return "OTROS";
            }
        }
    }
}
