/*
 * Reads promotion configuration and turns it into flag-based view models: benefit type, weekdays
 * with their hours, and accepted payment methods. It also returns the promotion's region, branches
 * and products as they are stored. Only ActualizarHabilitacionPromocion writes, saving the enabled
 * flag through the same context. Description text stored in lookup tables is matched against fixed
 * strings, so a description that differs leaves its flag false. Each method takes the context from
 * the caller and keeps no state of its own.
 */
using System.Collections.Generic;
using Soltenix.Gestor.Interfaces.Promociones;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos.Promociones;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace Soltenix.Gestor.Negocio.Promociones
{
    public class GestorPromocion : IGestorPromocion
    {

        /// <summary>
        /// Actualiza el estado habilitado de la promocion
        /// </summary>
        /// <param name="idPromocion"></param>
        /// <returns></returns>
        public bool ActualizarHabilitacionPromocion(EVNETECEntities contexto, int idPromocion, bool habilitado)
        {
            // When no promotion has that id, nothing is saved and false is returned; otherwise the
            // flag change is committed immediately.
            Promocion eProm = contexto.Promocion.FirstOrDefault(x=>x.IdPromocion == idPromocion);

            if (eProm != null)
            {
                eProm.Habilitado = habilitado;
                contexto.SaveChanges();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Devuelve el listado de las promociones
        /// </summary>
        /// <returns></returns>
        public List<Promocion> ListarPromociones(EVNETECEntities contexto)
        {
            return contexto.Promocion.ToList();
        }

        public PromocionBeneficio ObtenerBeneficioPromocion(EVNETECEntities contexto, int idPromocion)
        {
            PromocionBeneficio promoBen = new PromocionBeneficio();
            BeneficiosPromocion beneficioPromo = contexto.BeneficiosPromocion.FirstOrDefault(x => x.IdPromocion == idPromocion);

            // The benefit's type row is looked up through its IdTipoMontoPromocion. First requires
            // that row to exist and throws when none matches.
            TipoMontoPromocion tipoPromoDesc = contexto.TipoMontoPromocion.First(x => x.IdTipoMontoPromocion == beneficioPromo.IdTipoMontoPromocion);

            // The description text chooses which flag is set. "Descuento" marks both the discount
            // and the percentage flags, and any unlisted text leaves all four type flags false.
            switch(tipoPromoDesc.DescripcionTipoPromo)
            {
                case "Descuento":
                    promoBen.EsPromocionDescuento = true;
                    promoBen.EsPorcentajeDescuento = true;
                    break;
                case "Monto mayor que":
                    promoBen.EsMontoMayorQue = true;
                    break;
                case "Monto múltiplo":
                    promoBen.EsMontoMultiplo = true;
                    break;
                case "Monto Exacto":
                    promoBen.EsMontoExacto = true;
                    break;
                default:
                    break;
            }

            // The purchase amount and the discount come from nullable columns read with Value, so
            // both must hold a value here. The specific-percentage flag is set for every benefit.
            promoBen.MontoCompra = beneficioPromo.MontoCompraPromocion.Value;
            promoBen.MontoDescuento = beneficioPromo.Descuento.Value;
            promoBen.EsPorcentajeEspecifico = true;

            return promoBen;
        }

        public PromocionFecha ObtenerDiasPromocion(EVNETECEntities contexto, int idPromocion)
        {
            PromocionFecha promoFecha = new PromocionFecha();

            // Loads every DiasPromocion and HorasPromocion row into the context before the per-day
            // lookups below.
            contexto.DiasPromocion.Load();
            contexto.HorasPromocion.Load();

            List<DiasPromocion> listaDias = contexto.DiasPromocion.Where(x => x.IdPromocion == idPromocion).ToList();
            List<PromocionFecha.DiaHora> listaDiasHoras = new List<PromocionFecha.DiaHora>();

            foreach (DiasPromocion dia in listaDias)
            {
                // IdDia 1 to 7 maps to Monday through Sunday. For example, rows with IdDia 1 and 5
                // set Lunes and Viernes and produce two DiaHora entries.
                switch (dia.IdDia)
                {
                    case 1:
                        promoFecha.Lunes = true;
                        break;
                    case 2:
                        promoFecha.Martes = true;
                        break;
                    case 3:
                        promoFecha.Miercoles = true;
                        break;
                    case 4:
                        promoFecha.Jueves = true;
                        break;
                    case 5:
                        promoFecha.Viernes = true;
                        break;
                    case 6:
                        promoFecha.Sabado = true;
                        break;
                    case 7:
                        promoFecha.Domingo = true;
                        break;
                    default:
                        break;
                }

                PromocionFecha.DiaHora diaHora = new PromocionFecha.DiaHora();
                string descripcionDia = contexto.Dia.First(x=>x.IdDia == dia.IdDia).Descripcion;

                // When EsActivo is true, the promotion covers the whole day and the hours stay
                // empty. Otherwise, start and end come from the hour row whose IdDia equals this
                // row's IdDiaPromocion.
                if (!dia.EsActivo.Value)
                {
                    HorasPromocion hPromocion = contexto.HorasPromocion.FirstOrDefault(x => x.IdDia == dia.IdDiaPromocion);

                    diaHora.HoraInicio = hPromocion.HoraInicio;
                    diaHora.HoraFin = hPromocion.HoraFin;
                }
                else
                {
                    diaHora.HoraInicio = string.Empty;
                    diaHora.HoraFin = string.Empty;
                }

                diaHora.Dia = descripcionDia;
                diaHora.TodoDia = dia.EsActivo.Value;
                listaDiasHoras.Add(diaHora);
            }

            promoFecha.ListaDiasHoras = listaDiasHoras;

            return promoFecha;
        }

        public PromocionTipoPago ObtenerPagosPorPromocion(EVNETECEntities contexto, int idPromocion)
        {
            PromocionTipoPago promoPago = new PromocionTipoPago();
            // The join keeps only the payment methods linked to this promotion through
            // PromocionMetodosPago.
            List<MetodosPago> listaMetodosPago = (from tPago in contexto.PromocionMetodosPago
                                                  join metodosPago in contexto.MetodosPago
                                                    on tPago.IdMetodoPago equals metodosPago.IdMetodoPago
                                                  where tPago.IdPromocion == idPromocion
                                                  select metodosPago).ToList();

            foreach (MetodosPago metodo in listaMetodosPago)
            {
                // Each linked method's description turns on its flag. A repeated method sets the
                // same flag again, and unknown descriptions are ignored.
                switch (metodo.Descripcion)
                {
                    case "Tarjeta":
                        promoPago.Tarjeta = true;
                        break;
                    case "Otros Pagos":
                        promoPago.OtrosPagos = true;
                        break;
                    case "Efectivo":
                        promoPago.Efectivo = true;
                        break;
                    case "Cheques":
                        promoPago.Cheques = true;
                        break;
                    case "Cuentas por cobrar":
                        promoPago.CuentasPorCobrar = true;
                        break;
                    default:
                        break;
                }
            }

            return promoPago;
        }

        public RegionPromocion ObtenerRegionPorPromocion(EVNETECEntities contexto, int idPromocion)
        {
            // First expects at least one region row for the promotion and throws
            // InvalidOperationException when there is none. With several rows, whichever one the
            // query returns first is used.
            return contexto.RegionPromocion.First(x => x.IdPromocion == idPromocion);
        }

        public List<SucursalPromocion> ObtenerSucursalPorPromocion(EVNETECEntities contexto, int idPromocion)
        {
            return contexto.SucursalPromocion.Where(x => x.IdPromocion == idPromocion).ToList();
        }

        /// <summary>
        /// This is an explicit interface implementation, so the list of the promotion's products
        /// can only be requested through an IGestorPromocion reference.
        /// </summary>
        List<PromocionProducto> IGestorPromocion.ObtenerProductosPromocion(EVNETECEntities contexto, int idPromocion)
        {
            return contexto.PromocionProducto.Where(x => x.IdPromocion == idPromocion).ToList();
        }
    }
}
