/*
 * Plain holder where only CANTIDAD is numeric; FECHA and HORA are separate strings, so date and
 * time are neither parsed nor checked here.
 */
namespace Soltenix.Poco.Modelos
{
    public class KardexProfundidadDto
    {
        public string CODIGO { get; set; }
        public string DESCRIPCION { get; set; }
        public decimal CANTIDAD { get; set; }
        public string UMEDIDA { get; set; }
        public string FECHA { get; set; }
        public string HORA { get; set; }
        public string USUARIO { get; set; }
        public string REFERENCIA { get; set; }
    }
}
