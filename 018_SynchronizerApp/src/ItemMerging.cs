/*
 * Shows a dialog that lists the fields where a local item and its server copy differ, and lets the
 * user pick one side per field before merging them. The constructor fills the grid through the
 * CheckField overloads and presets each row's choice from the newer modification time and, for
 * text fields, the replace-empty setting. Two check box columns are kept opposite to each other by
 * the CellValueChanged handler and SetPartner. The merge button copies the server value into the
 * local item for each row marked for the server, saves it and recreates it in Outlook.
 * MergeAutomatically applies similar rules to every field without showing the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TeamServer.Client.OutlookItems;
using OlData = TeamServer.Client.OutlookItems.OlData;
using TeamServer.Client.SDK;
using TeamServer.Logger;
using OutlookProvider;
using Exception = System.Exception;
using TalleLix.Common;
using SynchronizerApp.Synchronization;

namespace SynchronizerApp
{
    public partial class ItemMerging : Form
    {
        /// <summary>
        /// Read-only view of the "merge all other items" check box, for the code that shows this
        /// dialog; nothing in this class reads it.
        /// </summary>
        public bool ChkMergeAllOtherItems
        {
            get { return chkMergeAllOtherItems.Checked; }
        }
       
        /// <summary>
        /// Both items are stored once by the constructor and used later by the open buttons and by
        /// btnMerge_Click.
        /// </summary>
        private OlItem local = null;
        private OlItem server = null;

		/// <summary>
		/// Overwritten in the constructor before any row is added, so its initial value never
		/// reaches CheckLocalOrServer.
		/// </summary>
		bool latestIsLocal = true;
		/// <summary>
		/// Decides whether the string CheckField overload lets a non-empty value win over an empty
		/// one, ahead of the recency rule.
		/// </summary>
		bool ReplaceEmpty = true;

        #region Constructor
        /// <summary>
        /// The duplicate flag only chooses which replace-empty setting applies. Both items must be
        /// of exactly the same runtime type, or the constructor throws after the designer controls
        /// are already built.
        /// </summary>
        public ItemMerging(OlItem item_local, OlItem item_server, string folderPath, bool duplicate)
        {
            InitializeComponent();

            local = item_local;
            server = item_server;

			if (duplicate)
			{
				ReplaceEmpty = OutShareSettings.DuplicatesReplaceEmpty;
			}
			else
			{
				ReplaceEmpty = OutShareSettings.ConflictsReplaceEmpty;
			}

            // String.Format puts folderPath in place of a {0} placeholder in the label's designer
            // text.
            lblLocation.Text = String.Format(lblLocation.Text, folderPath);
            txtDescription.Text = item_local.ToString();
            dgvConflictValues.AllowUserToAddRows = false;
            dgvConflictValues.AllowUserToDeleteRows = false;
            dgvConflictValues.ReadOnly = false;
            ColServerValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            dgvConflictValues.Anchor = (AnchorStyles)( AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            gbConflictValues.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
           
            // Compares exact runtime types, so a base-class item and a subclass item are rejected
            // even though the later casts would allow them.
            if (item_local.GetType() != item_server.GetType())
            {
                throw new Exception("Items are of different types");
            }

            // Only a strictly later local time makes local the default. Equal times fall to the
            // server, so in a tie every new row starts with the server box ticked.
            if (item_local.LastModificationTime > item_server.LastModificationTime)
            {
                latestIsLocal = true;
            }
            else
            {
                latestIsLocal = false;
            }

            // Fields common to all item types are checked first, so their rows appear at the top
            // of the grid before the type-specific ones.
            CheckField(item_local.Body, item_server.Body, OlItem.BodyColName);
            // Enum-valued properties are compared directly and passed as their ToString names, so
            // the grid shows the enum member names and not the numbers.
            if (item_local.Importance != item_server.Importance)
                CheckField(item_local.Importance.ToString(), item_server.Importance.ToString(), OlItem.ImportanceColName);
            CheckField(item_local.Categories, item_server.Categories, OlItem.CategoriesColName);
            if (item_local.Sensitivity != item_server.Sensitivity)
                CheckField(item_local.Sensitivity.ToString(), item_server.Sensitivity.ToString(), OlItem.SensitivityColName);
            CheckField(item_local.Subject, item_server.Subject, OlItem.SubjectColName);

            // The first matching type wins and returns at once. An item that matches none of these
            // types shows only the common rows added above.
            if (item_local is OlMailItem)
            {
                ItemMerge((OlMailItem)item_local, (OlMailItem)item_server);
                return;
            }

            if (item_local is OlAppointmentItem)
            {
                ItemMerge((OlAppointmentItem)item_local, (OlAppointmentItem)item_server);
                return;
            }

            if (item_local is OlContactItem)
            {
                ItemMerge((OlContactItem)item_local, (OlContactItem)item_server);
                return;
            }

            if (item_local is OlMeetingItem)
            {
                ItemMerge((OlMeetingItem)item_local, (OlMeetingItem)item_server);
                return;
            }

            if (item_local is OlTaskItem)
            {
                ItemMerge((OlTaskItem)item_local, (OlTaskItem)item_server);
                return;
            }
            
        }
        #endregion
        
        #region private methods
        //Compare mail item properties
        void ItemMerge(OlMailItem item_local, OlMailItem item_server)
        {
            // Each call goes to the CheckField overload that matches the property's type, so only
            // differing properties become rows.
            CheckField(item_local.FlagCompleteTime, item_server.FlagCompleteTime, OlMailItem.FlagCompleteTimeColName);
            CheckField(item_local.FlagDueBy, item_server.FlagDueBy, OlMailItem.FlagDueByColName);
            CheckField(item_local.FlagRequest, item_server.FlagRequest, OlMailItem.FlagRequestColName);
        }

        //Compare appointment item properties
        void ItemMerge(OlAppointmentItem item_local, OlAppointmentItem item_server)
        {
            // The same pattern holds here: enum properties are pre-compared and turned into names,
            // and all others go straight to the typed CheckField overloads.
            if (item_local.BusyStatus != item_server.BusyStatus)
                CheckField(item_local.BusyStatus.ToString(), item_server.BusyStatus.ToString(), OlAppointmentItem.BusyStatusColName);
            CheckField(item_local.End, item_server.End, OlAppointmentItem.EndColName);
            CheckField(item_local.IsOnlineMeeting, item_server.IsOnlineMeeting, OlAppointmentItem.IsOnlineMeetingColName);
            CheckField(item_local.Label, item_server.Label, OlAppointmentItem.LabelNrColName);
            CheckField(item_local.Location, item_server.Location, OlAppointmentItem.LocationColName);
            if (item_local.MeetingStatus != item_server.MeetingStatus)
                CheckField(item_local.MeetingStatus.ToString(), item_server.MeetingStatus.ToString(), OlAppointmentItem.MeetingStatusColName);
            CheckField(item_local.NetMeetingAutoStart, item_server.NetMeetingAutoStart, OlAppointmentItem.NetMeetingAutoStartColName);
            CheckField(item_local.NetMeetingDocPathName, item_server.NetMeetingDocPathName, OlAppointmentItem.NetMeetingDocPathNameColName);
            CheckField(item_local.NetMeetingOrganizerAlias, item_server.NetMeetingOrganizerAlias, OlAppointmentItem.NetMeetingOrganizerAliasColName);
            CheckField(item_local.NetMeetingServer, item_server.NetMeetingServer, OlAppointmentItem.NetMeetingServerColName);
            if (item_local.NetMeetingType != item_server.NetMeetingType)
                CheckField(item_local.NetMeetingType.ToString(), item_server.NetMeetingType.ToString(), OlAppointmentItem.NetMeetingTypeColName);
            CheckField(item_local.NetShowURL, item_server.NetShowURL, OlAppointmentItem.NetShowURLColName);
            CheckField(item_local.ReminderMinutesBeforeStart, item_server.ReminderMinutesBeforeStart, OlAppointmentItem.ReminderMinutesBeforeStartColName);
            CheckField(item_local.ReminderSet, item_server.ReminderSet, OlAppointmentItem.ReminderSetColName);
            CheckField(item_local.ReplyTime, item_server.ReplyTime, OlAppointmentItem.ReplyTimeColName);
            CheckField(item_local.ResponseRequested, item_server.ResponseRequested, OlAppointmentItem.ResponseRequestedColName);
            CheckField(item_local.Start, item_server.Start, OlAppointmentItem.StartColName);
        }

        //Compare contact item properties
        void ItemMerge(OlContactItem item_local, OlContactItem item_server)
        {
            // Contacts compare by far the most properties. Each differing one adds a row whose
            // caption is the column-name constant, and MergeManually later uses that caption to
            // find the field.
            CheckField(item_local.Anniversary, item_server.Anniversary, OlContactItem.AnniversaryColName);
            CheckField(item_local.AssistantName, item_server.AssistantName, OlContactItem.AssistantNameColName);
            CheckField(item_local.AssistantTelephoneNumber, item_server.AssistantTelephoneNumber, OlContactItem.AssistantTelephoneNumberColName);
            CheckField(item_local.Business2TelephoneNumber, item_server.Business2TelephoneNumber, OlContactItem.Business2TelephoneNumberColName);
            CheckField(item_local.BusinessAddress, item_server.BusinessAddress, OlContactItem.BusinessAddressColName);
            CheckField(item_local.BusinessAddressCity, item_server.BusinessAddressCity, OlContactItem.BusinessAddressCityColName);
            CheckField(item_local.BusinessAddressCountry, item_server.BusinessAddressCountry, OlContactItem.BusinessAddressCountryColName);
            CheckField(item_local.BusinessAddressPostalCode, item_server.BusinessAddressPostalCode, OlContactItem.BusinessAddressPostalCodeColName);
            CheckField(item_local.BusinessAddressPostOfficeBox, item_server.BusinessAddressPostOfficeBox, OlContactItem.BusinessAddressPostOfficeBoxColName);
            CheckField(item_local.BusinessAddressState, item_server.BusinessAddressState, OlContactItem.BusinessAddressStateColName);
            CheckField(item_local.BusinessAddressStreet, item_server.BusinessAddressStreet, OlContactItem.BusinessAddressStreetColName);
            CheckField(item_local.BusinessFaxNumber, item_server.BusinessFaxNumber, OlContactItem.BusinessFaxNumberColName);
            CheckField(item_local.BusinessHomePage, item_server.BusinessHomePage, OlContactItem.BusinessHomePageColName); 
            CheckField(item_local.BusinessTelephoneNumber, item_server.BusinessTelephoneNumber, OlContactItem.BusinessTelephoneNumberColName);
            CheckField(item_local.CallbackTelephoneNumber, item_server.CallbackTelephoneNumber, OlContactItem.CallbackTelephoneNumberColName);
            CheckField(item_local.CarTelephoneNumber, item_server.CarTelephoneNumber, OlContactItem.CarTelephoneNumberColName);
            CheckField(item_local.CompanyMainTelephoneNumber, item_server.CompanyMainTelephoneNumber, OlContactItem.CompanyMainTelephoneNumberColName);
            CheckField(item_local.CompanyName, item_server.CompanyName, OlContactItem.CompanyNameColName);
            CheckField(item_local.Department, item_server.Department, OlContactItem.DepartmentColName);
            CheckField(item_local.Email1Address, item_server.Email1Address, OlContactItem.Email1AddressColName);
            CheckField(item_local.Email1DisplayName, item_server.Email1DisplayName, OlContactItem.Email1DisplayNameColName);
            CheckField(item_local.Email2Address, item_server.Email2Address, OlContactItem.Email2AddressColName);
            CheckField(item_local.Email2DisplayName, item_server.Email2DisplayName, OlContactItem.Email2DisplayNameColName);
            CheckField(item_local.Email3Address, item_server.Email3Address, OlContactItem.Email3AddressColName);
            CheckField(item_local.Email3DisplayName, item_server.Email3DisplayName, OlContactItem.Email3DisplayNameColName);
            CheckField(item_local.FileAs, item_server.FileAs, OlContactItem.FileAsColName);
            CheckField(item_local.FirstName, item_server.FirstName, OlContactItem.FirstNameColName);
            CheckField(item_local.FlagCompleteTime, item_server.FlagCompleteTime, OlContactItem.FlagCompleteTimeColName);
            CheckField(item_local.FlagDueBy, item_server.FlagDueBy, OlContactItem.FlagDueByColName);
            CheckField(item_local.FlagRequest, item_server.FlagRequest, OlContactItem.FlagRequestColName);
            if (item_local.FlagStatus != item_server.FlagStatus)
                CheckField(item_local.FlagStatus.ToString(), item_server.FlagStatus.ToString(), OlContactItem.FlagStatusColName);
            CheckField(item_local.Home2TelephoneNumber, item_server.Home2TelephoneNumber, OlContactItem.Home2TelephoneNumberColName);
            CheckField(item_local.HomeAddress, item_server.HomeAddress, OlContactItem.HomeAddressColName);
            CheckField(item_local.HomeAddressCity, item_server.HomeAddressCity, OlContactItem.HomeAddressCityColName);
            CheckField(item_local.HomeAddressCountry, item_server.HomeAddressCountry, OlContactItem.HomeAddressCountryColName);
            CheckField(item_local.HomeAddressPostalCode, item_server.HomeAddressPostalCode, OlContactItem.HomeAddressPostalCodeColName);
            CheckField(item_local.HomeAddressPostOfficeBox, item_server.HomeAddressPostOfficeBox, OlContactItem.HomeAddressPostOfficeBoxColName);
            CheckField(item_local.HomeAddressState, item_server.HomeAddressState, OlContactItem.HomeAddressStateColName);
            CheckField(item_local.HomeAddressStreet, item_server.HomeAddressStreet, OlContactItem.HomeAddressStreetColName);
            CheckField(item_local.HomeFaxNumber, item_server.HomeFaxNumber, OlContactItem.HomeFaxNumberColName);
            CheckField(item_local.HomeTelephoneNumber, item_server.HomeTelephoneNumber, OlContactItem.HomeTelephoneNumberColName);
            CheckField(item_local.ImAddress, item_server.ImAddress, OlContactItem.ImAddressColName);
            CheckField(item_local.Initials, item_server.Initials, OlContactItem.InitialsColName);
            CheckField(item_local.InternetFreeBusyAddress, item_server.InternetFreeBusyAddress, OlContactItem.InternetFreeBusyAddressColName);
            CheckField(item_local.IsdnNumber, item_server.IsdnNumber, OlContactItem.IsdnNumberColName);
            CheckField(item_local.JobTitle, item_server.JobTitle, OlContactItem.JobTitleColName);
            CheckField(item_local.LastName, item_server.LastName, OlContactItem.LastNameColName);
            CheckField(item_local.MailingAddress, item_server.MailingAddress, OlContactItem.MailingAddressColName);
            CheckField(item_local.MailingAddressCity, item_server.MailingAddressCity, OlContactItem.MailingAddressCityColName);
            CheckField(item_local.MailingAddressCountry, item_server.MailingAddressCountry, OlContactItem.MailingAddressCountryColName);
            CheckField(item_local.MailingAddressPostalCode, item_server.MailingAddressPostalCode, OlContactItem.MailingAddressPostalCodeColName);
            CheckField(item_local.MailingAddressPostOfficeBox, item_server.MailingAddressPostOfficeBox, OlContactItem.MailingAddressPostOfficeBoxColName);
            CheckField(item_local.MailingAddressState, item_server.MailingAddressState, OlContactItem.MailingAddressStateColName);
            CheckField(item_local.MailingAddressStreet, item_server.MailingAddressStreet, OlContactItem.MailingAddressStreetColName);
            CheckField(item_local.ManagerName, item_server.ManagerName, OlContactItem.ManagerNameColName);
            CheckField(item_local.MiddleName, item_server.MiddleName, OlContactItem.MiddleNameColName);
            CheckField(item_local.MobileTelephoneNumber, item_server.MobileTelephoneNumber, OlContactItem.MobileTelephoneNumberColName);
            CheckField(item_local.NetMeetingAlias, item_server.NetMeetingAlias, OlContactItem.NetMeetingAliasColName);
            CheckField(item_local.NetMeetingServer, item_server.NetMeetingServer, OlContactItem.NetMeetingServerColName);
            CheckField(item_local.NickName, item_server.NickName, OlContactItem.NickNameColName);
            CheckField(item_local.OfficeLocation, item_server.OfficeLocation, OlContactItem.OfficeLocationColName);
            CheckField(item_local.OtherAddress, item_server.OtherAddress, OlContactItem.OtherAddressColName);
            CheckField(item_local.OtherAddressCity, item_server.OtherAddressCity, OlContactItem.OtherAddressCityColName);
            CheckField(item_local.OtherAddressCountry, item_server.OtherAddressCountry, OlContactItem.OtherAddressCountryColName);
            CheckField(item_local.OtherAddressPostalCode, item_server.OtherAddressPostalCode, OlContactItem.OtherAddressPostalCodeColName);
            CheckField(item_local.OtherAddressPostOfficeBox, item_server.OtherAddressPostOfficeBox, OlContactItem.OtherAddressPostOfficeBoxColName);
            CheckField(item_local.OtherAddressState, item_server.OtherAddressState, OlContactItem.OtherAddressStateColName);
            CheckField(item_local.OtherAddressStreet, item_server.OtherAddressStreet, OlContactItem.OtherAddressStreetColName);
            CheckField(item_local.OtherFaxNumber, item_server.OtherFaxNumber, OlContactItem.OtherFaxNumberColName);
            CheckField(item_local.OtherTelephoneNumber, item_server.OtherTelephoneNumber, OlContactItem.OtherTelephoneNumberColName);
            CheckField(item_local.PagerNumber, item_server.PagerNumber, OlContactItem.PagerNumberColName);
            CheckField(item_local.PrimaryTelephoneNumber, item_server.PrimaryTelephoneNumber, OlContactItem.PrimaryTelephoneNumberColName);
            CheckField(item_local.Profession, item_server.Profession, OlContactItem.ProfessionColName);
            CheckField(item_local.RadioTelephoneNumber, item_server.RadioTelephoneNumber, OlContactItem.RadioTelephoneNumberColName);
            CheckField(item_local.Spouse, item_server.Spouse, OlContactItem.SpouseColName);
            CheckField(item_local.Suffix, item_server.Suffix, OlContactItem.SuffixColName);
            CheckField(item_local.TelexNumber, item_server.TelexNumber, OlContactItem.TelexNumberColName);
            CheckField(item_local.TtytddTelephoneNumber, item_server.TtytddTelephoneNumber, OlContactItem.TtytddTelephoneNumberColName);
            CheckField(item_local.WebPage, item_server.WebPage, OlContactItem.WebPageColName); 
        }

        //Compare meeting item properties
        void ItemMerge(OlMeetingItem item_local, OlMeetingItem item_server)
        {
            // Meeting items add only flag and reminder rows on top of the common fields.
            CheckField(item_local.FlagDueBy, item_server.FlagDueBy, OlMeetingItem.FlagDueByColName);
            CheckField(item_local.FlagRequest, item_server.FlagRequest, OlMeetingItem.FlagRequestColName);
            if (item_local.FlagStatus != item_server.FlagStatus)
                CheckField(item_local.FlagStatus.ToString(), item_server.FlagStatus.ToString(), OlMeetingItem.FlagStatusColName);
            CheckField(item_local.ReminderSet, item_server.ReminderSet, OlMeetingItem.ReminderSetColName);
            CheckField(item_local.ReminderTime, item_server.ReminderTime, OlMeetingItem.ReminderTimeColName);
        }

        //Compare task item properties
        void ItemMerge(OlTaskItem item_local, OlTaskItem item_server)
        {
            // Task rows follow the same rule. Status is the one enum here and is compared before
            // it is turned into text.
            CheckField(item_local.ActualWork, item_server.ActualWork, OlTaskItem.ActualWorkColName);
            CheckField(item_local.Companies, item_server.Companies, OlTaskItem.CompaniesColName);
            CheckField(item_local.Complete, item_server.Complete, OlTaskItem.CompleteColName);
            CheckField(item_local.DateCompleted, item_server.DateCompleted, OlTaskItem.DateCompletedColName);
            CheckField(item_local.DueDate, item_server.DueDate, OlTaskItem.DueDateColName);
            CheckField(item_local.Mileage, item_server.Mileage, OlTaskItem.MileageColName);
            CheckField(item_local.PercentComplete, item_server.PercentComplete, OlTaskItem.PercentCompleteColName);
            CheckField(item_local.ReminderSet, item_server.ReminderSet, OlTaskItem.ReminderSetColName);
            CheckField(item_local.ReminderTime, item_server.ReminderTime, OlTaskItem.ReminderTimeColName);
            CheckField(item_local.StartDate, item_server.StartDate, OlTaskItem.StartDateColName);
            if (item_local.Status != item_server.Status)
                CheckField(item_local.Status.ToString(), item_server.Status.ToString(), OlTaskItem.StatusColName);
            CheckField(item_local.StatusOnCompletionRecipients, item_server.StatusOnCompletionRecipients, OlTaskItem.StatusOnCompletionRecipientsColName);
            CheckField(item_local.StatusUpdateRecipients, item_server.StatusUpdateRecipients, OlTaskItem.StatusUpdateRecipientsColName);
            CheckField(item_local.TotalWork, item_server.TotalWork, OlTaskItem.TotalWorkColName);
        }

        /// <summary>
        /// Runs when the image in a value cell is clicked. Only rows added by the string CheckField
        /// overload carry this handler. The row's current state is copied into a ConflictValues
        /// dialog.
        /// </summary>
        void ItemMerging__OnImageClick(TextAndImageCell cell)
        {
            ConflictValues cv = new ConflictValues();
            // The grid has a single field caption, so the same caption is used as both the local
            // and the server field name.
            cv.ServerFieldName = cv.LocalFieldName = (string)dgvConflictValues.Rows[cell.RowIndex].Cells[ColField.Name].Value;

            cv.LocalFieldValue = (string)dgvConflictValues.Rows[cell.RowIndex].Cells[ColLocalValue.Name].Value;
            cv.ServerFieldValue = (string)dgvConflictValues.Rows[cell.RowIndex].Cells[ColServerValue.Name].Value;
            cv.UseLocal = (bool)dgvConflictValues.Rows[cell.RowIndex].Cells[ColUseLocal.Name].Value;

            // Modal with this form as owner. If the dialog does not return OK, the grid row stays
            // unchanged.
            cv.ShowDialog(this);

            // On OK the dialog's choice and both values are written back into the row. Setting the
            // local check box also raises CellValueChanged, which updates the server box to match.
            if (cv.DialogResult == DialogResult.OK)
            {
                dgvConflictValues.Rows[cell.RowIndex].Cells[ColUseLocal.Name].Value = cv.UseLocal;
                dgvConflictValues.Rows[cell.RowIndex].Cells[ColLocalValue.Name].Value = cv.LocalFieldValue;
                dgvConflictValues.Rows[cell.RowIndex].Cells[ColServerValue.Name].Value = cv.ServerFieldValue;
            }
        }
        //Create a new row and update the fields in the grid
        void CheckField(string local, string server, string caption)
        {
            // Plain string inequality, so null and "" count as different and still produce a row.
            // Neither replace-empty branch below then applies, because both values count as empty,
            // and the row keeps its recency default.
            if (local != server)
            {
                try
                {
                    // Rows.Add returns the new row's index, which every later line uses to reach
                    // this row's cells.
                    int count = dgvConflictValues.Rows.Add();
                    dgvConflictValues.Rows[count].Cells[ColField.Name].Value = caption;
                    dgvConflictValues.Rows[count].Cells[ColLocalValue.Name].Value = local;
                    dgvConflictValues.Rows[count].Cells[ColServerValue.Name].Value = server;

                    ((TextAndImageCell)dgvConflictValues.Rows[count].Cells[ColLocalValue.Name])._OnImageClick += new TextAndImageCell.OnImageClick(ItemMerging__OnImageClick);
                    ((TextAndImageCell)dgvConflictValues.Rows[count].Cells[ColServerValue.Name])._OnImageClick += new TextAndImageCell.OnImageClick(ItemMerging__OnImageClick);
                    
                    ((TextAndImageCell)dgvConflictValues.Rows[count].Cells[ColLocalValue.Name]).Image = Synchronization.resources.ViewDetails.ToBitmap();
                    ((TextAndImageCell)dgvConflictValues.Rows[count].Cells[ColServerValue.Name]).Image = Synchronization.resources.ViewDetails.ToBitmap();

                    // The recency default is set first so that the replace-empty rule below can
                    // override it for rows where exactly one side is empty.
                    CheckLocalOrServer(count);

                    // Without replace-empty the row keeps only its recency choice.
                    if (!ReplaceEmpty)
                    {
                        return;
                    }

                    // For example, with local "Room 4", server "" and server newer, the server box
                    // is ticked by CheckLocalOrServer and then the local box is ticked here, so
                    // the non-empty local value is preselected.
                    if (!String.IsNullOrEmpty(local) && String.IsNullOrEmpty(server))
                        dgvConflictValues.Rows[count].Cells[ColUseLocal.Name].Value = true;
                    else if (String.IsNullOrEmpty(local) && !String.IsNullOrEmpty(server))
                        dgvConflictValues.Rows[count].Cells[ColUseServer.Name].Value = true;
                }
                catch (Exception ex)
                {
                    TSLogger.LogError("SynchronizerApp/Synchronization.ItemMerging.CheckField_1: ", ex);
                }

            }
        }

        //Create a new row and update the fields in the grid
        void CheckField(string local, string server, string caption, bool b)
        {
            if (local != server)
            {
                try
                {
                    int count = dgvConflictValues.Rows.Add();
                    dgvConflictValues.Rows[count].Cells[ColField.Name].Value = caption;
                    dgvConflictValues.Rows[count].Cells[ColLocalValue.Name].Value = local;
                    dgvConflictValues.Rows[count].Cells[ColServerValue.Name].Value = server;

                    CheckLocalOrServer(count);
                }
                catch (Exception ex)
                {
                    TSLogger.LogError("SynchronizerApp/Synchronization.ItemMerging.CheckField_2: ", ex);
                }
            }
        }

        //Create a new row and update the fields in the grid
        void CheckField(int local, int server, string caption)
        {
            // Unlike the string overload, this one attaches no image handler and skips the
            // replace-empty rule: a differing number always gets the recency default.
            try
            {
                if (local != server)
                {
                    int count = dgvConflictValues.Rows.Add();
                    dgvConflictValues.Rows[count].Cells[ColField.Name].Value = caption;
                    dgvConflictValues.Rows[count].Cells[ColLocalValue.Name].Value = local.ToString();
                    dgvConflictValues.Rows[count].Cells[ColServerValue.Name].Value = server.ToString();

                    CheckLocalOrServer(count);
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("SynchronizerApp/Synchronization.ItemMerging.CheckField_3: ", ex);
            }
        }

        //Create a new row and update the fields in the grid
        void CheckField(DateTime local, DateTime server, string caption)
        {
            try
            {
                // DateTime values are compared exactly, including time of day and Kind, so values
                // that differ only in ticks still produce a row.
                if (local != server)
                {
                    int count = dgvConflictValues.Rows.Add();
                    dgvConflictValues.Rows[count].Cells[ColField.Name].Value = caption;
                    // The displayed text uses the current culture's ToString format.
                    dgvConflictValues.Rows[count].Cells[ColLocalValue.Name].Value = local.ToString();
                    dgvConflictValues.Rows[count].Cells[ColServerValue.Name].Value = server.ToString();

                    CheckLocalOrServer(count);
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("SynchronizerApp/Synchronization.ItemMerging.CheckField_4: ", ex);
            }
        }

        //Create a new row and update the fields in the grid
        void CheckField(bool local, bool server, string caption)
        {
            try
            {
                // Boolean rows show "True"/"False" text and, like the other non-string rows, get
                // only the recency default.
                if (local != server)
                {

                    int count = dgvConflictValues.Rows.Add();
                    dgvConflictValues.Rows[count].Cells[ColField.Name].Value = caption;
                    dgvConflictValues.Rows[count].Cells[ColLocalValue.Name].Value = local.ToString();
                    dgvConflictValues.Rows[count].Cells[ColServerValue.Name].Value = server.ToString();

                    CheckLocalOrServer(count);
                }
            }
            catch (Exception ex)
            {
                TSLogger.LogError("SynchronizerApp/Synchronization.ItemMerging.CheckField_5: ", ex);
            }
        }

        //Depending on the recency of the item, decide wether the local or server
        //value should be copied in the confict value
        void CheckLocalOrServer(int Row)
        {
            // Only one box is ticked here. The opposite box is cleared by
            // dgvConflictValues_CellValueChanged when that handler receives this change.
            if (latestIsLocal)
                dgvConflictValues.Rows[Row].Cells[ColUseLocal.Name].Value = true;
            else
                dgvConflictValues.Rows[Row].Cells[ColUseServer.Name].Value = true;
        }
        #endregion

        #region Event handlers
        //Click on open local item button
        private void btnOpenLocalItem_Click(object sender, EventArgs e)
        {
            // The local item is looked up in Outlook by its entry and store IDs, while the server
            // copy below is opened through its own CreateInOutlook call.
            OpenOutlookItem(local.EntryID, local.StoreID);
        }

        //Click on open server item button
        private void btnOpenServerItem_Click(object sender, EventArgs e)
        {
            // The server item has no Outlook ID to look up, so OpenOlItem creates it in Outlook
            // for display.
            OpenOlItem(server);
        }

        /// <summary>
        /// Looks up an item by entry and store ID and shows it if it is one of the five handled
        /// Outlook item types. Other types are ignored without notice, and lookup errors are only
        /// logged.
        /// </summary>
        public static void OpenOutlookItem(string EntryID, string StoreID)
        {
            try
            {
				// Goes through the shared OdSession namespace, so that session must already be set
				// up when this is called.
				Object obj = OlData.OdSession.OlNS.GetItemFromID(EntryID, StoreID);
               
				// Each type is tested and cast separately because Display is called on the
				// concrete item type.
				if (obj is AppointmentItem)
				{
					((AppointmentItem)obj).Display(true);
				}
				else if (obj is MailItem)
				{
					((MailItem)obj).Display(true);
				}
				else if (obj is ContactItem)
				{
					((ContactItem)obj).Display(true);
				}
				else if (obj is MeetingItem)
				{
					((MeetingItem)obj).Display(true);
				}
				else if (obj is TaskItem)
				{
					((TaskItem)obj).Display(true);
				}
            }
            catch (Exception e)
            {
                TSLogger.LogError("SynchronizerApp/Synchronization.ItemMerging.OpenOutlookItem: ", e);
            }
            
        }

        /// <summary>
        /// Static, so callers outside the form can open an item the same way. Any failure is logged
        /// and not passed on.
        /// </summary>
        public static void OpenOlItem(OlItem item)
        {
            try
            {
				//DO NOT REMOVE THIS!
				//AppointmentItem to work the session has to use the synch folder database files not the outlook folder ones and wtih this line it does that
                object session = OlData.RSession.Instance.Session;
                // The true argument is passed on to CreateInOutlook. The session read on the line
                // above has to happen before this call.
                item.CreateInOutlook(true);
            }
            catch (Exception e)
            {
                TSLogger.LogError("SynchronizerApp/Synchronization.ItemMerging.OpenOlItem: ", e);
            }
        }

        //Click on merge button
        private void btnMerge_Click(object sender, EventArgs e)
        {
            try
            {
                // This local variable shadows the field and holds the saved merged item. If the
                // save fails, MergeManually rethrows, so the server item is not touched and the
                // form stays open.
                OlItem local = MergeManually(this.local, this.server); //merges the field values specified by the user
                
                // Runs only after the merged local item is saved, and before that item is
                // recreated in Outlook.
                ConflictManager.LeaveLocal(server);

                // Recreated without an argument, unlike the display path in OpenOlItem.
                local.CreateInOutlook();
                this.Close();
                DialogResult = DialogResult.OK;
            }
            catch(Exception ex)
            {
                // Any failure in the merge steps is shown to the user and logged, and the dialog
                // stays open so the user can try again or cancel.
                MessageBox.Show(ex.Message, SynchResources.WRN_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error); 
                TSLogger.LogError("SynchronizerApp/Synchronization.ItemMerging.OpenOlItem: ", ex);
            }
        }

        /// <summary>
        /// Merges without the form. Fields are matched by index, so both items must list the same
        /// fields in the same order. replacedEmpty is never reset here; it is set to true whenever
        /// a server value is copied into any field, including when the server simply wins on
        /// recency.
        /// </summary>
        public static OlItem MergeAutomatically(OlItem item_local, OlItem item_server, bool duplicate, ref bool replacedEmpty)
        {

            // Unlike the constructor, this starts from false, but the result is the same: only a
            // strictly later local time keeps local values, and a tie favours the server.
            bool latestIsLocal = false;
            if (item_local.LastModificationTime > item_server.LastModificationTime)
            {
                latestIsLocal = true;
            }

			// Chosen by the same duplicate/conflict settings as the form constructor.
			bool ReplaceEmpty = false;

			if (duplicate)
			{
				ReplaceEmpty = OutShareSettings.DuplicatesReplaceEmpty;
			}
			else
			{
				ReplaceEmpty = OutShareSettings.ConflictsReplaceEmpty;
			}

            // Each field goes through the string rules first, when it has them, and then the
            // general null/recency rules unless an earlier rule hit continue.
            for (int i = 0; i < item_local.Fields.Count; i++)
            {
                // String fields get the empty-value rules. A string field that none of them
                // settles, which happens when local is newer, falls through to the null checks
                // below.
                if (item_local.Fields[i].FieldType == typeof(string))
                {
					// A non-empty server value fills an empty local one, whatever the timestamps.
					// For example, local "" with server "Berlin" gives "Berlin".
					if (ReplaceEmpty && String.IsNullOrEmpty((string)item_local.Fields[i].Value) &&
						!String.IsNullOrEmpty((string)item_server.Fields[i].Value))
					{
						item_local.Fields.Set(item_local.Fields[i].Name, item_server.Fields[i].Value);
						replacedEmpty = true;
						continue;
					}
                       

					// A non-empty local value is kept against an empty server one, even when the
					// server is newer.
					if (ReplaceEmpty && !String.IsNullOrEmpty((string)item_local.Fields[i].Value) &&
						String.IsNullOrEmpty((string)item_server.Fields[i].Value))
					{
						continue;
					}

                    // With the server newer, its string always wins here, even when the two values
                    // are equal.
                    if (latestIsLocal == false)
                    {
                        item_local.Fields.Set(item_local.Fields[i].Name, item_server.Fields[i].Value);
                        replacedEmpty = true;
                        continue;
                    }
                }

				// A null local value takes any non-null server value, even when local is newer. So
				// a null local string is still filled when replace-empty is off.
				if (item_local.Fields[i].Value == null && item_server.Fields[i].Value != null)
                {
                    item_local.Fields.Set(item_local.Fields[i].Name, item_server.Fields[i].Value);
                    replacedEmpty = true;
                }
				else if (item_local.Fields[i].Value != null && item_server.Fields[i].Value == null)
                {
					//Do nothing
                }
                else if (latestIsLocal == false)
                {
                    item_local.Fields.Set(item_local.Fields[i].Name, item_server.Fields[i].Value);
                    replacedEmpty = true;
                }
            }

            // Called after the Fields edits and before the item is saved.
            item_local.InitializeProperties();
          
            try
            {
                // The flag is stored as the text "True" in the item's custom fields before saving.
                item_local.CustomFields[OlItem.PropsChanged] = true.ToString(); 
                item_local.Save();
                // Save or create errors are only logged, so the caller gets the merged item back
                // even when it was not stored.
                item_local.CreateInOutlook();
            }
            catch (Exception ex)
            {
                TSLogger.LogError("SynchronizerApp.ItemMerging::MergeAutomatically", ex);
            }
            
            

            // The same object that came in as item_local, now changed in place.
            return item_local;
        }

        /// <summary>
        /// Applies the user's grid choices to item_local in place. Rows marked for local leave the
        /// field as it is, so only server-marked rows change anything.
        /// </summary>
        OlItem MergeManually(OlItem item_local, OlItem item_server)
        {
            // The row index is independent of the field index: each row is matched to a field by
            // name.
            for (int i = 0; i < dgvConflictValues.Rows.Count; i++)
            {
                // Cast straight to bool, so each row's server cell must hold a bool by now. The
                // constructor and CellValueChanged normally make sure of that.
                if ((bool)dgvConflictValues.Rows[i].Cells[ColUseServer.Name].Value == true)
                {
                    //Find the column name to edit
                    for (int j = 0; j < item_local.Fields.Count; j++)
                    {
                        // The caption in the grid must equal the field's Name. A row whose caption
                        // matches no field changes nothing.
                        if (item_local.Fields[j].Name == (string)dgvConflictValues.Rows[i].Cells[ColField.Name].Value)
                        {
                            // The value comes from the server item at the same index, which
                            // assumes both items have matching field lists. break stops at the
                            // first field with that name.
                            item_local.Fields.Set(item_local.Fields[j].Name, item_server.Fields[j].Value);
                            break;
                        }
                    }
                }
            }

            // As in MergeAutomatically, called after the field edits and before the save.
            item_local.InitializeProperties();
            
            try
            { 
                // The changed-properties flag is stored as "True" before saving.
                item_local.CustomFields[OlItem.PropsChanged] = true.ToString();
                item_local.Save();
            }
            catch (Exception ex)
            {
                TSLogger.LogError("SynchronizerApp.ItemMerging::MergeManually", ex);
                // Rethrown after logging, unlike in MergeAutomatically, so btnMerge_Click reports
                // the error and skips the rest of the merge.
                throw;
            }
            

            return item_local;
        }

               
        //Cancel button
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The result is set before Close so that a modal caller sees Cancel.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Keeps the use-local box (column 1) and use-server box (column 3) of a row opposite to
        /// each other. For example, ticking local sets server to false; that change comes back here
        /// as column 3 and asks for local to be true, which it already is, so SetPartner stops the
        /// loop.
        /// </summary>
        private void dgvConflictValues_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header changes come with a negative row index and have no cells to sync.
            if (e.RowIndex < 0)
            { return; }

            switch (e.ColumnIndex)
            {
                case 1://local column - useLocal         
                    // A null box is first replaced by false, so the bool cast below cannot fail.
                    // That assignment raises this event again, and the partner is then set from
                    // the new false value.
                    if (this.dgvConflictValues[1, e.RowIndex].Value == null)
                    {
                        this.dgvConflictValues[1, e.RowIndex].Value = false;
                    }

                    // The partner always gets the negation, so after any change exactly one of the
                    // two boxes in the row is ticked.
                    SetPartner(3, e.RowIndex, !(bool)this.dgvConflictValues[1, e.RowIndex].Value);
                    break;
                case 3://server column - useServer
                    if (this.dgvConflictValues[3, e.RowIndex].Value == null)
                    {
                        this.dgvConflictValues[3, e.RowIndex].Value = false;
                    }

                    SetPartner(1, e.RowIndex, !(bool)this.dgvConflictValues[3, e.RowIndex].Value);
                    break;
            }
        }

        /// <summary>
        /// Sets the partner box only when its value differs: Mono raises CellValueChanged for an
        /// unchanged value too, and the two boxes would then set each other without end.
        /// </summary>
        private void SetPartner(int column, int row, bool value)
        {
            // A cell that still holds null never equals the bool, so it is always written.
            if (!value.Equals(this.dgvConflictValues[column, row].Value))
                this.dgvConflictValues[column, row].Value = value;
        }

       
        private void dgvConflictValues_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Check box edits are committed at once so that CellValueChanged fires on every click
            // (also joined to CellContentClick: Mono raises no dirty-state change for a check box click).
            // Otherwise it would fire only when the cell loses focus, and the partner box would
            // lag behind.
            this.dgvConflictValues.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Opens the help page about merging duplicate and conflicting items, with this form as
        /// owner.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            OutShareHelp.ShowHelp(this, "OutShare_Synchronizer/How_to_merge_duplicate_conflict_items.htm");
        }
        #endregion
    }   
}
