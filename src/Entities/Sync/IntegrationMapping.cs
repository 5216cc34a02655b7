/*
 * Defines the tree that describes one integration mapping: associated-table links, source queries
 * with their field maps, media path pairs and write-back rules. All of the classes are plain
 * property holders, with no behaviour of their own. The DataContract attributes govern
 * data-contract serialization, while XMLIntegrationMapper uses XmlSerializer, which ignores them
 * and writes every public read/write property. No list property has an initializer, so a new
 * object, or one read from XML that lacks that element, holds null rather than an empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalraRio.Entities.Sync
{
    [DataContract()]
    public class IntegrationMapping
    {
        [DataMember()]
        public List<IntegrationAssociated> Assoc { get; set; }
        [DataMember()]
        public List<IntegrationQueries> Queries { get; set; }
        [DataMember()]
        public List<IntegrationMediaPath> MediaPath { get; set; }
        [DataMember()]
        public List<IntegrationWriteBack> WriteBack { get; set; }
    }

    #region Associated Tables

    [DataContract()]
    public class IntegrationAssociated
    {
        /// <summary>
        /// Every field here, including the type fields, is a string rather than a Type or DbType
        /// value, so whoever reads the mapping has to interpret the text.
        /// </summary>
        [DataMember()]
        public string ITTable { get; set; }
        [DataMember()]
        public string SourceTable { get; set; }
        [DataMember()]
        public string AssocTable { get; set; }
        [DataMember()]
        public string SourceField { get; set; }
        [DataMember()]
        public string SourceType { get; set; }
        [DataMember()]
        public string SourcePrimaryLink { get; set; }
        [DataMember()]
        public string AssocField { get; set; }
        [DataMember()]
        public string AssocType { get; set; }
        [DataMember()]
        public string AssocPrimary { get; set; }
    }

    #endregion



    #region Queries

    [DataContract()]
    public class IntegrationQueries
    {
        [DataMember()]
        public string SourceQuery { get; set; }
        [DataMember()]
        public string SourcePrimary { get; set; }
        [DataMember()]
        public string SourcePrimaryType { get; set; }
        [DataMember()]
        public string SourceParent { get; set; }
        [DataMember()]
        public string SourceParentType { get; set; }
        [DataMember()]
        public string TargetTable { get; set; }
        [DataMember()]
        public string AltTable { get; set; }
        /// <summary>
        /// Each IntegrationMap entry carries its own length and mask, so two fields from the same
        /// query can be shaped differently.
        /// </summary>
        [DataMember()]
        public List<IntegrationMap> Map { get; set; }
    }

    public class IntegrationMap
    {
        [DataMember()]
        public string ExternalField { get; set; }
        [DataMember()]
        public string ITField { get; set; }
        [DataMember()]
        public string ITType { get; set; }
        [DataMember()]
        public int ITLength { get; set; }
        /// <summary>
        /// The mask applied to the external value before it is written to the field.
        /// </summary>
        [DataMember()]
        public IntegrationMask Mask { get; set; }
    }

    /// <summary>
    /// Combines split settings, a StartIndex and CharCount window, lookups, concatenation and front
    /// or end text in one object. The int members are 0 and the lists are null until they are set.
    /// </summary>
    [DataContract()]
    public class IntegrationMask
    {
        [DataMember()]
        public string SplitString { get; set; }
        [DataMember()]
        public bool LastIndexOf { get; set; }
        [DataMember()]
        public bool AfterSplit { get; set; }
        [DataMember()]
        public int StartIndex { get; set; }
        [DataMember()]
        public int CharCount { get; set; }
        /// <summary>
        /// LookUp and Cat are lists, so one mask can hold several replacement pairs and several
        /// concatenated fields.
        /// </summary>
        [DataMember()]
        public List<IntegrationLookups> LookUp { get; set; }
        [DataMember()]
        public List<IntegrationConcatenate> Cat { get; set; }
        [DataMember()]
        public string AddToFront { get; set; }
        [DataMember()]
        public string AddToEnd { get; set; }
    }

    [DataContract()]
    public class IntegrationLookups
    {
        [DataMember()]
        public string LookupText { get; set; }
        [DataMember()]
        public string LookupReplacement { get; set; }
    }

    [DataContract()]
    public class IntegrationConcatenate
    {
        /// <summary>
        /// CatOrder is an explicit position, held separately from the entry's place in the Cat
        /// list.
        /// </summary>
        [DataMember()]
        public int CatOrder { get; set; }
        [DataMember()]
        public string CatField { get; set; }
        [DataMember()]
        public string InsertCharacter { get; set; }
    }

    #endregion



    #region Media Paths

    [DataContract()]
    public class IntegrationMediaPath
    {
        /// <summary>
        /// Pairs a stored database value with a UNC path. The two flags are independent, so one
        /// entry may serve reads, writes, both or neither.
        /// </summary>
        [DataMember()]
        public string DBValue { get; set; }
        [DataMember()]
        public string UNCPath { get; set; }
        [DataMember()]
        public bool ReadPath { get; set; }
        [DataMember()]
        public bool WritePath { get; set; }
    }

    #endregion



    #region Write Back

    /// <summary>
    /// Write-back reuses IntegrationMask, the same type as the field maps, and keeps its own list
    /// of write paths.
    /// </summary>
    [DataContract()]
    public class IntegrationWriteBack
    {
        [DataMember()]
        public string ExternalType { get; set; }
        [DataMember()]
        public int ExternalLength { get; set; }
        [DataMember()]
        public string ITTable { get; set; }
        [DataMember()]
        public string ITField { get; set; }
        [DataMember()]
        public string ExternalPrimary { get; set; }
        [DataMember()]
        public string ExternalField { get; set; }
        [DataMember()]
        public IntegrationMask Mask { get; set; }
        [DataMember()]
        public List<IntegrationWritePath> WritePath { get; set; }
    }

    [DataContract()]
    public class IntegrationWritePath
    {
        [DataMember()]
        public string SourceTable { get; set; }
        [DataMember()]
        public string TargetTable { get; set; }
        [DataMember()]
        public string SourceField { get; set; }
        [DataMember()]
        public string TargetField { get; set; }
        /// <summary>
        /// Order is a plain int; nothing here sorts the WritePath list by it.
        /// </summary>
        [DataMember()]
        public int Order { get; set; }
    }

    #endregion
}
