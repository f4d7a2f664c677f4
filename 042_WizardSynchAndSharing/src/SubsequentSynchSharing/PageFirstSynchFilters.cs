/*
 * Wizard page where the user sets, for each kind of folder, how far back the first synchronization
 * reaches: older e-mail and calendar items and completed tasks can be left out. When the page is
 * shown it walks the shared folder tree and enables only the panels for kinds that have a checked
 * folder not yet synchronized. On Next it builds one filter per kind from the controls, attaches
 * it to each matching checked folder, and points the wizard at the sharing page. In trial mode the
 * checkboxes are locked on and the day count is capped at the trial default.
 */
using System;
using Wizard;
using System.Windows.Forms;
using TeamServer.Client.OutlookItems.OlFilters.FirstSynch;

using TeamServer.Logger;
using OutShare.OlItems.Common;
using TalleLix.SDK;
using TalleLix.Common;
using TreeNodeTag = TalleLix.SDK.OlFolderTree.TreeNodeTag;



namespace WizardSynchAndSharing.SubsequentSynchSharing
{
	/// <summary>
	/// Summary description for PageFirstSynchFilters.
	/// </summary>
	public class PageFirstSynchFilters : WizardLargePage
	{
		/// <summary>
		/// Page the wizard moves to after this one; created once in the constructor and reused on
		/// every Next.
		/// </summary>
		private WizardPage page4_custom;
		/// <summary>
		/// Value returned by NextPage; it stays null until BeforeNext gets past attaching the
		/// filters, so before that the wizard has no next page.
		/// </summary>
		private WizardPage _next;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cBox_Calendar;
		private System.Windows.Forms.PictureBox pict_Calendar;
		private System.Windows.Forms.Label labelCurrentFolder;
		private System.Windows.Forms.CheckBox chBox_Calendar;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox cBox_Email;
		private System.Windows.Forms.PictureBox pict_Email;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.CheckBox chBox_Email;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.PictureBox pict_Task;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.CheckBox chBox_Task;
		private System.Windows.Forms.Panel panel_Tasks;
		private System.Windows.Forms.Panel panel_Mail;
		private System.Windows.Forms.Panel panel_Calendar;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Label labelTrial;


		/// <summary>
		/// The three filters are built fresh on each Next. One instance of each is shared by all
		/// folders of its kind, so a later change to it would affect every folder it was attached
		/// to.
		/// </summary>
		private FirstSynchFilter Email;
		private FirstSynchFilter Calendar;
		private FirstSynchFilter Task;

		/// <summary>
		/// Read once in the constructor; every trial restriction on this page branches on it.
		/// </summary>
		private bool isTrial = false;

		/// <summary>
		/// Collects flags during a tree walk; reset to None at the start of each activation so that
		/// kinds checked on an earlier visit do not linger.
		/// </summary>
		private CheckedFolderTypes typesOfFolders_Checked = CheckedFolderTypes.None;
		/// <summary>
		/// Flags combine with bitwise OR. For example, a checked mail folder and a checked task
		/// folder give Mail | Task = 0x0006, which enables two panels.
		/// </summary>
		[FlagsAttribute]
		public enum CheckedFolderTypes
		{
			/// <summary>
			/// No
			/// </summary>
			None = 0,
			/// <summary>
			/// Calendar
			/// </summary>
			Calendar = 0x0001,
			/// <summary>
			/// Task
			/// </summary>
			Task = 0x0002,
			/// <summary>
			/// Mail
			/// </summary>
			Mail = 0x0004
		}

		public PageFirstSynchFilters()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Next leads to this instance once the filters have been attached.
			page4_custom = new WizardSynchAndSharing.FirstSynchSharing.Page2_BeforeSharing();
		
