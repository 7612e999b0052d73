namespace LordaNix.PC_CCDP.tech
{
    /// <summary>
    /// 用于数据转换的选中项（主要是来自于通讯列表页）
    /// </summary>
    public class TranslateChooseItem
    {

        /// <summary>
        /// Fields start at 0, so a new item reads as not chosen.
        /// </summary>
        public TranslateChooseItem() { }
        /// <summary>
        /// 会话用户id
        /// </summary>
        public int UserId;
        /// <summary>
        /// 保存的选中状态，0-未选中，1-选中
        /// </summary>
        public int Choosed;
    }
}
