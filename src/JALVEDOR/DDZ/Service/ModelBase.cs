namespace JALVEDOR.DDZ.Service
{
    /// <summary>
    /// Base of a screen's model: the data and text a screen's service hands to its view.
    /// </summary>
    public abstract class ModelBase
    {
    }
}
