namespace MSNPSharp.MSNWS.MSNABSharingService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.msn.com/webservices/AddressBook")]
    public class contactEmailType
    {
        private ContactEmailTypeType contactEmailType1Field;
        
        private string emailField;
        
        private bool isMessengerEnabledField;
        
        private string capabilityField;
        
        private bool messengerEnabledExternallyField;
        
        private string propertiesChangedField;

        [System.Xml.Serialization.XmlElementAttribute("contactEmailType")]
        public ContactEmailTypeType contactEmailType1
        {
            get
            {
                return this.contactEmailType1Field;
            }
            set
            {
                this.contactEmailType1Field = value;
            }
        }
        
        public string email
        {
            get
            {
                return this.emailField;
            }
            set
            {
                this.emailField = value;
            }
        }
        
        public bool isMessengerEnabled
        {
            get
            {
                return this.isMessengerEnabledField;
            }
            set
            {
                this.isMessengerEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Capability
        {
            get
            {
                return this.capabilityField;
            }
            set
            {
                this.capabilityField = value;
            }
        }
        
        public bool MessengerEnabledExternally
        {
            get
            {
                return this.messengerEnabledExternallyField;
            }
            set
            {
                this.messengerEnabledExternallyField = value;
            }
        }
        
        public string propertiesChanged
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
