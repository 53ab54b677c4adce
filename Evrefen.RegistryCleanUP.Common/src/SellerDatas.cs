/*
 * Loads a text file of key=value lines into a read-only string dictionary that callers read by key
 * or enumerate through Keys and Values, with IsExists reporting whether the file was found.
 * Everything after the first '=' becomes the value, and lines without '=' are skipped. A repeated
 * key throws, because entries go through Dictionary.Add. Dispose and the finalizer only empty the
 * dictionary.
 */
using System;
using System.Collections;
using System.IO;


namespace Evrefen.RegistryCleanUP.Common
{

    internal class SellerDatas : DictionaryBase, IDisposable
	{

        private bool _isexists = false;

        internal bool IsExists
        {
            get { return _isexists; }
        }
		#region Creat & Destroy 
		internal SellerDatas(string filePath)
		{
            // A null path leaves the collection empty and IsExists false without touching the file
            // system.
            if (filePath != null)
                LoadDatas(filePath);
		}

		~SellerDatas()
		{
			Dispose();
		}

		public void Dispose()
		{
			Clear();
		}
		#endregion

		#region Methods
        #region Implementation
        /// <summary>
        /// Load datas from file
        /// </summary>
        private void LoadDatas(string filePath)
        {
            StreamReader sr = null;
            string sLine = null;
            string[] sArray = null;
            //Clear previous datas
            Clear();
            if (File.Exists(filePath))
            {
                sr = new StreamReader(filePath);
                if (sr == null)
                    return;

                while ((sLine = sr.ReadLine()) != null)
                {
                    if (sLine.IndexOf('=') != -1)
                    {
                        sArray = sLine.Split('=');
                        // A line such as "a=" splits into ["a", ""] and stores an empty value.
                        if (sArray.Length == 2)
                        {
                            this.Add(sArray[0], sArray[1]);
                        }
                        else if (sArray.Length > 2)
                        {
                            //use for two '=' or more
                            sLine = null;
                            // Rejoins every piece after the key: "a=b=c" splits into
                            // ["a","b","c"], the loop builds "b=c=", and the next step drops the
                            // trailing '=' to give "b=c".
                            for (int i = 1; i < sArray.Length; i++)
                            {
                                sLine += sArray[i] + '=';
                            }
                            sLine = sLine.Remove(sLine.LastIndexOf('='), 1);
                            this.Add(sArray[0], sLine);
                        }
                    }
                }

                _isexists = true;

                //And dispose the streamreader
                sr.Close();
                sr = null;
            }
            else
                _isexists = false;
        }


        #endregion

        #region List Members


        #region Index
        #region string
        
        internal string this[string key]
        {
            // A key that is not present returns null rather than throwing.
            get { return (string)Dictionary[key]; }
        }
        #endregion

        #endregion

        #region Keys and Values
        internal ICollection Keys
        {
            get { return Dictionary.Keys; }
        }

        internal ICollection Values
        {
            get { return Dictionary.Values; }
        }

        #endregion

        #region Add & Remove
        private void Add(string key, string value)
        {
            Dictionary.Add(key, value);
        }

        private void Remove(string key)
        {
            Dictionary.Remove(key);
        }

        #endregion

        #endregion
        #endregion

    }
}
