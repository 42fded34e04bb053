/*
 * Alert rule document that ties a device, a target device and an endpoint to an alert type. It
 * also holds warning and critical thresholds, a notification type with contact details, and repeat
 * settings. Its running alert, warning and critical counters sit alongside an active flag.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class alerts : BaseEntity
    {
        public Guid deviceid { get; set; }
        public int alerttypeid { get; set; }
        public Guid targetdeviceid { get; set; }
        public Guid endpointid { get; set; }
        public int controlperiod { get; set; }
        public int notificationtypeid { get; set; }
        public bool isnorepeat { get; set; }
        public int repeatevery { get; set; }
        /// <summary>
        /// NullValue indexes a missing address as the literal string "null", so a query for that
        /// string also finds documents with no address.
        /// </summary>
        [Keyword(NullValue = "null", Similarity = "BM25")]
        public string emailaddres { get; set; }
        /// <summary>
        /// Uses the same null handling as emailaddres.
        /// </summary>
        [Keyword(NullValue = "null", Similarity = "BM25")]
        public string phonenumber { get; set; }
        public float warningthreshold { get; set; }
        public float criticalthreshold { get; set; }
        public Guid createuserid { get; set; }
        [Date]
        public DateTime repeatdate { get; set; }
        [Date]
        public DateTime createdate { get; set; }
        public int alertcount { get; set; }
        public int warningcount { get; set; }
        public int criticalcount { get; set; }
        public bool isactive { get; set; }
    }
}
