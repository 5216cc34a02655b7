using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalraRio.Entities.Cityworks
{
    /// <summary>
    /// With no Order set, DataContractSerializer writes members alphabetically by Name (Message,
    /// Status, Value), not in declaration order. The Name values fix the wire names, so properties
    /// can be renamed but the Name strings cannot.
    /// </summary>
    [DataContract]
    public class CWResponse
    {
        /// <summary>
        /// Every response here shares this Value, Status, Message envelope. Only the type of Value
        /// varies by operation, and here it is plain text.
        /// </summary>
        [DataMember(Name = "Value")]
        public string Value { get; set; }
        /// <summary>
        /// Status is text, so any value the service sends is accepted as is.
        /// </summary>
        [DataMember(Name = "Status")]
        public string Status { get; set; }
        [DataMember(Name = "Message")]
        public string Message { get; set; }
    }

    [DataContract]
    public class CWEntityGroupsResponse
    {
        /// <summary>
        /// A list sent as null stays null after reading, so check it before enumerating. The same
        /// holds for the other list-valued responses.
        /// </summary>
        [DataMember(Name = "Value")]
        public List<CWPWModule> Value { get; set; }
        [DataMember(Name = "Status")]
        public string Status { get; set; }
        [DataMember(Name = "Message")]
        public string Message { get; set; }
    }

    [DataContract]
    public class CWEntityTypesResponse
    {
        [DataMember(Name = "Value")]
        public List<CWPWEntity> Value { get; set; }
        [DataMember(Name = "Status")]
        public string Status { get; set; }
        [DataMember(Name = "Message")]
        public string Message { get; set; }
    }

    [DataContract]
    public class CWWorkOrderTemplatesResponse
    {
        [DataMember(Name = "Value")]
        public List<CWWorkOrderTemplateName> Value { get; set; }
        [DataMember(Name = "Status")]
        public string Status { get; set; }
        [DataMember(Name = "Message")]
        public string Message { get; set; }
    }

    [DataContract]
    public class CWInspectionTemplatesResponse
    {
        [DataMember(Name = "Value")]
        public List<CWInspTemplateBase> Value { get; set; }
        [DataMember(Name = "Status")]
        public string Status { get; set; }
        [DataMember(Name = "Message")]
        public string Message { get; set; }
    }

    /// <summary>
    /// Represents authentication response
    /// </summary>
    [DataContract]
    public class CWAuthResponse
    {
        /// <summary>
        /// Valiue - represents CWAuthToken
        /// </summary>
        [DataMember(Name = "Value")]
        public CWAuthToken Value { get; set; }
        /// <summary>
        /// Status - request status of authentication request
        /// </summary>
        [DataMember(Name = "Status")]
        public string Status { get; set; }
        /// <summary>
        /// Message - response message
        /// </summary>
        [DataMember(Name = "Message")]
        public string Message { get; set; }
    }


    /// <summary>
    /// Response type for GetAllEmployees
    /// </summary>
    [DataContract]
    public class CWGetAllEmployeeResponse
    {
        /// <summary>
        /// Value - response payload
        /// </summary>
        [DataMember(Name = "Value")]
        public List<CWEmployeeBase> Value { get; set; }
        /// <summary>
        /// Status - request status
        /// </summary>
        [DataMember(Name = "Status")]
        public string Status { get; set; }
        /// <summary>
        /// Message - response message
        /// </summary>
        [DataMember(Name = "Message")]
        public string Message { get; set; }
    }

    /// <summary>
    /// Response type for CWCreateInspection
    /// </summary>
    [DataContract]
    public class CWCreateInspectionResponse
    {
        /// <summary>
        /// Value - response payload
        /// </summary>
        [DataMember(Name="Value")]
        public CWInspectionBase Value { get; set; }
        /// <summary>
        /// Status - request status
        /// </summary>
        [DataMember(Name = "Status")]
        public string Status { get; set; }
        /// <summary>
        /// Message - response message
        /// </summary>
        [DataMember(Name = "Message")]
        public string Message { get; set; }
    }

    /// <summary>
    /// Response type for CWWorkOrderSearch
    /// </summary>
    [DataContract]
    public class CWWorkOrderSearchResponse
    {
        /// <summary>
        /// Value - response payload
        /// </summary>
        [DataMember(Name = "Value")]
        public List<string> Value { get; set; }
        /// <summary>
        /// Status - request status
        /// </summary>
        [DataMember(Name = "Status")]
        public string Status { get; set; }
        /// <summary>
        /// Message - response message
        /// </summary>
        [DataMember(Name = "Message")]
        public string Message { get; set; }
    }

    /// <summary>
    /// Response type for CWCreateWorkOrder
    /// </summary>
    [DataContract]
    public class CWCreateWorkOrderResponse
    {
        /// <summary>
        /// Value - response payload
        /// </summary>
        [DataMember(Name = "Value")]
        public List<CWWorkOrderBase> Value { get; set; }
        /// <summary>
        /// Status - request status
        /// </summary>
        [DataMember(Name = "Status")]
        public string Status { get; set; }
        /// <summary>
        /// Message - response message
        /// </summary>
        [DataMember(Name = "Message")]
        public string Message { get; set; }
    }

    /// <summary>
    /// Response type for CWUpdateWorkOrder
    /// </summary>
    [DataContract]
    public class CWUpdateWorkOrderResponse
    {
        /// <summary>
        /// Value - response payload
        /// </summary>
        [DataMember(Name = "Value")]
        public CWWorkOrderBase Value { get; set; }
        /// <summary>
        /// Status - request status
        /// </summary>
        [DataMember(Name = "Status")]
        public string Status { get; set; }
        /// <summary>
        /// Message - response message
        /// </summary>
        [DataMember(Name = "Message")]
        public string Message { get; set; }
    }

    /// <summary>
    /// Response type for CWGetWorkOrderEntities
    /// </summary>
    [DataContract]
    public class CWGetWorkOrderEntitiesResponse
    {
        /// <summary>
        /// Value - response payload
        /// </summary>
        [DataMember(Name = "Value")]
        public List<CWWorkOrderEntity> Value { get; set; }
        /// <summary>
        /// Status - request status
        /// </summary>
        [DataMember(Name = "Status")]
        public string Status { get; set; }
        /// <summary>
        /// Message - response message
        /// </summary>
        [DataMember(Name = "Message")]
        public string Message { get; set; }
    }

    /// <summary>
    /// Response type for CWGetWorkOrderByIds
    /// </summary>
    [DataContract]
    public class CWGetWorkOrderByIdsResponse
    {
        /// <summary>
        /// Value - response payload
        /// </summary>
        [DataMember(Name = "Value")]
        public List<CWWorkOrderBase> Value { get; set; }
        /// <summary>
        /// Status - request status
        /// </summary>
        [DataMember(Name = "Status")]
        public string Status { get; set; }
        /// <summary>
        /// Message - response message
        /// </summary>
        [DataMember(Name = "Message")]
        public string Message { get; set; }
    }

    /// <summary>
    /// Response type for CWAddWorkOrderEntities
    /// </summary>
    [DataContract]
    public class CWAddWorkOrderEntitiesResponse
    {
        /// <summary>
        /// Value - response payload
        /// </summary>
        [DataMember(Name = "Value")]
        public List<string> Value { get; set; }
        /// <summary>
        /// Status - request status
        /// </summary>
        [DataMember(Name = "Status")]
        public string Status { get; set; }
        /// <summary>
        /// Message - response message
        /// </summary>
        [DataMember(Name = "Message")]
        public string Message { get; set; }
    }

    /// <summary>
    /// Response type for CWGetWorkOrderById
    /// </summary>
    [DataContract]
    public class CWGetWorkOrderByIdResponse
    {
        /// <summary>
        /// Value - response payload
        /// </summary>
        [DataMember(Name = "Value")]
        public CWWorkOrderBase Value { get; set; }
        /// <summary>
        /// Status - request status
        /// </summary>
        [DataMember(Name = "Status")]
        public string Status { get; set; }
        /// <summary>
        /// Message - response message
        /// </summary>
        [DataMember(Name = "Message")]
        public string Message { get; set; }
    }

    /// <summary>
    /// Represents a Token with connection info
    /// </summary>
    [DataContract]
    public class CWAuthToken
    {
        /// <summary>
        /// The Date and time the token was created
        /// </summary>
        [DataMember(Name = "Created")]
        public string Created { get; set; }
        /// <summary>
        /// The Date and Time the token expires
        /// </summary>
        [DataMember(Name = "Expires")]
        public string Expires { get; set; }
        /// <summary>
        /// The date and time the token was last used
        /// </summary>
        [DataMember(Name = "LastUsed")]
        public string LastUsed { get; set; }
        /// <summary>
        /// The name of the person who logged in to obtain the token
        /// </summary>
        [DataMember(Name = "LoginName")]
        public string LoginName { get; set; }
        /// <summary>
        /// The alpha-numeric string that is generated as the authentication token
        /// </summary>
        [DataMember(Name = "Token")]
        public string Token { get; set; }
        /// <summary>
        /// The instance of the authentication ID when it is stored in the CW database.
        /// </summary>
        [DataMember(Name = "TokenId")]
        public int TokenId { get; set; }


    }

    /// <summary>
    /// Represents the Login
    /// </summary>
    [DataContract]
    public class CWLogin
    {
        /// <summary>
        /// Gets or sets the login name 
        /// </summary>
        [DataMember(Name = "LoginName")]
        public string LoginName { get; set; }
        /// <summary>
        /// Gets or sets the user password in the CW application.
        /// </summary>
        [DataMember(Name = "Password")]
        public string Password { get; set; }
    }

    /// <summary>
    /// Represents the validation of an auth token
    /// </summary>
    [DataContract]
    public class CWValidateToken
    {
        /// <summary>
        /// required - The alpha-numeric string that is generated by authentication through this service.
        /// </summary>
        [DataMember(Name = "Token")]
        public string Token { get; set; }
    }

    /// <summary>
    /// IsRequired = false lets a missing member read as null. EmitDefaultValue = false leaves null
    /// members out of the output entirely.
    /// </summary>
    [DataContract]
    public class CWPWModule
    {
        // Summary:
        //     Gets or sets the module name.

        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "Module")]
        public string Module { get; set; }
        //
        // Summary:
        //     Gets or sets the human-readable module name.
        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "ModuleName")]
        public string ModuleName { get; set; }
    }

    /// <summary>
    /// Whatever runtime type is stored in Tag must be known to the serializer, or serialization
    /// throws.
    /// </summary>
    [DataContract]
    public class CWPWEntity
    {
        // Summary:
        //     Gets or sets entity code.
        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "Code")]
        public string Code { get; set; }
        //
        // Summary:
        //     Gets or sets entity description.
        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "Description")]
        public string Description { get; set; }
        //
        // Summary:
        //     Gets or sets CWEntityType of the entity.
        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "EntityTableType")]
        public CWEntityType EntityTableType { get; set; }
        //
        // Summary:
        //     Gets or sets entity module (assigned to).
        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "Module")]
        public string Module { get; set; }
        //
        // Summary:
        //     Gets or sets implementation-specific data pertinent to this entity.
        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "Tag")]
        public object Tag { get; set; }

    }

    [DataContract]
    public class CWWorkOrderTemplateName
    {
        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "Description")]
        public string Description { get; set; }
        /// <summary>
        /// With EmitDefaultValue = false, false is never written, and a missing member reads as
        /// false, so the two cannot be told apart.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "IsTemplateClass")]
        public bool IsTemplateClass { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "WOCategory")]
        public string WOCategory { get; set; }
        /// <summary>
        /// The template id travels as text, not a number.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "WOTemplateId")]
        public string WOTemplateId { get; set; }
    }

    /// <summary>
    /// Represents the ocotion to define the GISExtent which indicates the polygonal boundry of spatial location.
    /// </summary>
    [DataContract]
    public class CWGISExtent
    {
        /// <summary>
        /// Gets or sets the maximum x value of the extent.
        /// </summary>
        [DataMember(Name = "XMax")]
        public double XMax { get; set; }
        /// <summary>
        /// Gets or sets the minimum x value of the extent.
        /// </summary>
        [DataMember(Name = "XMin")]
        public double XMin { get; set; }
        /// <summary>
        /// Gets or sets the maximum y value of the extent.
        /// </summary>
        [DataMember(Name = "YMax")]
        public double YMax { get; set; }
        /// <summary>
        /// Gets or sets the minimum y value of the extent.
        /// </summary>
        [DataMember(Name = "YMin")]
        public double YMin { get; set; }
    }

    /// <summary>
    /// Represents the option (class) for GetEntityGroups 
    /// </summary>
    [DataContract]
    public class CWEntityGroups
    {
        /// <summary>
        /// A DomainId of 0 is left out of the request, the same as not setting it.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "DomainId")]
        public int DomainId { get; set; }
    }

    /// <summary>
    /// Represents the option (class) for GetWorkOrderTemplate 
    /// </summary>
    [DataContract]
    public class CWWorkOrderTemplates
    {
        /// <summary>
        /// Category is omitted when null. EntityType keeps the default settings, so it is always
        /// written, as an explicit null if unset.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "Category")]
        public string Category { get; set; }
        [DataMember(Name = "EntityType")]
        public string EntityType { get; set; }
    }

    /// <summary>
    /// Represents the option (class) for GetInspectionTemplates
    /// </summary>
    [DataContract]
    public class CWInspectionTemplates
    {
        /// <summary>
        /// This is always written, even when null, because this member keeps the default
        /// EmitDefaultValue.
        /// </summary>
        [DataMember(Name = "EntityType")]
        public string EntityType { get; set; }
    }

    /// <summary>
    /// /// Represents the option (class) for GetEntityTypes 
    /// </summary>
    [DataContract]
    public class CWEntityTypes
    {
        /// <summary>
        /// Both group members are optional. A null one is left out of the request, so either or
        /// both may be sent.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "EntityGroup")]
        public string EntityGroup { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "EntityGroups")]
        public List<string> EntityGroups { get; set; }

    }

}
