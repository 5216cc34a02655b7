/*
 * Maps a CustomMediaPathConfiguration section onto objects that pair a connection string name and
 * an integer mediaPathID with an absolutePath. The section exposes one collection,
 * CustomMediaPathCollection, filled through add, clear and remove children, and each child is a
 * CustomMediaPath keyed by absolutePathID. A new element, whether created in code or by the
 * configuration reader, starts with a GUID in absolutePathID, so it has a distinct key until
 * configuration supplies one.
 */
using System;
using System.Configuration;

namespace TalraRio.Entities.MediaPathAlias
{
    #region Config Objects
    public class CustomMediaPath : ConfigurationElement
    {
        public CustomMediaPath() 
        {
            // Gives each new element a unique key up front; an absolutePathID read from
            // configuration overwrites it.
            this.absolutePathID = Guid.NewGuid().ToString();
        }

        [ConfigurationProperty("connectionStringName", IsRequired = true)]
        public string connectionStringName
        {
            get
            {
                return (string)this["connectionStringName"];
            }
            set
            {
                this["connectionStringName"] = value;
            }             
        }

        [ConfigurationProperty("absolutePathID", IsRequired = true, IsKey = true)]
        public string absolutePathID
        {
            get
            {
                return (string)this["absolutePathID"];
            }
            set
            {
                this["absolutePathID"] = value;
            }
        }

        [ConfigurationProperty("mediaPathID", IsRequired = true)]
        public int mediaPathID
        {
            get
            {
                return (int)this["mediaPathID"];
            }
            set
            {
                this["mediaPathID"] = value;
            }
        }

        [ConfigurationProperty("absolutePath", IsRequired = true)]
        public string absolutePath
        {
            get
            {
                return (string)this["absolutePath"];
            }
            set
            {
                this["absolutePath"] = value;
            }
        }
    }
    #endregion
    #region Collections
    public class CustomMediaPathCollection : ConfigurationElementCollection
    {
        public CustomMediaPathCollection() { }

        /// <summary>
        /// Assigning replaces in place: any element at index is removed, then value is inserted at
        /// the same position.
        /// </summary>
        public CustomMediaPath this[int index]
        {
            get
            {
                return (CustomMediaPath)BaseGet(index);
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

        public void Add(CustomMediaPath element)
        {
            BaseAdd(element);
        }

        public void Clear()
        {
            BaseClear();
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new CustomMediaPath();
        }

        protected override Object GetElementKey(ConfigurationElement element)
        {
            // Matches the IsKey attribute on absolutePathID, so add and remove both identify
            // elements by that string.
            return ((CustomMediaPath)element).absolutePathID;
        }

        public void RemoveAt(int index)
        {
            BaseRemoveAt(index);
        }

        public void Remove(CustomMediaPath customMediaPath)
        {
            // Removes whichever stored element has the same absolutePathID, even if it is a
            // different instance with other values.
            BaseRemove(customMediaPath.absolutePathID);
        }
    }
    #endregion
    #region Configurations
    /// <summary>
    /// Custom media path configuration section.
    /// </summary>
    public class CustomMediaPathConfiguration : ConfigurationSection
    {
        [ConfigurationProperty("CustomMediaPathCollection", IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(CustomMediaPathCollection),
            AddItemName = "add",
            ClearItemsName = "clear",
            RemoveItemName = "remove")
        ]
        public CustomMediaPathCollection customMediaPaths
        {
            get
            {
                // Returns the collection held under the CustomMediaPathCollection element name.
                CustomMediaPathCollection memberCollection =
                   (CustomMediaPathCollection)base["CustomMediaPathCollection"];

                return memberCollection;
            }
        }
    }
    #endregion
}
