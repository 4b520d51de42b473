/*
 * A SOAP header type in the AddressBook namespace, carrying version, cache key, cache-key-changed
 * flag, preferred host name and session id. Deriving from SoapHeader lets a web service proxy send
 * and receive it. XmlRoot without a name gives it the element name ServiceHeader.
 */
namespace MSNPSharp.MSNWS.MSNABSharingService
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [Serializable, DesignerCategory("code"), XmlRoot(Namespace="http://www.msn.com/webservices/AddressBook", IsNullable=false), GeneratedCode("System.Xml", "4.0.30319.233"), XmlType(AnonymousType=true, Namespace="http://www.msn.com/webservices/AddressBook"), DebuggerStepThrough]
    public class ServiceHeader : SoapHeader
    {
        private string sessionIdField;
        private string versionField;
        private string cacheKeyField;
        private bool cacheKeyChangedField;
        private bool cacheKeyChangedFieldSpecified;
        private string preferredHostNameField;

        /// <summary>
        /// Typed as xs:token, so the value is expected to have no leading, trailing or repeated
        /// spaces.
        /// </summary>
        [XmlElement(DataType="token")]
        public string Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

        [XmlElement(DataType="token")]
        public string CacheKey
        {
            get
            {
                return this.cacheKeyField;
            }
            set
            {
                this.cacheKeyField = value;
            }
        }

        /// <summary>
        /// It is written only while CacheKeyChangedSpecified is true. The serializer sets that flag
        /// on reading when the element is present.
        /// </summary>
        public bool CacheKeyChanged
        {
            get
            {
                return this.cacheKeyChangedField;
            }
            set
            {
                this.cacheKeyChangedField = value;
            }
        }

        [XmlIgnore]
        public bool CacheKeyChangedSpecified
        {
            get
            {
                return this.cacheKeyChangedFieldSpecified;
            }
            set
            {
                this.cacheKeyChangedFieldSpecified = value;
            }
        }

        public string PreferredHostName
        {
            get
            {
                return this.preferredHostNameField;
            }
            set
            {
                this.preferredHostNameField = value;
            }
        }

        /// <summary>
        /// Declared last, so it is written after PreferredHostName even though its field comes
        /// first. The serializer follows property order, not field order.
        /// </summary>
        public string SessionId
        {
            get
            {
                return this.sessionIdField;
            }
            set
            {
                this.sessionIdField = value;
            }
        }
    }
}
