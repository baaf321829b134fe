/*
 * Two small data holders: CRect1 stores four integer edges, and EquIP wraps one string.
 */
namespace IF8OnlineConfigTool
{
    // 描述矩形区域
    public class CRect1
    {
        public int left { get; set; }

        public int right { get; set; }

        public int top { get; set; }

        public int bottom { get; set; }
    }

    public class EquIP
    {
        public string equip { get; set; }
    }
}
