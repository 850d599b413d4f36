/*
 * Holds one row of values in public settable properties, with no validation or behavior; each
 * property keeps its type's default until assigned.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class Sv_OinvDto
    {
        /// <summary>
        /// These two are non-nullable decimals, so an unset value reads as zero, not null.
        /// </summary>
        public decimal Correlativo { get; set; }
        public decimal RecordKey { get; set; }
        public string CardCode { get; set; }
        public string CardName { get; set; }
        public DateTime DocDate { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        /// <summary>
        /// Quantity is a double, unlike the decimal amounts below.
        /// </summary>
        public double Quantity { get; set; }
        public string WarehouseCode { get; set; }
        public string TaxCode { get; set; }
        public string CostingCode { get; set; }
        public string OcrCode2 { get; set; }
        public string OcrCode3 { get; set; }
        public string OcrCode4 { get; set; }
        /// <summary>
        /// These amounts are nullable and read null when unset, whereas Price reads zero.
        /// </summary>
        public decimal? DiscTotal { get; set; }
        public decimal? DiscPrcnt { get; set; }
        public decimal Price { get; set; }
        public decimal? LineTotal { get; set; }
        public decimal? GTotal { get; set; }
        public decimal? DocTotal { get; set; }
        public string JrnlMemo { get; set; }
        public string SeProduce { get; set; }
        public bool IsPostedToSap { get; set; }
        public string FechaMSBO { get; set; }
        public string usuario { get; set; }
    }
}
