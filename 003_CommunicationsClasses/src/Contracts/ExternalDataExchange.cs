/*
 * Supports data exchange with an external theme source. A theme id is paired with the table it
 * came from, that table can be turned into the lowercase name it uses, and an external theme
 * record carries a position and an owning ticket.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using CommunicationsClasses.Others;

namespace CommunicationsClasses.Contracts
{
    [DebuggerStepThrough]
    [DebuggerDisplay("id={Id};Source={Source}")]
    public class ExternalBaseThemeId
    {
        public int Id { get; set; }
        public ThemeTables Source { get; set; }
    }

    [DebuggerStepThrough]
    public static class ExtensionMethods
    {
        public static string EnumValue(this ThemeTables table)
        {
            // Only Chapter and Theme have a name; any other value throws ArgumentException rather
            // than returning an empty string.
            switch (table)
            {
                case ThemeTables.Chapter:
                    return "chapter";
                case ThemeTables.Theme:
                    return "theme";
                default:
                    throw new ArgumentException("no available string representation for current enum value");
            }
        }
    }

    [DebuggerStepThrough]
    [NetDataContract]
    [DebuggerDisplay("id={id}")]
    public class ExternalThemeComm : DBObjectComm
    {
        public ExternalThemeComm()
        {
        }

        public ExternalThemeComm(int id) : base(id)
        { }

        public ExternalThemeComm(int id, int position, int ownedTicket) : base(id)
        {
            this.position = position;
            this.ownedTicket = ownedTicket;
        }


        /// <summary>
        /// -1 is kept for both fields when a constructor without position and ticket is used, so -1
        /// means the value was not supplied.
        /// </summary>
        public int position = -1;
        public int ownedTicket = -1;

    }
}
