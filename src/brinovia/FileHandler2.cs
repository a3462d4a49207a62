/*
 * Loads the same kinds of input as FileHandler, but for up to three boolean activity files, each
 * with an optional boolean missing file. Each array read goes both into an ordered list
 * (active_genes or missing_genes) and into activeGenes under a name such as "first" or
 * "missSecond", and the term names go in under "terms". parseFiles takes the gene count from the
 * first file, while parseFilesCont takes it from a PValues object. Both then fill the assignment
 * arrays through LoadAssignData and set nTerms to the number of term names.
 */
using System;
using MicrosoftResearch.Infer;
using MicrosoftResearch.Infer.Distributions;
using MicrosoftResearch.Infer.Models;
using MicrosoftResearch.Infer.Maths;
using System.Collections;
using System.Collections.Generic;

namespace brinovia
{
    /*
     * Handles all the loading and parsing of the input. 
     */
    class FileHandler2
    {
        // filepath input files
        private String inputFilePathFirst = "";
        private String inputFilePathFirstMissing = "";
        private String inputFilePathSecond = "";
        private String inputFilePathSecondMissing = "";
        private String inputFilePathThird = "";
        private String inputFilePathThirdMissing = "";
        private String inputFilePathass = "";
        private String inputFileTerms = "";


        /// <summary>
        /// List positions follow read order, not file slots: with no second file, the third array
        /// sits at index 1.
        /// </summary>
        public List<bool[]> active_genes;
        public List<bool[]> missing_genes;

        // setting the number of genes - they need to be the same in all input files
        public int nGenes { get; set; }
        public int nTerms { get; set; }
        public Hashtable activeGenes { get; set; }
        public int[][] ass_jagged { get; set; }
        public int[] assign { get; set; }
        public String[] terms { get; set; }
        private PValues pValues;
        public PValues PValues
        {
            get
            {
                return pValues;
            }

            set
            {
                if (pValues != value)
                {
                    pValues = value;
                }
            }
        }

        /// <summary>
        /// Integer keys 1 to 5 give the first, second, third, assignment and terms paths. The
        /// missing-file paths keep their empty defaults, so parseFiles skips them.
        /// </summary>
        public FileHandler2(Hashtable filenames, bool b)
        {
            inputFilePathFirst = (String)filenames[1];
            inputFilePathSecond = (String)filenames[2];
            inputFilePathThird = (String)filenames[3];
            inputFilePathass = (String)filenames[4];
            inputFileTerms = (String)filenames[5];

            active_genes = new List<bool[]>();
            missing_genes = new List<bool[]>();
            activeGenes = new Hashtable();
        }

        //adding missing genes
        public FileHandler2(Hashtable filenames)
        {
            inputFilePathFirstMissing = (String) filenames["missFirst"];
            inputFilePathSecondMissing = (String)filenames["missSecond"];
            inputFilePathThirdMissing = (String) filenames["missThird"];
            inputFilePathFirst = (String)filenames["first"];
            inputFilePathSecond = (String)filenames["second"];
            inputFilePathThird = (String)filenames["third"];
            inputFilePathass = (String)filenames["assign"];
            inputFileTerms = (String)filenames["terms"];

            active_genes = new List<bool[]>();
            missing_genes = new List<bool[]>();
            activeGenes = new Hashtable();
        }

        /// <summary>
        /// Every path keeps its empty default here, and readFileBool and readFileString throw on an
        /// empty path.
        /// </summary>
        public FileHandler2()
        {
            active_genes = new List<bool[]>();
            missing_genes = new List<bool[]>();
            activeGenes = new Hashtable();
        }


        /// <summary>
        /// Uses the same row-per-line reading as FileHandler. The nTerms it computes from the
        /// largest index is replaced by terms.Length in both callers.
        /// </summary>
        void LoadAssignData(String inputFilePath, int[][] ass_jagged, int[] assign)
        {

            int maxterm = 0;
            using (System.IO.StreamReader sr = System.IO.File.OpenText(inputFilePath))
            {

                string s = "";
                String[] v = null;
                int i = 0;
                while ((s = sr.ReadLine()) != null) //while not EOF
                {
                    // split it on commas
                    v = s.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);

                    ass_jagged[i] = new int[v.Length];
                    assign[i] = v.Length;

                    for (int j = 0; j < v.Length; j++)
                    {
                        int tmpterm = int.Parse(v[j]);
                        ass_jagged[i][j] = tmpterm;
                        if (tmpterm + 1 > maxterm) maxterm = tmpterm + 1;
                    }
                    i++;
                }
            }

            nTerms = maxterm;
        }

