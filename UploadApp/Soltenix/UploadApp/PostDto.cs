/*
 * Shapes the portal's JSON reply; the caller checks only data.status to decide success.
 */
using System;

namespace Soltenix.UploadApp
{
    public class data
    {
        public bool status { get; set; }
        public DateTime created_at { get; set; }
    }

    public class PostRespDto
    {
        public data data { get; set; }
        public string[] info { get; set; }
    }
}
