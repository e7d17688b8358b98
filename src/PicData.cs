/*
 * Carries one named picture and its data for picture printing.
 */
using System;

namespace KdWebShell
{
    public class PicData
    {
        public String PicName { get; set; } //图名
        public String PicValue { get; set; } //图片数据
    }
}
