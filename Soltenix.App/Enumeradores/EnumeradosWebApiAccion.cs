namespace Soltenix.App.Enumeradores
{
    /// <summary>
    /// Opciones (@pOpciones) de los procedimientos que el servicio web de vales ejecuta por su
    /// controlador de consultas.
    /// </summary>
    public enum EnumeradosWebApiAccion
    {
        #region Valores

        /// <summary>
        /// Una serie de vales por su codigo (ValesSeries), leida de la base de datos del servicio.
        /// </summary>
        ObtieneValesSeriesPorBd = 1

        #endregion
    }
}
