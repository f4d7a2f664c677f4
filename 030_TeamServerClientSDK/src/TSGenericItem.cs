using System;
using TeamServer.Client.SDK.DB;
using TeamServer.Classes;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// Base for items; subclasses supply the wrapped item, and every property reads it on each
	/// call.
	/// </summary>
	public abstract class TSGenericItem : TSGenericObject
	{
		#region Private members
		#endregion

		#region Protected members
		protected abstract TSItem GenericItem{get;}

		/// <summary>
		/// Resolved through the abstract GenericItem, so a subclass must not return null before
		/// this is used.
		/// </summary>
		protected override TeamServer.Classes.TSItem GenericObject
		{
			get{ return this.GenericItem.GenItem; }
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Gets or sets Item name.
		/// </summary>
		public string Name
		{
			get{ return this.GenericItem.Name; }
			set{ this.GenericItem.Name = value; }
		}

		/// <summary>
		/// Gets Item ID.
		/// </summary>
		public int ID
		{
			get{ return this.GenericItem.ItemID; }
		}

		/// <summary>
		/// Gets Item Owner ID.
		/// </summary>
		public int Owner
		{
			get{ return this.GenericItem.Owner; }
		}

		/// <summary>
		/// Gets last modifier of the Item.
		/// </summary>
		public int Editor
		{
			get{ return this.GenericItem.Editor; }
		}

		/// <summary>
		/// Gets DateTime of last modification of the Item.
		/// </summary>
		public DateTime DateModified
		{
			get{ return this.GenericItem.DateModified; }
		}

		/// <summary>
		/// Gets Item revision.
		/// </summary>
		public int Revision
		{
			get{ return this.GenericItem.Revision; }
		}
		#endregion

		#region Constructors
		protected TSGenericItem()
		{
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Cancels local changes in properties of the Item.
		/// </summary>
		public void UndoChanges()
		{
			// Discards unsaved changes to the wrapped item only.
			this.GenericItem.UndoChanges();
		}
		#endregion
	}
}
