/*
 * Flat record of int codes and text; FechaHora is a DateTime and Fecha a separate string, with
 * nothing here keeping the two in step.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public class Errorlog
    {
        public int IdError { get;set; }
        public int NroError { get;set; }
        public int Severidad { get;set; }
        public int Estado { get;set; }
        public int Linea { get;set; }
        public string Procedimiento { get;set; }
        public string Mensaje { get;set; }
        public string Aplicativo { get;set; }
        public System.DateTime FechaHora { get;set; }
        public string Fecha { get;set; }
    }
}
