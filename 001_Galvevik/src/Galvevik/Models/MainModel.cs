namespace Galvevik.Models
{
    /// <summary>
    /// The main model the view model holds in viewMainModel.
    /// </summary>
    public class MainModel
    {
    }
}
