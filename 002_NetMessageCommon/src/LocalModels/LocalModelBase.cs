using System;
using System.Collections.Generic;
using LocalModels.Bean;
using UnityEngine;

namespace LocalModels.LocalModel
{
    /// <summary>
    /// The rows of one table, loaded from the TextAsset "Tables/&lt;data_file&gt;" (plain text: one
    /// row per line, fields separated by TAB, lines starting with '#' and empty lines skipped).
    /// A row that fails to read is logged and left out.
    /// </summary>
    public abstract class LocalModelBase<TKey, TBean> where TBean : LocalBean, new()
    {
        public static readonly string TableFolder = "Tables/";

        private List<TBean> m_elements = new List<TBean>();
        private Dictionary<TKey, TBean> m_elementsById = new Dictionary<TKey, TBean>();

        protected abstract TKey GetId(TBean bean);

        public void Load()
        {
            string fileName = new TBean().GetFilename();
            TextAsset textAsset = Resources.Load<TextAsset>(TableFolder + fileName);
            if (textAsset == null)
            {
                LogUtilServer.All.Error("Didn't find table. " + TableFolder + fileName);
                return;
            }
            LoadText(fileName, textAsset.text);
        }

        public void LoadText(string fileName, string text)
        {
            TBean prototype = new TBean();
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].TrimEnd('\r');
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                TBean bean = (TBean)prototype.createBean();
                try
                {
                    if (!bean.read(line.Split('\t')))
                    {
                        continue;
                    }
                }
                catch (Exception e)
                {
                    LogUtilServer.All.Error("Bad row in table " + fileName + " line " + (i + 1) + " : " + e.Message);
                    continue;
                }
                m_elements.Add(bean);
                m_elementsById[GetId(bean)] = bean;
            }
        }

        /// <summary>In file order.</summary>
        public List<TBean> GetAllElements()
        {
            return m_elements;
        }

        /// <summary>Null when no row has this id.</summary>
        public TBean GetElementById(TKey id)
        {
            TBean bean;
            m_elementsById.TryGetValue(id, out bean);
            return bean;
        }
    }
}
