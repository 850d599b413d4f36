/*
 * Instantiates a type from the Soltenix.App assembly by its class name.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Soltenix.Comun.Utils
{
    public class UtilFormulario
    {
        public object CrearObjetoFromNombre(string nombreClase)
        {
            // Matches the simple name only; First throws when none matches.
            Type tipo = Assembly.Load("Soltenix.App").GetTypes().First(x => x.Name == nombreClase);
            return Activator.CreateInstance(tipo);
        }
    }
}
