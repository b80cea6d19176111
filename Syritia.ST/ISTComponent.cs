namespace Syritia.ST
{
    /// <summary>
    /// The ST safety component's record of the editors whose text is not checked since its last
    /// change.
    /// </summary>
    public interface ISTComponent
    {
        void AddUncheckedObject(object control);

        void RemoveUncheckedObject(object control);

        bool IsObjectChecked(object control);
    }
}
