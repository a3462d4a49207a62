using System;

namespace MiviVio
{
    /// <summary>
    /// Start of the program: runs the command given first on the name=path pairs that follow.
    /// </summary>
    public class Program
    {
        // BUBModel_AlphaFirst fit, read by SingleSpeciesModelBUBModel_AlphaFirst
        public double alpha = double.NaN;
        public double alpha_first = double.NaN;
        public double beta = double.NaN;
        public double w2 = double.NaN;
        public double w3 = double.NaN;

        // BUBModel fit, one entry a layer, read by CooperativeModelBUBModel
        public double[] alphaCoop;
        public double[] betaCoop;
        public double[] w2Coop;
        public double[] w3Coop;

        public static int Main(string[] args)
        {
            Console.WriteLine("usage: brinovia COMMAND name=path ...");
            return 1;
        }
    }
}
