/*
 * A subject with a name, tag, sort order and lists of theme ids and categories. Both lists are
 * created empty in the constructor.
 */
using System.Collections.Generic;

namespace CommunicationsClasses.Contracts
{
    public class SubjectComm : DBObjectComm
    {
        public string Name { get; set; }
        public string Tag { get; set; }
        public int SortOrder { get; set; } 
        public List<int> ThemeIds { get; set; }
        public List<int> Categories { get; set; }
        public SubjectComm()
        {
            ThemeIds = new List<int>();
            Categories = new List<int>();
        }
    }
}
