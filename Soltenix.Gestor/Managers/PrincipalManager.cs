/*
 * Serves startup lookups. It filters branches and builds a staff member's full name through their
 * gestores, each with a short-lived context. It also stores the selected city and central city in
 * static fields of UtilFunciones. No method here catches exceptions, so query failures reach the
 * caller.
 */
using System.Collections.Generic;
using Soltenix.Poco.Modelos;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Comun.Utils;

namespace Soltenix.Gestor.Managers
{
    public class PrincipalManager
    {
        private readonly IGestorSucursal gestorSucursal;
        private readonly IGestorPersonal gestorPersonal;
        private readonly string _CadenaConexion;

        public PrincipalManager()
        {
            gestorSucursal = new GestorSucursal();
            gestorPersonal = new GestorPersonal();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        public List<SucursalDto> FiltrarDatosSucursal(string pSucursal, bool pBusqueda)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                return gestorSucursal.FiltrarDatosSucursal<SucursalDto>(pSucursal, pBusqueda, contexto);
            }
        }

        public string ObtenerNombrePersonal(string pCodUsuario)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                // A missing staff record gives null.
                var datosPersonal = gestorPersonal.ObtenerPersonalCodigo(pCodUsuario, contexto);
                if (datosPersonal == null)
                    return null;
                // Parts are joined with single spaces, and a null part becomes an empty string, so
                // a missing Paterno leaves two spaces between the other names.
                return datosPersonal.Nombre + " " + datosPersonal.Paterno + " " + datosPersonal.Materno;
            }
        }

        public void AsignarCiudad(string ciudad)
        {
            // This is a static field, so the value is shared process-wide with anything that reads
            // UtilFunciones.ciudad, until the next assignment.
            UtilFunciones.ciudad = ciudad;
        }

        public void AsignarCiudadCentral(string ciudadCentral)
        {
            UtilFunciones.ciudadCentral = ciudadCentral;
        }
    }
}
