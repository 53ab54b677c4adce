/*
 * Defines the company name and license file name as constants.
 */
namespace Evrefen.Lima
{
    class Consts
    {
        internal const string FIRMENNAME    = "Evrefen";
        internal const string USRXMLFILE    = "licenses.config";
    }
}
