/*
 * Exercises the command-line Program end to end on a small seeded data set written to a temporary
 * folder. writeDataSet builds gene layers, term assignments and p-value files, and run passes them
 * as name=path arguments and reads back the first tab-separated column of the output. Most tests
 * check that termA, whose genes are mostly on or have small p-values, ranks first. Others sum the
 * printed first-layer Beta counts, copy data files to the names the evaluation command reads from
 * a settings folder, or check the message for a missing terms file. Parallel runs are disabled
 * because tests swap Console.Out, a shared setting and the global Rand seed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MicrosoftResearch.Infer.Maths;
using MiviVio;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace brinovia.Tests
{
    public class ModelCommandTests
    {
        /// <summary>
        /// 30 genes of 4 terms, two genes in two terms: the genes of termA are mostly on in every
        /// layer, those of termB mostly off, the others either; termA's p-values lie near 0, the
        /// others are uniform. inhibitor is all off; a few genes are missing in each layer.
        /// </summary>
        internal static string writeDataSet()
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            // The fixed seed makes every call write the same files, so rankings can be asserted
            // exactly.
            Random random = new Random(3);
            // Genes 0-7 get term 0, 8-15 term 1, 16-22 term 2 and 23-29 term 3, each as a
            // one-element array.
            int[][] assign = Enumerable.Range(0, 30).Select(g => new[] { g < 8 ? 0 : g < 16 ? 1 : g < 23 ? 2 : 3 }).ToArray();
            assign[6] = assign[7] = new[] { 0, 1 };
            assign[14] = new[] { 1, 0 };
            assign[20] = new[] { 2, 3 };
            assign[22] = new[] { 2, 0 };
            assign[27] = new[] { 3, 2 };
            // Indexed by term. A gene in several terms is on with the highest of their rates, so
            // gene 14 ({1,0}) uses 0.9, not 0.1.
            double[] rate = { 0.9, 0.1, 0.2, 0.2 };
            // Writes one line per gene in assign order, so all files line up gene by gene. The
            // lambda captures the variable assign, so writes after its reassignment below produce
            // 230 lines instead of 30.
            Action<string, Func<int[], string>> write = (name, gene) => File.WriteAllLines(Path.Combine(dir, name + ".txt"), assign.Select(gene));
            foreach (string layer in new[] { "first", "second", "third" })
            {
                write(layer, terms => random.NextDouble() < terms.Max(t => rate[t]) ? "1" : "0");
            }
            foreach (string missing in new[] { "missFirst", "missSecond", "missThird" })
            {
                // Marks about 10% of genes as missing in each layer.
                write(missing, terms => random.NextDouble() < 0.1 ? "1" : "0");
            }
            write("inhibitor", terms => "0");
            write("assign", terms => string.Join(",", terms));
            // The p-value files add 200 genes of no term, uniform or near 1, for the fits.
            assign = assign.Concat(Enumerable.Repeat(new int[0], 200)).ToArray();
            foreach (string layer in new[] { "p1", "p2" })
            {
                // Genes of term 0 get values in [0, 0.02) and other assigned genes uniform values.
                // Genes with no term are uniform with probability 0.6, otherwise x^0.25, which
                // leans toward 1: 0.5 gives about 0.84. The extra draw happens only for genes with
                // no term.
                write(layer, terms => (terms.Contains(0) ? random.NextDouble() * 0.02
                    : terms.Length > 0 || random.NextDouble() < 0.6 ? random.NextDouble() : Math.Pow(random.NextDouble(), 0.25)).ToString(CultureInfo.InvariantCulture));
            }
            write("passign", terms => string.Join(",", terms));
            write("missPValues", terms => random.NextDouble() < 0.1 ? "1" : "0");
            // Line order matches the term indices 0 to 3 used in assign.
            File.WriteAllLines(Path.Combine(dir, "terms.txt"), new[] { "termA", "termB", "termC", "termD" });
            return dir;
        }

        /// <summary>
        /// Runs the command on files of the data set, given as name or name=file, and returns
        /// the ranked terms of its output.
        /// </summary>
        internal static string[] run(string command, string files)
        {
            string dir = writeDataSet();
            // The extra file arguments are appended after these, so an assign=passign entry
            // follows the default assign argument.
            List<string> args = new List<string> { command, "assign=" + dir + "/assign.txt", "terms=" + dir + "/terms.txt", "output=" + dir + "/output.txt" };
            foreach (string file in files.Split(' '))
            {
                string[] pair = file.Split('=');
                // The last part of the pair names the file: "first" gives first=dir/first.txt, and
                // "second=inhibitor" gives second=dir/inhibitor.txt.
                args.Add(pair[0] + "=" + Path.Combine(dir, pair[pair.Length - 1] + ".txt"));
            }
            // Reseeds the inference library's global random source so sampling-based steps repeat
            // run to run.
            Rand.Restart(1);

            Assert.True(new Program().Run(args.ToArray()));

            return File.ReadAllLines(Path.Combine(dir, "output.txt")).Select(line => line.Split('\t')[0]).ToArray();
        }

        [Theory]
        [InlineData("single", "first")]
        [InlineData("cooperative", "first second missSecond")]
        [InlineData("cooperative2", "first second missSecond")]
        [InlineData("cooperative2_2", "first second missFirst missSecond")]
        [InlineData("cooperative3", "first second third missFirst missSecond missThird")]
        [InlineData("inhibitory", "first second=inhibitor")]
        [InlineData("cooperativeInhibitory", "first second third missSecond")]
        [InlineData("singleBUB", "first=p1 assign=passign")]
        [InlineData("singleBBUB", "first=p1 assign=passign")]
        [InlineData("cooperativeBUB", "first=p1 second=p2 missSecond=missPValues assign=passign")]
        public void CommandRanksTheTermOfTheGenesOnAboveTheTermOfTheGenesOff(string command, string files)
        {
            string[] ranked = run(command, files);

            // One output line per term in terms.txt.
            Assert.Equal(4, ranked.Length);
            Assert.Equal("termA", ranked[0]);
        }

        [Theory]
        [InlineData("cooperative2", "first")]
        [InlineData("cooperative2", "first second third missSecond=inhibitor missThird=inhibitor")]
        [InlineData("cooperativeInhibitory", "first second third=inhibitor missSecond=inhibitor")]
        public void FirstLayerRatesCountEachGeneOnce(string command, string files)
        {
            StringWriter printed = new StringWriter();
            TextWriter old = Console.Out;
            Console.SetOut(printed);
            try
            {
                run(command, files);
            }
            finally
            {
                // Restoring in finally keeps a failing run from leaving later tests writing into
                // this StringWriter.
                Console.SetOut(old);
            }

            // The printed rate pair of the first layer: 30 genes on flat priors give about 34
            // counts; a layer scored twice a gene gives about 64, one never scored 4.
            double counts = Regex.Matches(printed.ToString(), @"F[NP] \((1|I)\)=Beta\(([\d.]+),([\d.]+)\)")
                .Sum(m => double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) + double.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture));
            Assert.InRange(counts, 25, 40);
        }

        /// <summary>
        /// Copies files of the data set under the names that Evaluation reads, makes the output
        /// folder, and points the setting at the folder.
        /// </summary>
        private static string evaluationFolder(string setting, string output, params string[] copies)
        {
            // The trailing slash lets the relative names below be joined by plain concatenation.
            string dir = writeDataSet() + "/";
            Directory.CreateDirectory(dir + output);
            // copies holds pairs of data-set name and target path relative to the folder, hence
            // the step of 2.
            for (int i = 0; i < copies.Length; i += 2)
            {
                // Creates subfolders such as meth/ first. For a bare name like mrna.txt, this is
                // the folder itself, which already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(dir + copies[i + 1]));
                File.Copy(dir + copies[i] + ".txt", dir + copies[i + 1]);
            }
            // Evaluation takes its input folder from this setting instead of from arguments.
            brinovia.Properties.Settings.Default[setting] = dir;
            Rand.Restart(1);
            return dir;
        }

        [Fact]
        public void EvaluationRunsTheCooperativeInhibitoryModelOnTheSettingsFolder()
        {
            string dir = evaluationFolder("path_Cooperative_Inhibitory", "", "first", "mrna.txt", "second", "meth.txt", "third", "mirna.txt",
                "missSecond", "missing.txt", "assign", "assignmentMatrix.txt", "terms", "goids.txt");

            Assert.True(new Program().Run(new[] { "evaluation" }));

            Assert.StartsWith("termA\t", File.ReadAllLines(dir + "outputCooperativeInhibitory_31_2.txt")[0]);
        }

        [Fact]
        public void EvaluationRunsTheSingleModelOnEachFileOfTheSettingsFolder()
        {
            string dir = evaluationFolder("path_Single", "methylationSingle", "first", "meth/meth_1.txt", "second", "meth/meth_2.txt",
                "assign", "assignmentMatrix.txt", "terms", "goids.txt");

            // Two copied files, meth_1 and meth_2, are expected to produce output_1 and output_2.
            Assert.True(new Program().Run(new[] { "evaluation", "single", "2" }));

            Assert.StartsWith("termA\t", File.ReadAllLines(dir + "methylationSingle/output_1.txt")[0]);
            Assert.StartsWith("termA\t", File.ReadAllLines(dir + "methylationSingle/output_2.txt")[0]);
        }

        [Fact]
        public void EvaluationRunsTheCooperativeModelOnEachFileOfTheSettingsFolderWithNothingMissing()
        {
            string dir = evaluationFolder("path_Cooperative", "Output", "first", "Layer1/layer1_1.txt", "second", "Layer2/layer2_1.txt",
                "third", "Layer3/layer3_1.txt", "assign", "assignmentMatrix.txt", "terms", "goids.txt");

            Assert.True(new Program().Run(new[] { "evaluation", "cooperative", "1" }));

            // One P(false) a line, in the order of goids.txt: termA's is the highest.
            double[] values = File.ReadAllLines(dir + "Output/output_1.txt").Select(line => double.Parse(line, CultureInfo.InvariantCulture)).ToArray();
            Assert.Equal(4, values.Length);
            // values[0] belongs to termA because goids.txt lists termA first.
            Assert.Equal(values.Max(), values[0]);
        }

        [Fact]
        public void MissingTermsFileStopsWithTheCodesOwnMessage()
        {
            // Assert.Throws requires the exact type Exception, not a subclass. p1 exists, so the
            // failure comes from the terms path.
            Exception error = Assert.Throws<Exception>(() => new Program().Run(new[] { "singleBUB", "first=" + writeDataSet() + "/p1.txt", "terms=/no/terms.txt" }));

            Assert.Equal("file: /no/terms.txt does not exist.", error.Message);
        }
    }
}
