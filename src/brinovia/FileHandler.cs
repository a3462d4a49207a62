/*
 * Turns plain-text input into arrays. Whitespace-separated integers become booleans, where greater
 * than zero is true; a terms file becomes a string array; and a comma-separated assignment file
 * becomes one row of term indices per gene. The constructor only records paths, and parseFiles
 * does all the reading. It stores the first and optional second arrays and the term names in
 * activeGenes, sizes the assignment arrays from the first file, and then calls LoadAssignData,
 * which also sets nTerms.
 */
using System;
using MicrosoftResearch.Infer;
using MicrosoftResearch.Infer.Distributions;
using MicrosoftResearch.Infer.Models;
using MicrosoftResearch.Infer.Maths;
using System.Collections;


namespace brinovia
{
    /*
     * Handles all the loading and parsing of the input. 
     */
    class FileHandler
    {
        // filepath input files
        private String inputFilePathmiss = "";
        private String inputFilePathFirst = "";
        private String inputFilePathSecond = "";
        private String inputFilePathass = "";
        private String inputFileTerms = "";


        // setting the number of genes - they need to be the same in all input files
        public int nGenes { get; set; }
        public int nTerms { get; set; }
        public Hashtable activeGenes { get; set; }
        public int[][] ass_jagged { get; set; }
        public int[] assign { get; set; }
        public String[] terms { get; set; }
        public bool[] missing { get; set; }
        public double pInit { get; set; }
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
        /// Paths come from the string keys "missing", "first", "second", "assign" and "terms". An
        /// absent key reads as null, which parseFiles treats as no file for the missing and second
        /// inputs.
        /// </summary>
        public FileHandler(Hashtable filenames)
        {
            inputFilePathmiss = (String)filenames["missing"];
            inputFilePathFirst = (String)filenames["first"];
            inputFilePathSecond = (String)filenames["second"];
            inputFilePathass = (String)filenames["assign"];
            inputFileTerms = (String)filenames["terms"];

            activeGenes = new Hashtable();
        }

        /// <summary>
        /// Line i of the file fills row i of ass_jagged and stores that row's length in assign, so
        /// the arrays must already hold at least as many rows as the file has lines or an
        /// IndexOutOfRangeException is raised. Empty entries are dropped, so a blank line gives a
        /// row of length zero, and a non-integer entry throws FormatException.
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
                        // nTerms ends as one more than the largest index seen: lines "0,3" and "2"
                        // give 4, and a file with no indices gives 0.
                        if (tmpterm + 1 > maxterm) maxterm = tmpterm + 1;
                    }
                    i++;
                }
            }

            nTerms = maxterm;
        }

        /// <summary>
        /// The first file is required and its entry count sets nGenes. The second and missing files
        /// are read only when their paths are neither null nor empty, and the assignment file must
        /// have no more lines than the first file has entries.
        /// </summary>
        public void parseFiles()
        {
            // missing 
            if (inputFilePathmiss != "" && inputFilePathmiss != null)
            {
                string text = System.IO.File.ReadAllText(inputFilePathmiss);
                String[] metaData = text.Split(new char[] { ' ', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
                bool[] result_bool = new bool[metaData.Length];
                // Entries "1" and "2" become true, while "0" and "-1" become false.
                for (int i = 0; i < metaData.Length; i++) result_bool[i] = int.Parse(metaData[i]) > 0;
                missing = result_bool;
            }

            // first
            string text2 = System.IO.File.ReadAllText(inputFilePathFirst);
            String[] metaData2 = text2.Split(new char[] { ' ', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
            bool[] result_bool2 = new bool[metaData2.Length];
            for (int i = 0; i < metaData2.Length; i++) result_bool2[i] = int.Parse(metaData2[i]) > 0;
            // Hashtable.Add throws on an existing key, so calling parseFiles a second time on the
            // same instance fails here.
            activeGenes.Add("first", result_bool2);

            // second
            if (inputFilePathSecond != "" && inputFilePathSecond != null)
            {
                string text3 = System.IO.File.ReadAllText(inputFilePathSecond);
                String[] metaData3 = text3.Split(new char[] { ' ', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
                bool[] result_bool3 = new bool[metaData3.Length];
                for (int i = 0; i < metaData3.Length; i++) result_bool3[i] = int.Parse(metaData3[i]) > 0;
                activeGenes.Add("second", result_bool3);
            }

            string textTerms = System.IO.File.ReadAllText(inputFileTerms);
            this.terms = textTerms.Split(new char[] { ' ', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
            activeGenes.Add("terms", terms);
            // just the first number..
            nGenes = metaData2.Length;
            ass_jagged = new int[nGenes][];
            // Rows beyond the last line of the assignment file stay null in ass_jagged and 0 in
            // assign.
            assign = new int[nGenes];

            // Assignments
            // Sets: nTerms, and ass_jagged
            LoadAssignData(inputFilePathass, ass_jagged, assign);
        }
    }

}
