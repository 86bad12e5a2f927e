/*
 * Holds a page's content and a nullable order value. Its setters never call OnPropertyChanged, so
 * bound views are not told of changes.
 */
namespace LanroTor.Data.Model
{
    public class PageModel:BaseModel
    {
        private string content;
        public string Content
        {
            get { return content; }
            set { content = value; }
        }
        private int? orderPage;
        public int? OrderPage
        {
            get { return orderPage; }
            set { orderPage = value; }
        }
    }
}
