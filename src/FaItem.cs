namespace KdWebShell
{
    /// <summary>
    /// One print scheme: Famc is shown in the combo box, Bbwj is the value saved.
    /// </summary>
    public class FaItem
    {
        /// <summary>
        /// 方案名称
        /// </summary>
        public string Famc { get; set; }
        /// <summary>
        /// 方案文件
        /// </summary>
        public string Bbwj { get; set; }
    }
}
