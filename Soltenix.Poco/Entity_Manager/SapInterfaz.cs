/*
 * Holds one line of document data by SapInterfazId: CardCode, DocDate, ItemCode, Quantity, Price,
 * warehouse, tax, account and costing codes, and optional total and discount fields.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class SapInterfaz
    {
        public int SapInterfazId { get; set; }
        public string CardCode { get; set; }
        public System.DateTime DocDate { get; set; }
        public string ItemCode { get; set; }
        /// <summary>
        /// Quantity is a double while Price and the totals are decimal, so a quantity such as 0.1
        /// is stored in binary floating point and amounts are stored exactly.
        /// </summary>
        public double Quantity { get; set; }
        public string WareHouseCode { get; set; }
        public string Father { get; set; }
        public string TaxCode { get; set; }
        public Nullable<bool> TosBo { get; set; }
        public Nullable<System.DateTime> FechaM { get; set; }
        public string AccountCode { get; set; }
        public string CogsAccountCode { get; set; }
        /// <summary>
        /// FechamsBo is a string, unlike the DateTime fields FechaM and DocDate, so no date check
        /// applies to it.
        /// </summary>
        public string FechamsBo { get; set; }
        public string CostingCode { get; set; }
        public Nullable<decimal> RecordKey { get; set; }
        public Nullable<decimal> GTotal { get; set; }
        public Nullable<decimal> DiscTotal { get; set; }
        public Nullable<decimal> DiscPrcnt { get; set; }
        public Nullable<decimal> DocTotal { get; set; }
        public string JrnlMemo { get; set; }
        public decimal Price { get; set; }
    }
}
