// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
namespace MicrosoftResearch.Infer.Distributions
{
    /// <summary>
    /// How the messages of an array's elements may be stored: approximated within a tolerance.
    /// </summary>
    public class Sparsity
    {
        public double Tolerance { get; private set; }

        public static Sparsity ApproximateWithTolerance(double tolerance)
        {
            return new Sparsity { Tolerance = tolerance };
        }
    }
}