			// The designer code leaves all checkboxes ticked and labelTrial hidden; in trial mode
			// the label is shown and both day combos start at the trial default. isTrial is set
			// before the combos change, so their SelectedIndexChanged handler already applies the
			// trial cap.
			isTrial = AboutForm.IsTrial;
			if (isTrial)
			{
				labelTrial.Visible = isTrial;
				// IndexOf matches the day count, as a string, against the list items; if the value
				// is not among them it returns -1 and the combo shows no selection.
				cBox_Email.SelectedIndex    = cBox_Email.Items.IndexOf(FirstSynchFilter.DefaultDaysInTrial.ToString());
				cBox_Calendar.SelectedIndex = cBox_Calendar.Items.IndexOf(FirstSynchFilter.DefaultDaysInTrial.ToString());
				chBox_Email.Checked = true;
				chBox_Calendar.Checked = true;
				chBox_Task.Checked = true;
			}
			else
			{
				// Full version: each combo starts at its own default day count, and the checkboxes
				// keep the ticked state set by the designer code.
				cBox_Email.SelectedIndex    = cBox_Email.Items.IndexOf(FirstSynchFilter.DefaultDaysEmail.ToString());
				cBox_Calendar.SelectedIndex = cBox_Calendar.Items.IndexOf(FirstSynchFilter.DefaultDaysCalendar.ToString());
			}
		}

		




		#region public  override bool BeforeNext ()
		/// <summary>
		/// Builds the three filters from the current control values and attaches them to the
		/// checked folders in the shared tree. It returns true whether or not that succeeds, so the
		/// wizard moves on. Any exception is logged, and if it happens before _next is set,
		/// NextPage keeps its earlier value.
		/// </summary>
		public  override bool BeforeNext ()
		{		
			// The base result is not used; this method's own return value decides.
			base.BeforeNext();
			try
			{
				//------------------------------------------------
				Email       = new FirstSynchFilter();
				Calendar    = new FirstSynchFilter();
				Task        = new FirstSynchFilter();
				//---
				Email.DontSynchronize		= chBox_Email.Checked;
				// DontSynchronize takes the ticked state directly, matching the checkbox text "Do
				// not synchronize ...". The combos hold strings, so Convert.ToInt32 turns the
				// selected item into the day count: for "14", Days becomes 14.
				Email.Days					= Convert.ToInt32(cBox_Email.SelectedItem);
				
				Calendar.DontSynchronize	= chBox_Calendar.Checked;
				Calendar.Days				= Convert.ToInt32(cBox_Calendar.SelectedItem);

				// Task filters carry no day count; only the checkbox for completed tasks is
				// copied.
				Task.DontSynchronize		= chBox_Task.Checked;

				// The limits are applied again here, even though the handlers already cap the
				// combos and lock the checkboxes, so the filters obey trial limits whatever state
				// the controls are in. With a trial default of D, a selection of 365 (above D)
				// becomes D, and a selection at or below D is kept.
				if(isTrial)
				{
					if (Email.Days > FirstSynchFilter.DefaultDaysInTrial)
					{
						Email.Days = FirstSynchFilter.DefaultDaysInTrial;
					}
					if (Calendar.Days > FirstSynchFilter.DefaultDaysInTrial)
					{
						Calendar.Days = FirstSynchFilter.DefaultDaysInTrial;
					}
					// In trial mode all three kinds are filtered regardless of the checkboxes.
					Calendar.DontSynchronize = Email.DontSynchronize = Task.DontSynchronize = true;
				}

				//------------------------------------------------
				SetFirstSynchFilters(StaticOlFolderTree.TreeView.ReturnNode(0));
				_next = page4_custom;
			}
			catch (Exception e)
			{
				// Exceptions, such as those from a null shared tree, are logged instead of passed
				// on.
				TSLogger.LogError("WizardSynchAndSharing.SubsequentSynchSharing::PageFirstSynchFilters::BeforeNext", e);
			}
			return true;
		}
		#endregion

