namespace CyleRex
{
    /// <summary>
    /// The form keeps one of these but calls nothing on it.
    /// </summary>
    public class NXPDeviceInterface
    {
    }
}
