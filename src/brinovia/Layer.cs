/*
 * Holds one layer's Infer.NET variables: observed Beta prior counts, the Beta-distributed alpha
 * and beta rates built from them, and fields for observed and missing arrays that this class does
 * not fill. setParameters must run before initiateAlphaBeta, which otherwise dereferences null
 * distribution fields.
 */
using System;
using MicrosoftResearch.Infer;
using MicrosoftResearch.Infer.Distributions;
using MicrosoftResearch.Infer.Models;
using MicrosoftResearch.Infer.Maths;

namespace brinovia
{
    class Layer
    {
        public int number_layer;
        public String name_layer;
        public Variable<double> alpha_a;
        public Variable<double> alpha_b;
        public Variable<double> beta_a;
        public Variable<double> beta_b;
        public Variable<double> alpha_distribution;
        public Variable<double> beta_distribution;
        public VariableArray<bool> observed;
        public VariableArray<bool> missing;
        /// <summary>
        /// Only the numbers 1 to 3 get a name. Any other number leaves name_layer null, which
        /// then appears as an empty name inside the alpha and beta variable names.
        /// </summary>
        public Layer(int number)
        {
            number_layer = number;
            map_number_layer();
        }

        /// <summary>
        /// Count variables are named by layer number and the distributions by layer name: layer 2
        /// gives "alpha21", "alpha22", "beta21", "beta22", "alphaSecond" and "betaSecond". A repeat
        /// call builds new variables and replaces the fields.
        /// </summary>
        public void setParameters(Tuple<int, int> alpha, Tuple<int, int> beta)
        {
            alpha_a = Variable.Observed((double)alpha.Item1).Named("alpha"+number_layer+"1");
            alpha_b = Variable.Observed((double)alpha.Item2).Named("alpha" + number_layer + "2");
            beta_a = Variable.Observed((double)beta.Item1).Named("beta" + number_layer + "1");
            beta_b = Variable.Observed((double)beta.Item2).Named("beta" + number_layer + "2");

            alpha_distribution = Variable.Beta(alpha_a, alpha_b).Named("alpha" + name_layer);
            beta_distribution = Variable.Beta(beta_a, beta_b).Named("beta" + name_layer);
        }

        /// <summary>
        /// Only sets starting values for inference; the Beta priors from setParameters still apply.
        /// </summary>
        public void initiateAlphaBeta( 
            Variable<IDistribution<double>> alphaInitialiser,
            Variable<IDistribution<double>> betaInitialiser)
        {
            alpha_distribution.InitialiseTo(alphaInitialiser);
            beta_distribution.InitialiseTo(betaInitialiser);
        }

        private void map_number_layer()
        {
            if (number_layer == 1)
            {
                name_layer = "First";
            } else if (number_layer == 2)
            {
                name_layer = "Second";
            } else if (number_layer == 3)
            {
                name_layer = "Third";
            }
        }
    }
}
