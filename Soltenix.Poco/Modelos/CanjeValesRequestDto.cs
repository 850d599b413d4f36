/*
 * Bundles two voucher lists with one new expiry date; both lists stay null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Modelos
{
    public class CanjeValesRequestDto
    {
        public List<ValeLiberadoDto> ValesLiberados { get; set; }
        public List<ValeIndividualDto> ValesIndividuales { get; set; }
        public DateTime FechaExpiracionNueva { get; set; }
    }
}
