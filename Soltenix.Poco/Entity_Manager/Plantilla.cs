/*
 * Describes a plantilla by CodPlantilla, with a description, a nullable Activo flag and its
 * ExistenciaDiaria and PlantillaStock child rows.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class Plantilla
    {
        public Plantilla()
        {
            // Both child sets start as empty HashSets rather than null, so rows can be added right
            // after construction.
            this.ExistenciaDiaria = new HashSet<ExistenciaDiaria>();
            this.PlantillaStock = new HashSet<PlantillaStock>();
        }

        public string CodPlantilla { get; set; }
        public string DescripcionPlantilla { get; set; }
        public Nullable<bool> Activo { get; set; }

        public virtual ICollection<ExistenciaDiaria> ExistenciaDiaria { get; set; }
        public virtual ICollection<PlantillaStock> PlantillaStock { get; set; }
    }
}
