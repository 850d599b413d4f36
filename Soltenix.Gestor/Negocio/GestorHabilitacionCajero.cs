using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Dapper;
using Soltenix.Comun.Utils;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Negocio
{
    public class GestorHabilitacionCajero : IGestorHabilitacionCajero
    {
        /// <summary>
        /// Returns branch staff who are not already an active, open cashier at the branch and whose
        /// full name contains the search text in upper case. The cashier list is loaded into memory
        /// first so the join runs over the in-memory staff list.
        /// </summary>
        public DataTable ObtieneDatosPersonalDeSucursal(List<PersonalDto> pPersonalDto, string pCodSucursal, string pTexto, EVNETECEntities contexto)
        {
            var cajeros = contexto.Cajeros.Where(c => c.Activo == true && c.Cerrado == false && c.CodSucursal == pCodSucursal).Select(c => new { c.CodUsuarioCajero }).ToList();

            // The name match is case-sensitive: only the search text is upper-cased, so names
            // stored in lower case never match. A null pTexto throws here.
            var personal = (from pc in pPersonalDto join ocop in contexto.PersonalSucursal on pc.CodUsuario equals ocop.CodUsuario where cajeros.Select(ca => ca.CodUsuarioCajero).Contains(pc.CodUsuario) == false && ocop.CodSucursal == pCodSucursal && pc.NombreCompleto.Contains(pTexto.ToUpper()) select new { CodUsuarioCajero = pc.CodUsuario, NombreCompleto = pc.CodUsuario + "-" + pc.NombreCompleto }).ToList();

            DataTable resultado = UtilFunciones.ConvertirListaDataTable(personal);

            return resultado;
        }

        /// <summary>
        /// Result codes: 0 means the person belongs to the branch but has no active open cashier, 1
        /// means they are not staff of this branch, 2 means they are already enabled.
        /// </summary>
        public byte VerificaCajeroHabilitado(string pCodUsuarioCajero, string pCodSucursal, EVNETECEntities contexto)
        {
            byte resultado;// 0: No habilitado, 1: No existe, 2: Ya fue habilitado

            var personal = contexto.Personal.Join(contexto.PersonalSucursal, p => p.CodUsuario, ps => ps.CodUsuario, (p, ps) => new { p, ps }).Where(h => h.ps.CodSucursal == pCodSucursal && h.p.CodUsuario == pCodUsuarioCajero).Select(h => new { h.p.CodUsuario }).FirstOrDefault();

            if (personal == null)
            {
                resultado = 1;
            }
            else
            {
                // Only an active, not-closed cashier counts as enabled; a closed or inactive
                // record yields 0.
                var cajeros = contexto.Cajeros.Where(c => c.Activo == true && c.Cerrado == false && c.CodUsuarioCajero == pCodUsuarioCajero && c.CodSucursal == pCodSucursal).Select(c => new {
                    c.CodUsuarioCajero
                }).FirstOrDefault();
                if (cajeros == null)
                {
                    resultado = 0;
                }
                else
                {
                    resultado = 2;
                }
            }

            return resultado;
        }

        /// <summary>
        /// Open sessions (Activo, not Cerrado) of the branch named in Config WC_SUC.
        /// </summary>
        public DataTable ObtenerCajerosHabilitados(EVNETECEntities contexto)
        {
            return ObtenerCajeros(true, ObtenerSucursalConfig(contexto), contexto);
        }

        /// <summary>
        /// Open sessions of every branch: the central database holds the sessions of all of them,
        /// and CodSucursal (column 9) tells them apart.
        /// </summary>
        public DataTable ObtenerCajerosHabilitadosCentral(EVNETECEntities contexto)
        {
            return ObtenerCajeros(true, string.Empty, contexto);
        }

        /// <summary>
        /// Sessions of the WC_SUC branch that were disabled but not closed (Activo = 0, Cerrado =
        /// 0). The form reads [0] user code and [2] opening amount to refill it when the same
        /// cashier is enabled again, so MontoInicio is moved to position 2.
        /// </summary>
        public DataTable ObtenerCajerosDesHabilitados(EVNETECEntities contexto)
        {
            DataTable resultado = ObtenerCajeros(false, ObtenerSucursalConfig(contexto), contexto);
            resultado.Columns["MontoInicio"].SetOrdinal(2);
            return resultado;
        }

        /// <summary>
        /// Ten columns, read by position in the forms: [0] user code (value passed to
        /// DeshabilitaCajero), [1] "code-name" shown, [2] Activo, [3] MontoInicio, [4] Turno (True
        /// = morning), [5] point-of-sale name, [6] FechaHora; the last three are not read by
        /// position. An empty pCodSucursal lists every branch. Oldest first, so a form that keeps
        /// the last match per user keeps the newest session.
        /// </summary>
        private DataTable ObtenerCajeros(bool pActivo, string pCodSucursal, EVNETECEntities contexto)
        {
            var query = from c in contexto.Cajeros
                        join pe in contexto.Personal on c.CodUsuarioCajero equals pe.CodUsuario
                        join pv in contexto.PuntoDeVenta on c.CodPuntoDeVenta equals pv.CodPuntoDeVenta into puntos
                        from pv in puntos.DefaultIfEmpty()
                        where c.Activo == pActivo && c.Cerrado == false && (pCodSucursal == string.Empty || c.CodSucursal == pCodSucursal)
                        orderby c.FechaHora
                        select new
                        {
                            c.CodUsuarioCajero,
                            NombreMostrar = c.CodUsuarioCajero + "-" + pe.Nombre.Trim() + " " + pe.Paterno.Trim() + " " + pe.Materno.Trim(),
                            c.Activo,
                            c.MontoInicio,
                            c.Turno,
                            PuntoVenta = (pv.Descripcion ?? string.Empty).Trim(),
                            c.FechaHora,
                            c.NroHabilitacionCajero,
                            c.CodPuntoDeVenta,
                            c.CodSucursal
                        };

            return UtilFunciones.ConvertirListaDataTable(query.ToList());
        }

        /// <summary>
        /// Lo que un movimiento de almacen pide antes de registrarse: los cajeros abiertos (Activo,
        /// no Cerrado) de la sucursal habilitados hasta el dia pFecha, cada uno con la fecha del
        /// ultimo conteo de plantillas confirmado de la sucursal hasta ese dia (FechaConteo;
        /// DateTime.MinValue si no hay ninguno). Columnas de HabilitacionCajerosSalidasIngresosTraspasosDto.
        /// pOpciones 1: salidas de almacen (SalidaAlmacenes); otra opcion devuelve la tabla vacia.
        /// </summary>
        public DataTable ObtenerCajerosPedidosSalidasIngresos(string pCodSucursal, DateTime pFecha, int pOpciones, EVNETECEntities contexto)
        {
            var resultado = new List<HabilitacionCajerosSalidasIngresosTraspasosDto>();
            DateTime hasta = pFecha.Date.AddDays(1);

            if (pOpciones == 1)
            {
                DateTime? fechaConteo = contexto.ConteoPlantilla
                    .Where(c => c.CodSucursal == pCodSucursal && c.Confirmado == true && c.Fecha < hasta)
                    .Select(c => (DateTime?)c.Fecha)
                    .Max();

                var cajeros = (from c in contexto.Cajeros
                               join pe in contexto.Personal on c.CodUsuarioCajero equals pe.CodUsuario
                               where c.Activo == true && c.Cerrado == false && c.CodSucursal == pCodSucursal && c.FechaHora < hasta
                               orderby c.FechaHora
                               select new
                               {
                                   c.CodUsuarioCajero,
                                   pe.Nombre,
                                   pe.Paterno,
                                   c.MontoInicio,
                                   c.Turno,
                                   c.FechaHora,
                                   c.NroHabilitacionCajero,
                                   c.Terminal,
                                   c.CodPuntoDeVenta
                               }).ToList();

                resultado = cajeros.Select(c => new HabilitacionCajerosSalidasIngresosTraspasosDto
                {
                    CodUsuarioCajero = c.CodUsuarioCajero,
                    Nombre = ((c.Nombre ?? string.Empty).Trim() + " " + (c.Paterno ?? string.Empty).Trim()).Trim(),
                    MontoInicio = c.MontoInicio,
                    Turno = c.Turno,
                    FechaHora = c.FechaHora,
                    NroHabilitacionCajero = c.NroHabilitacionCajero,
                    Terminal = c.Terminal,
                    CodPuntoDeVenta = c.CodPuntoDeVenta,
                    FechaConteo = fechaConteo ?? DateTime.MinValue
                }).ToList();
            }

            return UtilFunciones.ConvertirListaDataTable(resultado);
        }

        private string ObtenerSucursalConfig(EVNETECEntities contexto)
        {
            return contexto.Config.Where(c => c.Variable == "WC_SUC").Select(c => c.Valor).First();
        }
    }
}
