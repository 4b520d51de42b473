namespace MSNPSharp.MSNWS.MSNABSharingService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.msn.com/webservices/AddressBook")]
    public class contactPhoneType
    {
        private string contactPhoneType1Field;
        
        private string numberField;
        
        private bool isMessengerEnabledField;
        
        private string propertiesChangedField;

        [System.Xml.Serialization.XmlElementAttribute("contactPhoneType")]
        public string contactPhoneType1
        {
            get
            {
                return this.contactPhoneType1Field;
            }
            set
            {
                this.contactPhoneType1Field = value;
            }
        }
        
        public string number
        {
            get
            {
                return this.numberField;
            }
            set
            {
                this.numberField = value;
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
