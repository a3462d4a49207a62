/*
 * Drives model runs on input files read from configured folders and writes one output file per
 * run. The parameterless constructor immediately loads the cooperative-inhibitory inputs, runs
 * that model with fixed prior tuples and writes the term probabilities. The counted constructor
 * only installs prior tuples of (1, 1). After it, iterationCooperativeModel or
 * iterationSingleModel loop over numbered input files, rebuilding the handler and output path
 * fields on every pass before handing the shared handler and parameters to a model. Every run
 * turns the term posteriors into P(false) per term and writes them to a file.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.IO;
using MicrosoftResearch.Infer.Distributions;
using MicrosoftResearch.Infer;
using MicrosoftResearch.Infer.Maths;
using System.Collections.Concurrent;
using MathNet.Numerics;

namespace brinovia
{
    class Evaluation
    {
        private string inputFilePathFirst;

        private string inputFilePathSecond;

        private string inputFilePathMiss;
        private string inputFilePathThird;
        private string inputFilePathass;


        // The input folders are settings (Properties/Settings.cs, brinovia.dll.config).
        private static string path_Cooperative_Inhibitory { get { return Properties.Settings.Default.path_Cooperative_Inhibitory; } }
        private static string path_Cooperative { get { return Properties.Settings.Default.path_Cooperative; } }
        private static string path_Single { get { return Properties.Settings.Default.path_Single; } }
        private string inputFileTerms;

        private string path_output;

        /// <summary>
        /// Per-run state: the iteration methods overwrite these fields on every pass before calling
        /// the run method that reads them.
        /// </summary>
        private Hashtable filenames;
        private FileHandler2 handler;
        private ParameterSet parameters;

        /// <summary>
        /// Number of numbered input sets the iteration methods process, from 1 up to and including
        /// this value.
        /// </summary>
        private int numberIterations = 20;

        public Evaluation(int numb_iterations)
        {
            numberIterations = numb_iterations;

            initiate();

        }

        public Evaluation()
        {
            runCooperativeInhibitoryModel();
        }

        /// <summary>
        /// Fixed prior tuples are used: p = (31, 2), (5, 1) for each alpha and (1, 5) for each
        /// beta, three of each. The output file name includes p1 and p2.
        /// </summary>
        private void runCooperativeInhibitoryModel()
        {
            parameters = new ParameterSet();
            parameters.iterations = 30;
            int p1 = 31;
            int p2 = 2;
            parameters.p = new Tuple<int, int>(p1, p2);
            parameters.alpha1 = new Tuple<int, int>(5, 1);
            parameters.alpha2 = new Tuple<int, int>(5, 1);
            parameters.alpha3 = new Tuple<int, int>(5, 1);
            parameters.beta1 = new Tuple<int, int>(1, 5);
            parameters.beta2 = new Tuple<int, int>(1, 5);
            parameters.beta3 = new Tuple<int, int>(1, 5);
            parameters.pInh = new Tuple<int, int>(1, 1);
            parameters.alphas = new List<Tuple<int, int>>();
            parameters.alphas.Add(parameters.alpha1);
            parameters.alphas.Add(parameters.alpha2);
            parameters.alphas.Add(parameters.alpha3);
            parameters.betas = new List<Tuple<int, int>>();
            parameters.betas.Add(parameters.beta1);
            parameters.betas.Add(parameters.beta2);
            parameters.betas.Add(parameters.beta3);
            // Folder settings are joined to file names by plain concatenation, so each setting
            // must end with a path separator.
            inputFilePathFirst = path_Cooperative_Inhibitory + "mrna.txt";
            inputFilePathSecond = path_Cooperative_Inhibitory + "meth.txt";
            inputFilePathMiss = path_Cooperative_Inhibitory + "missing.txt";
            inputFilePathThird = path_Cooperative_Inhibitory + "mirna.txt";
            inputFilePathass = path_Cooperative_Inhibitory + "assignmentMatrix.txt";
            inputFileTerms = path_Cooperative_Inhibitory + "goids.txt";
            path_output = path_Cooperative_Inhibitory + "outputCooperativeInhibitory_" + p1 + "_" + p2 + ".txt";
            // This local Hashtable, keyed by string names, is what FileHandler2 receives here, and
            // the field filenames is left untouched. The iteration methods use integer keys 1 to 5
            // with the two-argument constructor instead.
            Hashtable filenames = new Hashtable();
            filenames["first"] = inputFilePathFirst;
            filenames["second"] = inputFilePathSecond;
            filenames["third"] = inputFilePathThird;
            filenames["missSecond"] = inputFilePathMiss;
            filenames["assign"] = inputFilePathass;
            filenames["terms"] = inputFileTerms;
            handler = new FileHandler2(filenames);
            // parseFiles must run before the handler is passed to a model, which reads the gene
            // counts, terms and arrays from it.
            handler.parseFiles();
            CooperativeInhibitoryModel model = new CooperativeInhibitoryModel(handler, parameters);
            Bernoulli[] termPosteriors = model.Run();
            Dictionary<string, double> probFalse = new Dictionary<string, double>();
                //only falses
            for (int i = 0; i < termPosteriors.GetLength(0); i++)
            {
                // termPosteriors[i] belongs to handler.terms[i]; Dictionary.Add throws if a term
                // name occurs twice.
                probFalse.Add(handler.terms[i], termPosteriors[i].GetProbFalse());
            }
            
            //Write values and names of t-probabilities in output file
            printArrayToFile(probFalse, path_output);
            
        }

        /// <summary>
        /// Every prior tuple is (1, 1). The lists hold three alpha and three beta entries, so a
        /// model that indexes them per layer can use at most three layers.
        /// </summary>
        private void initiate()
        {
            parameters = new ParameterSet();
            parameters.iterations = 30;

            parameters.p = new Tuple<int, int>(1, 1);
            parameters.alpha1 = new Tuple<int, int>(1, 1);
            parameters.alpha2 = new Tuple<int, int>(1, 1);
            parameters.beta1 = new Tuple<int, int>(1, 1);
            parameters.beta2 = new Tuple<int, int>(1, 1);
            parameters.alpha3 = new Tuple<int, int>(1, 1);
            parameters.beta3 = new Tuple<int, int>(1, 1);
            parameters.pInh = new Tuple<int, int>(1, 1);
            parameters.alphas = new List<Tuple<int, int>>();
            parameters.alphas.Add(parameters.alpha1);
            parameters.alphas.Add(parameters.alpha2);
            parameters.alphas.Add(parameters.alpha3);
            parameters.betas = new List<Tuple<int, int>>();
            parameters.betas.Add(parameters.beta1);
            parameters.betas.Add(parameters.beta2);
            parameters.betas.Add(parameters.beta3);
        }

        public void iterationCooperativeModel()
        {
            // Run i reads layer1_i, layer2_i and layer3_i from the Layer1, Layer2 and Layer3
            // folders; every run shares the same assignment and term files.
            for (int i = 1; i <= numberIterations; i++)
            {
                inputFilePathFirst = path_Cooperative + "Layer1/layer1_" + i + ".txt";
                inputFilePathSecond = path_Cooperative + "Layer2/layer2_" + i + ".txt";
                inputFilePathThird = path_Cooperative + "Layer3/layer3_" + i + ".txt";
                filenames = new Hashtable();
                filenames.Add(1, inputFilePathFirst);
                filenames.Add(2, inputFilePathSecond);
                filenames.Add(3, inputFilePathThird);
                filenames.Add(4, path_Cooperative + "assignmentMatrix.txt");
                filenames.Add(5, path_Cooperative + "goids.txt");
                handler = new FileHandler2(filenames, true);
                handler.parseFiles();
                // These runs have no missing-flags files: nothing is missing in any later layer.
                for (int l = 1; l < handler.active_genes.Count; l++)
                {
                    // Each appended array must be nGenes long to match the entity range of the
                    // model.
                    handler.missing_genes.Add(new bool[handler.nGenes]);
                }
                path_output = path_Cooperative + "Output/output_" + i + ".txt";
                runCooperativeModel();
            }
        }

        public void iterationSingleModel()
        {
            for (int i = 1; i <= numberIterations; i++)
            {
                // Only keys 1 (the layer file for run i), 4 (assignments) and 5 (terms) are given;
                // keys 2 and 3 are absent in single-layer runs.
                inputFilePathFirst = path_Single + "meth/meth_" + i + ".txt";
                inputFilePathass = path_Single + "assignmentMatrix.txt";
                inputFileTerms = path_Single + "goids.txt";
                filenames = new Hashtable();
                filenames.Add(1, inputFilePathFirst);
                filenames.Add(4, inputFilePathass);
                filenames.Add(5, inputFileTerms);
                handler = new FileHandler2(filenames, true);
                handler.parseFiles();
                path_output = path_Single + "methylationSingle/output_" + i + ".txt";
                runSingleModel();
            }
        }

        private void runSingleModel()
        {
            // Unlike the cooperative path, results go through runModel and are therefore written
            // sorted, with term names.
            runModel(new SingleSpeciesModel(handler, parameters), handler, path_output);
        }

        /// <summary>
        /// The flat priors that initiate sets up, for a model run on its own.
        /// </summary>
        internal ParameterSet Parameters
        {
            get { return parameters; }
        }

        /// <summary>
        /// Runs the model and writes P(false) of each of the handler's terms to path, highest
        /// first.
        /// </summary>
        internal void runModel(BrinoviaModel model, FileHandler2 handler, string path)
        {
            // The model must return exactly one posterior per term, in the order of handler.terms.
            Bernoulli[] termPosteriors = model.Run();
            Dictionary<string, double> probFalse = new Dictionary<string, double>();
            for (int i = 0; i < termPosteriors.GetLength(0); i++)
            {
                probFalse.Add(handler.terms[i], termPosteriors[i].GetProbFalse());
            }
            printArrayToFile(probFalse, path);
        }

        /// <summary>
        /// Results go through printArrayToFileUnsorted to path_output, which writes values only,
        /// without term names.
        /// </summary>
        private void runCooperativeModel()
        {
            CooperativeModel2 model = new CooperativeModel2(handler, parameters);
            Bernoulli[] termPosteriors = model.Run();
            Dictionary<string, double> probFalse = new Dictionary<string, double>();
            //only falses
            for (int i = 0; i < termPosteriors.GetLength(0); i++)
            {
                probFalse.Add(handler.terms[i], termPosteriors[i].GetProbFalse());
            }
            printArrayToFileUnsorted(probFalse);
        }

        private void printArrayToFile(Dictionary<string, double> data, string path)
        {
            // OrderByDescending is a stable sort, so terms with equal P(false) keep their input
            // order.
            Dictionary<string, double> sorted = data.OrderByDescending(entry => entry.Value).ToDictionary(pair => pair.Key, pair => pair.Value);

            double[] values = sorted.Values.ToArray();
            string[] keys = sorted.Keys.ToArray();

            // StreamWriter with only a path replaces any existing file at that path.
            StreamWriter output = new StreamWriter(path);
            for (int i = 0; i < values.Length; i++)
            {
                // Each line holds the term, a tab, and the value to five decimals followed by the
                // space from the format string. InvariantCulture keeps the decimal separator a
                // dot.
                output.WriteLine(keys[i] + "\t" + values[i].ToString("0.00000 ", CultureInfo.InvariantCulture));
            }
            output.Close();
            output.Dispose();
        }

        private void printArrayToFileUnsorted(Dictionary<string, double> data)
        {
            double[] values = data.Values.ToArray();
            string[] keys = data.Keys.ToArray();
            StreamWriter output = new StreamWriter(path_output);
            for (int i = 0; i < values.Length; i++)
            {
                // Only values are written, one per line, in the same number format as
                // printArrayToFile.
                output.WriteLine(values[i].ToString("0.00000 ", CultureInfo.InvariantCulture));
            }
            output.Close();
            output.Dispose();
        }
    }
}
