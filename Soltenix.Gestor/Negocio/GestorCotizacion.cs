using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Linq;


//Descripcion: Clase que administra los datos de la cotizacion de compra del dolar, sus 
//operaciones son: Obtener la ultima cotizacion, Obtener la fecha de ultima cotizacion, Insertar 
//nueva cotizacion, Modificar cotizacion existente
namespace Soltenix.Gestor.Negocio
{
    public class GestorCotizacion : Interfaces.IGestorCotizacion 
    {
   
        public bool InsertarCotizacionDolar(CotizacionDolar pDatosCotizacion, EVNETECEntities contexto)
        {
            try
            {
                contexto.CotizacionDolar.Add(pDatosCotizacion);
                contexto.SaveChanges();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Metodo que obtiene la cotizacion de compra de dolares.
        /// </summary>
        /// <returns>Retorna una lista de cotizaciones de compra de dolares
        /// con la cotizacion y fecha de cotizacion</returns>
        public List<CotizacionCompra> ObtieneCotizacionCompraGeneral(EVNETECEntities contexto)
        {
            // Projects every stored rate with no date filter or ordering.
            return contexto.CotizacionDolar.Select(cotiz => 
                new CotizacionCompra() {Compra = cotiz.Compra, FechaCotizacion = cotiz.FechaCotizacion }).ToList(); 
        }

        public List<CotizacionCompra> ObtieneCotizacionCompraRango(DateTime pFechaInicio, 
            DateTime pFechaFin, EVNETECEntities contexto)
        {
            // TruncateTime drops the time on both sides, so the range is inclusive by whole days:
            // 1 to 3 March returns rates stamped 3 March 23:59.
            return contexto.CotizacionDolar.Where(cotiz => 
            System.Data.Entity.DbFunctions.TruncateTime(cotiz.FechaCotizacion) >= 
            System.Data.Entity.DbFunctions.TruncateTime(pFechaInicio) &&
            System.Data.Entity.DbFunctions.TruncateTime(cotiz.FechaCotizacion) <=
            System.Data.Entity.DbFunctions.TruncateTime(pFechaFin))
                .Select(cotiz => new CotizacionCompra() { Compra = cotiz.Compra, FechaCotizacion = cotiz.FechaCotizacion }).ToList();
        }
        
        /// <summary>
        /// Metodo que obtiene la ultima cotizacion de compra de dolares.
        /// </summary>
        /// <returns>Retorna la cotizacion de compra de dolares de la fecha maxima
        /// de cotizacion, o 0 si no existe</returns>
        public decimal ObtieneUltimaCotizacionCompra(EVNETECEntities contexto)
        {
            if (!contexto.CotizacionDolar.Any())
            {
                return decimal.Zero;
            }
            var maximaFecha = ObtieneUltimaFechaCotizacionCompra(contexto);
            // Matches the exact latest timestamp, time included, unlike the day-based lookup in
            // GestorConfig.
            decimal? maximoCotizacionCompra = contexto.CotizacionDolar.Where(cotiz => cotiz.FechaCotizacion.Equals(maximaFecha))
                                                                .Select(cotiz => cotiz.Compra).FirstOrDefault();
            // Compra is selected as nullable, so FirstOrDefault yields null rather than zero when
            // nothing matches.
            if (maximoCotizacionCompra != null)
            {
                return maximoCotizacionCompra.Value;
            }
            return decimal.Zero;
        }

        /// <summary>
        /// Metodo que obtiene la fecha de ultima cotizacion de dolares para la compra
        /// </summary>
        /// <returns>
        /// Retorna la fecha maxima de cotizacion de compra de dolares
        /// </returns>
        public DateTime ObtieneUltimaFechaCotizacionCompra(EVNETECEntities contexto)
        {
            // Throws on an empty table because Max over a non-nullable date has no default.
            var maximaFecha = contexto.CotizacionDolar.Max(x => x.FechaCotizacion);
            return maximaFecha;
        }

        /// <summary>
        /// Metodo que actualiza o inserta en caso de no existir.
        /// </summary>
        /// <returns>Retorna si la operación fue completada exitosamente o no.</returns>
        /// <param name="pListaCotizacion">Lista de cotizacion de dolar con nuevos valores para actualizar.</param>
        /// <returns></returns>
        public bool UpdateCotizacionCompra(List<CotizacionDolar> pListaCotizacion, EVNETECEntities contexto) 
        {
            // One transaction covers the whole list, so every rate is updated or inserted, or none
            // is.
            using (var transaction = contexto.Database.BeginTransaction())
            {
                try
                {
                    foreach (var item in pListaCotizacion)
                    {
                        // Rows are matched by exact timestamp, so an entry differing only in time
                        // of day is inserted as a new row.
                        var itemCotizacion = contexto.CotizacionDolar
                                                     .FirstOrDefault(x => x.FechaCotizacion == item.FechaCotizacion);
                        if (itemCotizacion != null)
                        {
                            itemCotizacion.Cerrado = item.Cerrado;
                            itemCotizacion.Compra = item.Compra;
                            itemCotizacion.FechaCotizacion = item.FechaCotizacion;
                            // The registration stamp always comes from the local clock, not from
                            // the incoming item.
                            itemCotizacion.FechaRegistro = DateTime.Now;
                            itemCotizacion.CodUsuario = item.CodUsuario;
                        }
                        else
                        {
                            CotizacionDolar cotizacion = new CotizacionDolar()
                                                    {
                                                        Cerrado = item.Cerrado,
                                                        CodUsuario = item.CodUsuario,
                                                        Compra = item.Compra,
                                                        FechaCotizacion = item.FechaCotizacion,
                                                        FechaRegistro = DateTime.Now
                                                    };
                            contexto.CotizacionDolar.Add(cotizacion);
                        }
                    }
                    // Changes are saved once after the loop; a failure here rolls back every item
                    // in the list.
                    contexto.SaveChanges();
                    transaction.Commit();
                    return true;
                }
                catch (Exception)
                {
                    // Any exception is reported as false with no detail.
                    transaction.Rollback();
                    return false;
                }
            }
            
        }
    }
}
