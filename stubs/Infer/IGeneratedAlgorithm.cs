// Stand-in for Infer.NET 2.x (not served by any registry), written from this project's calls.
using System;

namespace MicrosoftResearch.Infer
{
    /// <summary>
    /// An inference algorithm generated for one model: set the observed values, run
    /// <see cref="Execute"/>, then read the marginals.
    /// </summary>
    public interface IGeneratedAlgorithm
    {
        /// <summary>The number of iterations the last run reached.</summary>
        int NumberOfIterationsDone { get; }

        /// <summary>Raised after each iteration.</summary>
        event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        /// <summary>Sets the observed value of the named variable.</summary>
        void SetObservedValue(string variableName, object value);

        /// <summary>The observed value of the named variable.</summary>
        object GetObservedValue(string variableName);

        /// <summary>Runs message passing from the initial messages for the given number of iterations.</summary>
        void Execute(int numberOfIterations);

        /// <summary>Runs the given number of further iterations from the current messages.</summary>
        void Update(int additionalIterations);

        /// <summary>Returns all messages to their initial values.</summary>
        void Reset();

        /// <summary>The marginal of the named variable.</summary>
        object Marginal(string variableName);

        /// <summary>The marginal of the named variable, converted to <typeparamref name="T"/>.</summary>
        T Marginal<T>(string variableName);

        /// <summary>The marginal of the named variable for the named query.</summary>
        object Marginal(string variableName, string query);

        /// <summary>The marginal of the named variable for the named query, converted to <typeparamref name="T"/>.</summary>
        T Marginal<T>(string variableName, string query);

        /// <summary>The output message of the named variable.</summary>
        object GetOutputMessage(string variableName);
    }

    /// <summary>
    /// Says which iteration of an inference run has just finished.
    /// </summary>
    public class ProgressChangedEventArgs : EventArgs
    {
        /// <summary>Arguments for the end of the given zero-based iteration.</summary>
        public ProgressChangedEventArgs(int iteration)
        {
            this.Iteration = iteration;
        }

        /// <summary>The zero-based index of the iteration that finished.</summary>
        public int Iteration { get; }
    }
}
