// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using MicrosoftResearch.Infer.Models;

namespace MicrosoftResearch.Infer
{
    /// <summary>
    /// Runs inference on the model of the first variable it is asked for. The compiled class
    /// MicrosoftResearch.Infer.Models.User.[ModelName]_EP runs the model when it takes every
    /// observed value and knows the variable; otherwise the stand-in's Gibbs sampler does.
    /// Later calls answer from the same run.
    /// </summary>
    public class InferenceEngine
    {
        private IGeneratedAlgorithm algorithm;
        private GibbsSampler sampler;

        public int NumberOfIterations { get; set; }
        public string ModelName { get; set; }
        public ModelCompiler Compiler { get; private set; }

        public InferenceEngine()
        {
            NumberOfIterations = 50;
            ModelName = "Model";
            Compiler = new ModelCompiler();
        }

        public object Infer(Variable variable)
        {
            if (algorithm == null && sampler == null)
            {
                List<Variable> model = modelOf(variable);
                algorithm = compiled(model, variable);
                if (algorithm == null)
                {
                    sampler = new GibbsSampler(model);
                    sampler.Run(NumberOfIterations);
                }
            }
            return algorithm != null ? algorithm.Marginal(variable.name) : sampler.Marginal(variable);
        }

        public T Infer<T>(Variable variable)
        {
            return (T)Infer(variable);
        }

        /// <summary>
        /// Every variable joined to the given one, in the order they were made.
        /// </summary>
        private static List<Variable> modelOf(Variable variable)
        {
            HashSet<Variable> model = new HashSet<Variable> { variable };
            Queue<Variable> open = new Queue<Variable>(model);
            while (open.Count > 0)
            {
                foreach (Variable next in open.Dequeue().links)
                {
                    if (model.Add(next))
                    {
                        open.Enqueue(next);
                    }
                }
            }
            return model.OrderBy(v => v.id).ToList();
        }

        /// <summary>
        /// The compiled class of ModelName run on the model's observed values, or null where
        /// there is none or it rejects a value or the variable.
        /// </summary>
        private IGeneratedAlgorithm compiled(List<Variable> model, Variable variable)
        {
            string typeName = "MicrosoftResearch.Infer.Models.User." + ModelName + "_EP";
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
            if (type == null)
            {
                return null;
            }
            IGeneratedAlgorithm generated = (IGeneratedAlgorithm)Activator.CreateInstance(type);
            try
            {
                foreach (Variable observed in model.Where(v => v.isObserved && !v.isConstant))
                {
                    generated.SetObservedValue(observed.name, observed.observedValue);
                }
                generated.Execute(NumberOfIterations);
                generated.Marginal(variable.name);
            }
            catch (Exception e) when (e is ArgumentException || e is InvalidCastException)
            {
                return null;
            }
            return generated;
        }
    }

    /// <summary>
    /// Settings of Infer.NET's model compiler; the stand-in compiles nothing, so they change
    /// nothing.
    /// </summary>
    public class ModelCompiler
    {
        private readonly List<Type> priorities = new List<Type>();

        public bool UseSerialSchedules { get; set; }
        public bool WriteSourceFiles { get; set; }

        public void GivePriorityTo(Type operatorType)
        {
            priorities.Add(operatorType);
        }
    }
}
