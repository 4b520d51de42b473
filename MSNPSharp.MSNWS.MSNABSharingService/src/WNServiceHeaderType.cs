/*
 * The SOAP header element WNServiceHeader, holding the same version, cache key and preferred host
 * fields as ServiceHeader plus an experimental-sample flag. Two bool properties each have an
 * XmlIgnore Specified partner. That partner decides whether the bool is written and records
 * whether it was read.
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

    [Serializable, GeneratedCode("System.Xml", "4.0.30319.233"), DesignerCategory("code"), DebuggerStepThrough, XmlType(Namespace="http://www.msn.com/webservices/AddressBook"), XmlRoot("WNServiceHeader", Namespace="http://www.msn.com/webservices/AddressBook", IsNullable=false)]
    public class WNServiceHeaderType : SoapHeader
    {
        private string versionField;
        private string cacheKeyField;
        private bool cacheKeyChangedField;
        private bool cacheKeyChangedFieldSpecified;
        private string preferredHostNameField;
        private bool inExperimentalSampleField;
        private bool inExperimentalSampleFieldSpecified;

        /// <summary>
        /// Token-typed like ServiceHeader.Version, and the string is passed through as is.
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
        /// When assigning this, also set CacheKeyChangedSpecified to true, or the element is not
        /// written.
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

        /// <summary>
        /// Excluded from the XML. On reading, the serializer sets it true only when a
        /// CacheKeyChanged element was present.
        /// </summary>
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
        /// Follows the same rule: the value reaches the XML only while
        /// InExperimentalSampleSpecified is true.
        /// </summary>
        public bool InExperimentalSample
        {
            get
            {
                return this.inExperimentalSampleField;
            }
            set
            {
                this.inExperimentalSampleField = value;
            }
        }

        /// <summary>
        /// False here after reading means the response had no InExperimentalSample element.
        /// </summary>
        [XmlIgnore]
        public bool InExperimentalSampleSpecified
        {
            get
            {
                return this.inExperimentalSampleFieldSpecified;
            }
            set
            {
                this.inExperimentalSampleFieldSpecified = value;
            }
        }
    }
}
