using System;

namespace TeamServer.Classes.Factory {
	/// <summary>
	/// IDs of the built-in rows of tsDataTypes that the built-in class fields use.
	/// </summary>
	public enum TSDataTypes {
		dtInteger = 1,
		dtText = 2,
		dtDateTime = 3,
		dtImage = 4
	}
}
