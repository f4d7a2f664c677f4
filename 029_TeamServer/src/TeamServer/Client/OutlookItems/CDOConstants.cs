namespace TeamServer.Client.OutlookItems
{
    /// <summary>
    /// Each value is a MAPI property tag: the high 16 bits are the property identifier and the low
    /// 16 bits are the value type. For example, 0x0037001E splits into identifier 0x0037 and type
    /// 0x001E, an 8-bit (ANSI) string. The type codes used here are 0x0002 short integer, 0x0003
    /// 32-bit integer, 0x000B boolean, 0x000D object, 0x0014 64-bit integer, 0x001E ANSI string,
    /// 0x001F Unicode string, 0x0040 FILETIME time stamp, 0x0048 GUID and 0x0102 binary. Adding
    /// 0x1000 marks a multi-valued property, as in 0x101E and 0x1102. The fields are static
    /// readonly rather than const, so they are read at run time and cannot serve as switch case
    /// labels or attribute arguments. Several names share one tag, so a value written through one
    /// name is read back through the other.
    /// </summary>
    public static class CDOConstants
    {
        /// <summary>
        /// Reads the same identifier as the display name but with the ANSI string type, so
        /// characters outside the code page may be lost.
        /// </summary>
        public static readonly uint CdoPR_7BIT_DISPLAY_NAME = 0x39FF001E;

        public static readonly uint CdoPR_AB_DEFAULT_DIR = 0x3D060102;

        public static readonly uint CdoPR_AB_DEFAULT_PAB = 0x3D070102;

        public static readonly uint CdoPR_AB_PROVIDER_ID = 0x36150102;

        public static readonly uint CdoPR_AB_PROVIDERS = 0x3D010102;

        /// <summary>
        /// Type 0x1102 is multi-valued binary, so the value is an array of byte arrays and not a
        /// single one.
        /// </summary>
        public static readonly uint CdoPR_AB_SEARCH_PATH = 0x3D051102;

        public static readonly uint CdoPR_AB_SEARCH_PATH_UPDATE = 0x3D110102;

        public static readonly uint CdoPR_ACCESS = 0x0FF40003;

        public static readonly uint CdoPR_ACCESS_LEVEL = 0x0FF70003;

        public static readonly uint CdoPR_ACCOUNT = 0x3A00001E;

        public static readonly uint CdoPR_ACKNOWLEDGEMENT_MODE = 0x00010003;

        public static readonly uint CdoPR_ADDRTYPE = 0x3002001E;

        public static readonly uint CdoPR_ALTERNATE_RECIPIENT = 0x3A010102;

        public static readonly uint CdoPR_ALTERNATE_RECIPIENT_ALLOWED = 0x0002000B;

        public static readonly uint CdoPR_ANR = 0x360C001E;

        public static readonly uint CdoPR_ASSISTANT = 0x3A30001E;

        public static readonly uint CdoPR_ASSISTANT_TELEPHONE_NUMBER = 0x3A2E001E;

        public static readonly uint CdoPR_ASSOC_CONTENT_COUNT = 0x36170003;

        public static readonly uint CdoPR_ATTACH_ADDITIONAL_INFO = 0x370F0102;

        /// <summary>
        /// Shares identifier 0x3701 with CdoPR_ATTACH_DATA_OBJ. The binary type (0x0102) returns
        /// the attachment bytes, while the object type (0x000D) opens it as an object. Pick the one
        /// that matches the attachment method.
        /// </summary>
        public static readonly uint CdoPR_ATTACH_DATA_BIN = 0x37010102;

        /// <summary>
        /// Same identifier as CdoPR_ATTACH_DATA_BIN, requested as type 0x000D (object) instead of
        /// binary.
        /// </summary>
        public static readonly uint CdoPR_ATTACH_DATA_OBJ = 0x3701000D;

        public static readonly uint CdoPR_ATTACH_ENCODING = 0x37020102;

        public static readonly uint CdoPR_ATTACH_EXTENSION = 0x3703001E;

        public static readonly uint CdoPR_ATTACH_FILENAME = 0x3704001E;

        public static readonly uint CdoPR_ATTACH_LONG_FILENAME = 0x3707001E;

        public static readonly uint CdoPR_ATTACH_LONG_PATHNAME = 0x370D001E;

        public static readonly uint CdoPR_ATTACH_METHOD = 0x37050003;

        public static readonly uint CdoPR_ATTACH_MIME_TAG = 0x370E001E;

        public static readonly uint CdoPR_ATTACH_NUM = 0x0E210003;

        public static readonly uint CdoPR_ATTACH_PATHNAME = 0x3708001E;

        public static readonly uint CdoPR_ATTACH_RENDERING = 0x37090102;

        public static readonly uint CdoPR_ATTACH_SIZE = 0x0E200003;

        public static readonly uint CdoPR_ATTACH_TAG = 0x370A0102;

        public static readonly uint CdoPR_ATTACH_TRANSPORT_NAME = 0x370C001E;

        public static readonly uint CdoPR_ATTACHMENT_X400_PARAMETERS = 0x37000102;

        public static readonly uint CdoPR_AUTHORIZING_USERS = 0x00030102;

        public static readonly uint CdoPR_AUTO_FORWARD_COMMENT = 0x0004001E;

        public static readonly uint CdoPR_AUTO_FORWARDED = 0x0005000B;

        public static readonly uint CdoPR_BEEPER_TELEPHONE_NUMBER = 0x3A21001E;

        /// <summary>
        /// Type 0x0040 is a FILETIME: 100-nanosecond ticks since 1601-01-01 UTC, not a local date.
        /// </summary>
        public static readonly uint CdoPR_BIRTHDAY = 0x3A420040;

        public static readonly uint CdoPR_BODY = 0x1000001E;

        public static readonly uint CdoPR_BODY_CRC = 0x0E1C0003;

        /// <summary>
        /// The same tag as CdoPR_LOCALITY.
        /// </summary>
        public static readonly uint CdoPR_BUSINESS_ADDRESS_CITY = 0x3A27001E;

        /// <summary>
        /// The same tag as CdoPR_COUNTRY, so both names address one field.
        /// </summary>
        public static readonly uint CdoPR_BUSINESS_ADDRESS_COUNTRY = 0x3A26001E;

        /// <summary>
        /// The same tag as CdoPR_POST_OFFICE_BOX.
        /// </summary>
        public static readonly uint CdoPR_BUSINESS_ADDRESS_POST_OFFICE_BOX = 0x3A2B001E;

        /// <summary>
        /// The same tag as CdoPR_POSTAL_CODE.
        /// </summary>
        public static readonly uint CdoPR_BUSINESS_ADDRESS_POSTAL_CODE = 0x3A2A001E;

        /// <summary>
        /// The same tag as CdoPR_STATE_OR_PROVINCE.
        /// </summary>
        public static readonly uint CdoPR_BUSINESS_ADDRESS_STATE_OR_PROVINCE = 0x3A28001E;

        /// <summary>
        /// The same tag as CdoPR_STREET_ADDRESS.
        /// </summary>
        public static readonly uint CdoPR_BUSINESS_ADDRESS_STREET = 0x3A29001E;

        public static readonly uint CdoPR_BUSINESS_FAX_NUMBER = 0x3A24001E;

        public static readonly uint CdoPR_BUSINESS_HOME_PAGE = 0x3A51001E;

        /// <summary>
        /// The same tag as CdoPR_OFFICE_TELEPHONE_NUMBER.
        /// </summary>
        public static readonly uint CdoPR_BUSINESS_TELEPHONE_NUMBER = 0x3A08001E;

        /// <summary>
        /// The same tag as CdoPR_OFFICE2_TELEPHONE_NUMBER.
        /// </summary>
        public static readonly uint CdoPR_BUSINESS2_TELEPHONE_NUMBER = 0x3A1B001E;

        public static readonly uint CdoPR_CALLBACK_TELEPHONE_NUMBER = 0x3A02001E;

        public static readonly uint CdoPR_CAR_TELEPHONE_NUMBER = 0x3A1E001E;

        /// <summary>
        /// The same tag as CdoPR_MOBILE_TELEPHONE_NUMBER.
        /// </summary>
        public static readonly uint CdoPR_CELLULAR_TELEPHONE_NUMBER = 0x3A1C001E;

        /// <summary>
        /// Type 0x101E is multi-valued ANSI string, so the value is a string array.
        /// </summary>
        public static readonly uint CdoPR_CHILDRENS_NAMES = 0x3A58101E;

        public static readonly uint CdoPR_CLIENT_SUBMIT_TIME = 0x00390040;

        public static readonly uint CdoPR_COMMENT = 0x3004001E;

        public static readonly uint CdoPR_COMMON_VIEWS_ENTRYID = 0x35E60102;

        public static readonly uint CdoPR_COMPANY_MAIN_PHONE_NUMBER = 0x3A57001E;

        public static readonly uint CdoPR_COMPANY_NAME = 0x3A16001E;

        public static readonly uint CdoPR_COMPUTER_NETWORK_NAME = 0x3A49001E;

        public static readonly uint CdoPR_CONTACT_ADDRTYPES = 0x3A54101E;

        public static readonly uint CdoPR_CONTACT_DEFAULT_ADDRESS_INDEX = 0x3A550003;

        public static readonly uint CdoPR_CONTACT_EMAIL_ADDRESSES = 0x3A56101E;

        public static readonly uint CdoPR_CONTACT_ENTRYIDS = 0x3A531102;

        /// <summary>
        /// Type 0x0048 holds a 16-byte GUID.
        /// </summary>
        public static readonly uint CdoPR_CONTACT_VERSION = 0x3A520048;

        public static readonly uint CdoPR_CONTAINER_CLASS = 0x3613001E;

        /// <summary>
        /// Object-typed (0x000D) tags such as this one are opened as tables or interfaces, not read
        /// as plain values.
        /// </summary>
        public static readonly uint CdoPR_CONTAINER_CONTENTS = 0x360F000D;

        public static readonly uint CdoPR_CONTAINER_FLAGS = 0x36000003;

        public static readonly uint CdoPR_CONTAINER_HIERARCHY = 0x360E000D;

        /// <summary>
        /// Type 0x0014 is a 64-bit integer, so it does not fit in an int or uint.
        /// </summary>
        public static readonly uint CdoPR_CONTAINER_MODIFY_VERSION = 0x36140014;

        public static readonly uint CdoPR_CONTENT_CONFIDENTIALITY_ALGORITHM_ID = 0x00060102;

        public static readonly uint CdoPR_CONTENT_CORRELATOR = 0x00070102;

        public static readonly uint CdoPR_CONTENT_COUNT = 0x36020003;

        public static readonly uint CdoPR_CONTENT_IDENTIFIER = 0x0008001E;

        public static readonly uint CdoPR_CONTENT_INTEGRITY_CHECK = 0x0C000102;

        public static readonly uint CdoPR_CONTENT_LENGTH = 0x00090003;

        public static readonly uint CdoPR_CONTENT_RETURN_REQUESTED = 0x000A000B;

        public static readonly uint CdoPR_CONTENT_UNREAD = 0x36030003;

        /// <summary>
        /// Type 0x1003 is a multi-valued 32-bit integer list.
        /// </summary>
        public static readonly uint CdoPR_CONTENTS_SORT_ORDER = 0x360D1003;

        public static readonly uint CdoPR_CONTROL_FLAGS = 0x3F000003;

        public static readonly uint CdoPR_CONTROL_ID = 0x3F070102;

        public static readonly uint CdoPR_CONTROL_STRUCTURE = 0x3F010102;

        public static readonly uint CdoPR_CONTROL_TYPE = 0x3F020003;

        public static readonly uint CdoPR_CONVERSATION_INDEX = 0x00710102;

        public static readonly uint CdoPR_CONVERSATION_KEY = 0x000B0102;

        public static readonly uint CdoPR_CONVERSATION_TOPIC = 0x0070001E;

        public static readonly uint CdoPR_CONVERSION_EITS = 0x000C0102;

        public static readonly uint CdoPR_CONVERSION_PROHIBITED = 0x3A03000B;

        public static readonly uint CdoPR_CONVERSION_WITH_LOSS_PROHIBITED = 0x000D000B;

        public static readonly uint CdoPR_CONVERTED_EITS = 0x000E0102;

        public static readonly uint CdoPR_CORRELATE = 0x0E0C000B;

        public static readonly uint CdoPR_CORRELATE_MTSID = 0x0E0D0102;

        /// <summary>
        /// Alias of CdoPR_BUSINESS_ADDRESS_COUNTRY (0x3A26001E).
        /// </summary>
        public static readonly uint CdoPR_COUNTRY = 0x3A26001E;

        public static readonly uint CdoPR_CREATE_TEMPLATES = 0x3604000D;

        public static readonly uint CdoPR_CREATION_TIME = 0x30070040;

        public static readonly uint CdoPR_CREATION_VERSION = 0x0E190014;

        public static readonly uint CdoPR_CURRENT_VERSION = 0x0E000014;

        public static readonly uint CdoPR_CUSTOMER_ID = 0x3A4A001E;

        public static readonly uint CdoPR_DEF_CREATE_DL = 0x36110102;

        public static readonly uint CdoPR_DEF_CREATE_MAILUSER = 0x36120102;

        /// <summary>
        /// The hex digits are lower case here, but the value is the same as if written in upper
        /// case.
        /// </summary>
        public static readonly uint CdoPR_DEFAULT_PROFILE = 0x3d04000b;

        public static readonly uint CdoPR_DEFAULT_STORE = 0x3400000B;

        public static readonly uint CdoPR_DEFAULT_VIEW_ENTRYID = 0x36160102;

        public static readonly uint CdoPR_DEFERRED_DELIVERY_TIME = 0x000F0040;

        public static readonly uint CdoPR_DELEGATION = 0x007E0102;

        public static readonly uint CdoPR_DELETE_AFTER_SUBMIT = 0x0E01000B;

        public static readonly uint CdoPR_DELIVER_TIME = 0x00100040;

        public static readonly uint CdoPR_DELIVERY_POINT = 0x0C070003;

        public static readonly uint CdoPR_DELTAX = 0x3F030003;

        public static readonly uint CdoPR_DELTAY = 0x3F040003;

        public static readonly uint CdoPR_DEPARTMENT_NAME = 0x3A18001E;

        public static readonly uint CdoPR_DEPTH = 0x30050003;

        public static readonly uint CdoPR_DETAILS_TABLE = 0x3605000D;

        public static readonly uint CdoPR_DISC_VAL = 0x004A000B;

        public static readonly uint CdoPR_DISCARD_REASON = 0x00110003;

        public static readonly uint CdoPR_DISCLOSE_RECIPIENTS = 0x3A04000B;

        public static readonly uint CdoPR_DISCLOSURE_OF_RECIPIENTS = 0x0012000B;

        public static readonly uint CdoPR_DISCRETE_VALUES = 0x0E0E000B;

        public static readonly uint CdoPR_DISPLAY_BCC = 0x0E02001E;

        public static readonly uint CdoPR_DISPLAY_CC = 0x0E03001E;

        public static readonly uint CdoPR_DISPLAY_NAME = 0x3001001E;

        public static readonly uint CdoPR_DISPLAY_NAME_PREFIX = 0x3A45001E;

        public static readonly uint CdoPR_DISPLAY_TO = 0x0E04001E;

        public static readonly uint CdoPR_DISPLAY_TYPE = 0x39000003;

        public static readonly uint CdoPR_DL_EXPANSION_HISTORY = 0x00130102;

        public static readonly uint CdoPR_DL_EXPANSION_PROHIBITED = 0x0014000B;

        public static readonly uint CdoPR_EMAIL_ADDRESS = 0x3003001E;

        public static readonly uint CdoPR_END_DATE = 0x00610040;

        /// <summary>
        /// Binary entry identifiers are compared byte for byte. Two IDs for the same item are not
        /// guaranteed to match that way, so they should not be compared by reference.
        /// </summary>
        public static readonly uint CdoPR_ENTRYID = 0x0FFF0102;

        public static readonly uint CdoPR_EXPIRY_TIME = 0x00150040;

        public static readonly uint CdoPR_EXPLICIT_CONVERSION = 0x0C010003;

        public static readonly uint CdoPR_FILTERING_HOOKS = 0x3D080102;

        public static readonly uint CdoPR_FINDER_ENTRYID = 0x35E70102;

        public static readonly uint CdoPR_FOLDER_ASSOCIATED_CONTENTS = 0x3610000D;

        public static readonly uint CdoPR_FOLDER_TYPE = 0x36010003;

        public static readonly uint CdoPR_FORM_CATEGORY = 0x3304001E;

        public static readonly uint CdoPR_FORM_CATEGORY_SUB = 0x3305001E;

        public static readonly uint CdoPR_FORM_CLSID = 0x33020048;

        public static readonly uint CdoPR_FORM_CONTACT_NAME = 0x3303001E;

        public static readonly uint CdoPR_FORM_DESIGNER_GUID = 0x33090048;

        public static readonly uint CdoPR_FORM_DESIGNER_NAME = 0x3308001E;

        public static readonly uint CdoPR_FORM_HIDDEN = 0x3307000B;

        public static readonly uint CdoPR_FORM_HOST_MAP = 0x33061003;

        public static readonly uint CdoPR_FORM_MESSAGE_BEHAVIOR = 0x330A0003;

        public static readonly uint CdoPR_FORM_VERSION = 0x3301001E;

        public static readonly uint CdoPR_FTP_SITE = 0x3A4C001E;

        /// <summary>
        /// Type 0x0002 is a 16-bit integer, unlike the 32-bit 0x0003 used elsewhere.
        /// </summary>
        public static readonly uint CdoPR_GENDER = 0x3A4D0002;

        public static readonly uint CdoPR_GENERATION = 0x3A05001E;

        public static readonly uint CdoPR_GIVEN_NAME = 0x3A06001E;

        public static readonly uint CdoPR_GOVERNMENT_ID_NUMBER = 0x3A07001E;

        public static readonly uint CdoPR_HASATTACH = 0x0E1B000B;

        public static readonly uint CdoPR_HEADER_FOLDER_ENTRYID = 0x3E0A0102;

        public static readonly uint CdoPR_HOBBIES = 0x3A43001E;

        public static readonly uint CdoPR_HOME_ADDRESS_CITY = 0x3A59001E;

        public static readonly uint CdoPR_HOME_ADDRESS_COUNTRY = 0x3A5A001E;

        public static readonly uint CdoPR_HOME_ADDRESS_POST_OFFICE_BOX = 0x3A5E001E;

        public static readonly uint CdoPR_HOME_ADDRESS_POSTAL_CODE = 0x3A5B001E;

        public static readonly uint CdoPR_HOME_ADDRESS_STATE_OR_PROVINCE = 0x3A5C001E;

        public static readonly uint CdoPR_HOME_ADDRESS_STREET = 0x3A5D001E;

        public static readonly uint CdoPR_HOME_FAX_NUMBER = 0x3A25001E;

        public static readonly uint CdoPR_HOME_TELEPHONE_NUMBER = 0x3A09001E;

        public static readonly uint CdoPR_HOME2_TELEPHONE_NUMBER = 0x3A2F001E;

        public static readonly uint CdoPR_ICON = 0x0FFD0102;

        public static readonly uint CdoPR_IDENTITY_DISPLAY = 0x3E00001E;

        public static readonly uint CdoPR_IDENTITY_ENTRYID = 0x3E010102;

        public static readonly uint CdoPR_IDENTITY_SEARCH_KEY = 0x3E050102;

        public static readonly uint CdoPR_IMPLICIT_CONVERSION_PROHIBITED = 0x0016000B;

        public static readonly uint CdoPR_IMPORTANCE = 0x00170003;

        public static readonly uint CdoPR_INCOMPLETE_COPY = 0x0035000B;

        public static readonly uint CdoPR_INITIAL_DETAILS_PANE = 0x3F080003;

        public static readonly uint CdoPR_INITIALS = 0x3A0A001E;

        public static readonly uint CdoPR_INSTANCE_KEY = 0x0FF60102;

        public static readonly uint CdoPR_INTERNET_APPROVED = 0x1030001E;

        public static readonly uint CdoPR_INTERNET_ARTICLE_NUMBER = 0x0E230003;

        public static readonly uint CdoPR_INTERNET_CONTROL = 0x1031001E;

        public static readonly uint CdoPR_INTERNET_DISTRIBUTION = 0x1032001E;

        public static readonly uint CdoPR_INTERNET_FOLLOWUP_TO = 0x1033001E;

        public static readonly uint CdoPR_INTERNET_LINES = 0x10340003;

        public static readonly uint CdoPR_INTERNET_MESSAGE_ID = 0x1035001E;

        public static readonly uint CdoPR_INTERNET_NEWSGROUPS = 0x1036001E;

        public static readonly uint CdoPR_INTERNET_NNTP_PATH = 0x1038001E;

        public static readonly uint CdoPR_INTERNET_ORGANIZATION = 0x1037001E;

        public static readonly uint CdoPR_INTERNET_PRECEDENCE = 0x1041001E;

        public static readonly uint CdoPR_INTERNET_REFERENCES = 0x1039001E;

        public static readonly uint CdoPR_IPM_ID = 0x00180102;

        public static readonly uint CdoPR_IPM_OUTBOX_ENTRYID = 0x35E20102;

        public static readonly uint CdoPR_IPM_OUTBOX_SEARCH_KEY = 0x34110102;

        public static readonly uint CdoPR_IPM_RETURN_REQUESTED = 0x0C02000B;

        public static readonly uint CdoPR_IPM_SENTMAIL_ENTRYID = 0x35E40102;

        public static readonly uint CdoPR_IPM_SENTMAIL_SEARCH_KEY = 0x34130102;

        public static readonly uint CdoPR_IPM_SUBTREE_ENTRYID = 0x35E00102;

        public static readonly uint CdoPR_IPM_SUBTREE_SEARCH_KEY = 0x34100102;

        public static readonly uint CdoPR_IPM_WASTEBASKET_ENTRYID = 0x35E30102;

        public static readonly uint CdoPR_IPM_WASTEBASKET_SEARCH_KEY = 0x34120102;

        public static readonly uint CdoPR_ISDN_NUMBER = 0x3A2D001E;

        public static readonly uint CdoPR_KEYWORD = 0x3A0B001E;

        public static readonly uint CdoPR_LANGUAGE = 0x3A0C001E;

        public static readonly uint CdoPR_LANGUAGES = 0x002F001E;

        public static readonly uint CdoPR_LAST_MODIFICATION_TIME = 0x30080040;

        public static readonly uint CdoPR_LATEST_DELIVERY_TIME = 0x00190040;

        /// <summary>
        /// Alias of CdoPR_BUSINESS_ADDRESS_CITY (0x3A27001E).
        /// </summary>
        public static readonly uint CdoPR_LOCALITY = 0x3A27001E;

        public static readonly uint CdoPR_LOCATION = 0x3A0D001E;

        public static readonly uint CdoPR_MAIL_PERMISSION = 0x3A0E000B;

        public static readonly uint CdoPR_MANAGER_NAME = 0x3A4E001E;

        public static readonly uint CdoPR_MAPPING_SIGNATURE = 0x0FF80102;

        public static readonly uint CdoPR_MDB_PROVIDER = 0x34140102;

        public static readonly uint CdoPR_MESSAGE_ATTACHMENTS = 0x0E13000D;

        public static readonly uint CdoPR_MESSAGE_CC_ME = 0x0058000B;

        /// <summary>
        /// Written without leading zeros. The value equals 0x001A001E, meaning identifier 0x001A
        /// with the ANSI string type.
        /// </summary>
        public static readonly uint CdoPR_MESSAGE_CLASS = 0x1A001E;

        /// <summary>
        /// Equals 0x001B0102: identifier 0x001B with the binary type.
        /// </summary>
        public static readonly uint CdoPR_MESSAGE_DELIVERY_ID = 0x1B0102;

        public static readonly uint CdoPR_MESSAGE_DELIVERY_TIME = 0x0E060040;

        public static readonly uint CdoPR_MESSAGE_DOWNLOAD_TIME = 0x0E180003;

        /// <summary>
        /// Holds the bit set tested by the MSGFLAG_ values at the end of this class.
        /// </summary>
        public static readonly uint CdoPR_MESSAGE_FLAGS = 0x0E070003;

        public static readonly uint CdoPR_MESSAGE_RECIP_ME = 0x0059000B;

        public static readonly uint CdoPR_MESSAGE_RECIPIENTS = 0x0E12000D;

        public static readonly uint CdoPR_MESSAGE_SECURITY_LABEL = 0x001E0102;

        public static readonly uint CdoPR_MESSAGE_SIZE = 0x0E080003;

        public static readonly uint CdoPR_MESSAGE_SUBMISSION_ID = 0x00470102;

        public static readonly uint CdoPR_MESSAGE_TO_ME = 0x0057000B;

        public static readonly uint CdoPR_MESSAGE_TOKEN = 0x0C030102;

        public static readonly uint CdoPR_MHS_COMMON_NAME = 0x3A0F001E;

        public static readonly uint CdoPR_MIDDLE_NAME = 0x3A44001E;

        public static readonly uint CdoPR_MINI_ICON = 0x0FFC0102;

        /// <summary>
        /// Alias of CdoPR_CELLULAR_TELEPHONE_NUMBER (0x3A1C001E).
        /// </summary>
        public static readonly uint CdoPR_MOBILE_TELEPHONE_NUMBER = 0x3A1C001E;

        public static readonly uint CdoPR_MODIFY_VERSION = 0x0E1A0014;

        public static readonly uint CdoPR_MSG_STATUS = 0x0E170003;

        public static readonly uint CdoPR_NDR_DIAG_CODE = 0x0C050003;

        public static readonly uint CdoPR_NDR_REASON_CODE = 0x0C040003;

        public static readonly uint CdoPR_NEWSGROUP_NAME = 0x0E24001E;

        public static readonly uint CdoPR_NICKNAME = 0x3A4F001E;

        public static readonly uint CdoPR_NNTP_XREF = 0x1040001E;

        public static readonly uint CdoPR_NON_RECEIPT_NOTIFICATION_REQUESTED = 0x0C06000B;

        public static readonly uint CdoPR_NON_RECEIPT_REASON = 0x003e0003;

        public static readonly uint CdoPR_NORMALIZED_SUBJECT = 0x0E1D001E;

        public static readonly uint CdoPR_OBJECT_TYPE = 0x0FFE0003;

        public static readonly uint CdoPR_OBSOLETED_IPMS = 0x001F0102;

        public static readonly uint CdoPR_OFFICE_LOCATION = 0x3A19001E;

        /// <summary>
        /// Alias of CdoPR_BUSINESS_TELEPHONE_NUMBER (0x3A08001E).
        /// </summary>
        public static readonly uint CdoPR_OFFICE_TELEPHONE_NUMBER = 0x3A08001E;

        /// <summary>
        /// Alias of CdoPR_BUSINESS2_TELEPHONE_NUMBER (0x3A1B001E).
        /// </summary>
        public static readonly uint CdoPR_OFFICE2_TELEPHONE_NUMBER = 0x3A1B001E;

        public static readonly uint CdoPR_ORGANIZATIONAL_ID_NUMBER = 0x3A10001E;

        public static readonly uint CdoPR_ORIG_MESSAGE_CLASS = 0x004B001E;

        public static readonly uint CdoPR_ORIGIN_CHECK = 0x00270102;

        public static readonly uint CdoPR_ORIGINAL_AUTHOR_ADDRTYPE = 0x0079001E;

        public static readonly uint CdoPR_ORIGINAL_AUTHOR_EMAIL_ADDRESS = 0x007A001E;

        public static readonly uint CdoPR_ORIGINAL_AUTHOR_ENTRYID = 0x004C0102;

        public static readonly uint CdoPR_ORIGINAL_AUTHOR_NAME = 0x004D001E;

        public static readonly uint CdoPR_ORIGINAL_AUTHOR_SEARCH_KEY = 0x00560102;

        public static readonly uint CdoPR_ORIGINAL_DELIVERY_TIME = 0x00550040;

        public static readonly uint CdoPR_ORIGINAL_DISPLAY_BCC = 0x0072001E;

        public static readonly uint CdoPR_ORIGINAL_DISPLAY_CC = 0x0073001E;

        public static readonly uint CdoPR_ORIGINAL_DISPLAY_NAME = 0x3A13001E;

        public static readonly uint CdoPR_ORIGINAL_DISPLAY_TO = 0x0074001E;

        public static readonly uint CdoPR_ORIGINAL_EITS = 0x00210102;

        public static readonly uint CdoPR_ORIGINAL_ENTRYID = 0x3A120102;

        public static readonly uint CdoPR_ORIGINAL_SEARCH_KEY = 0x3A140102;

        public static readonly uint CdoPR_ORIGINAL_SENDER_ADDRTYPE = 0x0066001E;

        public static readonly uint CdoPR_ORIGINAL_SENDER_EMAIL_ADDRESS = 0x0067001E;

        public static readonly uint CdoPR_ORIGINAL_SENDER_ENTRYID = 0x005B0102;

        public static readonly uint CdoPR_ORIGINAL_SENDER_NAME = 0x005A001E;

        public static readonly uint CdoPR_ORIGINAL_SENDER_SEARCH_KEY = 0x005C0102;

        public static readonly uint CdoPR_ORIGINAL_SENSITIVITY = 0x002E0003;

        public static readonly uint CdoPR_ORIGINAL_SENT_REPRESENTING_ADDRTYPE = 0x0068001E;

        public static readonly uint CdoPR_ORIGINAL_SENT_REPRESENTING_EMAIL_ADDRESS = 0x0069001E;

        public static readonly uint CdoPR_ORIGINAL_SENT_REPRESENTING_ENTRYID = 0x005E0102;

        public static readonly uint CdoPR_ORIGINAL_SENT_REPRESENTING_NAME = 0x005D001E;

        public static readonly uint CdoPR_ORIGINAL_SENT_REPRESENTING_SEARCH_KEY = 0x005F0102;

        public static readonly uint CdoPR_ORIGINAL_SUBJECT = 0x0049001E;

        public static readonly uint CdoPR_ORIGINAL_SUBMIT_TIME = 0x004E0040;

        public static readonly uint CdoPR_ORIGINALLY_INTENDED_RECIP_ADDRTYPE = 0x007B001E;

        public static readonly uint CdoPR_ORIGINALLY_INTENDED_RECIP_EMAIL_ADDRESS = 0x007C001E;

        public static readonly uint CdoPR_ORIGINALLY_INTENDED_RECIP_ENTRYID = 0x10120102;

        public static readonly uint CdoPR_ORIGINALLY_INTENDED_RECIPIENT_NAME = 0x00200102;

        public static readonly uint CdoPR_ORIGINATING_MTA_CERTIFICATE = 0x0E250102;

        public static readonly uint CdoPR_ORIGINATOR_AND_DL_EXPANSION_HISTORY = 0x10020102;

        public static readonly uint CdoPR_ORIGINATOR_CERTIFICATE = 0x00220102;

        public static readonly uint CdoPR_ORIGINATOR_DELIVERY_REPORT_REQUESTED = 0x0023000B;

        public static readonly uint CdoPR_ORIGINATOR_NON_DELIVERY_REPORT_REQUESTED = 0x0C08000B;

        public static readonly uint CdoPR_ORIGINATOR_REQUESTED_ALTERNATE_RECIPIENT = 0x0C090102;

        public static readonly uint CdoPR_ORIGINATOR_RETURN_ADDRESS = 0x00240102;

        public static readonly uint CdoPR_OTHER_ADDRESS_CITY = 0x3A5F001E;

        public static readonly uint CdoPR_OTHER_ADDRESS_COUNTRY = 0x3A60001E;

        public static readonly uint CdoPR_OTHER_ADDRESS_POST_OFFICE_BOX = 0x3A64001E;

        public static readonly uint CdoPR_OTHER_ADDRESS_POSTAL_CODE = 0x3A61001E;

        public static readonly uint CdoPR_OTHER_ADDRESS_STATE_OR_PROVINCE = 0x3A62001E;

        public static readonly uint CdoPR_OTHER_ADDRESS_STREET = 0x3A63001E;

        public static readonly uint CdoPR_OTHER_TELEPHONE_NUMBER = 0x3A1F001E;

        public static readonly uint CdoPR_OWN_STORE_ENTRYID = 0x3E060102;

        public static readonly uint CdoPR_OWNER_APPT_ID = 0x00620003;

        /// <summary>
        /// Alias of CdoPR_BEEPER_TELEPHONE_NUMBER (0x3A21001E).
        /// </summary>
        public static readonly uint CdoPR_PAGER_TELEPHONE_NUMBER = 0x3A21001E;

        public static readonly uint CdoPR_PARENT_DISPLAY = 0x0E05001E;

        public static readonly uint CdoPR_PARENT_ENTRYID = 0x0E090102;

        public static readonly uint CdoPR_PARENT_KEY = 0x00250102;

        public static readonly uint CdoPR_PERSONAL_HOME_PAGE = 0x3A50001E;

        public static readonly uint CdoPR_PHYSICAL_DELIVERY_BUREAU_FAX_DELIVERY = 0x0C0A000B;

        public static readonly uint CdoPR_PHYSICAL_DELIVERY_MODE = 0x0C0B0003;

        public static readonly uint CdoPR_PHYSICAL_DELIVERY_REPORT_REQUEST = 0x0C0C0003;

        public static readonly uint CdoPR_PHYSICAL_FORWARDING_ADDRESS = 0x0C0D0102;

        public static readonly uint CdoPR_PHYSICAL_FORWARDING_ADDRESS_REQUESTED = 0x0C0E000B;

        public static readonly uint CdoPR_PHYSICAL_FORWARDING_PROHIBITED = 0x0C0F000B;

        public static readonly uint CdoPR_PHYSICAL_RENDITION_ATTRIBUTES = 0x0C100102;

        public static readonly uint CdoPR_POST_FOLDER_ENTRIES = 0x103B0102;

        public static readonly uint CdoPR_POST_FOLDER_NAMES = 0x103C001E;

        /// <summary>
        /// Alias of CdoPR_BUSINESS_ADDRESS_POST_OFFICE_BOX.
        /// </summary>
        public static readonly uint CdoPR_POST_OFFICE_BOX = 0x3A2B001E;

        public static readonly uint CdoPR_POST_REPLY_DENIED = 0x103F0102;

        public static readonly uint CdoPR_POST_REPLY_FOLDER_ENTRIES = 0x103d0102;

        public static readonly uint CdoPR_POST_REPLY_FOLDER_NAMES = 0x103E001E;

        public static readonly uint CdoPR_POSTAL_ADDRESS = 0x3A15001E;

        /// <summary>
        /// Alias of CdoPR_BUSINESS_ADDRESS_POSTAL_CODE.
        /// </summary>
        public static readonly uint CdoPR_POSTAL_CODE = 0x3A2A001E;

        /// <summary>
        /// The same tag as CdoPR_REFERRED_BY_NAME (0x3A47001E).
        /// </summary>
        public static readonly uint CdoPR_PREFERRED_BY_NAME = 0x3A47001E;

        public static readonly uint CdoPR_PREPROCESS = 0x0E22000B;

        public static readonly uint CdoPR_PRIMARY_CAPABILITY = 0x39040102;

        public static readonly uint CdoPR_PRIMARY_FAX_NUMBER = 0x3A23001E;

        public static readonly uint CdoPR_PRIMARY_TELEPHONE_NUMBER = 0x3A1A001E;

        public static readonly uint CdoPR_PRIORITY = 0x00260003;

        public static readonly uint CdoPR_PROFESSION = 0x3A46001E;

        public static readonly uint CdoPR_PROFILE_NAME = 0x3D12001E;

        public static readonly uint CdoPR_PROOF_OF_DELIVERY = 0x0C110102;

        public static readonly uint CdoPR_PROOF_OF_DELIVERY_REQUESTED = 0x0C12000B;

        public static readonly uint CdoPR_PROOF_OF_SUBMISSION = 0x0E260102;

        public static readonly uint CdoPR_PROOF_OF_SUBMISSION_REQUESTED = 0x0028000B;

        public static readonly uint CdoPR_PROVIDER_DISPLAY = 0x3006001E;

        public static readonly uint CdoPR_PROVIDER_DLL_NAME = 0x300A001E;

        public static readonly uint CdoPR_PROVIDER_ORDINAL = 0x300D0003;

        public static readonly uint CdoPR_PROVIDER_SUBMIT_TIME = 0x00480040;

        public static readonly uint CdoPR_PROVIDER_UID = 0x300C0102;

        public static readonly uint CdoPR_RADIO_TELEPHONE_NUMBER = 0x3A1D001E;

        public static readonly uint CdoPR_RCVD_REPRESENTING_ADDRTYPE = 0x0077001E;

        public static readonly uint CdoPR_RCVD_REPRESENTING_EMAIL_ADDRESS = 0x0078001E;

        public static readonly uint CdoPR_RCVD_REPRESENTING_ENTRYID = 0x00430102;

        public static readonly uint CdoPR_RCVD_REPRESENTING_NAME = 0x0044001E;

        public static readonly uint CdoPR_RCVD_REPRESENTING_SEARCH_KEY = 0x00520102;

        public static readonly uint CdoPR_READ_RECEIPT_ENTRYID = 0x00460102;

        public static readonly uint CdoPR_READ_RECEIPT_REQUESTED = 0x0029000B;

        public static readonly uint CdoPR_READ_RECEIPT_SEARCH_KEY = 0x00530102;

        public static readonly uint CdoPR_RECEIPT_TIME = 0x002a0040;

        public static readonly uint CdoPR_RECEIVE_FOLDER_SETTINGS = 0x3415000D;

        public static readonly uint CdoPR_RECEIVED_BY_ADDRTYPE = 0x0075001E;

        public static readonly uint CdoPR_RECEIVED_BY_EMAIL_ADDRESS = 0x0076001E;

        public static readonly uint CdoPR_RECEIVED_BY_ENTRYID = 0x003F0102;

        public static readonly uint CdoPR_RECEIVED_BY_NAME = 0x0040001E;

        public static readonly uint CdoPR_RECEIVED_BY_SEARCH_KEY = 0x00510102;

        public static readonly uint CdoPR_RECIPIENT_CERTIFICATE = 0x0C130102;

        public static readonly uint CdoPR_RECIPIENT_NUMBER_FOR_ADVICE = 0x0C14001E;

        public static readonly uint CdoPR_RECIPIENT_REASSIGNMENT_PROHIBITED = 0x002B000B;

        public static readonly uint CdoPR_RECIPIENT_STATUS = 0x0E150003;

        public static readonly uint CdoPR_RECIPIENT_TYPE = 0x0C150003;

        public static readonly uint CdoPR_RECORD_KEY = 0x0FF90102;

        public static readonly uint CdoPR_REDIRECTION_HISTORY = 0x002C0102;

        /// <summary>
        /// The same tag as CdoPR_PREFERRED_BY_NAME.
        /// </summary>
        public static readonly uint CdoPR_REFERRED_BY_NAME = 0x3A47001E;

        public static readonly uint CdoPR_REGISTERED_MAIL_TYPE = 0x0C160003;

        public static readonly uint CdoPR_RELATED_IPMS = 0x002D0102;

        public static readonly uint CdoPR_REMOTE_PROGRESS = 0x3E0B0003;

        public static readonly uint CdoPR_REMOTE_PROGRESS_TEXT = 0x3E0C001E;

        public static readonly uint CdoPR_REMOTE_VALIDATE_OK = 0x3E0D000B;

        public static readonly uint CdoPR_RENDERING_POSITION = 0x370B0003;

        public static readonly uint CdoPR_REPLY_RECIPIENT_ENTRIES = 0x004F0102;

        public static readonly uint CdoPR_REPLY_RECIPIENT_NAMES = 0x0050001E;

        public static readonly uint CdoPR_REPLY_REQUESTED = 0x0C17000B;

        public static readonly uint CdoPR_REPLY_TIME = 0x00300040;

        public static readonly uint CdoPR_REPORT_ENTRYID = 0x00450102;

        public static readonly uint CdoPR_REPORT_NAME = 0x003A001E;

        public static readonly uint CdoPR_REPORT_SEARCH_KEY = 0x00540102;

        public static readonly uint CdoPR_REPORT_TAG = 0x00310102;

        public static readonly uint CdoPR_REPORT_TEXT = 0x1001001E;

        public static readonly uint CdoPR_REPORT_TIME = 0x00320040;

        public static readonly uint CdoPR_REPORTING_DL_NAME = 0x10030102;

        public static readonly uint CdoPR_REPORTING_MTA_CERTIFICATE = 0x10040102;

        public static readonly uint CdoPR_REQUESTED_DELIVERY_METHOD = 0x0C180003;

        public static readonly uint CdoPR_RESOURCE_FLAGS = 0x30090003;

        public static readonly uint CdoPR_RESOURCE_METHODS = 0x3E020003;

        public static readonly uint CdoPR_RESOURCE_PATH = 0x3E07001E;

        public static readonly uint CdoPR_RESOURCE_TYPE = 0x3E030003;

        public static readonly uint CdoPR_RESPONSE_REQUESTED = 0x0063000B;

        public static readonly uint CdoPR_RESPONSIBILITY = 0x0E0F000B;

        public static readonly uint CdoPR_RETURNED_IPM = 0x0033000B;

        public static readonly uint CdoPR_ROW_TYPE = 0x0FF50003;

        public static readonly uint CdoPR_ROWID = 0x30000003;

        /// <summary>
        /// Holds compressed RTF bytes, which must be decompressed before they can be used as RTF
        /// text.
        /// </summary>
        public static readonly uint CdoPR_RTF_COMPRESSED = 0x10090102;

        public static readonly uint CdoPR_RTF_IN_SYNC = 0x0E1F000B;

        public static readonly uint CdoPR_RTF_SYNC_BODY_COUNT = 0x10070003;

        public static readonly uint CdoPR_RTF_SYNC_BODY_CRC = 0x10060003;

        /// <summary>
        /// Shares identifier 0x1008 with PR_BODY1, which asks for the Unicode type instead of ANSI.
        /// </summary>
        public static readonly uint CdoPR_RTF_SYNC_BODY_TAG = 0x1008001E;

        public static readonly uint CdoPR_RTF_SYNC_PREFIX_COUNT = 0x10100003;

        public static readonly uint CdoPR_RTF_SYNC_TRAILING_COUNT = 0x10110003;

        public static readonly uint CdoPR_SEARCH = 0x3607000D;

        public static readonly uint CdoPR_SEARCH_KEY = 0x300B0102;

        public static readonly uint CdoPR_SECURITY = 0x00340003;

        public static readonly uint CdoPR_SELECTABLE = 0x3609000B;

        public static readonly uint CdoPR_SEND_INTERNET_ENCODING = 0x3A710003;

        public static readonly uint CdoPR_SEND_RICH_INFO = 0x3A40000B;

        public static readonly uint CdoPR_SENDER_ADDRTYPE = 0x0C1E001E;

        public static readonly uint CdoPR_SENDER_EMAIL_ADDRESS = 0x0C1F001E;

        public static readonly uint CdoPR_SENDER_ENTRYID = 0x0C190102;

        public static readonly uint CdoPR_SENDER_NAME = 0x0C1A001E;

        public static readonly uint CdoPR_SENDER_SEARCH_KEY = 0x0C1D0102;

        public static readonly uint CdoPR_SENSITIVITY = 0x00360003;

        public static readonly uint CdoPR_SENT_REPRESENTING_ADDRTYPE = 0x0064001E;

        public static readonly uint CdoPR_SENT_REPRESENTING_EMAIL_ADDRESS = 0x0065001E;

        public static readonly uint CdoPR_SENT_REPRESENTING_ENTRYID = 0x00410102;

        public static readonly uint CdoPR_SENT_REPRESENTING_NAME = 0x0042001E;

        public static readonly uint CdoPR_SENT_REPRESENTING_SEARCH_KEY = 0x003b0102;

        public static readonly uint CdoPR_SENTMAIL_ENTRYID = 0x0E0A0102;

        public static readonly uint CdoPR_SERVICE_DELETE_FILES = 0x3D10101E;

        public static readonly uint CdoPR_SERVICE_DLL_NAME = 0x3D0A001E;

        public static readonly uint CdoPR_SERVICE_ENTRY_NAME = 0x3D0B001E;

        public static readonly uint CdoPR_SERVICE_EXTRA_UIDS = 0x3D0D0102;

        public static readonly uint CdoPR_SERVICE_NAME = 0x3D09001E;

        public static readonly uint CdoPR_SERVICE_SUPPORT_FILES = 0x3D0F101E;

        public static readonly uint CdoPR_SERVICE_UID = 0x3D0C0102;

        public static readonly uint CdoPR_SERVICES = 0x3D0E0102;

        public static readonly uint CdoPR_SPOOLER_STATUS = 0x0E100003;

        public static readonly uint CdoPR_SPOUSE_NAME = 0x3A48001E;

        public static readonly uint CdoPR_START_DATE = 0x00600040;

        /// <summary>
        /// Alias of CdoPR_BUSINESS_ADDRESS_STATE_OR_PROVINCE.
        /// </summary>
        public static readonly uint CdoPR_STATE_OR_PROVINCE = 0x3A28001E;

        public static readonly uint CdoPR_STATUS = 0x360B0003;

        public static readonly uint CdoPR_STATUS_CODE = 0x3E040003;

        public static readonly uint CdoPR_STATUS_STRING = 0x3E08001E;

        /// <summary>
        /// Lower-case hex 0x0FFb0102 equals 0x0FFB0102.
        /// </summary>
        public static readonly uint CdoPR_STORE_ENTRYID = 0x0FFb0102;

        public static readonly uint CdoPR_STORE_PROVIDERS = 0x3D000102;

        public static readonly uint CdoPR_STORE_RECORD_KEY = 0x0FFA0102;

        public static readonly uint CdoPR_STORE_STATE = 0x340E0003;

        public static readonly uint CdoPR_STORE_SUPPORT_MASK = 0x340D0003;

        /// <summary>
        /// Alias of CdoPR_BUSINESS_ADDRESS_STREET.
        /// </summary>
        public static readonly uint CdoPR_STREET_ADDRESS = 0x3A29001E;

        public static readonly uint CdoPR_SUBFOLDERS = 0x360A000B;

        public static readonly uint CdoPR_SUBJECT = 0x0037001E;

        public static readonly uint CdoPR_SUBJECT_IPM = 0x00380102;

        /// <summary>
        /// The same value as PR_SUBJECT_PREFIX below, which is typed int instead of uint.
        /// </summary>
        public static readonly uint CdoPR_SUBJECT_PREFIX = 0x003D001E;

        public static readonly uint CdoPR_SUBMIT_FLAGS = 0x0E140003;

        public static readonly uint CdoPR_SUPERSEDES = 0x103A001E;

        public static readonly uint CdoPR_SUPPLEMENTARY_INFO = 0x0C1B001E;

        public static readonly uint CdoPR_SURNAME = 0x3A11001E;

        public static readonly uint CdoPR_TELEX_NUMBER = 0x3A2C001E;

        public static readonly uint CdoPR_TEMPLATEID = 0x39020102;

        public static readonly uint CdoPR_TITLE = 0x3A17001E;

        public static readonly uint CdoPR_TNEF_CORRELATION_KEY = 0x007F0102;

        public static readonly uint CdoPR_TRANSMITABLE_DISPLAY_NAME = 0x3A20001E;

        public static readonly uint CdoPR_TRANSPORT_KEY = 0x0E160003;

        public static readonly uint CdoPR_TRANSPORT_MESSAGE_HEADERS = 0x007D001E;

        public static readonly uint CdoPR_TRANSPORT_PROVIDERS = 0x3D020102;

        public static readonly uint CdoPR_TRANSPORT_STATUS = 0x0E110003;

        public static readonly uint CdoPR_TTYTDD_PHONE_NUMBER = 0x3A4B001E;

        public static readonly uint CdoPR_TYPE_OF_MTS_USER = 0x0C1C0003;

        public static readonly uint CdoPR_USER_CERTIFICATE = 0x3A220102;

        /// <summary>
        /// Multi-valued binary (0x1102): each element is one certificate blob.
        /// </summary>
        public static readonly uint CdoPR_USER_X509_CERTIFICATE = 0x3A701102;

        public static readonly uint CdoPR_VALID_FOLDER_MASK = 0x35DF0003;

        public static readonly uint CdoPR_VIEWS_ENTRYID = 0x35E50102;

        public static readonly uint CdoPR_WEDDING_ANNIVERSARY = 0x3A410040;

        public static readonly uint CdoPR_X400_CONTENT_TYPE = 0x003C0102;

        public static readonly uint CdoPR_X400_DEFERRED_DELIVERY_CANCEL = 0x3E09000B;

        public static readonly uint CdoPR_XPOS = 0x3F050003;

        public static readonly uint CdoPR_YPOS = 0x3F060003;

        /// <summary>
        /// These three are declared int, not uint. All three values stay below 0x80000000, so they
        /// are positive and convert to uint without changing bits. Code that compares them with the
        /// uint tags above still needs an explicit cast.
        /// </summary>
        public static readonly int PR_FLAG_ICON = 0x10950003;
        public static readonly int PR_FLAG_STATUS = 0x10900003;
        /// <summary>
        /// FILETIME-typed (0x0040), like the other time tags.
        /// </summary>
        public static readonly int PR_FLAG_COMPLETE_TIME = 0x10910040;
        /// <summary>
        /// Binary-typed (0x0102), so the HTML body comes back as bytes that the caller must decode
        /// with the right encoding.
        /// </summary>
        public static readonly uint PR_HTML = 0x10130102;
        /// <summary>
        /// Identifier 0x1008 with the Unicode string type (0x001F). It matches
        /// CdoPR_RTF_SYNC_BODY_TAG except for the type.
        /// </summary>
        public static readonly uint PR_BODY1 = 0x1008001F;
        /// <summary>
        /// Identifier 0x1000 with the Unicode type. It is the Unicode form of CdoPR_BODY
        /// (0x1000001E), so it keeps characters that the ANSI form can lose.
        /// </summary>
        public static readonly uint PR_BODY2 = 0x1000001F;

        /// <summary>
        /// An int duplicate of CdoPR_SUBJECT_PREFIX (0x003D001E). The two are equal only after a
        /// cast to a common type.
        /// </summary>
        public static readonly int PR_SUBJECT_PREFIX = 0x003D001E;

        /// <summary>
        /// Single-bit masks for the value of CdoPR_MESSAGE_FLAGS. Each flag is a distinct power of
        /// two, so flags combine with OR and are tested with AND. For example, a read message with
        /// attachments has 0x1 | 0x10 = 0x11, and (0x11 &amp; MSGFLAG_HASATTACH) != 0 is true. Only
        /// the low ten bits, 0x1 through 0x200, are named here.
        /// </summary>
        public static readonly uint MSGFLAG_READ = 0x1;
        public static readonly uint MSGFLAG_UNMODIFIED = 0x2;
        public static readonly uint MSGFLAG_SUBMIT = 0x4;
        public static readonly uint MSGFLAG_UNSENT = 0x8;
        /// <summary>
        /// Stored as a bit in the message flags, separate from the CdoPR_HASATTACH boolean tag.
        /// </summary>
        public static readonly uint MSGFLAG_HASATTACH = 0x10;
        public static readonly uint MSGFLAG_FROMME = 0x20;
        /// <summary>
        /// Set on hidden folder-associated messages, the ones reached through
        /// CdoPR_FOLDER_ASSOCIATED_CONTENTS.
        /// </summary>
        public static readonly uint MSGFLAG_ASSOCIATED = 0x40;
        public static readonly uint MSGFLAG_RESEND = 0x80;
        /// <summary>
        /// Read-notification and non-read-notification pending bits; each is independent of
        /// MSGFLAG_READ.
        /// </summary>
        public static readonly uint MSGFLAG_RN_PENDING = 0x100;
        public static readonly uint MSGFLAG_NRN_PENDING = 0x200;
    }
}
