using System;
using System.Windows.Forms;
using Soltenix.App.Formularios;

namespace Soltenix.App
{
    internal static class Program
    {
        /// <summary>
        /// Punto de entrada: la ventana principal (ingreso del usuario y contenedor MDI).
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Principal());
        }
    }
}
