/*
 * Tags each exchange option with a Description attribute string, readable through reflection,
 * beside its default values 0 and 1.
 */
using System.ComponentModel;

namespace MelveLor
{
    public enum ExchangeOptionTypes
    {
        [Description("CreditType")]
        Credit,
        [Description("Package")]
        Package
    }
}
