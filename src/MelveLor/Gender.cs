/*
 * Gives each gender a lowercase Description string, readable through reflection, beside the
 * default values 0 to 2.
 */
using System.ComponentModel;

namespace MelveLor
{
    public enum Gender
    {
        [Description("male")]
        Male,
        [Description("female")]
        Female,
        [Description("other")]
        Other
    }
}
