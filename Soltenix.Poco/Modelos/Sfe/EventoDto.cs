/*
 * Three nested types for a paged list of events. EventoKrakenResponseDto holds a content list and
 * a first flag. Each EventoContentDto in the list carries an id, cafc, start and end dates as
 * strings, an optional reception code, error and description, and a cufdEvent holding a code and
 * an id.
 */
using System.Collections.Generic;

namespace Soltenix.Poco.Modelos.Sfe
{
    public class EventoCufdDto
    {
        public string code { get; set; }
        public int id { get; set; }
    }

    public class EventoContentDto
    {
        public string cafc { get; set; }
        public EventoCufdDto cufdEvent { get; set; }
        public int id { get; set; }
        public string endDate { get; set; }
        public string initDate { get; set; }
        /// <summary>
        /// Nullable, so an event with no reception code keeps null rather than zero.
        /// </summary>
        public int? receptionCode { get; set; }
        public string error { get; set; }
        public string description { get; set; }
    }

    public class EventoKrakenResponseDto
    {
        /// <summary>
        /// Null until assigned, so callers should check it before looping over it.
        /// </summary>
        public List<EventoContentDto> content { get; set; }
        public bool first { get; set; }
    }
}
