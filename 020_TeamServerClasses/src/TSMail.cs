/*
 * Stores a mail message as an item: the message parts live in private string fields, and they
 * reach the item's current data row only when the item is created or updated. FromDisplayName and
 * FromMailAddress work out parts of the sender text by searching that text. Set every field before
 * calling CreateItem or Update, because each of them copies all fields to the row in one pass.
 * Creation writes the row with set_property, while Update writes it with set_check_property under
 * a lock.
 */
namespace TeamServer.Classes
{
    using System;
    using System.Data;
    using System.ComponentModel;

    using TeamServer.Interfaces;
    using TeamServer.Configuration;
    using TeamServer.Classes.Factory;

    /// <summary>
    /// Represents a mail message stored as an item.
    /// </summary>
    public class TSMail : Classes.TSGenericClass
    {
        /// <summary>
        /// Hands the container to the base class and sets no mail fields, so every string field
        /// starts as null.
        /// </summary>
        public TSMail(System.ComponentModel.IContainer container) : base(container)
        {
        }

        /// <summary>
        /// The class ID for this type of item
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(true)]
		public override int TheClass
        {
            // A fixed value of 17, which ClassID also returns, so changing it changes both.
            get { return 17; }
        }

        /// <summary>
        /// The class ID for this type of item
        /// </summary>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int ClassID
        {
            get { return TheClass; }
        }

        /// <summary>
        /// These fields are the only store the properties below read and write; the getters never
        /// look at CurrentRow, so data already in the row shows up here only after it has been
        /// assigned through the setters.
        /// </summary>
        string from, to, cc, bcc, headers, subject, subjectEncoding, 
            body, bodyContentType, bodyEncoding, 
            altBody, altBodyContentType, altBodyEncoding;

        /// <summary>
        /// Set when the object is built, so a message whose DateReceived is never set is written
        /// with the time it was constructed.
        /// </summary>
        System.DateTime dateReceived = DateTime.Now;

        #region Properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public string From
        {
            get { return this.from; }
            set { this.from = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public string FromDisplayName
        {
            get {
				// Returns the text between the first two double quotes, or the whole From value
				// when there is no quote or no closing quote. For example, with From as "Desk"
				// <box>, the opening quote is at 0 and the closing one at 5, so Substring(1, 4)
				// gives Desk. From must not be null here.
				int index = from.IndexOf('\"');
				if (index==-1) return from;
				int index2 = from.IndexOf('\"', index+1);
				if (index2>index) return from.Substring(index+1, index2-index-1);
				return from;
			}
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public string FromMailAddress
        {
            get {
				// Same search as FromDisplayName but with angle brackets, so a bare value with no
				// '<' is returned unchanged. For "Desk" <box>, '<' is at 7 and '>' is at 11, so
				// Substring(8, 3) gives box.
				int index = from.IndexOf('<');
				if (index==-1) return from;
				int index2 = from.IndexOf('>', index+1);
				if (index2>index) return from.Substring(index+1, index2-index-1);
				return from;
			}
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public string To
        {
            get { return this.to; }
            set { this.to = value; }
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public string CC
        {
            get { return this.cc; }
            set { this.cc = value; }
        }
        
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public string BCC
        {
            get { return this.bcc; }
            set { this.bcc = value; }
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public string Headers
        {
            get { return this.headers; }
            set { this.headers = value; }
        }

		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Subject
        {
            get { return this.subject; }
            set { this.subject = value; }
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public string SubjectEncoding
        {
            get { return this.subjectEncoding; }
            set { this.subjectEncoding = value; }
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public System.DateTime DateReceived
        {
            get { return this.dateReceived; }
            set { this.dateReceived = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public string Body
        {
            get { return this.body; }
            set { this.body = value; }
        }
        
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public string BodyContentType
        {
            get { return this.bodyContentType; }
            set { this.bodyContentType = value; }
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public string BodyEncoding
        {
 			get { return this.bodyEncoding; }
			set { this.bodyEncoding = value; }
       }
        
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public string AltBody
        {
            get { return this.altBody; }
            set { this.altBody = value; }
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public string AltBodyContentType
        {
            get { return this.altBodyContentType; }
            set { this.altBodyContentType = value; }
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public string AltBodyEncoding
        {
            get { return this.altBodyEncoding; }
            set { this.altBodyEncoding = value; }
        }

		#endregion
        #region Constructors & destructors

        /// <summary>
        /// Builds a mail with no container; all string fields start as null.
        /// </summary>
        public TSMail()
        {
        }

        #endregion
        #region Attributes
        
		/// <summary>
		/// Used only by CreateItem. It makes a row through New() when none is current, then writes
		/// all fourteen values. Some column names differ from the field names: from goes to
		/// FromAddress, to goes to ToAddress, dateReceived goes to Received, and the alternate body
		/// fields go to the BodyAlt columns.
		/// </summary>
		private void FlushNewData()
		{
			if (CurrentRow==null)
				this.New();
			set_property(CurrentRow, "FromAddress", from);
			set_property(CurrentRow, "ToAddress", to);
			set_property(CurrentRow, "CC", cc);
			set_property(CurrentRow, "BCC", bcc);
			set_property(CurrentRow, "Headers", headers);
			set_property(CurrentRow, "Subject", subject);
			set_property(CurrentRow, "SubjectEncoding", subjectEncoding);
			set_property(CurrentRow, "Received", dateReceived);
			set_property(CurrentRow, "Body", body);			
			set_property(CurrentRow, "BodyContentType", bodyContentType);
			set_property(CurrentRow, "BodyEncoding", bodyEncoding);
			set_property(CurrentRow, "BodyAlt", altBody);
			set_property(CurrentRow, "BodyAltContentType", altBodyContentType);
			set_property(CurrentRow, "BodyAltEncoding", altBodyEncoding);
		}

		/// <summary>
		/// Copy values from local variables to DataRow
		/// </summary>
		private void FlushData()
		{
            // Used by Update. It uses the same field-to-column mapping as FlushNewData, but writes
            // through set_check_property instead of set_property.
            if (CurrentRow == null)
                this.New();
			set_check_property(CurrentRow, "FromAddress", from);
			set_check_property(CurrentRow, "ToAddress", to);
			set_check_property(CurrentRow, "CC", cc);
			set_check_property(CurrentRow, "BCC", bcc);
			set_check_property(CurrentRow, "Headers", headers);
			set_check_property(CurrentRow, "Subject", subject);
			set_check_property(CurrentRow, "SubjectEncoding", subjectEncoding);
			set_check_property(CurrentRow, "Received", dateReceived);
			set_check_property(CurrentRow, "Body", body);			
			set_check_property(CurrentRow, "BodyContentType", bodyContentType);
			set_check_property(CurrentRow, "BodyEncoding", bodyEncoding);
			set_check_property(CurrentRow, "BodyAlt", altBody);
			set_check_property(CurrentRow, "BodyAltContentType", altBodyContentType);
			set_check_property(CurrentRow, "BodyAltEncoding", altBodyEncoding);
		}

		public override int CreateItem()
		{
			// The fields are copied first so that the base creation step finds a filled row rather
			// than an empty one.
			FlushNewData();
			return base.CreateItem ();
		}


		/// <summary>
		/// Writes the mail fields to the row and updates the item
		/// </summary>
		public override void Update()
		{
			// The lock covers both writing the fields and the update; it is released
			// even when either of them throws.
			Lock(true);
			try
			{
				// This must run before base.Update, so that the row holds the current field values
				// at the moment it is saved.
				FlushData();
				base.Update();
			}
			finally
			{
				Lock(false);
			}
		}

        #endregion

    }
}
