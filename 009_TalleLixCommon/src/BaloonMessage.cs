namespace TalleLix.Common
{
	/// <summary>
	/// Explicit values keep each notification kind stable when it is passed between the add-in and
	/// the application.
	/// </summary>
	public enum BaloonMessage
	{
		Resend				=	1,
		MainFormClosed		=	2,
		SynchCompleted		=	3,
		SynchStarted		=	4,
		// Names of the same in other programs
		TeamServerResend	=	Resend,
		PreparingToSynchronizeData	=	SynchStarted,
	}
}
