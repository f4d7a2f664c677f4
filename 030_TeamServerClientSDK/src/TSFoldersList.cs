/*
 * Holds the subfolders of one parent TSFolder and ties list changes to folder persistence. Add
 * saves a new folder before listing it, and RemoveAt deletes the folder before taking it out.
 * AddToList and RemoveFromList change only the list. Folders are found by name or by ID through
 * linear scans. The three events are forwarded to a SynchFolderEvents object created for this
 * list.
 */
using System;
using System.Data;
using TeamServer.Classes.Factory;

namespace TeamServer.Client.SDK
{
	public class TSFoldersList : TSBaseList<TSFolder, TSFolder>
	{
		private SynchFolderEvents events;

		internal TSFoldersList(TSFolder parent):base(parent)
		{
			events=new SynchFolderEvents(this);
		}
		
        /// <summary>
        /// Linear scan returning the first folder whose name compares equal, or null.
        /// </summary>
        public virtual new TSFolder this[string name]
        {
            get
            {
                foreach (TSFolder folder in List)
                {
                    if (folder.Name.CompareTo(name) == 0)
                        return folder;
                }
                return null;
            }
        }

        public int IndexOf(string name)
        {
            for (int i = 0; i < List.Count; i++)
            {
                if (((TSFolder)List[i]).Name.CompareTo(name) == 0)
                {
                    return i;
                }
            }
            return -1;
        }


        public int IndexOf(int ID)
        {
            for (int i = 0; i < List.Count; i++)
			{
                // A folder whose ID cannot be read is dropped from the list without deleting it,
                // and the scan carries on.
                try
                {
                    if (((TSFolder)List[i]).ID.CompareTo(ID) == 0)
                    {
                        return i;
                    }
                }
                catch 
                {
                    List.RemoveAt(i);
                }
            }
            return -1;
		}


		public override int IndexOf(TSFolder folder)
		{
			if(folder == null)
			{
				throw new Exception("Folder may not be null.");
			}
			return IndexOf(folder.ID);
		}

		public event SynchFolderEvent OnAdded
		{
			add
			{
				events.OnAdded+=value;
			}
			remove
			{
				events.OnAdded-=value;
			}
		}
		public event SynchFolderEvent OnDeleted
		{
			add
			{
				events.OnDeleted+=value;
			}
			remove
			{
				events.OnDeleted-=value;
			}
		}
		public event SynchFoldersEvent OnModified
		{
			add
			{
				events.OnModified += value;
			}
			remove
			{
				events.OnModified -= value;
			}
		}

		public void ReleaseEvents()
		{
			events.ReleaseEvents();
		}

		public TSFolder Add(string name)
		{
		    // Names must be unique among siblings; a duplicate throws DuplicateNameException
		    // before anything is created.
		    if (this[name] != null)
			{
				throw new DuplicateNameException("Folder already contains a subfolder with given name.");
			}
			TSFolder folder=TSFolder.CreateFolder(new object[]{name, this.Parent});
			return this.Add(folder);
		}

		protected internal override TSFolder Add(TSFolder folder)
        {
			// The folder is saved before it joins the list, and it takes the parent's item field
			// set when the parent has one.
			folder.Save();
			if(this.parent.itemFieldsArray!=null)
			{
				folder.SetItemFields(this.parent.itemFieldsArray);
			}
			List.Add(folder);
			return folder;
		}

		internal void AddToList(TSFolder folder)
		{
			List.Add(folder);
		}

		public void Remove(string name)
		{
			int index=IndexOf(name);
			if(index>=0 && index < List.Count)
			{
				RemoveAt(index);
			}
		}

		public override void Remove(TSFolder folder)
		{
			int index=IndexOf(folder);
			if(index>=0 && index < List.Count)
			{
				RemoveAt(index);
			}
			
		}


		/// <summary>
		/// Delete runs first, so if it throws, the folder stays in the list.
		/// </summary>
		public override void RemoveAt(int index)
		{
			TSFolder folder=(TSFolder)List[index];
			folder.Delete();
			List.RemoveAt(index);

			folder = null;			
		}

		internal void RemoveFromList(TSFolder folder)
		{
			if(List.Contains(folder))
				List.Remove(folder);
		}

		public TSFolder GetByID(int id)
		{
			int index = IndexOf(id);
			if(index == -1)
			{
				return null;
			}
			return this[index];
		}
	}
}
