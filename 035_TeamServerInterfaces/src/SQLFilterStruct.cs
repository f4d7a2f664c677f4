/*
 * Serializable filter on one class field; FieldName returns ShortFieldName, so the two cannot
 * differ.
 */
using System;
using System.Collections;

namespace TeamServer.Interfaces
{
	[Serializable]
	public struct SQLFilterStruct
	{
		public int		ClassID;
		public string	ShortFieldName;
		public string	FieldName
		{
			get
			{
				return this.ShortFieldName;
			}
		}
		public ArrayList	Operations;
		public ArrayList	Conditions;
	}
}
