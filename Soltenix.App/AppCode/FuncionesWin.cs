using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Soltenix.App.Formularios;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;

namespace Soltenix.App.AppCode
{
    /// <summary>
    /// Funciones de ventana compartidas por las formas.
    /// </summary>
    public static class FuncionesWin
    {
        #region Menus

        /// <summary>
        /// Habilita cada opcion de la barra de menus de Principal (menuPrin) segun los accesos que el
        /// usuario tiene hoy en SOLTENIX.Accesos: una opcion (nodo de SOLTENIX.Arbol) queda
        /// habilitada si su proceso esta entre los accesos activos del usuario, y un menu raiz si
        /// alguna de sus opciones lo esta. No cambia menuPrin.Enabled: eso lo deciden los menus de
        /// botones al abrirse y al cerrarse. Sin usuario o sin base de datos no hace nada.
        /// </summary>
        public static void HabilitarMenus()
        {
            if (Principal.menuPrin == null || string.IsNullOrEmpty(Principal.idUsuarioPrincipal))
                return;

            List<AccesosUsuarioDto> accesos;
            try
            {
                accesos = new LoginManager().ObtieneAccesosUsuario(Principal.idUsuarioPrincipal, Principal.EsSucursal());
            }
            catch (Exception ex)
            {
                var error = ex.Message;
                return;
            }
            if (accesos == null)
                return;

            HashSet<string> procesos = new HashSet<string>(accesos.Where(a => a.Proceso != null).Select(a => a.Proceso.Trim()));

            foreach (ToolStripItem item in Principal.menuPrin.Items)
            {
                if (item is ToolStripMenuItem raiz)
                    raiz.Enabled = HabilitarOpcion(raiz, procesos);
            }
        }

        /// <summary>
        /// Habilita la opcion y sus hijas; devuelve si quedo habilitada.
        /// </summary>
        private static bool HabilitarOpcion(ToolStripMenuItem pOpcion, HashSet<string> pProcesos)
        {
            if (pOpcion.DropDownItems.Count == 0)
            {
                ArbolAccesosDto nodo = pOpcion.Tag as ArbolAccesosDto;
                pOpcion.Enabled = nodo != null && nodo.Hijo != null && pProcesos.Contains(nodo.Hijo.Trim());
                return pOpcion.Enabled;
            }

            bool alguna = false;
            foreach (ToolStripItem hija in pOpcion.DropDownItems)
            {
                if (hija is ToolStripMenuItem opcion && HabilitarOpcion(opcion, pProcesos))
                    alguna = true;
            }
            pOpcion.Enabled = alguna;
            return alguna;
        }

        #endregion
    }
}
