/*
 * Finds a DataModel by Id, either in the list stored in oil.db or in a list the caller passes.
 * Both overloads return the first match, or a new blank DataModel (Id 0) when none matches, never
 * null.
 */
using System.Collections.Generic;

namespace oil
{
    internal class DataAccess
    {
        public static DataModel GetDataModelById(int id)
        {
            List<DataModel> list = (List<DataModel>)DataUtil.Deserialize("oil.db");
            if (list == null)
            {
                // Deserialize returns null when oil.db does not exist.
                list = new List<DataModel>();
            }
            DataModel dataModel = new DataModel();
            foreach (var item in list)
            {
                if (item.Id == id)
                {
                    dataModel = item;
                    break;
                }
            }
            return dataModel;
        }

        public static DataModel GetDataModelById(int id, List<DataModel> list)
        {
            DataModel dataModel = new DataModel();
            foreach (var item in list)
            {
                if (item.Id == id)
                {
                    dataModel = item;
                    break;
                }
            }
            return dataModel;
        }
    }
}
