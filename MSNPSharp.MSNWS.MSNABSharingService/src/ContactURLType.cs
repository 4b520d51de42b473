namespace MSNPSharp.MSNWS.MSNABSharingService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.msn.com/webservices/AddressBook")]
    public class ContactURLType
    {
        private int uRLIdField;

        private string uRLTypeField;

        private string uRLNameField;

        private string uRLField;

        private string lastChangeField;

        private object changesField;

        public int URLId
        {
            get
            {
                return this.uRLIdField;
            }
            set
            {
                this.uRLIdField = value;
            }
        }

        public string URLType
        {
            get
            {
                return this.uRLTypeField;
            }
            set
            {
                this.uRLTypeField = value;
            }
        }

        public string URLName
        {
            get
            {
                return this.uRLNameField;
            }
            set
            {
                this.uRLNameField = value;
            }
        }

        public string URL
        {
            get
            {
                return this.uRLField;
            }
            set
            {
                this.uRLField = value;
            }
        }

        public string LastChange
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

        public object Changes
        {
            get
            {
                return this.changesField;
            }
            set
            {
                this.changesField = value;
            }
        }
    }
}
