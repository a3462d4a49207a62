using System;
using System.Collections;
using brinovia;

namespace MiviVio
{
    /// <summary>
    /// Start of the program: runs the command given first on the name=path pairs that follow.
    /// </summary>
    public class Program
    {
        private const string Usage =
            "usage: brinovia COMMAND name=path ...\n" +
            "  fit first=P                                  fits the p-value distribution\n" +
            "  single first=F assign=A terms=T output=O     one layer of 0/1 data\n" +
            "  cooperative first=F second=S missSecond=M assign=A terms=T output=O\n" +
            "  cooperative2 | cooperative2_2 | cooperative3 first=F second=S [third=T3]\n" +
            "      [missFirst=M1] missSecond=M2 [missThird=M3] assign=A terms=T output=O\n" +
            "  inhibitory first=F second=INHIBITOR assign=A terms=T output=O\n" +
            "  cooperativeInhibitory first=F second=S third=T3 missSecond=M assign=A terms=T output=O\n" +
            "  singleBUB | singleBBUB first=P assign=A terms=T output=O\n" +
            "  cooperativeBUB first=P1 second=P2 missSecond=M assign=A terms=T output=O\n" +
            "  evaluation | evaluation cooperative N | evaluation single N";

        // Smallest Beta shape the fits may take; the shapes must stay above zero.
        private const double MinimumShape = 1e-3;

        // Step of the KS distance between a model sample and the data.
        private const double KSStep = 0.01;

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
            try
            {
                return new Program().Run(args) ? 0 : 1;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }

        /// <summary>
        /// Runs the command in args[0] on the name=path pairs after it. An unknown or missing
        /// command prints the usage and returns false.
        /// </summary>
        public bool Run(string[] args)
        {
            if (args.Length > 0 && args[0] == "evaluation")
            {
                return evaluation(args);
            }

            Hashtable filenames = new Hashtable();
            for (int i = 1; i < args.Length; i++)
            {
                string[] pair = args[i].Split(new char[] { '=' }, 2);
                if (pair.Length < 2)
                {
                    Console.WriteLine(Usage);
                    return false;
                }
                filenames[pair[0]] = pair[1];
            }

            switch (args.Length > 0 ? args[0] : "")
            {
                case "fit":
                    fit((string)filenames["first"]);
                    return true;
                case "single":
                case "cooperative":
                case "cooperative2":
                case "cooperative2_2":
                case "cooperative3":
                case "inhibitory":
                case "cooperativeInhibitory":
                    runModel(args[0], filenames);
                    return true;
                case "singleBUB":
                case "singleBBUB":
                case "cooperativeBUB":
                    runPValueModel(args[0], filenames);
                    return true;
                default:
                    Console.WriteLine(Usage);
                    return false;
            }
        }

        /// <summary>
        /// evaluation runs the cooperative-inhibitory analysis; evaluation cooperative N and
        /// evaluation single N run N iterations of those models. The folders are settings.
        /// </summary>
        private bool evaluation(string[] args)
        {
            if (args.Length == 1)
            {
                new Evaluation();
                return true;
            }
            if (args.Length == 3 && args[1] == "cooperative")
            {
                new Evaluation(int.Parse(args[2])).iterationCooperativeModel();
                return true;
            }
            if (args.Length == 3 && args[1] == "single")
            {
                new Evaluation(int.Parse(args[2])).iterationSingleModel();
                return true;
            }
            Console.WriteLine(Usage);
            return false;
        }

        /// <summary>
        /// Runs a model of 0/1 data on the files that FileHandler2 reads, with Evaluation's
        /// parameters, into the ranked output file.
        /// </summary>
        private void runModel(string command, Hashtable filenames)
        {
            FileHandler2 handler = new FileHandler2(filenames);
            handler.parseFiles();
            Evaluation evaluation = new Evaluation(0);
            ParameterSet parameters = evaluation.Parameters;
            BrinoviaModel model;
            switch (command)
            {
                case "single":
                    model = new SingleSpeciesModel(handler, parameters);
                    break;
                case "cooperative":
                    model = new CooperativeModel(handler, parameters);
                    break;
                case "cooperative2":
                    model = new CooperativeModel2(handler, parameters);
                    break;
                case "cooperative2_2":
                    model = new CooperativeModel2_2(handler, parameters);
                    break;
                case "cooperative3":
                    model = new CooperativeModel3(handler, parameters);
                    break;
                case "inhibitory":
                    model = new InhibitoryModel(handler, parameters);
                    break;
                default:
                    model = new CooperativeInhibitoryModel(handler, parameters);
                    break;
            }
            evaluation.runModel(model, handler, (string)filenames["output"]);
        }

