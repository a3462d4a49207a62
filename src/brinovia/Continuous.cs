/*
 * Reads whitespace-separated p-values from a text file, passes them to an EM routine and prints
 * the resulting Eta0 and Lambda. Callers either give a path to the two-argument constructor or use
 * the parameterless one's built-in path and eta0, then call Run.
 */
using System;
using System.Globalization;
using System.IO;

namespace brinovia
{
    public class Continuous
    {
        public String path_output;
        public object pinit;
        public object pValues;
        int a = 1;
        int b = 1;
        double eta0;

        private string file = "";

        public Continuous(string path, double eta0)
        {
            this.file = path;
            this.eta0 = eta0;
        }
        public Continuous()
        {
            this.file = @"C:\Users\analyst\Documents\data\pValues\pvaluesGDS4719.txt";
            this.eta0 = 0.6533689;
        }

        /// <summary>
        /// Prints the path, splits the text on spaces, tabs and line breaks with empty entries
        /// dropped, and parses each token with the invariant culture, so '.' is the decimal mark
        /// and a bad token throws FormatException. An empty file yields a zero-length array, while
        /// a missing file or a null or empty path throws.
        /// </summary>
        internal double[] getPvalues()
        {
            Console.WriteLine(file);
            double[] pvaluesArray = null;
            if (file != null && file.Length > 0)
            {
                if (File.Exists(file))
                {
                    string str = File.ReadAllText(file);
                    string[] strArr = str.Split(new Char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    pvaluesArray = new double[strArr.Length];
                    for (int i = 0; i < strArr.Length; i++)
                    {
                        pvaluesArray[i] = double.Parse(strArr[i], CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    throw new Exception("file: " + file + " does not exist.");
                }
            }
            else
            {
                throw new Exception("file path is null.");
            }
            return pvaluesArray;
        }

        public void Run()
        {
            double[] pValues = getPvalues();

            // Estimate Eta0 & Lambda using EM
            EMAlgorithm em = EMAlgorithm.Run(pValues, 0.5, 1, 0.001);

            Console.WriteLine("Eta0: " + em.Eta0);
            Console.WriteLine("Lambda: " + em.Lambda);
        }

    }
}
