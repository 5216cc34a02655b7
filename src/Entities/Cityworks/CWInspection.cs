/*
 * Data contract describing one inspection: address and location text, five date slots, five number
 * slots, ten text slots, a template id, an entity type, one entity, and X/Y coordinates. Every
 * member sets EmitDefaultValue to false and IsRequired to false, so defaults stay out of the
 * output and absent members deserialize to defaults. None of the value-type members is nullable,
 * so a zero number here can never be sent explicitly; this sets it apart from the other work order
 * contracts, whose Num and Date members are nullable.
 */
using System.Runtime.Serialization;

namespace TalraRio.Entities.Cityworks
{
    [DataContract()]
    public class CWInspection
    {
        [DataMember(Name = "Address", IsRequired = false, EmitDefaultValue = false)]
        public string Address { get; set; }

        /// <summary>
        /// The date slots are plain strings, so whatever text is assigned is written as is, with no
        /// date parsing or formatting, and a null string is omitted.
        /// </summary>
        [DataMember(Name = "Date1", IsRequired = false, EmitDefaultValue = false)]
        public string Date1 { get; set; }

        [DataMember(Name = "Date2", IsRequired = false, EmitDefaultValue = false)]
        public string Date2 { get; set; }
        
        [DataMember(Name = "Date3", IsRequired = false, EmitDefaultValue = false)]
        public string Date3 { get; set; }

        [DataMember(Name = "Date4", IsRequired = false, EmitDefaultValue = false)]
        public string Date4 { get; set; }

        [DataMember(Name = "Date5", IsRequired = false, EmitDefaultValue = false)]
        public string Date5 { get; set; }

        [DataMember(Name = "District", IsRequired = false, EmitDefaultValue = false)]
        public string District { get; set; }

        /// <summary>
        /// The wire name is the plural Entities while the property is the singular Entity and holds
        /// one CWWorkOrderEntity rather than a list, so the serialized member carries a single
        /// object under that plural name.
        /// </summary>
        [DataMember(Name = "Entities", IsRequired = false, EmitDefaultValue = false)]
        public CWWorkOrderEntity Entity { get; set; }

        [DataMember(Name = "EntityType", IsRequired = false, EmitDefaultValue = false)]
        public string EntityType { get; set; }

        /// <summary>
        /// A template id of 0 is the int default and is omitted from the output.
        /// </summary>
        [DataMember(Name = "InspTemplateId", IsRequired = false, EmitDefaultValue = false)]
        public int InspTemplateId { get; set; }

        /// <summary>
        /// MapPage, Shop, StreetName and TileNo are strings that appear in the output only when
        /// non-null; an empty string is not the default, so it is still written.
        /// </summary>
        [DataMember(Name = "MapPage", IsRequired = false, EmitDefaultValue = false)]
        public string MapPage { get; set; }

        /// <summary>
        /// Num1 through Num5 are non-nullable doubles, so each is written only when it differs from
        /// 0.0; for example 2.5 is sent while 0 disappears from the output.
        /// </summary>
        [DataMember(Name = "Num1", IsRequired = false, EmitDefaultValue = false)]
        public double Num1 { get; set; }

        [DataMember(Name = "Num2", IsRequired = false, EmitDefaultValue = false)]
        public double Num2 { get; set; }

        [DataMember(Name = "Num3", IsRequired = false, EmitDefaultValue = false)]
        public double Num3 { get; set; }

        [DataMember(Name = "Num4", IsRequired = false, EmitDefaultValue = false)]
        public double Num4 { get; set; }

        [DataMember(Name = "Num5", IsRequired = false, EmitDefaultValue = false)]
        public double Num5 { get; set; }

        [DataMember(Name = "Shop", IsRequired = false, EmitDefaultValue = false)]
        public string Shop { get; set; }

        [DataMember(Name = "StreetName", IsRequired = false, EmitDefaultValue = false)]
        public string StreetName { get; set; }

        /// <summary>
        /// Text1 through Text10 follow the same rule as the other strings: null is omitted, and any
        /// other value, including an empty string, is written.
        /// </summary>
        [DataMember(Name = "Text1", IsRequired = false, EmitDefaultValue = false)]
        public string Text1 { get; set; }

        [DataMember(Name = "Text2", IsRequired = false, EmitDefaultValue = false)]
        public string Text2 { get; set; }

        [DataMember(Name = "Text3", IsRequired = false, EmitDefaultValue = false)]
        public string Text3 { get; set; }

        [DataMember(Name = "Text4", IsRequired = false, EmitDefaultValue = false)]
        public string Text4 { get; set; }

        [DataMember(Name = "Text5", IsRequired = false, EmitDefaultValue = false)]
        public string Text5 { get; set; }

        [DataMember(Name = "Text6", IsRequired = false, EmitDefaultValue = false)]
        public string Text6 { get; set; }

        [DataMember(Name = "Text7", IsRequired = false, EmitDefaultValue = false)]
        public string Text7 { get; set; }

        [DataMember(Name = "Text8", IsRequired = false, EmitDefaultValue = false)]
        public string Text8 { get; set; }

        [DataMember(Name = "Text9", IsRequired = false, EmitDefaultValue = false)]
        public string Text9 { get; set; }

        [DataMember(Name = "Text10", IsRequired = false, EmitDefaultValue = false)]
        public string Text10 { get; set; }

        [DataMember(Name = "TileNo", IsRequired = false, EmitDefaultValue = false)]
        public string TileNo { get; set; }

        /// <summary>
        /// X and Y are non-nullable doubles, so a coordinate of exactly 0.0 is omitted and
        /// deserializes back to 0.
        /// </summary>
        [DataMember(Name = "X", IsRequired = false, EmitDefaultValue = false)]
        public double X { get; set; }

        [DataMember(Name = "Y", IsRequired = false, EmitDefaultValue = false)]
        public double Y { get; set; }
    }

}
