/*
 * Flat line record that mixes upper-case name fields with CardCode, DocDate, ItemCode,
 * WareHouseCode, account and costing codes, and document totals. RecordKey, GTotal, DiscTotal,
 * DiscPrcnt, DocTotal, TosBo and FechaM are nullable, so null marks an unset value apart from
 * zero.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class SapInterfazDto
    {
        public string CARDNAME { get; set; }
        public string FATHERNAME { get; set; }
        public string ITEMNAME { get; set; }
        public string ACCOUNTCODE1 { get; set; }
        public string COGSACCOUNTCODE1 { get; set; }
        public string CardCode { get; set; }
        public DateTime DocDate { get; set; }
        public string ItemCode { get; set; }
        /// <summary>
        /// Quantity is a double while Price is decimal. C# needs an explicit cast to combine them,
        /// as in (decimal)Quantity * Price.
        /// </summary>
        public double Quantity { get; set; }
        public string WareHouseCode { get; set; }
        public string Father { get; set; }
        public string TaxCode { get; set; }
        public bool? TosBo { get; set; }
        public DateTime? FechaM { get; set; }
        public string AccountCode { get; set; }
        public string CogsAccountCode { get; set; }
        public string FechamsBo { get; set; }
        public string CostingCode { get; set; }
        public decimal? RecordKey { get; set; }
        public decimal? GTotal { get; set; }
        public decimal? DiscTotal { get; set; }
        public decimal? DiscPrcnt { get; set; }
        public decimal? DocTotal { get; set; }
        public string JrnlMemo { get; set; }
        public decimal Price { get; set; }
    }
}
