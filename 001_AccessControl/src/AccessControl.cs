/*
 * Client-side account access. ACModule relays login, password reset and secret-question calls to a
 * remote user adapter, and Account collects registration fields and submits them. Every ACModule
 * call first rewrites the shared ClientConfiguration.AppClientConfiguration with the login, a
 * fixed password literal and Authenticated = false, then hands off to the adapter. Account setters
 * check values through the static IsValid and record failures in the shared ErrorCode field, so
 * the order in which a form assigns properties matters. Save, the uniqueness checks and
 * RegistrationInfo.GetDictionary set the Register flag before reaching the remote side.
 */
namespace AccessControl
{
    using System;
    using System.Collections;
    using TeamServer.Client.Core;
    using TeamServer.Classes;
    using TeamServer.Interfaces;
    using TeamServer.Classes.Factory;
    using TeamServer.Client.Security;

    /// <summary>
    /// Stateless entry points. Each call fetches a fresh user adapter from ClassFactory and writes
    /// over the process-wide client configuration, so after any of them the client is marked as not
    /// authenticated until something sets that flag again.
    /// </summary>
    public static class ACModule
    {
        /// <summary>
        /// Records the given address as the configured login, then returns the adapter's answer for
        /// that address without changing it.
        /// </summary>
        public static bool SendLogin(string email)
        {
            Manager m_man = (Manager)Manager.GetInstance();
            IUserAdapter ua = (IUserAdapter)ClassFactory.GetRemoteDataAdapter(DataTable.User);
            // These three writes come before the remote call in every ACModule method, so the
            // adapter is reached with the configuration already reset to this login and to
            // Authenticated = false.
            ClientConfiguration.AppClientConfiguration.Login = email;
            ClientConfiguration.AppClientConfiguration.Password = "???";
            ClientConfiguration.AppClientConfiguration.Authenticated = false;

            return ua.SendLogin(email);
        }

        /// <summary>
        /// Same configuration reset as SendLogin, then returns the string array the adapter
        /// produces for this login as is.
        /// </summary>
        public static string[] SendPassword(string login)
        {
            Manager m_man = (Manager)Manager.GetInstance();
            IUserAdapter ua = (IUserAdapter)ClassFactory.GetRemoteDataAdapter(DataTable.User);
            ClientConfiguration.AppClientConfiguration.Login = login;
            ClientConfiguration.AppClientConfiguration.Password = "???";
            ClientConfiguration.AppClientConfiguration.Authenticated = false;

            return ua.SendPassword(login);
        }

