/*
 * Describes one configuration element that pairs the database named by ITDBName with the one named
 * by AMSDBName, along with its type, mapping path and optional settings. Each property reads and
 * writes its own named slot in the ConfigurationElement property bag, so the string passed to
 * this[...] is the attribute name in the config file. MappingConfigID is the key that
 * AMSMappingConfigCollection uses to tell elements apart. Five attributes are required. The rest
 * fall into optional groups: the CW-prefixed settings, the Acc-prefixed token settings, and a
 * group holding AutoCreateWO with URL and field settings.
 */
using System;
using System.Configuration;

namespace TalraRio.Entities.AMS
{
    public class AMSMappingConfig : ConfigurationElement
    {

        /// <summary>
        /// Assigns a new GUID string so that every element starts with a unique key, whether it is
        /// created in code or by the collection while loading. A MappingConfigID attribute read
        /// from the file then overwrites it.
        /// </summary>
        public AMSMappingConfig()
        {
            MappingConfigID = Guid.NewGuid().ToString();
        }

        [ConfigurationProperty("MappingConfigID", IsRequired = true)]
        public string MappingConfigID
        {
            get
            {
                // ToString on the stored value throws NullReferenceException if the slot holds
                // null. The (string) casts used by the later properties pass null through instead.
                return this["MappingConfigID"].ToString();
            }
            set
            {
                this["MappingConfigID"] = value;
            }
        }

        [ConfigurationProperty("ITDBName", IsRequired = true)]
        public string ITDBName
        {
            get
            {
                return this["ITDBName"].ToString();
            }
            set
            {
                this["ITDBName"] = value;
            }
        }

        [ConfigurationProperty("AMSType", IsRequired = true)]
        public AMSType AMSType
        {
            get
            {
                // Reads the stored value back through its name and parses it case-insensitively,
                // so a differently cased name still parses. A name that is not a member of AMSType
                // throws ArgumentException.
                return (AMSType)Enum.Parse(typeof(AMSType), this["AMSType"].ToString(), true);
            }
            set
            {
                // The enum converter writes the name, not its number, so reordering the enum
                // members does not change stored values.
                this["AMSType"] = value;
            }
        }

        [ConfigurationProperty("AMSDBName", IsRequired = true)]
        public string AMSDBName
        {
            get
            {
                return this["AMSDBName"].ToString();
            }
            set
            {
                this["AMSDBName"] = value;
            }
        }

        [ConfigurationProperty("MappingDBPath", IsRequired = true)]
        public string MappingDBPath
        {
            get
            {
                return (string)this["MappingDBPath"];
            }
            set
            {
                this["MappingDBPath"] = value;
            }
        }

        /// <summary>
        /// The CW-prefixed settings are optional, so a missing attribute leaves the property at its
        /// configuration default instead of failing validation.
        /// </summary>
        [ConfigurationProperty("CWDBConString", IsRequired = false)]
        public string CWDBConString
        {
            get
            {
                return (string)this["CWDBConString"];
            }
            set
            {
                this["CWDBConString"] = value;
            }
        }

        [ConfigurationProperty("CWUploadInsp", IsRequired = false)]
        public bool CWUploadInsp
        {
            get
            {
                // Unboxed directly, so the slot must hold a bool. The configuration system
                // converts the attribute text to that type when the file is loaded.
                return (bool)this["CWUploadInsp"];
            }
            set
            {
                this["CWUploadInsp"] = value;
            }
        }

        [ConfigurationProperty("CWEntityGroup", IsRequired = false)]
        public string CWEntityGroup
        {
            get
            {
                return (string)this["CWEntityGroup"];
            }
            set
            {
                this["CWEntityGroup"] = value;
            }
        }

        [ConfigurationProperty("CWEntityType", IsRequired = false)]
        public string CWEntityType
        {
            get
            {
                return (string)this["CWEntityType"];
            }
            set
            {
                this["CWEntityType"] = value;
            }
        }

        [ConfigurationProperty("CWTemplateID", IsRequired = false)]
        public string CWTemplateID
        {
            get
            {
                return (string)this["CWTemplateID"];
            }
            set
            {
                this["CWTemplateID"] = value;
            }
        }

        #region Accela
        /// <summary>
        /// The token, refresh token, type, scope and expiry are held as ordinary attributes, so
        /// saving the configuration writes their current values back to the file.
        /// </summary>
        [ConfigurationProperty("AccToken", IsRequired = false)]
        public string AccToken
        {
            get
            {
                return (string)this["AccToken"];
            }
            set
            {
                this["AccToken"] = value;
            }
        }

        [ConfigurationProperty("AccRefreshToken", IsRequired = false)]
        public string AccRefreshToken
        {
            get
            {
                return (string)this["AccRefreshToken"];
            }
            set
            {
                this["AccRefreshToken"] = value;
            }
        }

        [ConfigurationProperty("AccTokenType", IsRequired = false)]
        public string AccTokenType
        {
            get
            {
                return (string)this["AccTokenType"];
            }
            set
            {
                this["AccTokenType"] = value;
            }
        }

        [ConfigurationProperty("AccScope", IsRequired = false)]
        public string AccScope
        {
            get
            {
                return (string)this["AccScope"];
            }
            set
            {
                this["AccScope"] = value;
            }
        }

        [ConfigurationProperty("AccTokenExpiration", IsRequired = false)]
        public DateTime AccTokenExpiration
        {
            get
            {
                // Unboxed as DateTime, so the attribute text must convert to a date when the file
                // is loaded.
                return (DateTime)this["AccTokenExpiration"];
            }
            set
            {
                this["AccTokenExpiration"] = value;
            }
        }

        #endregion

        #region Lucity

        [ConfigurationProperty("AutoCreateWO", IsRequired = false)]
        public bool AutoCreateWO
        {
            get { return (bool)this["AutoCreateWO"]; }
            set { this["AutoCreateWO"] = value; }
        }

        [ConfigurationProperty("AddViewITURL", IsRequired = false)]
        public bool AddViewITURL
        {
            get { return (bool)this["AddViewITURL"]; }
            set { this["AddViewITURL"] = value; }
        }

        [ConfigurationProperty("ViewITURL", IsRequired = false)]
        public string ViewITURL
        {
            // ViewITURL is read and written on its own; nothing in this element ties it to the
            // AddViewITURL flag.
            get { return (string)this["ViewITURL"]; }
            set { this["ViewITURL"] = value; }
        }

        [ConfigurationProperty("CustomURLField", IsRequired = false)]
        public string CustomURLField
        {
            get { return (string)this["CustomURLField"]; }
            set { this["CustomURLField"] = value; }
        }

        [ConfigurationProperty("LucityFieldType", IsRequired = false)]
        public string LucityFieldType
        {
            get { return (string)this["LucityFieldType"]; }
            set { this["LucityFieldType"] = value; }
        }

        [ConfigurationProperty("LucityCategoryCode", IsRequired = false)]
        public string LucityCategoryCode
        {
            get { return (string)this["LucityCategoryCode"]; }
            set { this["LucityCategoryCode"] = value; }
        }

        [ConfigurationProperty("LucityMainTask", IsRequired = false)]
        public string LucityMainTask
        {
            get { return (string)this["LucityMainTask"]; }
            set { this["LucityMainTask"] = value; }
        }



        #endregion
    }
}
