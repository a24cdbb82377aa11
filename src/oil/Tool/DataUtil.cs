/*
 * Shared helpers for rounding, number-format checks, yyyy-MM-dd dates and day gaps, next-Id
 * calculation, binary file storage and tab-separated export. Anything Serialize writes can only be
 * read back by Deserialize if every type in it passes the nested SafeBinder.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;

namespace oil
{
    internal class DataUtil
    {
        public static double GetRound(double val, int decimals)
        {
            // Halves round away from zero, not to even: GetRound(2.5, 0) is 3 and GetRound(-2.5,
            // 0) is -3, where Math.Round's default would give 2 and -2.
            return Math.Round(val, decimals, MidpointRounding.AwayFromZero);
        }

        public static bool IsNumeric(string val)
        {
            // Accepts an optional sign and digits with at most one dot, such as 12, 12., .5 or
            // -3.0; rejects an empty string, a lone dot, exponents and group separators.
            return Regex.IsMatch(val, @"^[+-]?(\d+[.]?\d*|[.]\d+)$");
        }

        public static bool IsInt(string val)
        {
            // Checks form only, not size, so a digit string too long for int still passes.
            return Regex.IsMatch(val, @"^[+-]?\d+$");
        }

        public static void Serialize(string path, object obj)
        {
            FileStream fs = new FileStream(path, FileMode.OpenOrCreate);
            BinaryFormatter bin = new BinaryFormatter();
            bin.Serialize(fs, obj);
            fs.Close();
        }

        public static object Deserialize(string path)
        {
            object obj = null;
            try
            {
                // FileMode.Open throws FileNotFoundException for a missing file, which the catch
                // below turns into a null result; binder rejections and other errors still
                // propagate.
                FileStream fs = new FileStream(path, FileMode.Open);
                BinaryFormatter bin = new BinaryFormatter();
                bin.Binder = new SafeBinder();
                obj = bin.Deserialize(fs);
                fs.Close();
            }
            catch (FileNotFoundException)
            {
            }
            return obj;
        }

        public static int GetLargerId(List<DataModel> list)
        {
            int id = 0;
            try
            {
                // Only the first element is read, so the largest Id must sit at index 0; an empty
                // or null list throws here, id stays 0 and 1 is returned. A first Id of 7 gives 8.
                id = list[0].Id;
            }
            catch
            {
            }

            id++;
            return id;
        }

        /// <summary>
        /// 获取系统当前的Date型日期
        /// </summary>
        /// <returns></returns>
        public static string GetDate()
        {
            return string.Format("{0:yyyy-MM-dd}", DateTime.Now);
        }

        /// <summary>
        /// 格式化date型日期
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string GetDate(DateTime dt)
        {
            return string.Format("{0:yyyy-MM-dd}", dt);
        }

        /// <summary>
        /// 返回时间日期字符串之间的天数
        /// </summary>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public static int BetweenDays(string beginDate, string endDate)
        {
            DateTime dtBeginDate = Convert.ToDateTime(beginDate);
            DateTime dtEndDate = Convert.ToDateTime(endDate);
            // Duration makes the gap non-negative, so argument order does not matter, and Days
            // drops any part day.
            return dtBeginDate.Subtract(dtEndDate).Duration().Days;
        }
        //将数据导出到excel
        public static void ExportDataToExcel(string fileName, string[] headText, List<string[]> data)
        {
            FileStream fs = null;
            StreamWriter sw = null;

            try
            {
                fs = new FileStream(fileName, FileMode.Create);
                // Encoding.Unicode writes UTF-16 with a byte order mark; FileMode.Create
                // overwrites any existing file.
                sw = new StreamWriter(fs, Encoding.Unicode);

                string myHead = "";
                foreach (string head in headText)
                {
                    // Character 9 is a tab; every cell, the last included, is followed by one, so
                    // each line ends in a tab.
                    myHead += head + Convert.ToChar(9);
                }
                sw.WriteLine(myHead);

                string myContent = "";
                foreach (string[] content in data)
                {
                    foreach (string item in content)
                    {
                        myContent += item + Convert.ToChar(9);
                    }
                    sw.WriteLine(myContent);
                    myContent = "";
                }
            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        private sealed class SafeBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Resolves the exact type named in the stream; an unresolvable name or a
                // disallowed type throws, aborting the whole Deserialize call.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException("不允许的类型: " + typeName);
                }
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                {
                    // Arrays are judged by element type, recursively, so DataModel[] and int[][]
                    // pass.
                    return IsAllowed(type.GetElementType());
                }
                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                    || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid))
                {
                    return true;
                }
                if (type.IsGenericType)
                {
                    // Only List<T> is accepted among generics, with every type argument checked,
                    // so List<DataModel> passes and Dictionary types fail, even from this
                    // assembly, since this test runs before the assembly test below.
                    if (type.GetGenericTypeDefinition() != typeof(List<>))
                    {
                        return false;
                    }
                    foreach (Type arg in type.GetGenericArguments())
                    {
                        if (!IsAllowed(arg))
                        {
                            return false;
                        }
                    }
                    return true;
                }
                // Any other type must come from this assembly, which covers DataModel.
                return type.Assembly == typeof(SafeBinder).Assembly;
            }
        }
    }
}
