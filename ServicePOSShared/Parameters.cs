/*
 * Builds the fixed protocol tables and framing constants for traffic between the POS and the MPK
 * side: two lists of transaction types, one list of message fields, and a set of control bytes and
 * headers held as hex text. The constructor fills everything, first calling LoadParamters for the
 * lists and then assigning the constants, so a new instance needs no further calls. Each instance
 * builds its own lists, and every member has a public setter, so callers can change or replace any
 * of them afterwards. Hex text uses two characters per byte, the same form that FieldMsg and
 * TransactionType produce.
 */
using ServicePOSShared.Models;
using System.Collections.Generic;

namespace ServicePOSShared
{
    /// <summary>
    /// Offers no lookup methods, so finding an entry means searching the lists, for example by
    /// Code, which is distinct within each list.
    /// </summary>
    public class Parameters
    {
        /// <summary>
        /// Six types whose HeaderBits are seven digits each, so every HeaderHexa is fourteen hex
        /// characters, the same width as PresentationHeader.
        /// </summary>
        public List<TransactionType> TransactionsMPK_POS { get; set; }
        /// <summary>
        /// Fourteen types in two groups of seven. toMPK_ entries carry two spaces in the fifth and
        /// sixth header positions, and toPOS_ entries carry zeros there. Names repeat across the
        /// two groups, so Name does not identify an entry.
        /// </summary>
        public List<TransactionType> TransactionsPOS_MPK { get; set; }
        /// <summary>
        /// Field definitions in ascending FieldID order, with each ID appearing once and with gaps
        /// such as 2 to 29, 52, 65 and 72.
        /// </summary>
        public List<FieldMsg> FieldsList { get; set; }

        /// <summary>
        /// Control values as two-digit hex text, each standing for one byte; they stay text until
        /// something converts them.
        /// </summary>
        public string Separator { get; set; }
        public string STX { get; set; }
        public string ETX { get; set; }
        public string ACK { get; set; }
        public string NACK { get; set; }
        /// <summary>
        /// Twenty hex characters, which is ten bytes.
        /// </summary>
        public string TransportHeader { get; set; }
        /// <summary>
        /// Fourteen hex characters, seven bytes, as long as any HeaderHexa from either transaction
        /// list.
        /// </summary>
        public string PresentationHeader { get; set; }

        /// <summary>
        /// Four characters, the same width that FieldMsg.FieldLenghtHexa pads to. It is kept as
        /// text, so its leading zeros survive.
        /// </summary>
        public string PaymentTramaLength { get; set; }
        /// <summary>
        /// Twelve hex characters, which is six bytes.
        /// </summary>
        public string RegisteredPIN { get; set; }

        /// <summary>
        /// Two-character codes for the reply to the POS, one for success and one for error.
        /// </summary>
        public string ReplyPOS_OK { get; set; }
        public string ReplyPOS_Error { get; set; }

        /// <summary>
        /// Lists are built before the constants, but neither step reads what the other sets, so the
        /// order does not change the result.
        /// </summary>
        public Parameters()
        {
            // Assigns only the three lists; the scalar properties stay null until the lines below
            // run.
            LoadParamters();
            Separator = "1C";
            STX = "02";
            ETX = "03";
            ACK = "06";
            NACK = "15";
            TransportHeader = "36303030303030303030";
            PresentationHeader = "31303030303032";
            PaymentTramaLength = "0077";
            RegisteredPIN = "052A2A2A2A0A";
            ReplyPOS_OK = "30";
            ReplyPOS_Error = "99";
        }

