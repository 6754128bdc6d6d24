/*
 * Pairs a GUID with a string value, an active flag and a sort position. The empty constructor sets
 * Active to true and SortOrder to 0, while the four-argument constructor stores every value as
 * given.
 */
using System;
using System.Collections.Generic;

namespace EncoreLite.DataContainers
{
    /// <summary>
    /// Provides common structure for Encore specific Data List items
    /// </summary>
    public class EncoreListItem
    {
        public EncoreListItem()
        {
            //default value
            this.Active = true;
            // 0 is also the default for an int, so this line only makes the starting value
            // explicit.
            this.SortOrder = 0;
        }

        public EncoreListItem(Guid dataID, String dataValue, bool active, int sortOrder)
        {
            this.DataID = dataID;
            this.DataValue = dataValue;
            this.Active = active;
            this.SortOrder = sortOrder;
        }

        public Guid DataID
        {
            get;
            set;
        }

        public String DataValue
        {
            get;
            set;
        }

        public bool Active
        {
            get;
            set;
        }

        public int SortOrder
        {
            get;
            set;
        }
    }
}
