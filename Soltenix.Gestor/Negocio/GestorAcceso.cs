/*
 * Decides whether a user may run a process by matching the user's active access grants against the
 * process tree. The WC_SUC configuration value decides whether tree rows flagged Central or rows
 * flagged Sucursal count.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public class GestorAcceso : IGestorAcceso
    {
        /// <summary>
        /// Returns true when any active grant of pCodUsuario names a process listed as Hijo under a
        /// tree row whose trimmed Evento equals pProceso. pProceso itself is not trimmed.
        /// </summary>
        public bool ControlaAccesoUsuario(string pCodUsuario, string pProceso, EVNETECEntities contexto)
        {
            bool poder = false;

            // When WC_SUC is "00" only Central tree rows are used; any other value uses Sucursal
            // rows.
            if (contexto.Config.FirstOrDefault(x => x.Variable.Equals("WC_SUC")).Valor.Equals("00"))
            {
                //buscamos si tiene asignado el acceso
                if (contexto.Accesos.Any(x => x.CodUsuario.Equals(pCodUsuario) && x.Activo.Value && contexto.Arbol.Where(arbol => arbol.Evento.Trim().Equals(pProceso) && arbol.Central.Equals(true)).Select(arbol => arbol.Hijo).Contains(x.Proceso))) poder = true;
            }
            else
            {
                //buscamos si tiene asignado el acceso
                if (contexto.Accesos.Any(x => x.CodUsuario.Equals(pCodUsuario) && x.Activo.Value && contexto.Arbol.Where(arbol => arbol.Evento.Trim().Equals(pProceso) && arbol.Sucursal.Equals(true)).Select(arbol => arbol.Hijo).Contains(x.Proceso))) poder = true;
            }

            return poder;
        }


    }
}