        /// <summary>
        /// Checks only the password length (5 to 15 characters, through PasswordValid), not the
        /// letters-and-digits rule that Account.Password applies. It returns false only when the
        /// adapter throws AuthorizationException; any other exception from ResetPassword reaches
        /// the caller.
        /// </summary>
        public static bool UpdatePassword(string login, string pwd, string answer)
        {
            // Runs before the configuration is touched, so a too-short or too-long password throws
            // a plain Exception and leaves the shared login and flags unchanged. A null pwd throws
            // NullReferenceException here.
            if (PasswordValid(pwd) == false)
            {
                throw new Exception("Invalid password length");
            }

            Manager m_man = (Manager)Manager.GetInstance();
            IUserAdapter ua = (IUserAdapter)ClassFactory.GetRemoteDataAdapter(DataTable.User);
            ClientConfiguration.AppClientConfiguration.Login = login;
            ClientConfiguration.AppClientConfiguration.Password = "???";
            ClientConfiguration.AppClientConfiguration.Authenticated = false;


            // ResetPassword returns nothing that is read here, so reaching the next line without
            // an AuthorizationException is what counts as success.
            try
            {
                ua.ResetPassword(login, answer, pwd);
            }
            catch (AuthorizationException )
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Resets the configuration to this login, then returns the adapter's verdict on the
        /// answer.
        /// </summary>
        public static bool SecretQuestionAnswerIsCorrect(string login, string answer)
        {
            Manager m_man = (Manager)Manager.GetInstance();
            IUserAdapter ua = (IUserAdapter)ClassFactory.GetRemoteDataAdapter(TeamServer.Classes.DataTable.User);
            ClientConfiguration.AppClientConfiguration.Login = login;
            ClientConfiguration.AppClientConfiguration.Password = "???";
            ClientConfiguration.AppClientConfiguration.Authenticated = false;

            return ua.SecretQuestionAnswerIsCorrect(login, answer);
        }

        /// <summary>
        /// Resets the configuration to this login, then returns whatever text the adapter gives
        /// through its GetSecreteQuestion method.
        /// </summary>
        public static string GetSecretQuestion(string login)
        {
            Manager m_man = (Manager)Manager.GetInstance();
            IUserAdapter ua = (IUserAdapter)ClassFactory.GetRemoteDataAdapter(TeamServer.Classes.DataTable.User);
            ClientConfiguration.AppClientConfiguration.Login = login;
            ClientConfiguration.AppClientConfiguration.Password = "???";
            ClientConfiguration.AppClientConfiguration.Authenticated = false;

            return ua.GetSecreteQuestion(login);
        }

        /// <summary>
        /// Length test with inclusive bounds: 4 characters gives false, 5 and 15 give true, 16
        /// gives false. Characters are not inspected, and a null password throws
        /// NullReferenceException.
        /// </summary>
        public static bool PasswordValid(string password)
        {
            // Uses the same MIN/MAX constants as the Account.Password setter, so changing them
            // moves both checks together.
            if (password.Length < Account.MIN_PASSWORD_VAL ||
                password.Length > Account.MAX_PASSWORD_VAL)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Registration form model. Most setters check the value and, when it fails, write an error
    /// code into ErrorCode and return without storing it, so the field keeps its earlier value.
    /// Callers must pass non-null strings to the string setters, because each reads value.Length.
    /// The remote account adapter is obtained once, in the constructor.
    /// </summary>
    public class Account
    {
        /// <summary>
        /// Selects the rule IsValid applies. Members without explicit values number from 0 in
        /// order. Valid_Login has the same value as _stringNumber, so it takes that case in the
        /// switch.
        /// </summary>
        public enum stringValidatorType
        {
            _string,
            _stringNumber,
            _domainName,
            _Email,
            _number,
            _phonenumber,
            _phoneareacode,
            // Name that 004 UserDetailsViewDialog uses (a login: letters and digits, as OwnLogin)
            Valid_Login = _stringNumber
        }

        /// <summary>
        /// Inclusive bounds used both by ACModule.PasswordValid and by the Password setter.
        /// </summary>
        public const int MIN_PASSWORD_VAL = 5;
        public const int MAX_PASSWORD_VAL = 15;

        /// <summary>
        /// Values written into ErrorCode. Several are shared: for example the company and admin
        /// phone setters both report PhoneNumber_Incorrect, so the code alone does not tell which
        /// field failed.
        /// </summary>
        public const string
            FirstName_Empty = "FirstNameEmpty",
            FirstName_Incorrect = "FirstNameIncorrect",
            LastName_Empty = "LastNameEmpty",
            LastName_Incorrect = "LastNameIncorrect",
            Address_Empty = "AddressEmpty",
            City_Required = "CityRequired",
            Country_Empty = "CountryEmpty",
            ZIP_Incorrect = "ZIPIncorrect",
            Email_Empty = "EmailEmpty",
            Email_Incorrect = "EmailIncorrect",
            Email_Failed = "EmailFailed",
            PhoneCountryCode_Incorrect = "PhoneCCIncorrect",
            PhoneAreaCode_Incorrect = "PhoneACIncorrect",
            PhoneNumber_Incorrect = "PhoneNumIncorrect",
            Ext_Incorrect = "ExtensionNumIncorrect",
            MobileCountryCode_Incorrect = "MobileCCIncorrect",
            MobileAreaCode_Incorrect = "MobileACIncorrect",
            MobileNumber_Incorrect = "MobileNumIncorrect",
            FaxCountryCode_Incorrect = "FaxCCIncorrect",
            FaxAreaCode_Incorrect = "FaxACIncorrect",
            FaxNumber_Incorrect = "FaxNumIncorrect",
            ServiceDomain_Empty = "ServiceDomainEmpty",
            ServiceDomain_Incorrect = "ServiceDomainIncorrect",
            Answer_Empty = "AnswerEmpty",
            Answer_Incorrect = "AnswerIncorrect",
            Username_Incorrect = "UsernameIncorrect",
            Password_Empty = "PasswordEmpty",
            Password_Short = "PasswordShort",
            Password_Long = "PasswordLong",
            Password_Incorrect = "PasswordIncorrect";

        /// <summary>
        /// Starts as null. FName clears it. Most guarded setters do nothing while it holds a code,
        /// so after a failure their later assignments are skipped. The phone, fax and mobile
        /// setters skip that check and can write over an earlier code. Save does not read it.
        /// </summary>
        public string ErrorCode;

        string _fname;
        /// <summary>
        /// Assign this first: its setter sets ErrorCode to "" before checking, which re-enables
        /// every setter guarded by the empty-ErrorCode test. An empty name records FirstName_Empty
        /// and keeps the old value.
        /// </summary>
        public string FName
        {
            get
            {
                return this._fname;
            }

            set
            {
                // Runs even when validation later fails, so a failing FName still wipes any code
                // left by an earlier pass over the form.
                this.ErrorCode = "";
                if (value.Length == 0)
                {
                    this.ErrorCode = Account.FirstName_Empty;
                    return;
                }
                this._fname = value;
            }
        }

        string _lname;
        /// <summary>
        /// Only acts while ErrorCode is null or empty. With an earlier error present, the new value
        /// is silently ignored rather than stored.
        /// </summary>
        public string LName
        {
            get
            {
                return this._lname;
            }

            set
            {
                // Example: after FName = "" sets FirstName_Empty, assigning LName = "Smith" leaves
                // _lname unchanged and the error code in place.
                if (string.IsNullOrEmpty(this.ErrorCode))
                {
                    if (value.Length == 0)
                    {
                        this.ErrorCode = Account.LastName_Empty;
                        return;
                    }
                    this._lname = value;
                }
            }
        }

        public string Title;
        public string JobTitle;
        public int SecretQuestion;

        string _answer;
        /// <summary>
        /// Same guard as LName. An empty answer records Answer_Empty. Any non-empty text is stored
        /// without further checks.
        /// </summary>
        public string Answer
        {
            get
            {
                return this._answer;
            }

            set
            {
                if (string.IsNullOrEmpty(this.ErrorCode))
                {
                    if (value.Length == 0)
                    {
                        this.ErrorCode = Account.Answer_Empty;
                        return;
                    }
                    this._answer = value;
                }
            }
        }

        string _ownlogin;
        /// <summary>
        /// Optional field: an empty value is accepted without storing or setting an error. A
        /// non-empty value must consist only of ASCII letters and digits.
        /// </summary>
        public string OwnLogin
        {
            get
            {
                return this._ownlogin;
            }

            set
            {
                // Because of the Length > 0 test, assigning "" never clears a login stored
                // earlier.
                if (string.IsNullOrEmpty(this.ErrorCode) && value.Length > 0)
                {
                    if (!Account.IsValid(value, stringValidatorType._stringNumber))
                    {
                        this.ErrorCode = Account.Username_Incorrect;
                        return;
                    }
                    this._ownlogin = value;
                }
            }
        }

        string _password;
        /// <summary>
        /// Checks run in a fixed order and the first failure wins: empty, then shorter than 5, then
        /// longer than 15, then any character outside a-z, A-Z and 0-9. Example: "ab1" gives
        /// Password_Short, and "abc-12" gives Password_Incorrect.
        /// </summary>
        public string Password
        {
            get
            {
                return this._password;

            }

            set
            {
                if (string.IsNullOrEmpty(this.ErrorCode))
                {
                    if (value.Length == 0)
                    {
                        this.ErrorCode = Account.Password_Empty;
                        return;
                    }
                    if (value.Length < Account.MIN_PASSWORD_VAL)
                    {
                        this.ErrorCode = Account.Password_Short;
                        return;
                    }
                    if (value.Length > Account.MAX_PASSWORD_VAL)
                    {
                        this.ErrorCode = Account.Password_Long;
                        return;
                    }
                    // A password of 5 to 15 characters that contains a space or punctuation, such
                    // as "pass word", fails here.
                    if (!Account.IsValid(value, stringValidatorType._stringNumber))
                    {
                        this.ErrorCode = Account.Password_Incorrect;
                        return;
                    }
                    this._password = value;
                }

            }
        }
        public string CompanyName;
        public string CorporateWeb;
        public bool IsBilling = false;

        public bool isOwnLogin = false;

        string _address;
        /// <summary>
        /// Address, City, Country and State store whatever they are given, with no validation and
        /// no effect on ErrorCode.
        /// </summary>
        public string Address
        {
            get
            {
                return this._address;
            }
            set
            {
                this._address = value;
            }
        }

        string _city;
        public string City
        {
            get
            {
                return this._city;
            }
            set
            {
                this._city = value;
            }
        }

        int _country;
        public int Country
        {
            get
            {
                return this._country;

            }
            set
            {
                this._country = value;
            }
        }

        int _state;
        public int State
        {
            get
            {
                return this._state;
            }
            set
            {
                this._state = value;
            }
        }

        string _zip;
        /// <summary>
        /// Optional like OwnLogin. It uses the phone-number rule, so letters, digits and hyphens
        /// pass: "AB1-2CD" is accepted and "12 345" is rejected because of the space.
        /// </summary>
        public string Zip
        {
            get
            {
                return this._zip;
            }
            set
            {
                if (string.IsNullOrEmpty(this.ErrorCode) && value.Length > 0)
                {
                    if (!Account.IsValid(value, stringValidatorType._phonenumber))
                    {
                        this.ErrorCode = Account.ZIP_Incorrect;
                        return;
                    }
                    this._zip = value;

                }
            }
        }
        string _email;
        /// <summary>
        /// Guarded by the empty-ErrorCode test. Empty gives Email_Empty, and a mismatch with the
        /// anchored e-mail pattern in IsValid gives Email_Incorrect. On success it stores the value
        /// and sets ErrorCode to "", which turns an initial null into an empty string.
        /// </summary>
        public string Email
        {
            get
            {
                return this._email;
            }
            set
            {
                if (string.IsNullOrEmpty(this.ErrorCode))
                {
                    if (value.Length == 0)
                    {
                        this.ErrorCode = Account.Email_Empty;
                        return;
                    }
                    if (!Account.IsValid(value, stringValidatorType._Email))
                    {
                        this.ErrorCode = Account.Email_Incorrect;
                        return;
                    }
                    if (!this.IsSystemValidatedEmail(value))
                    {
                        this.ErrorCode = Account.Email_Failed;
                        return;
                    }

                    this._email = value;
                    // ErrorCode is already null or empty when this line is reached, because the
                    // setter only enters this block in that state.
                    this.ErrorCode = "";
                }
            }
        }

        string _Phone_CountryCode;
        /// <summary>
        /// The phone, fax and mobile setters share one shape. Empty is ignored. Otherwise the value
        /// is checked and, on failure, the field's code is written with no empty-ErrorCode guard,
        /// so these can replace an error recorded by an earlier setter.
        /// </summary>
        public string Phone_CountryCode
        {
            get
            {
                return this._Phone_CountryCode;
            }
            set
            {
                // Country codes use the _phoneareacode rule: an optional leading '+' followed by
                // up to three digits, so "+44" and "1" pass and "+1234" fails.
                if (value.Length > 0)
                {
                    if (!Account.IsValid(value, stringValidatorType._phoneareacode))
                    {
                        this.ErrorCode = Account.PhoneCountryCode_Incorrect;
                        return;
                    }
                    this._Phone_CountryCode = value;

                }
            }
        }

        string _Phone_Code;
        /// <summary>
        /// Area codes and extensions use the _number rule, which accepts digits only: "020" passes,
        /// while "02 0" fails.
        /// </summary>
        public string Phone_Code
        {
            get
            {
                return this._Phone_Code;
            }
            set
            {
                if (value.Length > 0)
                {
                    if (!Account.IsValid(value, stringValidatorType._number))
                    {
                        this.ErrorCode = Account.PhoneAreaCode_Incorrect;
                        return;
                    }
                    this._Phone_Code = value;
                }
            }
        }

        string _Phone;
        /// <summary>
        /// Numbers use the _phonenumber rule, which allows letters, digits and hyphens: "555-1234"
        /// passes, while "555 1234" fails on the space.
        /// </summary>
        public string Phone
        {
            get
            {
                return this._Phone;
            }
            set
            {
                if (value.Length > 0)
                {
                    if (!Account.IsValid(value, stringValidatorType._phonenumber))
                    {
                        this.ErrorCode = Account.PhoneNumber_Incorrect;
                        return;
                    }
                    this._Phone = value;

                }
            }
        }

        string _Phone_Ext;
        public string Phone_Ext
        {
            get
            {
                return this._Phone_Ext;
            }
            set
            {
                if (value.Length > 0)
                {
                    if (!Account.IsValid(value, stringValidatorType._number))
                    {
                        this.ErrorCode = Account.Ext_Incorrect;
                        return;
                    }
                    this._Phone_Ext = value;
                }
            }
        }

        string _Fax_CountryCode;
        public string Fax_CountryCode
        {
            get
            {
                return this._Fax_CountryCode;
            }
            set
            {
                if (value.Length > 0)
                {
                    if (!Account.IsValid(value, stringValidatorType._phoneareacode))
                    {
                        this.ErrorCode = Account.FaxCountryCode_Incorrect;
                        return;
                    }
                    this._Fax_CountryCode = value;
                }
            }
        }

        string _Fax_Code;
        public string Fax_Code
        {
            get
            {
                return this._Fax_Code;
            }
            set
            {
                if (value.Length > 0)
                {
                    if (!Account.IsValid(value, stringValidatorType._number))
                    {
                        this.ErrorCode = Account.FaxAreaCode_Incorrect;
                        return;
                    }
                    this._Fax_Code = value;
                }
            }
        }

        string _Fax;
        public string Fax
        {
            get
            {
                return this._Fax;
            }
            set
            {
                if (value.Length > 0)
                {
                    if (!Account.IsValid(value, stringValidatorType._phonenumber))
                    {
                        this.ErrorCode = Account.FaxNumber_Incorrect;
                        return;
                    }
                    this._Fax = value;
                }
            }
        }

        string _Mobile_CountryCode;
        public string Mobile_CountryCode
        {
            get
            {
                return this._Mobile_CountryCode;
            }
            set
            {
                if (value.Length > 0)
                {
                    if (!Account.IsValid(value, stringValidatorType._phoneareacode))
                    {
                        this.ErrorCode = Account.MobileCountryCode_Incorrect;
                        return;
                    }
                    this._Mobile_CountryCode = value;
                }
            }
        }

        string _Mobile_Code;
        public string Mobile_Code
        {
            get
            {
                return this._Mobile_Code;
            }
            set
            {
                if (value.Length > 0)
                {
                    if (!Account.IsValid(value, stringValidatorType._number))
                    {
                        this.ErrorCode = Account.MobileAreaCode_Incorrect;
                        return;
                    }
                    this._Mobile_Code = value;
                }
            }
        }

        string _MobilePhone;
        public string MobilePhone
        {
            get
            {
                return this._MobilePhone;
            }
            set
            {
                if (value.Length > 0)
                {
                    if (!Account.IsValid(value, stringValidatorType._phonenumber))
                    {
                        this.ErrorCode = Account.MobileNumber_Incorrect;
                        return;
                    }
                    this._MobilePhone = value;

                }
            }
        }

        //admin details
        string _AdminPhone_CountryCode;
        /// <summary>
        /// The Admin* contact setters repeat the company ones field for field and report the same
        /// error codes. Save falls back to the company values when the admin phone or fax parts are
        /// all empty.
        /// </summary>
        public string AdminPhone_CountryCode
        {
            get
            {
                return this._AdminPhone_CountryCode;
            }
            set
            {
                if (value.Length > 0)
                {
                    if (!Account.IsValid(value, stringValidatorType._phoneareacode))
                    {
                        this.ErrorCode = Account.PhoneCountryCode_Incorrect;
                        return;
                    }
                    this._AdminPhone_CountryCode = value;

                }
            }
        }

        string _AdminPhone_Code;
        public string AdminPhone_Code
        {
            get
            {
                return this._AdminPhone_Code;
            }
            set
            {
                if (value.Length > 0)
                {
                    if (!Account.IsValid(value, stringValidatorType._number))
                    {
                        this.ErrorCode = Account.PhoneAreaCode_Incorrect;
                        return;
                    }
                    this._AdminPhone_Code = value;
                }
            }
        }

        string _AdminPhone;
        public string AdminPhone
        {
            get
            {
                return this._AdminPhone;
            }
            set
            {
                if (value.Length > 0)
                {
                    if (!Account.IsValid(value, stringValidatorType._phonenumber))
                    {
                        this.ErrorCode = Account.PhoneNumber_Incorrect;
                        return;
                    }
                    this._AdminPhone = value;

                }
            }
        }

        string _AdminPhone_Ext;
        public string AdminPhone_Ext
        {
            get
            {
                return this._AdminPhone_Ext;
            }
            set
            {
                if (value.Length > 0)
                {
                    if (!Account.IsValid(value, stringValidatorType._number))
                    {
                        this.ErrorCode = Account.Ext_Incorrect;
                        return;
                    }
                    this._AdminPhone_Ext = value;
                }
            }
        }

        string _AdminFax_CountryCode;
        public string AdminFax_CountryCode
        {
            get
            {
                return this._AdminFax_CountryCode;
            }
            set
            {
                if (value.Length > 0)
                {
                    if (!Account.IsValid(value, stringValidatorType._phoneareacode))
                    {
                        this.ErrorCode = Account.FaxCountryCode_Incorrect;
                        return;
                    }
                    this._AdminFax_CountryCode = value;
                }
            }
        }

        string _AdminFax_Code;
        public string AdminFax_Code
        {
            get
            {
                return this._AdminFax_Code;
            }
            set
            {
                if (value.Length > 0)
                {
                    if (!Account.IsValid(value, stringValidatorType._number))
                    {
                        this.ErrorCode = Account.FaxAreaCode_Incorrect;
                        return;
                    }
                    this._AdminFax_Code = value;
                }
            }
        }

        string _AdminFax;
        public string AdminFax
        {
            get
            {
                return this._AdminFax;
            }
            set
            {
                if (value.Length > 0)
                {
                    if (!Account.IsValid(value, stringValidatorType._phonenumber))
                    {
                        this.ErrorCode = Account.FaxNumber_Incorrect;
                        return;
                    }
                    this._AdminFax = value;
                }
            }
        }

        string _AdminMobile_CountryCode;
        public string AdminMobile_CountryCode
        {
            get
            {
                return this._AdminMobile_CountryCode;
            }
            set
            {
                if (value.Length > 0)
                {
                    if (!Account.IsValid(value, stringValidatorType._phoneareacode))
                    {
                        this.ErrorCode = Account.MobileCountryCode_Incorrect;
                        return;
                    }
                    this._AdminMobile_CountryCode = value;
                }
            }
        }

        string _AdminMobile_Code;
        public string AdminMobile_Code
        {
            get
            {
                return this._AdminMobile_Code;
            }
            set
            {
                if (value.Length > 0)
                {
                    if (!Account.IsValid(value, stringValidatorType._number))
                    {
                        this.ErrorCode = Account.MobileAreaCode_Incorrect;
                        return;
                    }
                    this._AdminMobile_Code = value;
                }
            }
        }

        string _AdminMobilePhone;
        public string AdminMobilePhone
        {
            get
            {
                return this._AdminMobilePhone;
            }
            set
            {
                if (value.Length > 0)
                {
                    if (!Account.IsValid(value, stringValidatorType._phonenumber))
                    {
                        this.ErrorCode = Account.MobileNumber_Incorrect;
                        return;
                    }
                    this._AdminMobilePhone = value;

                }
            }
        }

        string _AdminEmail;
        /// <summary>
        /// Same checks and ErrorCode handling as Email. Left unset, Save sends the company Email in
        /// its place.
        /// </summary>
        public string AdminEmail
        {
            get
            {
                return this._AdminEmail;
            }
            set
            {
                if (string.IsNullOrEmpty(this.ErrorCode))
                {
                    if (value.Length == 0)
                    {
                        this.ErrorCode = Account.Email_Empty;
                        return;
                    }
                    if (!Account.IsValid(value, stringValidatorType._Email))
                    {
                        this.ErrorCode = Account.Email_Incorrect;
                        return;
                    }
                    if (!this.IsSystemValidatedEmail(value))
                    {
                        this.ErrorCode = Account.Email_Failed;
                        return;
                    }
                    this._AdminEmail = value;
                    this.ErrorCode = "";
                }
            }
        }

        string _servicedomain;
        /// <summary>
        /// Guarded by the empty-ErrorCode test. Empty gives ServiceDomain_Empty. Anything other
        /// than letters, digits, '-' and '_' gives ServiceDomain_Incorrect, so "my.site" is
        /// rejected because of the dot.
        /// </summary>
        public string DomainName
        {
            get
            {
                return this._servicedomain;
            }
            set
            {
                if (string.IsNullOrEmpty(this.ErrorCode))
                {
                    if (value.Length == 0)
                    {
                        this.ErrorCode = Account.ServiceDomain_Empty;
                        return;
                    }
                    // GenerateDomainName produces text containing only letters, digits and '_'
                    // whenever the company name has no other characters, so its output passes this
                    // check in that case.
                    if (!Account.IsValid(value, stringValidatorType._domainName))
                    {
                        this.ErrorCode = Account.ServiceDomain_Incorrect;
                        return;
                    }
                    this._servicedomain = value;
                    this.ErrorCode = "";

                }
            }
        }
        public bool IsTrial = false;

        /// <summary>
        /// Remote account adapter shared by IsDomainNameUnique, IsCompanyNameUnique and Save. It is
        /// fetched once per Account instance.
        /// </summary>
        IAccountAdapter adapter;
        /// <summary>
        /// The Register adapter is requested when the object is built, so ClassFactory must be
        /// ready before a form creates an Account.
        /// </summary>
        public Account()
        {
            this.adapter = (IAccountAdapter)ClassFactory.GetRemoteDataAdapter(DataTable.Register);
        }

        /// <summary>
        /// Sends the stored DomainName as is. If the DomainName setter rejected a value, the last
        /// accepted one (or null) is what gets checked.
        /// </summary>
        public bool IsDomainNameUnique()
        {
            // we make it true, to use the connection that we want for the com adapter:
            ClientConfiguration.AppClientConfiguration.Register = true;
            return this.adapter.CheckDomainName(this.DomainName);
        }

        /// <summary>
        /// Sets the Register flag even on the early return. An empty or null company name counts as
        /// unique without a remote call. Otherwise the name and the numeric Country go to the
        /// adapter together.
        /// </summary>
        public bool IsCompanyNameUnique()
        {
            // we make it true, to use the connection that we want for the com adapter:
            ClientConfiguration.AppClientConfiguration.Register = true;
            if (this.CompanyName == null || this.CompanyName.Length == 0)
            {
                return true;
            }
            return this.adapter.CheckCompanyName(this.CompanyName, this.Country);
        }

        /// <summary>
        /// Returns whether value satisfies the rule for type. The _Email and _phoneareacode
        /// patterns are anchored and matched once. Every other rule is an unanchored one-character
        /// class, and the value passes only if the number of regex matches equals its length,
        /// meaning every character is in the class. Example with _stringNumber: "ab1" gives 3
        /// matches for length 3 and passes, while "ab-1" gives 3 for length 4 and fails. An empty
        /// string gives 0 == 0 and passes.
        /// </summary>
        public static bool IsValid
            (string value, stringValidatorType type)
        {
            string pattern = "";
            switch (type)
            {
                case stringValidatorType._string:
                    pattern = "[a-zA-Z]";
                    break;
                case stringValidatorType._stringNumber:
                    pattern = "[a-zA-Z0-9]";
                    break;
                case stringValidatorType._domainName:
                    pattern = @"[a-zA-Z0-9\-_]";
                    break;
                case stringValidatorType._Email:
                    pattern = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
                    break;
                case stringValidatorType._number:
                    pattern = @"[0-9]";
                    break;
                case stringValidatorType._phoneareacode:
                    // Handled entirely inside the switch and returned directly, so this case never
                    // reaches the shared match-count test below. "" passes because \d{0,3} allows
                    // zero digits.
                    System.Text.RegularExpressions.Regex tmpRegexphoneAC = new System.Text.RegularExpressions.Regex(@"^\+?\d{0,3}$");

                    if (!tmpRegexphoneAC.IsMatch(value))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                case stringValidatorType._phonenumber:
                    pattern = @"[a-zA-Z0-9\-]";
                    break;
            }

            // Every enum value has a case, so pattern is never left empty here. Valid_Login falls
            // into the _stringNumber case.
            System.Text.RegularExpressions.Regex tmpRegex = new System.Text.RegularExpressions.Regex(pattern);
            if (type == stringValidatorType._Email)
            {
                if (tmpRegex.IsMatch(value))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Each match of a one-character class consumes exactly one character, so the count
                // equals Length only when no character falls outside the class.
                if (tmpRegex.Matches(value).Count == value.Length)
                {
                    return true;
                }
                return false;

            }
        }

        bool IsSystemValidatedEmail(string value)
        {
            return true;
        }

        /// <summary>
        /// Builds a domain-name suggestion. A non-empty company name takes priority and ends the
        /// method, even when it shrinks to "" after trimming. Otherwise the result is built from
        /// the first and last names.
        /// </summary>
        public string GenerateDomainName(string CompanyN, string FName, string LName)
        {
            string v = "";
            if (!string.IsNullOrEmpty(CompanyN))
            {
                // Collapses runs of spaces to single ones: "Acme   Co" becomes "Acme Co". Leading
                // spaces are kept, and a single leading space later becomes a leading '_'.
                while (CompanyN.Contains("  "))
                {
                    CompanyN = CompanyN.Replace("  ", " ");
                }
                // Strips trailing spaces from the end backwards, stopping at the first other
                // character. A name made only of spaces ends up as "", which is then returned as
                // "".
                for (int lim = CompanyN.Length - 1; lim >= 0; lim--)
                {
                    char c = CompanyN[lim];
                    if (!c.Equals(' '))
                    {
                        break;
                    }
                    CompanyN = CompanyN.Substring(0, lim);
                }

                // Long names are cut after the spaces become '_'. Example: "Acme Widget Works"
                // turns into "ACME_WIDGET_WORKS", and its first 10 characters give "ACME_WIDGE".
                if (CompanyN.Length > 10)
                {
                    v = CompanyN.Replace(" ", "_").Substring(0, 10).ToUpper();
                    // Drops a trailing underscore left by the cut: "Northwind Traders" gives
                    // "NORTHWIND_", which becomes "NORTHWIND".
                    if (v[9].Equals('_'))
                    {
                        return v.Substring(0, 9);
                    }
                    else
                    {
                        return v;
                    }
                }
                else
                {
                    // Names of up to 10 characters are only underscored and uppercased: "Acme Co"
                    // gives "ACME_CO".
                    return CompanyN.Replace(" ", "_").ToUpper();
                }
            }

            // With only a first name, it takes up to two characters, removes spaces and keeps the
            // original case: "jo" stays "jo".
            if (string.IsNullOrEmpty(LName) && !string.IsNullOrEmpty(FName))
            {
                return FName.Substring(0, Math.Min(2, FName.Length)).Replace(" ", "");
            }
            else if (string.IsNullOrEmpty(FName) && !string.IsNullOrEmpty(LName))
            {
                // With only a last name, it takes up to three characters, spaces removed and case
                // kept: "Smith" gives "Smi".
                return LName.Substring(0, Math.Min(3, LName.Length)).Replace(" ", "");
            }
            else
            {
                // With both names: "John", "Smith" gives "JO_SMI". Spaces are removed from the
                // last-name part only. If FName is null and LName is empty, neither earlier branch
                // applies, and FName.Substring throws NullReferenceException here.
                v = FName.Substring(0, Math.Min(2, FName.Length)).ToUpper()
                + "_"
                + LName.Substring(0, Math.Min(3, LName.Length)).ToUpper().Replace(" ", "");
                // Reached when both names are empty strings, which gives just "_"; that case
                // returns "".
                if (v.Equals("_"))
                {
                    return "";
                }
                else
                {
                    return v;
                }
            }

        }

        /// <summary>
        /// Packs every field into a Hashtable keyed by AccountData constants and returns the
        /// adapter's RegisterAccount result. It sends the current stored values as they are,
        /// including nulls for fields never set, whatever ErrorCode holds.
        /// </summary>
        public bool Save()
        {
            // we make it true, to use the connection that we want for the com adapter:
            ClientConfiguration.AppClientConfiguration.Register = true;

            // 20 is only the starting capacity and the table grows as needed. Hashtable.Add throws
            // on a key that is already present, so every AccountData key used below must be
            // distinct.
            Hashtable hash = new Hashtable(20);
            //admindata
            hash.Add(AccountData.AdminData.FirstName, this.FName);
            hash.Add(AccountData.AdminData.LastName, this.LName);
            hash.Add(AccountData.AdminData.IsBilling, this.IsBilling);
            hash.Add(AccountData.AdminData.OwnLogin, this.OwnLogin);
            hash.Add(AccountData.AdminData.JobTitle, this.JobTitle);
            hash.Add(AccountData.AdminData.Password, this.Password);
            hash.Add(AccountData.AdminData.Answer, this.Answer);
            hash.Add(AccountData.AdminData.SecretQuestion, this.SecretQuestion);
            hash.Add(AccountData.AdminData.Title, this.Title);
            // The admin e-mail falls back to the company Email when AdminEmail is null or empty.
            if (!string.IsNullOrEmpty(this.AdminEmail))
            {
                hash.Add(AccountData.AdminData.Email, this.AdminEmail);
            }
            else
            {
                hash.Add(AccountData.AdminData.Email, this.Email);
            }


            //AdminPhone
            if (!string.IsNullOrEmpty(this.AdminPhone_CountryCode) || !string.IsNullOrEmpty(this.AdminPhone_Code)
                || !string.IsNullOrEmpty(this.AdminPhone) || !string.IsNullOrEmpty(this.AdminPhone_Ext))
            {
                // If any of the four admin phone parts is set, all four admin values are sent,
                // empty ones included. The company phone is used only when all four are empty.
                hash.Add(AccountData.AdminPhone.CountryCode, this.AdminPhone_CountryCode);
                hash.Add(AccountData.AdminPhone.AreaCode, this.AdminPhone_Code);
                hash.Add(AccountData.AdminPhone.Number, this.AdminPhone);
                hash.Add(AccountData.AdminPhone.Ext, this.AdminPhone_Ext);
            }
            else
            {
                // Fallback: the company phone parts are sent under the admin phone keys as well as
                // under the company phone keys further down.
                hash.Add(AccountData.AdminPhone.CountryCode, this.Phone_CountryCode);
                hash.Add(AccountData.AdminPhone.AreaCode, this.Phone_Code);
                hash.Add(AccountData.AdminPhone.Number, this.Phone);
                hash.Add(AccountData.AdminPhone.Ext, this.Phone_Ext);
            }

            //AdminFaxPhone
            if (!string.IsNullOrEmpty(this.AdminFax_CountryCode) || !string.IsNullOrEmpty(this.AdminFax_Code)
                || !string.IsNullOrEmpty(this.AdminFax))
            {
                // Same rule as the phone, over three parts, because fax has no extension here.
                hash.Add(AccountData.AdminFax.CountryCode, this.AdminFax_CountryCode);
                hash.Add(AccountData.AdminFax.AreaCode, this.AdminFax_Code);
                hash.Add(AccountData.AdminFax.Number, this.AdminFax);
            }
            else
            {
                // Company fax parts stand in for the admin fax only when all three admin fax parts
                // are empty.
                hash.Add(AccountData.AdminFax.CountryCode, this.Fax_CountryCode);
                hash.Add(AccountData.AdminFax.AreaCode, this.Fax_Code);
                hash.Add(AccountData.AdminFax.Number, this.Fax);
            }

            //AdminMobilePhone
            hash.Add(AccountData.AdminMobile.CountryCode, this.AdminMobile_CountryCode);
            // The admin mobile has no fallback: its values are sent even when empty or null.
            hash.Add(AccountData.AdminMobile.AreaCode, this.AdminMobile_Code);
            hash.Add(AccountData.AdminMobile.Number, this.AdminMobilePhone);

            //companydata
            hash.Add(AccountData.CompanyDetails.CompanyName, this.CompanyName);
            // The company e-mail key always takes Email, even when AdminEmail supplied the admin
            // e-mail above.
            hash.Add(AccountData.CompanyDetails.CompanyEmail, this.Email);
            hash.Add(AccountData.CompanyDetails.CorporateWeb, this.CorporateWeb);
            hash.Add(AccountData.CompanyDetails.Domain, this.DomainName);
            hash.Add(AccountData.CompanyDetails.IsTrial, this.IsTrial);

            //companyaddress
            hash.Add(AccountData.CompanyAddress.City, this.City);
            hash.Add(AccountData.CompanyAddress.Country, this.Country);
            hash.Add(AccountData.CompanyAddress.State, this.State);
            hash.Add(AccountData.CompanyAddress.Address, this.Address);
            hash.Add(AccountData.CompanyAddress.Zip, this.Zip);

            //mobilephone
            hash.Add(AccountData.MobilePhone.CountryCode, this.Mobile_CountryCode);
            hash.Add(AccountData.MobilePhone.AreaCode, this.Mobile_Code);
            hash.Add(AccountData.MobilePhone.Number, this.MobilePhone);
            // The mobile and company fax extensions are always sent as empty strings, because
            // Account stores no extension for them.
            hash.Add(AccountData.MobilePhone.Ext, "");

            //companyfax	
            hash.Add(AccountData.CompanyFax.CountryCode, this.Fax_CountryCode);
            hash.Add(AccountData.CompanyFax.AreaCode, this.Fax_Code);
            hash.Add(AccountData.CompanyFax.Number, this.Fax);
            hash.Add(AccountData.CompanyFax.Ext, "");

            //companyphone
            hash.Add(AccountData.CompanyPhone.CountryCode, this.Phone_CountryCode);
            hash.Add(AccountData.CompanyPhone.AreaCode, this.Phone_Code);
            hash.Add(AccountData.CompanyPhone.Number, this.Phone);
            hash.Add(AccountData.CompanyPhone.Ext, this.Phone_Ext);

            // The result depends entirely on the adapter. Exceptions from RegisterAccount are not
            // caught here.
            return this.adapter.RegisterAccount(hash);
        }
    }

    /// <summary>
    /// Loads a named TSDictionary from the remote side during registration.
    /// </summary>
    public class RegistrationInfo
    {
        /// <summary>
        /// Temporarily turns off ClassFactory.UseLocalData so the load goes remote, then restores
        /// the caller's setting. The Register flag is set to true and left that way. Any exception
        /// from LoadData is swallowed, so the caller gets the dictionary in whatever state the
        /// failed load left it, and cannot tell a failure from a successful load.
        /// </summary>
        public static TSDictionary GetDictionary(string dictName)
        {
            // The previous value is captured first so it can be put back below.
            bool useLocal = ClassFactory.UseLocalData;
            ClassFactory.UseLocalData = false;
            TSDictionary countries = new TSDictionary();

            ClientConfiguration.AppClientConfiguration.Register = true;
            try
            {
                // dictName is passed through unchanged; the variable name countries does not limit
                // which dictionary is loaded.
                countries.LoadData(dictName);
            }
            catch (Exception)
            {
            }

            // Reached on both the success and the failure path, because the catch above handles
            // every Exception, so the global flag is always restored before returning.
            ClassFactory.UseLocalData = useLocal;
            return countries;
        }

    }
}
