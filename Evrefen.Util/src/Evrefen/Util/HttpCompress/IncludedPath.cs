namespace Evrefen.Util.HttpCompress
{
    using System.Configuration;

    /// <summary>
    /// One path entry of the compression configuration (&lt;add path="..." /&gt;).
    /// </summary>
    public class IncludedPath : ConfigurationElement
    {
        [ConfigurationProperty("path", IsRequired = true, IsKey = true)]
        public string Path
        {
            get { return (string)this["path"]; }
            set { this["path"] = value; }
        }
    }
}