        /// <summary>
        /// Prints the path, then parses whitespace-separated integers into booleans, with greater
        /// than zero meaning true. A null or empty path and a path to a file that does not exist
        /// each throw an Exception with a message; a non-integer entry throws FormatException.
        /// </summary>
        private bool[] readFileBool(String path)
        {
            Console.WriteLine(path);
            bool[] metaData = null;
            if (path != null && path.Length > 0)
            {
                if (System.IO.File.Exists(path))
                {
                    string text = System.IO.File.ReadAllText(path);
                    String[] readData = text.Split(new char[] { ' ', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
                    metaData = new bool[readData.Length];
                    for (int i = 0; i < readData.Length; i++)
                    {
                        metaData[i] = int.Parse(readData[i]) > 0;
                    }
                }
                else
                {
                    throw new Exception("file: " + path + " does not exist.");
                }
            } else
            {
                throw new Exception("file path is null.");
            }
            return metaData;
        }

        /// <summary>
        /// Splits the file on spaces, tabs and line breaks with empty entries removed, giving one
        /// term name per token. It throws in the same cases as readFileBool.
        /// </summary>
        private String[] readFileString(String path)
        {
            String[] metaData = null;
            if (path != null && path.Length > 0)
            {
                if (System.IO.File.Exists(path))
                {
                    string text = System.IO.File.ReadAllText(path);
                    metaData = text.Split(new char[] { ' ', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
                }
                else
                {
                    throw new Exception("file: " + path + " does not exist.");
                }
            }
            else
            {
                throw new Exception("file path is null.");
            }
            return metaData;
        }



        /// <summary>
        /// The first file is read unconditionally and must exist; every other input is read only
        /// when its path is neither empty nor null. activeGenes is written through the indexer, so
        /// a repeat call replaces its entries, but the two lists keep growing.
        /// </summary>
        public void parseFiles()
        {

            // first
            bool[] first = readFileBool(inputFilePathFirst);
            active_genes.Add(first);
            activeGenes["first"] = first;

            if (inputFilePathFirstMissing != "" && inputFilePathFirstMissing != null)
            {
                bool[] firstMissing = readFileBool(inputFilePathFirstMissing);
                missing_genes.Add(firstMissing);
                activeGenes["missFirst"] = firstMissing;
            }

            // second
            if (inputFilePathSecond != "" && inputFilePathSecond != null)
            {
               bool[] second = readFileBool(inputFilePathSecond);
               active_genes.Add(second);
               activeGenes["second"] = second;
            }

            if (inputFilePathSecondMissing != "" && inputFilePathSecondMissing != null)
            {
                bool[] secondMissing = readFileBool(inputFilePathSecondMissing);
                missing_genes.Add(secondMissing);
                activeGenes["missSecond"] = secondMissing;
            }

            // third
            if (inputFilePathThird != "" && inputFilePathThird != null)
            {
                bool[] third = readFileBool(inputFilePathThird);
                active_genes.Add(third);
                activeGenes["third"] = third;
            }

            // third
            if (inputFilePathThirdMissing != "" && inputFilePathThirdMissing != null)
            {
                bool[] thirdMissing = readFileBool(inputFilePathThirdMissing);
                missing_genes.Add(thirdMissing);
                activeGenes["missThird"] = thirdMissing;
            }

            // genesets
            terms = readFileString(inputFileTerms);
            activeGenes["terms"] = terms;

            // just the first number..
            nGenes = first.Length;
            ass_jagged = new int[nGenes][];
            assign = new int[nGenes];

            // gene sets
            LoadAssignData(inputFilePathass, ass_jagged, assign);
            // Assignment indices are therefore expected to lie below the number of term names
            // rather than below the largest index plus one.
            nTerms = terms.Length;
        }

        /// <summary>
        /// Stores the given PValues in the field directly and reads the terms file. When
        /// cooperative is false, the gene count is the length of pValues.Data. Otherwise it is the
        /// length of the first row of pValues.DataArray, and the second missing file is also read.
        /// </summary>
        public void parseFilesCont(PValues pValues, bool cooperative)
        {
            this.pValues = pValues;
            terms = readFileString(inputFileTerms);
            activeGenes["terms"] = terms;

            // just the first number..
            if (!cooperative)
            {
                nGenes = this.pValues.Data.Length;
            } else
            {
                nGenes = this.pValues.DataArray[0].Length;
                // Unlike parseFiles, there is no empty-path check here, so an empty second missing
                // path throws from readFileBool.
                bool[] secondMissing = readFileBool(inputFilePathSecondMissing);
                missing_genes.Add(secondMissing);
                activeGenes["missSecond"] = secondMissing;
            }

            ass_jagged = new int[nGenes][];
            assign = new int[nGenes];

            // gene sets
            LoadAssignData(inputFilePathass, ass_jagged, assign);
            nTerms = terms.Length;
        }

    }
}
