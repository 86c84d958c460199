/*
 * Builds a random name from one entry of the family-name table followed by one entry of the
 * first-name table. Each table model is fetched from LocalModelManager on first use and cached in
 * a static field for later calls.
 */
using System;

namespace GameLogic
{
    class RandomName
    {
        private static LocalModels.Model.RandomName_FamilyModel m_randomNameFamilyModel = null;
        private static LocalModels.Model.RandomName_FamilyModel RandomNameFamilyModel
        {
            get
            {
                if (null == m_randomNameFamilyModel)
                {
                    m_randomNameFamilyModel = LocalModels.LocalModelManager.Instance.GetRandomName_FamilyModelInstance();
                }
                return m_randomNameFamilyModel;
            }
        }

        private static LocalModels.Model.RandomName_FirstModel m_randomNameFirstModel = null;
        private static LocalModels.Model.RandomName_FirstModel RandomNameFirstModel
        {
            get
            {
                if (null == m_randomNameFirstModel)
                {
                    m_randomNameFirstModel = LocalModels.LocalModelManager.Instance.GetRandomName_FirstModelInstance();
                }
                return m_randomNameFirstModel;
            }
        }

        public static string GetRandomName()
        {
            // Starts empty; the family part is appended first and the first-name part second, with
            // no separator.
            string name = "";

            int totalFamilyElements = RandomNameFamilyModel.GetAllElements().Count;
            // The drawn value is looked up as an element id, not as a position in the
            // GetAllElements list.
            int randomFamilyIndex = RandomUtil.Random(0, totalFamilyElements - 1);
            name += RandomNameFamilyModel.GetElementById(randomFamilyIndex).Value;

            // The first-name table is sized on its own, so the two tables may differ in length.
            int totalFirstElements = RandomNameFirstModel.GetAllElements().Count;
            int randomFirstIndex = RandomUtil.Random(0, totalFirstElements - 1);
            name += RandomNameFirstModel.GetElementById(randomFirstIndex).Value;

            return name;
        }
    }
}
