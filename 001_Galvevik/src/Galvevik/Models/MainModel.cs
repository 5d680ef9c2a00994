namespace Galvevik.Models
{
    /// <summary>
    /// The main model the view model holds in viewMainModel; nothing reads from it yet.
    /// </summary>
    public class MainModel
    {
    }
}
