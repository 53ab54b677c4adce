/*
 * Names a sort key and its direction. For Name "Date", ascending, ToString gives "Name:Date
 * Asc:True".
 */
namespace Evrefen.iDeviceManager
{
    public class SortOption
    {
        public string Name { get; set; }
        public bool Ascending { get; set; }

        public override string ToString()
        {
            return string.Format("Name:{0} Asc:{1}", Name, Ascending);
        }
    }
}
