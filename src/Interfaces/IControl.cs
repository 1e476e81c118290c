namespace DUCX.Interfaces
{
    /// <summary>
    /// Marks the view that controls the program.
    /// </summary>
    public interface IControl
    {
    }
}
