namespace LanroTor.Data.Model
{
    /// <summary>
    /// Danh mục, với số nhóm sách có sách
    /// </summary>
    public class CategoryModel : BaseModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int? SortNumber { get; set; }
        /// <summary>
        /// Số nhóm sách
        /// </summary>
        public int Amount { get; set; }
    }
}
