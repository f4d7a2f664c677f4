/*
 * Models an update package as a file item of the Update class placed under a parent item. It adds
 * row fields for the application id, version, install type, runnable program and description. Save
 * refuses to add a package when the adapter reports an existing item with the same parent, name
 * and class.
 */
namespace TeamServer.Classes
{
	using System;
	using System.Data;
	using TeamServer.Classes;
	using TeamServer.Configuration;

	public class TSUpdate:TSFile
	{
		/// <summary>
		/// Sets the parent and switches ClassID, so adapters are looked up for the Update class.
		/// </summary>
		public TSUpdate(int parent) : base()
		{
			this.parentID = parent;
			this.ClassID = (int)TeamServer.Configuration.Class.Update;
		}

		#region Properties
		public Guid appGuid
		{
			get
			{
				// Stored as text and parsed into a Guid on each read.
				return new Guid((string)this.get_property(CurrentRow,"appGuid"));				
			}
		}
		public string Version
		{
			get
			{
				return  (string)this.get_property (CurrentRow,"versionInfo");
			}
			set
			{
                // Splits at the first dot: the part before it goes to versionAfter as a number,
                // the part after it to subVersion, and versionInfo keeps the whole value. For
                // example, '3.12' stores '3.12', '12' and 3, '.5' stores '0.5', '5' and 0, and '7'
                // stores '7', '' and 0. A non-numeric prefix such as 'a.1' makes Convert.ToInt32
                // throw.
                int versionAfter = 0;
                string versionMain;
                string versionSub;

                string ss = value;
                string t0 = "";
                int ind = ss.IndexOf('.');

                if (ind == 0)
                {
                    t0 = ss.Substring(1);
                    ss = "0" + ss;
                }
                else if (ind > 0)
                {
                    versionAfter = System.Convert.ToInt32(ss.Substring(0, ind));
                    t0 = ss.Substring(ind + 1);
                }
                versionMain = ss;
                versionSub = t0;
				this.set_property(CurrentRow,"versionInfo",versionMain);
                this.set_property(CurrentRow, "subVersion", versionSub);
				this.set_property(CurrentRow,"versionAfter",versionAfter);
			}
		}

		/// <summary>
		/// Install Method 
		/// if Type is Autoupdate
		/// Then this value would indicate the control type type
		/// Example: Update PPM during upgrade
		/// </summary>
		public int InstallType
		{
			get
			{
				return (int)this.get_property (CurrentRow,"installType");
			}
			set
			{
				this.set_property(CurrentRow,"installType",value);
			}
		}

		/// <summary>
		/// Return the Runnable program of the update
		/// </summary>
		public string Runnable
		{
			get
			{
				object oRunnable = this.get_property(CurrentRow,"runnable");
				if(oRunnable != null)
					return (string)oRunnable;
				else
					return null;
			}
			set
			{
				this.set_property(CurrentRow,"runnable",value);
			}
		}
		public string Description
		{
			get
			{
				object description = this.get_property(CurrentRow,"RevComment");
				if(description != null)
					return (string)description;
				else
					return null;
			}
			set
			{
				this.set_property(CurrentRow,"RevComment",value);
			}
		}
		#endregion
		#region Override
		/// <summary>
		/// Save the current value, if the install already exist, tell the caller
		/// </summary>
		public override void Save()
		{
			if(CurrentRow.RowState == DataRowState.Added)
			{
				// Only new rows are checked. A nonzero result from Exists for the same parent,
				// name and class stops the insert before any upload.
				if(this.DataAdapter.Exists (this.ParentID,this.ItemName,this.ClassID) !=0)
				{
					throw new Exception ("The install of this version already exists\\r\\nThe generated file should have Update InstallType to register update of the versions");
				}
			}
			base.Save ();
		}
		#endregion
	}
}
