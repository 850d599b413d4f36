// Stand-in for the POS for .NET customer pole display (Microsoft.PointOfService.LineDisplay).
// There is no device: the display keeps the text it is given and appends every change to a log
// file, so a run shows what the customer would have seen. The log's path is the appSetting
// "PoleDisplayLog" (relative paths are taken from the program's folder); without it the log is
// PoleDisplay.log in the program's folder. The display is ready once constructed (nothing to
// open, claim or enable). It reports a 5 x 7 custom-glyph cell, as a common two-line display does.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Text;

namespace Microsoft.PointOfService
{
    /// <summary>How DisplayText shows its text.</summary>
    public enum DisplayTextMode
    {
        Normal
    }

    public class LineDisplay
    {
        #region Atributos
        private const string ClaveRutaLog = "PoleDisplayLog";
        private const string ArchivoLogPorDefecto = "PoleDisplay.log";
        private static readonly object _Bloqueo = new object();

        private readonly string _RutaLog;
        private readonly Dictionary<int, byte[]> _Glifos = new Dictionary<int, byte[]>();
        private string _Texto = string.Empty;
        #endregion

        #region Constructor
        public LineDisplay()
        {
            string ruta = null;
            try
            {
                ruta = ConfigurationManager.AppSettings[ClaveRutaLog];
            }
            catch (ConfigurationErrorsException)
            {
            }
            if (string.IsNullOrWhiteSpace(ruta))
            {
                ruta = ArchivoLogPorDefecto;
            }
            _RutaLog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ruta.Trim());
        }
        #endregion

        #region Capacidades
        /// <summary>The display accepts glyphs defined with DefineGlyph.</summary>
        public bool CapCustomGlyph
        {
            get { return true; }
        }

        /// <summary>Width of a glyph cell, in pixel columns.</summary>
        public int GlyphWidth
        {
            get { return 5; }
        }

        /// <summary>Height of a glyph cell, in pixel rows.</summary>
        public int GlyphHeight
        {
            get { return 7; }
        }
        #endregion

        #region Metodos
        /// <summary>Keeps the glyph bitmap for the character code and logs its definition.</summary>
        public void DefineGlyph(int glyphCode, byte[] glyph)
        {
            if (glyph == null)
            {
                throw new ArgumentNullException(nameof(glyph));
            }
            _Glifos[glyphCode] = (byte[])glyph.Clone();
            Registrar("DefineGlyph " + glyphCode.ToString(CultureInfo.InvariantCulture) + " (" + glyph.Length.ToString(CultureInfo.InvariantCulture) + " bytes)", null);
        }

        /// <summary>Blanks the display.</summary>
        public void ClearText()
        {
            _Texto = string.Empty;
            Registrar("ClearText", null);
        }

        /// <summary>Shows the text after what is already shown; CR and LF break lines.</summary>
        public void DisplayText(string data, DisplayTextMode attribute)
        {
            string texto = data ?? string.Empty;
            _Texto += texto;
            Registrar("DisplayText " + attribute, _Texto);
        }

        /// <summary>
        /// Appends one entry to the log: a stamped line, then (for shown text) each display line
        /// indented between bars, with escape characters written as &lt;ESC&gt;.
        /// </summary>
        private void Registrar(string pOperacion, string pTexto)
        {
            StringBuilder entrada = new StringBuilder();
            entrada.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            entrada.Append(' ').Append(pOperacion).AppendLine();
            if (pTexto != null)
            {
                string[] lineas = pTexto.Split(new[] { "\r\n", "\n\r", "\n", "\r" }, StringSplitOptions.None);
                foreach (string linea in lineas)
                {
                    entrada.Append("    |").Append(linea.Replace(((char)27).ToString(), "<ESC>")).Append('|').AppendLine();
                }
            }
            lock (_Bloqueo)
            {
                string carpeta = Path.GetDirectoryName(_RutaLog);
                if (!string.IsNullOrEmpty(carpeta))
                {
                    Directory.CreateDirectory(carpeta);
                }
                File.AppendAllText(_RutaLog, entrada.ToString(), new UTF8Encoding(false));
            }
        }
        #endregion
    }
}
