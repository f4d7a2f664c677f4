/*
 * Codes gender as unspecified 0, female 1 or male 2.
 */
using System.Runtime.InteropServices;

namespace MOM
{
    [Guid("AEAF66F1-0445-4E5E-9617-EE410C5FE607")]
    public enum OlGender
    {
        olUnspecified = 0,
        olFemale = 1,
        olMale = 2
    }
}
