/*
 * Describes one ticket, meaning an ordered list of question ids with a category, an optional theme
 * and a ticket type. Its id is not stored but built from the ticket id and the number.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ServiceModel;

namespace CommunicationsClasses.Contracts
{
    public class CatTicketComm : DBObjectComm
    {
        public override int id { get
            {
                // Packs two values into one key, e.g. CatTicketId 12 and Number 7 give 12007.
                return CatTicketId * 1000 + Number;
            }
            set
            {
                // The id is read-only, so any code that assigns id on this type, including a base
                // constructor or a deserializer, gets NotSupportedException.
                throw new System.NotSupportedException();
            }
        }
        public int CatTicketId { get; set; }
        public int Category { get; set; }
        public int? ThemeId { get; set; }
        public int TicketType { get; set; }
        public int Number { get; set; }
        public List<int> QuestionIds { get; set; }
        public CatTicketComm()
        {
            QuestionIds = new List<int>();
        }
    }
}
