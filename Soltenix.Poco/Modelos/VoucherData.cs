/*
 * Models a response with a status flag, a message and a nested VoucherDatos holding holder,
 * points, product, code, status and dates. The data property is a reference, so it is null until
 * set.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class VoucherData
    {
        public bool status { get; set; }
        public string msg { get; set; }
        public VoucherDatos data { get; set; }
    }

    public class VoucherDatos
    {
        public string name { get; set; }
        public string ci { get; set; }
        public string phone { get; set; }
        public int points { get; set; }
        public string sku { get; set; }
        public string productName { get; set; }
        public string code { get; set; }
        /// <summary>
        /// statusId and statusDescription are independent; nothing here maps one to the other.
        /// </summary>
        public int statusId { get; set; }
        public string statusDescription { get; set; }
        public DateTime emissionDate { get; set; }
        public DateTime expirationDate { get; set; }
        public string renovateNote { get; set; }
    }

}
