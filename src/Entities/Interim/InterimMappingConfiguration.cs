/*
 * Maps an InterimMappingConfiguration section of the application configuration onto objects. The
 * section holds one collection element named InterimMappingCollection, whose children are written
 * as add, clear and remove. Each added child becomes an InterimMapping carrying interim and master
 * database names, an accept status, a purge flag and an ID. The collection identifies elements by
 * InterimMappingID, which GetElementKey returns and Remove uses. Every element, whether built in
 * code or by the configuration reader, starts with a new GUID in that property.
 */
using System;
using System.Configuration;

namespace TalraRio.Entities.Interim
{
    #region Config Objects
    public class InterimMapping : ConfigurationElement
    {
        /// <summary>
        /// A fresh GUID string gives each element a distinct key before it is added; a value
        /// present in the configuration replaces it.
        /// </summary>
        public InterimMapping() 
        {
            this.InterimMappingID = Guid.NewGuid().ToString();
        }

        [ConfigurationProperty("InterimDBName", IsRequired = true)]
        public string InterimDBName
        {
            get
            {
                return (string)this["InterimDBName"];
            }
            set
            {
                this["InterimDBName"] = value;
            }             
        }

        [ConfigurationProperty("MasterDBName", IsRequired = true, IsKey = true)]
        public string MasterDBName
        {
            get
            {
                return (string)this["MasterDBName"];
            }
            set
            {
                this["MasterDBName"] = value;
            }
        }

        [ConfigurationProperty("AcceptStatus", IsRequired = true)]
        public string AcceptStatus
        {
            get
            {
                return (string)this["AcceptStatus"];
            }
            set
            {
                this["AcceptStatus"] = value;
            }
        }

        [ConfigurationProperty("InterimMappingID", IsRequired = true)]
        public string InterimMappingID
        {
            get
            {
                return (string)this["InterimMappingID"];
            }
            set
            {
                this["InterimMappingID"] = value;
            }
        }

        [ConfigurationProperty("PurgeMoved", IsRequired = true)]
        public bool PurgeMoved
        {
            get
            {
                return (bool)this["PurgeMoved"];
            }
            set
            {
                this["PurgeMoved"] = value;
            }
        }
    }
    #endregion
    #region Collections
    public class InterimMappingCollection : ConfigurationElementCollection
    {
        public InterimMappingCollection() { }

        /// <summary>
        /// Assigning replaces in place: an element at index is removed first, then value is
        /// inserted at that same position, so the count is unchanged when an element already
        /// existed there.
        /// </summary>
        public InterimMapping this[int index]
        {
            get
            {
                return (InterimMapping)BaseGet(index);
            }
            set
            {
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                this.BaseAdd(index, value);
            }
        }

        public void Add(InterimMapping element)
        {
            BaseAdd(element);
        }

        public void Clear()
        {
            BaseClear();
        }

        /// <summary>
        /// Called by the configuration reader for each add child, so the new element holds a GUID
        /// ID before its attributes are loaded.
        /// </summary>
        protected override ConfigurationElement CreateNewElement()
        {
            return new InterimMapping();
        }

        /// <summary>
        /// Elements are keyed by InterimMappingID; lookups and removals by key compare this string.
        /// </summary>
        protected override Object GetElementKey(ConfigurationElement element)
        {
            return ((InterimMapping)element).InterimMappingID;
        }

        public void RemoveAt(int index)
        {
            BaseRemoveAt(index);
        }

        public void Remove(InterimMapping interimMapping)
        {
            // Removes by the given element's InterimMappingID, so a stored element with the same
            // ID is removed even if it is a different instance with other values.
            BaseRemove(interimMapping.InterimMappingID);
        }
    }
    #endregion
    #region Configurations
    /// <summary>
    /// Interim mapping configuration section.
    /// </summary>
    public class InterimMappingConfiguration : ConfigurationSection
    {
        [ConfigurationProperty("InterimMappingCollection", IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(InterimMappingCollection),
            AddItemName = "add",
            ClearItemsName = "clear",
            RemoveItemName = "remove")
        ]
        public InterimMappingCollection CustomInterimMapping
        {
            get
            {
                // Reads the child collection stored under the InterimMappingCollection name
                // declared in the attribute above.
                InterimMappingCollection memberCollection =
                   (InterimMappingCollection)base["InterimMappingCollection"];

                return memberCollection;
            }
        }
    }
    #endregion
}
