namespace MSNPSharp.MSNWS.MSNABSharingService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.msn.com/webservices/AddressBook")]
    public class contactWebSiteType
    {
        private ContactWebSiteTypeType contactWebSiteType1Field;

        private string webURLField;

        [System.Xml.Serialization.XmlElementAttribute("contactWebSiteType")]
        public ContactWebSiteTypeType contactWebSiteType1
        {
            get
            {
                return this.contactWebSiteType1Field;
            }
            set
            {
                this.contactWebSiteType1Field = value;
            }
        }

        public string webURL
        {
            get
            {
                return this.webURLField;
            }
            set
            {
                this.webURLField = value;
            }
        }
    }
}
