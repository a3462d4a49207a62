// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
// Generated files import these namespaces without taking anything from them. A namespace exists
// in a referenced assembly only if it holds a type, so each holds one empty internal marker.
namespace MicrosoftResearch.Infer.Distributions.Kernels
{
    /// <summary>Declares the namespace; holds nothing.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace MicrosoftResearch.Infer.Distributions.Concrete
{
    /// <summary>Declares the namespace; holds nothing.</summary>
    internal static class NamespaceMarker
    {
    }
}
