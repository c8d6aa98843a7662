namespace FenleRel
{
    /// <summary>
    /// A payment gateway (cCardSave implements it). Nothing calls through it, so it declares nothing.
    /// </summary>
    public interface IGateway
    {
    }
}
