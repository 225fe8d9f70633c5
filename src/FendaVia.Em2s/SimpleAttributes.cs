using System.Collections.Generic;

namespace FendaVia.Em2s
{
    /// <summary>
    /// Represents named simple values: strings, numbers (as <see cref="double"/>) and booleans.
    /// </summary>
    public sealed class SimpleAttributes : Dictionary<string, object>
    {
    }
}
