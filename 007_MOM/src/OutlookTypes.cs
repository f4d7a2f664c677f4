namespace MOM
{
    using System.Runtime.InteropServices;

    // Outlook and Office objects that MOM's interfaces name only in members nothing here calls
    // (Application.Explorers/FeatureInstall, item.Actions/FormDescription/Conflicts, ...).
    // They carry no members; their IIDs are not in this code, so these are new ones.
    [ComImport, Guid("DD9BA11C-8AAF-5F25-BFAD-C19C723B9C32")]
    public interface Actions
    {
    }

    [ComImport, Guid("F6843ABE-B4B2-5688-B96A-C0F8EBF499BC")]
    public interface FormDescription
    {
    }

    [ComImport, Guid("BC395446-FC67-51E1-8FF7-280E503A625A")]
    public interface Conflicts
    {
    }

    [ComImport, Guid("19DC2490-9BAF-5745-BD92-31E591CE2920")]
    public interface View
    {
    }

    [ComImport, Guid("6EBDD945-F92B-5591-9DF3-C244F0DDAC42")]
    public interface Explorers
    {
    }

    [ComImport, Guid("E92977CC-C7F9-5DBE-812A-D6EB829A5333")]
    public interface Inspectors
    {
    }

    [ComImport, Guid("2C6FECB8-89C9-5EEB-A4C2-628EA822947E")]
    public interface SyncObjects
    {
    }

    [ComImport, Guid("70B12379-B6B7-5E00-8BB9-D439A7679376")]
    public interface PropertyPages
    {
    }

    [ComImport, Guid("96EEAC61-8B65-5833-900E-F899F505C786")]
    public interface Assistant
    {
    }

    [ComImport, Guid("D35DECEC-6C37-5F12-BEF5-EA78B030F738")]
    public interface COMAddIns
    {
    }

    [ComImport, Guid("EC4C4B48-6B73-5EF8-9860-F2389011595C")]
    public interface AnswerWizard
    {
    }

    [ComImport, Guid("FCE47356-D28D-546F-8F44-2D74379F2517")]
    public interface LanguageSettings
    {
    }

    // Office's feature-install setting, passed as a 32-bit value.
    public enum MsoFeatureInstall
    {
        msoFeatureInstallNone = 0,
        msoFeatureInstallOnDemand = 1,
        msoFeatureInstallOnDemandWithUI = 2
    }
}
