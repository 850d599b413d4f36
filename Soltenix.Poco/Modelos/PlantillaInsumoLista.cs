/*
 * Three plain data classes holding template rows as strings and flags, with no behavior or
 * validation.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    /// <summary>
    /// Each instance holds a single input code, so a template with several inputs needs one row per
    /// input.
    /// </summary>
    public class PlantillaInsumoLista
    {
        public String CodPlantilla { get; set; }
        public String CodInsumo { get; set; }
        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        public bool Activo { get; set; }
    }

    public class PlantillaStockLista
    {
        public String CodPlantilla { get; set; }
        public String DescripcionPlantilla { get; set; }
        public bool Activo { get; set; }
    }

    /// <summary>
    /// CodPlantillaPadre links a template to its parent, giving a tree list.
    /// </summary>
    public class PlantillaLista
    {
        public String CodPlantillaPadre { get; set; }
        public String CodPlantilla { get; set; }
        public String DescripcionPlantilla { get; set; }
    }
}
