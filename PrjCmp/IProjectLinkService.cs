namespace PrjCmp
{
    /// <summary>
    /// The engineering program's service: opens the item an "adeproject:///" link names.
    /// </summary>
    public interface IProjectLinkService
    {
        void Open(string link);
    }
}