        /// <summary>
        /// Runs a model of p-values with the parameters of the fit it rests on, with Evaluation's
        /// priors, into the ranked output file. cooperativeBUB reads one p-value file a layer.
        /// </summary>
        private void runPValueModel(string command, Hashtable filenames)
        {
            bool cooperative = command == "cooperativeBUB";
            PValues pValues = cooperative
                ? new PValues((string)filenames["first"], (string)filenames["second"])
                : new PValues((string)filenames["first"]);
            FileHandler2 handler = new FileHandler2(filenames);
            handler.parseFilesCont(pValues, cooperative);
            Evaluation evaluation = new Evaluation(0);
            BrinoviaModel model;
            if (command == "singleBUB")
            {
                fitBUBModel_AlphaFirst(pValues);
                model = new SingleSpeciesModelBUBModel_AlphaFirst(handler, evaluation.Parameters, this);
            }
            else if (command == "singleBBUB")
            {
                model = new SingleSpeciesModelBBUBModel(handler, evaluation.Parameters, fitBBUBModel(pValues));
            }
            else
            {
                fitBUBModel(pValues);
                model = new CooperativeModelBUBModel(handler, evaluation.Parameters, this);
            }
            evaluation.runModel(model, handler, (string)filenames["output"]);
        }

        /// <summary>
        /// Fits each model of the p-value distribution to the file and prints its estimates.
        /// </summary>
        private void fit(string path)
        {
            PValues pValues = new PValues(path);
            double[] data = pValues.Data;

            new Continuous(path, 0.5).Run();

            EMAlgorithmBetaUniform emBetaUniform = EMAlgorithmBetaUniform.Run(data, 0.5, 1, 2, 0.001);
            Console.WriteLine("EM beta-uniform: Eta0 = " + emBetaUniform.Eta0 + ", Alpha = " + emBetaUniform.Alpha + ", Beta = " + emBetaUniform.Beta);

            BetaEtaOptimization betaEta = BetaEtaOptimization.OptimizeLikelihood(data, 100, 1);
            Console.WriteLine("Beta-eta: Eta = " + betaEta.Eta + ", Beta = " + betaEta.Beta + ", AIC = " + betaEta.AIC());

            ExpEtaOptimization expEta = ExpEtaOptimization.OptimizeLikelihood(data, 1, 100, 0.001);
            Console.WriteLine("Exp-eta: Eta = " + expEta.Eta + ", Lambda = " + expEta.Lambda + ", AIC = " + expEta.AIC());

            fitBUBModel_AlphaFirst(pValues);
            fitBUBModel(pValues);
            fitBBUBModel(pValues);
        }

        /// <summary>
        /// Fits BUBModel_AlphaFirst, x = {alpha, alphaFirst, beta, phi0, phi1}, into alpha,
        /// alpha_first, beta, w2 (the uniform weight) and w3 (the Beta(alpha, 1) weight).
        /// </summary>
        public void fitBUBModel_AlphaFirst(PValues pValues)
        {
            BUBModel_AlphaFirst model = new BUBModel_AlphaFirst(pValues);
            double[] x = minimize(model.ObjectiveFct, new double[] { 2, 1, 2, 0.3, 0.3 }, 3);
            alpha = x[0];
            alpha_first = x[1];
            beta = x[2];
            w2 = x[4];
            w3 = 1 - x[3] - x[4];
            double[] sample = model.SampleDist(alpha, alpha_first, beta, new double[] { x[3], x[4] }, pValues.Data.Length);
            Console.WriteLine("BUBModel_AlphaFirst: alpha = " + alpha + ", alpha_first = " + alpha_first + ", beta = " + beta
                + ", w1 = " + x[3] + ", w2 = " + w2 + ", w3 = " + w3 + ", KS = " + KSTest.Run(KSStep, sample, pValues.Data));
        }

