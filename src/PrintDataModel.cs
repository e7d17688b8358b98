using System.Collections.Concurrent;
using System.Collections.Generic;

namespace KdWebShell
{
    /// <summary>
    /// Filled from the server's JSON reply. The three DataSetName/DataValue pairs go to the print
    /// control by position. A FaList with more than one item opens the scheme window, and each
    /// PicList entry is registered as a picture.
    /// </summary>
    public class PrintDataModel
    {
        /// <summary>
        /// 模板名（指定打印时用）
        /// </summary>
        public string FileValue { get; set; }
        /// <summary>
        /// 参数名序列（name1,name2,name3）
        /// </summary>
        public string ParaName { get; set; }
        /// <summary>
        /// 参数值序列（value1,value2,value3）
        /// </summary>
        public string ParaValue { get; set; }
        /// <summary>
        /// 数据集名1
        /// </summary>
        public string DataSetName1 { get; set; }
        /// <summary>
        /// 数据集名2
        /// </summary>
        public string DataSetName2 { get; set; }
        /// <summary>
        /// 数据集名3
        /// </summary>
        public string DataSetName3 { get; set; }
        /// <summary>
        /// 数据集1对象的json序列
        /// </summary>
        public string DataValue1 { get; set; }
        /// <summary>
        /// 数据集2对象的json序列
        /// </summary>
        public string DataValue2 { get; set; }
        /// <summary>
        /// 数据集3对象的json序列
        /// </summary>
        public string DataValue3 { get; set; }

        /// <summary>
        /// 自定义打印方案清单
        /// </summary>
        public List<FaItem> FaList { get; set; }

        /// <summary>
        /// 图片列表
        /// </summary>
        public List<PicData> PicList { get; set; }

    
    }
}
