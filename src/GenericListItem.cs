/*
 * Pairs an integer ID with a string value and a sort position. The two-argument constructor chains
 * to the empty one, so SortOrder starts at 0 either way.
 */
using System;


namespace EncoreLite.DataContainers
{
    public class GenericListItem
    {
        public GenericListItem()
        {
            //default value
            this.SortOrder = 0;
        }

        public GenericListItem(Int32 dataID, String dataValue) : this()
        {
            this.DataID = dataID;
            this.DataValue = dataValue;
        }

        public Int32 DataID
        {
            get;
            set;
        }

        public String DataValue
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