        /// <summary>
        /// Fits BUBModel, x = {alpha, beta, phi0, phi1}, to each layer into alphaCoop, betaCoop,
        /// w2Coop and w3Coop.
        /// </summary>
        public void fitBUBModel(PValues pValues)
        {
            int layers = pValues.DataArray.Count;
            alphaCoop = new double[layers];
            betaCoop = new double[layers];
            w2Coop = new double[layers];
            w3Coop = new double[layers];
            for (int i = 0; i < layers; i++)
            {
                double[] data = pValues.DataArray[i];
                BUBModel model = new BUBModel(new PValues(data));
                double[] x = minimize(model.ObjectiveFct, new double[] { 2, 2, 0.3, 0.3 }, 2);
                alphaCoop[i] = x[0];
                betaCoop[i] = x[1];
                w2Coop[i] = x[3];
                w3Coop[i] = 1 - x[2] - x[3];
                double[] sample = model.SampleDist(x[0], x[1], new double[] { x[2], x[3] }, data.Length);
                Console.WriteLine("BUBModel (" + (i + 1) + "): alpha = " + x[0] + ", beta = " + x[1] + ", w1 = " + x[2]
                    + ", w2 = " + w2Coop[i] + ", w3 = " + w3Coop[i] + ", KS = " + KSTest.Run(KSStep, sample, data));
            }
        }

        /// <summary>
        /// Fits both parts of BBUBModel: x = {alpha, beta} below the cut and
        /// x = {alpha, beta, phi0, phi1} above it.
        /// </summary>
        public BBUBModelParameters fitBBUBModel(PValues pValues)
        {
            BBUBModel model = new BBUBModel(pValues);
            double[] sig = minimize(model.ObjectiveFct_Significant, new double[] { 1, 2 }, 2);
            double[] notSig = minimize(model.ObjectiveFct_NotSignificant, new double[] { 2, 2, 0.3, 0.3 }, 2);
            BBUBModelParameters parameters = new BBUBModelParameters(sig[0], sig[1], notSig[0], notSig[1], notSig[3], 1 - notSig[2] - notSig[3]);
            double[] sample = model.SampleDist(sig[0], sig[1], notSig[0], notSig[1], new double[] { notSig[2], notSig[3] },
                model.PValues_Sig.Data.Length, model.PValues_NotSig.Data.Length);
            Console.WriteLine("BBUBModel: alpha_sig = " + parameters.Alpha_sig + ", beta_sig = " + parameters.Beta_sig
                + ", alpha_notSig = " + parameters.Alpha_notSig + ", beta_notSig = " + parameters.Beta_notSig + ", w1 = " + parameters.W1
                + ", w2 = " + parameters.W2 + ", w3 = " + parameters.W3 + ", KS = " + KSTest.Run(KSStep, sample, pValues.Data));
            return parameters;
        }

        /// <summary>
        /// Minimises an objective whose x holds nShapes Beta shapes (kept at or above
        /// MinimumShape), then, if present, two mixture weights phi0 and phi1 (kept at or above 0,
        /// with phi0 + phi1 &lt;= 1).
        /// </summary>
        private static double[] minimize(LincoaObjectiveFunctionDelegate objective, double[] x0, int nShapes)
        {
            int n = x0.Length;
            int m = n == nShapes ? n : n + 1;
            double[,] a = new double[m, n];
            double[] b = new double[m];
            for (int i = 0; i < n; i++)
            {
                a[i, i] = -1;
                b[i] = i < nShapes ? -MinimumShape : 0;
            }
            if (m > n)
            {
                a[n, nShapes] = 1;
                a[n, nShapes + 1] = 1;
                b[n] = 1;
            }
            CompassSearch search = new CompassSearch(objective, a, b);
            search.TrustRegionRadiusStart = 0.25;
            search.TrustRegionRadiusEnd = 1e-4;
            search.MaximumFunctionCalls = 20000;
            OptimizationSummary summary = search.FindMinimum(x0);
            Console.WriteLine("  " + summary.Status + " after " + summary.Evals + " evaluations, -log L = " + summary.F);
            return summary.X;
        }
    }
}