		#region private void SetFirstSynchFilters (TreeNode treeNode)
		/// <summary>
		/// Recursively visits every descendant of treeNode, depth first. A folder gets a filter
		/// only if it is checked and its tag says it has not been synchronized; already
		/// synchronized folders keep whatever filter they had. Children are visited even when their
		/// parent is skipped, so a checked subfolder under an unchecked folder still gets its
		/// filter. Every tag is cast to TreeNodeTag, so a node carrying another tag type would
		/// throw.
		/// </summary>
		private void SetFirstSynchFilters (TreeNode treeNode)
		{
			foreach (TreeNode node in treeNode.Nodes)
			{
//				- check is node already syncronized
//					- if yes do nothing
//					- if not check the node is checked
//						- if node checked set firstsynchfilter
//						- if node  not  checked do not set firstsynchfilter	

				if (node.Checked && 
					!((TreeNodeTag)node.Tag).alreadySynchronized)
				{
					// Calendar folders take the Calendar filter; contact and document folders get
					// none, and kinds not listed are left untouched.
					switch (((TreeNodeTag)node.Tag).folderType)
					{
						case OlFolderType.IPM_APPOINTMENT:
						{
							((TreeNodeTag)node.Tag).folderInfo.FirstSynchFilter = Calendar;
							break;
						}
						case OlFolderType.IPM_CONTACT:
						{
							break;
						}
						case OlFolderType.IPM_DOCUMENT:
						{
							break;
						}
						case OlFolderType.IPM_JOURNAL:
						// Journal, note, mail and post folders all share the Email filter.
						case OlFolderType.IPM_NOTE:
						case OlFolderType.IPM_MAIL:
						case OlFolderType.IPM_POST:
						{
							((TreeNodeTag)node.Tag).folderInfo.FirstSynchFilter = Email;
							break;
						}
						case OlFolderType.IPM_TASK:
						{
							((TreeNodeTag)node.Tag).folderInfo.FirstSynchFilter = Task;
							break;
						}
					}
				}
				// Recursion happens for every node with children, independent of the checked test
				// above.
				if (node.Nodes.Count > 0)
				{
					SetFirstSynchFilters(node);
				}
			}
		}
		#endregion

		#region private void TypeOfFoldersChecked (TreeNode node)
		/// <summary>
		/// Uses the same walk and the same checked-and-not-synchronized test as
		/// SetFirstSynchFilters, but instead of attaching filters it ORs the kind of each
		/// qualifying folder into typesOfFolders_Checked. The caller must reset the field first,
		/// because this method only adds flags. For example, a tree with a checked mail folder and
		/// a checked calendar folder ends with Mail | Calendar = 0x0005.
		/// </summary>
		private void TypeOfFoldersChecked (TreeNode node)
		{
			foreach (TreeNode childNode in node.Nodes)
			{
				if (childNode.Checked && 
					!((TreeNodeTag)childNode.Tag).alreadySynchronized)
				{
					// The grouping matches SetFirstSynchFilters: journal, note, mail and post
					// count as Mail, while contact and document set nothing.
					switch (((TreeNodeTag)childNode.Tag).folderType)
					{
						case OlFolderType.IPM_APPOINTMENT:
						{						
							if ((typesOfFolders_Checked & CheckedFolderTypes.Calendar) == CheckedFolderTypes.Calendar)
								break;

							typesOfFolders_Checked |= CheckedFolderTypes.Calendar;
							break;
						}
						case OlFolderType.IPM_CONTACT:
						{
							break;
						}
						case OlFolderType.IPM_DOCUMENT:
						{
							break;
						}
						case OlFolderType.IPM_JOURNAL:
						case OlFolderType.IPM_NOTE:
						case OlFolderType.IPM_MAIL:
						case OlFolderType.IPM_POST:
						{
							if ((typesOfFolders_Checked & CheckedFolderTypes.Mail) == CheckedFolderTypes.Mail)
								break;

							typesOfFolders_Checked |= CheckedFolderTypes.Mail;
							break;
						}
						case OlFolderType.IPM_TASK:
						{
							if ((typesOfFolders_Checked & CheckedFolderTypes.Task) == CheckedFolderTypes.Task)
								break;

							typesOfFolders_Checked |= CheckedFolderTypes.Task;
							break;
						}
					}
				}

				if (childNode.Nodes.Count > 0)
				{
					TypeOfFoldersChecked(childNode);
				}
			}
		}
		#endregion

		
		#region protected override void BeforeActivate ()
		/// <summary>
		/// Runs each time the page is shown, so the panels follow any change the user made to the
		/// folder checks on an earlier page. It relies on StaticOlFolderTree.TreeView having been
		/// built, and there is no exception handling here.
		/// </summary>
		protected override void BeforeActivate ()
		{
			base.BeforeActivate ();
			//-------------------------------------------------------
			typesOfFolders_Checked = CheckedFolderTypes.None;
			// The flags were reset just above; this walk now refills them from the current tree.
			TypeOfFoldersChecked((TreeNode) StaticOlFolderTree.TreeView.ReturnNode(0));
			//-------------------------------------------------------			
			panel_Mail.Enabled	    = (typesOfFolders_Checked & CheckedFolderTypes.Mail)	== CheckedFolderTypes.Mail;
			// A disabled panel disables its checkbox and combo, but BeforeNext still reads their
			// values and builds all three filters; the filter for a kind with no qualifying folder
			// is simply attached nowhere.
			panel_Calendar.Enabled	= (typesOfFolders_Checked & CheckedFolderTypes.Calendar)== CheckedFolderTypes.Calendar;
			panel_Tasks.Enabled	    = (typesOfFolders_Checked & CheckedFolderTypes.Task)	== CheckedFolderTypes.Task;
		}
		#endregion	

