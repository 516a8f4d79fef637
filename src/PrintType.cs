namespace Brarovo.Front.Api.SoltaRel
{
    /// <summary>
    /// Values of the PrinterType setting: which printer takes the discount ticket.
    /// </summary>
    internal static class PrintType
    {
        public const int Receipt = 0;
        public const int Bill = 1;
    }
}
