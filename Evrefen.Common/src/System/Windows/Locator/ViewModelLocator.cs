using System.Collections.Generic;

namespace System.Windows.Locator
{
    /// <summary>
    /// The default locator: named objects kept in a dictionary.
    /// </summary>
    [Serializable]
    public class ViewModelLocator : ILocator
    {
        private readonly Dictionary<string, object> _objects = new Dictionary<string, object>();

        public void Register(string strName, object objValue)
        {
            if (_objects.ContainsKey(strName))
                throw new AlreadyRegisteredException(strName);
            _objects.Add(strName, objValue);
        }

        public void Reset()
        {
            _objects.Clear();
        }

        public object GetInstance(string strName)
        {
            object value;
            return _objects.TryGetValue(strName, out value) ? value : null;
        }

        public object this[string strName]
        {
            get { return GetInstance(strName); }
        }
    }
}
