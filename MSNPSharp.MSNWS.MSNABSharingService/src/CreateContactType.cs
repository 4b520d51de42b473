namespace MSNPSharp.MSNWS.MSNABSharingService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.msn.com/webservices/AddressBook")]
    public class CreateContactType
    {
        private abHandleType abHandleField;
        
        private contactHandleType contactHandleField;
        
        private contactInfoType contactInfoField;
        
        public abHandleType abHandle
        {
            get
            {
                return this.abHandleField;
            }
            set
            {
                this.abHandleField = value;
            }
        }
        
        public contactHandleType contactHandle
        {
            get
            {
                return this.contactHandleField;
            }
            set
            {
                this.contactHandleField = value;
            }
        }
        
        public contactInfoType contactInfo
        {
            get
            {
                return this.contactInfoField;
            }
            set
            {
                this.contactInfoField = value;
            }
        }
    }
}
