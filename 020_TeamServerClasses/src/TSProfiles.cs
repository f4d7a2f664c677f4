/*
 * Declares a column descriptor struct and recurrence interval kinds, hourly through yearly.
 */
using System;

namespace TeamServer.Classes
{
	public struct IdType {
		public Int32  Id;
		public Type  ColType;
		public string sLength;
	}


	public enum ReccurenceTypes
	{
		Hourly=0,
		Daily,
		Weekly,
		Monthly,
		Yearly
	}
}