        /// <summary>
        /// Replaces all three lists with new instances on every call, so any earlier changes to
        /// them are dropped.
        /// </summary>
        void LoadParamters()
        {
            // Each HeaderBits assignment here runs the TransactionType setter, so HeaderBytes and
            // HeaderHexa are filled as soon as the list exists: RCX gives "31303030303030".
            // Several headers also appear in TransactionsPOS_MPK; for example, RC and toPOS_RC
            // both use "1001000", and SP uses the same header as toPOS_RS.
            TransactionsMPK_POS = new List<TransactionType>()
            {
                new TransactionType(){Code = "RCX", Name = "Request Conection", HeaderBits = "1000000" },
                new TransactionType(){Code = "OT", Name = "Old Transaction", HeaderBits = "1000001" },
                new TransactionType(){Code = "SD", Name = "Send Datas", HeaderBits = "1000002" },
                new TransactionType(){Code = "RC", Name = "Request Close", HeaderBits = "1001000" },
                new TransactionType(){Code = "RI", Name = "Request Initialization", HeaderBits = "1002000" },
                new TransactionType(){Code = "SP", Name = "Status POS", HeaderBits = "1003000" },
            };

            // Each toMPK_ entry differs from its toPOS_ twin only by the spaces: toMPK_OT "1000
            // 1" becomes "31303030202031", while toPOS_OT "1000001" becomes "31303030303031".
            // HeaderBits stay distinct within this list, so matching on HeaderHexa finds at most
            // one entry here.
            TransactionsPOS_MPK = new List<TransactionType>()
            {
                new TransactionType(){Code = "toMPK_OT", Name = "Old Transaction", HeaderBits = "1000  1" },
                new TransactionType(){Code = "toMPK_NS", Name = "New Screen", HeaderBits = "1004  0" },
                new TransactionType(){Code = "toMPK_RD", Name = "Request Datas", HeaderBits = "1000  2" },
                new TransactionType(){Code = "toMPK_RH", Name = "Reply Host", HeaderBits = "1000  3" },
                new TransactionType(){Code = "toMPK_RC", Name = "Reply Close", HeaderBits = "1001  0" },
                new TransactionType(){Code = "toMPK_RI", Name = "Reply Initialization", HeaderBits = "1002  0" },
                new TransactionType(){Code = "toMPK_RS", Name = "Reply Status POS", HeaderBits = "1003  0" },

                new TransactionType(){Code = "toPOS_OT", Name = "Old Transaction", HeaderBits = "1000001" },
                new TransactionType(){Code = "toPOS_NS", Name = "New Screen", HeaderBits = "1004000" },
                new TransactionType(){Code = "toPOS_RD", Name = "Request Datas", HeaderBits = "1000002" },
                new TransactionType(){Code = "toPOS_RH", Name = "Reply Host", HeaderBits = "1000003" },
                new TransactionType(){Code = "toPOS_RC", Name = "Reply Close", HeaderBits = "1001000" },
                new TransactionType(){Code = "toPOS_RI", Name = "Reply Initialization", HeaderBits = "1002000" },
                new TransactionType(){Code = "toPOS_RS", Name = "Reply Status POS", HeaderBits = "1003000" },
            };

            // Every ID lies between 1 and 99, so each FieldIDHexa is four hex characters: 40 gives
            // "3430". Lengths run from 1 to 76, and Track 1's 76 gives "004C". Only ID 87 is
            // marked HEXA; every other entry is ASCII. FieldNameEN is empty after the first three
            // entries, and FieldNameES repeats, for example "N/A" on IDs 82, 89, 91, 92 and 99 and
            // "Label" on 68 and 79, so names cannot serve as keys.
            FieldsList = new List<FieldMsg>()
            {
                new FieldMsg(){FieldID = 1, FieldNameEN = "Autorization Code", FieldNameES = "Codigo de Autorizacion", FieldLength = 6, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 30, FieldNameEN = "Card BIN", FieldNameES = "BIN de la Tarjeta", FieldLength = 12, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 40, FieldNameEN = "Purchase Amount", FieldNameES = "Monto compra", FieldLength = 12, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 41, FieldNameEN = "", FieldNameES = "IVA", FieldLength = 12, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 42, FieldNameEN = "", FieldNameES = "Numero de Caja", FieldLength = 10, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 43, FieldNameEN = "", FieldNameES = "Numero de recibo", FieldLength = 6, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 44, FieldNameEN = "", FieldNameES = "RRN", FieldLength = 6, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 45, FieldNameEN = "", FieldNameES = "Terminal ID", FieldLength = 8, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 46, FieldNameEN = "", FieldNameES = "Fecha Transaccion", FieldLength = 6, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 47, FieldNameEN = "", FieldNameES = "Hora Transaccion", FieldLength = 4, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 48, FieldNameEN = "", FieldNameES = "Codigo de Respuesta", FieldLength = 2, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 49, FieldNameEN = "", FieldNameES = "Franquicia", FieldLength = 10, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 50, FieldNameEN = "", FieldNameES = "Tipo de Cuenta", FieldLength = 2, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 51, FieldNameEN = "", FieldNameES = "Numero de Cuotas", FieldLength = 2, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 53, FieldNameEN = "", FieldNameES = "Numero de Transacciones", FieldLength = 10, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 54, FieldNameEN = "", FieldNameES = "Ultimos 4 Digitos", FieldLength = 4, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 55, FieldNameEN = "", FieldNameES = "Tipo de Documento", FieldLength = 1, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 56, FieldNameEN = "", FieldNameES = "Numero de Documento", FieldLength = 11, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 57, FieldNameEN = "", FieldNameES = "Numero telefonico", FieldLength = 8, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 58, FieldNameEN = "", FieldNameES = "Codigo del Banco", FieldLength = 2, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 59, FieldNameEN = "", FieldNameES = "Numero de cuenta", FieldLength = 13, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 60, FieldNameEN = "", FieldNameES = "Numero de cheque", FieldLength = 10, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 61, FieldNameEN = "", FieldNameES = "Mensaje de error", FieldLength = 30, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 62, FieldNameEN = "", FieldNameES = "Holder Name", FieldLength = 26, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 63, FieldNameEN = "", FieldNameES = "Criptograma", FieldLength = 16, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 64, FieldNameEN = "", FieldNameES = "TVR", FieldLength = 10, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 66, FieldNameEN = "", FieldNameES = "TSI", FieldLength = 4, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 67, FieldNameEN = "", FieldNameES = "AID", FieldLength = 32, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 68, FieldNameEN = "", FieldNameES = "Label", FieldLength = 12, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 69, FieldNameEN = "", FieldNameES = "Fecha vencimiento cheque 4", FieldLength = 16, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 70, FieldNameEN = "", FieldNameES = "Valor cheque 5", FieldLength = 12, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 71, FieldNameEN = "", FieldNameES = "Fecha vencimiento cheque 5", FieldLength = 4, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 73, FieldNameEN = "", FieldNameES = "Valor cheque 6", FieldLength = 12, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 74, FieldNameEN = "", FieldNameES = "Fecha vencimiento cheque 6", FieldLength = 4, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 75, FieldNameEN = "", FieldNameES = "BIN Tarjeta", FieldLength = 6, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 76, FieldNameEN = "", FieldNameES = "Fecha de vencimiento tarjeta", FieldLength = 4, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 77, FieldNameEN = "", FieldNameES = "Codigo comercio", FieldLength = 23, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 78, FieldNameEN = "", FieldNameES = "Direccion Establecimiento", FieldLength = 23, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 79, FieldNameEN = "", FieldNameES = "Label", FieldLength = 2, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 80, FieldNameEN = "", FieldNameES = "Valor Base Devolucion", FieldLength = 12, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 81, FieldNameEN = "", FieldNameES = "Propina", FieldLength = 12, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 82, FieldNameEN = "", FieldNameES = "N/A", FieldLength = 12, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 83, FieldNameEN = "", FieldNameES = "Id Cajero", FieldLength = 12, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 84, FieldNameEN = "", FieldNameES = "Valor Tasa Adminitrativa", FieldLength = 12, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 85, FieldNameEN = "", FieldNameES = "IVA Tasa Administrativa", FieldLength = 12, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 86, FieldNameEN = "", FieldNameES = "Base devolucion IVA Tasa Administrativa", FieldLength = 12, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 87, FieldNameEN = "", FieldNameES = "Solicitud Nueva Pantalla", FieldLength = 12, FieldFormat = "HEXA"},
                new FieldMsg(){FieldID = 88, FieldNameEN = "", FieldNameES = "Tipo de vuenta Seleccion", FieldLength = 1, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 89, FieldNameEN = "", FieldNameES = "N/A", FieldLength = 12, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 90, FieldNameEN = "", FieldNameES = "Cantidad transacciones cierre", FieldLength = 12, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 91, FieldNameEN = "", FieldNameES = "N/A", FieldLength = 12, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 92, FieldNameEN = "", FieldNameES = "N/A", FieldLength = 12, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 93, FieldNameEN = "", FieldNameES = "Track 1", FieldLength = 76, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 94, FieldNameEN = "", FieldNameES = "Track 2", FieldLength = 37, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 95, FieldNameEN = "", FieldNameES = "PAN Tarjeta", FieldLength = 19, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 96, FieldNameEN = "", FieldNameES = "SN", FieldLength = 19, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 97, FieldNameEN = "", FieldNameES = "Recaudo Exito", FieldLength = 19, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 98, FieldNameEN = "", FieldNameES = "Codigo Aerolinea", FieldLength = 2, FieldFormat = "ASCII"},
                new FieldMsg(){FieldID = 99, FieldNameEN = "", FieldNameES = "N/A", FieldLength = 12, FieldFormat = "ASCII"}
            };

        }
    }
}
