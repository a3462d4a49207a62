/*
 * Holds the parameters of a three-weight mixture model, with one beta distribution (alpha and
 * beta) for significant hypotheses and one for not significant ones. The constructor takes only w2
 * and w3 and derives w1 from them so that the three weights sum to one. The property setters
 * assign each field on its own, so later changes to any weight do not rebalance the others.
 */
namespace MiviVio
{
    public class BBUBModelParameters
    {
        #region Fields
        // Beta distribution for significant hypotheses
        private double alpha_sig = double.NaN;
        private double beta_sig = double.NaN;

        // Beta distribution for not significant hypotheses
        private double alpha_notSig = double.NaN;
        private double beta_notSig = double.NaN;

        //Mixture Model
        private double w1 = double.NaN;
        private double w2 = double.NaN;
        private double w3 = double.NaN;
        #endregion

        #region Public properties
        public double Alpha_sig 
        {
            get { return this.alpha_sig; }
            set { if (this.alpha_sig != value) { this.alpha_sig = value; } }
        }
        
        public double Beta_sig
        {
            get { return this.beta_sig; }
            set { if (this.beta_sig != value) { this.beta_sig = value; } }
        }
        
        public double Alpha_notSig
        {
            get { return this.alpha_notSig; }
            set { if (this.alpha_notSig != value) { this.alpha_notSig = value; } }
        }
        
        public double Beta_notSig
        {
            get { return this.beta_notSig; }
            set { if (this.beta_notSig != value) { this.beta_notSig = value; } }
        }

        /// <summary>
        /// Setting W1 leaves w2 and w3 unchanged, so the three weights can stop summing to one.
        /// </summary>
        public double W1
        {
            get { return this.w1; }
            set { if (this.w1 != value) { this.w1 = value; } }
        }

        public double W2
        {
            get { return this.w2; }
            set { if (this.w2 != value) { this.w2 = value; } }
        }

        public double W3
        {
            get { return this.w3; }
            set { if (this.w3 != value) { this.w3 = value; } }
        }
        #endregion
        
        #region Constructor
        public BBUBModelParameters(double alpha_sig, double beta_sig, double alpha_notSig, double beta_notSig, double w2, double w3)
        {
            this.alpha_sig = alpha_sig;
            this.beta_sig = beta_sig;
            this.alpha_notSig = alpha_notSig;
            this.beta_notSig = beta_notSig;
            this.w2 = w2;
            this.w3 = w3;
            // For example, w2 = 0.2 and w3 = 0.3 give w1 = 0.5, while w2 + w3 above 1 gives a
            // negative w1, since the inputs are not bounded here.
            this.w1 = 1 - this.w2 - this.w3;
        }
        #endregion
    }
}
