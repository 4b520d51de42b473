namespace MSNPSharp.MSNWS.MSNABSharingService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.msn.com/webservices/AddressBook")]
    public class contactInfoType
    {
        private contactEmailType[] emailsField;
        
        private contactPhoneType[] phonesField;
        
        private contactLocationType[] locationsField;
        
        private contactWebSiteType[] webSitesField;
        
        private Annotation[] annotationsField;
        
        private string[] groupIdsField;
        
        private string[] groupIdsDeletedField;
        
        private string contactTypeField;
        
        private string quickNameField;
        
        private string firstNameField;
        
        private string middleNameField;
        
        private string lastNameField;
        
        private string suffixField;
        
        private string nameTitleField;
        
        private string passportNameField;
        
        private string displayNameField;
        
        private long puidField;
        
        private bool puidFieldSpecified;
        
        private long cIDField;
        
        private bool cIDFieldSpecified;
        
        private object brandIdListField;
        
        private string commentField;
        
        private bool isMobileIMEnabledField;
        
        private bool isMobileIMEnabledFieldSpecified;
        
        private bool isMessengerUserField;
        
        private bool isMessengerUserFieldSpecified;
        
        private bool isFavoriteField;
        
        private bool isFavoriteFieldSpecified;
        
        private bool isSmtpField;
        
        private bool isSmtpFieldSpecified;
        
        private bool hasSpaceField;
        
        private bool hasSpaceFieldSpecified;
        
        private string spotWatchStateField;
        
        private string birthdateField;
        
        private ContactEmailTypeType primaryEmailTypeField;
        
        private bool primaryEmailTypeFieldSpecified;
        
        private ContactLocationTypeType primaryLocationField;
        
        private bool primaryLocationFieldSpecified;
        
        private string primaryPhoneField;
        
        private bool isPrivateField;
        
        private bool isPrivateFieldSpecified;
        
        private string anniversaryField;
        
        private string genderField;
        
        private string timeZoneField;
        
        private int trustLevelField;
        
        private bool trustLevelFieldSpecified;
        
        private NetworkInfoType[] networkInfoListField;
        
        private string publicDisplayNameField;
        
        private bool isAutoUpdateDisabledField;
        
        private bool isAutoUpdateDisabledFieldSpecified;
        
        private bool isHiddenField;
        
        private bool isHiddenFieldSpecified;
        
        private bool isPassportNameHiddenField;
        
        private bool isPassportNameHiddenFieldSpecified;
        
        private bool isNotMobileVisibleField;
        
        private bool isNotMobileVisibleFieldSpecified;
        
        private bool isShellContactField;
        
        private bool isShellContactFieldSpecified;
        
        private MessengerMemberInfo messengerMemberInfoField;
        
        private object propertiesChangedField;
        
        private string clientErrorDataField;
        
        private LinkInfoType linkInfoField;
        
        private SourceHandleType sourceHandleField;
        
        private string fileAsField;
        
        private ContactURLType[] uRLsField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ContactEmail")]
        public contactEmailType[] emails
        {
            get
            {
                return this.emailsField;
            }
            set
            {
                this.emailsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ContactPhone")]
        public contactPhoneType[] phones
        {
            get
            {
                return this.phonesField;
            }
            set
            {
                this.phonesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ContactLocation")]
        public contactLocationType[] locations
        {
            get
            {
                return this.locationsField;
            }
            set
            {
                this.locationsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ContactWebSite")]
        public contactWebSiteType[] webSites
        {
            get
            {
                return this.webSitesField;
            }
            set
            {
                this.webSitesField = value;
            }
        }
        
        public Annotation[] annotations
        {
            get
            {
                return this.annotationsField;
            }
            set
            {
                this.annotationsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("guid")]
        public string[] groupIds
        {
            get
            {
                return this.groupIdsField;
            }
            set
            {
                this.groupIdsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("guid")]
        public string[] groupIdsDeleted
        {
            get
            {
                return this.groupIdsDeletedField;
            }
            set
            {
                this.groupIdsDeletedField = value;
            }
        }
        
        public string contactType
        {
            get
            {
                return this.contactTypeField;
            }
            set
            {
                this.contactTypeField = value;
            }
        }
        
        public string quickName
        {
            get
            {
                return this.quickNameField;
            }
            set
            {
                this.quickNameField = value;
            }
        }
        
        public string firstName
        {
            get
            {
                return this.firstNameField;
            }
            set
            {
                this.firstNameField = value;
            }
        }
        
        public string MiddleName
        {
            get
            {
                return this.middleNameField;
            }
            set
            {
                this.middleNameField = value;
            }
        }
        
        public string lastName
        {
            get
            {
                return this.lastNameField;
            }
            set
            {
                this.lastNameField = value;
            }
        }
        
        public string Suffix
        {
            get
            {
                return this.suffixField;
            }
            set
            {
                this.suffixField = value;
            }
        }
        
        public string NameTitle
        {
            get
            {
                return this.nameTitleField;
            }
            set
            {
                this.nameTitleField = value;
            }
        }
        
        public string passportName
        {
            get
            {
                return this.passportNameField;
            }
            set
            {
                this.passportNameField = value;
            }
        }
        
        public string displayName
        {
            get
            {
                return this.displayNameField;
            }
            set
            {
                this.displayNameField = value;
            }
        }
        
        public long puid
        {
            get
            {
                return this.puidField;
            }
            set
            {
                this.puidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool puidSpecified
        {
            get
            {
                return this.puidFieldSpecified;
            }
            set
            {
                this.puidFieldSpecified = value;
            }
        }
        
        public long CID
        {
            get
            {
                return this.cIDField;
            }
            set
            {
                this.cIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CIDSpecified
        {
            get
            {
                return this.cIDFieldSpecified;
            }
            set
            {
                this.cIDFieldSpecified = value;
            }
        }
        
        public object BrandIdList
        {
            get
            {
                return this.brandIdListField;
            }
            set
            {
                this.brandIdListField = value;
            }
        }
        
        public string comment
        {
            get
            {
                return this.commentField;
            }
            set
            {
                this.commentField = value;
            }
        }
        
        public bool isMobileIMEnabled
        {
            get
            {
                return this.isMobileIMEnabledField;
            }
            set
            {
                this.isMobileIMEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isMobileIMEnabledSpecified
        {
            get
            {
                return this.isMobileIMEnabledFieldSpecified;
            }
            set
            {
                this.isMobileIMEnabledFieldSpecified = value;
            }
        }
        
        public bool isMessengerUser
        {
            get
            {
                return this.isMessengerUserField;
            }
            set
            {
                this.isMessengerUserField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isMessengerUserSpecified
        {
            get
            {
                return this.isMessengerUserFieldSpecified;
            }
            set
            {
                this.isMessengerUserFieldSpecified = value;
            }
        }
        
        public bool isFavorite
        {
            get
            {
                return this.isFavoriteField;
            }
            set
            {
                this.isFavoriteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isFavoriteSpecified
        {
            get
            {
                return this.isFavoriteFieldSpecified;
            }
            set
            {
                this.isFavoriteFieldSpecified = value;
            }
        }
        
        public bool isSmtp
        {
            get
            {
                return this.isSmtpField;
            }
            set
            {
                this.isSmtpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isSmtpSpecified
        {
            get
            {
                return this.isSmtpFieldSpecified;
            }
            set
            {
                this.isSmtpFieldSpecified = value;
            }
        }
        
        public bool hasSpace
        {
            get
            {
                return this.hasSpaceField;
            }
            set
            {
                this.hasSpaceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasSpaceSpecified
        {
            get
            {
                return this.hasSpaceFieldSpecified;
            }
            set
            {
                this.hasSpaceFieldSpecified = value;
            }
        }
        
        public string spotWatchState
        {
            get
            {
                return this.spotWatchStateField;
            }
            set
            {
                this.spotWatchStateField = value;
            }
        }
        
        public string birthdate
        {
            get
            {
                return this.birthdateField;
            }
            set
            {
                this.birthdateField = value;
            }
        }
        
        public ContactEmailTypeType primaryEmailType
        {
            get
            {
                return this.primaryEmailTypeField;
            }
            set
            {
                this.primaryEmailTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool primaryEmailTypeSpecified
        {
            get
            {
                return this.primaryEmailTypeFieldSpecified;
            }
            set
            {
                this.primaryEmailTypeFieldSpecified = value;
            }
        }
        
        public ContactLocationTypeType PrimaryLocation
        {
            get
            {
                return this.primaryLocationField;
            }
            set
            {
                this.primaryLocationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryLocationSpecified
        {
            get
            {
                return this.primaryLocationFieldSpecified;
            }
            set
            {
                this.primaryLocationFieldSpecified = value;
            }
        }
        
        public string PrimaryPhone
        {
            get
            {
                return this.primaryPhoneField;
            }
            set
            {
                this.primaryPhoneField = value;
            }
        }
        
        public bool IsPrivate
        {
            get
            {
                return this.isPrivateField;
            }
            set
            {
                this.isPrivateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsPrivateSpecified
        {
            get
            {
                return this.isPrivateFieldSpecified;
            }
            set
            {
                this.isPrivateFieldSpecified = value;
            }
        }
        
        public string Anniversary
        {
            get
            {
                return this.anniversaryField;
            }
            set
            {
                this.anniversaryField = value;
            }
        }
        
        public string Gender
        {
            get
            {
                return this.genderField;
            }
            set
            {
                this.genderField = value;
            }
        }
        
        public string TimeZone
        {
            get
            {
                return this.timeZoneField;
            }
            set
            {
                this.timeZoneField = value;
            }
        }
        
        public int TrustLevel
        {
            get
            {
                return this.trustLevelField;
            }
            set
            {
                this.trustLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TrustLevelSpecified
        {
            get
            {
                return this.trustLevelFieldSpecified;
            }
            set
            {
                this.trustLevelFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("NetworkInfo", IsNullable=false)]
        public NetworkInfoType[] NetworkInfoList
        {
            get
            {
                return this.networkInfoListField;
            }
            set
            {
                this.networkInfoListField = value;
            }
        }
        
        public string PublicDisplayName
        {
            get
            {
                return this.publicDisplayNameField;
            }
            set
            {
                this.publicDisplayNameField = value;
            }
        }
        
        public bool IsAutoUpdateDisabled
        {
            get
            {
                return this.isAutoUpdateDisabledField;
            }
            set
            {
                this.isAutoUpdateDisabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsAutoUpdateDisabledSpecified
        {
            get
            {
                return this.isAutoUpdateDisabledFieldSpecified;
            }
            set
            {
                this.isAutoUpdateDisabledFieldSpecified = value;
            }
        }
        
        public bool IsHidden
        {
            get
            {
                return this.isHiddenField;
            }
            set
            {
                this.isHiddenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsHiddenSpecified
        {
            get
            {
                return this.isHiddenFieldSpecified;
            }
            set
            {
                this.isHiddenFieldSpecified = value;
            }
        }
        
        public bool IsPassportNameHidden
        {
            get
            {
                return this.isPassportNameHiddenField;
            }
            set
            {
                this.isPassportNameHiddenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsPassportNameHiddenSpecified
        {
            get
            {
                return this.isPassportNameHiddenFieldSpecified;
            }
            set
            {
                this.isPassportNameHiddenFieldSpecified = value;
            }
        }
        
        public bool IsNotMobileVisible
        {
            get
            {
                return this.isNotMobileVisibleField;
            }
            set
            {
                this.isNotMobileVisibleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsNotMobileVisibleSpecified
        {
            get
            {
                return this.isNotMobileVisibleFieldSpecified;
            }
            set
            {
                this.isNotMobileVisibleFieldSpecified = value;
            }
        }
        
        public bool IsShellContact
        {
            get
            {
                return this.isShellContactField;
            }
            set
            {
                this.isShellContactField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsShellContactSpecified
        {
            get
            {
                return this.isShellContactFieldSpecified;
            }
            set
            {
                this.isShellContactFieldSpecified = value;
            }
        }
        
        public MessengerMemberInfo MessengerMemberInfo
        {
            get
            {
                return this.messengerMemberInfoField;
            }
            set
            {
                this.messengerMemberInfoField = value;
            }
        }
        
        public object PropertiesChanged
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
        
        public string clientErrorData
        {
            get
            {
                return this.clientErrorDataField;
            }
            set
            {
                this.clientErrorDataField = value;
            }
        }
        
        public LinkInfoType LinkInfo
        {
            get
            {
                return this.linkInfoField;
            }
            set
            {
                this.linkInfoField = value;
            }
        }
        
        public SourceHandleType SourceHandle
        {
            get
            {
                return this.sourceHandleField;
            }
            set
            {
                this.sourceHandleField = value;
            }
        }
        
        public string FileAs
        {
            get
            {
                return this.fileAsField;
            }
            set
            {
                this.fileAsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ContactURL", IsNullable=false)]
        public ContactURLType[] URLs
        {
            get
            {
                return this.uRLsField;
            }
            set
            {
                this.uRLsField = value;
            }
        }
    }
}
