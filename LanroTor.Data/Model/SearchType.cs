namespace LanroTor.Data.Model
{
    /// <summary>
    /// Kiểu tìm kiếm
    /// </summary>
    public enum SearchType
    {
        FindAll,
        AllEqual
    }
}
