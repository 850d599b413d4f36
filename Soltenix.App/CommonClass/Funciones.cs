namespace CommonClass
{
    /// <summary>
    /// Valores de impresion compartidos por los tickets (Ticket2).
    /// </summary>
    public class Funciones
    {
        #region Attributes

        /// <summary>
        /// La instancia que los tickets leen.
        /// </summary>
        public static Funciones UF = new Funciones();

        /// <summary>
        /// Tamaño, en puntos, de la fuente con la que se imprime un ticket.
        /// </summary>
        public int fuenteImpresion = 8;

        #endregion
    }
}
