/*
 * Holds one stored record: an Id plus text and numeric fields, kept in private fields behind plain
 * get/set properties with no checks.
 */
using System;

namespace oil
{
    /// <summary>
    /// BinaryFormatter needs this attribute and writes the private fields below by name, so
    /// renaming or retyping them can stop existing oil.db data from loading.
    /// </summary>
    [Serializable]
    internal class DataModel
    {
        /// <summary>
        /// Id 0 is what the blank record from DataAccess carries when no match is found;
        /// GetLargerId returns 1 for an empty list.
        /// </summary>
        private int id;
        private string oilId;
        private double price;
        private double money;
        private double oilNumber;
        private double roadNum;
        private string addDate;
        private string about;

        #region 属性

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        
        public string OilId
        {
            get { return oilId; }
            set { oilId = value; }
        }

        public double Price
        {
            get { return price; }
            set { price = value; }
        }

        public double Money
        {
            get { return money; }
            set { money = value; }
        }

        public double OilNumber
        {
            get { return oilNumber; }
            set { oilNumber = value; }
        }

        public double RoadNum
        {
            get { return roadNum; }
            set { roadNum = value; }
        }

        public string AddDate
        {
            get { return addDate; }
            set { addDate = value; }
        }

        public string About
        {
            get { return about; }
            set { about = value; }
        }

        #endregion
    }
}
