namespace LanroTor.Data.Model
{
    /// <summary>
    /// Trường tìm kiếm
    /// </summary>
    public enum FieldType
    {
        Name,
        Content,
        Author,
        FullText,
        Publisher
    }
}
