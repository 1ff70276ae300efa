namespace PrilaDex.Navigation.Interfaces
{
    /// <summary>
    /// Groups a view type name, content name and content id for searching views.
    /// </summary>
    public class ViewsSearchCriteria
    {
        public string ViewType { get; set; }
        public string ContentName { get; set; }
        public object ContentId { get; set; }
    }
}
