/*
 * Builds, sends and parses framed hex messages for a device on a serial port, keeping everything
 * as uppercase hex strings until the moment bytes are written. Outgoing payments flow from
 * _DataToPOS through PackagePayFields, then PackageVariable, then PackageMessageToPay to
 * SendMessageToPOS, while the fixed frames are sent unchanged. Incoming frames go through
 * LoadedLRC_Variable, which splits them into instance buffers and, when a separator follows the
 * headers, calls LoadEachField to fill three parallel field lists. The properties, GetVariable,
 * _CalculateLRC and SeparateLRC read those buffers afterwards, so they need a prior parse. Every
 * send needs the port opened by _OpenPort_POS, and Parameters supplies the headers, delimiters and
 * field table.
 */
namespace _POSLibrary{
    using System;
    using System.IO.Ports;
    using System.Linq;
    using System.Text;
    using System.Collections.Generic;
    using ServicePOSShared;
    using ServicePOSShared.Models;

    public class _LibraryPOS
    {
        //Atributos
        #region "Attributes"
        private SerialPort _portUSB;
        /// <summary>
        /// Hex text of the last frame given to LoadedLRC_Variable; all the buffers below are
        /// rebuilt from it on each parse.
        /// </summary>
        private string _hexaPrimary;
        private byte[] _buffer;
        /// <summary>
        /// Every frame byte except the leading STX and the trailing LRC byte, which is the range
        /// XORed to check the LRC.
        /// </summary>
        private byte[] _bufferLRC;
        /// <summary>
        /// Frame bytes between STX and ETX: the two length bytes, both headers, the separator and
        /// the fields.
        /// </summary>
        private byte[] _bufferVariable;
        private byte[] _bufferLTrama;
        private byte[] _bufferTransHeader;
        private byte[] _bufferPresHeader;
        private byte[] _bufferAllFields;
        /// <summary>
        /// These three lists run in parallel, so entry n of each describes the same field;
        /// LoadEachField replaces all three together.
        /// </summary>
        private List<byte[]> _bufferFieldName;
        private List<byte[]> _bufferFieldLength;
        private List<byte[]> _bufferFieldData;
        /// <summary>
        /// True only when byte 19 of the variable part matched Parameters.Separator on the last
        /// parse.
        /// </summary>
        private Boolean _hasFields;

        #endregion
        //Propiedades
        #region "Properties"
        public Parameters Parameters { get; set; }
        /// <summary>
        /// Null until _OpenPort_POS runs; it keeps the created port even when Open fails.
        /// </summary>
        public SerialPort PortUSB
        {
            get { return _portUSB; }
        }
        public string HexaPrimary
        {
            get { return _hexaPrimary; }
        }
        /// <summary>
        /// The getters return the stored arrays themselves, so a caller writing into one changes
        /// the parsed state the other methods read.
        /// </summary>
        public byte[] Buffer
        {
            get { return _buffer; }
        }
        public byte[] BufferLRC
        {
            get { return _bufferLRC; }
        }
        public byte[] BufferVariable
        {
            get { return _bufferVariable; }
        }
        public byte[] BufferLTrama
        {
            get { return _bufferLTrama; }
        }
        public byte[] BufferTransHeader 
        {
            get { return _bufferTransHeader; }
        }
        public byte[] BufferPresHeader 
        {
            get { return _bufferPresHeader; }
        }
        public byte[] BufferAllFields {
            get { return _bufferAllFields; }
        }
        public List<byte[]> BufferFieldName 
        {
            get { return _bufferFieldName; }
        }
        public List<byte[]> BufferFieldLength 
        {
            get { return _bufferFieldLength; }
        }
        public List<byte[]> BufferFieldData 
        {
            get { return _bufferFieldData; }
        }

        public Boolean HasField 
        {
            get { return _hasFields; }
        }

