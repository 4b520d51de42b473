/*
 * A SOAP header element named WNApplicationHeader that carries an application id and a rendering
 * application id. Deriving from SoapHeader lets it travel in the SOAP header rather than the body,
 * in the AddressBook namespace.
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

    [Serializable, XmlType(Namespace="http://www.msn.com/webservices/AddressBook"), DebuggerStepThrough, GeneratedCode("System.Xml", "4.0.30319.233"), DesignerCategory("code"), XmlRoot("WNApplicationHeader", Namespace="http://www.msn.com/webservices/AddressBook", IsNullable=false)]
    public class WNApplicationHeaderType : SoapHeader
    {
        private string applicationIdField;
        private string renderingApplicationIdField;

        /// <summary>
        /// Both ids are plain strings with no format check, and a null value leaves its element out
        /// of the header.
        /// </summary>
        public string ApplicationId
        {
            get
            {
                return this.applicationIdField;
            }
            set
            {
                this.applicationIdField = value;
            }
        }

        public string RenderingApplicationId
        {
            get
            {
                return this.renderingApplicationIdField;
            }
            set
            {
                this.renderingApplicationIdField = value;
            }
        }
    }
}