		#region public override WizardPage NextPage
		/// <summary>
		/// Returns whatever BeforeNext last assigned; null before the first successful Next.
		/// </summary>
		public override WizardPage NextPage
		{
			get
			{
				//----------------------------------------------------
				return _next;
			}
		}
		#endregion

		#region public override bool IsLastPage
		/// <summary>
		/// This page never ends the wizard; the sharing page follows it.
		/// </summary>
		public override bool IsLastPage
		{
			get
			{
				//----------------------------------------------------
				return false;
			}
		}
		#endregion	
		
		/// <summary>
		/// In trial mode unticking is undone. The handler detaches itself, re-ticks the box and
		/// reattaches, so that setting Checked does not call it again. It then clears any tooltip
		/// still showing and displays the trial warning for 3000 ms.
		/// </summary>
		private void chBox_Email_CheckedChanged (object sender, EventArgs e)
		{
			if (isTrial)
			{   
				chBox_Email.CheckedChanged -= new EventHandler(chBox_Email_CheckedChanged);
				chBox_Email.Checked = true;
				toolTip.RemoveAll();
				toolTip.Show(StaticOlFolderTree.WRN_TRIAL_TURNOFFFILTER, chBox_Email, 3000 );
				chBox_Email.CheckedChanged += new EventHandler(chBox_Email_CheckedChanged);
			}
			// The day combo is usable only while its checkbox is ticked; in trial mode the box is
			// re-ticked above, so the combo stays enabled.
			cBox_Email.Enabled = chBox_Email.Checked;			
		}

		private void chBox_Calendar_CheckedChanged (object sender, EventArgs e)
		{
			if (isTrial)
			{   
				chBox_Calendar.CheckedChanged -= new EventHandler(chBox_Calendar_CheckedChanged);
				chBox_Calendar.Checked = true;
				toolTip.RemoveAll();
				toolTip.Show(StaticOlFolderTree.WRN_TRIAL_TURNOFFFILTER, chBox_Calendar, 3000 );
				chBox_Calendar.CheckedChanged += new EventHandler(chBox_Calendar_CheckedChanged);
			}
			cBox_Calendar.Enabled = chBox_Calendar.Checked;
		}

		/// <summary>
		/// Same trial lock as for e-mail; there is no combo to enable, since task filters have no
		/// day count.
		/// </summary>
		private void chBox_Task_CheckedChanged (object sender, EventArgs e)
		{
			if (isTrial)
			{   
				chBox_Task.CheckedChanged -= new EventHandler(chBox_Task_CheckedChanged);
				chBox_Task.Checked = true;
				toolTip.RemoveAll();
				toolTip.Show(StaticOlFolderTree.WRN_TRIAL_TURNOFFFILTER, chBox_Task, 3000 );
				chBox_Task.CheckedChanged += new EventHandler(chBox_Task_CheckedChanged);
			}
		}

		#region protected override void OnClose ()
		/// <summary>
		/// Releases the shared tree's MAPI folders and sets StaticOlFolderTree.TreeView to null, so
		/// the tree must be rebuilt with InitializeTree before any page uses it again.
		/// </summary>
		protected override void OnClose ()
		{
			base.OnClose ();
			//------------------------------------------------------
			StaticOlFolderTree.ReleaseMapiFoldersInTree();
			//------------------------------------------------------
		}
		#endregion	