        /// <summary>
        /// Reads each two-byte field name as ASCII digits, e.g. bytes 0x34 0x30 give "40" and then
        /// 40; a name that is not digits makes Convert.ToInt32 throw FormatException, and an
        /// unparsed frame yields an empty list.
        /// </summary>
        public List<int> UnpackingFieldName 
        {
            get
            {
                List<int> values = new List<int>();
                if(_bufferFieldName != null)
                {
                    int i = 0;
                    int t = 0;
                    foreach(byte[] x in _bufferFieldName)
                    {
                        i++;
                        t = Convert.ToInt32(Encoding.ASCII.GetString(x));
                        values.Add(t);
                    }
                }
                return values;
            }
        }
        #endregion
        //Constructores
        #region "Constructors"
        public _LibraryPOS()
        {
            Parameters = new Parameters();
        }
        #endregion
        //Métodos
        #region "Methods"
        public bool _OpenPort_POS(string _PortNum)
        {
            try
            {
                // Settings are 115200 baud with 8 data bits, no parity, two stop bits, no
                // handshake and 500 ms read and write timeouts; any exception, including a missing
                // or busy port, becomes a false return.
                _portUSB = new SerialPort(_PortNum);
                _portUSB.BaudRate = 115200;
                _portUSB.Parity = Parity.None;
                _portUSB.DataBits = 8;
                _portUSB.StopBits = StopBits.Two;
                _portUSB.Handshake = Handshake.None;
                _portUSB.ReadTimeout = 500;
                _portUSB.WriteTimeout = 500;
                _portUSB.RtsEnable = true;
                _portUSB.Open();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        public bool _ClosePort_POS()
        {
            try
            {
                // Pending bytes in both directions are dropped before closing; calling this before
                // a port was created throws inside the try and returns false.
                _portUSB.DiscardOutBuffer();
                _portUSB.DiscardInBuffer();
                _portUSB.Close();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }



        /// <summary>
        /// Send conecction to POS
        /// </summary>
        public void _SendConecction_POS()
        {
            // The fixed frames below are complete hex messages, STX to LRC included, and are
            // written without any packing.
            SendMessageToPOS("02001736303030303030303030313030303030300323");
        }
        /// <summary>
        /// ACK Response to POS
        /// </summary>
        public void _ACKtoPOS()
        {
            SendMessageToPOS("06");
        }
        public void _NACKtoPOS()
        {
            SendMessageToPOS("15");
        }

        public void _RevTransYES_POS()
        {
            SendMessageToPOS("02002436303030303030303030313030303030311C3438000220200303");
        }

        public void _SolCierre_POS()
        {
            SendMessageToPOS("02001736303030303030303030313030313030300322");
        }

        public void _RevTransNO_POS()
        {

            SendMessageToPOS("02002436303030303030303030313030303030311C3438000258580303");
        }

        /// <summary>
        /// Package Message to POS
        /// </summary>
        /// <param name="idMPK"></param>
        /// <param name="amount"></param>
        /// <param name="pnr"></param>
        /// <param name="typeCard"></param>
        public string _DataToPOS(int idMPK, double amount, string pnr, int typeCard)
        {
            // The custom format rounds the double to a whole number and zero-pads it to 12 digits,
            // e.g. 1500 becomes "000000001500", then each digit becomes its ASCII hex pair.
            string cashH = AscciToHex(amount.ToString("000000000000"));
            // The spaces in the format are literal, so 7 becomes "007" followed by seven spaces,
            // ten characters in all.
            string mpkNoH = AscciToHex(idMPK.ToString("000       "));
            string cReplyH =  AscciToHex("  ");
            // PadRight pads only, so a value longer than 10 characters is kept whole.
            string noTransH = AscciToHex(pnr.PadRight(10, ' '));
            string typeCH = GetTypeCardInHexa(typeCard);
            string fieldsH = PackagePayFields(cashH, mpkNoH, cReplyH, noTransH, typeCH);
            string variableH = PackageVariable(fieldsH);
            string msgPOS = PackageMessageToPay(variableH);
            // The frame is written to the port before it is returned, so the port must already be
            // open.
            SendMessageToPOS(msgPOS);
            return msgPOS;
        }

        /// <summary>
        /// Package Variable TRXXPPPPFFFF
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        private string PackageVariable(string fields)
        {
            // The length counts only the header and field bytes, not itself, and its decimal
            // digits are inserted straight into the hex text, so 23 bytes give "0023", which goes
            // out as bytes 0x00 0x23.
            string msgH    = string.Format("{0}{1}{2}", Parameters.TransportHeader, Parameters.PresentationHeader, fields );
            int msgLength  = msgH.Length / 2;
            string messageToSendH = string.Format("{0}{1}", msgLength.ToString("0000"), msgH);
            return messageToSendH;
        }
        /// <summary>
        /// Package 12-X-3-X-1-Z-2
        /// </summary>
        /// <param name="cash"></param>
        /// <param name="mpkNo"></param>
        /// <param name="cReply"></param>
        /// <param name="noTrans"></param>
        /// <param name="typeC"></param>
        /// <returns></returns>
        private string PackagePayFields(string cash, string mpkNo, string cReply, string noTrans, string typeC)
        {

            // First throws InvalidOperationException when Parameters.FieldsList has no entry with
            // this id, which is also the case for each lookup below.
            FieldMsg fieldToF40 = Parameters.FieldsList.Where(x => x.FieldID ==40).First();
            // The length part comes from the configured FieldLenghtHexa, not from the data passed
            // in, so the data must already be of the configured size.
            string field40 = PackageField(fieldToF40.FieldIDHexa, fieldToF40.FieldLenghtHexa, cash);

            FieldMsg fieldToF42 = Parameters.FieldsList.Where(x => x.FieldID == 42).First();
            string field42 = PackageField(fieldToF42.FieldIDHexa, fieldToF42.FieldLenghtHexa, mpkNo);

            FieldMsg fieldToF48 = Parameters.FieldsList.Where(x => x.FieldID == 48).First();
            string field48 = PackageField(fieldToF48.FieldIDHexa, fieldToF48.FieldLenghtHexa, cReply);

            FieldMsg fieldToF53 = Parameters.FieldsList.Where(x => x.FieldID == 53).First();
            string field53 = PackageField(fieldToF53.FieldIDHexa, fieldToF53.FieldLenghtHexa, noTrans);

            FieldMsg fieldToF88 = Parameters.FieldsList.Where(x => x.FieldID == 88).First();
            string field88 = PackageField(fieldToF88.FieldIDHexa, fieldToF88.FieldLenghtHexa, typeC);

            //Separator (40) Separator (42) Separator (48) Separator (53) Separator (88)
            string allFields = string.Format("{0}{1}{0}{2}{0}{3}{0}{4}{0}{5}",
                                                Parameters.Separator, field40, field42, field48, field53, field88);
            return allFields;
        }
        /// <summary>
        /// Package FieldName(HEXA) + FieldLenght(HEXA) + FieldData (HEXA)
        /// </summary>
        /// <param name="idFieldH"></param>
        /// <param name="lengthFieldH"></param>
        /// <param name="dataFieldH"></param>
        /// <returns></returns>
        private string PackageField(string idFieldH, string lengthFieldH, string dataFieldH)
        {
            string fieldHexa = string.Format("{0}{1}{2}",idFieldH, lengthFieldH, dataFieldH);
            return fieldHexa;
        }
        /// <summary>
        /// Package STXTrama(IN HEXA)CIIDMPK(40)CANTIDAD(42)CLAVEERR(48)PNR(53)Z(88)ETXXOR(HEXA)
        /// </summary>
        /// <param name="variable"></param>
        /// <returns></returns>
        private string PackageMessageToPay(string variable)
        {
            //X-ETX PackageETX
            string preLRC = string.Format("{0}{1}", variable, Parameters.ETX);
            //Change to Byte to generate LRC
            byte[] preLRC_ByteArray = StringToByteArray(preLRC);
            // The LRC is the XOR of the variable part plus ETX, leaving out STX; for bytes 0x41,
            // 0x42 and 0x43, 0x41^0x42 is 0x03 and 0x03^0x43 is 0x40, giving "40".
            byte lrc = CalculateXORArray(preLRC_ByteArray);
            string lrcHexa = _ByteToHexa( lrc );
            // Parameters.STX and Parameters.ETX must be hex text, since they are joined into the
            // hex string that is later converted to bytes.
            string pack = string.Format("{0}{1}{2}{3}",Parameters.STX, variable, Parameters.ETX, lrcHexa );
            return pack;
        }
        /// <summary>
        /// Send message to POS
        /// </summary>
        /// <param name="msgHexa"></param>
        private void SendMessageToPOS(string msgHexa)
        {
            byte[] buffer = new byte[1024];
            // The hex text must have an even length; for "ABC" the loop in StringToByteArray
            // reaches Substring(2, 2) and throws.
            buffer = StringToByteArray(msgHexa);
            _portUSB.Write(buffer, 0, buffer.Length);
        }

        public void _GetStatus_POS()
        {
            string tramaEstado;
            tramaEstado = "0017363030303030303030303130303030303003";
            byte[] buffer = new byte[1024];
            buffer = Encoding.ASCII.GetBytes(tramaEstado);
            CalculateXORArray(buffer);
        }
        public List<string> _ListActivePorts_POS()
        {

            var ports = new List<string>();
            var ls = SerialPort.GetPortNames();
            for (int i = 0; i < ls.Length; i++)
            {
                ports.Add(ls[i]);
            }
            return ports;
        }
        public string _DPackageData_POS(byte[] buffer, int pNo)
        {

            // The field's configured format picks the decoding: "ASCII" data is read as text,
            // anything else is returned as uppercase hex.
            FieldMsg field = Parameters.FieldsList.Where(x => x.FieldID == pNo).First();
            string data = "";
            if (field.FieldFormat.Equals("ASCII"))
                data = Encoding.ASCII.GetString(buffer);
            else
                data = _ByteArrayToString(buffer);
            return data;
        }

        /// <summary>
        /// Matches the SerialDataReceivedEventHandler signature; it reads only the bytes available
        /// at that moment, so one frame may arrive split over several calls, and it echoes them as
        /// hex to the console.
        /// </summary>
        public void _DataReceivedPOS(object sender, SerialDataReceivedEventArgs e)
        {
            var serialPort = (SerialPort)sender;
            int bytes = serialPort.BytesToRead;
            byte[] buffera = new byte[bytes];
            serialPort.Read(buffera, 0, bytes);
            byte xorArray = CalculateXORArray(buffera);
            string strptuerto = _ByteArrayToString(buffera);
            System.Console.Write(strptuerto + System.Environment.NewLine);
        }

        public string _CalculateLRC()
        {
            // Returns a decimal string, not hex, e.g. an XOR of 0x40 gives "64", the same form
            // SeparateLRC uses, so the two can be compared directly; an empty _bufferLRC throws on
            // index 0.
            if (_bufferLRC.Length > 1)
                return GetLRC();
            else
                return _bufferLRC[0].ToString();
        }
        public string GetVariable()
        {
            string variable = _ByteArrayToString(_bufferVariable);
            return variable;
        }
        public string GetLRC()
        {
            string lrc = CalculateXORArray(_bufferLRC).ToString();
            return lrc;
        }


        /// <summary>
        /// Each pair of hex digits becomes one byte, e.g. "0A1F" gives 0x0A 0x1F; digits may be
        /// upper or lower case.
        /// </summary>
        public byte[] StringToByteArray(string hex)
        {
            int lenght = hex.Length;
            byte[] arr = new byte[lenght / 2];
            for (int i = 0; i < lenght; i += 2)
                arr[i / 2] = byte.Parse(hex.Substring(i, 2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture);
            return arr;
        }
        public string _ByteArrayToString(byte[] ba)
        {
            // BitConverter writes "0A-1F", and removing the dashes gives "0A1F" in uppercase.
            return BitConverter.ToString(ba).Replace("-", "");
        }
        public string ToHexString(string str)
        {
            var sb = new StringBuilder();

            // Encoding.Unicode is UTF-16 little-endian, so each character gives four hex digits,
            // e.g. "A" becomes "4100".
            var bytes = Encoding.Unicode.GetBytes(str);
            foreach (var t in bytes)
            {
                sb.Append(t.ToString("X2"));
            }

            return sb.ToString();
        }

        public string _ByteToHexa(byte b)
        {
            byte[] bufferf = new byte[1] { b };
           return _ByteArrayToString(bufferf);
        }
        public string SeparateLRC()
        {
            // The last frame byte as a decimal string, e.g. 0x40 gives "64", matching the form
            // _CalculateLRC returns.
            return _buffer[_buffer.Length - 1].ToString();
        }
        public string HextoString(string InputText)
        {
            // Takes every even index as the start of one hex pair, so "4142" becomes bytes 0x41
            // 0x42 and then "AB".
            byte[] bb = Enumerable.Range(0, InputText.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(InputText.Substring(x, 2), 16))
                             .ToArray();
            string output = Encoding.ASCII.GetString(bb);
            return output;
        }
        public string AscciToHex(string str)
        {
            
            // Characters outside ASCII become '?' (0x3F); "12" becomes "3132".
            byte[] values = Encoding.ASCII.GetBytes(str);
            return BitConverter.ToString(values).Replace("-", "");
        }

        public void LoadedLRC_Variable(string hexa)
        {
            _hexaPrimary = hexa;
            _buffer = StringToByteArray(hexa);

            // For a 6-byte frame [STX, a, b, c, ETX, LRC] this gives [a, b, c] here and [a, b, c,
            // ETX] for _bufferLRC on the next line; frames shorter than three bytes make the array
            // size negative and throw.
            _bufferVariable = new byte[_buffer.Length - 3];
            _bufferLRC = new byte[_buffer.Length - 2];
            //Buffer Specific HEader
            _bufferLTrama = new byte[2];
            _bufferTransHeader = new byte[10];
            _bufferPresHeader = new byte[7];

            int i = 0;
            int u = 0;
            int d = 0;
            foreach (byte t in _buffer)
            {
                //Avoid STX
                if (i != 0)
                {
                    //Read LRC
                    if (i != (_buffer.Length - 1))
                    {
                        _bufferLRC[u] = t;
                        u++;
                    }
                    //Read Variable
                    if (i <= (_buffer.Length - 3))
                    {
                        _bufferVariable[d] = t;
                        d++;
                    }
                }
                i++;
            }
            i = 0;
            // Assumed true until byte 19 is checked, so a frame of 20 bytes or fewer with the
            // right separator parses with an empty field list.
            _hasFields = true;
            List<byte> fields = new List<byte>();
            foreach (byte octeto in _bufferVariable)
            {
                if (_hasFields)
                {
                    // Fixed layout of the variable part: bytes 0-1 length, 2-11 transport header,
                    // 12-18 presentation header, 19 separator, and everything after that is field
                    // data.
                    if (i < 20)
                    {
                        switch (i)
                        {
                            case 0:
                                _bufferLTrama[i] = octeto;
                                break;
                            case 1:
                                _bufferLTrama[i] = octeto;
                                break;
                            case 2:
                                _bufferTransHeader[0] = octeto;
                                break;
                            case 3:
                                _bufferTransHeader[1] = octeto;
                                break;
                            case 4:
                                _bufferTransHeader[2] = octeto;
                                break;
                            case 5:
                                _bufferTransHeader[3] = octeto;
                                break;
                            case 6:
                                _bufferTransHeader[4] = octeto;
                                break;
                            case 7:
                                _bufferTransHeader[5] = octeto;
                                break;
                            case 8:
                                _bufferTransHeader[6] = octeto;
                                break;
                            case 9:
                                _bufferTransHeader[7] = octeto;
                                break;
                            case 10:
                                _bufferTransHeader[8] = octeto;
                                break;
                            case 11:
                                _bufferTransHeader[9] = octeto;
                                break;
                            case 12:
                                _bufferPresHeader[0] = octeto;
                                break;
                            case 13:
                                _bufferPresHeader[1] = octeto;
                                break;
                            case 14:
                                _bufferPresHeader[2] = octeto;
                                break;
                            case 15:
                                _bufferPresHeader[3] = octeto;
                                break;
                            case 16:
                                _bufferPresHeader[4] = octeto;
                                break;
                            case 17:
                                _bufferPresHeader[5] = octeto;
                                break;
                            case 18:
                                _bufferPresHeader[6] = octeto;
                                break;
                            case 19:
                                // Compares the byte's two-digit uppercase hex text with
                                // Parameters.Separator, so the separator must be held in that form
                                // to match; on a mismatch the loop stops at the next byte.
                                if (_ByteToHexa(octeto).ToUpper() != Parameters.Separator)
                                    _hasFields = false;
                                break;

                        }
                    }
                    else {
                        fields.Add(octeto);
                    }
                    
                    i++;
                } else
                {
                    break;
                }
            }
            // When the separator does not match, the field buffers and lists keep whatever the
            // previous parse left in them.
            if (_hasFields) {
                _bufferAllFields = fields.ToArray();
                LoadEachField();
            }
                

        }

        /// <summary>
        /// Walks _bufferAllFields as optional separator, two name bytes, two length bytes and data,
        /// adding one entry to each parallel list per field; a length running past the end of the
        /// buffer makes the next index read throw.
        /// </summary>
        private void LoadEachField()
        {
            _bufferFieldLength = new List<byte[]>();
            _bufferFieldName = new List<byte[]>();
            _bufferFieldData = new List<byte[]>();

            for (int i = 0; i < _bufferAllFields.Length; i++)
            {
                byte[] fieldName = new byte[2];
                byte[] fieldLength = new byte[2];
                //Sepearator 0x03
                if (_ByteToHexa(_bufferAllFields[i]).ToUpper().Equals(Parameters.Separator))
                    i++;
                //Take the hexa field name
                fieldName[0] = _bufferAllFields[i]; i++;
                fieldName[1] = _bufferAllFields[i]; i++;
                fieldLength[0] = _bufferAllFields[i]; i++;
                fieldLength[1] = _bufferAllFields[i]; i++;
                _bufferFieldName.Add(fieldName);
                _bufferFieldLength.Add(fieldLength);
                //Take the field data 
                int length = Convert.ToInt32( fieldLength[0].ToString()+fieldLength[1].ToString()  );
                // Subsequence stops at the end of the buffer, so a length beyond it yields a
                // shorter slice instead of throwing.
                _bufferFieldData.Add( _bufferAllFields.Subsequence(i, length));
                // The loop's own i++ then moves to the byte after the data, so the separator check
                // meets the next field's separator.
                i += length;

            }
        }

        private string EncryptMessage(string msj)
        {

            string msjStart = "02";
            string msjStop = "00";

            return "";
        }
        /// <summary>
        /// XOR of all bytes, starting from 0, so an empty array gives 0 and a single byte gives
        /// itself.
        /// </summary>
        private byte CalculateXORArray(byte[] buffer)
        {
            int b = 0;
            for (int i = 0; i < buffer.Length; i++)
            {
                b ^= (byte)buffer[i];
            }
            return (byte)b;
        }

        private string GetTypeCardInHexa(int t)
        {
            // Writes the number's decimal digits as ASCII hex, e.g. 2 gives "32" and 12 gives
            // "3132".
            return AscciToHex(t.ToString());
        }

    }
    #endregion
}
