/*
 * Holds the settings the models read: an iteration count, integer pairs used as the two counts of
 * Beta priors (per layer and for p and pInh), and lists of such pairs; every property starts null
 * or zero.
 */
using System;
using System.Collections.Generic;

namespace brinovia
{
    class ParameterSet
    {
        public int iterations { get; set; }
        public Tuple<int, int> p { get; set; }
        public Tuple<int, int> alpha1 { get; set; }
        public Tuple<int, int> beta1 { get; set; }
        public Tuple<int, int> alpha2 { get; set; }
        public Tuple<int, int> beta2 { get; set; }
        public Tuple<int, int> alpha3 { get; set; }
        public Tuple<int, int> beta3 { get; set; }
        public Tuple<int, int> pInh { get; set; }
        public List<Tuple<int,int>> alphas { get; set; }
        public List<Tuple<int, int>> betas { get; set; }

        public ParameterSet() { }
    }
}
