/*
 * Manages printers, footer text and their links to points of sale and products for the
 * configuration screens. Read methods open a context from the connection string fetched at
 * construction and delegate to IGestorImpresoras or IGestorPuntoVenta. When anything throws, they
 * return null, or "0" for the code. Write methods build entities here, run them inside one
 * database transaction, and return "OK" on commit or the exception message after rollback. Several
 * writes replace rather than merge: existing rows for a point of sale, or matching product links,
 * are removed, and the submitted list is added in the same SaveChanges.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Arboles;
using Soltenix.Poco.Modelos.Configuracion;
using Soltenix.Poco.Modelos.Impresoras;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;


namespace Soltenix.Gestor.Managers
{
    public class ImpresorasManager
    {
        private IGestorImpresoras _GestorImpresoras;
        private IGestorConfig _GestorConfig;
        private IGestorPuntoVenta _GestorPuntoVenta;
        /// <summary>
        /// Read once in the constructor; every method creates and disposes its own EVNETECEntities
        /// with it, so no context or tracked entity is shared between calls.
        /// </summary>
        private String _CadenaConexion;

        public ImpresorasManager()
        {
            _GestorImpresoras = new GestorImpresoras();
            _GestorConfig= new GestorConfig();
            _GestorPuntoVenta= new GestorPuntoVenta();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// Método que devuelve un Lista de Fechas
        /// </summary>
        /// <returns></returns>
        public DataTable FechasPieDeFactura()
        {
                        
            using (EVNETECEntities Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List < FechaPieFacturaDto > fechas = _GestorImpresoras.FechasPieDeFactura(Contexto);
                    // The DTO list is converted to a DataTable by
                    // UtilFunciones.ConvertirListaDataTable before the context is disposed at the
                    // end of the using block.
                    DataTable dtbFechas = UtilFunciones.ConvertirListaDataTable(fechas);
                    return dtbFechas;
                }
                catch (Exception ex)
                {
                    String s = ex.Message;
                    return null;
                }

            }
        }

        /// <summary>
        /// Metodo que devuelve informacion sobre las lineas que 
        /// comprenden el pie de factura
        /// </summary>
        /// <param name="pActivo"></param>
        /// <param name="pIdTexto"></param>
        /// <returns></returns>
        public List<ConfigImpresionFacturaDto> ListaTextoPieFactura(Boolean pActivo, int pIdTexto)
        {
            using (EVNETECEntities Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                   // pActivo and pIdTexto are only forwarded to the gestor; any exception becomes
                   // null.
                   List< ConfigImpresionFacturaDto> piefactura = _GestorImpresoras.ListaTextoPieFactura(pActivo, pIdTexto, Contexto);
                    return piefactura;
                }
                catch (Exception ex)
                {
                    String s = ex.Message;
                    return null;
                }

            }


        }

        /// <summary>
        /// Metodo para grabar las lineas de texto que componen el
        /// pie de factura
        /// </summary>
        /// <param name="pDatos"></param>
        /// <returns></returns>
        public String GrabaConfigImpresionFacturaDto(List<ConfigImpresionFacturaDto> pDatos)
        {
            DateTime FechaHoy;
            String rpta;
            using (EVNETECEntities Contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = Contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // The server's clock, not the client's, stamps both the start of the new
                        // text block and the end of the previous one, so both dates come from one
                        // time source.
                        FechaHoy = _GestorConfig.FechaServidor(Contexto);
                        // One query returns the next id (max + 1). For example, with ids 1..4 this
                        // gives 5. On an empty table, MAX is NULL, so ISNULL turns it into 0 and
                        // the query gives 1.
                        var FactActiva = Contexto.Database.SqlQuery<TextoFactura>("SELECT ISNULL(max(IdTexto), 0) + 1 as IdTexto, getdate() as FechaInicio, null as FechaFin FROM[SOLTENIX].TextoFactura").First();
                        // Subtracting one gives the current highest IdTexto, the block in force.
                        // Example: ids 1..4 make the query return 5, so IdTexto is 4. On an empty
                        // table the query returns 1 and IdTexto is 0, which matches no row.
                        int IdTexto = FactActiva == null ? 0 : FactActiva.IdTexto - 1;
                        var f = Contexto.TextoFactura.Where(x => x.IdTexto == IdTexto).FirstOrDefault();
                        // The previous block is closed one minute before the new one starts, so
                        // the two date ranges do not overlap. Example: a server time of 10:00
                        // gives block 4 a FechaFin of 09:59 and block 5 a FechaInicio of 10:00.
                        if (f != null)
                            f.FechaFin = FechaHoy.AddMinutes(-1);
                        // The flag makes the loop add exactly one TextoFactura header, whatever
                        // the length of pDatos. With an empty pDatos no header is added, although
                        // the earlier block has already been given a FechaFin.
                        bool flagFactActiva = false;
                        foreach (var g in pDatos)
                        {
                            if (!flagFactActiva)
                            {
                                Contexto.TextoFactura.Add(new TextoFactura
                                {
                                    IdTexto = FactActiva == null ? 1 : FactActiva.IdTexto,
                                    FechaInicio = FechaHoy,
                                    FechaFin = null
                                });
                                flagFactActiva = true;
                            }
                        }
                        foreach (var p in pDatos)
                        {
                            // Every line is tied to the new IdTexto; only Seccion and TextoLinea
                            // are copied from each DTO.
                            Contexto.ConfigImpresionFactura.Add(new ConfigImpresionFactura
                            {
                                IdTexto =  FactActiva==null ? 1 : FactActiva.IdTexto,
                                Seccion = p.Seccion,
                                TextoLinea = p.TextoLinea
                            });
                        }
                        // One SaveChanges writes the closed block, the new header and all its
                        // lines, and the transaction makes them commit or roll back as a unit.
                        Contexto.SaveChanges();
                        dbContextTransaction.Commit();
                        rpta = "OK";
                    }
                    catch (Exception ex)
                    {
                        String s = ex.Message;
                        dbContextTransaction.Rollback();
                        rpta = s;

                    }
                }
            }
            return rpta;
        }

        /// <summary>
        /// Método que inserta en la tabla PuntodeVentaImpresora y en la tabla PuntodeVentaPantalla 
        /// las impresoras seleccionadas para cada punto de venta
        /// </summary>
        /// <param name="pCodPuntoDeVenta"></param>
        /// <param name="pPuntoDeVentaImpresoraDtos"></param>
        /// <returns></returns>
        public String InsertaPuntodeVentaImpresora(String pCodPuntoDeVenta
                                                    , List<PuntoDeVentaImpresoraDto> pPuntoDeVentaImpresoraDtos)
        {
            String rpta;
            using (EVNETECEntities Contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = Contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // The existing printer and screen rows for the point of sale are loaded
                        // first, so they can be removed and fully replaced by the submitted list.
                        List<PuntoDeVentaImpresora> EliminaPuntosdeVentaImpresora = Contexto.PuntoDeVentaImpresora.Where(p => p.PuntoDeVenta == pCodPuntoDeVenta).ToList();
                        List<PuntoDeVentaPantalla> EliminaPuntosdeVentaPantallla = Contexto.PuntoDeVentaPantalla.Where(p => p.CodPuntoDeVenta == pCodPuntoDeVenta).ToList();
                        List<PuntoDeVentaPantalla> listaInsertsPantallas = new List<PuntoDeVentaPantalla>();
                        foreach (PuntoDeVentaImpresoraDto Eachimpresora in pPuntoDeVentaImpresoraDtos)
                        {
                            // Each DTO yields a screen row as well as a printer row; its
                            // ImpresoraFisica value is stored as PantallaFisica.
                            PuntoDeVentaPantalla TablapuntoVentapantalla = new PuntoDeVentaPantalla
                            {
                                CodImpresora = Eachimpresora.CodImpresora,
                                CodPuntoDeVenta = Eachimpresora.PuntoDeVenta,
                                PantallaFisica = Eachimpresora.ImpresoraFisica
                            };
                            listaInsertsPantallas.Add(TablapuntoVentapantalla);
                            
                        }
                        // Removals are staged before the new rows are added, and nothing reaches
                        // the database until SaveChanges, where the deletes and inserts run in the
                        // same transaction. The delete is keyed by pCodPuntoDeVenta, while the
                        // inserted rows take PuntoDeVenta from each DTO.
                        Contexto.PuntoDeVentaPantalla.RemoveRange(EliminaPuntosdeVentaPantallla);
                        Contexto.PuntoDeVentaImpresora.RemoveRange(EliminaPuntosdeVentaImpresora);
                        List<PuntoDeVentaImpresora> listaInserts = new List<PuntoDeVentaImpresora>();

                        foreach (PuntoDeVentaImpresoraDto Each in pPuntoDeVentaImpresoraDtos)
                        {
                            PuntoDeVentaImpresora insert = new PuntoDeVentaImpresora
                            {
                                CodImpresora = Each.CodImpresora,
                                ImpresoraFisica = Each.ImpresoraFisica,
                                PuntoDeVenta = Each.PuntoDeVenta
                            };
                               
                           
                            
                            
                            listaInserts.Add(insert);
                        }
                        Contexto.PuntoDeVentaImpresora.AddRange(listaInserts);
                        Contexto.PuntoDeVentaPantalla.AddRange(listaInsertsPantallas);
                        Contexto.SaveChanges();
                        dbContextTransaction.Commit();
                        rpta = "OK";
                    }
                    catch (Exception ex)
                    {
                        String s = ex.Message;
                        dbContextTransaction.Rollback();
                        rpta = s;

                    }
                }
            }
            return rpta;
        }

        /// <summary>
        /// Método que inserta en la tabla PuntodeVentaPantalla las impresoras seleccionadas
        /// para cada punto de venta
        /// </summary>
        /// <param name="pCodPuntoDeVenta"></param>
        /// <param name="pPuntoDeVentaImpresoraDtos"></param>
        /// <returns></returns>
        public String InsertaPuntodeVentaPantalla(String pCodPuntoDeVenta
            , List<PuntoDeVentaImpresoraDto> pPuntoDeVentaImpresoraDtos)
        {
            String rpta;
            using (EVNETECEntities Contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = Contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // Only the screen table is replaced here; printer rows for the point of
                        // sale are left as they are. Example: two stored screens and three DTOs
                        // leave three screen rows after the commit.
                        List<PuntoDeVentaPantalla> EliminaPuntosdeVentaPantallla = Contexto.PuntoDeVentaPantalla.Where(p => p.CodPuntoDeVenta == pCodPuntoDeVenta).ToList();
                        if(EliminaPuntosdeVentaPantallla.Count>0)
                        Contexto.PuntoDeVentaPantalla.RemoveRange(EliminaPuntosdeVentaPantallla);

                        foreach (PuntoDeVentaImpresoraDto Each in pPuntoDeVentaImpresoraDtos)
                        {
                            PuntoDeVentaPantalla insert = new PuntoDeVentaPantalla
                            {
                                CodImpresora = Each.CodImpresora,
                                PantallaFisica = Each.ImpresoraFisica,
                                CodPuntoDeVenta = Each.PuntoDeVenta
                            };
                            Contexto.PuntoDeVentaPantalla.Add(insert);
                        }
                        Contexto.SaveChanges();
                        dbContextTransaction.Commit();
                        rpta = "OK";
                    }
                    catch (Exception ex)
                    {
                        String s = ex.Message;
                        dbContextTransaction.Rollback();
                        rpta = s;

                    }
                }
            }
            return rpta;
        }
        /// <summary>
        /// Método que devuelve una lista de todas las impresoras asignadas al punto de venta
        /// </summary>
        /// <param name="pPuntoDeVenta"></param>
        /// <returns></returns>
        public List<ImpresoraSegunPuntoDeVentaDto> ObtieneImpresorasSegunPuntodeVenta(String pPuntoDeVenta)
        {
            using (EVNETECEntities Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The point-of-sale code is forwarded to the gestor; any exception gives null.
                    List<ImpresoraSegunPuntoDeVentaDto> listado = _GestorImpresoras.ObtieneImpresorasSegunPuntodeVenta(pPuntoDeVenta, Contexto);
                    return listado;
                }
                catch (Exception ex)
                {
                    String s = ex.Message;
                    return null;
                }

            }
        }
        /// <summary>
        /// Método que obtiene la lista de los puntos de Venta.
        /// </summary>
        /// <returns></returns>
        public List<PuntoDeVentaDto> ObtienePuntosdeVenta()
        {
            using (EVNETECEntities Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    
                   
                    // An empty description and true are passed to the point-of-sale filter;
                    // FiltroDatos decides what they select.
                    return _GestorPuntoVenta.FiltroDatos<PuntoDeVentaDto>(string.Empty, true, Contexto);
                }
                catch (Exception ex)
                {
                    String s = ex.Message;
                    return null;
                }

            }
        }
        /// <summary>
        /// Método que devuelve la lista de impresoras creadas
        /// </summary>
        /// <returns></returns>
        public List<ImpresorasDto> ObtieneImpresorasCreadas()
        {
            using (EVNETECEntities Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ImpresorasDto> listado = _GestorImpresoras.ObtieneImpresorasCreadas(Contexto);
                    return listado;
                }
                catch (Exception ex)
                {
                    String s = ex.Message;
                    return null;
                }

            }
        }
        /// <summary>
        /// Método que devuelve el listado de impresoras que se ven en el árbol de selección: Lista - Cocina
        /// </summary>
        /// <typeparam name="AliasImpresoraLista"></typeparam>
        /// <returns></returns>
        public List<AliasImpresoraLista> ObtenerListaImpresorasArbol<AliasImpresoraLista>()
        {
            using (EVNETECEntities Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The caller chooses the type parameter, which is forwarded unchanged; any
                    // error becomes null.
                    return _GestorImpresoras.ObtenerListaImpresorasArbol<AliasImpresoraLista>(Contexto);
                }
                catch (Exception ex)
                {
                    String s = ex.Message;
                    return null;
                }

            }
        }

        /// <summary>
        /// Método que devuelve el listado de las impresoras
        /// </summary>
        /// <typeparam name="ImpresorasDto"></typeparam>
        /// <param name="pDescripcion"></param>
        /// <param name="pListado"></param>
        /// <returns></returns>
        public List<ImpresorasDto> FiltrarImpresoras<ImpresorasDto>(String pDescripcion, Boolean pListado)
        {
            using (EVNETECEntities Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The description, the pListado flag and the type parameter go unchanged to
                    // the gestor; any exception gives null.
                    return _GestorImpresoras.FiltrarImpresoras<ImpresorasDto>(pDescripcion, pListado, Contexto);
                }
                catch (Exception ex)
                {
                    String s = ex.Message;
                    return null;
                }

            }
        }
        /// <summary>
        /// Método que devuelve el código a asigna a la nueva impresora
        /// </summary>
        /// <returns></returns>
        public String ObtieneCodigoImpresoras()
        {
            using (EVNETECEntities Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    int codigo = _GestorImpresoras.ObtieneCodigoImpresoras(Contexto);
                    // The gestor's value is incremented to give the next code. Example: 7 becomes
                    // "8". On any exception the method returns "0" instead of null, so callers
                    // always receive a string.
                    int codsig = codigo + 1;
                    return codsig.ToString();
                }
                catch (Exception ex)
                {
                    String s = ex.Message;
                    return "0";
                }

            }
        }
        /// <summary>
        /// Método que inserta los datos de la impresora en la tabla Impresora
        /// </summary>
        /// <param name="pCodImpresora"></param>
        /// <param name="pAlias"></param>
        /// <returns></returns>
        public String InsertarAliasImpresoras(int pCodImpresora, String pAlias,Boolean pActivo)
        {
            String rpta;
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // Insert-or-update keyed by CodImpresora, which the caller supplies, for
                        // example from ObtieneCodigoImpresoras. An existing printer keeps its key
                        // and gets the new alias and active flag.
                        var impresora = contexto.Impresoras.Where(p => p.CodImpresora == pCodImpresora).FirstOrDefault();
                        if (impresora == null)
                        {
                            Impresoras AddImpresora = new Impresoras
                            {
                                CodImpresora = pCodImpresora,
                                Alias = pAlias,
                                Activo = pActivo
                            };
                            contexto.Impresoras.Add(AddImpresora);
                        }
                        else
                        {
                            impresora.CodImpresora = pCodImpresora;
                            impresora.Alias = pAlias;
                            impresora.Activo = pActivo;
                        }
                        contexto.SaveChanges();
                        dbContextTransaction.Commit();
                        rpta = "OK";
                    }
                    catch (Exception ex)
                    {
                        String s = ex.Message;
                        dbContextTransaction.Rollback();
                        rpta = s;
                    }
                }
            }
            return rpta;
        }
        /// <summary>
        /// Método que inserta/actualiza/elimina en la tabla ProductosImpresora
        /// las relaciones de productos con impresoras
        /// </summary>
        /// <param name="pProductosImpresoraDtos"></param>
        /// <returns></returns>
        public String InsertaProductosImpresora(List<ProductosImpresoraDto> pProductosImpresoraDtos)
        {
            String rpta;
            using (EVNETECEntities Contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = Contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // The DTOs are first turned into entities only to serve as the outer side
                        // of the join below; these objects are never added to the context.
                        List<ProductosImpresora> ConjuntoProductosImpresora = new List<ProductosImpresora>();
                        foreach(ProductosImpresoraDto Each in pProductosImpresoraDtos)
                        {
                            ProductosImpresora Conjunto = new ProductosImpresora
                            {
                                CodImpresora = Each.CodImpresora,
                                CodTexto = Each.CodTexto,
                                Grupo = Each.Grupo,
                                NombreTexto = Each.NombreTexto
                            };
                            ConjuntoProductosImpresora.Add(Conjunto);
                        }
                        // The outer sequence is an in-memory list, so this is Enumerable.Join: the
                        // whole ProductosImpresora table is read and matched in memory. It selects
                        // the stored rows whose CodImpresora, CodTexto, NombreTexto and Grupo all
                        // equal those of a submitted DTO.
                        List<ProductosImpresora> EliminarProductosImpresora = ConjuntoProductosImpresora.Join(Contexto.ProductosImpresora
                            , p => new { p.CodImpresora, p.CodTexto, p.NombreTexto , p.Grupo }
                            , pp => new { pp.CodImpresora, pp.CodTexto, pp.NombreTexto , pp.Grupo}
                            , (p, pp) => pp).ToList();
                        
                        if(EliminarProductosImpresora.Count>0)
                        {
                            // Matching rows are deleted and then inserted again below, so a
                            // resubmitted link ends as one fresh row rather than a duplicate;
                            // links not in the list are left untouched.
                            Contexto.ProductosImpresora.RemoveRange(EliminarProductosImpresora);
                        }
                        List<ProductosImpresora> ListadoInsert = new List<ProductosImpresora>();
                        foreach (ProductosImpresoraDto EachI in pProductosImpresoraDtos)
                        {
                            ProductosImpresora Inserts = new ProductosImpresora
                            {
                                CodTexto = EachI.CodTexto,
                                CodImpresora = EachI.CodImpresora,
                                NombreTexto = EachI.NombreTexto,
                                Grupo=EachI.Grupo
                            };
                            ListadoInsert.Add(Inserts);
                        }
                        // Every submitted link is added, whether or not it existed before, and is
                        // saved together with the removals in one commit.
                        Contexto.ProductosImpresora.AddRange(ListadoInsert);
                        Contexto.SaveChanges();
                        dbContextTransaction.Commit();
                        rpta = "OK";
                    }
                    catch (Exception ex)
                    {
                        String s = ex.Message;
                        dbContextTransaction.Rollback();
                        rpta = s;
                    }
                }
            }
            return rpta;
        }
        /// <summary>
        /// Método que devuelve los productos validos para la impresora en tabla Productos Impresora
        /// </summary>
        /// <param name="pCodImpresora"></param>
        /// <param name="pCodTexto"></param>
        /// <returns></returns>
        public DataTable ObtenerPorductosImpresoraValidos(int pCodImpresora, String pCodTexto)
        {
            using (EVNETECEntities Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The gestor builds the DataTable itself; the two codes are forwarded, and any
                    // exception returns null.
                    DataTable ListadoValidos = _GestorImpresoras.ObtenerPorductosImpresoraValidos(pCodImpresora,pCodTexto, Contexto);
                    return ListadoValidos;
                }
                catch (Exception ex)
                {
                    String s = ex.Message;
                    return null;
                }

            }
        }
    }

}
