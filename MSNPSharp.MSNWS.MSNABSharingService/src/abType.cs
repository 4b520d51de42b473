/*
 * Holds an address book record: its id, info block, creation and change timestamps, dynamic and
 * recent-activity change times, and a propertiesChanged payload. All timestamps are strings, so
 * the serializer copies them as text without date parsing.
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

    [Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType(Namespace="http://www.msn.com/webservices/AddressBook"), GeneratedCode("System.Xml", "4.0.30319.233")]
    public class abType
    {
        private string abIdField;
        private abInfoType abInfoField;
        /// <summary>
        /// Typed as object, so on reading the serializer stores whatever it finds without a fixed
        /// shape. Callers must inspect the runtime type.
        /// </summary>
        private object propertiesChangedField;
        private string createDateField;
        private string dynamicItemLastChangedField;
        private string recentActivityItemLastChangedField;
        private string lastChangeField;

        /// <summary>
        /// Elements are written in property order: abId, abInfo, lastChange,
        /// DynamicItemLastChanged, RecentActivityItemLastChanged, createDate, propertiesChanged.
        /// Reordering these properties changes the message layout.
        /// </summary>
        public string abId
        {
            get
            {
                return this.abIdField;
            }
            set
            {
                this.abIdField = value;
            }
        }

        public abInfoType abInfo
        {
            get
            {
                return this.abInfoField;
            }
            set
            {
                this.abInfoField = value;
            }
        }

        public string lastChange
        {
            get
            {
                return this.lastChangeField;
            }
            set
            {
                this.lastChangeField = value;
            }
        }

        /// <summary>
        /// Unlike its neighbours, this name starts with a capital, so its element name does too.
        /// XML names are case-sensitive.
        /// </summary>
        public string DynamicItemLastChanged
        {
            get
            {
                return this.dynamicItemLastChangedField;
            }
            set
            {
                this.dynamicItemLastChangedField = value;
            }
        }

        public string RecentActivityItemLastChanged
        {
            get
            {
                return this.recentActivityItemLastChangedField;
            }
            set
            {
                this.recentActivityItemLastChangedField = value;
            }
        }

        public string createDate
        {
            get
            {
                return this.createDateField;
            }
            set
            {
                this.createDateField = value;
            }
        }

        public object propertiesChanged
        {
            get
            {
                return this.propertiesChangedField;
            }
            set
            {
                this.propertiesChangedField = value;
            }
        }
    }
}
