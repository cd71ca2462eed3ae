/*
 * Describes a category with its name, description and two paths. Whether a category is available
 * is decided only by a static list that all instances share.
 */
using System.Collections.Generic;
using System.ServiceModel;
using CommunicationsClasses.Others;

namespace CommunicationsClasses.Contracts
{
    public class Category : DBObjectComm
    {
        public static bool IsCategoryAvailable(int categoryToCheck)
        {
            // Membership test against the shared list, which starts empty, so this returns false
            // until ids are added to it.
            return AvailableCategories.Contains(categoryToCheck);
        }

        public bool IsCategoryAvailable()
        {
            // Same check, using this object's own id.
            return AvailableCategories.Contains(id);
        }

        public static List<int> AvailableCategories = new List<int> { };
        public string Name { get; set; }
        public string Description { get; set; }
        public string ConspectPath { get; set; }
        public string PddPath { get; set; }
    }
}
