/*
 * Date rules for one promotion: a start and end date, one flag per weekday, and a list of DiaHora
 * entries.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Modelos.Promociones
{
    public class PromocionFecha
    {
        public string NombrePromocion { get; set; }
        public DateTime FechaInicio { get; set; }
        public DateTime FechaFin { get; set; }

        public bool Lunes { get; set; }
        public bool Martes { get; set; }
        public bool Miercoles { get; set; }
        public bool Jueves { get; set; }
        public bool Viernes { get; set; }
        public bool Sabado { get; set; }
        public bool Domingo { get; set; }

        public class DiaHora
        {
            public string Dia { get; set; }
            public string HoraInicio { get; set; }
            public string HoraFin { get; set; }
            public bool TodoDia { get; set; }
        }

        /// <summary>
        /// Not initialized here, so it is null until a caller assigns a list.
        /// </summary>
        public List<DiaHora> ListaDiasHoras { get; set; }
    }
}
