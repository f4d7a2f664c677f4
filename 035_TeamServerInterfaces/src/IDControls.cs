/*
 * Serializable value types that map an old or source ID to a new one, with a new revision or error
 * texts.
 */
using System;

namespace TeamServer.Interfaces
{
	[Serializable]
	public struct IDPair {
		public	int	OldID;
		public	int	NewID;
		public	int	NewRev;
	}

	[Serializable]
	public struct IDPairLog {
		public	int		StrID;
		public	int		NewID;
		public	string	ConvertError;
		public	string	AcceptError;
	}
}
