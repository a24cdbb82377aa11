/*
 * Keeps a command-line log of refuelling records in one serialized file in the current directory.
 * Main picks a command from the first argument, and each command loads the whole list through
 * Load. Add inserts the new record at the front and rewrites the whole list, so records stay
 * newest first. ToRow turns a record into eight strings in HeadText order, which list, show and
 * export all rely on.
 */
using System;
using System.Collections.Generic;

namespace oil
{
    internal class Program
    {
        private const string DbFile = "oil.db";
        /// <summary>
        /// These are the column headers. ToRow must return its fields in exactly this order and
        /// count, because Show and the export pair headers and values by index.
        /// </summary>
        private static readonly string[] HeadText = new string[] { "编号", "油号", "单价", "金额", "加油量", "里程", "日期", "备注" };

        public static int Main(string[] args)
        {
            // With no arguments the command is empty, matches nothing and falls through to the
            // usage text, which returns 1.
            string command = args.Length > 0 ? args[0] : "";
            // An exception from any command, such as an unreadable database or an export folder
            // that does not exist, is printed here and becomes exit code 1.
            try
            {
                if (command == "add" && args.Length >= 6)
                {
                    return Add(args);
                }
                if (command == "list")
                {
                    return List();
                }
                if (command == "show" && args.Length >= 2)
                {
                    return Show(args[1]);
                }
                if (command == "export" && args.Length >= 2)
                {
                    return Export(args[1]);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("出错: " + ex.Message);
                return 1;
            }
            Console.WriteLine("用法:");
            Console.WriteLine("  add <油号> <单价> <金额> <加油量> <里程> [备注]   记录一次加油");
            Console.WriteLine("  list                                             列出所有记录");
            Console.WriteLine("  show <编号>                                      显示一条记录");
            Console.WriteLine("  export <文件>                                    导出到Excel文件");
            return 1;
        }

        #region 命令

        /// <summary>
        /// Checks every numeric field before anything is loaded, so a bad value leaves the database
        /// untouched. The oil grade in args[1] is kept as text and is not checked.
        /// </summary>
        private static int Add(string[] args)
        {
            //args[1]..args[5] 与 HeadText[1]..HeadText[5] 一一对应
            for (int i = 2; i <= 5; i++)
            {
                if (!DataUtil.IsNumeric(args[i]))
                {
                    Console.WriteLine(HeadText[i] + "必须是数字: " + args[i]);
                    return 1;
                }
            }

            List<DataModel> list = Load();
            DataModel model = new DataModel();
            // The Id comes from the current list: 1 on an empty database, and 6 when the front
            // record has Id 5.
            model.Id = DataUtil.GetLargerId(list);
            model.OilId = args[1];
            model.Price = Convert.ToDouble(args[2]);
            model.Money = Convert.ToDouble(args[3]);
            model.OilNumber = Convert.ToDouble(args[4]);
            model.RoadNum = Convert.ToDouble(args[5]);
            model.AddDate = DataUtil.GetDate();
            model.About = args.Length > 6 ? args[6] : "";
            // Inserting at index 0 keeps the newest record first, the order that list and export
            // print.
            list.Insert(0, model);
            DataUtil.Serialize(DbFile, list);
            Console.WriteLine("已保存, 编号: " + model.Id);
            return 0;
        }

        private static int List()
        {
            List<DataModel> list = Load();
            if (list.Count == 0)
            {
                Console.WriteLine("没有记录");
            }
            foreach (DataModel model in list)
            {
                Console.WriteLine(string.Join("\t", ToRow(model)));
            }
            return 0;
        }

        private static int Show(string id)
        {
            if (!DataUtil.IsInt(id))
            {
                Console.WriteLine("编号必须是整数: " + id);
                return 1;
            }
            // A record that is not found comes back with Id 0 rather than null, so Id 0 is the
            // not-found check.
            DataModel model = DataAccess.GetDataModelById(Convert.ToInt32(id));
            if (model.Id == 0)
            {
                Console.WriteLine("没有编号为 " + id + " 的记录");
                return 1;
            }
            string[] row = ToRow(model);
            for (int i = 0; i < HeadText.Length; i++)
            {
                Console.WriteLine(HeadText[i] + ": " + row[i]);
            }
            return 0;
        }

        private static int Export(string fileName)
        {
            List<string[]> data = new List<string[]>();
            foreach (DataModel model in Load())
            {
                data.Add(ToRow(model));
            }
            DataUtil.ExportDataToExcel(fileName, HeadText, data);
            Console.WriteLine("已导出 " + data.Count + " 条记录到 " + fileName);
            return 0;
        }

        #endregion

        private static List<DataModel> Load()
        {
            // A missing file gives null, which becomes an empty list. A file with other content
            // throws, and Main reports it, so Add never overwrites that file.
            List<DataModel> list = (List<DataModel>)DataUtil.Deserialize(DbFile);
            if (list == null)
            {
                list = new List<DataModel>();
            }
            return list;
        }

        /// <summary>
        /// Double fields use their default ToString, so 8.0 prints as 8 and 7.5 as 7.5.
        /// </summary>
        private static string[] ToRow(DataModel model)
        {
            return new string[] { model.Id.ToString(), model.OilId, model.Price.ToString(), model.Money.ToString(),
                model.OilNumber.ToString(), model.RoadNum.ToString(), model.AddDate, model.About };
        }
    }
}