		/// <summary>
		/// Attached to both day combos and works only through sender, so it serves e-mail and
		/// calendar alike. In trial mode a choice above the trial default is reset to that default.
		/// Setting SelectedIndex raises this event again, but the new value is no longer above the
		/// limit, so the nested call does nothing. For example, with a trial default of D below
		/// 365, picking 365 jumps back to D and shows the limit message.
		/// </summary>
		private void cBox_Email_SelectedIndexChanged (object sender, EventArgs e)
		{
			if (isTrial)
			{
				if (Convert.ToInt32(((ComboBox)sender).SelectedItem) > FirstSynchFilter.DefaultDaysInTrial)
				{
					((ComboBox)sender).SelectedIndex = ((ComboBox)sender).Items.IndexOf(FirstSynchFilter.DefaultDaysInTrial.ToString());
					toolTip.RemoveAll();
					toolTip.Show(string.Format(StaticOlFolderTree.WRN_TRIAL_FILTERMAXDAYS, FirstSynchFilter.DefaultDaysInTrial.ToString()), (ComboBox)sender, 3000 );
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// components owns the tooltip, so disposing the container also disposes the tooltip.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Designer-built layout: three panels stacked at y 107 (mail), 165 (calendar) and 223
		/// (tasks), each 58 pixels high, whose Enabled state BeforeActivate toggles.
		/// </summary>
		private void InitializeComponent ()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageFirstSynchFilters));
			label1 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			cBox_Calendar = new System.Windows.Forms.ComboBox();
			pict_Calendar = new System.Windows.Forms.PictureBox();
			labelCurrentFolder = new System.Windows.Forms.Label();
			chBox_Calendar = new System.Windows.Forms.CheckBox();
			label3 = new System.Windows.Forms.Label();
			label4 = new System.Windows.Forms.Label();
			label5 = new System.Windows.Forms.Label();
			cBox_Email = new System.Windows.Forms.ComboBox();
			pict_Email = new System.Windows.Forms.PictureBox();
			label6 = new System.Windows.Forms.Label();
			chBox_Email = new System.Windows.Forms.CheckBox();
			label7 = new System.Windows.Forms.Label();
			pict_Task = new System.Windows.Forms.PictureBox();
			label9 = new System.Windows.Forms.Label();
			chBox_Task = new System.Windows.Forms.CheckBox();
			panel_Tasks = new System.Windows.Forms.Panel();
			panel_Mail = new System.Windows.Forms.Panel();
			panel_Calendar = new System.Windows.Forms.Panel();
			label8 = new System.Windows.Forms.Label();
			groupBox4 = new System.Windows.Forms.GroupBox();
			toolTip = new System.Windows.Forms.ToolTip(components);
			labelTrial = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(pict_Calendar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pict_Email)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pict_Task)).BeginInit();
			panel_Tasks.SuspendLayout();
			panel_Mail.SuspendLayout();
			panel_Calendar.SuspendLayout();
			SuspendLayout();
			// 
			// label1
			// 
			label1.Location = new System.Drawing.Point(11, 42);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(453, 62);
			label1.TabIndex = 12;
			label1.Text = resources.GetString("label1.Text");
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(429, 25);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(29, 13);
			label2.TabIndex = 18;
			label2.Text = "days";
			// 
			// cBox_Calendar
			// 
			cBox_Calendar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cBox_Calendar.FormattingEnabled = true;
			// Day counts are stored as strings, and the constructor and handlers look them up with
			// IndexOf on a number's ToString, so the items must stay plain digits.
			cBox_Calendar.Items.AddRange(new object[] {
				"1",
				"3",
				"7",
				"14",
				"30",
				"60",
				"90",
				"365"});
			cBox_Calendar.Location = new System.Drawing.Point(366, 22);
			cBox_Calendar.Name = "cBox_Calendar";
			cBox_Calendar.Size = new System.Drawing.Size(54, 21);
			cBox_Calendar.TabIndex = 17;
			// The calendar combo reuses the e-mail handler, which works because that handler acts
			// only on sender.
			cBox_Calendar.SelectedIndexChanged += new System.EventHandler(cBox_Email_SelectedIndexChanged);
			// 
			// pict_Calendar
			// 
			pict_Calendar.Image = ((System.Drawing.Image)(resources.GetObject("pict_Calendar.Image")));
			pict_Calendar.Location = new System.Drawing.Point(32, 20);
			pict_Calendar.Name = "pict_Calendar";
			pict_Calendar.Size = new System.Drawing.Size(32, 32);
			pict_Calendar.TabIndex = 16;
			pict_Calendar.TabStop = false;
			// 
			// labelCurrentFolder
			// 
			labelCurrentFolder.ForeColor = System.Drawing.SystemColors.HotTrack;
			labelCurrentFolder.Location = new System.Drawing.Point(11, 3);
			labelCurrentFolder.Name = "labelCurrentFolder";
			labelCurrentFolder.Size = new System.Drawing.Size(89, 20);
			labelCurrentFolder.TabIndex = 15;
			labelCurrentFolder.Text = "Calendar folders";
			// 
			// chBox_Calendar
			// 
			chBox_Calendar.Checked = true;
			// The checkboxes start ticked here, before their handlers are attached below, so no
			// CheckedChanged fires during construction.
			chBox_Calendar.CheckState = System.Windows.Forms.CheckState.Checked;
			chBox_Calendar.Location = new System.Drawing.Point(90, 18);
			chBox_Calendar.Name = "chBox_Calendar";
			chBox_Calendar.Size = new System.Drawing.Size(273, 33);
			chBox_Calendar.TabIndex = 14;
			chBox_Calendar.Text = "Do not synchronize past Calendar items that are older than ";
			chBox_Calendar.CheckedChanged += new System.EventHandler(chBox_Calendar_CheckedChanged);
			// 
			// label3
			// 
			label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			label3.Location = new System.Drawing.Point(103, 10);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(380, 2);
			label3.TabIndex = 19;
			// 
			// label4
			// 
			label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			label4.Location = new System.Drawing.Point(90, 8);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(393, 2);
			label4.TabIndex = 25;
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Location = new System.Drawing.Point(429, 25);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(56, 13);
			label5.TabIndex = 24;
			label5.Text = "day(s) ago";
			// 
			// cBox_Email
			// 
			cBox_Email.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cBox_Email.FormattingEnabled = true;
			cBox_Email.Items.AddRange(new object[] {
				"1",
				"3",
				"7",
				"14",
				"30",
				"60",
				"90",
				"365"});
			cBox_Email.Location = new System.Drawing.Point(366, 22);
			cBox_Email.Name = "cBox_Email";
			cBox_Email.Size = new System.Drawing.Size(54, 21);
			cBox_Email.TabIndex = 23;
			cBox_Email.SelectedIndexChanged += new System.EventHandler(cBox_Email_SelectedIndexChanged);
			// 
			// pict_Email
			// 
			pict_Email.Image = ((System.Drawing.Image)(resources.GetObject("pict_Email.Image")));
			pict_Email.Location = new System.Drawing.Point(32, 22);
			pict_Email.Name = "pict_Email";
			pict_Email.Size = new System.Drawing.Size(32, 32);
			pict_Email.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			pict_Email.TabIndex = 22;
			pict_Email.TabStop = false;
			// 
			// label6
			// 
			label6.ForeColor = System.Drawing.SystemColors.HotTrack;
			label6.Location = new System.Drawing.Point(11, 1);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(81, 18);
			label6.TabIndex = 21;
			label6.Text = "E-mail folders";
			// 
			// chBox_Email
			// 
			chBox_Email.Checked = true;
			chBox_Email.CheckState = System.Windows.Forms.CheckState.Checked;
			chBox_Email.Location = new System.Drawing.Point(90, 18);
			chBox_Email.Name = "chBox_Email";
			chBox_Email.Size = new System.Drawing.Size(273, 33);
			chBox_Email.TabIndex = 20;
			chBox_Email.Text = "Do not synchronize e-mail messages modified earlier than";
			chBox_Email.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			chBox_Email.CheckedChanged += new System.EventHandler(chBox_Email_CheckedChanged);
			// 
			// label7
			// 
			label7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			label7.Location = new System.Drawing.Point(90, 10);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(393, 2);
			label7.TabIndex = 31;
			// 
			// pict_Task
			// 
			pict_Task.Image = ((System.Drawing.Image)(resources.GetObject("pict_Task.Image")));
			pict_Task.Location = new System.Drawing.Point(32, 23);
			pict_Task.Name = "pict_Task";
			pict_Task.Size = new System.Drawing.Size(32, 32);
			pict_Task.TabIndex = 28;
			pict_Task.TabStop = false;
			// 
			// label9
			// 
			label9.ForeColor = System.Drawing.SystemColors.HotTrack;
			label9.Location = new System.Drawing.Point(11, 3);
			label9.Name = "label9";
			label9.Size = new System.Drawing.Size(72, 20);
			label9.TabIndex = 27;
			label9.Text = "Task folders";
			// 
			// chBox_Task
			// 
			chBox_Task.AutoSize = true;
			chBox_Task.Checked = true;
			chBox_Task.CheckState = System.Windows.Forms.CheckState.Checked;
			chBox_Task.Location = new System.Drawing.Point(90, 29);
			chBox_Task.Name = "chBox_Task";
			chBox_Task.Size = new System.Drawing.Size(283, 17);
			chBox_Task.TabIndex = 26;
			chBox_Task.Text = "Do not synchronize tasks whose status is \"Completed\"";
			chBox_Task.CheckedChanged += new System.EventHandler(chBox_Task_CheckedChanged);
			// 
			// panel_Tasks
			// 
			panel_Tasks.Controls.Add(label7);
			panel_Tasks.Controls.Add(label9);
			panel_Tasks.Controls.Add(chBox_Task);
			panel_Tasks.Controls.Add(pict_Task);
			panel_Tasks.Location = new System.Drawing.Point(0, 223);
			panel_Tasks.Name = "panel_Tasks";
			panel_Tasks.Size = new System.Drawing.Size(496, 58);
			panel_Tasks.TabIndex = 32;
			// 
			// panel_Mail
			// 
			panel_Mail.Controls.Add(label4);
			panel_Mail.Controls.Add(label6);
			panel_Mail.Controls.Add(chBox_Email);
			panel_Mail.Controls.Add(pict_Email);
			panel_Mail.Controls.Add(cBox_Email);
			panel_Mail.Controls.Add(label5);
			panel_Mail.Location = new System.Drawing.Point(0, 107);
			panel_Mail.Name = "panel_Mail";
			panel_Mail.Size = new System.Drawing.Size(496, 58);
			panel_Mail.TabIndex = 33;
			// 
			// panel_Calendar
			// 
			panel_Calendar.Controls.Add(label3);
			panel_Calendar.Controls.Add(labelCurrentFolder);
			panel_Calendar.Controls.Add(chBox_Calendar);
			panel_Calendar.Controls.Add(pict_Calendar);
			panel_Calendar.Controls.Add(cBox_Calendar);
			panel_Calendar.Controls.Add(label2);
			panel_Calendar.Location = new System.Drawing.Point(0, 165);
			panel_Calendar.Name = "panel_Calendar";
			panel_Calendar.Size = new System.Drawing.Size(496, 58);
			panel_Calendar.TabIndex = 34;
			// 
			// label8
			// 
			label8.AutoSize = true;
			label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			label8.Location = new System.Drawing.Point(10, 8);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(233, 20);
			label8.TabIndex = 12;
			label8.Text = "First Synchronization Filters";
			// 
			// groupBox4
			// 
			groupBox4.Location = new System.Drawing.Point(0, 34);
			groupBox4.Name = "groupBox4";
			groupBox4.Size = new System.Drawing.Size(528, 2);
			groupBox4.TabIndex = 35;
			groupBox4.TabStop = false;
			// 
			// labelTrial
			// 
			labelTrial.AutoSize = true;
			labelTrial.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			labelTrial.ForeColor = System.Drawing.Color.Red;
			labelTrial.Location = new System.Drawing.Point(360, 91);
			labelTrial.Name = "labelTrial";
			labelTrial.Size = new System.Drawing.Size(123, 13);
			labelTrial.TabIndex = 36;
			labelTrial.Text = "This is Trial Version.";
			// Hidden by default; the constructor shows it in trial mode.
			labelTrial.Visible = false;
			// 
			// PageFirstSynchFilters
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(labelTrial);
			Controls.Add(groupBox4);
			Controls.Add(label8);
			Controls.Add(panel_Calendar);
			Controls.Add(panel_Mail);
			Controls.Add(panel_Tasks);
			Controls.Add(label1);
			Name = "PageFirstSynchFilters";
			((System.ComponentModel.ISupportInitialize)(pict_Calendar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(pict_Email)).EndInit();
			((System.ComponentModel.ISupportInitialize)(pict_Task)).EndInit();
			panel_Tasks.ResumeLayout(false);
			panel_Tasks.PerformLayout();
			panel_Mail.ResumeLayout(false);
			panel_Mail.PerformLayout();
			panel_Calendar.ResumeLayout(false);
			panel_Calendar.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
}
