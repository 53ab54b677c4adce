/*
 * Holds two internal string constants: a company name and a file name.
 */
namespace Evrefen.Lic
{
    internal sealed class Consts
    {
        internal const string CompanyName = "Evrefen";
        internal const string UserXmlFile = "LimaDoor";
    }
}
