// Stand-in for the Redemption library (Dmitry Streblechenko's Outlook/MAPI COM library), which cannot
// be had here. It holds only the types the MOM interop (007) names as property and return types; no
// member of them is called there.
namespace Redemption
{
    public interface RDOMail { }

    public interface RDOAppointmentItem { }

    public interface RDOContactItem { }

    public interface RDOFolder { }

    public interface RDOItems { }

    public interface RDOLink { }

    public interface RDORecipient { }
}
