// Stand-in for ProfMan, Redemption's MAPI profile manager library, which cannot be had here: the
// profiles are the profile folders of the MAPI store stand-in (Store.cs).
using MapiStore;

namespace ProfMan
{
    public interface Profile
    {
        string Name { get; }
    }

    public interface Profiles
    {
        /// <summary>The profile of that name; MAPI_E_NOT_FOUND when there is none.</summary>
        object this[object Index] { get; }
        Profile Add(string ProfileName, bool DefaultProfile, bool ShowDialog, int ParentWindow);
    }

    public class ProfilesClass : Profiles
    {
        class Named : Profile
        {
            public string Name { get; set; }
        }

        public object this[object Index]
        {
            get
            {
                if (!MapiStore.Profile.Exists((string)Index))
                    throw new System.Runtime.InteropServices.COMException("No such profile.", unchecked((int)0x8004010F));
                return new Named { Name = (string)Index };
            }
        }

        public Profile Add(string ProfileName, bool DefaultProfile, bool ShowDialog, int ParentWindow)
        {
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(MapiStore.Profile.Root, ProfileName));
            return new Named { Name = ProfileName };
        }
    }
}
