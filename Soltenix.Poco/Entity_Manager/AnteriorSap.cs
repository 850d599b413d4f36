/*
 * Flat record of one document line keyed by AnteriorSapId, with the same field names and types as
 * ActualSap. It holds card, item, warehouse, tax, account and costing codes, a date and quantity,
 * and nullable totals and discount. Data can therefore be copied between the two types property by
 * property.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class AnteriorSap
    {
        public int AnteriorSapId { get; set; }
        public string Carcode { get; set; }
        public System.DateTime DocDate { get; set; }
        public string ItemCode { get; set; }
        /// <summary>
        /// A double, while Price is decimal, so combining the two needs an explicit conversion.
        /// </summary>
        public double Quantity { get; set; }
        public string WareHouseCode { get; set; }
        public string Father { get; set; }
        public string TaxCode { get; set; }
        public Nullable<bool> Tosbo { get; set; }
        public Nullable<System.DateTime> FechaM { get; set; }
        public string AccountCode { get; set; }
        public string CogsAccountCode { get; set; }
        /// <summary>
        /// Kept as text rather than a DateTime, so it is stored exactly as given.
        /// </summary>
        public string FechaMsBo { get; set; }
        public string CostingCode { get; set; }
        public Nullable<decimal> RecordKey { get; set; }
        public Nullable<decimal> GTotal { get; set; }
        public Nullable<decimal> DiscTotal { get; set; }
        public Nullable<decimal> DiscPrcnt { get; set; }
        /// <summary>
        /// Null here means no total was stored; it is not the same as zero.
        /// </summary>
        public Nullable<decimal> DocTotal { get; set; }
        public string JrnlMemo { get; set; }
        public decimal Price { get; set; }
    }
}
