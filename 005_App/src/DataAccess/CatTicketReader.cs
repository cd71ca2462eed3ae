using System.Collections.Generic;
using System.Linq;
using CommunicationsClasses.Contracts;
using Data;

namespace TestEngine.DataAccess
{
    /// <summary>
    /// Reads the category tickets with their question lists once. CatTicketComm.id cannot be set, so
    /// CatTicketId and Number identify a ticket.
    /// </summary>
    internal class CatTicketReader
    {
        private readonly IDatabaseReader database;
        private List<CatTicketComm> tickets;

        public CatTicketReader(IDatabaseReader database)
        {
            this.database = database;
        }

        public List<CatTicketComm> GetTickets()
        {
            lock (this)
            {
                if (tickets != null)
                {
                    return tickets;
                }
                var read = new List<CatTicketComm>();
                using (var reader = database.ExecuteQuery("SELECT * FROM CatTicket ORDER BY CatTicketId, Number", null))
                {
                    while (reader.Read())
                    {
                        read.Add(new CatTicketComm
                        {
                            CatTicketId = System.Convert.ToInt32(reader["CatTicketId"]), Number = System.Convert.ToInt32(reader["Number"]),
                            Category = System.Convert.ToInt32(reader["Category"]),
                            ThemeId = reader["ThemeId"] is System.DBNull ? (int?)null : System.Convert.ToInt32(reader["ThemeId"]),
                            TicketType = System.Convert.ToInt32(reader["TicketType"])
                        });
                    }
                }
                using (var reader = database.ExecuteQuery("SELECT CatTicketId, Number, QuestionId FROM CatTicketQuestion ORDER BY CatTicketId, Number, Position", null))
                {
                    while (reader.Read())
                    {
                        int ticketId = System.Convert.ToInt32(reader[0]), number = System.Convert.ToInt32(reader[1]);
                        read.First(t => t.CatTicketId == ticketId && t.Number == number).QuestionIds.Add(System.Convert.ToInt32(reader[2]));
                    }
                }
                return tickets = read;
            }
        }
    }
}
