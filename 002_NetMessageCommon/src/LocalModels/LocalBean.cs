using System.Collections;
using System.Globalization;

namespace LocalModels.Bean
{
    /// <summary>
    /// One row of a table. A row is a line of TAB-separated fields; readImpl takes them in order
    /// through the read* calls. Arrays separate their items with ',' unless told otherwise;
    /// a hashtable is "key:value" items separated by ','.
    /// </summary>
    public abstract class LocalBean
    {
        private string[] m_fields;
        private int m_fieldIndex;

        /// <summary>
        /// Fills the bean from the fields of one row. A missing or unparsable field throws.
        /// </summary>
        public bool read(string[] fields)
        {
            m_fields = fields;
            m_fieldIndex = 0;
            return readImpl();
        }

        protected abstract bool readImpl();

        public abstract LocalBean createBean();

        public abstract string GetFilename();

        private string readField()
        {
            return m_fields[m_fieldIndex++];
        }

        protected int readInt()
        {
            return int.Parse(readField(), CultureInfo.InvariantCulture);
        }

        protected float readFloat()
        {
            return float.Parse(readField(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A number is true when not 0; otherwise "true" or "false" in any case.
        /// </summary>
        protected bool readBool()
        {
            string field = readField();
            int number;
            if (int.TryParse(field, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                return number != 0;
            }
            return bool.Parse(field);
        }

        protected string readLocalString()
        {
            return readField();
        }

        protected int[] readIntArray()
        {
            string[] items = splitField(readField(), ",");
            int[] result = new int[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                result[i] = int.Parse(items[i], CultureInfo.InvariantCulture);
            }
            return result;
        }

        protected string[] readStringArray(string separator)
        {
            return splitField(readField(), separator);
        }

        protected Hashtable readHashtable()
        {
            Hashtable result = new Hashtable();
            foreach (string item in splitField(readField(), ","))
            {
                int colon = item.IndexOf(':');
                result[item.Substring(0, colon)] = item.Substring(colon + 1);
            }
            return result;
        }

        // An empty field is an empty array.
        private static string[] splitField(string field, string separator)
        {
            if (field.Length == 0)
            {
                return new string[0];
            }
            return field.Split(new string[] { separator }, System.StringSplitOptions.None);
        }
    }
}
