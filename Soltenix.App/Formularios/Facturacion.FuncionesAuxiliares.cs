/*
 * Helper routines for the Facturacion form: printing kitchen order tickets per printer, writing a
 * PDF copy of an invoice to a shared folder, building invoice request objects, mapping
 * table-service rows, and recalculating totals and alerts on the selected-products grid.
 * ModuloImpresionComVale drives the ticket path: for each printer of the cashier's point of sale
 * it calls one of the two LlenarPorductos renderers once for dine-in and once for takeaway rows.
 * Those renderers share the form fields _ArrayNumeros, _ArrayTextos, ContadorNumero and
 * ContadorTexto with FuncionClave and CuentaTextos, so the renderers must reset them before each
 * grid row is parsed. ObtenerRquestKraken fills _FacturaRequestKrakenDto, which EnviaFacturaKraken
 * later sends.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Configuracion;
using Soltenix.Poco.Modelos.Impresoras;
using Soltenix.Poco.Modelos.Ventas;
using FlexCell;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.Devices;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using ZXing;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;
using System.Resources;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Soltenix.App.Formularios
{
    public partial class Facturacion : Form
    {
        #region Funciones Declaradas

        /// <summary>
        /// Returns an empty table with the eleven comanda columns and their types; callers fill the
        /// rows themselves.
        /// </summary>
        private DataTable TablaCOmandasEnPantalla()
        {
            var dtTabla = new DataTable("dtComandas");
            dtTabla.Columns.Add("COMANDA", typeof(Int32));
            dtTabla.Columns.Add("CANTIDAD", typeof(Int32));
            dtTabla.Columns.Add("COD_PRODUCTO", typeof(string));
            dtTabla.Columns.Add("FECHA_HORA", typeof(DateTime));
            dtTabla.Columns.Add("TEXTO", typeof(string));
            dtTabla.Columns.Add("ENTREGADO", typeof(Boolean));
            dtTabla.Columns.Add("COD_PUNTO_DE_VENTA", typeof(string));
            dtTabla.Columns.Add("DELIVERY", typeof(Boolean));
            dtTabla.Columns.Add("FACTURA_ANULADA", typeof(Boolean));
            dtTabla.Columns.Add("PANTALLA", typeof(string));
            dtTabla.Columns.Add("FACTURA", typeof(Int32));
            return dtTabla;
        }

        /// <summary>
        /// Asks the billing manager for the screens assigned to a product at a point of sale and
        /// turns the returned list into a DataTable, one row per item.
        /// </summary>
        private DataTable PantallasParaProductos(string codigo, string codPuntoVenta)
        {

            var DtProductos = UtilFunciones.
                ConvertirListaDataTable<PantallasPorProductoDto>(_FacturacionManager.ObtenerPantallasPorProducto(codigo, codPuntoVenta));
            return DtProductos;
        }
        /// <summary>
        /// Breaks text into chunks of 15 characters joined by a line feed (character 10); for
        /// example 32 characters become 15 + LF + 15 + LF + 2, and exactly 30 become 15 + LF + 15
        /// with no trailing break. A null argument throws on the Length check.
        /// </summary>
        private string CortaTexto(string Texto)
        {
            var salto = Convert.ToChar(10).ToString();
            string resto = Texto;
            string texto = "";
            while (resto.Length > 15)
            {
                texto += resto.Substring(0, 15) + salto;
                resto = resto.Substring(15);
            }
            texto += resto;
            return texto;
        }



        /// <summary>
        /// Writes a PDF copy of an invoice into a folder named after the invoice's date and returns
        /// true on success; any exception or an unreachable folder shows a message box and returns
        /// false. dt supplies the date and, in column 2 of its first row, the code used in the file
        /// name; dtimp row 0 supplies the printed text blocks.
        /// </summary>
        private bool GeneraCopiaDigital(DataTable dt, string num_autoriz, DataTable dtimp, Boolean pActivaSfe = false)
        {
            try
            {
                var Cuf = dt.Rows[0][2].ToString();
                var nroFactura = num_autoriz.ToString();

                var Dircarp = _ConfiguracionManager.ObtieneValorConfig("WC_DIR_COPIA");
                var Serv1 = ConfigurationManager.AppSettings["Servidor1"];
                var Serv2 = ConfigurationManager.AppSettings["Servidor2"];
                var MyComputer = new Computer();
                // The QR image added to the PDF further down is read from this folder, so it is
                // created here.
                if (!Directory.Exists("c:\\xmlpos"))
                {
                    Directory.CreateDirectory("c:\\xmlpos");
                }


                // The configured folder is used when reachable; otherwise HacerPing picks a
                // server, 1 or 2 selecting the COPIA_DIGITAL share on Servidor1 or Servidor2, and
                // a result of zero or less aborts with a message.
                var existCarperta = false;
                if (Directory.Exists(Dircarp))
                    existCarperta = true;
                else
                {
                    var server = HacerPing(Serv1, Serv2);
                    if (server > 0)
                    {
                        if (server == 1)
                        {
                            Dircarp = "\\\\" + Serv1 + "\\COPIA_DIGITAL";
                            existCarperta = true;
                        }
                        else if (server == 2)
                        {
                            Dircarp = "\\\\" + Serv2 + "\\COPIA_DIGITAL";
                            existCarperta = true;
                        }
                        if (!Directory.Exists(Dircarp))
                        {
                            Directory.CreateDirectory(Dircarp);
                        }
                    }
                    else
                    {
                        MessageBox.Show("La carpeta para copias digitales no esta disponible, por favor revise la conexion con dicha carpeta", "Mensaje al Usuario");
                        return false;
                    }
                }
                // Stays false when HacerPing returns a value above 2, which leads to the
                // unavailable-folder message below.
                if (existCarperta)
                {
                    // Builds the subfolder name as the year followed by month and day each padded
                    // to two digits, so month 3 becomes 03 and day 7 becomes 07.
                    var Fecha = (DateTime.Parse(dt.Rows[0]["Fecha"].ToString()).Year).ToString() + (DateTime.Parse(dt.Rows[0]["Fecha"].ToString()).Month < 10 ? "0" + DateTime.Parse(dt.Rows[0]["Fecha"].ToString()).Month.ToString() : DateTime.Parse(dt.Rows[0]["Fecha"].ToString()).Month.ToString()) + (DateTime.Parse(dt.Rows[0]["Fecha"].ToString()).Day < 10 ? "0" + DateTime.Parse(dt.Rows[0]["Fecha"].ToString()).Day.ToString() : DateTime.Parse(dt.Rows[0]["Fecha"].ToString()).Day.ToString());

                    if (!Directory.Exists(Dircarp + "\\\\" + Fecha))
                    {
                        Directory.CreateDirectory(Dircarp + "\\\\" + Fecha);
                    }
                    float fuenteTamanho = 8;
                    // The monospaced font file is loaded from the working directory with
                    // Identity-H encoding and embedded, at 8 points for every paragraph.
                    BaseFont baseFont = BaseFont.CreateFont("./lucon.ttf", BaseFont.IDENTITY_H, true);
                    // File name is the trimmed invoice number, an underscore and the trimmed code;
                    // with pActivaSfe the date string takes the place of the invoice number.
                    // FileMode.Create overwrites an existing file of the same name.
                    var nombreCarpeta = Dircarp + "\\\\" + Fecha + "\\\\" + nroFactura.Trim() + "_" + Cuf.Trim() + ".PDF";
                    if (pActivaSfe)
                    {
                        nombreCarpeta = Dircarp + "\\\\" + Fecha + "\\\\" + Fecha.Trim() + "_" + Cuf.Trim() + ".PDF";
                    }
                    Document miDocumentoPDF = new Document();
                    PdfWriter.GetInstance(miDocumentoPDF, new FileStream(nombreCarpeta, FileMode.Create));
                    miDocumentoPDF.Open();
                    // Layout order: text block from column 0, the QR image, then the blocks from
                    // columns 2 and 3.
                    miDocumentoPDF.Add(new Paragraph(dtimp.Rows[0][0].ToString(), new iTextSharp.text.Font(baseFont, fuenteTamanho)));
                    iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(@"c:\xmlpos\codigoqr.jpg");
                    miDocumentoPDF.Add(image);
                    miDocumentoPDF.Add(new Paragraph(dtimp.Rows[0][2].ToString(), new iTextSharp.text.Font(baseFont, fuenteTamanho)));
                    miDocumentoPDF.Add(new Paragraph(dtimp.Rows[0][3].ToString(), new iTextSharp.text.Font(baseFont, fuenteTamanho)));
                    miDocumentoPDF.Close();
                    miDocumentoPDF.Dispose();
                    return true;
                }
                MessageBox.Show("La carpeta para copias digitales no esta disponible, por favor revise la conexion con dicha carpeta", "Mensaje al Usuario");
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Mensaje al Usuario");
                return false;
            }
        }

        /// <summary>
        /// Sends whatever request ObtenerRquestKraken last stored in _FacturaRequestKrakenDto to
        /// the URL and token held by Principal, keeping the service's answer in
        /// _KrakenResultadoDto.
        /// </summary>
        private void EnviaFacturaKraken()
        {
            _KrakenResultadoDto = _FacturarKrakenServices.EnvioFacturaKraken(Principal.WC_URLAPIKRAKEN, Principal.TokenKraken, _FacturaRequestKrakenDto);

        }

        /// <summary>
        /// Builds the invoice request for the voucher customer code Principal.WCCLI_FRQ_VALE from
        /// the branch, cashier and detail lines already held by the form.
        /// </summary>
        private void ObtenerRquestKraken()
        {
            var listado = _ClientesCuentasPorCobrarManager.FiltrarClientesCuentasPorCobrar<ClientesCuentasPorCobrarDto>(Principal.WCCLI_FRQ_VALE, false);
            // When no customer is found, _ClienteDto keeps whatever value it had before this call.
            if (listado.Count > 0)
            {
                _ClienteDto = listado.First();
            }


            // Document type is 1 with the CI number when the customer has no NIT, and 5 with the
            // NIT otherwise; the name falls back to the surnames and given names when RazonSocial
            // is empty. Payment type, currency and exchange rate are fixed values here.
            _FacturaRequestKrakenDto = new FacturaRequestKrakenDto
            {
                id = null,
                branchNumber = Convert.ToInt32(_SucursalDto.SucII), 
                salePointCode = null,
                customerCode = Principal.WCCLI_FRQ_VALE,
                paymentMethodType = 6,
                cardNumber = null,
                additionalDiscount = null,
                currencyIso = 1,
                exchangeRate = 1,
                userCode = _dtDatosCajero.Rows[0]["NombreCompleto"].ToString(),
                emailNotification = null,
                documentTypeCode = string.IsNullOrEmpty(_ClienteDto.Nit) ? 1 : 5,
                documentNumber = string.IsNullOrEmpty(_ClienteDto.Nit) ? _ClienteDto.Ci.Trim() : _ClienteDto.Nit.Trim(),
                documentComplement = null,
                name = string.IsNullOrEmpty(_ClienteDto.RazonSocial) ? _ClienteDto.Paterno.Trim() + " " +
                _ClienteDto.Materno.Trim() + _ClienteDto.Nombres.Trim() : _ClienteDto.RazonSocial.Trim(),
                invalidNit = true,
                extraCustomerAddress = null,
                giftCard = null,
                invoiceNumber = null,
                cafc = null,
                details = _FacturaDetalleKrakenDtos
            };
        }

        /*--------------------------
        Solo es para la Sincronincion de facturación con SFE
        ---------------------------*/
        private void ObtenerRequestSfeControlFacturasKrakenrequest()
        {
            // Server date and time, so the record does not depend on the workstation clock.
            var FechaSistema = _ConfiguracionManager.FechaServidor();

            // Starts a control record not yet validated: FacturaId "0", date as yyyy-MM-dd text,
            // no validation time; the cashier's enabling number is parsed from the first row of
            // _dtDatosCajero.
            _Sfe_ControlFacturasKrakenDto = new Sfe_ControlFacturasKrakenDto
            {
                CodSucursal = _CodSuc,
                NroHabilitacionCajero = int.Parse(_dtDatosCajero.Rows[0]["NroHabilitacionCajero"].ToString()),
                FacturaId = "0",
                Fecha = FechaSistema.ToString("yyyy-MM-dd"),
                FechaHoraRegistro = FechaSistema,
                FechaHoraValidacion = null,
                ValidadoSin = false,

            };
        }

        /// <summary>
        /// Prints kitchen tickets for the current order to every printer linked to the cashier's
        /// point of sale that has a physical printer set. Each such printer gets two passes,
        /// dine-in rows first and then takeaway rows; _ComandaNuevo picks which renderer builds the
        /// ticket.
        /// </summary>
        private void ModuloImpresionComVale(Grid gridflex, string NoPedido, string Cajero, bool EsVale, string NombreClienteVale)
        {
            string arg_NomPregunta;
            string comandaPrerara;
            // Starting group for the grouping logic in the renderers; it is passed by value, so
            // each pass starts again at 2.
            var GrupoActualimprimir = 2;
            var Dt = _FacturacionManager.ObtenerDatosDeCajero(Principal.idUsuarioPrincipal, _CodSuc);
            // Without cashier data the point of sale falls back to code "02" named "PEDIDOS".
            if (Dt.Rows.Count > 0)
            {
                comandaPrerara = Dt.Rows[0]["CodPuntoDeVenta"].ToString();
                arg_NomPregunta = Dt.Rows[0]["Descripcion"].ToString();
            }
            else
            {
                comandaPrerara = "02";
                arg_NomPregunta = "PEDIDOS";
            }
            var UnaImpresora = _ImpresorasManager.ObtieneImpresorasSegunPuntodeVenta(comandaPrerara);
            // Flag values matched by the renderers against column 11: 1 selects rows marked "L", 2
            // rows marked "P".
            var TipoDePreparacionLocal = 1;
            var TipoDePreparacionLlevar = 2;
            foreach (var item in UnaImpresora)
            {
                if (!string.IsNullOrEmpty(item.ImpresoraFisica))
                {
                    if (_ComandaNuevo)
                    {
                        LlenarPorductosParaImpresionComanadaNuevo(gridflex, GrupoActualimprimir,
                        TipoDePreparacionLocal, item,
                        "------ - LOCAL------ - ",
                        EsVale, NombreClienteVale, NoPedido, Cajero, arg_NomPregunta);
                        LlenarPorductosParaImpresionComanadaNuevo(gridflex, GrupoActualimprimir,
                        TipoDePreparacionLlevar, item,
                        "-------LLEVAR-------",
                        EsVale, NombreClienteVale, NoPedido, Cajero, arg_NomPregunta);
                    }
                    else
                    {
                        LlenarPorductosParaImpresionComanada(gridflex, GrupoActualimprimir,
                        TipoDePreparacionLocal, item,
                        "------ - LOCAL------ - ",
                        EsVale, NombreClienteVale, NoPedido, Cajero, arg_NomPregunta);
                        LlenarPorductosParaImpresionComanada(gridflex, GrupoActualimprimir,
                        TipoDePreparacionLlevar, item,
                        "-------LLEVAR-------",
                        EsVale, NombreClienteVale, NoPedido, Cajero, arg_NomPregunta);
                    }
                }
            }

        }

        /// <summary>
        /// Renders one ticket for one printer through CreaTicket. Each grid row of the requested
        /// kind is split into a number/text list: slot 1 holds column 2 and column 1, and columns 8
        /// and 9 are parsed by FuncionClave into the following slots. Each text that the printer
        /// accepts is printed; group 1 items get their own line, while other items sharing a group
        /// are joined on one line. The ticket is only printed and cut when at least one item
        /// matched this printer.
        /// </summary>
        private void LlenarPorductosParaImpresionComanada(Grid gridflex, int GrupoActualaImprimir,
            int bandera, ImpresoraSegunPuntoDeVentaDto item, string pTipoPrepracion, bool pEsVale, string pNombreClienteVale,
            string NoPedido, string Cajero, string NombrePuntoventa)
        {
            string TextoaImprimir = string.Empty;
            string TextoaImprimirGrupo = string.Empty;
            var hora = _ConfiguracionManager.FechaServidor();
            var Swimprime = false;
            string pRuta = Soltenix.Comun.Utils.UtilFunciones.RutaImpresoraporAlias(item.ImpresoraFisica);
            var EnciendeImpresora = new UtilFunciones.CreaTicket(false, pRuta);
            EnciendeImpresora.TextoCentro(Principal.WC_TITULO1);
            EnciendeImpresora.TextoCentro("Nro. Pedido: " + NoPedido);
            EnciendeImpresora.TextoIzquierda("Cajero: " + Cajero);
            EnciendeImpresora.TextoIzquierda("Fecha: " + hora.ToString());
            EnciendeImpresora.TextoIzquierda("Punto de Venta: " + NombrePuntoventa);
            EnciendeImpresora.LineasGuion();
            EnciendeImpresora.TextoCentro("RAZON SOCIAL");
            EnciendeImpresora.ImpresionInicio(pNombreClienteVale);
            EnciendeImpresora.LineasGuion();

            EnciendeImpresora.TextoCentro(item.Alias);
            if (pEsVale)
            {
                EnciendeImpresora.TextoCentro("VALE");
            }
            EnciendeImpresora.AgregaSaltoLinea();
            bool boolPreparacion = false;
            // Row 0 is the grid header, so data rows run from 1 to Rows - 1.
            for (int i = 1; i <= gridflex.Rows - 1; i++)
            {
                if ((gridflex.Cell(i, 11).Text.Trim() == "L" && bandera == 1) ||
                    ((gridflex.Cell(i, 11).Text.Trim() == "P" && bandera == 2)))
                {
                    // The section heading (LOCAL or LLEVAR) is written once, before the first
                    // matching row.
                    if (!boolPreparacion)
                    {
                        EnciendeImpresora.TextoCentro(pTipoPrepracion);
                        boolPreparacion = true;
                    }
                    // Fresh arrays and counters for every grid row, because FuncionClave writes
                    // into these shared fields at the counters' positions.
                    _ArrayNumeros = new string[100];
                    _ArrayTextos = new string[100];
                    ContadorNumero = 1;
                    ContadorTexto = 1;
                    // Post-increment leaves both counters at 2, so parsed extras begin in slot 2.
                    _ArrayNumeros[ContadorNumero++] = gridflex.Cell(i, 2).Text;
                    _ArrayTextos[ContadorTexto++] = gridflex.Cell(i, 1).Text;
                    if (gridflex.Cell(i, 8).Text != "")
                    {
                        FuncionClave(gridflex.Cell(i, 8).Text);
                        // Moves both counters past the slot where column 8's parsing ended, so
                        // column 9 starts in a new slot.
                        ContadorNumero++;
                        ContadorTexto++;
                    }
                    if (gridflex.Cell(i, 9).Text != "")
                    {
                        FuncionClave(gridflex.Cell(i, 9).Text);
                    }

                    // Replaces piece and soda names with their codes so the printer lookup below
                    // matches by code; when a text matches both lists the soda code wins because
                    // it is assigned last.
                    for (int Indice = 1; Indice <= CuentaTextos(_ArrayTextos); Indice++)
                    {
                        _ArrayTextos[Indice] = _ArrayTextos[Indice].Trim();
                        var EncontroPresa = _PresasDisponiblesDtos.Where(p => p.Nombre == _ArrayTextos[Indice].Trim()).FirstOrDefault();
                        var EncontroSoda = _SodasDisponiblesDtos.Where(s => s.Nombre == _ArrayTextos[Indice]).FirstOrDefault();
                        if (EncontroPresa != null)
                        {
                            _ArrayTextos[Indice] = EncontroPresa.CodPresas;
                        }
                        if (EncontroSoda != null)
                        {
                            _ArrayTextos[Indice] = EncontroSoda.Codigo;
                        }
                    }

                    // The loops run from 1 to the count of filled slots, treating that count as
                    // the last used index since slots are filled from 1 upward.
                    for (int x = 1; x <= CuentaTextos(_ArrayTextos); x++)
                    {
                        // Column 0 of the result is the text to print and column 3 its group; no
                        // row means this printer does not handle the item.
                        var Listaproductosimpresiones = _ImpresorasManager.ObtenerPorductosImpresoraValidos(int.Parse(item.CodImpresora.ToString()), _ArrayTextos[x]);
                        if (Listaproductosimpresiones.Rows.Count > 0)
                        {
                            Swimprime = true;
                            TextoaImprimir = Listaproductosimpresiones.Rows[0][0].ToString();
                            // Group "1" items are printed at once on their own line, prefixed by
                            // their number when one was parsed.
                            if (Listaproductosimpresiones.Rows[0][3].ToString() == "1")
                            {
                                if (_ArrayNumeros[x] == null)
                                {
                                    EnciendeImpresora.ImpresionInicio(TextoaImprimir);
                                }
                                else
                                {
                                    EnciendeImpresora.ImpresionInicio(_ArrayNumeros[x] + " " + TextoaImprimir);
                                }
                            }
                            else
                            {
                                // Same group as the current one: append to the pending line, with
                                // items separated by two spaces.
                                if (GrupoActualaImprimir == int.Parse(Listaproductosimpresiones.Rows[0][3].ToString()))
                                {
                                    if (_ArrayNumeros[x] == null)
                                    {
                                        TextoaImprimirGrupo += TextoaImprimir + "  ";
                                    }
                                    else
                                    {
                                        TextoaImprimirGrupo += _ArrayNumeros[x] + " " + TextoaImprimir + "  ";
                                    }
                                }
                                else
                                {
                                    // Different group: flush the pending line, start a new one
                                    // with this item and make its group current. For example
                                    // groups 2, 2, 3 give one line with the first two items and a
                                    // second line with the third.
                                    if (TextoaImprimirGrupo != "")
                                    {
                                        EnciendeImpresora.ImpresionInicio("  " + TextoaImprimirGrupo);
                                    }
                                    TextoaImprimirGrupo = "";
                                    if (_ArrayNumeros[x] == null)
                                    {
                                        TextoaImprimirGrupo += TextoaImprimir + "  ";
                                    }
                                    else
                                    {
                                        TextoaImprimirGrupo += _ArrayNumeros[x] + " " + TextoaImprimir + "  ";
                                    }

                                    GrupoActualaImprimir = int.Parse(Listaproductosimpresiones.Rows[0][3].ToString());
                                }
                                // On the last slot the pending line is flushed and the group
                                // reset, so nothing carries over to the next grid row.
                                if (CuentaTextos(_ArrayTextos) == x)
                                {
                                    if (TextoaImprimirGrupo != "")
                                    {
                                        EnciendeImpresora.ImpresionInicio("  " + TextoaImprimirGrupo);
                                    }
                                    TextoaImprimirGrupo = "";
                                    GrupoActualaImprimir = 2;
                                }
                            }
                        }
                    }
                    // Flushes a pending line when the last slot was not found for this printer,
                    // then resets the group to 2 for the next grid row.
                    if (TextoaImprimirGrupo != "")
                    {
                        EnciendeImpresora.ImpresionInicio("  " + TextoaImprimirGrupo);
                    }
                    TextoaImprimirGrupo = "";
                    GrupoActualaImprimir = 2;
                    // Column 12, when present, is printed as its own line after the row's items.
                    if (gridflex.Cell(i, 12).Text != "")
                    {
                        EnciendeImpresora.ImpresionInicio(gridflex.Cell(i, 12).Text);
                    }
                }

            }

            // Only printers that received at least one item print and cut; for a vale the customer
            // block is added before printing.
            if (Swimprime)
            {
                EnciendeImpresora.LineasGuion();
                if (pEsVale)
                {
                    EnciendeImpresora.TextoCentro("DATOS CLIENTE");
                    EnciendeImpresora.TextoCentro("Nombre: " + pNombreClienteVale);
                    EnciendeImpresora.LineasGuion();
                }
                EnciendeImpresora.ImprimirTodo();
                EnciendeImpresora.CortaTicket();
            }
        }

        /// <summary>
        /// Same row selection, parsing and grouping as LlenarPorductosParaImpresionComanada, but
        /// lines are collected in a TicketImpresionComanda and sent with PrintTicket; the
        /// CreaTicket instance is only used to cut the paper. The note from column 12 is printed in
        /// lower case here.
        /// </summary>
        private void LlenarPorductosParaImpresionComanadaNuevo(Grid gridflex, int GrupoActualaImprimir,
            int bandera, ImpresoraSegunPuntoDeVentaDto item, string pTipoPrepracion, bool pEsVale, string pNombreClienteVale,
            string NoPedido, string Cajero, string NombrePuntoventa)
        {
            string TextoaImprimir = string.Empty;
            string TextoaImprimirGrupo = string.Empty;
            var hora = _ConfiguracionManager.FechaServidor();
            var Swimprime = false;
            string pRuta = Soltenix.Comun.Utils.UtilFunciones.RutaImpresoraporAlias(item.ImpresoraFisica);
            var EnciendeImpresora = new UtilFunciones.CreaTicket(false, pRuta);
            // Header lines are added in display order; the lines for each grid row follow in the
            // loop below.
            var impTicket = new UtilFunciones.TicketImpresionComanda();
            impTicket.AddHeaderLine(impTicket.centrarTexto(Principal.WC_TITULO1), true);
            impTicket.AddHeaderLine(impTicket.centrarTexto("Nro. Pedido: " + NoPedido), true);
            impTicket.AddSubHeaderLine("Cajero: " + Cajero, false);
            impTicket.AddSubHeaderLine("Fecha: " + hora.ToString(), false);
            impTicket.AddSubHeaderLine("Punto de Venta: " + NombrePuntoventa, false);
            impTicket.AddSubHeaderLine(impTicket.LineasGuion(), false);
            impTicket.AddHeaderLine(impTicket.centrarTexto("RAZON SOCIAL"), false);

            impTicket.AddSubHeaderLine(impTicket.ImpresionInicio(pNombreClienteVale), false);
            impTicket.AddSubHeaderLine(impTicket.LineasGuion(), false);
            impTicket.AddHeaderLine(impTicket.centrarTexto(item.Alias), false);
            if (pEsVale)
            {
                impTicket.AddHeaderLine(impTicket.centrarTexto("VALE"), false);
            }
            // Blank line separating the header from the product lines.
            impTicket.AddSubHeaderLine("\n", false);
            bool boolPreparacion = false;
            for (int i = 1; i <= gridflex.Rows - 1; i++)
            {
                if ((gridflex.Cell(i, 11).Text.Trim() == "L" && bandera == 1) ||
                    ((gridflex.Cell(i, 11).Text.Trim() == "P" && bandera == 2)))
                {
                    if (!boolPreparacion)
                    {
                        impTicket.AddHeaderLine(impTicket.centrarTexto(pTipoPrepracion), false);
                        boolPreparacion = true;
                    }
                    // Reset per grid row for the same reason as in the other renderer:
                    // FuncionClave writes into these shared fields.
                    _ArrayNumeros = new string[100];
                    _ArrayTextos = new string[100];
                    ContadorNumero = 1;
                    ContadorTexto = 1;
                    _ArrayNumeros[ContadorNumero++] = gridflex.Cell(i, 2).Text;
                    _ArrayTextos[ContadorTexto++] = gridflex.Cell(i, 1).Text;
                    if (gridflex.Cell(i, 8).Text != "")
                    {
                        FuncionClave(gridflex.Cell(i, 8).Text);
                        ContadorNumero++;
                        ContadorTexto++;
                    }
                    if (gridflex.Cell(i, 9).Text != "")
                    {
                        FuncionClave(gridflex.Cell(i, 9).Text);
                    }

                    for (int Indice = 1; Indice <= CuentaTextos(_ArrayTextos); Indice++)
                    {
                        _ArrayTextos[Indice] = _ArrayTextos[Indice].Trim();
                        var EncontroPresa = _PresasDisponiblesDtos.Where(p => p.Nombre == _ArrayTextos[Indice].Trim()).FirstOrDefault();
                        var EncontroSoda = _SodasDisponiblesDtos.Where(s => s.Nombre == _ArrayTextos[Indice]).FirstOrDefault();
                        if (EncontroPresa != null)
                        {
                            _ArrayTextos[Indice] = EncontroPresa.CodPresas;
                        }
                        if (EncontroSoda != null)
                        {
                            _ArrayTextos[Indice] = EncontroSoda.Codigo;
                        }
                    }

                    // Same grouping rules as the other renderer: group 1 on its own line, other
                    // groups joined until the group changes or the last slot is reached.
                    for (int x = 1; x <= CuentaTextos(_ArrayTextos); x++)
                    {
                        var Listaproductosimpresiones = _ImpresorasManager.ObtenerPorductosImpresoraValidos(int.Parse(item.CodImpresora.ToString()), _ArrayTextos[x]);
                        if (Listaproductosimpresiones.Rows.Count > 0)
                        {
                            Swimprime = true;
                            TextoaImprimir = Listaproductosimpresiones.Rows[0][0].ToString();
                            if (Listaproductosimpresiones.Rows[0][3].ToString() == "1")
                            {
                                if (_ArrayNumeros[x] == null)
                                {
                                    impTicket.AddSubHeaderLine(impTicket.ImpresionInicio(TextoaImprimir), true);
                                }
                                else
                                {
                                    impTicket.AddSubHeaderLine(impTicket.ImpresionInicio(_ArrayNumeros[x] + " " + TextoaImprimir), true);
                                }
                            }
                            else
                            {
                                if (GrupoActualaImprimir == int.Parse(Listaproductosimpresiones.Rows[0][3].ToString()))
                                {
                                    if (_ArrayNumeros[x] == null)
                                    {
                                        TextoaImprimirGrupo += TextoaImprimir + "  ";
                                    }
                                    else
                                    {
                                        TextoaImprimirGrupo += _ArrayNumeros[x] + " " + TextoaImprimir + "  ";
                                    }
                                }
                                else
                                {
                                    if (TextoaImprimirGrupo != "")
                                    {
                                        impTicket.AddSubHeaderLine(impTicket.ImpresionInicio("  " + TextoaImprimirGrupo), true);
                                    }
                                    TextoaImprimirGrupo = "";
                                    if (_ArrayNumeros[x] == null)
                                    {
                                        TextoaImprimirGrupo += TextoaImprimir + "  ";
                                    }
                                    else
                                    {
                                        TextoaImprimirGrupo += _ArrayNumeros[x] + " " + TextoaImprimir + "  ";
                                    }

                                    GrupoActualaImprimir = int.Parse(Listaproductosimpresiones.Rows[0][3].ToString());
                                }
                                if (CuentaTextos(_ArrayTextos) == x)
                                {
                                    if (TextoaImprimirGrupo != "")
                                    {
                                        impTicket.AddSubHeaderLine(impTicket.ImpresionInicio("  " + TextoaImprimirGrupo), true);
                                    }
                                    TextoaImprimirGrupo = "";
                                    GrupoActualaImprimir = 2;
                                }
                            }
                        }
                    }
                    // Flushes what is left for this grid row and restores the starting group 2.
                    if (TextoaImprimirGrupo != "")
                    {
                        impTicket.AddSubHeaderLine(impTicket.ImpresionInicio("  " + TextoaImprimirGrupo), true);
                    }
                    TextoaImprimirGrupo = "";
                    GrupoActualaImprimir = 2;
                    if (gridflex.Cell(i, 12).Text != "")
                    {
                        impTicket.AddSubHeaderLine(impTicket.ImpresionInicio(gridflex.Cell(i, 12).Text.ToLower()), false);
                    }
                }

            }

            // Nothing is printed or cut for a printer that matched no item.
            if (Swimprime)
            {
                impTicket.LineasGuion();
                if (pEsVale)
                {
                    impTicket.AddHeaderLine(impTicket.centrarTexto("DATOS CLIENTE"), false);
                    impTicket.AddHeaderLine(impTicket.centrarTexto("Nombre: " + pNombreClienteVale), false);
                    impTicket.LineasGuion();
                }
                // Output goes to the path resolved from the printer's alias, then CreaTicket cuts
                // the paper.
                impTicket.PrintTicket(pRuta, false);
                EnciendeImpresora.CortaTicket();
            }
        }


        /// <summary>
        /// Splits an extras string into the shared arrays starting at the current counters. The
        /// first pass appends digits to _ArrayNumeros, moving to the next slot at each '-'. The
        /// second pass appends letters and spaces to _ArrayTextos, and at each '-' moves to the
        /// next slot and skips the character after the dash. For "2 Pierna-1 Coca" the numbers
        /// become "2" and "1" and the texts " Pierna" and " Coca", trimmed later by the callers.
        /// Returns false only for an empty string.
        /// </summary>
        private bool FuncionClave(string Cadena)
        {
            bool retorno = true;
            if (Cadena != "")
            {
                for (int i = 0; i <= Cadena.Length - 1; i++)
                {
                    // Other characters, such as punctuation, are dropped by both passes.
                    char codificador = Convert.ToChar(Cadena.Substring(i, 1));
                    if (char.IsDigit(codificador))
                    {
                        _ArrayNumeros[ContadorNumero] = _ArrayNumeros[ContadorNumero] + codificador.ToString();
                    }
                    else if (object.Equals(codificador, '-'))
                    {
                        ContadorNumero++;
                    }
                }
                for (int i = 0; i <= Cadena.Length - 1; i++)
                {
                    char codificador = Convert.ToChar(Cadena.Substring(i, 1));
                    if ((char.IsLetter(codificador)) ||
                        (object.Equals(codificador, ' ')))
                    {
                        _ArrayTextos[ContadorTexto] = _ArrayTextos[ContadorTexto] + codificador.ToString();
                    }
                    else if (object.Equals(codificador, '-'))
                    {
                        i++;
                        ContadorTexto++;
                    }
                }

            }
            else
            {
                retorno = false;
            }
            return retorno;
        }
        /// <summary>
        /// Counts non-null entries in slots 1 to 99; slot 0 is never used, and the array must hold
        /// at least 100 entries.
        /// </summary>
        private int CuentaTextos(string[] cadena)
        {
            var posiciones = default(int);
            for (int i = 1; i <= 99; i++)
            {
                if (cadena[i] != null)
                {
                    posiciones++;
                }
            }

            return posiciones;
        }

        /// <summary>
        /// Maps each row of the table-service DataTable to an AsignacionAtencionMesa for the
        /// current user and the form's NroMesa; a null table yields an empty list. Debe is filled
        /// from the Cantidad column converted to decimal, and the numeric columns must hold
        /// parseable text or the conversion throws.
        /// </summary>
        private List<AsignacionAtencionMesa> LlenaFacturacionAtencionMesa (System.Data.DataTable pDtMesa)
        {
            var Fecha = _ConfiguracionManager.FechaServidor().Date;

            List<AsignacionAtencionMesa> listaAsignacionMesas = new List<AsignacionAtencionMesa>();

            if (pDtMesa != null)
            {
                foreach( DataRow row in pDtMesa.Rows)
                {
                    var item = new AsignacionAtencionMesa
                    {
                        CodProducto = row["CodProducto"].ToString(),
                        AsignacionAtencionMesaId = Convert.ToInt32(row["AsignacionAtencionMesaId"]),
                        CodUsuario = Principal.idUsuarioPrincipal,
                        Cantidad = Convert.ToInt32(row["Cantidad"].ToString()),
                        NombreCliente = row["NombreCliente"].ToString(),
                        NroMesa = (short)NroMesa,
                        Comanda = Convert.ToInt32(row["Comanda"].ToString()),
                        Debe = Convert.ToDecimal(row["Cantidad"].ToString()),
                        Descripcion = Convert.ToString(row["Descripcion"].ToString()),
                        Extras = row["Extras"].ToString(),
                        PrecioUnitario = Convert.ToDecimal(row["PrecioUnitario"].ToString()),
                        Presa = row["Presa"].ToString(),
                        Producto = row["Producto"].ToString(),
                        Soda = row["Soda"].ToString(),
                    };
                    listaAsignacionMesas.Add(item);
                }
            }

            return listaAsignacionMesas;
           
        }
        #endregion

       
        
        /// <summary>
        /// Builds a three-column text table for the QR detail from grid columns 1, 4 and 11, one
        /// row per data row after the header.
        /// </summary>
        private DataTable CrearDetalleQR (Grid flex)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("NUMERO");
            dt.Columns.Add("DESCRIPCION");
            dt.Columns.Add("MONTO");
            for (int i =1; i<= flex.Rows-1 ; i++)
            {
                var dr = dt.NewRow();
                dr["NUMERO"]= flex.Cell(i,1).Text;
                dr["DESCRIPCION"] = flex.Cell(i, 4).Text;
                dr["MONTO"] = flex.Cell(i, 11).Text;
                dt.Rows.Add(dr);
            }
            return dt;
        }
        /// <summary>
        /// Returns true when any data row of the selected-products grid has column 1 equal to the
        /// given value; the scan always runs through every row.
        /// </summary>
        private bool VerificarSiEliminaModificaCantidad(string valor)
        {
            bool retorno = false;

            for (int i = 1; i <= gridProductosElegidos.Rows - 1; i++)
            {
                if (gridProductosElegidos.Cell(i, 1).Text == valor)
                {
                    retorno = true;

                }
            }
            return retorno;
        }
        /// <summary>
        /// Recalculates after a quantity change: selects the active row's first two cells, sums
        /// column 5 into the total label, rewrites the amount in words, refreshes the billing and
        /// extras buttons, and shows the remaining voucher balance.
        /// </summary>
        public void FuncionRecalculo()
        {
            var Fila = int.Parse(gridProductosElegidos.ActiveCell.Row.ToString());
            gridProductosElegidos.Range(Fila, 1, Fila, 2).SelectCells();
            LblMontoTotalBs.Text = SumaColumna(gridProductosElegidos, 5).ToString("##,##0.00");
            // Thousands separators are removed before converting the total to words.
            _Literalbs = NumeroLiteral.ToCardinal(UtilFunciones.Sincomas(LblMontoTotalBs.Text));
            LblMontoLiteral.Text = _Literalbs.ToUpper();
            HabilitacionFacturacion();
            ActualizaBotonExtras();
            // Balance is the voucher value minus the total, so it goes negative when the order
            // exceeds the voucher; a voucher of 50 and a total of 62.50 show -12.50.
            var vale = ValesQR.ValorValeQR - Soltenix.Comun.Utils.UtilFunciones.StringToTipoDecimal(LblMontoTotalBs.Text);
            lblSaldoVale.Text = vale.ToString("##,##0.00");
            // Labels turn red only when a voucher is set (value not zero) and the total exceeds
            // it; otherwise they are black.
            if (Soltenix.Comun.Utils.UtilFunciones.StringToTipoDecimal(LblMontoTotalBs.Text) > ValesQR.ValorValeQR & ValesQR.ValorValeQR != 0)
            {
                LblMontoTotalBs.ForeColor = System.Drawing.Color.Red;
                LblMontoLiteral.ForeColor = System.Drawing.Color.Red;
                LblTotal.ForeColor = System.Drawing.Color.Red;
                lblLiteral.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                LblMontoTotalBs.ForeColor = System.Drawing.Color.Black;
                LblMontoLiteral.ForeColor = System.Drawing.Color.Black;
                LblTotal.ForeColor = System.Drawing.Color.Black;
                lblLiteral.ForeColor = System.Drawing.Color.Black;
            }
        }
        /// <summary>
        /// Deletes every grid row whose column 14 holds the given product code, only while
        /// nExtrasProducto is above zero.
        /// </summary>
        private void limpiarCodigosExtraDeProducto(string codigoProductoDeExtra)
        {
            if (nExtrasProducto > 0)
            {
                for (int iLimpiaExtra = 1; iLimpiaExtra <= gridProductosElegidos.Rows - 1; iLimpiaExtra++)
                {
                    if (gridProductosElegidos.Cell(iLimpiaExtra, 14).Text == codigoProductoDeExtra)
                    {
                        gridProductosElegidos.Row(iLimpiaExtra).Delete();
                        // Deleting shifts the next row up into this index, so the index steps back
                        // to check it again.
                        iLimpiaExtra--;
                    }
                }
            }
        }
        /// <summary>
        /// Each call swaps the post-pay button between red with white text and gray with black
        /// text, so repeated calls make it blink.
        /// </summary>
        private void CambiaColorAlerta()
        {
            // Back and fore colors are toggled separately, each flipping to its other value.
            if (BtnPostPago.BackColor == System.Drawing.Color.Red)
            {
                BtnPostPago.BackColor = System.Drawing.Color.Gainsboro;
            }
            else
            {
                BtnPostPago.BackColor = System.Drawing.Color.Red;
            }
            if (BtnPostPago.ForeColor == System.Drawing.Color.White)
            {
                BtnPostPago.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                BtnPostPago.ForeColor = System.Drawing.Color.White;
            }
        }
        /// <summary>
        /// Sets _SwCambiaColorDelivery when there are delivery reservations, checking the false
        /// query first and the true query only when the first is empty; a null first result clears
        /// the flag.
        /// </summary>
        private void VerificaPeidosDeliveryPendientes()
        {
            var Listapedidos = _ClientesDeliveryManager.ObtieneReservasDelivery(false);
            if (Listapedidos != null)
            {
                if (Listapedidos.Rows.Count > 0)
                {
                    _SwCambiaColorDelivery = true;
                }
                else
                {
                    Listapedidos = _ClientesDeliveryManager.ObtieneReservasDelivery(true);
                    if (Listapedidos.Rows.Count > 0)
                    {
                        _SwCambiaColorDelivery = true;
                    }
                    else
                    {
                        _SwCambiaColorDelivery = false;
                    }
                }
            }
            else
            {
                _SwCambiaColorDelivery = false;
            }
        }
        /// <summary>
        /// Integer division rounded up for positive values: 7 over 3 gives 3 and 6 over 3 gives 2.
        /// A den of zero throws DivideByZeroException.
        /// </summary>
        private int Redondea(int num, int den)
        {
            var retorno = default(int);
            if (num % den == 0)
                retorno = num / den;
            else
                retorno = (num / den) + 1;
            return retorno;
        }
    }

}
